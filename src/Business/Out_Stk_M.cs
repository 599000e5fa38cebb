/*
 * Maps out-stock header rows, one per out-stock document, to objects and back through SQL. Reads
 * open their own provider via CreateOracleHQ. The insert runs on a provider supplied by the
 * caller, so it can share a transaction with detail inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Interface;

namespace Components.Business
{
    /// <summary>
    /// 出库单抬头
    /// </summary>
    public class Out_Stk_M : DataEntryBase<Out_Stk_M>
    {
        public Out_Stk_M() { }
        public Out_Stk_M(DataTable table, Int32 rowIndex)
            : base(table, rowIndex)
        { }

        /// <summary>
        /// 出库单号
        /// </summary>
        public string Out_No { get; set; }

        /// <summary>
        /// 出库日期
        /// </summary>
        public DateTime Out_Date { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否确认
        /// </summary>
        public string Confirm_Mark { get; set; }

        /// <summary>
        /// 送货单号
        /// </summary>
        public string Dlv_No { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal Amount { get; set; }


        #region 公共方法  
        #region 增

        /// <summary>
        /// Only out_no, out_date, dlv_no and amount are written. Remark and Confirm_Mark on the
        /// object are not stored by this insert.
        /// </summary>
        public static bool Insert(IDataProvider ora, Out_Stk_M om)
        {
            
                ora.Sql = "insert into out_stk_m(out_no,out_date,dlv_no,amount) values(:out_no,:out_date,:dlv_no,:amount)";


                ora.AddParameters(":out_no", om.Out_No);
                ora.AddParameters(":out_date", om.Out_Date);
                ora.AddParameters(":dlv_no", om.Dlv_No);                
                ora.AddParameters(":amount", om.Amount);

                return ora.ExecuteSQLString();
        }

        #endregion

        #region 查

        /// <summary>
        /// Looks up one header by its number and returns it through CreateInstance. The detail
        /// constructor in Out_Stk_D calls this for every detail row it builds.
        /// </summary>
        public static Out_Stk_M SelectbyOutNo(string outno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select out_no,out_date,remark,confirm_mark,dlv_no,amount from out_stk_m where out_no = :outno";
            ora.AddParameters(":outno", outno);

            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary>
        /// BETWEEN includes both ends, and results are ordered by out_date.
        /// </summary>
        public static List<Out_Stk_M> SelectbyDate(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select out_no,out_date,remark,confirm_mark,dlv_no,amount from out_stk_m where out_date between :d1 and :d2 order by out_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }
        #endregion

        #region 删
        #endregion

        #region 改
        #endregion
        #endregion

    }
}
