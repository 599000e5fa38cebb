/*
 * Seeds rows through the business classes and raw SQL, then checks what the report views compute
 * from them: per-category outgoing totals, yearly month-by-month grids, monthly stock movement per
 * product, and available stock for the own store and the DRAROFEN store. Each test uses codes
 * ending in 37, and its assertions filter on those codes, so rows from other tests do not affect
 * its results.
 */
using System;
using System.Linq;
using Components.Business;
using Components.VIEW;
using Interface;
using Xunit;
using static Components.Tests.StandIn;

namespace Components.Tests
{
    /// <summary>
    /// The report views.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void AccountOut_TotalsOutgoingEntriesPerCategoryByFlag()
        {
            // The life and project views split payments by P_Flag, so one category is seeded with
            // "N" and one with "Y".
            IDataProvider ora = Payment_Name.CreateOracleProvider();
            Payment_Name.Insert(ora, new Payment_Name { Pay_No = "PAY37-L", Pay_Name = "Groceries 37", P_Flag = "N" });
            Payment_Name.Insert(ora, new Payment_Name { Pay_No = "PAY37-P", Pay_Name = "Materials 37", P_Flag = "Y" });
            DateTime d1 = new DateTime(2057, 1, 1), d2 = new DateTime(2057, 1, 31);
            CardEntry("CD37", d1.AddDays(1), "OUT", 20m, "PAY37-L");
            CardEntry("CD37", d1.AddDays(2), "OUT", 15m, "PAY37-L");
            // This IN entry of 99 must be left out: the Groceries total expected below is 20 + 15
            // = 35.
            CardEntry("CD37", d1.AddDays(3), "IN", 99m, "PAY37-L");
            CardEntry("CD37", d1.AddDays(4), "OUT", 50m, "PAY37-P");
            // The window from 1 to 31 January covers all four entries on days 2 to 5, so only the
            // direction and the flag decide what each view counts.
            Assert.Equal(new[] { ("Groceries 37", 35m) }, View_Account_D_Out.SelectByDate_Life(d1, d2).Select(v => (v.Pay_Name, v.Amount)));
            Assert.Equal(new[] { ("Materials 37", 50m) }, View_Account_D_Out.SelectByDate_Project(d1, d2).Select(v => (v.Pay_Name, v.Amount)));
        }

        [Fact]
        public void YearViews_EachCallSeesTheYearItSets()
        {
            IDataProvider ora = Bank_Card.CreateOracleProvider();
            Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD37-H", Card_Name = "Card 37" });
            // Three month rows, two in 2057 and one in 2058, show that SelectByYear picks rows by
            // the year part of year_month.
            Sql("insert into bank_account_h (card_no, year_month, curr_total) values (:p0, '205702', 15), (:p0, '205712', 16), (:p0, '205802', 25)", "CD37-H");
            View_Account_H year = View_Account_H.SelectByYear("2057").Single(v => v.bank_card.Card_No == "CD37-H");
            // V_Jan has no source row, so the view reports it as 0 rather than leaving it empty.
            Assert.Equal((15m, 16m, 0m, "Card 37"), (year.V_Feb, year.V_Dec, year.V_Jan, year.bank_card.Card_Name));
            // A second call with another year must not reuse the 2057 result.
            Assert.Equal(25m, View_Account_H.SelectByYear("2058").Single(v => v.bank_card.Card_No == "CD37-H").V_Feb);

            Payment_Name tax = new Payment_Name { Pay_No = "PAY37-G", Pay_Name = "Supplies 37" };
            // The provider from Bank_Card is reused here to insert a Payment_Name and
            // Company_Out_M rows.
            Payment_Name.Insert(ora, tax);
            Company_Out_M.Insert(ora, new Company_Out_M { Card_No = "CD37-H", Pay_Date = new DateTime(2057, 3, 3), B_Gst = 5m, payname = tax });
            Company_Out_M.Insert(ora, new Company_Out_M { Card_No = "CD37-H", Pay_Date = new DateTime(2058, 3, 3), B_Gst = 7m, payname = tax });
            View_Gst_H gst = View_Gst_H.SelectByYear("2057").Single(v => v.payment_name.Pay_No == "PAY37-G");
            // GST is taken from B_Gst and placed in the month of Pay_Date: the 3 March 2057 entry
            // gives V_Mar 5, and April has no entry, so V_Apr is 0.
            Assert.Equal((5m, 0m, "Supplies 37"), (gst.V_Mar, gst.V_Apr, gst.payment_name.Pay_Name));
            Assert.Equal(7m, View_Gst_H.SelectByYear("2058").Single(v => v.payment_name.Pay_No == "PAY37-G").V_Mar);
        }

