/*
 * Checks the card, card-transaction, card-history, expense, inter-company, payment-category,
 * branch, payroll and management-figure classes against a database. Writes go through each class's
 * Insert or Update with a provider from CreateOracleProvider, or through the StandIn helpers such
 * as Sql and CardEntry. The static Select methods then read the rows back without a provider.
 * Every test shares the same tables, so each one keeps to its own key prefix and year, filters
 * results down to those keys, or measures a total as a before-and-after difference.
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
    /// Cards and their totals, card transactions and history, expenses, the
    /// inter-company account, payment categories, the branch, payroll and management figures.
    /// </summary>
    public class AccountTests
    {
        [Fact]
        public void Cards_AndTheirRunningTotals()
        {
            IDataProvider ora = Bank_Card.CreateOracleProvider();
            Assert.True(Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD28-V", Card_Name = "Visa 28", Card_Kind = "V", Pay_Date = "15" }));
            Assert.True(Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD28-X", Card_Name = "Store 28", Card_Kind = "X" }));
            Assert.Equal("15", Bank_Card.SelectbyCardNo("CD28-V").Pay_Date);
            Assert.Equal(2, Bank_Card.Selectbyall().Count(c => c.Card_No.StartsWith("CD28")));
            // Only the V-kind card comes back from SelectbyIncome; the X-kind card, inserted
            // without a Pay_Date, is left out.
            Assert.Equal(new[] { "CD28-V" }, Bank_Card.SelectbyIncome().Select(c => c.Card_No).Where(n => n.StartsWith("CD28")));

            // The raw row puts 100 for CD28-V in the column that reads back as Sys_InIt. The
            // Update that follows changes Income and Total but leaves that 100 in place, as the
            // tuple check shows.
            Sql("insert into bank_account_s values (:p0, 100, 0, 0, 0, 0), (:p1, 0, 0, 0, 0, 0)", "CD28-V", "CD28-X");
            // Only Card_No is set on bank_card, yet the read below comes back with the card's name
            // filled in from the card row.
            Assert.True(Bank_Account_S.Update(ora, new Bank_Account_S { bank_card = new Bank_Card { Card_No = "CD28-V" }, Income = 50m, Check_Out = 80m, Total = -30m }));
            Bank_Account_S totals = Bank_Account_S.SelectbyCardNo("CD28-V");
            Assert.Equal((100m, 50m, -30m, "Visa 28"), (totals.Sys_InIt, totals.Income, totals.Total, totals.bank_card.Card_Name));
            Assert.Equal(2, Bank_Account_S.SelectbyAll().Count(s => s.bank_card.Card_No.StartsWith("CD28")));
            // A branch row whose stk_area names CD28-X marks that card as storage, so
            // SelectbyAll_ExceptStorage keeps only CD28-V of the two.
            Sql("insert into branch (branch_no, stk_area) values (:p0, :p1)", "BR28", "CD28-X");
            Assert.Equal(new[] { "CD28-V" }, Bank_Account_S.SelectbyAll_ExceptStorage().Select(s => s.bank_card.Card_No).Where(n => n.StartsWith("CD28")));

            // Of the five numbers, the first (7) reads back as Sys_InIt and the last (4) as Total.
            Sql("insert into bank_account_t values (:p0, 7, 1, 2, 3, 4)", "CD28-V");
            Bank_Account_T transfers = Bank_Account_T.SelectbyCardNo("CD28-V");
            Assert.Equal((7m, "Visa 28"), (transfers.Sys_InIt, transfers.bank_card.Card_Name));
            Assert.Contains(Bank_Account_T.SelectbyAll(), t => t.bank_card.Card_No == "CD28-V" && t.Total == 4m);

            // This writes a TRA entry of -20 on 5 January 2048. The card is absent from
            // SelectbyCreditNotReturn over January 2048, where that entry falls, but is listed for
            // January 2049, where it has none.
            CardEntry("CD28-V", new DateTime(2048, 1, 5), "TRA", -20m, "PAY28");
            Assert.DoesNotContain(Bank_Card.SelectbyCreditNotReturn(new DateTime(2048, 1, 1), new DateTime(2048, 1, 31)), c => c.Card_No == "CD28-V");
            Assert.Contains(Bank_Card.SelectbyCreditNotReturn(new DateTime(2049, 1, 1), new DateTime(2049, 1, 31)), c => c.Card_No == "CD28-V");
        }

        [Fact]
        public void CardTransactions_SelectedFilteredGroupedAndDeleted()
        {
            IDataProvider ora = Bank_Account_D.CreateOracleProvider();
            Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD29", Card_Name = "Visa 29", Card_Kind = "V" });
            Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD29-B", Card_Name = "Bank 29" });
            Payment_Name.Insert(ora, new Payment_Name { Pay_No = "PAY29", Pay_Name = "Sales 29" });
            Payment_Name.Insert(ora, new Payment_Name { Pay_No = "PAY29-T", Pay_Name = "Transfer 29" });
            // The order carries Amount 100 and, after Update_workm, Tax_Fee 5. SelectByIncome_Date
            // later reports (W29, 100, 5) for the entry with sheet number W29, and 0 and 0 for
            // sheet "none", which names no order.
            Work_M order = Order("W29", Customer("Card Twentynine"), 100m, new DateTime(2049, 1, 1));
            order.Tax_Fee = 5m;
            Work_M.Update_workm(ora, order);
            DateTime d1 = new DateTime(2049, 1, 1), d2 = new DateTime(2049, 1, 31);
            // There are four entries. CD29 gets IN 100 on 5 January at 14:00 (sheet W29, remark
            // "paid"), OUT 40 on the 6th with an empty remark, and OUT -5 under PAY29-T on the 7th
            // with remark "N". CD29-B gets IN 60 on the 8th.
            CardEntry("CD29", d1.AddDays(4).AddHours(14), "IN", 100m, "PAY29", "W29", "paid");
            Bank_Account_D spent = CardEntry("CD29", d1.AddDays(5), "OUT", 40m, "PAY29", null, "");
            CardEntry("CD29", d1.AddDays(6), "OUT", -5m, "PAY29-T", null, "N");
            CardEntry("CD29-B", d1.AddDays(7), "IN", 60m, "PAY29", "none", "x");

            Bank_Account_D[] card = Bank_Account_D.SelectByCardNo("CD29", d1, d2).ToArray();
            // Pay_Date comes back as midnight even though the first entry was written at 14:00, so
            // the returned value carries only the day.
            Assert.Equal(new[] { d1.AddDays(4), d1.AddDays(5), d1.AddDays(6) }, card.Select(d => d.Pay_Date));
            Assert.Equal(("Visa 29", "Sales 29"), (card[0].bank_card.Card_Name, card[0].payname.Pay_Name));
            // The entry with the empty remark is left out, which leaves "paid" and "N".
            Assert.Equal(new[] { "paid", "N" }, Bank_Account_D.SelectByCardNo_Remark("CD29", d1, d2).Select(d => d.Remark));
            // With 0 as the decimal argument only the 40 comes back and the -5 is dropped. On the
            // next call, with -10 and PAY29-T, only the -5 comes back.
            Assert.Equal(new[] { 40m }, Bank_Account_D.SelectByCardNoGroupDate("CD29", 0m, "OUT", d1, d2).Select(d => d.Amount));
            Assert.Equal(new[] { -5m }, Bank_Account_D.SelectByCardTRANGroupDate("CD29", "PAY29-T", -10m, "OUT", d1, d2).Select(d => d.Amount));
            // Both cards count here: four entries in all, and three once SelectByAllDate_Remark
            // drops the entry with the empty remark.
            Assert.Equal(4, Bank_Account_D.SelectByAllDate(d1, d2).Count);
            Assert.Equal(3, Bank_Account_D.SelectByAllDate_Remark(d1, d2).Count);
            Assert.Equal("none", Bank_Account_D.SelectByAmount_Date(60m, d1, d2).Single().Sheet_No);
            Assert.Equal(new[] { 100m, 60m }, Bank_Account_D.SelectByKindGroupDate("IN", d1, d2).Select(d => d.Amount));
            Assert.Equal(new[] { ("W29", 100m, 5m), ("none", 0m, 0m) }, Bank_Account_D.SelectByIncome_Date(d1, d2).Select(d => (d.Sheet_No, d.m_amount, d.tax_fee)));
            // SelectByConfirmNull takes no date range, so the -5 entry is looked for among every
            // unconfirmed row.
            Assert.Contains(Bank_Account_D.SelectByConfirmNull(), d => d.Amount == -5m && d.bank_card.Card_No == "CD29");

            Sql("insert into bank_account_s (card_no, total) values (:p0, 0)", "CD29");
            CardEntry("CD29", d1.AddDays(8), "TRA", -20m, "PAY29");
            // Of CD29's entries only the -20 TRA entry is returned, not the negative OUT entry.
            Assert.Equal(-20m, Bank_Account_D.SelectByCreditCard_Return(d1, d2).Single().Amount);
            Vender_M vendor = new Vender_M { Vender_No = "V29", Vender_Name = "Vendor 29" };
            Vender_M.Insert(ora, vendor);
            In_Stk_M.Insert(ora, new In_Stk_M { In_No = "IN29", vender_M = vendor });
            // The PUR entry's sheet number IN29 leads to receipt IN29, and from there to the
            // vendor's name.
            CardEntry("CD29", d1.AddDays(9), "PUR", 30m, "PAY29", "IN29");
            Assert.Equal("Vendor 29", Bank_Account_D.SelectByCard_Pur_GroupDate("CD29", d1, d2).Single().Vender_Name);

            Assert.Contains(Bank_Account_D.SelectBygruopDate(d1, d2), g => g.bank_card.Card_No == "CD29-B" && g.Amount == 60m);
            // The result has one row per state and amount, in the order IN, OUT, PUR, TRA, with
            // the two OUT amounts kept as separate rows.
            Assert.Equal(new[] { ("IN", 100m), ("OUT", 40m), ("OUT", -5m), ("PUR", 30m), ("TRA", -20m) },
                Bank_Account_D.SelectBygruopCard_Date("CD29", d1, d2).Select(g => (g.Account_State, g.Amount)));
            Assert.Equal(new[] { 40m, -5m }, Bank_Account_D.SelectByCard_KindGroupDate("CD29", "OUT", d1, d2).Select(g => g.Amount));

            // The OUT 40 entry was written at midnight on the 6th. A lookup at 10:00 that day
            // still finds it, and Delete with the time moved to 18:00 still removes it.
            Assert.NotNull(Bank_Account_D.SelectByCard_pay_acc_amount_payno("CD29", d1.AddDays(5).AddHours(10), "OUT", 40m, "PAY29"));
            spent.Pay_Date = d1.AddDays(5).AddHours(18);
            Assert.True(Bank_Account_D.Delete(ora, spent));
            Assert.Null(Bank_Account_D.SelectByCard_pay_acc_amount_payno("CD29", d1.AddDays(5), "OUT", 40m, "PAY29"));
        }

        [Fact]
        public void CardHistory_YearPivotCardMonthsAndStock()
        {
            Bank_Card.Insert(Bank_Card.CreateOracleProvider(), new Bank_Card { Card_No = "CD30", Card_Name = "Card 30" });
            // The history rows are January 2050 (last 10, current 15), March 2050 (last 30) and
            // January 2051 (last 99); February 2050 has no row.
            Sql("insert into bank_account_h (card_no, year_month, last_total, curr_total) values (:p0, '205001', 10, 15), (:p0, '205003', 30, 35), (:p0, '205101', 99, 0)", "CD30");
            Sql("insert into stk_h (p_no, year_month, amount) values (:p0, '205001', 7)", "P30");
            Bank_Account_H year = Bank_Account_H.SelectByYear("2050").Single(h => h.bank_card.Card_No == "CD30");
            // The year pivot takes Last_Total for each month: January 10, March 30, and 0 for
            // February, which has no row.
            Assert.Equal((10m, 0m, 30m, "Card 30"), (year.V_Jan, year.V_Feb, year.V_Mar, year.bank_card.Card_Name));
            // Only the two 2050 months come back; 205101 belongs to the next year.
            Assert.Equal(new[] { "205001", "205003" }, Bank_Account_H.SelectByYear_Card("2050", "CD30").Select(h => h.Year_Month));
            Bank_Account_H stock = Bank_Account_H.SelectByAccountVSSTK_Year_Card("2050", "CD30").Single();
            // Only January has a stk_h row, so the joined result is that single month, pairing the
            // stock amount 7 with the history's Curr_Total 15.
            Assert.Equal(("205001", 7m, 15m), (stock.Year_Month, stock.Amount, stock.Curr_Total));
            Assert.Contains(Bank_Account_H.SelectByDate("205003"), h => h.bank_card.Card_No == "CD30");
            Assert.Equal(99m, Bank_Account_H.SelectByCard_Date("205101", "CD30").Last_Total);
            // SelectByDate needs the full six-digit year and month; the year alone matches
            // nothing.
            Assert.Empty(Bank_Account_H.SelectByDate("2050"));
        }

        [Fact]
        public void CompanyExpenses_ByCardPaymentAndFlag()
        {
            IDataProvider ora = Company_Out_M.CreateOracleProvider();
            Payment_Name rent = new Payment_Name { Pay_No = "PAY31", Pay_Name = "Rent 31" };
            Payment_Name.Insert(ora, rent);
            Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD31", Card_Kind = "V" });
            DateTime d1 = new DateTime(2051, 2, 1), d2 = new DateTime(2051, 2, 28);
            // This row is written at 10:00 with Amount 100, GST 5, PST 7 and Total 112, and the
            // list below returns its day at midnight.
            Assert.True(Company_Out_M.Insert(ora, new Company_Out_M { Card_No = "CD31", Pay_Date = d1.AddDays(2).AddHours(10), Account_State = "OUT", B_Gst = 5m, B_Pst = 7m, Amount = 100m, Total = 112m, payname = rent, P_Flag = "N", Remark = "N" }));
            Assert.True(Company_Out_M.Insert(ora, new Company_Out_M { Card_No = "CD31", Pay_Date = d1.AddDays(9), Account_State = "TRA", Amount = -20m, Total = -20m, payname = rent, P_Flag = "Y" }));
            Company_Out_M[] card = Company_Out_M.SelectByCardNo("CD31", d1, d2).ToArray();
            Assert.Equal(new[] { d1.AddDays(2), d1.AddDays(9) }, card.Select(o => o.Pay_Date));
            Assert.Equal("Rent 31", card[0].payname.Pay_Name);
            Assert.Equal(2, Company_Out_M.SelectByPayNo_Date("PAY31", d1, d2).Count);
            Assert.Equal(2, Company_Out_M.SelectByAllDate(d1, d2).Count);
            // The group gives exactly the OUT row's figures (100, 5, 7, 112). Had the -20 TRA row
            // been added in, Amount would be 80.
            Company_Out_M group = Company_Out_M.SelectByAllDate_Group(d1, d2).Single();
            Assert.Equal((100m, 5m, 7m, 112m), (group.Amount, group.B_Gst, group.B_Pst, group.Total));
            Assert.Contains(Company_Out_M.SelectByConfirmNull(), o => o.Card_No == "CD31" && o.Amount == 100m);
            // The TRA row flagged P_Flag "Y" is the one returned as a credit-card return.
            Assert.Equal(-20m, Company_Out_M.SelectByCreditCard_Return(d1, d2).Single().Amount);
        }

        [Fact]
        public void InterCompanyAccount_ListsIncomeOnly()
        {
            IDataProvider ora = Hg_Account_D.CreateOracleProvider();
            Payment_Name head = new Payment_Name { Pay_No = "PAY32", Pay_Name = "Head office" };
            Payment_Name.Insert(ora, head);
            DateTime day = new DateTime(2052, 1, 5);
            Assert.True(Hg_Account_D.Insert(ora, new Hg_Account_D { pay_name = head, Pay_Date = day, Account_State = "IN", Amount = 100m }));
            Assert.True(Hg_Account_D.Insert(ora, new Hg_Account_D { pay_name = head, Pay_Date = day, Account_State = "OUT", Amount = 50m }));
            // Only the IN row is returned; the OUT row on the same day is left out. A range whose
            // start and end are the same day still includes that day.
            Hg_Account_D income = Hg_Account_D.SelectBy_Date(day, day).Single();
            Assert.Equal((100m, "Head office"), (income.Amount, income.pay_name.Pay_Name));
            // Date_Time was never set on the inserted object, yet it comes back within a day of
            // today, so it is filled in when the row is written.
            Assert.InRange(income.Date_Time, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            Assert.Single(Hg_Account_D.SelectBy_Payno("PAY32", day, day));
            Assert.Empty(Hg_Account_D.SelectBy_Payno("PAY31", day, day));
        }

        [Fact]
        public void PaymentCategories_ListedByStatusFlagAndStop()
        {
            IDataProvider ora = Payment_Name.CreateOracleProvider();
            // Each row is Pay_No, Status, P_Flag and G_Flag.
            string[][] rows = { new[] { "PN33-1", "I", "N", "N" }, new[] { "PN33-2", "I", "Y", "Y" }, new[] { "PN33-3", "O", "N", "N" }, new[] { "PN33-4", "O", "Y", "N" }, new[] { "PN33-5", "B", "N", "N" } };
            foreach (string[] row in rows)
                Assert.True(Payment_Name.Insert(ora, new Payment_Name { Pay_No = row[0], Pay_Name = "Name " + row[0], Status = row[1], P_Flag = row[2], G_Flag = row[3] }));
            // This helper keeps only the PN33 numbers and sorts them, since other tests add
            // categories to the same table.
            Func<System.Collections.Generic.List<Payment_Name>, string[]> ours = list => list.Select(p => p.Pay_No).Where(n => n.StartsWith("PN33")).OrderBy(n => n).ToArray();
            Assert.Equal(5, ours(Payment_Name.SelectByAll()).Length);
            Assert.Equal(new[] { "PN33-1", "PN33-2" }, ours(Payment_Name.SelectByIncome()));
            Assert.Equal(new[] { "PN33-1" }, ours(Payment_Name.SelectBySelf_Income()));
            Assert.Equal(new[] { "PN33-2" }, ours(Payment_Name.SelectByBusiness_Income()));
            Assert.Equal(new[] { "PN33-3" }, ours(Payment_Name.SelectByOut_Life()));
            Assert.Equal(new[] { "PN33-4" }, ours(Payment_Name.SelectByProject_Out()));
            Assert.Equal(new[] { "PN33-2" }, ours(Payment_Name.SelectByGST_Out()));
            Assert.Equal(new[] { "PN33-5" }, ours(Payment_Name.SelectByCard()));

            Assert.True(Payment_Name.Update_Stop(ora, new Payment_Name { Pay_No = "PN33-3", Stop = "Y" }));
            // Setting Stop to "Y" takes PN33-3 out of SelectByOut_Life.
            Assert.Empty(ours(Payment_Name.SelectByOut_Life()));
            Assert.True(Payment_Name.Update(ora, new Payment_Name { Pay_No = "PN33-2", Pay_Name = "Consulting", Status = "I", P_Flag = "Y", Stop = "N" }));
            Payment_Name updated = Payment_Name.SelectByPayNo("PN33-2");
            // Update writes G_Flag from the object as well. The object carried no G_Flag, so the Y
            // stored at insert is gone.
            Assert.Equal(("Consulting", null), (updated.Pay_Name, updated.G_Flag));
        }

        [Fact]
        public void Branch_UpdateKeepsTheStorageSettings()
        {
            Sql("insert into branch (branch_no, stk_area, cop_year, version) values (:p0, :p1, :p2, :p3)", "BR34", "A34", "2054", "1");
            // Update stores Copnm, City_Name and Pri_Rate but not Stk_Area: the row keeps A34
            // despite "other", and Cop_Year is untouched.
            Assert.True(Branch.Update(Branch.CreateOracleProvider(), new Branch { Branch_No = "BR34", Copnm = "Evvetia West", City_Name = "Vancouver", Pri_Rate = 1.5m, Stk_Area = "other" }));
            Branch branch = Branch.SelectByBranchNo("BR34");
            Assert.Equal(("Evvetia West", "Vancouver", 1.5m, "A34", "2054"), (branch.Copnm, branch.City_Name, branch.Pri_Rate, branch.Stk_Area, branch.Cop_Year));
        }

        [Fact]
        public void Payroll_HeadersLinesAndTotalsPerEmployee()
        {
            Employee.Insert(new Employee("E35-A"));
            Employee.Insert(new Employee("E35-B"));
            // The employees are read back by name to get the numbers Insert assigned them.
            Employee a = Employee.SelectByEmpnm("E35-A"), b = Employee.SelectByEmpnm("E35-B");
            IDataProvider ora = Payroll_M.CreateOracleProvider();
            Payroll_M march = new Payroll_M { Pay_No = "PR35-1", Pay_Date = new DateTime(2055, 3, 15), Gross_Payroll = 1000m, Cpp_Emp = 50m, Net_Pay = 800m };
            Payroll_M april = new Payroll_M { Pay_No = "PR35-2", Pay_Date = new DateTime(2055, 4, 15), Gross_Payroll = 500m };
            Assert.True(Payroll_M.Insert(ora, march));
            Assert.True(Payroll_M.Insert(ora, april));
            Assert.True(Payroll_D.Insert(ora, new Payroll_D { pm = march, emp = a, Pay_Income = 600m, Fed_Tax = 60m, Work_Hour = 40m }));
            Assert.True(Payroll_D.Insert(ora, new Payroll_D { pm = march, emp = b, Pay_Income = 400m, Work_Hour = 30m }));
            Assert.True(Payroll_D.Insert(ora, new Payroll_D { pm = april, emp = a, Pay_Income = 500m, Work_Hour = 35m }));

            Assert.Equal(800m, Payroll_M.SelectByPayNo("PR35-1").Net_Pay);
            Assert.Equal("PR35-2", Payroll_M.SelectByPayDate("205504").Pay_No);
            Assert.Equal("PR35-2", Payroll_M.SelectByList_Date("205503", "205504").Single().Pay_No);
            Assert.Equal("PR35-1", Payroll_M.SelectByTax_List_Date("205503", "205504").Single().Pay_No);
            Payroll_M months = Payroll_M.SelectByGroup_Date("205503", "205504");
            // Gross_Payroll sums both months: 1000 + 500 = 1500.
            Assert.Equal(("1001", 1500m), (months.Pay_No, months.Gross_Payroll));

            Assert.Equal(new[] { "E35-A", "E35-B" }, Payroll_D.SelectByPayNo("PR35-1").Select(d => d.emp.EmpNm).OrderBy(n => n));
            // Employee A's two lines add up: 600 + 500 = 1100.
            Assert.Equal(1100m, Payroll_D.SelectByGroup_EmpNo(a.EmpNO).Single().Pay_Income);
            Assert.Equal(new[] { "PR35-1", "PR35-2" }, Payroll_D.SelectByPaydate_EmpNo("205503", "205504", a.EmpNO).Select(d => d.pm.Pay_No));
            // Per employee over both months, A has income 1100 and 40 + 35 = 75 hours, and B has
            // 400 and 30.
            Assert.Equal(new[] { (1100m, 75m), (400m, 30m) }, Payroll_D.SelectByGroup_DATE("205503", "205504").OrderBy(d => d.emp.EmpNm).Select(d => (d.Pay_Income, d.Work_Hour)));
            Evvetia_Fun group = Evvetia_Fun.SelectByGroup_Payroll("205503", "205504").Single(e => e.Emp_No == a.EmpNO);
            // Fed_Tax 60 comes from A's March line alone.
            Assert.Equal((1100m, 60m, 75m), (group.Pay_Income, group.Fed_Tax, group.Work_Hour));
            Assert.Equal(400m, Evvetia_Fun.SelectByGroup_Payroll_Emp("205503", "205504", b.EmpNO).Pay_Income);
            // An unknown employee number returns an object, not null, with Emp_No unset.
            Assert.Null(Evvetia_Fun.SelectByGroup_Payroll_Emp("205503", "205504", "no such").Emp_No);
        }

        [Fact]
        public void ManagementFigures_MonthAndRangeTotals()
        {
            IDataProvider ora = In_Stk_M.CreateOracleProvider();
            Vender_M vendor = new Vender_M { Vender_No = "V36" };
            DateTime d1 = new DateTime(2056, 7, 1), d2 = new DateTime(2056, 7, 31);
            // Receipt IN36 has Amount 100, GST 5, PST 8 and Total 113.
            In_Stk_M.Insert(ora, new In_Stk_M { In_No = "IN36", vender_M = vendor, Pay_Date = d1.AddDays(4), Amount = 100m, T_Gst = 5m, T_Pst = 8m, Total = 113m });
            Ven_Retn_M retn = new Ven_Retn_M { Retn_No = "R36", vender_m = vendor, in_stk_m = new In_Stk_M { In_No = "IN36" }, Retn_Date = d1.AddDays(7) };
            Ven_Retn_M.Insert(ora, retn);
            // The return line repeats the receipt's total and taxes. The return figures below read
            // 113 and 5 for the month, and Amount 100 by date, although the line sets no Amount.
            Ven_Retn_D.Insert(ora, new Ven_Retn_D { ven_retn_m = retn, pm = Product("P36", 10m), Total = 113m, Gst = 5m, Pst = 8m });
            Out_Stk_M issue = new Out_Stk_M { Out_No = "O36", Out_Date = d1.AddDays(8) };
            Out_Stk_M.Insert(ora, issue);
            Out_Stk_D.Insert(ora, new Out_Stk_D { out_stk_m = issue, pm = Product("P36"), Amount = 40m });

            Evvetia_Fun month = Evvetia_Fun.SelectByMonth_INTotal_Amount("205607");
            Assert.Equal((113m, 5m), (month.Pur_Total, month.Pur_Gst_Total));
            Evvetia_Fun monthReturns = Evvetia_Fun.SelectByMonth_RetnTotal_Amount("205607");
            Assert.Equal((113m, 5m), (monthReturns.Retn_Total, monthReturns.Retn_Gst));
            Assert.Equal(40m, Evvetia_Fun.SelectByMonth_OUTTotal_Amount("205607").Amount);
            Evvetia_Fun purchases = Evvetia_Fun.SelectByPur_GroupByDate(d1, d2), returns = Evvetia_Fun.SelectByRetn_GroupByDate(d1, d2);
            Assert.Equal((100m, 8m, 113m), (purchases.Amount, purchases.t_pst, purchases.total));
            Assert.Equal((100m, 5m, 113m), (returns.Amount, returns.t_gst, returns.total));
            Evvetia_Fun byDate = Evvetia_Fun.SelectByRetn_ByDate(d1, d2).Single();
            Assert.Equal((d1.AddDays(7), 100m), (byDate.date_time, byDate.Amount));

            // The stock value is read before and after, so rows from other tests cancel out. The
            // new stock row adds price 3 × quantity 4 = 12.
            decimal stock = Evvetia_Fun.SelectBySTKAmount().Amount;
            Stk_M.Insert(ora, new Stk_M { pm = Product("P36"), Price = 3m });
            Stk_M.UpdateStkM_Qty(ora, "P36", 4m);
            Assert.Equal(12m, Evvetia_Fun.SelectBySTKAmount().Amount - stock);

            Work_M order = Order("W36", Customer("Figures Thirtysix"), 80m, d1.AddDays(9));
            // Update_workm sets Cost_Amount 30 beside Amount 80, and SelectByWork_Total returns
            // both for July.
            Work_M.Update_workm(ora, new Work_M { Dlv_No = "W36", cst_mast = order.cst_mast, Amount = 80m, Cost_Amount = 30m, Date_Time = d1.AddDays(9) });
            Work_D.Insert(ora, new Work_D { work_m = order, pm = Product("P36"), Qty = 1m, price = 12m });
            Evvetia_Fun line = Evvetia_Fun.SelectByStk_Workd("W36").Single();
            // prod_Price 10 matches the 10 given when P36 was first set up, while workd_price 12
            // is the order line's own price.
            Assert.Equal(("P36", 10m, 12m), (line.p_no, line.prod_Price, line.workd_price));
            Evvetia_Fun work = Evvetia_Fun.SelectByWork_Total(d1, d2);
            Assert.Equal((80m, 30m), (work.Amount, work.Cost_Amount));
            Bank_Card.Insert(ora, new Bank_Card { Card_No = "CD36", Card_Name = "Card 36" });
            CardEntry("CD36", d1.AddDays(1), "IN", 20m, "PAY36");
            CardEntry("CD36", d1.AddDays(2), "IN", 25m, "PAY36");
            // The two IN entries on CD36 group into one row for the card: 20 + 25 = 45.
            Evvetia_Fun cardTotal = Evvetia_Fun.SelectGroupKindAllDate("IN", d1, d2).Single();
            Assert.Equal(("Card 36", 45m), (cardTotal.Card_Name, cardTotal.Amount));
        }

        [Fact]
        public void StorageTotal_ReadsThisAndLastMonthsFigures()
        {
            // Dates here are relative to today, starting from the first of the current month,
            // because these totals take no dates and look at this month and the one before.
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Sql("insert into bank_account_s (card_no, total) values ('3009', 500)");
            // Card 3009's history holds 410 for one month back and 420 for two months back.
            Sql("insert into bank_account_h (card_no, year_month, curr_total) values ('3009', :p0, 410), ('3009', :p1, 420)",
                month.AddMonths(-1).ToString("yyyyMM"), month.AddMonths(-2).ToString("yyyyMM"));
            Storage_Total before = Storage_Total.SelectByYearMonth(), lastBefore = Storage_Total.SelectByLastYearMonth();
            // SelectByYearMonth reads the current total 500, and last month's 410 as
            // Bah_Last_Total. SelectByLastYearMonth goes one month further back and gets 420.
            Assert.Equal((500m, 410m, 420m), (before.Bas_Total, before.Bah_Last_Total, lastBefore.Bah_Last_Total));

            IDataProvider ora = In_Stk_M.CreateOracleProvider();
            // Purchases are compared as before-and-after differences. Today's receipt (10, GST 1)
            // adds to this month, and the one dated on the first of last month (7) adds to last
            // month.
            In_Stk_M.Insert(ora, new In_Stk_M { In_No = "IN36-now", vender_M = new Vender_M { Vender_No = "V36" }, Pay_Date = DateTime.Today, Total = 10m, T_Gst = 1m });
            In_Stk_M.Insert(ora, new In_Stk_M { In_No = "IN36-last", vender_M = new Vender_M { Vender_No = "V36" }, Pay_Date = month.AddMonths(-1), Total = 7m });
            Storage_Total after = Storage_Total.SelectByYearMonth(), lastAfter = Storage_Total.SelectByLastYearMonth();
            Assert.Equal((10m, 1m), (after.Pur_Total - before.Pur_Total, after.Pur_Gst - before.Pur_Gst));
            Assert.Equal(7m, lastAfter.Pur_Total - lastBefore.Pur_Total);
            // Stk_Total matches the stock amount from SelectBySTKAmount.
            Assert.Equal(Evvetia_Fun.SelectBySTKAmount().Amount, after.Stk_Total);
        }
    }
}
