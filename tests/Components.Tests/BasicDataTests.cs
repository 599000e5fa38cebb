/*
 * Checks the master-data classes: users and employees with their stop and start states, the three
 * category levels and the catalogue rows below them, products, bundles and the quote catalogue.
 * Rows are written through each class's Insert, Update or delete, or through the StandIn Sql
 * helper for the lower category tables. They are then read back with the static Select methods.
 * Results are filtered to each test's own keys because other tests share the tables.
 */
using System;
using System.Linq;
using Components.Basic;
using Components.Business;
using Interface;
using Xunit;
using static Components.Tests.StandIn;

namespace Components.Tests
{
    /// <summary>
    /// Users, employees, categories, products, bundles and the quote catalogue.
    /// </summary>
    public class BasicDataTests
    {
        [Fact]
        public void Users_NewUserGetsPasswordNameAndStateAndLogsOnWithItsPassword()
        {
            // A new user comes back with Stop "N" even though none was given.
            Assert.True(Users.Insert(new Users("U5 Ann") { Boss = "B1" }));
            Users user = Users.SelectByEmpnm("U5 Ann");
            Assert.Equal(("B1", "N"), (user.Boss, user.Stop));

            user.Password = "secret";
            Assert.True(Users.Update(user));
            // Update_Name changes the name, Cst and Boss. The Cst "C5" it sets is still there at
            // the end, after the password change.
            Assert.True(Users.Update_Name(new Users("U5 Anna") { EmpNO = user.EmpNO, Cst = "C5", Boss = "B2" }));
            Assert.Equal("U5 Anna", Users.SelectByEmpno(user.EmpNO).EmpNm);
            Assert.Equal("U5 Anna", Users.LoginOn(user.EmpNO, "secret").EmpNm);
            // Only EmpNO and the new password are carried. After this the old password stops
            // working and the new one logs on.
            Assert.True(Users.Update_Pass(new Users(null) { EmpNO = user.EmpNO, Password = "better" }));
            Assert.Null(Users.LoginOn(user.EmpNO, "secret"));
            Assert.NotNull(Users.LoginOn(user.EmpNO, "better"));

            // UpdateOff sets Stop to "Y" and Stpdt to today with no time part. UpdateOn sets Stop
            // back to "N" and clears Stpdt to the default value.
            Assert.True(Users.UpdateOff(user.EmpNO));
            Users off = Users.SelectByLoginName(user.EmpNO);
            Assert.Equal("Y", off.Stop);
            Assert.Equal(off.Stpdt.Date, off.Stpdt);
            Assert.InRange(off.Stpdt, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            Assert.True(Users.UpdateOn(user.EmpNO));
            Assert.Contains(Users.SelectByAll(), u => u.EmpNO == user.EmpNO && u.Stop == "N" && u.Stpdt == default(DateTime) && u.Cst == "C5");
        }

        [Fact]
        public void Employee_NewEmployeeStartsTodayStopsAndStartsAgain()
        {
            // Insert sets Stadt to today, as a date only.
            Assert.True(Employee.Insert(new Employee("E6 Ann") { Boss = "B6" }));
            Employee emp = Employee.SelectByEmpnm("E6 Ann");
            Assert.Equal(emp.Stadt.Date, emp.Stadt);
            Assert.InRange(emp.Stadt, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));

            emp.Cst = "C6";
            emp.Rate_Hour = 20.5m;
            // Update_boss stores Cst and Rate_Hour. Update_Stop then sets Stop to "Y" and takes
            // Stpdt from the object.
            Assert.True(Employee.Update_boss(emp));
            emp.Stpdt = new DateTime(2030, 6, 1);
            Assert.True(Employee.Update_Stop(emp));
            Employee stopped = Employee.SelectByEmpno(emp.EmpNO);
            Assert.Equal(("Y", 20.5m, "C6", new DateTime(2030, 6, 1)), (stopped.Stop, stopped.Rate_Hour, stopped.Cst, stopped.Stpdt));
            // SelectByStart lists only employees that are not stopped. UpdateOn puts this one back
            // and clears Stpdt.
            Assert.DoesNotContain(Employee.SelectByStart(), e => e.EmpNO == emp.EmpNO);
            Assert.True(Employee.UpdateOn(emp.EmpNO));
            Assert.Contains(Employee.SelectByStart(), e => e.EmpNO == emp.EmpNO);
            Assert.Contains(Employee.SelectByAll(), e => e.EmpNm == "E6 Ann" && e.Stpdt == default(DateTime));
        }

