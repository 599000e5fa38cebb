/*
 * Maps out-stock detail rows, each one a product line on an out-stock document, to objects and
 * back through SQL. Reads open their own provider via CreateOracleHQ. The insert uses a provider
 * passed in by the caller, so the caller's connection and any transaction apply. Constructing an
 * object from a table row also loads its header and its product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Interface;

namespace Components.Business
{
    /// <summary>
    /// 出库单明细
    /// </summary>
    public class Out_Stk_D : DataEntryBase<Out_Stk_D>
    {
        public Out_Stk_D() { }
        public Out_Stk_D(DataTable table, Int32 rowIndex)
            : base(table, rowIndex)
        {
            // Each row built this way runs two extra queries, one for the header and one for the
            // product. A DBNull Out_No or P_No makes the string cast throw InvalidCastException.
            out_stk_m = Out_Stk_M.SelectbyOutNo((string)table.Rows[rowIndex]["Out_No"]);
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        /// <summary>
        /// 出库单出库单
        /// </summary>
        public Out_Stk_M out_stk_m { get; set; }

        /// <summary>
        /// 产品编号(产品单位)
        /// </summary>
        public Product_M pm { get; set; }

        /// <summary>
        /// 出库数量
        /// </summary>
        public decimal Out_Qty { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount { get; set; }

        #region 公共方法  
        #region 增

        /// <summary>
        /// osd.out_stk_m and osd.pm must both be set, because their keys supply out_no and p_no. A
        /// null on either one throws before any SQL runs.
        /// </summary>
        public static bool Insert(IDataProvider ora, Out_Stk_D osd)
        {

            ora.Sql = "insert into out_stk_d(out_no,p_no,out_qty,price,amount) values(:out_no,:p_no,:out_qty,:price,:amount)";


            ora.AddParameters(":out_no", osd.out_stk_m.Out_No);
            ora.AddParameters(":p_no", osd.pm.P_No);
            ora.AddParameters(":out_qty", osd.Out_Qty);
            ora.AddParameters(":price", osd.Price);
            ora.AddParameters(":amount", osd.Amount);

            return ora.ExecuteSQLString();
        }

        #endregion

        #region 查
  
        /// <summary>
        /// The join keeps only detail rows whose header out_date falls in the range. BETWEEN
        /// includes both ends, so a d2 at midnight leaves out later times on that same day. Rows
        /// are ordered by the header's dlv_no.
        /// </summary>
        public static List<Out_Stk_D> SelectbyDate_PNo(string pno, DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select d.out_no,p_no,out_qty,price,d.amount from out_stk_d d, out_stk_m m where p_no = :pno and m.out_no = d.out_no and m.out_date between :d1 and :d2 order by dlv_no";
            ora.AddParameters(":pno", pno);
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Same join and date range as SelectbyDate_PNo, but across all products.
        /// </summary>
        public static List<Out_Stk_D> SelectbyDate(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select d.out_no,p_no,out_qty,price,d.amount from out_stk_d d, out_stk_m m where  m.out_no = d.out_no and m.out_date between :d1 and :d2 order by dlv_no";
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
