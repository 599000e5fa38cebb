/*
 * Reads monthly stock snapshots from stk_h and compares each product with the month before.
 * SelectByYear_Month compares two stored months. SelectByThisYear_Month compares all of stk_m,
 * which has no month filter, against the month before a given one. SelectByAllYear_Month totals
 * one month. Each row read back builds a Stk_H whose constructor fetches the matching Product_M,
 * so every result row costs one extra query.
 */
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using System.Collections.Generic;

namespace Components.Business
{
    public class Stk_H : DataEntryBase<Stk_H>
    {
        public Stk_H() { }
        public Stk_H(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // The cast throws on a DBNull P_No, so every query that feeds this constructor must
            // return a non-null p_no column.
            this.Pm = Components.Business.Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }

        public Product_M Pm { get; set; }
        public decimal Price { get; set; }
        public decimal Qty { get; set; }
        public decimal Amount { get; set; }
        public string Year_Month { get; set; }
        public decimal Diff_Amount { get; set; }
        public decimal Last_qty { get; set; }
        public decimal Last_price { get; set; }

        public static Stk_H SelectByAllYear_Month(string year_month)
        {
            IDataProvider ora = CreateOracleHQ();
            // The fixed p_no literal gives the constructor a P_No value to look up, while the sum
            // spans every product stored for that month.
            ora.Sql = "select '110003' as p_no,sum(amount) as amount from stk_h where year_month = :year_month";
            ora.AddParameters(":year_month", year_month);

            return CreateInstance(ora.ExecuteDataTable());
        }

        public static List<Stk_H> SelectByYear_Month(string year_month)
        {
            IDataProvider ora = CreateOracleHQ();
            // year_month is read as six digits, year then month. A shorter string makes Substring
            // throw, and non-digits make int.Parse throw.
            string m = year_month.Substring(4, 2);
            string old_date = null;
            if (m == "01")
            {
                // January wraps to December of the year before: 202401 - 89 = 202312. Subtracting
                // 1 would give the invalid 202400.
                old_date = (int.Parse(year_month) - 89).ToString();
            }
            else
                old_date = (int.Parse(year_month) - 1).ToString();

            //取這個月比上個月的差異
            ora.Sql = "select a.p_no,a.price,a.qty,nvl(b.last_qty,0) as last_qty,b.price as last_price,a.amount,(a.amount - nvl(b.amount,0)) as diff_amount "
                    + "from ( select p_no, price, qty, amount "
                    + "from stk_h t where year_month = :year_month) a, "
                    + "(select p_no, price, qty as last_qty, amount "
                    + " from stk_h t where year_month = :old_date) b "
                    + "where a.p_no = b.p_no(+) and a.amount - nvl(b.amount,0) != 0 "
                    + "order by a.p_no";

            // The outer join (+) above keeps products with no row in the previous month: their
            // last_qty becomes 0, last_price stays null and diff_amount equals the full amount.
            // Products whose amount did not change are left out.
            ora.AddParameters(":year_month", year_month);
            ora.AddParameters(":old_date", old_date);
            return CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// year_month only picks the stk_h baseline month. The current side always reads all of
        /// stk_m, so the result depends on stk_m at call time.
        /// </summary>
        public static List<Stk_H> SelectByThisYear_Month(string year_month) //將本月跟上個月做比較  
        {
            IDataProvider ora = CreateOracleHQ();
            string m = year_month.Substring(4, 2);
            string old_date = null;
            if (m == "01")
            {
                old_date = (int.Parse(year_month) - 89).ToString();
            }
            else
                old_date = (int.Parse(year_month) - 1).ToString();
            // Same join and filter as SelectByYear_Month, so only products in stk_m whose amount
            // differs from the baseline appear. Products found only in stk_h are dropped by the
            // one-sided outer join.
            ora.Sql = "select a.p_no,a.price,a.qty,nvl(b.last_qty,0) as last_qty,b.price as last_price,a.amount,(a.amount - nvl(b.amount,0)) as diff_amount "
                    + "from ( select p_no, price, qty, amount "
                    + "from stk_m t ) a, "
                    + "(select p_no, price, qty as last_qty, amount "
                    + " from stk_h t where year_month = :old_date ) b "
                    + "where a.p_no = b.p_no(+) and a.amount - nvl(b.amount,0) != 0 "
                    + "order by a.p_no";
            ora.AddParameters(":old_date", old_date);

            return CreateInstances(ora.ExecuteDataTable());
        }

    }
}
