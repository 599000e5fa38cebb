/*
 * Manages the header rows of stock checks in chk_m: creating one and reading one or all. The lines
 * in chk_d refer back to these headers by Chk_No.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Interface;
using DataProvider;
using Components.Business;
namespace Components.Business
{
    public class Chk_M : DataEntryBase<Chk_M>
    {
        public Chk_M() { }
        public Chk_M(DataTable table, int rowIndex) : base(table, rowIndex)
        {

        }
        public string Chk_No { get; set; }
        public DateTime Chk_Date { get; set; }
        public string Remark { get; set; }
        public static bool Insert(IDataProvider ora, Chk_M cm)
        {
            // The database sets chk_date to today's date without the time, so the object's
            // Chk_Date is never written.
            ora.Sql = "insert into chk_m(chk_no,chk_date,remark) values(:chk_no,trunc(sysdate),:remark)";
            ora.AddParameters(":chk_no", cm.Chk_No);
            ora.AddParameters(":remark", cm.Remark);
            return ora.ExecuteSQLString();
        }
        public static Chk_M selectbyChkNo(string chkno)
        {
            IDataProvider ora = Chk_M.CreateOracleHQ();
            ora.Sql = "select chk_no,chk_date,remark from chk_m where chk_no = :chkno";
            ora.AddParameters(":chkno", chkno);
            return Chk_M.CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Chk_M> selectbyAll()
        {
            IDataProvider ora = Chk_M.CreateOracleHQ();
            // Returns all headers sorted by check number.
            ora.Sql = "select chk_no,chk_date,remark from chk_m order by chk_no";
            return Chk_M.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
