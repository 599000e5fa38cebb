/*
 * Handles combo headers in combo_m, each tying a combo number to the product it is sold as, with a
 * price and a remark. Combo_D lines refer to these headers by CB_NO. Mapping a header from a row
 * also loads its product.
 */
using System.Data;
using System.Collections.Generic;
using Interface;

namespace Components.Business
{
    public class Combo_M : DataEntryBase<Combo_M>
    {
        public Combo_M() { }
        public Combo_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }
        public string CB_NO { get; set; }
        public Product_M pm { get; set; }
        public decimal Price { get; set; }
        public string Remark { get; set; }
        public static bool Insert(IDataProvider ora, Combo_M cm)
        {
            // The price stored is the product's Price from cm.pm, not cm.Price, so the combo's
            // price is copied from the product at insert time.
            ora.Sql = "insert into combo_m(cb_no,p_no,price,remark) values(:cb_no,:p_no,:price,:remark)";
            ora.AddParameters(":cb_no", cm.CB_NO);
            ora.AddParameters(":p_no", cm.pm.P_No);
            ora.AddParameters(":price", cm.pm.Price);
            ora.AddParameters(":remark", cm.Remark);
            return ora.ExecuteSQLString();
        }
        public static Combo_M SelectbyCBNO(string combo_no)
        {
            IDataProvider ora = Combo_M.CreateOracleHQ();
            ora.Sql = "select cb_no,p_no,price,remark from combo_m where cb_no = :cb_no";
            ora.AddParameters(":cb_no", combo_no);
            return Combo_M.CreateInstance(ora.ExecuteDataTable());
        }
        public static Combo_M SelectbyP_NO(string p_no)
        {
            IDataProvider ora = Combo_M.CreateOracleHQ();
            // Looks up a header by the product it is built on rather than by combo number.
            ora.Sql = "select cb_no,p_no,price,remark from combo_m where p_no = :p_no";
            ora.AddParameters(":p_no", p_no);
            return Combo_M.CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Combo_M> Selectbyall()
        {
            IDataProvider ora = Combo_M.CreateOracleHQ();
            // Returns all headers sorted by combo number.
            ora.Sql = "select cb_no,p_no,price,remark from combo_m order by cb_no";
            return Combo_M.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
