/*
 * Reads and writes pickup_m headers, each tied to a customer that is loaded as a Cst_Mast when a
 * row is read. Insert runs on the caller's provider, while the two selects open their own with
 * CreateOracleHQ. PickUp_D calls SelectByPUno for every line it reads, so each line re-reads its
 * header and that header's customer.
 */
using System;
using System.Collections.Generic;

using System.Data;
using Interface;
namespace Components.Business
{
    public class PickUp_M:DataEntryBase<PickUp_M>
    {
        public PickUp_M()
        { }
        public PickUp_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            cst_mast = Cst_Mast.SelectByCstNo((string)table.Rows[rowIndex]["Cst_No"]);
        }
        #region 属性
        public string PU_No { get; set; }
        public Cst_Mast cst_mast { get; set; }
        public DateTime PU_date { get; set; }//提车日期
        public String Remark { get; set; }//备注
        #endregion
        public static bool Insert(IDataProvider OracleProvider, PickUp_M pm)
        {
            OracleProvider.Sql = "insert into pickup_m(pu_no,pu_date,cst_no,remark) values(:pu_no,:pu_date,:cst_no,:remark) ";
            OracleProvider.AddParameters(":pu_no", pm.PU_No);
            OracleProvider.AddParameters(":pu_date", pm.PU_date);
            // cst_mast must be set before Insert, or reading Cst_No from it throws.
            OracleProvider.AddParameters(":cst_no",pm.cst_mast.Cst_No);
            OracleProvider.AddParameters(":remark",pm.Remark);
            return OracleProvider.ExecuteSQLString();
        }
        public static PickUp_M SelectByPUno(String pk_no)
        {
            IDataProvider ora = PickUp_M.CreateOracleHQ();
            ora.Sql = "select pu_no,pu_date,cst_no,remark from pickup_m where pu_no = :pu_no";
            ora.AddParameters(":pu_no",pk_no);
            return DataProvider.Entity.DataEntityBase<Business.PickUp_M>.CreateInstance(
                ora.ExecuteDataTable());
        }
        /// <summary>
        /// Returns headers whose pu_date lies between the two values, inclusive at both ends,
        /// earliest first. If pu_date carries a time of day, a pudate2 at midnight leaves out later
        /// pickups on that same day.
        /// </summary>
        public static List<PickUp_M> SelectByData(DateTime pudate1,DateTime pudate2)
         {
            IDataProvider ora = PickUp_M.CreateOracleHQ();
            ora.Sql = "select pu_no,pu_date,cst_no,remark from pickup_m " +
                      "where pu_date between :t1 and :t2 order by pu_date";
            ora.AddParameters(":t1",pudate1);
            ora.AddParameters(":t2",pudate2);
            return DataProvider.Entity.DataEntityBase<Business.PickUp_M>.CreateInstances
             (ora.ExecuteDataTable());
             
         }
    }
}
