/*
 * Reads stock adjustment rows from stk_adj for a date range and attaches the product for each row
 * by looking up its P_No.
 */
using System;
using System.Collections.Generic;
using Interface;
using System.Data;
namespace Components.Business
{
    public class Stk_Adj:DataEntryBase<Stk_Adj>
    {
        public Stk_Adj()
        { }
        public Stk_Adj(DataTable table, int rowIndex) : 
                base(table, rowIndex)
        {
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        #region 属性
        public Product_M pm { get; set; }//产品
        public decimal B_Price { get; set; }//价格
        public decimal B_Qty { get; set; } //数量
        public decimal B_Amount { get; set; }//金额
        public decimal B_Gst { get; set; }//gst
        public decimal B_Pst { get; set; }//pst
        public DateTime A_Date { get; set; }//日期
        public decimal Diff_Amount { get; set; }//差异
        public string in_no { get; set; }//入账屏蔽号
        public decimal Stk_Amount { get; set; }//库存金额
        #endregion

        public static List<Stk_Adj> SelectByDate(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            // stk_amount is computed in the query as price * b_qty; for example, a price of 2.50
            // and a b_qty of 4 give 10.00. The price column is selected, but this class has no
            // property named Price. Rows are ordered by a_date and include both d1 and d2.
            ora.Sql = "select p_no,a_date,price,b_price,b_qty,b_amount,b_gst,b_pst,in_no,diff_amount,price * b_qty as stk_amount from stk_adj " +
                      " where a_date between :d1 and :d2 order by a_date";
            ora.AddParameters(":d1",d1);
            ora.AddParameters(":d2",d2);
            return DataProvider.Entity.DataEntityBase<Stk_Adj>.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
