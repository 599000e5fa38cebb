/*
 * Console demo of the Invoice print events. It creates three invoices, attaches the same two
 * static handlers to each, and prints them with one of two layout delegates. The Printing handler
 * cancels any invoice numbered "123", so invoice1's PrintStyle2 never runs and its Printed message
 * reports failure, while the other two print and report success.
 */
using System;

namespace Components
{
    class Program
    {
        static void Main()
        {
            Invoice invoice = new Invoice("ABC");
            Invoice invoice1 = new Invoice("123");

            Invoice invoice2 = new Invoice("EVVETIA");

            invoice.InvoicePrinting += new Invoice.InvoicePrintingHandle(InvoicePrinting);

            invoice.InvoicePrinted += new Invoice.InvoicePrintedHandle(InvoicePrinted);

            invoice1.InvoicePrinting += new Invoice.InvoicePrintingHandle(InvoicePrinting);

            invoice1.InvoicePrinted += new Invoice.InvoicePrintedHandle(InvoicePrinted);

            invoice2.InvoicePrinting += new Invoice.InvoicePrintingHandle(InvoicePrinting);

            invoice2.InvoicePrinted += new Invoice.InvoicePrintedHandle(InvoicePrinted);

            invoice.PrintInvoice(new Invoice.InvoicePrintModle(PrintStyle1));

            // Canceled by InvoicePrinting because the number is "123", so only the failure line
            // appears.
            invoice1.PrintInvoice(new Invoice.InvoicePrintModle(PrintStyle2));

            invoice2.PrintInvoice(new Invoice.InvoicePrintModle(PrintStyle1));

        }

        #region Printstyle

        public static void PrintStyle1(Invoice invoice)
        {
            // Date and number on one line, separated by a tab.
            Console.WriteLine("{0}\t{1}", invoice.CreateDate, invoice.Number);
        }

        public static void PrintStyle2(Invoice invoice)
        {
            // Date and number on separate lines.
            Console.WriteLine("{0}\n{1}", invoice.CreateDate, invoice.Number);
        }

        #endregion

        /// <summary>
        /// 打印开始之前事件
        /// </summary>
        public static void InvoicePrinting(object sender, Invoice.InvoiceEventArgs e)
        {
            if (e.inoicedata.Number == "123")//判断条件
                e.Cancel = true;//是否取消
        }

        /// <summary>
        /// 打印之后事件
        /// </summary>
        public static void InvoicePrinted(object sender, Invoice.InvoiceEventArgs e)
        {
            // Prints the number followed by the word for failed when Cancel is set, or for
            // succeeded otherwise, then two blank lines.
            Console.WriteLine("{0}打印{1}.............\n\n", e.inoicedata.Number, e.Cancel ? "失败" : "成功");
        }
    }
}
