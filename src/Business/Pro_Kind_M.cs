/*
 * Reads and writes the pro_kind_m table of kinds, each with a number, a name and a remark. Insert,
 * Update and delete run on a provider the caller passes in and report the result of
 * ExecuteSQLString. SelectByKindNo and SelectByAll create their own provider. Pro_Kind_D calls
 * SelectByKindNo to attach the kind to each item row it reads.
 */
using System.Collections.Generic;
using Interface;
using System.Data;

namespace Components.Business
{
    public class Pro_Kind_M:DataEntryBase<Pro_Kind_M>
    {
        public Pro_Kind_M()
        { }
        /// <summary>
        /// Adds nothing to the base row constructor, because a kind row refers to no other record.
        /// </summary>
        public Pro_Kind_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        #region 属性
        public string Kind_No { get; set; }
        public string Kind_Name { get; set; }
        public string Remark { get;set; }
        #endregion
        public static bool Insert(IDataProvider ora, Pro_Kind_M pkm)
        {
            ora.Sql = "insert into pro_kind_m(kind_no,kind_name,remark) values(:kind_no,:kind_name,:remark)";
            ora.AddParameters(":kind_no",pkm.Kind_No);
            ora.AddParameters(":kind_name",pkm.Kind_Name);
            ora.AddParameters(":remark",pkm.Remark);
            return ora.ExecuteSQLString();
        }
        /// <summary>
        /// kind_no is used only to find the row and is never changed. The name and the remark are
        /// both overwritten with the object's values.
        /// </summary>
        public static bool Update(IDataProvider ora, Pro_Kind_M pkm)
        {
            ora.Sql = "update pro_kind_m set kind_name = :kind_name,remark = :remark where kind_no = :kind_no";
            ora.AddParameters(":kind_no",pkm.Kind_No);
            ora.AddParameters(":kind_name",pkm.Kind_Name);
            ora.AddParameters(":remark",pkm.Remark);
            return ora.ExecuteSQLString();
        }
        /// <summary>
        /// Deletes only the kind row. Items in pro_kind_d under the same kind_no are not removed by
        /// this statement.
        /// </summary>
        public static bool delete(IDataProvider ora, Pro_Kind_M pkm)
        {
            ora.Sql = "delete pro_kind_m where kind_no = :kind_no";
            ora.AddParameters(":kind_no",pkm.Kind_No);
            return ora.ExecuteSQLString();
        }

        public static Pro_Kind_M SelectByKindNo(string kindno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,kind_name,remark from pro_kind_m  where kind_no = :kind_no";
            ora.AddParameters(":kind_no",kindno);
            return DataProvider.Entity.DataEntityBase<Pro_Kind_M>.CreateInstance(
                ora.ExecuteDataTable());

        }
        public static List<Pro_Kind_M> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,kind_name,remark from pro_kind_m order by kind_no";
            return DataProvider.Entity.DataEntityBase<Pro_Kind_M>.CreateInstances(
                ora.ExecuteDataTable());

        }
    }
}
