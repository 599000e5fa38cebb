/*
 * Writes one detail line of a transfer into trans_D, linked to its Trans_M by tra_no and to a
 * product by p_no. The row constructor only calls the base, so reading a line loads no related
 * objects.
 */
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;

namespace Components.Business
{
    public class Trans_D : DataEntryBase<Trans_D>
    {
        public Trans_D() { }
        public Trans_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        public Trans_M trans_m { get; set; }
        public Product_M product_m { get; set; }
        public decimal qty { get; set; }
        public decimal amount { get; set; }
        public decimal price { get; set; }
        public string Remark { get; set; }

        public static bool Insert(IDataProvider ora, Trans_D td)
        {
            // Both td.trans_m and td.product_m must be set. Quantity, price and amount are stored
            // as given, with no check that amount equals qty * price.
            ora.Sql = "insert into trans_D(tra_no,p_no,qty,price,amount,remark) values(:tra_no,:p_no,:qty,:price,:amount,:remark)";
            ora.AddParameters(":tra_no", td.trans_m.Tra_No);
            ora.AddParameters(":p_no", td.product_m.P_No);
            ora.AddParameters(":qty", td.qty);
            ora.AddParameters(":amount", td.amount);
            ora.AddParameters(":price", td.price);
            ora.AddParameters(":remark", td.Remark);
            return ora.ExecuteSQLString();
        }
    }
}