        [Fact]
        public void ProductSum_MonthlyMovementOfTheProductItSets()
        {
            Product_M product = Product("P37"), other = Product("P37-X");
            // The stock row and every movement are dated today, so they all fall into the month
            // this view reports on.
            DateTime today = DateTime.Today;
            string month = today.ToString("yyyyMM");
            Sql("insert into stk_h (p_no, year_month, qty) values (:p0, :p1, 3), (:p2, :p1, 8)", "P37", month, "P37-X");
            IDataProvider ora = In_Stk_M.CreateOracleProvider();
            Vender_M vendor = new Vender_M { Vender_No = "V37" };
            In_Stk_M receipt = new In_Stk_M { In_No = "IN37", vender_M = vendor, Pay_Date = today };
            In_Stk_M.Insert(ora, receipt);
            In_Stk_D.Insert(ora, new In_Stk_D { instkm = receipt, pm = product, In_Qty = 10m, Pst = 0.8m });
            Out_Stk_M issue = new Out_Stk_M { Out_No = "O37", Out_Date = today };
            Out_Stk_M.Insert(ora, issue);
            Out_Stk_D.Insert(ora, new Out_Stk_D { out_stk_m = issue, pm = product, Out_Qty = 4m });
            Ven_Retn_M retn = new Ven_Retn_M { Retn_No = "R37", vender_m = vendor, in_stk_m = receipt, Retn_Date = today };
            Ven_Retn_M.Insert(ora, retn);
            Ven_Retn_D.Insert(ora, new Ven_Retn_D { ven_retn_m = retn, pm = product, Qty = 1m });
            // The conversion uses up 2 of P37 (P_Qty) and produces 6 of P37-X (Pt_Qty), so it
            // counts as trans_qty for the first product and trans_in_qty for the second.
            Trans_M.Insert(ora, new Trans_M { Tra_No = "T37", pm1 = product, P_Qty = 2m, pm2 = other, Pt_Qty = 6m, Status = "N" });

            View_Product_Sum sum = View_Product_Sum.SelectP_No("P37").Single();
            Assert.Equal((month, "P37", 3m, 10m, 0.8m, 4m, 1m, 2m, 0m, 9m),
                (sum.year_month, sum.product_m.P_No, sum.stk_qty, sum.pur_qty, sum.pst_total, sum.out_qty, sum.retn_qty, sum.trans_qty, sum.trans_in_qty, sum.pur_diff_qty));
            View_Product_Sum converted = View_Product_Sum.SelectP_No("P37-X").Single();
            // P37-X has no purchase, so pur_qty is 0, while its stk_h quantity of 8 and its
            // conversion intake of 6 still show.
            Assert.Equal(("P37-X", 8m, 6m, 0m), (converted.product_m.P_No, converted.stk_qty, converted.trans_in_qty, converted.pur_qty));
        }

