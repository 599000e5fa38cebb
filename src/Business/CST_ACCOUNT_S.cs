/*
 * Reads the per-customer summary held in cst_account_s, with income, return, checked and unchecked
 * amounts, total, tax and Dis_Fee; nothing here writes to it. Each object built from a row also
 * loads its customer through Cst_Mast.SelectByCstNo, which is one extra query per row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Interface;
using Components;

namespace Components.Business
{
    public class Cst_Account_S : DataEntryBase<Cst_Account_S>
    {
        public Cst_Account_S() { }
        public Cst_Account_S(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            cst_mast = Cst_Mast.SelectByCstNo((string)table.Rows[rowIndex]["Cst_No"]);
        }
        public Cst_Mast cst_mast { get; set; }
        public string Cst_NO { get; set; }
        public string Cst_Name { get; set; }
        public DateTime Init_Date { get; set; }
        public decimal Sys_Init { get; set; }
        public decimal Receivable { get; set; }
        public decimal Income { get; set; }
        public decimal Return { get; set; }
        public decimal Check_Out { get; set; }
        public decimal NOCheck_Out { get; set; }
        public decimal Total { get; set; }
        public decimal G_Tax { get; set; }
        public decimal Dis_Fee { get; set; }
        public static Cst_Account_S SelectByCstNo(string cstno)
        {
            IDataProvider ora = Cst_Account_S.CreateOracleHQ();
            // The result has no cst_name, sys_init, receivable or init_date columns, so those
            // properties are not filled from this query.
            ora.Sql = "select cst_no,income,return,check_out,nocheck_out,total,g_tax,dis_fee from cst_account_s where cst_no = :cst_no";
            ora.AddParameters(":cst_no", cstno);
            return Cst_Account_S.CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Cst_Account_S> SelectByAll()
        {
            IDataProvider ora = Cst_Account_S.CreateOracleHQ();
            // Joins to cst_mast to add the customer name, so summary rows without a matching
            // customer are left out. Results are sorted by customer number.
            ora.Sql = "select m.cst_no,m.cst_name,income,return,check_out,nocheck_out,total,g_tax,dis_fee from cst_account_s c,cst_mast m where c.cst_no = m.cst_no order by cst_no";
            return Cst_Account_S.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
