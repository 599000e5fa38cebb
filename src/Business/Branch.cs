/*
 * Maps a branch row, keyed by branch_no, to a Branch object and back. Update writes the editable
 * columns through the caller's provider. SelectByBranchNo reads one branch through CreateOracleHQ.
 */
using System.Data;
using Interface;
using DataProvider.Entity;

namespace Components.Business
{
    public class Branch : DataEntryBase<Branch>
    {
        public Branch() : base() { }

        public Branch(DataTable table, int rowIndex) : base(table,rowIndex){}

        public string Branch_No { get; set; }

        public string Copabbr { get; set; }

        public string Copnm { get; set; }

        public string Copaddr { get; set; }

        public string Coptel { get; set; }

        public string CopFax { get; set; }

        public string CopZip { get; set; }

        public string City_Name { get; set; }

        /// <summary>
        /// Bank_Account_S.SelectbyAll_ExceptStorage leaves out any card whose number appears in
        /// this column.
        /// </summary>
        public string Stk_Area { get; set; }

        public string Stk_Mater { get; set; }

        public string Cash_Code { get; set; }

        public string Pay_Code { get; set; }

        public decimal Pri_Rate { get; set; }

        public string Car_Code { get; set; }

        public decimal Car_Total { get; set; }

        public decimal Car_Gst { get; set; }

        public decimal Car_Pst { get; set; }

        public string CEO { get; set; }

        public string Tel_No { get; set; }

        public string Gst_No { get; set; }

        public string Pst_No { get; set; }

        public string Cop_Year { get; set; }

        /// <summary>
        /// Rewrites twelve columns of the branch identified by Branch_No. stk_area, stk_mater,
        /// cash_code, pay_code, the car_ columns and cop_year are not changed here. Returns the
        /// result of ExecuteSQLString on the caller's provider.
        /// </summary>
        public static bool Update(IDataProvider oraclesql,Branch branch)
        {
            oraclesql.Sql = "update branch set copabbr = :copabbr, copnm = :copnm,city_name = :city_name, copaddr = :copaddr, coptel = :coptel, copfax = :copfax, copzip = :copzip,pri_rate = :pri_rate, ceo = :ceo,tel_no = :tel_no,gst_no = :gst_no,pst_no = :pst_no where branch_no = :branch_no";
            oraclesql.AddParameters(":branch_no",branch.Branch_No);
            oraclesql.AddParameters(":copabbr", branch.Copabbr);
            oraclesql.AddParameters(":copnm",branch.Copnm);
            oraclesql.AddParameters(":copaddr",branch.Copaddr);
            oraclesql.AddParameters(":coptel",branch.Coptel);
            oraclesql.AddParameters(":copfax",branch.CopFax);
            oraclesql.AddParameters(":copzip",branch.CopZip);
            oraclesql.AddParameters(":pri_rate",branch.Pri_Rate);
            oraclesql.AddParameters(":ceo",branch.CEO);
            oraclesql.AddParameters(":tel_no",branch.Tel_No);
            oraclesql.AddParameters(":gst_no",branch.Gst_No);
            oraclesql.AddParameters(":pst_no",branch.Pst_No);
            oraclesql.AddParameters(":city_name", branch.City_Name);
            return oraclesql.ExecuteSQLString();
        }

        /// <summary>
        /// Reads every column of one branch, including those Update never writes, and turns the
        /// result into a single instance with CreateInstance.
        /// </summary>
        public static Branch SelectByBranchNo(string branchno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select branch_no,copabbr,copnm,copaddr,coptel,copfax,copzip,stk_area,stk_mater,cash_code,pay_code,pri_rate,car_code,car_total,car_gst,car_pst,ceo,city_name, tel_no,gst_no,pst_no,cop_year,version from branch where branch_no = :branch_no";
            ora.AddParameters(":branch_no", branchno);
            return CreateInstance(ora.ExecuteDataTable());
        }


    }
}
