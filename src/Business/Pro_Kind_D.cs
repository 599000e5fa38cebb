/*
 * Maps pro_kind_d rows, which are items listed under a kind from pro_kind_m and keyed by the pair
 * kind_no and pd_no. The write methods use the caller's provider and read the kind number from the
 * attached Pro_Kind_M, so pkm must be set before they run. The read methods open their own
 * provider, and the row constructor looks up the kind for every row. SelectByUnSelect compares
 * against cst_quote_d to list the items a given quote does not yet hold.
 */
using System.Collections.Generic;
using Interface;
using System.Data;
namespace Components.Business
{
    public class Pro_Kind_D:DataEntryBase<Pro_Kind_D>
    {
        public Pro_Kind_D()
        { }
        public Pro_Kind_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Runs one kind query for each row read, even when all rows share the same kind.
            pkm = Pro_Kind_M.SelectByKindNo((string)table.Rows[rowIndex]["Kind_No"]);
            
        }
        #region 属性
        public Pro_Kind_M pkm { get; set; }
        public string Pd_No { get; set; }
        public string Pd_Name { get; set; }
        public decimal Price { get; set; }
        public string P_No { get; set; }
        #endregion
        public static bool Insert(IDataProvider ora, Pro_Kind_D pkd)
        {
            ora.Sql = "insert into pro_kind_d(kind_no,pd_no,pd_name,price,p_no) values(:kind_no,:pd_no,:pd_name,:price,:p_no)";
            ora.AddParameters(":kind_no",pkd.pkm.Kind_No);
            ora.AddParameters(":pd_no",pkd.Pd_No);
            ora.AddParameters(":pd_name",pkd.Pd_Name);
            ora.AddParameters(":price",pkd.Price);
            ora.AddParameters(":p_no", pkd.P_No);
            return ora.ExecuteSQLString();
            
        }
        /// <summary>
        /// Deletes one item by its pair of keys. Other items under the same kind are untouched.
        /// </summary>
        public static bool delete(IDataProvider ora, Pro_Kind_D pkd)
        {
            ora.Sql = "delete pro_kind_d where kind_no = :kind_no and pd_no = :pd_no";
            ora.AddParameters(":kind_no",pkd.pkm.Kind_No);
            ora.AddParameters(":pd_no",pkd.Pd_No);
            return ora.ExecuteSQLString();
        }
        /// <summary>
        /// Matches on kind_no and pd_no, so this method cannot change those two keys. Only pd_name,
        /// price and p_no change.
        /// </summary>
        public static bool UPDATE(IDataProvider ora, Pro_Kind_D pkd)
        {
            ora.Sql = "update pro_kind_d set pd_name = :pd_name,price = :price,p_no = :p_no where kind_no = :kind_no and pd_no = :pd_no";
            ora.AddParameters(":kind_no", pkd.pkm.Kind_No);
            ora.AddParameters(":pd_no", pkd.Pd_No);
            ora.AddParameters(":pd_name",pkd.Pd_Name);
            ora.AddParameters(":price", pkd.Price);
            ora.AddParameters(":p_no", pkd.P_No);
            return ora.ExecuteSQLString();
            
        }
        public static List<Pro_Kind_D> SelectbyKindNo(string kind_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,pd_no,pd_name,price,p_no from pro_kind_d where kind_no = :kind_no";
            ora.AddParameters(":kind_no",kind_no);
            return DataProvider.Entity.DataEntityBase<Pro_Kind_D>.CreateInstances(
                ora.ExecuteDataTable());
        }
        public static List<Pro_Kind_D> SelectbyAll()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,pd_no,pd_name,price,p_no from pro_kind_d order by kind_no,pd_no";
            return DataProvider.Entity.DataEntityBase<Pro_Kind_D>.CreateInstances(
                ora.ExecuteDataTable());
        }
        /// <summary>
        /// Reads every item of the kind through SelectbyKindNo and scans the list for pd_no. If
        /// more than one item matches, the last one is kept; if none matches, null is returned.
        /// </summary>
        public static Pro_Kind_D SelectbyPdNo(string kind_no,string pd_no)
        {
            IDataProvider ora = CreateOracleHQ();
            List<Pro_Kind_D> lpkd = SelectbyKindNo(kind_no);
            Pro_Kind_D pkd = null;
            for (int i = 0; i <= lpkd.Count - 1; i++)
            {
                if (lpkd[i].Pd_No == pd_no)
                {
                    pkd = lpkd[i];
                }
            }
            return pkd;

        }
        public static List<Pro_Kind_D> SelectByUnSelect(string quoteno)
        {
            IDataProvider ora = CreateOracleHQ();
            // The minus subquery leaves the kind/item pairs that have no cst_quote_d row for this
            // quote. The join back to pro_kind_d then fetches their names and prices. For example,
            // if kind K1 has items 01 and 02 and quote Q already holds K1/01, the query returns
            // only K1/02. p_no is not selected, so the results carry no p_no from the database.
            ora.Sql = "select d.kind_no,d.pd_no,d.pd_name,d.price from " +
                      "(select kind_no,pd_no from pro_kind_d " +
                      " minus "+
                      " select kind_no,pd_no from cst_quote_d  where quote_no = :quote_no) a, "+
                      " pro_kind_d d " +
                      "where a.kind_no = d.kind_no and a.pd_no = d.pd_no order by kind_no,pd_no";
            ora.AddParameters(":quote_no",quoteno);
            return DataProvider.Entity.DataEntityBase<Pro_Kind_D>.CreateInstances (ora.ExecuteDataTable());
        }

    }
}
