/*
 * Each test writes rows through a data class's Insert on a provider from CreateOracleProvider,
 * then reads them back through that class's Select methods. The StandIn helpers Product, Customer
 * and Sql set up reference rows and raw table rows. Every test uses its own key prefix, such as
 * V19, IN20 or P22, and filters on it, so rows written by other tests do not disturb the counts
 * and orders checked here.
 */
using System;
using System.Linq;
using Components.Business;
using Interface;
using Xunit;
using static Components.Tests.StandIn;

namespace Components.Tests
{
    /// <summary>
    /// Suppliers, receipts and returns, stock and its history, issues, conversions,
    /// stock checks, pickups and shipping methods.
    /// </summary>
    public class StockTests
    {
        [Fact]
        public void Suppliers_ListedByNameAndByReturns()
        {
            IDataProvider ora = Vender_M.CreateOracleProvider();
            Assert.True(Vender_M.Insert(ora, new Vender_M { Vender_No = "V19-1", Vender_Name = "Zeta Supply 19", Vend_Tel = "555-0119" }));
            Assert.True(Vender_M.Insert(ora, new Vender_M { Vender_No = "V19-2", Vender_Name = "Alpha Supply 19" }));
            // Create_Date was not set on the object, so the insert stamps it, and it must fall
            // within a day of today.
            Vender_M saved = Vender_M.SelectByVenderNo("V19-1");
            Assert.Equal("555-0119", saved.Vend_Tel);
            Assert.InRange(saved.Create_Date, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            // SelectByAll orders by name, so Alpha's V19-2 comes before Zeta's V19-1.
            Assert.Equal(new[] { "V19-2", "V19-1" }, Vender_M.SelectByAll().Select(v => v.Vender_No).Where(n => n.StartsWith("V19")));

            // Only V19-1 gets a return header, and SelectByRetn_Vender lists just the vendors that
            // have returns.
            Ven_Retn_M.Insert(ora, new Ven_Retn_M { Retn_No = "R19", vender_m = saved, in_stk_m = new In_Stk_M { In_No = "IN19" } });
            Assert.Contains(Vender_M.SelectByRetn_Vender(), v => v.Vender_No == "V19-1");
            Assert.DoesNotContain(Vender_M.SelectByRetn_Vender(), v => v.Vender_No == "V19-2");
        }

        [Fact]
        public void StockReceipts_ByDateVendorAndProduct()
        {
            IDataProvider ora = In_Stk_M.CreateOracleProvider();
            Vender_M vendor = new Vender_M { Vender_No = "V20", Vender_Name = "Vendor 20" };
            Vender_M.Insert(ora, vendor);
            Product_M product = Product("P20", 3m);
            DateTime d1 = new DateTime(2040, 3, 1), d2 = new DateTime(2040, 3, 31);
            // The total is the amount plus both taxes: 100 + 5 + 7.5 = 112.50. Pay_Date falls nine
            // days into the range.
            In_Stk_M first = new In_Stk_M { In_No = "IN20-1", vender_M = vendor, Pay_Date = d1.AddDays(9), Amount = 100m, T_Gst = 5m, T_Pst = 7.5m, Total = 112.50m, P_Flag = "N" };
            Assert.True(In_Stk_M.Insert(ora, first));
            Assert.True(In_Stk_M.Insert(ora, new In_Stk_M { In_No = "IN20-2", vender_M = vendor, Pay_Date = d1.AddDays(19), Amount = 50m, T_Gst = 2.5m, Total = 52.5m, P_Flag = "Y" }));
            In_Stk_M saved = In_Stk_M.SelectByInNo("IN20-1");
            Assert.Equal(("Vendor 20", 112.5m), (saved.vender_M.Vender_Name, saved.Total));
            // In_Date is stamped as today on insert. That puts it far outside d1..d2, so the range
            // below must be filtering on Pay_Date.
            Assert.InRange(saved.In_Date, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            Assert.Equal(new[] { "IN20-1", "IN20-2" }, In_Stk_M.SelectByDate(d1, d2).Select(i => i.In_No));
            In_Stk_M group = In_Stk_M.SelectByGroupByDate(d1, d2).Single();
            // The grouping is per vendor: 100 + 50 = 150, 5 + 2.5 = 7.5 and 112.5 + 52.5 = 165.
            Assert.Equal((150m, 7.5m, 165m, "V20"), (group.Amount, group.T_Gst, group.Total, group.vender_M.Vender_No));
            Assert.Equal("IN20-2", In_Stk_M.SelectByDate_pf(d1, d2, "Y").Single().In_No);
            Assert.Equal(2, In_Stk_M.SelectByVenderDate("V20", d1, d2).Count);
            // Only IN20-1 has exactly this pay date. Its Remark joins the receipt number and the
            // total, and the total is written without a trailing zero.
            Assert.Equal("IN20-1 $112.5", In_Stk_M.SelectByVender_Date("V20", d1.AddDays(9)).Single().Remark);

            // The line amount is In_Qty times Price: 10 × 10 = 100.
            Assert.True(In_Stk_D.Insert(ora, new In_Stk_D { instkm = first, pm = product, In_Qty = 10m, Price = 10m, Amount = 100m, Remark = "lot A20" }));
            Assert.Equal("Vendor 20", In_Stk_D.SelectbyInno("IN20-1").Single().instkm.vender_M.Vender_Name);
            Assert.Equal(10m, In_Stk_D.SelectbyP_No("P20").Single().In_Qty);
            DateTime today = DateTime.Today;
            // The line lookups range around today, the stamped receipt date, not around the pay
            // dates.
            Assert.Single(In_Stk_D.SelectbyDate_PNo("P20", today.AddDays(-1), today.AddDays(1)));
            Assert.Single(In_Stk_D.SelectbyDate_PNo_Ven("P20", "V20", today.AddDays(-1), today.AddDays(1)));
            Assert.Empty(In_Stk_D.SelectbyDate_PNo_Ven("P20", "V19-1", today.AddDays(-1), today.AddDays(1)));
            // The fuzzy lookup matches on the line's Remark.
            Assert.Equal("P20", In_Stk_D.SelectbyDate_fuzzy("lot A20").Single().pm.P_No);
        }

        [Fact]
        public void SupplierReturns_ByDateTimeVendorAndProduct()
        {
            IDataProvider ora = Ven_Retn_M.CreateOracleProvider();
            Vender_M vendor = new Vender_M { Vender_No = "V21", Vender_Name = "Vendor 21" };
            Vender_M.Insert(ora, vendor);
            In_Stk_M receipt = new In_Stk_M { In_No = "IN21", vender_M = vendor };
            In_Stk_M.Insert(ora, receipt);
            DateTime day = new DateTime(2041, 4, 10);
            Ven_Retn_M retn = new Ven_Retn_M { Retn_No = "R21", vender_m = vendor, in_stk_m = receipt, Retn_Date = day.AddHours(15), Invoice_No = "VI21" };
            Assert.True(Ven_Retn_M.Insert(ora, retn));
            Ven_Retn_M saved = Ven_Retn_M.SelectBy_RetnNo("R21");
            Assert.Equal(("Vendor 21", "IN21", day.AddHours(15)), (saved.vender_m.Vender_Name, saved.in_stk_m.In_No, saved.Retn_Date));

            // The line total is Qty × Price + Gst: 2 × 10 + 1 = 21.
            Assert.True(Ven_Retn_D.Insert(ora, new Ven_Retn_D { ven_retn_m = retn, pm = Product("P21"), Qty = 2m, Price = 10m, Gst = 1m, Total = 21m }));
            // The range ends at 12:00, before the 15:00 return, so the filter compares full times,
            // not just dates.
            Assert.Empty(Ven_Retn_D.SelectbyDate(day, day.AddHours(12)));
            Assert.Equal(21m, Ven_Retn_D.SelectbyDate(day, day.AddDays(1)).Single().Total);
            Assert.Single(Ven_Retn_D.SelectbyDate_Vender(day, day.AddDays(1), "V21"));
            Assert.Empty(Ven_Retn_D.SelectbyDate_Vender(day, day.AddDays(1), "V20"));
            Assert.Single(Ven_Retn_D.SelectbyDate_PNo("P21", day, day.AddDays(1)));
            Assert.Equal("IN21", Ven_Retn_D.SelectbyPNo("P21").Single().ven_retn_m.in_stk_m.In_No);
        }

        [Fact]
        public void Stock_OnHandAmountsAndMonthAgainstMonth()
        {
            Product_M a = Product("P22-A", 4m), b = Product("P22-B", 5m), c = Product("P22-C", 3m);
            IDataProvider ora = Stk_M.CreateOracleProvider();
            // The total before any writes is kept because other tests' stock also counts toward
            // it.
            decimal before = Stk_M.SelectByAllAmount().Amount;
            Assert.True(Stk_M.Insert(ora, new Stk_M { pm = a, Price = 4m, Qty = 9m }));
            Assert.True(Stk_M.Insert(ora, new Stk_M { pm = b, Price = 6m }));
            Stk_M fresh = Stk_M.SelectByPNo("P22-A");
            // The insert ignores the given Qty of 9, so new stock starts at zero quantity and zero
            // amount.
            Assert.Equal((0m, 0m), (fresh.Qty, fresh.Amount));
            Assert.True(Stk_M.UpdateStkM_Qty(ora, "P22-A", 5m));
            // Amount is written as given: 11, not 2 × 6 = 12.
            Assert.True(Stk_M.UpdateStkM(ora, new Stk_M { pm = b, Qty = 2m, Amount = 11m }));
            Stk_M counted = Stk_M.SelectByPNo("P22-A");
            // Setting the quantity also sets the amount: 5 × 4 = 20.
            Assert.Equal((5m, 20m), (counted.Qty, counted.Amount));
            // The overall total rises by 20 + 11 = 31.
            Assert.Equal(31m, Stk_M.SelectByAllAmount().Amount - before);
            // B's stock price of 6 differs from its product price of 5, so it is listed. A's
            // prices agree at 4, so it is not.
            Assert.Contains(Stk_M.SelectDiff_All(), s => s.pm.P_No == "P22-B" && s.Price == 6m);
            Assert.DoesNotContain(Stk_M.SelectDiff_All(), s => s.pm.P_No == "P22-A");
            Assert.Contains(Stk_M.SelectByAll(), s => s.P_No == "P22-A" && s.P_Name == "Product P22-A--S");

            // Each row is product, month key, price, quantity and amount, for an earlier month and
            // a later one. For example, A's earlier row has 4 × 3 = 12.
            Sql("insert into stk_h values (:p0, '204112', 4, 3, 12), (:p0, '204201', 4, 5, 20), (:p1, '204201', 5, 1, 5), (:p2, '204112', 3, 1, 3), (:p2, '204201', 3, 1, 3)", "P22-A", "P22-B", "P22-C");
            // The later month totals 20 + 5 + 3 = 28.
            Assert.Equal(28m, Stk_H.SelectByAllYear_Month("204201").Amount);
            Stk_H[] changed = Stk_H.SelectByYear_Month("204201").Where(h => h.Pm.P_No.StartsWith("P22")).ToArray();
            // Each row is compared with the earlier month. A changes by 20 − 12 = 8, with last
            // quantity 3 and price 4. B has no earlier row, so it changes by 5 with last values 0.
            // C stays at 3, so it is left out.
            Assert.Equal(new[] { ("P22-A", 8m, 3m, 4m), ("P22-B", 5m, 0m, 0m) }, changed.Select(h => (h.Pm.P_No, h.Diff_Amount, h.Last_qty, h.Last_price)));
            // Live stock is compared with the stored month. A is 20 against 20 and drops out,
            // while B is 11 against 5, giving 6.
            Stk_H live = Stk_H.SelectByThisYear_Month("204202").Single(h => h.Pm.P_No.StartsWith("P22"));
            Assert.Equal(("P22-B", 6m), (live.Pm.P_No, live.Diff_Amount));

            Sql("insert into stk_adj (p_no, a_date, price, b_qty, diff_amount) values (:p0, :p1, 2.5, 4, 1)", "P22-A", new DateTime(2042, 1, 15));
            Stk_Adj adjustment = Stk_Adj.SelectByDate(new DateTime(2042, 1, 1), new DateTime(2042, 1, 31)).Single();
            // The stock amount is price times b_qty: 2.5 × 4 = 10.
            Assert.Equal(("P22-A", 10m, 1m), (adjustment.pm.P_No, adjustment.Stk_Amount, adjustment.Diff_Amount));
        }

        [Fact]
        public void StockIssues_HeaderAndLinesByDate()
        {
            IDataProvider ora = Out_Stk_M.CreateOracleProvider();
            DateTime day = new DateTime(2043, 5, 5);
            // The Remark is set here but reads back as null, so the insert does not write it.
            Out_Stk_M issue = new Out_Stk_M { Out_No = "O23", Out_Date = day, Dlv_No = "W23", Amount = 40m, Remark = "not written" };
            Assert.True(Out_Stk_M.Insert(ora, issue));
            Out_Stk_M saved = Out_Stk_M.SelectbyOutNo("O23");
            Assert.Equal(("W23", 40m, null), (saved.Dlv_No, saved.Amount, saved.Remark));
            // Equal bounds take in a record dated on that very day.
            Assert.Equal("O23", Out_Stk_M.SelectbyDate(day, day).Single().Out_No);
            Assert.True(Out_Stk_D.Insert(ora, new Out_Stk_D { out_stk_m = issue, pm = Product("P23"), Out_Qty = 4m, Price = 10m, Amount = 40m }));
            Assert.Equal(("W23", 4m), (Out_Stk_D.SelectbyDate_PNo("P23", day, day).Single().out_stk_m.Dlv_No, Out_Stk_D.SelectbyDate(day, day).Single().Out_Qty));
        }

        [Fact]
        public void ProductConversion_ByDateStatusAndProduct()
        {
            Product_M a = Product("P24-A"), b = Product("P24-B");
            IDataProvider ora = Trans_M.CreateOracleProvider();
            Trans_M whole = new Trans_M { Tra_No = "T24-1", pm1 = a, P_Qty = 10m, pm2 = b, Pt_Qty = 5m, Status = "N" };
            Assert.True(Trans_M.Insert(ora, whole));
            Assert.True(Trans_M.Insert_Sparate(ora, new Trans_M { Tra_No = "T24-2", pm1 = a, P_Qty = 3m, Status = "N" }));
            Assert.True(Trans_D.Insert(ora, new Trans_D { trans_m = whole, product_m = b, qty = 5m, price = 2m, amount = 10m }));
            Assert.Equal(10m, Sql("select amount from trans_d where tra_no = :p0", "T24-1").Rows[0]["amount"]);

            // Conversions are dated on insert, so the range brackets today.
            DateTime d1 = DateTime.Today.AddDays(-1), d2 = DateTime.Today.AddDays(1);
            Trans_M saved = Trans_M.SelectByDate(d1, d2, "N").Single(t => t.Tra_No == "T24-1");
            Assert.Equal(("P24-A", "P24-B", 5m), (saved.pm1.P_No, saved.pm2.P_No, saved.Pt_Qty));
            Assert.Empty(Trans_M.SelectByDate(d1, d2, "Y"));
            // Both conversions use a, and T24-2 comes back last.
            Trans_M separate = Trans_M.SelectByDatePm(d1, d2, a, "N").Last();
            Assert.Equal(("T24-2", null), (separate.Tra_No, separate.pm2));
            Assert.Equal("T24-1", Trans_M.SelectByDatePm2(d1, d2, b, "N").Single().Tra_No);
        }

        [Fact]
        public void StockCheck_CountedLinesGetTheirDifference()
        {
            Product_M product = Product("P25", 4m);
            IDataProvider ora = Chk_M.CreateOracleProvider();
            // The list is cleared first so that Single sees only this test's row.
            Assert.True(CHK_LIST.delete(ora));
            Assert.True(CHK_LIST.insert(ora, new CHK_LIST { product_m = product }));
            Assert.Equal("Product P25", CHK_LIST.selectbyall().Single().product_m.P_Name);

            Chk_M check = new Chk_M { Chk_No = "CK25", Remark = "year end" };
            Assert.True(Chk_M.Insert(ora, check));
            DateTime checkDate = Chk_M.selectbyChkNo("CK25").Chk_Date;
            // The check date is stamped without a time of day.
            Assert.Equal(checkDate.Date, checkDate);
            Assert.Contains(Chk_M.selectbyAll(), c => c.Chk_No == "CK25");
            Assert.True(Chk_d.insert(ora, new Chk_d { chk_m = check, product_m = product, Chk_qty = 8m, price = 4m }));
            // Update fills the stock side: the error is 8 − 10 = −2, and its amount is −2 × 4 =
            // −8.
            Assert.True(Chk_d.Update(ora, new Chk_d { chk_m = check, product_m = product, Stk_qty = 10m, Err_qty = -2m, Reason = "lost", err_amount = -8m }));
            Chk_d line = Chk_d.SelectbyChkM_Pno("CK25", "P25");
            // Chk_qty keeps the inserted 8 even though the update's object held 0, so Update does
            // not overwrite it.
            Assert.Equal((8m, 10m, -2m, "year end"), (line.Chk_qty, line.Stk_qty, line.Err_qty, line.chk_m.Remark));
            Assert.Single(Chk_d.SelectbyChkM("CK25"));
        }

        [Fact]
        public void Pickups_LinesTotalPerProduct()
        {
            Product_M a = Product("P26-A"), b = Product("P26-B");
            IDataProvider ora = PickUp_M.CreateOracleProvider();
            DateTime day = new DateTime(2046, 6, 6);
            // Both pickups share one customer and one date.
            PickUp_M first = new PickUp_M { PU_No = "PU26-1", PU_date = day, cst_mast = Customer("Pickup Twentysix") }, second = new PickUp_M { PU_No = "PU26-2", PU_date = day, cst_mast = first.cst_mast };
            Assert.True(PickUp_M.Insert(ora, first));
            Assert.True(PickUp_M.Insert(ora, second));
            Assert.Equal("Pickup Twentysix", PickUp_M.SelectByPUno("PU26-1").cst_mast.Cst_Name);
            Assert.Equal(2, PickUp_M.SelectByData(day, day).Count);
            Assert.True(PickUp_D.Insert(ora, new PickUp_D { pickup_m = first, pm = a, p_qty = 2m }));
            Assert.True(PickUp_D.Insert(ora, new PickUp_D { pickup_m = first, pm = b, p_qty = 3m }));
            Assert.True(PickUp_D.Insert(ora, new PickUp_D { pickup_m = second, pm = a, p_qty = 4m }));
            Assert.Equal(new[] { "PU26-1", "PU26-1" }, PickUp_D.SelectByPuNo("PU26-1").Select(d => d.pickup_m.PU_No));
            // Quantities are summed per product across pickups: A has 2 + 4 = 6 and B has 3.
            Assert.Equal(new[] { ("P26-A", 6m), ("P26-B", 3m) }, PickD_All.SelectByAll().Where(p => p.pm.P_No.StartsWith("P26")).Select(p => (p.pm.P_No, p.p_qty)));
            Assert.True(PickUp_List.Insert(ora, new PickUp_List { pm = a, Qty = 2m, Pick_Date = day, Pick_No = "PL26" }));
            Assert.Equal("P26-A", Sql("select p_no from pickup_list where pick_no = :p0", "PL26").Rows[0]["p_no"]);
        }

        [Fact]
        public void ShippingMethods_SalesRowsLookUpTheirs()
        {
            // The rows are written in reverse key order to show that the listing sorts them.
            Sql("insert into ship_method values (:p0, :p1), (:p2, :p3)", "S27-2", "Truck", "S27-1", "Courier");
            Assert.Equal(new[] { "S27-1", "S27-2" }, Ship_Method.SelectByAll().Select(s => s.Ship_No).Where(n => n.StartsWith("S27")));
            Assert.Equal("Truck", Ship_Method.SelectByShipNo("S27-2").Ship_Name);
            // An unknown key returns an object with a null Ship_No, not null.
            Assert.Null(Ship_Method.SelectByShipNo("none").Ship_No);
            // Sale_M reads row 0 of the table and resolves ship_no S27-1 to its method, Courier.
            Sale_M sale = new Sale_M(Sql("select :p0 as sal_no, :p1 as ship_no, :p2 as cst_name", "SA27", "S27-1", "Ann"), 0);
            Assert.Equal(("SA27", "Courier", "Ann"), (sale.Sal_No, sale.ship_method.Ship_Name, sale.Cst_Name));
        }
    }
}
