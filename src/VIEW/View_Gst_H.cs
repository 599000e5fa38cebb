/*
 * Yearly per-payment view with one decimal column for each month, read from view_gst_h and sorted
 * by pay_no. Each instance built from a table row also fetches its Payment_Name with
 * SelectByPayNo, so loading a list costs one lookup per row.
 */
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components.VIEW
{
    public class View_Gst_H:DataEntryBase<View_Gst_H>
    {
        #region Construct

        public View_Gst_H() { }

        public View_Gst_H(DataTable table, int rowIndex) : base(table, rowIndex)
        {
            // Requires a string Pay_No in the row; DBNull or a missing column makes this line
            // throw.
            payment_name = Components.Business.Payment_Name.SelectByPayNo((string)table.Rows[rowIndex]["Pay_No"]);
        }

        #endregion

        public Components.Business.Payment_Name payment_name { get; set; }

        public decimal V_Jan { get; set; }
        public decimal V_Feb { get; set; }
        public decimal V_Mar { get; set; }
        public decimal V_Apr { get; set; }
        public decimal V_May { get; set; }
        public decimal V_Jun { get; set; }
        public decimal V_Jul { get; set; }
        public decimal V_Aug { get; set; }
        public decimal V_Sep { get; set; }
        public decimal V_Oct { get; set; }
        public decimal V_Nov { get; set; }
        public decimal V_Dec { get; set; }

        public static List<View_Gst_H> SelectByYear(string year)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // Uses the same pattern as the other yearly views: the year goes to
            // p_view_param.set_id, and rows are kept where the result equals the year.
            provider.Sql = "select pay_no,pay_name,v_jan,v_feb,v_mar,v_apr,v_may,v_jun,v_jul,v_aug,v_sep,v_oct,v_nov,v_dec from view_gst_h where p_view_param.set_id(:year) = :year  order by pay_no";
            provider.AddParameters(":year", year);
            return CreateInstances(provider.ExecuteDataTable());

        }
       
    }
}
