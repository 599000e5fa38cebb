/*
 * Yearly per-card view with one decimal column for each month, read from view_account_h and sorted
 * by card_no. Building an instance from a table row also looks up that row's card with
 * Bank_Card.SelectbyCardNo, so loading a list performs one extra lookup per row.
 */
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components.VIEW
{
    public class View_Account_H:DataEntryBase<View_Account_H>
    {
        #region Construct

        public View_Account_H() { }

        public View_Account_H(DataTable table, int rowIndex) : base(table, rowIndex)
        {
            // The row must have a Card_No column holding a string; a DBNull value makes the cast
            // throw InvalidCastException.
            bank_card = Components.Business.Bank_Card.SelectbyCardNo((string)table.Rows[rowIndex]["Card_No"]);
        }

        #endregion

        public Components.Business.Bank_Card bank_card { get; set; }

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

        public static List<View_Account_H> SelectByYear(string v_year)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // The single :year parameter appears twice. The condition passes the year to the
            // database function p_view_param.set_id and keeps rows only where its result equals
            // that same year.
            provider.Sql = "select  card_no,card_name,v_jan,v_feb,v_mar,v_apr,v_may,v_jun,v_jul,v_aug,v_sep,v_oct,v_nov,v_dec from view_account_h where p_view_param.set_id(:year) = :year order by card_no";
            provider.AddParameters(":year", v_year);
            return CreateInstances(provider.ExecuteDataTable());           
        }
    }
  
}
