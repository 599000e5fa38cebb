/*
 * Monthly product movement totals read from View_Product_Sum for one product number and sorted by
 * year_month. Each instance built from a row also loads its Product_M record through SelectByPNo,
 * which adds one lookup per returned row.
 */
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components.VIEW
{
    public class View_Product_Sum:DataEntryBase<View_Product_Sum>
    {
        #region Construct

        public View_Product_Sum() { }

        public View_Product_Sum(DataTable table, int rowIndex) : base(table, rowIndex)
        {
            // P_No must be a non-null string in the row, or the cast throws.
            product_m = Components.Business.Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        #endregion

        public Components.Business.Product_M product_m { get; set; }

        public string year_month { get; set; }
        public decimal stk_qty { get; set; }
        public decimal pur_qty { get; set; }
        public decimal pst_total { get; set; }
        public decimal out_qty { get; set; }
        public decimal retn_qty { get; set; }
        public decimal trans_qty { get; set; }
        public decimal trans_in_qty { get; set; }
        public decimal pur_diff_qty { get; set; }

        public static List<View_Product_Sum> SelectP_No(string v_pno)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // Binds :pno once and uses it in both places. p_view_param.set_id receives the product
            // number, and rows are kept where its result equals it.
            provider.Sql = "select  year_month,p_no,stk_qty,pur_qty,pst_total,out_qty,retn_qty,trans_qty,trans_in_qty,pur_diff_qty from View_Product_Sum where p_view_param.set_id(:pno) = :pno order by year_month    ";
            provider.AddParameters(":pno", v_pno);
            return CreateInstances(provider.ExecuteDataTable());
        }
    }
}
