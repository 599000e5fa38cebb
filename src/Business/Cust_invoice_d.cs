/*
 * Models one line of a customer invoice and moves it to and from the cust_invoice_d table. Each
 * line is tied to its Cust_Invoice_M header, which the row constructor looks up by the row's
 * Invoice_No. Insert and Delete run on a provider the caller passes in. The select methods open
 * their own provider through CreateOracleHQ and build their results with CreateInstances.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using Interface;
namespace Components.Business
{
	//客户发票明细表
	public class Cust_Invoice_D:DataEntryBase<Cust_Invoice_D>
	{
		public Cust_Invoice_D()
		{}
		/// <summary>
		/// Each row triggers its own header query. The header's constructor then queries the
		/// customer, so a list of n lines costs about 2n extra lookups. A DBNull Invoice_No makes
		/// the string cast throw.
		/// </summary>
		public Cust_Invoice_D(DataTable table,int rowIndex):base(table,rowIndex)
		{
			cim = Cust_Invoice_M.SelectByInvoiceNo((string)table.Rows[rowIndex]["Invoice_No"]);
		}
		/// <summary>
		/// Header of this line. Insert reads the invoice number from it, so it must be set before
		/// Insert is called.
		/// </summary>
		public Cust_Invoice_M cim{get;set;}
		public string Order_No{get;set;}
		public decimal Amount{get;set;}
		public decimal GST{get;set;}
		public decimal PST{get;set;}
		public decimal TOTAL{get;set;}
		public string Work_Addr{get;set;}
		public decimal cost_amount{get;set;}
		public decimal sale_amount{get;set;}
		public static bool Insert(IDataProvider ora,Cust_Invoice_D cd)
		{
			ora.Sql = "insert into cust_invoice_d(invoice_no,order_no,amount,gst,pst,total,work_addr,cost_amount,sale_amount) values(:invoice_no,:order_no,:amount,:gst,:pst,:total,:work_addr,:cost_amount,:sale_amount)";
			ora.AddParameters(":invoice_no",cd.cim.Invoice_No);
			ora.AddParameters(":order_no",cd.Order_No);
			ora.AddParameters(":amount",cd.Amount);
			ora.AddParameters(":gst",cd.GST);
			ora.AddParameters(":pst",cd.PST);
			ora.AddParameters(":total",cd.TOTAL);
			ora.AddParameters(":work_addr",cd.Work_Addr);
			ora.AddParameters(":cost_amount",cd.cost_amount);
			ora.AddParameters(":sale_amount",cd.sale_amount);
			return ora.ExecuteSQLString();
		}
		public static bool Delete(IDataProvider ora,string dlvno)
		{
			// Deletes by order number, not invoice number, so every line carrying that order
			// number goes, whatever invoice it is on.
			ora.Sql = " delete cust_invoice_d where order_no = :dlv_no";
			ora.AddParameters(":dlv_no",dlvno);
			return ora.ExecuteSQLString();
		}

		public static List<Cust_Invoice_D> SelectByInvoice_no(string invoice_no)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select invoice_no,order_no,amount,gst,pst,total,work_addr,cost_amount,sale_amount from cust_invoice_d where invoice_no = :invoice_no";
			ora.AddParameters(":invoice_no",invoice_no);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// Joins to the header because invoice date and customer live only there. The BETWEEN range
		/// includes both ends.
		/// </summary>
		public static List<Cust_Invoice_D> SelectByCst_Date(string cstno, DateTime d1, DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select d.invoice_no,order_no,d.amount,d.gst,d.pst,d.total,d.work_addr,d.cost_amount,d.sale_amount" +
				" from cust_invoice_d d,cust_invoice_m m" +
				" where m.invoice_no = d.invoice_no and m.invoice_date between :d1 and :d2 and m.cst_no = :cst_no";
			ora.AddParameters(":cst_no",cstno);
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
	}
}
