/*
 * Keeps the lines of a stock check in chk_d, one per check number and product. A line is first
 * inserted with the counted quantity and price. Update later fills the stock quantity, difference,
 * difference amount and reason for the same check and product pair. Each line built from a row
 * loads its check header and its product, two more queries per row.
 */
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Interface;
using DataProvider;
using Components.Business;
namespace Components.Business
{
    public class Chk_d : DataEntryBase<Chk_d>
    {
        public Chk_d() { }
        public Chk_d(DataTable table, int rowIndex) : base(table, rowIndex)
        {
            chk_m = Chk_M.selectbyChkNo((string)table.Rows[rowIndex]["Chk_No"]);
            product_m = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }
        public Chk_M chk_m { get; set; }
        public Product_M product_m { get; set; }
        public decimal Chk_qty { get; set; }
        public decimal Stk_qty { get; set; }
        public decimal Err_qty { get; set; }
        public decimal price { get; set; }
        public decimal err_amount { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Writes only chk_no, p_no, chk_qty and price, and the other columns stay unset until
        /// Update runs. chk_m and product_m must both be set.
        /// </summary>
        public static bool insert(IDataProvider ora, Chk_d cd)
        {
            ora.Sql = "insert into chk_d(chk_no,p_no,chk_qty,price) values(:chk_no,:p_no,:chk_qty,:price)";
            ora.AddParameters(":chk_no", cd.chk_m.Chk_No);
            ora.AddParameters(":p_no", cd.product_m.P_No);
            ora.AddParameters(":chk_qty", cd.Chk_qty);
            ora.AddParameters(":price", cd.price);
            return ora.ExecuteSQLString();
        }
        public static bool Update(IDataProvider ora, Chk_d cd)
        {
            // Err_qty and err_amount are stored as the caller computed them; nothing here derives
            // them from Chk_qty, Stk_qty or price. Chk_qty and price are left unchanged.
            ora.Sql = "update chk_d set stk_qty = :stk_qty, err_qty = :err_qty,reason = :reason,err_amount = :err_amount where chk_no = :chk_no and p_no = :p_no";
            ora.AddParameters(":chk_no", cd.chk_m.Chk_No);
            ora.AddParameters(":p_no", cd.product_m.P_No);
            ora.AddParameters(":stk_qty", cd.Stk_qty);
            ora.AddParameters(":err_qty", cd.Err_qty);
            ora.AddParameters(":reason", cd.Reason);
            ora.AddParameters(":err_amount", cd.err_amount);
            return ora.ExecuteSQLString();
        }
        public static Chk_d SelectbyChkM_Pno(string chkno,string pno )
        {
            IDataProvider ora = Chk_d.CreateOracleHQ();
            // Returns the single line for one check and product pair.
            ora.Sql = "select chk_no,p_no,chk_qty,stk_qty,err_qty,reason,price,err_amount from chk_d where chk_no = :chkno and p_no = :p_no";
            ora.AddParameters(":chkno", chkno);
            ora.AddParameters(":p_no", pno);
            return Chk_d.CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Chk_d> SelectbyChkM(string chkno)
        {
            IDataProvider ora = Chk_d.CreateOracleHQ();
            ora.Sql = "select chk_no,p_no,chk_qty,stk_qty,err_qty,reason,price,err_amount from chk_d where chk_no = :chkno";
            ora.AddParameters(":chkno", chkno);
            return Chk_d.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
