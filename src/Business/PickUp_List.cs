/*
 * Holds one pickup_list row (a product, a quantity, a date and a pick number) and inserts it
 * through the caller's provider. When a row is read, the constructor looks up the product by P_No.
 */
using System;
using System.Data;
using Interface;
namespace Components.Business
{
    public class PickUp_List:DataEntryBase<PickUp_List>
    {
        public PickUp_List()
        { }
        public PickUp_List(DataTable table, int rowIndex)
            :base(table,rowIndex)
        {
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }
        #region 属性
        public DateTime Pick_Date { get; set; }
        public Product_M pm { get; set; }
        public decimal Qty { get; set; }
        public String Pick_No { get; set; }
        #endregion
        public static bool Insert(IDataProvider ora, PickUp_List pl)
        {
            ora.Sql = "insert into pickup_list(p_no,qty,pick_date,pick_no ) values(:p_no,:qty,:pick_date,:pick_no ) ";
            ora.AddParameters(":p_no",pl.pm.P_No);
            ora.AddParameters(":qty",pl.Qty);
            // Pick_Date is bound exactly as given. This differs from the quote insert, which takes
            // its dates from the database clock.
            ora.AddParameters(":pick_date",pl.Pick_Date);
            ora.AddParameters(":pick_no",pl.Pick_No);
            return ora.ExecuteSQLString();
        }
    }
}
