/*
 * Models an invoice whose Number is fixed at construction and whose CreateDate is the local time
 * of creation, with printing wrapped by two events. PrintInvoice raises InvoicePrinting with a
 * cancelable argument object, calls the supplied print delegate only if no handler set Cancel, and
 * then raises InvoicePrinted with the same object, so after-print handlers can see whether
 * printing was skipped.
 */
using System;
using System.ComponentModel;

namespace Components
{
  public  class Invoice
    {
        public string Number { get; set; }
        public DateTime CreateDate { get; set; }

        public Invoice(string _number)
        {
            Number = _number;
            CreateDate = DateTime.Now;
        }

        public delegate void InvoicePrintModle(Invoice invoice);

        public delegate void InvoicePrintedHandle(object sender, InvoiceEventArgs e);

        public delegate void InvoicePrintingHandle(object sender, InvoiceEventArgs e);

        #region PrintEvent

        /// <summary>
        /// Inherits Cancel from CancelEventArgs; a Printing handler sets it to stop the print
        /// delegate.
        /// </summary>
        public class InvoiceEventArgs : System.ComponentModel.CancelEventArgs
        {
            public Invoice inoicedata { get; set; }

            public InvoiceEventArgs(Invoice _invoice)
            {
                inoicedata = _invoice;
            }
        }
        public event InvoicePrintingHandle InvoicePrinting;
        public event InvoicePrintedHandle InvoicePrinted;

        protected virtual void OnPrinting(InvoiceEventArgs e)
        {
            if (null != InvoicePrinting)
            {
                InvoicePrinting(this, e);
            }
        }

        protected virtual void OnPrinted(InvoiceEventArgs e)
        {
            if (null != InvoicePrinted)
            {
                InvoicePrinted(this, e);
            }
        }

        public void PrintInvoice(InvoicePrintModle pmolde)
        {
            InvoiceEventArgs e = new InvoiceEventArgs(this);
            OnPrinting(e);

            // When not canceled, a null pmolde throws a NullReferenceException here.
            if (!e.Cancel)
                pmolde(this);

            // Raised even when canceled.
            OnPrinted(e);
        }


        #endregion


    }
}
