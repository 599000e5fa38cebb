/*
 * Models a stock-receipt line in in_stk_d, tied to its In_Stk_M receipt header and its Product_M
 * product. Insert writes through a provider the caller passes in. The queries open their own,
 * reading by receipt, by product, by product within a receipt-date range, or by a substring of the
 * remark. The vendor filter is applied in memory, reaching the vendor through the header.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using Interface;
namespace Components.Business
{
	//进库明细表
	public class In_Stk_D:DataEntryBase<In_Stk_D>
	{
		public In_Stk_D()
		{}
		
		/// <summary>
		/// Each row does two lookups, one for the header and one for the product. The header's own
		/// constructor then loads the vendor, so each line costs three extra queries.
		/// </summary>
		public In_Stk_D(DataTable table,int rowIndex):base(table,rowIndex)
		{
			instkm = In_Stk_M.SelectByInNo((string)table.Rows[rowIndex]["In_no"]);
			pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
		}
		//实体
		public In_Stk_M instkm{get;set;}
		//实体
		public Product_M pm{get;set;}
		//进库数量
		public decimal In_Qty{get;set;}
		//单价
		public decimal Price{get;set;}
		//金额...进出之金额
		public decimal Amount{get;set;}
		//GST 稅項...進貨
		public decimal Gst{get;set;}
		//PST 稅項...進貨
		public decimal Pst{get;set;}
		//Tax 计稅方式...出貨 
		public string Tax {get;set;}
		//移动平均成本単價
		public decimal Stkm_Price{get;set;}
		//移动平均成本金额
		public decimal Stkm_Amount{get;set;}
		//溢货金额
		public decimal Agio_Amount{get;set;}
		//备注
		public string Remark{get;set;}
		//记入明细表 进库
		public static bool Insert(IDataProvider ora,In_Stk_D ind)
		{
			ora.Sql="insert into in_stk_d(in_no,p_no,in_qty,price,amount,gst,pst,tax,stkm_price,stkm_amount,agio_amount,remark) values(:in_no,:p_no,:in_qty,:price,:amount,:gst,:pst,:tax,:stkm_price,:stkm_amount,:agio_amount,:remark)";
			ora.AddParameters(":in_no",ind.instkm.In_No);
			ora.AddParameters(":p_no",ind.pm.P_No);
			ora.AddParameters(":in_qty",ind.In_Qty);
			ora.AddParameters(":price",ind.Price);
			ora.AddParameters(":amount",ind.Amount);
			ora.AddParameters(":gst",ind.Gst);
			ora.AddParameters(":pst",ind.Pst);
			ora.AddParameters(":tax",ind.Tax);
			ora.AddParameters(":stkm_price",ind.Stkm_Price);
			ora.AddParameters(":stkm_amount",ind.Stkm_Amount);
			ora.AddParameters(":agio_amount",ind.Agio_Amount);
			ora.AddParameters(":remark",ind.Remark);
			return ora.ExecuteSQLString();
		}
		//根据进库编号查询进库信息
		public static List<In_Stk_D> SelectbyInno(string inno)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,p_no,in_qty,price,amount,gst,pst,stkm_price,stkm_amount,agio_amount,remark from in_stk_d " +
				"where in_no = :in_no order by p_no";
			ora.AddParameters(":in_no",inno);
			return CreateInstances(ora.ExecuteDataTable());
		}
		//根据产品编号查询进库信息
		public static List<In_Stk_D> SelectbyP_No(string pno)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,p_no,in_qty,price,amount,gst,pst,stkm_price,stkm_amount,agio_amount,remark from in_stk_d " +
				"where p_no = :pno";
			ora.AddParameters(":pno",pno);
			return CreateInstances(ora.ExecuteDataTable());
		}

		//根据日期查询信息
		public static List<In_Stk_D> SelectbyDate_PNo(string pno, DateTime d1,DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select d.in_no,p_no,in_qty,price,d.amount,gst,pst,d.remark from in_stk_d d, in_stk_m m where p_no = :pno and m.in_no = d.in_no and m.in_date between :d1 and :d2 order by m.in_date";
			ora.AddParameters(":pno",pno);
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}

		//进库按日期产品供应商查询
		public static List<In_Stk_D> SelectbyDate_PNo_Ven(string pno, string vend_no, DateTime d1,DateTime d2)
		{
			List <In_Stk_D> listRtn = new List<In_Stk_D>();
			List <In_Stk_D> list = SelectbyDate_PNo(pno,d1,d2);
			for(int i = 0; i <= ( list.Count - 1) ; i++)
			{
				if(list[i].instkm.vender_M.Vender_No == vend_no)
					listRtn.Add(list[i]);
			}
			return listRtn;
		}

		//进货单价询价
		public static List<In_Stk_D> SelectbyDate_fuzzy(string premark)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select d.in_no,p_no,in_qty,price,d.amount,gst,pst,d.remark from in_stk_d d, "
				+ "in_stk_m m where d.remark like :premark and m.in_no = d.in_no order by m.in_date"; 
			ora.AddParameters(":premark","%" + premark + "%");
			return CreateInstances(ora.ExecuteDataTable());
		}
	}
}