        [Fact]
        public void Categories_EachLevelLooksUpTheLevelAbove()
        {
            IDataProvider ora = Kind_Info.CreateOracleProvider();
            Assert.True(Kind_Info.Insert(ora, new Kind_Info { Kind_No = "K7", Kind_Name = "Tools", Kind_Acct = "A7" }));
            // Update renames the category but leaves Kind_Acct at A7, so the category can still be
            // found by that account.
            Assert.True(Kind_Info.Update(ora, new Kind_Info { Kind_No = "K7", Kind_Name = "Hand tools", Kind_Acct = "other" }));
            Assert.Equal("A7", Kind_Info.SelectByKindNo("K7").Kind_Acct);
            Assert.Equal("Hand tools", Kind_Info.SelectByKindAcct("A7").Kind_Name);
            Assert.Contains(Kind_Info.SelectByAll(), k => k.Kind_No == "K7");

            // This adds two level-1 rows under K7, one level-2 row under K7-2, and two catalogue
            // rows under K7-2-1, both with price 10 and 19.99.
            Sql("insert into kind_info_1 values (:p0, :p1, :p2), (:p0, :p3, :p4)", "K7", "K7-1", "Saws", "K7-2", "Hammers");
            Sql("insert into kind_info_2 values (:p0, :p1, :p2)", "K7-2", "K7-2-1", "Claw hammers");
            Sql("insert into product_c4_m values (:p0, :p1, :p2, :p3, :p4, :p5, null), (:p0, :p6, :p7, :p8, :p4, :p5, null)",
                "K7-2-1", "C7-2", "Stanley", "Claw 16oz", 10m, 19.99m, "C7-1", "Estwing", "Claw 20oz");
            // SelectbyKindNo orders by number, K7-1 before K7-2, while SelectbyAll orders by name,
            // Hammers before Saws.
            Assert.Equal(new[] { "K7-1", "K7-2" }, Kind_Info_1.SelectbyKindNo("K7").Select(k => k.Kind_1_No));
            Assert.Equal(new[] { "Hammers", "Saws" }, Kind_Info_1.SelectbyAll().Where(k => k.kind_info.Kind_No == "K7").Select(k => k.Kind_1_Name));
            Assert.Equal("Hand tools", Kind_Info_1.SelectbyKind_1_No("K7-2").kind_info.Kind_Name);
            // Each level reaches the one above it, so a level-2 row yields the top category's
            // name.
            Assert.Equal("Hand tools", Kind_Info_2.SelectbyKind_2_No("K7-2-1").kind_info_1.kind_info.Kind_Name);
            Assert.Equal("Claw hammers", Kind_Info_2.SelectbyKindNo_1("K7-2").Single().Kind_2_Name);

            Assert.Equal(new[] { "C7-1", "C7-2" }, Product_C4_M.SelectbyKindNo_2("K7-2-1").Select(c => c.C4_No));
            // Both lookups match on a fragment: "est" and "20oz" each find only C7-1.
            Assert.Equal("C7-1", Product_C4_M.SelectbyLIKE("est").Single().C4_No);
            Assert.Equal("C7-1", Product_C4_M.SelectbyLIKE_NAME("20oz").Single().C4_No);
            Product_C4_M item = Product_C4_M.SelectbyC4NO("C7-2");
            // The sixth inserted value reads back as Msrp_Price, and the level-2 name comes with
            // the row.
            Assert.Equal((19.99m, "Claw hammers"), (item.Msrp_Price, item.kind_2_info.Kind_2_Name));
        }

        [Fact]
        public void Products_StoppedProductsLeaveThePickLists()
        {
            IDataProvider ora = Product_M.CreateOracleProvider();
            Kind_Info kind = new Kind_Info { Kind_No = "K8", Kind_Name = "Fasteners" };
            Kind_Info.Insert(ora, kind);
            Product_M bolt = new Product_M { P_No = "P8-1", P_Name = "Bolt8", kind_info = kind, Price = 2m, S_Price = 3m, C_Price = 1m };
            Product_M nut = new Product_M { P_No = "P8-2", P_Name = "Nut8", P_Size = "M6", kind_info = kind, Price = 0.5m };
            Assert.True(Product_M.Insert(ora, bolt));
            Assert.True(Product_M.Insert(ora, nut));
            Product_M saved = Product_M.SelectByPNo("P8-1");
            // Insert leaves P_Stop and CK_Status at "N".
            Assert.Equal(("N", "N", "Fasteners", 3m), (saved.P_Stop, saved.CK_Status, saved.kind_info.Kind_Name, saved.S_Price));

            // Stopping the nut removes it from SelectByKind and SelectByNoStop. SelectByAll still
            // counts it, and SelectByLooking still finds it by "ut8".
            nut.P_Stop = "Y";
            nut.View_YN = "Y";
            Assert.True(Product_M.Update(ora, nut));
            bolt.CK_Status = "Y";
            Assert.True(Product_M.Update_CheckYN(ora, bolt));
            Assert.Equal("Y", Product_M.SelectByPNo("P8-1").CK_Status);
            Assert.Equal("Y", Product_M.SelectByPNo("P8-2").View_YN);

            Assert.Equal(new[] { "P8-1" }, Product_M.SelectByKind("K8").Select(p => p.P_No));
            Assert.Contains(Product_M.SelectByNoStop(), p => p.P_No == "P8-1");
            Assert.DoesNotContain(Product_M.SelectByNoStop(), p => p.P_No == "P8-2");
            // SelectByPurchase returns the bolt's name as "Bolt8---"; the bolt was saved with no
            // P_Size.
            Assert.Contains(Product_M.SelectByPurchase(), p => p.P_No == "P8-1" && p.P_Name == "Bolt8---");
            Assert.Equal(2, Product_M.SelectByAll().Count(p => p.kind_info.Kind_No == "K8"));
            Assert.Equal("P8-2", Product_M.SelectByLooking("ut8").Single().P_No);
        }

