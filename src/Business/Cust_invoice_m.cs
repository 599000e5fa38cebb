/*
 * Models a customer invoice header in cust_invoice_m, holding its totals and payment state, and
 * links it to a Cst_Mast loaded from the row's Cst_No. Insert and Update use a provider passed in
 * by the caller. The select methods each open their own through CreateOracleHQ. Some lookups, such
 * as unpaid invoices for one customer or invoices in a date range for one customer, load a wider
 * set and then filter it in memory on cst_mast.Cst_No. Because every row's constructor queries the
 * customer, each row returned also costs one customer lookup.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using Interface;
namespace Components.Business
{
	//客户发票表
	public class Cust_Invoice_M:DataEntryBase<Cust_Invoice_M>
	{
		public Cust_Invoice_M()
		{}
		public Cust_Invoice_M(DataTable table,int rowIndex):base(table,rowIndex)
		{
			cst_mast = Cst_Mast.SelectByCstNo((string)table.Rows[rowIndex]["Cst_No"]);
		}
		public Cst_Mast cst_mast{get;set;}
		public string Invoice_No{get;set;}
		public DateTime Invoice_date{get;set;}
		public decimal Amount{get;set;}
		public decimal GST{get;set;}
		public decimal PST{get;set;}
		public decimal Total{get;set;}
		public decimal Sale_Comein{get;set;}
		public string Paid_Mark{get;set;}
		public decimal Pay_Cheque{get;set;}
		public decimal Pay_Cash{get;set;}
		public decimal Pay_Gst{get;set;}
		public decimal Balance{get;set;}
		public decimal D_amount{get;set;}
		/// <summary>
		/// Writes the opening balance from Amount, not from Balance, so a new invoice starts owing
		/// its full amount. For example, Amount 500 gives balance 500. Paid_Mark and payment
		/// columns are not written here. cm.cst_mast must be set.
		/// </summary>
		public static bool Insert(IDataProvider ora,Cust_Invoice_M cm)
		{
			ora.Sql = "insert into cust_invoice_m(invoice_no,invoice_date,amount,gst,pst,total,cst_no,Sale_Comein,balance " +
				") values(:invoice_no,:invoice_date,:amount,:gst,:pst,:total,:cst_no,:Sale_Comein,:balance " +
				")";
			ora.AddParameters(":invoice_no",cm.Invoice_No);
			ora.AddParameters(":invoice_date",cm.Invoice_date);
			ora.AddParameters(":amount",cm.Amount);
			ora.AddParameters(":gst",cm.GST);
			ora.AddParameters(":pst",cm.PST);
			ora.AddParameters(":total",cm.Total);
			ora.AddParameters(":cst_no",cm.cst_mast.Cst_No);
			ora.AddParameters(":Sale_Comein",cm.Sale_Comein);
			ora.AddParameters(":balance",cm.Amount);
			return ora.ExecuteSQLString();
		}
		/// <summary>
		/// Changes only the amount and the payment fields matched by invoice number. Date,
		/// customer, GST, PST and total keep their stored values.
		/// </summary>
		public static bool Update(IDataProvider ora,Cust_Invoice_M cm)
		{
			ora.Sql = "update cust_invoice_m set amount = :amount,sale_comein = :sale_comein,paid_mark = :paid_mark, " +
				"pay_cash = :pay_cash,pay_cheque = :pay_cheque,pay_gst = :pay_gst,balance = :balance where invoice_no = :invoice_no";
			ora.AddParameters(":amount",cm.Amount);
			ora.AddParameters(":invoice_no",cm.Invoice_No);
			ora.AddParameters(":Sale_Comein",cm.Sale_Comein);
			ora.AddParameters(":paid_mark",cm.Paid_Mark);
			ora.AddParameters(":pay_cash",cm.Pay_Cash);
			ora.AddParameters(":pay_cheque",cm.Pay_Cheque);
			ora.AddParameters(":pay_gst",cm.Pay_Gst);
			ora.AddParameters(":balance",cm.Balance);
			return ora.ExecuteSQLString();
		}
		public static Cust_Invoice_M SelectByInvoiceNo(string invoice_no)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select invoice_no,invoice_date,amount,gst,pst,total,cst_no,sale_comein,paid_mark," +
				"pay_cheque,pay_cash,pay_gst,balance from cust_invoice_m where invoice_no = :invoice_no";
			ora.AddParameters(":invoice_no",invoice_no);
			return CreateInstance(ora.ExecuteDataTable());
		}
		public static List<Cust_Invoice_M> SelectByCstNo(string cst_no)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select cst_no, invoice_no,invoice_date,amount,gst,pst,total,cst_no,sale_comein,paid_mark,"
				+ "pay_cheque,pay_cash,pay_gst,balance from cust_invoice_m where cst_no = :cst_no order by invoice_no";
			ora.AddParameters(":cst_no",cst_no);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// Returns unpaid invoices only, that is rows whose paid_mark is 'N', for all customers,
		/// sorted by customer and then invoice number.
		/// </summary>
		public static List<Cust_Invoice_M> SelectByCstNoPayAll()
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select cst_no,invoice_no,invoice_date,amount,gst,pst,total,sale_comein,paid_mark,"
				+ "pay_cheque,pay_cash,pay_gst,balance from cust_invoice_m where paid_mark = 'N' order by cst_no,invoice_no";
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// Filters the unpaid list in memory, so the result keeps its invoice-number order. It is
		/// empty when the customer has no unpaid invoices.
		/// </summary>
		public static List<Cust_Invoice_M> SelectByCstNoPay(string cst_no)
		{
			List<Cust_Invoice_M> list = new List<Cust_Invoice_M>();
			List<Cust_Invoice_M>  lc= SelectByCstNoPayAll();
			for (int i=0;i<lc.Count;i++)
			{
				if (lc[i].cst_mast.Cst_No==cst_no)
					list.Add(lc[i]);
			}	
			return list;
		}

		/// <summary>
		/// The inner query adds up the line amounts of each invoice for this customer. The outer
		/// query keeps headers whose amount differs from that sum, exposing the sum as d_amount.
		/// For example, a header of 100 with lines of 60 and 30 is returned with d_amount 90. An
		/// invoice with no lines never appears, because the join needs at least one line.
		/// </summary>
		public static List<Cust_Invoice_M> SelectByCstVSInvoiceM_D(string cst_no)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select cst_no, m.invoice_no,m.amount,d.amount as d_amount from cust_invoice_m m, ("
				+ "select d.invoice_no, sum(d.amount) as amount from cust_invoice_m m, cust_invoice_d d where m.cst_no = :cst_no and m.invoice_no = d.invoice_no group by d.invoice_no"
				+ ") d where m.cst_no = :cst_no and m.invoice_no = d.invoice_no and m.amount<> d.amount";
			ora.AddParameters(":cst_no",cst_no);
			return CreateInstances(ora.ExecuteDataTable());
		}

		public static List<Cust_Invoice_M> SelectByDate(DateTime d1, DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select invoice_no,invoice_date,amount,gst,pst,total,cst_no,sale_comein,paid_mark," +
				"pay_cheque,pay_cash,pay_gst,balance from cust_invoice_m where invoice_date between :d1 and :d2 order by invoice_no";
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}

		/// <summary>
		/// Runs the date query for all customers, then keeps the matches with a case-sensitive
		/// string comparison on Cst_No.
		/// </summary>
		public static List<Cust_Invoice_M> SelectByDate_Cst(DateTime d1, DateTime d2, string cst_no)
		{
			List <Cust_Invoice_M> listAll = SelectByDate(d1,d2);
			List<Cust_Invoice_M> listRtn = new List<Cust_Invoice_M>();
			for(int i=0;i <= (listAll.Count-1);i++)
			{
				if(listAll[i].cst_mast.Cst_No == cst_no)
					listRtn.Add(listAll[i]);
			}
			return listRtn;
		}
	}
}
