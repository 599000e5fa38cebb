/*
 * Maintains chk_list, a plain list of product numbers. Products are added one by one, the whole
 * list is cleared at once, and it is read back sorted. Each entry mapped from a row loads its
 * product with one more query.
 */
using System.Data;
using System.Collections.Generic;
using Interface;

namespace Components.Business
{
    public class CHK_LIST : DataEntryBase<CHK_LIST>
    {
        public CHK_LIST() { }
        public CHK_LIST(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            product_m = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        public Product_M product_m { get; set; }

        public static bool insert(IDataProvider ora, CHK_LIST cl)
        {
            ora.Sql = "insert into chk_list(p_no) values(:p_no)";
            ora.AddParameters(":p_no", cl.product_m.P_No);
            return ora.ExecuteSQLString();
        }
        public static bool delete(IDataProvider ora)
        {
            // There is no where clause, so every row in chk_list is deleted.
            ora.Sql = "delete chk_list ";
            return ora.ExecuteSQLString();
        }
        public static List<CHK_LIST> selectbyall()
        {
            IDataProvider ora = CHK_LIST.CreateOracleHQ();
            // Only p_no is selected, and the constructor uses it to load the product.
            ora.Sql = "select p_no  from chk_list order by p_no";
            return CHK_LIST.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
