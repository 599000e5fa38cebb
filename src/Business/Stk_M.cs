/*
 * Keeps the per-product stock rows in stk_m: inserting a product's row, updating its quantity and
 * amount, and several lookups, one joined with product_m. The write methods take the caller's
 * IDataProvider, set its Sql and parameters and execute. The read methods open their own provider
 * through CreateOracleHQ. As in Stk_H, the row constructor fetches the Product_M for each row's
 * P_No.
 */
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using System.Collections.Generic;

namespace Components.Business
{
    public class Stk_M : DataEntryBase<Stk_M>
    {

        public Stk_M() { }
        public Stk_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Throws on a DBNull P_No, and costs one product query per row.
            this.pm = Components.Business.Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        public Product_M pm { get; set; }
        public decimal Price { get; set; }
        public decimal Qty { get; set; }
        public decimal Amount { get; set; }
        public string P_Name { get; set; }
        public string P_No { get; set; }

        public static bool Insert(IDataProvider ora, Stk_M sm)
        {
            // A new row always starts with qty and amount of zero, whatever sm.Qty and sm.Amount
            // hold. sm.pm must be set.
            ora.Sql = "insert into stk_m(p_no,price,qty,amount) values(:p_no,:price,0,0) ";
            ora.AddParameters(":p_no", sm.pm.P_No);
            ora.AddParameters(":price", sm.Price);
            return ora.ExecuteSQLString();
        }

        public static Stk_M SelectByAllAmount()
        {
            IDataProvider ora = CreateOracleHQ();
            // The fixed p_no literal lets the constructor read a P_No, and the sum covers every
            // product in stk_m.
            ora.Sql = "select '110003' as p_no,sum(amount) as amount from stk_m";
            return CreateInstance(ora.ExecuteDataTable());
        }

        public static Stk_M SelectByPNo(string pno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select p_no,price,qty,amount  from stk_m where p_no = :p_no";
            ora.AddParameters(":p_no", pno);
            return CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Stk_M> SelectDiff_All()
        {
            IDataProvider ora = CreateOracleHQ();
            // Lists products whose price in product_m differs from the price held in stk_m. The
            // price returned is the stk_m one.
            ora.Sql = "select p.p_no,p.p_name,s.price from product_m p,stk_m s where p.p_no = s.p_no and p.price <> s.price";
            return CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Stk_M> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            // p_name is replaced by name and size joined with "--", and rows come grouped by
            // kind_no, then name.
            ora.Sql = "select s.p_no,m.p_name||'--'||m.p_size as p_name,s.price,qty,amount,m.kind_no from stk_m s,product_m m where s.p_no = m.p_no order by m.kind_no, m.p_name";
            return CreateInstances(ora.ExecuteDataTable());
        }

        public static bool UpdateStkM_Qty(IDataProvider ora, string pno, decimal pqty)
        {
            // The amount is recomputed in the database from the new quantity and the row's stored
            // price. For example, qty 4 at price 2.5 gives amount 10.
            ora.Sql = "update stk_m set qty = :qty, amount = :qty * price where p_no = :p_no";

            ora.AddParameters(":p_no", pno);
            ora.AddParameters(":qty", pqty);
            return ora.ExecuteSQLString();
        }
        public static bool UpdateStkM(IDataProvider ora, Stk_M stkm)
        {
            // Unlike UpdateStkM_Qty, this writes the caller's Amount as given, with no check
            // against qty * price.
            ora.Sql = "update stk_m set qty = :qty, amount = :amount where p_no = :p_no";

            ora.AddParameters(":p_no", stkm.pm.P_No);
            ora.AddParameters(":qty", stkm.Qty);
            ora.AddParameters(":amount", stkm.Amount);
            return ora.ExecuteSQLString();
        }

    }
}