        [Fact]
        public void Bundles_HeaderAndLinesTakeTheProductPrices()
        {
            Product_M set = Product("P9-S", 30m), a = Product("P9-A", 5m), b = Product("P9-B", 7m);
            IDataProvider ora = Combo_M.CreateOracleProvider();
            Combo_M combo = new Combo_M { CB_NO = "CB9", pm = set, Price = 99m, Remark = "kit" };
            // The bundle was given Price 99 but reads back 30, the price of its product P9-S.
            Assert.True(Combo_M.Insert(ora, combo));
            Combo_M savedCombo = Combo_M.SelectbyCBNO("CB9");
            Assert.Equal((30m, "P9-S"), (savedCombo.Price, savedCombo.pm.P_No));
            Assert.Equal("CB9", Combo_M.SelectbyP_NO("P9-S").CB_NO);
            Assert.Contains(Combo_M.Selectbyall(), c => c.CB_NO == "CB9");

            // Line prices also follow the product: 100 is given and 5 is stored. Update_Qty
            // changes only the quantity, from 2 to 3.
            Assert.True(Combo_D.Insert(ora, new Combo_D { combo_m = combo, pm = a, qty = 2, price = 100m }));
            Assert.True(Combo_D.Insert(ora, new Combo_D { combo_m = combo, pm = b, qty = 1 }));
            Assert.True(Combo_D.Update_Qty(ora, new Combo_D { combo_m = combo, pm = a, qty = 3 }));
            Combo_D line = Combo_D.SelectbyCB_P_NO("CB9", "P9-A");
            Assert.Equal((5m, 3m, "P9-S"), (line.price, line.qty, line.combo_m.pm.P_No));
            Assert.Equal(new[] { "P9-A", "P9-B" }, Combo_D.SelectbyCB_NO("CB9").Select(d => d.pm.P_No));
            // Lines can also be found by the bundle's own product, and both come back.
            Assert.Equal(2, Combo_D.SelectbyCombo_P_NO("P9-S").Count);
            // delete takes the bundle number and removes all of its lines.
            Assert.True(Combo_D.delete(ora, "CB9"));
            Assert.Empty(Combo_D.SelectbyCB_NO("CB9"));
        }

        [Fact]
        public void QuoteCatalogue_UnselectedItemsLeaveOutWhatTheQuoteHolds()
        {
            IDataProvider ora = Pro_Kind_M.CreateOracleProvider();
            Pro_Kind_M kind = new Pro_Kind_M { Kind_No = "Q10", Kind_Name = "Decks" };
            Assert.True(Pro_Kind_M.Insert(ora, kind));
            kind.Kind_Name = "Cedar decks";
            Assert.True(Pro_Kind_M.Update(ora, kind));
            Assert.Equal("Cedar decks", Pro_Kind_M.SelectByKindNo("Q10").Kind_Name);
            Assert.Contains(Pro_Kind_M.SelectByAll(), k => k.Kind_No == "Q10");

            // This creates three items, D1 to D3, under Q10, all at price 10; D2 is then raised to
            // 50.
            Pro_Kind_D[] items = "D1 D2 D3".Split(' ').Select(pd => new Pro_Kind_D { pkm = kind, Pd_No = pd, Pd_Name = "Deck " + pd, Price = 10m, P_No = "P10" }).ToArray();
            foreach (Pro_Kind_D item in items)
                Assert.True(Pro_Kind_D.Insert(ora, item));
            items[1].Price = 50m;
            Assert.True(Pro_Kind_D.UPDATE(ora, items[1]));
            Pro_Kind_D d2 = Pro_Kind_D.SelectbyPdNo("Q10", "D2");
            Assert.Equal((50m, "Cedar decks"), (d2.Price, d2.pkm.Kind_Name));
            Assert.Equal(3, Pro_Kind_D.SelectbyAll().Count(d => d.pkm.Kind_No == "Q10"));

            // The quote header QT10 is never inserted; only its number is carried on the line.
            // With D1 on that quote, SelectByUnSelect leaves D2 and D3.
            Cst_Quote_D.Insert(ora, new Cst_Quote_D { cst_quote_m = new Cst_Quote_M { Quote_No = "QT10" }, pkd = items[0], Qty = 1 });
            Assert.Equal(new[] { "D2", "D3" }, Pro_Kind_D.SelectByUnSelect("QT10").Where(d => d.pkm.Kind_No == "Q10").Select(d => d.Pd_No));
            Assert.True(Pro_Kind_D.delete(ora, items[2]));
            Assert.Equal(2, Pro_Kind_D.SelectbyKindNo("Q10").Count);
            // After the kind is deleted, SelectByKindNo returns null.
            Assert.True(Pro_Kind_M.delete(ora, kind));
            Assert.Null(Pro_Kind_M.SelectByKindNo("Q10"));
        }
    }
}
