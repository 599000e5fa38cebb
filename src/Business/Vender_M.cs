/*
 * Keeps vendor master data in vender_m: inserting a vendor, fetching one by number, listing all by
 * name, and listing those that appear in return headers. The row constructor adds nothing beyond
 * the base, so each read is a single query with no related lookups. The Ven_Retn_M constructor
 * calls SelectByVenderNo for every header it builds.
 */
using System;
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using System.Collections.Generic;

namespace Components.Business
{
    public class Vender_M : DataEntryBase<Vender_M>
    {
        public Vender_M() { }
        public Vender_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        public string Vender_No { get; set; }
        public string Vender_Name { get; set; }
        public string Remark { get; set; }
        public string Vend_Addr { get; set; }
        public string Vend_Tel { get; set; }
        public string Vend_Pcode { get; set; }
        public DateTime Create_Date { get; set; }
        public string Vend_Abbr { get; set; }
        public string Vend_Tel1 { get; set; }

        public static bool Insert(IDataProvider ora, Vender_M vm)
        {
            // create_date is set by the database to today with no time, so vm.Create_Date is
            // ignored on insert.
            ora.Sql = "insert into vender_m(vender_no,vender_name,remark,vend_addr,vend_tel,vend_pcode,create_date,vend_abbr,vend_tel1) " +
                      "values(:vender_no,:vender_name,:remark,:vend_addr,:vend_tel,:vend_pcode,trunc(sysdate),:vend_abbr,:vend_tel1)";
            ora.AddParameters(":vender_no", vm.Vender_No);
            ora.AddParameters(":vender_name", vm.Vender_Name);
            ora.AddParameters(":remark", vm.Remark);
            ora.AddParameters(":vend_addr", vm.Vend_Addr);
            ora.AddParameters(":vend_tel", vm.Vend_Tel);
            ora.AddParameters(":vend_pcode", vm.Vend_Pcode);
            ora.AddParameters(":vend_abbr", vm.Vend_Abbr);
            ora.AddParameters(":vend_tel1", vm.Vend_Tel1);
            return ora.ExecuteSQLString();
        }

        public static Vender_M SelectByVenderNo(string vender_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select vender_no,vender_name,remark,vend_addr,vend_tel,vend_pcode,create_date,vend_abbr,vend_tel1 from vender_m where vender_no = :vender_no";
            ora.AddParameters(":vender_no", vender_no);

            return CreateInstance(ora.ExecuteDataTable());
        }

        public static List<Vender_M> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select vender_no,vender_name,remark,vend_addr,vend_tel,vend_pcode,create_date,vend_abbr,vend_tel1 from vender_m order by vender_name";
            return CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Vender_M> SelectByRetn_Vender()
        {
            IDataProvider ora = CreateOracleHQ();
            // Keeps vendors with at least one return header. Each vendor appears once, however
            // many returns it has, because the in subquery only tests membership.
            ora.Sql = "select vender_no,vender_name,remark,vend_addr,vend_tel,vend_pcode,create_date,vend_abbr,vend_tel1 from vender_m where vender_no in (select distinct(ven_no) from ven_retn_m)";
            return CreateInstances(ora.ExecuteDataTable());
        }
    }
}
