/*
 * Records entries of the internal account book in hg_account_d, each linked to a Payment_Name that
 * the row constructor loads by Pay_No. Insert writes through a caller-supplied provider. The two
 * queries open their own and return only entries whose account state is 'IN', sorted by date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using Interface;

namespace Components.Business
{
	//内部往来账实体层
	public class Hg_Account_D:DataEntryBase<Hg_Account_D>
	{
		public Hg_Account_D()
		{ }
		
		public Hg_Account_D(DataTable table, int rowIndex)
			: base(table, rowIndex)
		{
			// Costs one payment-name query per row returned. A DBNull Pay_No makes the cast throw.
			pay_name = Payment_Name.SelectByPayNo((string)table.Rows[rowIndex]["Pay_No"]);
		}

		/// <summary>
		/// 实体
		/// </summary>
		public Payment_Name pay_name { get; set; }
		/// <summary>
		/// 单据日期
		/// </summary>
		public DateTime Pay_Date { get; set; }
		/// <summary>
		/// 系统日期
		/// </summary>
		public DateTime Date_Time { get; set; }
		/// <summary>
		/// 收支FLAG
		/// </summary>
		public string Account_State { get; set; }
		/// <summary>
		/// 金额
		/// </summary>
		public decimal Amount { get; set; }
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark { get; set; }
		/// <summary>
		/// The system date column is set from trunc(sysdate), so the Date_Time property is ignored.
		/// hd.pay_name must be set.
		/// </summary>
		public static bool Insert(IDataProvider ora,Hg_Account_D hd)
		{
			ora.Sql = @"insert into hg_account_d(pay_no,pay_date,date_time,account_state,amount,remark) values(:pay_no, :pay_date,trunc(sysdate), :account_state, :amount, :remark)";
			ora.AddParameters(":pay_no", hd.pay_name.Pay_No);
			ora.AddParameters(":pay_date", hd.Pay_Date);
			ora.AddParameters(":account_state", hd.Account_State);
			ora.AddParameters(":amount", hd.Amount);
			ora.AddParameters(":remark", hd.Remark);
			return ora.ExecuteSQLString();
		}

		//根据日期查询信息

		public static List<Hg_Account_D> SelectBy_Date(DateTime paydate1,DateTime paydate2)
		{ 
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = @"select pay_no,pay_date,date_time,account_state,amount,remark from hg_account_d    " +
				"where account_state = 'IN' and pay_date between :pay_date1 and :pay_date2 order by pay_date";
			ora.AddParameters(":pay_date1", paydate1);
			ora.AddParameters(":pay_date2", paydate2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		
		//根据PAY_NO查询信息
		public static List<Hg_Account_D> SelectBy_Payno(string pay_no, DateTime paydate1,DateTime paydate2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = @"select pay_no,pay_date,date_time,account_state,amount,remark " +
				" from hg_account_d    " +
				"where account_state = 'IN' and pay_no = :pay_no and pay_date between :pay_date1 and :pay_date2 order by pay_date"; 
			ora.AddParameters(":pay_no", pay_no);
			ora.AddParameters(":pay_date1", paydate1);
			ora.AddParameters(":pay_date2", paydate2);
			return CreateInstances(ora.ExecuteDataTable());
		}
	}
}
