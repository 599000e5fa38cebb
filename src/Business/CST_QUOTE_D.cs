/*
 * Stores the lines of a quote in cst_quote_d, each a product with quantity, price and amount.
 * Lines are added one by one, removed all at once per quote and read back per quote. Every line
 * mapped from a row also loads its quote header and its product, which costs two extra queries per
 * row.
 */
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Interface;
using Components;

namespace Components.Business
{
    public class Cst_Quote_D : DataEntryBase<Cst_Quote_D>
    {
        public Cst_Quote_D() { }
        public Cst_Quote_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            cst_quote_m = Cst_Quote_M.SelectByQuoteNo((string)table.Rows[rowIndex]["Quote_No"]);
            pkd = Pro_Kind_D.SelectbyPdNo((string)table.Rows[rowIndex]["Kind_no"], (string)table.Rows[rowIndex]["Pd_No"]);
        }
        public Cst_Quote_M cst_quote_m { get; set; }
        public Pro_Kind_D pkd { get; set; }
        public decimal Qty { get; set; }
        public decimal price { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Needs cst_quote_m, pkd and pkd.pkm to be set, because the kind number comes from the
        /// product's pkm. Amount is stored as given, not computed from qty and price.
        /// </summary>
        public static bool Insert(IDataProvider ora, Cst_Quote_D wd)
        {
            ora.Sql = "insert into cst_quote_d(quote_no,kind_no,pd_no,qty,price,amount) values(:quote_no,:kind_no,:pd_no,:qty,:price,:amount) ";
            ora.AddParameters(":quote_no", wd.cst_quote_m.Quote_No);
            ora.AddParameters(":pd_no", wd.pkd.Pd_No);
            ora.AddParameters(":kind_no", wd.pkd.pkm.Kind_No);
            ora.AddParameters(":qty", wd.Qty);
            ora.AddParameters(":price", wd.price);
            ora.AddParameters(":amount", wd.Amount);
            return ora.ExecuteSQLString();
        }
        public static bool Delete(IDataProvider ora, string quote_no)
        {
            // Deletes every line of the quote, not a single product.
            ora.Sql = "delete cst_quote_d where quote_no = :quote_no";
            ora.AddParameters(":quote_no", quote_no);
            return ora.ExecuteSQLString();
        }
        public static List<Cst_Quote_D> SelectByQuoteNo(string quoteno)
        {
            IDataProvider ora;
            ora = CreateOracleHQ();
            // Lines come back sorted by kind number, then by product number.
            ora.Sql = "select quote_no,kind_no,pd_no,qty,price,amount from cst_quote_d where quote_no = :quote_no order by kind_no,pd_no";
            ora.AddParameters(":quote_no", quoteno);
            return Cst_Quote_D.CreateInstances(ora.ExecuteDataTable());
        }
      }
}
