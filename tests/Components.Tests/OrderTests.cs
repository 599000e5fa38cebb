/*
 * Checks the order side: customer numbering and lookups, quotes and their lines, work orders
 * through their confirm, pay and invoice states, order lines, labour time, payments, invoices and
 * customer account entries. Customers, products and orders mostly come from the StandIn helpers
 * Customer, Product and Order. The classes under test then write further rows, and the static
 * Select methods read them back, usually narrowed to the test's own customer or numbers. Several
 * tests pass one provider from Evvetia_Fun.OpenOracleProvider to writes on different classes.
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
    /// Customers, quotes, work orders and their lines, labour, payments, invoices
    /// and customer accounts.
    /// </summary>
    public class OrderTests
    {
        [Fact]
        public void Customers_NumberedInsertedUpdatedAndFoundByTheirOrdersAndInvoices()
        {
            // NewOrderNo gives the prefix followed by digits, and a second call gives a different
            // number.
            Cst_Mast cst = Cst_Mast.NewOrderNo("C11");
            Assert.Matches("^C11[0-9]+$", cst.Cst_No);
            Assert.NotEqual(cst.Cst_No, Cst_Mast.NewOrderNo("C11").Cst_No);
            cst.Cst_Name = "Zed Eleven";
            cst.Price_Code = "PC11";
            IDataProvider ora = Cst_Mast.CreateOracleProvider();
            Assert.True(Cst_Mast.Insert(ora, cst));
            // Insert leaves Edit_Date at the default value; Update sets it to today.
            Assert.Equal(default(DateTime), Cst_Mast.SelectByCstNo(cst.Cst_No).Edit_Date);
            cst.Tel_No = "555-0111";
            Assert.True(Cst_Mast.Update(ora, cst));
            Cst_Mast saved = Cst_Mast.SelectByCstNo(cst.Cst_No);
            Assert.Equal("555-0111", saved.Tel_No);
            Assert.InRange(saved.Edit_Date, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            // SelectByCst_Code and SelectByCstAll return the name with "--" and the customer
            // number appended.
            Assert.Equal("Zed Eleven--" + cst.Cst_No, Cst_Mast.SelectByCst_Code("PC11").Single().Cst_Name);
            Assert.Contains(Cst_Mast.SelectByCstAll(), c => c.Cst_No == cst.Cst_No && c.Cst_Name == "Zed Eleven--" + cst.Cst_No);

            Cst_Mast done = Customer("Done Eleven"), working = Customer("Working Eleven");
            // One customer has a confirmed "Y" order and no invoice; the other has an "S" order
            // and an invoice of 10. Only the first needs an invoice, and only the second is listed
            // as working and by SelectByNoPay.
            Order("W11-1", done, 10m, new DateTime(2031, 1, 1), "Y");
            Order("W11-2", working, 10m, new DateTime(2031, 1, 1), "S");
            Cust_Invoice_M.Insert(ora, new Cust_Invoice_M { Invoice_No = "I11", cst_mast = working, Amount = 10m });
            Assert.Contains(Cst_Mast.SelectByCstNeedInvoice(), c => c.Cst_No == done.Cst_No);
            Assert.DoesNotContain(Cst_Mast.SelectByCstNeedInvoice(), c => c.Cst_No == working.Cst_No);
            Assert.Contains(Cst_Mast.SelectbyWorking(), c => c.Cst_No == working.Cst_No && c.Cst_Name == "Working Eleven");
            Assert.Equal(new[] { working.Cst_No }, Cst_Mast.SelectByNoPay().Select(c => c.Cst_No).Intersect(new[] { done.Cst_No, working.Cst_No }));
        }

        [Fact]
        public void Quotes_ConfirmedQuoteLeavesTheOpenListAndItsLinesFindTheirItems()
        {
            Cst_Mast cst = Customer("Quote Twelve");
            IDataProvider ora = Cst_Quote_M.CreateOracleProvider();
            Cst_Quote_M quote = new Cst_Quote_M { Quote_No = "QT12", cst_mast = cst, Amount = 500m, Sub_Total = 450m, Subtotal = 400m };
            Assert.True(Cst_Quote_M.Insert(ora, quote));
            Cst_Quote_M saved = Cst_Quote_M.SelectByQuoteNo("QT12");
            // Insert sets Approve_Date equal to Quote_Date and keeps Sub_Total and Subtotal as
            // separate values, 450 and 400.
            Assert.Equal(("Quote Twelve", saved.Quote_Date, 450m, 400m), (saved.cst_mast.Cst_Name, saved.Approve_Date, saved.Sub_Total, saved.Subtotal));
            Assert.Contains(Cst_Quote_M.SelectByAllNoDone(), q => q.Quote_No == "QT12");

            quote.Amount = 520m;
            quote.Remark = "revised";
            // Update_CstQuoteM stores Amount and Remark, while Update stores Confirm_Mark and
            // Approve_Date. The "Y" mark takes the quote off SelectByAllNoDone.
            Assert.True(Cst_Quote_M.Update_CstQuoteM(ora, quote));
            quote.Confirm_Mark = "Y";
            quote.Approve_Date = new DateTime(2032, 1, 5);
            Assert.True(Cst_Quote_M.Update(ora, quote));
            Assert.DoesNotContain(Cst_Quote_M.SelectByAllNoDone(), q => q.Quote_No == "QT12");
            Assert.Contains(Cst_Quote_M.SelectByAll(), q => q.Quote_No == "QT12" && q.Amount == 520m && q.Remark == "revised" && q.Approve_Date == new DateTime(2032, 1, 5));

            Pro_Kind_M kind = new Pro_Kind_M { Kind_No = "Q12", Kind_Name = "Fences" };
            Pro_Kind_D item = new Pro_Kind_D { pkm = kind, Pd_No = "F1", Pd_Name = "Picket fence", Price = 10m };
            Pro_Kind_M.Insert(ora, kind);
            Pro_Kind_D.Insert(ora, item);
            Assert.True(Cst_Quote_D.Insert(ora, new Cst_Quote_D { cst_quote_m = quote, pkd = item, Qty = 2, price = 10m, Amount = 20m }));
            Cst_Quote_D line = Cst_Quote_D.SelectByQuoteNo("QT12").Single();
            // The line reads its header's current Amount, which is 520 after the revision.
            Assert.Equal((20m, "Picket fence", 520m), (line.Amount, line.pkd.Pd_Name, line.cst_quote_m.Amount));
            // Lines are deleted by quote number, before the header is deleted.
            Assert.True(Cst_Quote_D.Delete(ora, "QT12"));
            Assert.Empty(Cst_Quote_D.SelectByQuoteNo("QT12"));
            Assert.True(Cst_Quote_M.delete(ora, "QT12"));
            Assert.Null(Cst_Quote_M.SelectByQuoteNo("QT12"));
        }

        [Fact]
        public void WorkOrders_MoveThroughTheirStatesAndTotalUpPerCustomer()
        {
            Cst_Mast cst = Customer("Work Thirteen");
            DateTime d1 = new DateTime(2033, 3, 1), d2 = new DateTime(2033, 3, 31);
            // There are three orders for one customer: W13-1 confirmed "Y" at 100, W13-2 started
            // "S" at 50, and W13-3 created without a mark at 30, on the 1st, 2nd and 3rd of March.
            Work_M done = Order("W13-1", cst, 100m, d1, "Y"), started = Order("W13-2", cst, 50m, d1.AddDays(1), "S"), open = Order("W13-3", cst, 30m, d1.AddDays(2));
            IDataProvider ora = Evvetia_Fun.OpenOracleProvider();
            done.Work_Addr = "5 Elm Street";
            done.House_YN = "Y";
            done.Vacuumn_Fee = 15m;
            Assert.True(Work_M.Update_workm(ora, done));
            // Update_WorkAmount and Update_Pay each get an object holding little more than the
            // order number and the columns they change.
            Assert.True(Work_M.Update_WorkAmount(ora, new Work_M { Dlv_No = "W13-2", Work_Amount = 80m, Work_Time = 4m }));
            Assert.True(Work_M.Update_Pay(ora, new Work_M { Dlv_No = "W13-3", Pay_Flag = "Y", Pay_Amount = 30m }));
            Work_M saved = Work_M.SelectByDlvNo("W13-2");
            Assert.Equal((80m, 4m, "S", "Work Thirteen"), (saved.Work_Amount, saved.Work_Time, saved.ConFirm_Mark, saved.cst_mast.Cst_Name));

            // Contents is built from the order number, two spaces and the work text. W13-3 is not
            // in this list.
            Assert.Contains(Work_M.SelectByAllNone_Content(), w => w.Dlv_No == "W13-1" && w.Contents == "W13-1  Work W13-1");
            Assert.DoesNotContain(Work_M.SelectByAllNone_Content(), w => w.Dlv_No == "W13-3");
            Assert.Equal(new[] { "W13-2", "W13-3" }, Work_M.SelectByAllNoDone().Select(w => w.Dlv_No).Where(n => n.StartsWith("W13")));
            Assert.Equal(new[] { "W13-2", "W13-3" }, Work_M.SelectByAllNoDone_DvlNo().Where(w => w.cst_mast.Cst_No == cst.Cst_No).Select(w => w.Dlv_No));
            // SelectByAllNoFinish returns Work_Addr as the order number, two spaces and the
            // address.
            Assert.Contains(Work_M.SelectByAllNoFinish(), w => w.Work_Addr == "W13-2  1 Test St");
            // Only the confirmed W13-1 needs pay and an invoice, and its 100 is the customer's
            // uninvoiced total.
            Assert.Equal(new[] { "W13-1" }, Work_M.SelectByAllNeedPay(cst.Cst_No).Select(w => w.Dlv_No));
            Assert.Equal(new[] { "W13-1" }, Work_M.SelectByAllNeedInvoice(cst.Cst_No).Select(w => w.Dlv_No));
            Assert.Equal(100m, Work_M.SelectByTotal(cst.Cst_No).Uninvoice_Total);

            // After the invoice mark is set, nothing needs an invoice, and W13-1 lists under mark
            // "Y".
            Assert.True(Work_M.Update_Invoice(ora, new Work_M { Dlv_No = "W13-1", Invoice_Mark = "Y", Invoice_No = "INV13" }));
            Assert.Empty(Work_M.SelectByAllNeedInvoice(cst.Cst_No));
            Assert.Equal("W13-1", Work_M.SelectByCst_Invoice(cst.Cst_No, "Y").Single().Dlv_No);
            Assert.Equal(new[] { "W13-1", "W13-2", "W13-3" }, Work_M.SelectByAllDatetime(d1, d2).Select(w => w.Dlv_No));
            // The plain date list returns all three orders by date; the _New variant returns only
            // W13-1.
            Assert.Equal("W13-1", Work_M.SelectByAllDatetime_New(d1, d2).Single().Dlv_No);
            Work_M group = Work_M.SelectByAllDatetime_Group(d1, d2).Single();
            // The group adds up the three orders: 100 + 50 + 30 = 180.
            Assert.Equal((180m, "Work Thirteen"), (group.Amount, group.cst_mast.Cst_Name));
            // A lowercase "elm" matches the address, so this search ignores case.
            Assert.Equal("W13-1", Work_M.SelectByAllAddr("elm").Single().Dlv_No);
            Assert.Contains(Work_M.SelectByStatus("S"), w => w.Dlv_No == "W13-2");
            Assert.Equal(3, Work_M.SelectByAllCst(cst.Cst_No).Count);
            Assert.Equal(3, Work_M.SelectByAllCst_date(cst.Cst_No, d1, d2).Count);
            Assert.Equal("W13-2", Work_M.SelectByAllCst_date_Status(cst.Cst_No, d1, d2, "S").Single().Dlv_No);

            Cust_Invoice_D.Insert(ora, new Cust_Invoice_D { cim = new Cust_Invoice_M { Invoice_No = "INV13" }, Order_No = "W13-1", Amount = 90m });
            // Only W13-1 has an invoice line, and its 90 differs from the order's 100.
            Work_M differs = Work_M.SelectByCst_VS_Invoice(cst.Cst_No).Single();
            Assert.Equal(("W13-1", 100m, 90m), (differs.Dlv_No, differs.Amount, differs.Invoice_Amount));
            Work_M invoiced = Work_M.SelectByInvoice("INV13").Single();
            Assert.Equal(("W13-1", "INV13"), (invoiced.Dlv_No, invoiced.Invoice_No));
            // The IN card entry's sheet number W13-2 links it to that order.
            CardEntry("CARD13", d1.AddDays(3), "IN", 50m, "PAY13", "W13-2");
            Assert.Equal("W13-2", Work_M.SelectByAccountIN(d1, d2).Single().Dlv_No);

            Work_M total = Work_M.SelectByTotal(cst.Cst_No);
            // The totals after invoicing are 100 invoiced, 50 started, nothing uninvoiced (it was
            // 100 before) and 180 for all orders.
            Assert.Equal((0m, 100m, 50m, 0m, 180m), (total.Noinvoice_Total, total.Invoice_Amount, total.Start_Total, total.Uninvoice_Total, total.Amount_Total));
            Assert.True(Work_M.Delete(ora, "W13-3"));
            Assert.Null(Work_M.SelectByDlvNo("W13-3"));
        }

        [Fact]
        public void WorkOrderLines_WrittenWithTheirHeaderOnOneProviderAndPricedAgainstPurchases()
        {
            Cst_Mast cst = Customer("Lines Fourteen");
            Product_M a = Product("P14-A", 10m), b = Product("P14-B", 20m);
            DateTime day = new DateTime(2034, 2, 10);
            IDataProvider ora = Evvetia_Fun.OpenOracleProvider();
            In_Stk_M receipt = new In_Stk_M { In_No = "IN14", vender_M = new Vender_M { Vender_No = "V14" }, Pay_Date = day.AddDays(-9) };
            In_Stk_M.Insert(ora, receipt);
            In_Stk_D.Insert(ora, new In_Stk_D { instkm = receipt, pm = a, In_Qty = 1, Price = 8m });

            Work_M order = new Work_M { Dlv_No = "W14", cst_mast = cst, Date_Time = day, Amount = 76m };
            // The header and both line inserts share the same provider.
            Assert.True(Work_M.Insert(ora, order));
            Assert.True(Work_D.Insert(ora, new Work_D { work_m = order, pm = a, Qty = 4, price = 9m, S_price = 12m, P_Amount = 36m }));
            Assert.True(Work_D.Insert(ora, new Work_D { work_m = order, pm = b, Qty = 2, price = 20m, S_price = 25m, P_Amount = 40m }));
            // update takes no provider and changes A's selling price to 15.
            Assert.True(Work_D.update(new Work_D { work_m = order, pm = a, S_price = 15m, price = 9m }));
            Work_D repriced = Work_D.SelectbyDlvNo_PNo("W14", "P14-A");
            // S_Amount reads 0 here but 60 (4 × 15) from SelectbyWorkno. B, which update never
            // touched, shows 0 there.
            Assert.Equal((15m, 0m), (repriced.S_price, repriced.S_Amount));
            Work_D[] lines = Work_D.SelectbyWorkno("W14").ToArray();
            Assert.Equal(new[] { ("P14-A", 60m, 36m), ("P14-B", 0m, 40m) }, lines.Select(l => (l.pm.P_No, l.S_Amount, l.P_Amount)));
            Assert.Equal("Lines Fourteen", lines[0].work_m.cst_mast.Cst_Name);

            // Lines are listed as working only once the header's ConFirm_Mark is "S".
            Assert.Empty(Work_D.SelectbyWorking_Pno("P14-A"));
            order.ConFirm_Mark = "S";
            Work_M.Update(ora, order);
            Assert.Equal("W14", Work_D.SelectbyWorking_Pno("P14-A").Single().work_m.Dlv_No);
            Assert.Equal(2, Work_D.SelectbyAll_Working().Count(l => l.work_m.Dlv_No == "W14"));
            Assert.Equal(2, Work_D.SelectbyAll_Working_CstNo(cst.Cst_No).Count);
            // With the header confirmed "Y" and Work_Date five days later, the date-ranged line
            // lists find both lines.
            order.ConFirm_Mark = "Y";
            order.Work_Date = day.AddDays(5);
            Work_M.Update(ora, order);
            Assert.Single(Work_D.SelectbyDate_PNo("P14-A", day, day.AddDays(10)));
            Assert.Equal(2, Work_D.SelectbyDate(day, day.AddDays(10)).Count);
            Assert.Equal(2, Work_D.SelectbyCst_Date(cst.Cst_No, day, day.AddDays(10)).Count);

            // A's purchase price is 8 from receipt IN14, so Pur_Amount is 4 × 8 = 32. B has no
            // receipt and shows its own price, 20, and 2 × 20 = 40.
            Assert.Equal(new[] { (8m, 32m), (20m, 40m) }, Work_D.SelectbyCst_WorkVSPurchase_Income("W14").Select(l => (l.Pur_Price, l.Pur_Amount)));
            Assert.True(Work_D.Delete(ora, "W14"));
            Assert.Empty(Work_D.SelectbyWorkno("W14"));
        }

        [Fact]
        public void LabourTime_TakesTheEmployeesRateAndKeepsTheTimeOfDay()
        {
            Employee.Insert(new Employee("E15") { Boss = "B" });
            Employee emp = Employee.SelectByEmpnm("E15");
            emp.Rate_Hour = 30m;
            Employee.Update_boss(emp);
            emp = Employee.SelectByEmpno(emp.EmpNO);
            Work_M order = Order("W15", Customer("Labour Fifteen"), 90m, new DateTime(2035, 5, 1));
            DateTime day = new DateTime(2035, 5, 5);
            IDataProvider ora = Work_T.CreateOracleProvider();
            // Work_Price 99 is given, but 30, the employee's hourly rate, is stored; Work_Amount
            // 90 is kept as given.
            Assert.True(Work_T.Insert(ora, new Work_T { WM = order, EM = emp, Work_Amount = 90m, Work_Time = 3m, Work_Date = day.AddHours(9), Work_Price = 99m }));

            Work_T saved = Work_T.SelectByDlvNo("W15").Single();
            Assert.Equal((30m, 90m, "W15", "E15"), (saved.Work_Price, saved.Work_Amount, saved.WM.Dlv_No, saved.EM.EmpNm));
            // The entry at 09:00 falls outside a range ending at 08:00 the same day, so the time
            // of day is kept and compared.
            Assert.Empty(Work_T.SelectByDate(day, day.AddHours(8)));
            Assert.Single(Work_T.SelectByDate(day, day.AddDays(1)));
            // The overload with an employee number narrows the same range to that employee, and an
            // unknown number finds nothing.
            Assert.Single(Work_T.SelectByDate(emp.EmpNO, day, day.AddDays(1)));
            Assert.Empty(Work_T.SelectByDate("no such", day, day.AddDays(1)));
            Assert.True(Work_T.Delete(ora, "W15"));
            Assert.Empty(Work_T.SelectByDlvNo("W15"));
        }

        [Fact]
        public void OrderPayments_ListedWithTheirOrderAndPaymentCategory()
        {
            Work_M order = Order("W16", Customer("Paying Sixteen"), 70m, new DateTime(2036, 1, 1));
            Payment_Name cash = new Payment_Name { Pay_No = "PN16", Pay_Name = "Cash" };
            IDataProvider ora = Work_C.CreateOracleProvider();
            Payment_Name.Insert(ora, cash);
            Assert.True(Work_C.Insert(ora, new Work_C { WM = order, PN = cash, Amount = 70m, Remark = "paid" }));
            Work_C payment = Work_C.SelectByDlvNo("W16").Single();
            // The payment reads back with its category name and, through the order, its customer's
            // name.
            Assert.Equal((70m, "Cash", "Paying Sixteen"), (payment.Amount, payment.PN.Pay_Name, payment.WM.cst_mast.Cst_Name));
            Assert.Empty(Work_C.SelectByDlvNo("no such"));
        }

        [Fact]
        public void CustomerInvoices_BalanceLinesAndPaymentState()
        {
            Cst_Mast cst = Customer("Invoice Seventeen"), other = Customer("Other Seventeen");
            DateTime d1 = new DateTime(2037, 1, 1), d2 = new DateTime(2037, 1, 31);
            IDataProvider ora = Cust_Invoice_M.CreateOracleProvider();
            // Balance 999 is given, but Insert stores the Amount, 100, and Paid_Mark "N"; Total
            // 105 is kept.
            Cust_Invoice_M first = new Cust_Invoice_M { Invoice_No = "I17-1", cst_mast = cst, Invoice_date = d1.AddDays(9), Amount = 100m, GST = 5m, Total = 105m, Balance = 999m };
            Cust_Invoice_M second = new Cust_Invoice_M { Invoice_No = "I17-2", cst_mast = cst, Invoice_date = d1.AddDays(19), Amount = 60m };
            Assert.True(Cust_Invoice_M.Insert(ora, first));
            Assert.True(Cust_Invoice_M.Insert(ora, second));
            Assert.True(Cust_Invoice_M.Insert(ora, new Cust_Invoice_M { Invoice_No = "I17-3", cst_mast = other, Invoice_date = d1.AddDays(14), Amount = 10m }));
            Cust_Invoice_M saved = Cust_Invoice_M.SelectByInvoiceNo("I17-1");
            Assert.Equal((100m, "N", 105m), (saved.Balance, saved.Paid_Mark, saved.Total));

            Assert.True(Cust_Invoice_D.Insert(ora, new Cust_Invoice_D { cim = first, Order_No = "W17-a", Amount = 60m }));
            Assert.True(Cust_Invoice_D.Insert(ora, new Cust_Invoice_D { cim = first, Order_No = "W17-b", Amount = 30m }));
            // The invoice's lines total 60 + 30 = 90 against its Amount of 100, so I17-1 is the
            // one listed.
            Cust_Invoice_M differs = Cust_Invoice_M.SelectByCstVSInvoiceM_D(cst.Cst_No).Single();
            Assert.Equal(("I17-1", 100m, 90m), (differs.Invoice_No, differs.Amount, differs.D_amount));
            Assert.Equal(new[] { cst.Cst_No, cst.Cst_No }, Cust_Invoice_D.SelectByInvoice_no("I17-1").Select(d => d.cim.cst_mast.Cst_No));
            Assert.Equal(2, Cust_Invoice_D.SelectByCst_Date(cst.Cst_No, d1, d2).Count);
            // Lines are deleted by order number, which here removes W17-b only.
            Assert.True(Cust_Invoice_D.Delete(ora, "W17-b"));
            Assert.Single(Cust_Invoice_D.SelectByInvoice_no("I17-1"));

            second.Paid_Mark = "Y";
            second.Sale_Comein = 60m;
            second.Pay_Cash = 60m;
            // Update stores Paid_Mark, Sale_Comein and Pay_Cash. I17-1, never updated, reads
            // Sale_Comein 0 and is this customer's only unpaid invoice.
            Assert.True(Cust_Invoice_M.Update(ora, second));
            Assert.Equal(new[] { ("I17-1", 0m), ("I17-2", 60m) }, Cust_Invoice_M.SelectByCstNo(cst.Cst_No).Select(i => (i.Invoice_No, i.Sale_Comein)));
            Assert.Equal(new[] { "I17-1" }, Cust_Invoice_M.SelectByCstNoPay(cst.Cst_No).Select(i => i.Invoice_No));
            // The unpaid list for all customers includes the other customer's I17-3.
            Assert.Contains(Cust_Invoice_M.SelectByCstNoPayAll(), i => i.Invoice_No == "I17-3");
            // The list is ordered by invoice number, not by date: I17-3 falls on the 15th, before
            // I17-2 on the 20th.
            Assert.Equal(new[] { "I17-1", "I17-2", "I17-3" }, Cust_Invoice_M.SelectByDate(d1, d2).Select(i => i.Invoice_No));
            Assert.Equal(new[] { "I17-1", "I17-2" }, Cust_Invoice_M.SelectByDate_Cst(d1, d2, cst.Cst_No).Select(i => i.Invoice_No));
        }

        [Fact]
        public void CustomerAccounts_ProvisionalEntriesGetTheirFinalPriceAndInvoice()
        {
            Cst_Mast cst = Customer("Account Eighteen");
            Order("W18", cst, 100m, new DateTime(2038, 2, 1));
            DateTime d1 = new DateTime(2038, 2, 1), d2 = new DateTime(2038, 2, 28);
            IDataProvider ora = Cst_Account_D.CreateOracleProvider();
            // There are two IN entries marked "R" and one OUT entry. The first has Amount 100,
            // G_Tax 5, P_Tax 7 and a Total of 1.
            Assert.True(Cst_Account_D.Insert(ora, new Cst_Account_D { cst_mast = cst, Pay_Date = d1, Account_State = "IN", Amount = 100m, G_Tax = 5m, P_Tax = 7m, Total = 1m, Sheet_No = "W18", Invoice_Mark = "R" }));
            Assert.True(Cst_Account_D.Insert(ora, new Cst_Account_D { cst_mast = cst, Pay_Date = d1.AddDays(2), Account_State = "IN", Amount = 50m, Invoice_Mark = "R" }));
            Assert.True(Cst_Account_D.Insert(ora, new Cst_Account_D { cst_mast = cst, Pay_Date = d1.AddDays(4), Account_State = "OUT", Amount = 30m, Total = 30m }));
            // Only the two "R" entries count here, and the 112 lookup matches 100 + 5 + 7, not the
            // stored Total of 1.
            Assert.Equal(2, Cst_Account_D.SelectBy_YUFU(cst.Cst_No).Count);
            Assert.Equal("W18", Cst_Account_D.SelectBy_YUFU_Amount(cst.Cst_No, 112m).Sheet_No);

            // The entry found by 112 gets Amount 110 and G_Tax 10, giving Total 120, the order's
            // work text and mark "Y". The second call does the same for the 50 entry with 2.5 tax,
            // giving 52.5 and invoice INV18.
            Assert.True(Cst_Account_D.Update(ora, cst.Cst_No, 112m, 110m, 10m, ""));
            Cst_Account_D final = Cst_Account_D.SelectByNeedInvoiceCstno(cst.Cst_No).Single();
            Assert.Equal(("W18", 120m, "Work W18", "Y"), (final.Sheet_No, final.Total, final.Work_Contents, final.Invoice_Mark));
            Assert.True(Cst_Account_D.Update(ora, cst.Cst_No, 50m, 50m, 2.5m, "INV18"));
            Assert.Equal(52.5m, Cst_Account_D.SelectByNeedInvoiceno("INV18").Single().Total);
            Assert.Empty(Cst_Account_D.SelectBy_YUFU(cst.Cst_No));

            // Only the IN entries come back by date; the OUT entry on the 5th is left out.
            Assert.Equal(new[] { d1, d1.AddDays(2) }, Cst_Account_D.SelectBy_Date(d1, d2).Select(c => c.Pay_Date));
            Assert.Equal(2, Cst_Account_D.SelectBy_Cst(cst.Cst_No, d1, d2).Count);
            // Grouped per customer and state, IN gives 110 + 50 = 160, tax 10 + 2.5 = 12.5 and
            // total 120 + 52.5 = 172.5, while the OUT 30 shows as -30.
            Assert.Equal(new[] { (160m, 12.5m, 172.5m), (-30m, 0m, -30m) },
                Cst_Account_D.SelectByGroupCst_Date(d1, d2).OrderByDescending(c => c.Amount).Select(c => (c.Amount, c.G_Tax, c.Total)));
            Cst_Account_D total = Cst_Account_D.SelectCst_Total(cst.Cst_No);
            Assert.Equal((160m, 30m), (total.Amount, total.Out_Amount));

            // The summary row is written directly with income 160, check-out 30 and total 130.
            Sql("insert into cst_account_s (cst_no, income, return, check_out, total) values (:p0, :p1, :p2, :p3, :p4)", cst.Cst_No, 160m, 0m, 30m, 130m);
            Cst_Account_S summary = Cst_Account_S.SelectByCstNo(cst.Cst_No);
            Assert.Equal((160m, 130m, "Account Eighteen"), (summary.Income, summary.Total, summary.cst_mast.Cst_Name));
            Assert.Contains(Cst_Account_S.SelectByAll(), s => s.Cst_Name == "Account Eighteen" && s.Check_Out == 30m);
        }
    }
}
