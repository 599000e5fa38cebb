/*
 * Stores payment lines for a Work_M in work_c, each pairing a delivery number with a payment code,
 * an amount and a remark. A row read back loads its Work_M by Dlv_No and its Payment_Name by
 * Pay_No, so every line costs two extra queries.
 */
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using System.Collections.Generic;

namespace Components.Business
{
    public class Work_C : DataEntryBase<Work_C>
    {
        public Work_C() { }
        public Work_C(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            this.WM = Components.Business.Work_M.SelectByDlvNo((string)table.Rows[rowIndex]["Dlv_No"]);
            this.PN = Components.Business.Payment_Name.SelectByPayNo((string)table.Rows[rowIndex]["Pay_No"]);
        }

        public Work_M WM { get; set; }
        public Payment_Name PN { get; set; }
        public decimal Amount { get; set; }
        public string Remark { get; set; }

        public static bool Insert(IDataProvider ora, Work_C wc)
        {
            // wc.WM and wc.PN must both be set, because their keys supply dlv_no and pay_no.
            ora.Sql = "insert into work_c(dlv_no,pay_no,amount,remark) values(:dlv_no,:pay_no,:amount,:remark) ";
            ora.AddParameters(":dlv_no", wc.WM.Dlv_No);
            ora.AddParameters(":pay_no", wc.PN.Pay_No);
            ora.AddParameters(":amount", wc.Amount);
            ora.AddParameters(":remark", wc.Remark);
            return ora.ExecuteSQLString();

        }
        public static List<Work_C> SelectByDlvNo(string dlv_no)
        {
            IDataProvider ora = CreateOracleHQ();
            // Returns all lines for one delivery. The query has no order by, so their order is not
            // fixed.
            ora.Sql = "select dlv_no,pay_no,amount,remark from work_c where dlv_no = :dlv_no";
            ora.AddParameters(":dlv_no", dlv_no);
            return CreateInstances(ora.ExecuteDataTable());
        }

    }
}
