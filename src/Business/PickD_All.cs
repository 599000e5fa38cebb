/*
 * Reports the total quantity picked per product across every pickup detail row. It uses a single
 * grouped query, and each result row loads its product record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Interface;

namespace Components.Business
{
    /// <summary>
    /// 提货单
    /// </summary>
    public class PickD_All : DataEntryBase<PickD_All>
    {
        public PickD_All() { }
        public PickD_All(DataTable table, Int32 rowIndex)
            : base(table, rowIndex)
        {
            // One product query per row. A DBNull P_No makes the string cast throw
            // InvalidCastException.
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        /// <summary>
        /// 产品编号
        /// </summary>
        public Product_M pm { get; set; }


        /// <summary>
        /// 数量
        /// </summary>
        public decimal p_qty { get; set; }

        #region 创建
        #region 增

        #endregion
        #region 删
        #endregion
        #region 改
        #endregion
        #region 查

        public static List<PickD_All> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            // Sums p_qty over the whole pickup_d table with no date or document filter. The result
            // has one row per product, ordered by p_no.
            ora.Sql = "select p_no,sum(p_qty) as p_qty from pickup_d group by p_no order by p_no";
            
            return CreateInstances(ora.ExecuteDataTable());
        }

        #endregion
        #endregion
    }
}
