/*
 * Reads and writes vendor return headers in ven_retn_m, each tied to a Vender_M by ven_no and to
 * an In_Stk_M by in_no. Building an instance from a row runs two further queries, one for each of
 * those objects.
 */
using System;
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;

namespace Components.Business
{
    public class Ven_Retn_M : DataEntryBase<Ven_Retn_M>
    {
        public Ven_Retn_M() { }
        public Ven_Retn_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Both casts throw on DBNull, so a header read here needs non-null ven_no and in_no.
            this.vender_m = Components.Business.Vender_M.SelectByVenderNo((string)table.Rows[rowIndex]["ven_no"]);
            this.in_stk_m = Components.Business.In_Stk_M.SelectByInNo((string)table.Rows[rowIndex]["In_No"]);
        }
        public string Retn_No { get; set; }
        public DateTime Retn_Date { get; set; }
        public In_Stk_M in_stk_m { get; set; }
        public Vender_M vender_m { get; set; }
        public string Invoice_No { get; set; }

        public static bool Insert(IDataProvider ora, Ven_Retn_M ven_retn_m)
        {
            // The return date comes from Retn_Date rather than sysdate. vender_m and in_stk_m must
            // be set, since their keys are read.
            ora.Sql = "insert into ven_retn_m(retn_no, ven_no, retn_date,in_no,invoice_no) values(:retn_no, :ven_no, :retn_date,:in_no,:invoice_no)";
            ora.AddParameters(":retn_no", ven_retn_m.Retn_No);
            ora.AddParameters(":ven_no", ven_retn_m.vender_m.Vender_No);
            ora.AddParameters(":retn_date", ven_retn_m.Retn_Date);
            ora.AddParameters(":in_no", ven_retn_m.in_stk_m.In_No);
            ora.AddParameters(":invoice_no", ven_retn_m.Invoice_No);
            return ora.ExecuteSQLString();
        }

        public static Ven_Retn_M SelectBy_RetnNo(string retnno)
        {
            IDataProvider ora = CreateOracleHQ();
            // The Ven_Retn_D constructor calls this once for every line it builds, so each call
            // also triggers the vendor and stock-in lookups.
            ora.Sql = "select retn_no, ven_no, retn_date,in_no,invoice_no,confirm_mark from ven_retn_m where retn_no = :retn_no";
            ora.AddParameters(":retn_no", retnno);

            return CreateInstance(ora.ExecuteDataTable());
        }
    }
}
