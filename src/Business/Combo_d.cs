/*
 * Keeps the component lines of combos in combo_d, each tying a combo number to a product with
 * quantity, price and remark. Lines are inserted one at a time and deleted per combo. They are
 * read per combo, per combo and product, or by the product the combo header is built on. Every
 * line mapped from a row also loads its Combo_M and Product_M, and that Combo_M in turn loads its
 * own product.
 */
using System.Data;
using System.Collections.Generic;
using Interface;

namespace Components.Business
{
    public class Combo_D : DataEntryBase<Combo_D>
    {
        public Combo_D() { }
        public Combo_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            combo_m = Combo_M.SelectbyCBNO((string)table.Rows[rowIndex]["CB_NO"]);
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_NO"]);
        }
        public Combo_M combo_m{get;set;}
        public Product_M pm { get; set; }
        public decimal price { get; set; }
        public decimal qty { get; set; }
        public string remark { get; set; }
        public static bool Insert(IDataProvider ora, Combo_D cd)
        {
            // The price written comes from the linked product (cd.pm.Price), not from cd.price.
            // combo_m and pm must both be set.
            ora.Sql = "insert into combo_d(cb_no,p_no,qty,price,remark) values(:cb_no,:p_no,:qty,:price,:remark)";
            ora.AddParameters(":cb_no", cd.combo_m.CB_NO);
            ora.AddParameters(":p_no", cd.pm.P_No);
            ora.AddParameters(":price", cd.pm.Price);
            ora.AddParameters(":qty", cd.qty);
            ora.AddParameters(":remark", cd.remark);
            return ora.ExecuteSQLString();
        }
        public static bool delete(IDataProvider ora, string cb_no)
        {
            // Removes all lines of the combo.
            ora.Sql = "delete combo_d where cb_no = :cb_no";
            ora.AddParameters(":cb_no", cb_no);
            return ora.ExecuteSQLString();
        }
        public static bool Update_Qty(IDataProvider ora, Combo_D cd)
        {
            // Changes only the quantity of the one line matched by combo and product.
            ora.Sql = "update combo_d set qty = :qty  where cb_no = :cb_no and p_no = :p_no";
            ora.AddParameters(":cb_no", cd.combo_m.CB_NO);
            ora.AddParameters(":p_no", cd.pm.P_No);
            ora.AddParameters(":qty", cd.qty);
            ora.AddParameters(":remark", cd.remark);
            return ora.ExecuteSQLString();
        }
        public static Combo_D SelectbyCB_P_NO(string cb_no, string p_no)
        {
            IDataProvider ora = Combo_D.CreateOracleHQ();
            ora.Sql = "select cb_no,p_no,qty,price,remark from combo_d where cb_no = :cb_no and p_no = :p_no";
            ora.AddParameters(":cb_no", cb_no);
            ora.AddParameters(":p_no", p_no);
            return Combo_D.CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Combo_D> SelectbyCombo_P_NO(string p_no)
        {
            IDataProvider ora = Combo_D.CreateOracleHQ();
            // Finds combos whose header product in combo_m equals p_no and returns all their
            // lines. Here p_no is the combo's own product, not one of its components.
            ora.Sql = "select m.cb_no,d.p_no,qty,d.price,d.remark from combo_m m,combo_d d where m.cb_no = d.cb_no and m.p_no = :p_no";
            ora.AddParameters(":p_no", p_no);
            return Combo_D.CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Combo_D> SelectbyCB_NO(string cb_no)
        {
            IDataProvider ora = Combo_D.CreateOracleHQ();
            ora.Sql = "select cb_no,p_no,qty,price,remark from combo_d where cb_no = :cb_no order by p_no";
            ora.AddParameters(":cb_no", cb_no);
            return Combo_D.CreateInstances(ora.ExecuteDataTable());
        }
     }
}
