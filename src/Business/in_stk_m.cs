/*
 * Models a stock-receipt header in in_stk_m with its vendor, amounts, tax totals and voucher flag.
 * The row constructor loads a Vender_M for each row. Insert uses a provider the caller passes in.
 * Every query opens its own provider and filters on pay_date, not on receipt date. One query
 * returns per-vendor sums ordered by total, largest first. Another adds a p_flag filter, and two
 * narrow the results to one vendor.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using Interface;
namespace Components.Business
{
	//进库表
	public class In_Stk_M:DataEntryBase<In_Stk_M>
	{
		public In_Stk_M()
		{}
		/// <summary>
		/// Costs one vendor query per row. A DBNull vender_no makes the cast throw.
		/// </summary>
		public In_Stk_M(DataTable table,int rowIndex):base(table,rowIndex)
		{
			vender_M = Vender_M.SelectByVenderNo((string)table.Rows[rowIndex]["vender_no"]);
		}

		//进库编号
		public string In_No{get;set;}
		//In_Date 进库日期
		public DateTime In_Date{get;set;}
		//vender_M 供应商实体
		public Vender_M vender_M{get;set;}
		//Pay_Date 付款日期
		public DateTime Pay_Date{get;set;}
		//Amount 金额
		public decimal Amount{get;set;}
		//Invoice_no 发票号码
		public string Invoice_No{get;set;}
		//Remark 备注
		public string Remark{get;set;}
		//Agio_Amount 溢货金额
		public decimal Agio_Amount{get;set;}
		//t_gst gst 总金额
		public decimal T_Gst{get;set;}
		//total 总金额
		public decimal Total{get;set;}
		//t_pst pst 总金额
		public decimal T_Pst{get;set;}
		//生成凭证标志
		public string P_Flag{get;set;}
		//记主表 进库
		public static bool Insert(IDataProvider ora,In_Stk_M im)
		{
			ora.Sql="insert into in_stk_m(in_no, vender_no, in_date,pay_date, amount,invoice_no,remark,agio_amount,t_gst,total,t_pst,p_flag) values(:in_no,:vender_no, trunc(sysdate), :pay_date, :amount,:invoice_no,:remark,:agio_amount,:t_gst,:total,:t_pst,:p_flag)";
			ora.AddParameters(":in_no",im.In_No);
			ora.AddParameters(":vender_no",im.vender_M.Vender_No);
			ora.AddParameters(":pay_date",im.Pay_Date);
			ora.AddParameters(":amount",im.Amount);
			ora.AddParameters(":invoice_no",im.Invoice_No);
			ora.AddParameters(":remark",im.Remark);
			ora.AddParameters(":agio_amount",im.Agio_Amount);
			ora.AddParameters(":t_gst",im.T_Gst);
			ora.AddParameters(":total",im.Total);
			ora.AddParameters(":t_pst",im.T_Pst);
			ora.AddParameters(":p_flag",im.P_Flag);
			return ora.ExecuteSQLString();
		}
		//根据进库编号查询进库信息
		public static In_Stk_M SelectByInNo(string in_no)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,vender_no, in_date,pay_date, amount,remark,agio_amount,t_gst,total,t_pst from in_stk_m " +
				"where in_no = :in_no";
			ora.AddParameters(":in_no",in_no);
			return CreateInstance(ora.ExecuteDataTable());
		}
		//根据日期查询信息
		public static List<In_Stk_M> SelectByDate(DateTime d1, DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,in_date,vender_no,pay_date,amount,invoice_no,remark,agio_amount,t_gst,total,t_pst from in_stk_m " +
				"where pay_date between :d1 and :d2 order by in_no";
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}

		//根据日期查询信息,按照供应商汇总
		public static  List<In_Stk_M> SelectByGroupByDate(DateTime d1,DateTime d2)
		{
			IDataProvider ora=CreateOracleHQ();
			ora.Sql="select vender_no,sum(amount) as amount,sum(t_gst) as t_gst," +
				"sum(t_pst) as t_pst,sum(total) as total from in_stk_m " +
				"where pay_date between :d1 and :d2 group by vender_no order by total desc";

			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}

		//根据日期查询信息 待结帐
		public static List<In_Stk_M> SelectByDate_pf(DateTime d1, DateTime d2,string p_f)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,in_date,vender_no,pay_date,amount,invoice_no,remark,agio_amount,t_gst,total,t_pst,p_flag from in_stk_m " +
				"where pay_date between :d1 and :d2 and p_flag = :p_flag order by in_no";
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			ora.AddParameters(":p_flag",p_f);
			return CreateInstances(ora.ExecuteDataTable());
		}
		//根据供应商、日期查询信息
		public static List<In_Stk_M> SelectByVenderDate(string vender_no,DateTime d1, DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,in_date,vender_no,pay_date,amount,invoice_no,remark,agio_amount,t_gst,total,t_pst from in_stk_m " +
				"where pay_date between :d1 and :d2 and vender_no = :vender_no order by pay_date";
			ora.AddParameters(":vender_no",vender_no);
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		//根据供应商、日期查询信息 回结单(付款)
		public static List<In_Stk_M> SelectByVender_Date(string vender_no, DateTime d1)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select in_no,in_no||' '||'$'||total as remark,in_date,vender_no,pay_date,amount,invoice_no,remark,agio_amount,t_gst,total,t_pst from in_stk_m " +
				"where pay_date between :d1 and :d1 and vender_no = :vender_no order by pay_date";
			ora.AddParameters(":vender_no",vender_no);
			ora.AddParameters(":d1",d1);
			return CreateInstances(ora.ExecuteDataTable());
		}
	}


}
