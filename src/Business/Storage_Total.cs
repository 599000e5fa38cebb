/*
 * Produces one row of monthly figures for a management report: opening cash, the bank balance of
 * an earlier month, purchases with tax, vendor returns with tax, stock issued and the stock total.
 * Each query cross-joins six subqueries, a to f, so the figures arrive as columns of a single
 * record. The period comes from the database clock (sysdate), not from arguments.
 * SelectByLastYearMonth shifts each period back one month, but the opening cash and stock total
 * subqueries are the same in both.
 */
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;

namespace Components.Business
{
    //管理報表裡五個東西的解算
    public class Storage_Total : DataEntryBase<Storage_Total>
    {
        public Storage_Total() { }
        public Storage_Total(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        public decimal Bas_Total { get; set; }
        public decimal Bah_Last_Total { get; set; }
        public decimal Pur_Total { get; set; }
        public decimal Pur_Gst { get; set; }
        public decimal Out_Total { get; set; }
        public decimal Retn_Total { get; set; }
        public decimal Retn_Gst { get; set; }
        public decimal Stk_Total { get; set; }

        /// <summary>
        /// Takes no arguments, so the period is always the current month by the database server's
        /// sysdate. In subquery b, the first of this month minus one day falls in the previous
        /// month.
        /// </summary>
        public static Storage_Total SelectByYearMonth()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select bas_total,bah_last_total,pur_total,pur_gst,retn_total,retn_gst,out_total,stk_total from "
                    //統計期金期初現金額
                    + "(SELECT total as bas_total "
                    + "from bank_account_s where card_no = '3009') a, "
                    //統計存摺期初現金額
                    + "(SELECT curr_total as bah_last_total "
                    + " from bank_account_h where card_no = '3009' and year_month = to_char(trunc(sysdate, 'mm') -1,'yyyymm') ) b, "
                    //統計本月從廠商進貨的總數
                    + "(SELECT sum(total) as pur_total,sum(T_Gst) as pur_gst "
                    + " from in_stk_m where to_char(pay_date, 'YYYYMM') = to_char(sysdate, 'yyyymm')) c, "
                    //統計本月退回廠商的總金額數
                    + "(SELECT sum(d.total) as retn_total,sum(d.gst) as retn_gst "
                    + " from ven_retn_m m,ven_retn_d d "
                    + "where to_char(retn_date, 'YYYYMM') = to_char(sysdate, 'yyyymm') and m.retn_no = d.retn_no) d, "
                    //統計本月出庫的總金額數
                    + "(SELECT sum(d.amount) as out_total "
                    + "from out_stk_m m,out_stk_d d "
                    + "where to_char(out_date, 'YYYYMM') = to_char(sysdate, 'yyyymm') and m.out_no = d.out_no) e, "
                    //統計本年度庫存金期末總數
                    + "(SELECT sum(amount) as stk_total "
                    + " from stk_m) f";
            // Subqueries a and b are not aggregates. If either finds no row, the cross join
            // returns no rows at all, and if either finds several, the record repeats. The sums in
            // c to f always give exactly one row, with null when nothing matches.
            return CreateInstance(ora.ExecuteDataTable());
        }


        /// <summary>
        /// Same figures one month earlier. b reads the balance two months back, and c to e read the
        /// previous month via add_months(sysdate, -1). f still sums the present stk_m, and a reads
        /// the same bank_account_s row.
        /// </summary>
        public static Storage_Total SelectByLastYearMonth()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select bas_total,bah_last_total,pur_total,pur_gst,retn_total,retn_gst,out_total,stk_total from "
                    //統計期金期初現金額
                    + "(SELECT total as bas_total "
                    + "from bank_account_s where card_no = '3009') a, "
                    //統計存摺期初現金額
                    + "(SELECT curr_total as bah_last_total "
                    + " from bank_account_h where card_no = '3009' and year_month = to_char(add_months(trunc(sysdate, 'mm'), -2), 'yyyymm')) b, "
                    //統計上月從廠商進貨的總數
                    + "(SELECT sum(total) as pur_total,sum(T_Gst) as pur_gst "
                    + " from in_stk_m where to_char(pay_date, 'YYYYMM') = to_char(add_months(sysdate, -1), 'yyyymm') ) c, "
                    //統計上月退回廠商的總金額數
                    + "(SELECT sum(d.total) as retn_total, sum(d.gst) as retn_gst "
                    + " from ven_retn_m m,ven_retn_d d "
                    + "where to_char(retn_date, 'YYYYMM') = to_char(add_months(sysdate, -1), 'yyyymm') and m.retn_no = d.retn_no) d, "
                    //統計上月出庫的總金額數
                    + "(SELECT sum(d.amount) as out_total "
                    + "from out_stk_m m,out_stk_d d "
                    + "where to_char(out_date, 'YYYYMM') = to_char(add_months(sysdate, -1), 'yyyymm') and m.out_no = d.out_no) e, "
                    //統計本年度庫存金期末總數
                    + "(SELECT sum(amount) as stk_total "
                    + " from stk_m) f";
            return CreateInstance(ora.ExecuteDataTable());
        }

    }
}