        [Fact]
        public void StockAvailable_OwnStoreAndTheDrarofenStore()
        {
            Product_M a = Product("P37-A", 2m, "K37"), b = Product("P37-B", 1m, "K37");
            IDataProvider ora = Stk_M.CreateOracleProvider();
            Stk_M.Insert(ora, new Stk_M { pm = a, Price = 2m });
            Stk_M.Insert(ora, new Stk_M { pm = b, Price = 1m });
            Stk_M.UpdateStkM_Qty(ora, "P37-A", 10m);
            Stk_M.UpdateStkM_Qty(ora, "P37-B", 3m);
            b.View_YN = "Y";
            Product_M.Update(ora, b);
            Work_M order = Order("W37", Customer("Stock Thirtyseven"), 0m, new DateTime(2057, 1, 1), "S");
            Work_D.Insert(ora, new Work_D { work_m = order, pm = a, Qty = 3m });
            Work_D.Insert(ora, new Work_D { work_m = order, pm = b, Qty = 3m });

            // Amount is S_Qty times the Stk_M price (10 × 2 = 20 and 3 × 1 = 3). M_Qty is the 3 on
            // the open order for each product.
            Assert.Equal(new[] { ("P37-A", 10m, 3m, 20m), ("P37-B", 3m, 3m, 3m) },
                View_StkM_Avai.SelectByAllAvailable(null).Where(v => v.Kind_No == "K37").Select(v => (v.pm.P_No, v.S_Qty, v.M_Qty, v.Amount)));
            // P37-B is left out because its usable quantity is 3 − 3 = 0. P37-A keeps 10 − 3 = 7.
            Assert.Equal(new[] { "P37-A" }, View_StkM_Avai.SelectByAllAvailable_qty(null).Where(v => v.Kind_No == "K37").Select(v => v.P_No));
            Assert.Equal(20m, View_StkM_Avai.SelectByAllAvailable_Pno(null, "P37-A").Amount);
            Assert.Equal(2, View_StkM_Avai.SelectByKind_No(null, "K37").Count);
            // This variant adds the usable quantity to the product name after "-----[", so it
            // shows 7 for P37-A and 0 for P37-B.
            Assert.Equal(new[] { "Product P37-A-----[7", "Product P37-B-----[0" }, View_StkM_Avai.SelectByKind_Useqty("K37").Where(v => v.Kind_No == "K37").Select(v => v.P_Name));
            Assert.Equal(new[] { ("P37-A", 7m) }, View_StkM_Avai.SelectByKindNo_Qty(null, "K37").Select(v => (v.P_No, v.U_qty)));
            View_StkM_Total kind = View_StkM_Total.SelectByAllAvailable().Single(t => t.Kind_No == "K37");
            // Amount sums the rows (20 + 3 = 23). S_Amount prices the usable quantities instead (7
            // × 2 + 0 × 1 = 14).
            Assert.Equal((23m, 14m, "Kind K37"), (kind.Amount, kind.S_Amount, kind.kind_info.Kind_Name));

            // Rows for the DRAROFEN store are read from the telrora schema, so they are inserted
            // there directly.
            Sql("insert into telrora.product_m (p_no, p_name, kind_no) values (:p0, 'Remote 37', :p1)", "P37-R", "K37");
            Sql("insert into telrora.stk_m values (:p0, 5, 2, 10)", "P37-R");
            // The remote product has no work orders, so its M_Qty is 0.
            Assert.Equal(new[] { ("P37-R", 2m, 0m) }, View_StkM_Avai.SelectByAllAvailable("DRAROFEN").Where(v => v.Kind_No == "K37").Select(v => (v.P_No, v.S_Qty, v.M_Qty)));
            Assert.Equal(10m, View_StkM_Avai.SelectByAllAvailable_Pno("DRAROFEN", "P37-R").Amount);
            Assert.Single(View_StkM_Avai.SelectByKind_No("DRAROFEN", "K37"));
            Assert.Single(View_StkM_Avai.SelectByKindNo_Qty("DRAROFEN", "K37"));
            View_StkM_Total remote = View_StkM_Total.SelectByAllAvailable_DRAROFEN().Single(t => t.Kind_No == "K37");
            // The only remote K37 row gives the same value, 10, for both totals.
            Assert.Equal((10m, 10m), (remote.Amount, remote.S_Amount));
        }
    }
}
