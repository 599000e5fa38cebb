/*
 * Per-kind stock totals built from view_stkm_avai. The first method reads the unqualified view and
 * the second reads the telrora copy. Each instance built from a row also loads its Kind_Info via
 * SelectByKindNo on that row's Kind_No.
 */
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components.VIEW
{
    public class View_StkM_Total : DataEntryBase<View_StkM_Total>
    {
        #region Construct

        public View_StkM_Total() { }

        public View_StkM_Total(DataTable table, int rowIndex) : base(table, rowIndex)
        {
            // Kind_No must be a non-null string in the row, or the cast throws.
            kind_info = Components.Basic.Kind_Info.SelectByKindNo((string)table.Rows[rowIndex]["Kind_No"]);
        }

        #endregion
       public Components.Basic.Kind_Info kind_info { get; set; }

        public string P_Name { get; set; }
        public string P_No { get; set; }
        public string Kind_No { get; set; }
        public decimal Price { get; set; }
        public decimal S_Qty { get; set; }
        public decimal Amount { get; set; }
        public decimal M_Qty { get; set; }
        public decimal S_Amount { get; set; }

        public static List<View_StkM_Total> SelectByAllAvailable()
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // s_amount values what is still available. For example, s_qty 10, m_qty 4 and price
            // 2.5 add 15 to their kind. Kinds come back ordered by summed amount, largest first.
            provider.Sql = "select kind_no,sum(amount) as amount,sum((s_qty-m_qty)* price) as s_amount from view_stkm_avai group by kind_no order by amount desc";
            return CreateInstances(provider.ExecuteDataTable()); 
        }

        public static List<View_StkM_Total> SelectByAllAvailable_DRAROFEN()
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // The same query run against the view in the telrora schema.
            provider.Sql = "select kind_no,sum(amount) as amount,sum((s_qty-m_qty)* price) as s_amount from telrora.view_stkm_avai group by kind_no order by amount desc";
            return CreateInstances(provider.ExecuteDataTable()); 
        }
    }
}
