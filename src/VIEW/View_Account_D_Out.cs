/*
 * Reads view_account_d_out and sums amount per pay_name over an inclusive pay_date range. Two
 * query methods differ only in the p_flag value they keep, 'N' or 'Y', and each returns its rows
 * through CreateInstances. Only Amount and Pay_Name appear in their select lists, so Pay_Date,
 * Pay_No and P_Flag are not among the returned columns.
 */
using System;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components.VIEW
{
    public class View_Account_D_Out : DataEntryBase<View_Account_D_Out>
    {
        #region Construct

        public View_Account_D_Out() { }

        public View_Account_D_Out(DataTable table, int rowIndex) : base(table, rowIndex) { }

        #endregion
        public DateTime Pay_Date { get; set; }
        public decimal Amount { get; set; }
        public string Pay_No { get; set; }
        public string Pay_Name { get; set; }
        public string P_Flag { get; set; }

        public static List<View_Account_D_Out> SelectByDate_Life(DateTime d1, DateTime d2)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // Rows with p_flag 'N' only, grouped so each pay_name yields one summed row.
            provider.Sql = "select sum(amount) as amount ,pay_name from view_account_d_out where p_flag = 'N' and pay_date between :d1 and :d2 group by pay_name";
            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);
            return CreateInstances(provider.ExecuteDataTable());
        }

        public static List<View_Account_D_Out> SelectByDate_Project(DateTime d1, DateTime d2)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // Identical to SelectByDate_Life except that it keeps p_flag 'Y'.
            provider.Sql = "select sum(amount) as amount ,pay_name from view_account_d_out where p_flag = 'Y' and pay_date between :d1 and :d2 group by pay_name";
            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);
            return CreateInstances(provider.ExecuteDataTable());
        }
    }
}
