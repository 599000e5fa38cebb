/*
 * Maps rows of the work_d table, the detail lines of a work order, to Work_D objects and runs the
 * SQL that reads and writes them through an IDataProvider. Each object built from a row looks up
 * its parent Work_M by Dlv_No and its Product_M by P_No, so loading a list issues two further
 * lookups per row. Insert and Delete use the provider passed in by the caller. The update method
 * and every select create their own provider with CreateOracleHQ. The select queries differ in
 * whether they join work_m and in which confirm_mark values they accept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Business
{
	public class Work_D : DataEntryBase<Work_D>
	{
		public Work_D()
		{
		}

		/// <summary>
		/// Builds the object from one row and then loads the related header and product. The row
		/// must hold Dlv_No and P_No columns, and a DBNull in either makes the string cast throw.
		/// </summary>
		public Work_D(System.Data.DataTable table, int rowIndex)
			:
			base(table, rowIndex)
		{
			work_m = Work_M.SelectByDlvNo((string)table.Rows[rowIndex]["Dlv_No"]);
			pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
		}

		Work_M _work_m;
		public Work_M work_m
		{
			get { return _work_m; }
			set { _work_m = value; }
		}
		Product_M _pm;
		public Product_M pm
		{
			get { return _pm; }
			set { _pm = value; }
		}
		decimal _qty;
		public decimal Qty
		{
			get { return _qty; }
			set { _qty = value; }
		}
		decimal _s_price;
		public decimal S_price
		{
			get { return _s_price; }
			set { _s_price = value; }
		}
		decimal _s_amount;


		public decimal S_Amount
		{
			get { return _s_amount; }
			set { _s_amount = value; }
		}
		string _remark;
		public string Remark
		{
			get{return _remark;}
			set{_remark = value;}
		}
		decimal _price;
		public decimal price
		{
			get{return _price;}
			set{_price = value;}
		}
		decimal _p_amount;
		public decimal P_Amount
		{
			get{return _p_amount;}
			set{_p_amount = value;}
		}
		/// <summary>
		/// Removes every detail line of one order, matched on dlv_no; the order_no argument is
		/// bound as the dlv_no value.
		/// </summary>
		public static bool Delete(IDataProvider ora, string order_no)
		{
			ora.Sql = "delete work_d where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no", order_no);
			return ora.ExecuteSQLString();
		}

		/// <summary>
		/// Both totals are recomputed in the database from the stored qty. A qty of 3 with S_price
		/// 100 and price 80 gives S_Amount 300 and p_amount 240; the object's own Qty, S_Amount and
		/// P_Amount are not sent. Returns true only when exactly one row with that dlv_no and p_no
		/// was changed.
		/// </summary>
		public static bool update(Work_D wd)
		{
			IDataProvider ora = DataEntryBase<Work_D>.CreateOracleHQ();
			ora.Sql = "update work_d set s_price = :s_price,"
				+"S_Amount = qty * :s_price,"
				+"price = :price," 
				+"p_amount = qty * :price "
				+"where dlv_no = :dlv_no "
				+"and p_no = :pno";
			ora.AddParameters(":dlv_no", wd.work_m.Dlv_No);
			ora.AddParameters(":pno", wd.pm.P_No);
			ora.AddParameters(":s_price", wd.S_price);
			ora.AddParameters(":price",wd.price);
			return ora.ExecuteNonQuery() == 1;
		}
		/// <summary>
		/// Writes the amounts exactly as held on the object, with no recomputation. work_m and pm
		/// must be set, because their key properties are read here.
		/// </summary>
		public static bool Insert(IDataProvider ora, Work_D wd)
		{
			ora.Sql = "insert into work_d(dlv_no,p_no,qty,s_price,S_Amount,remark,price,p_amount) " +
				"values(:dlv_no,:p_no,:qty,:s_price,:S_Amount,:remark,:price,:p_amount) ";
			ora.AddParameters(":dlv_no", wd.work_m.Dlv_No);
			ora.AddParameters(":p_no", wd.pm.P_No);
			ora.AddParameters(":s_price", wd.S_price);
			ora.AddParameters(":qty", wd.Qty);
			ora.AddParameters(":S_Amount", wd.S_Amount);
			ora.AddParameters(":remark",wd.Remark);
			ora.AddParameters(":price", wd.price);
			ora.AddParameters(":p_amount", wd.P_Amount);
			return ora.ExecuteSQLString();
		}

		public static Work_D SelectbyDlvNo_PNo(string dlvno, string pno)
		{
			IDataProvider ora = DataEntryBase<Work_D>.CreateOracleHQ();
			ora.Sql = "select dlv_no,p_no,qty,s_price from work_d " +
				" where p_no = :pno and dlv_no = :dlv_no";
			ora.AddParameters(":pno", pno);
			ora.AddParameters(":dlv_no", dlvno);
			return CreateInstance(ora.ExecuteDataTable());
		}

		public static List<Work_D> SelectbyWorkno(string workno)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select dlv_no,p_no,qty,s_price,S_Amount,remark,price,p_amount,remark from work_d where dlv_no = :work_no order by p_no";
			ora.AddParameters(":work_no", workno);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// Lists lines of one product whose order has confirm_mark S or I; only the keys, qty and
		/// the two amounts are selected.
		/// </summary>
		public static List<Work_D> SelectbyWorking_Pno(string pno)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select m.dlv_no,d.p_no,d.qty,d.p_amount,d.s_amount from work_m m,work_d d " +
				" where p_no = :p_no and m.dlv_no = d.dlv_no and m.confirm_mark in ('S','I') order by m.dlv_no,p_no";
			ora.AddParameters(":p_no", pno);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_D> SelectbyAll_Working()
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select m.dlv_no,d.p_no,d.qty,d.p_amount,d.s_amount from work_m m,work_d d " +
				" where m.dlv_no = d.dlv_no and m.confirm_mark in ('S','I') order by m.dlv_no,p_no";
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// Unlike SelectbyAll_Working, this accepts only confirm_mark 'S' and is limited to one
		/// customer.
		/// </summary>
		public static List<Work_D> SelectbyAll_Working_CstNo(string Cst_no)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select m.dlv_no,d.p_no,d.qty,d.p_amount,d.s_amount from work_m m,work_d d " +
				" where m.dlv_no = d.dlv_no and m.confirm_mark = 'S' and m.cst_no = :cst_no order by m.dlv_no,p_no";
			ora.AddParameters(":cst_no",Cst_no);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// The between bounds are inclusive at both ends, and only orders with confirm_mark 'Y' are
		/// returned.
		/// </summary>
		public static List<Work_D> SelectbyDate_PNo(string pno,DateTime d1,DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select d.dlv_no,p_no,qty,s_price,d.S_Amount,price,p_amount,d.remark " +
				" from work_d d, work_m m where p_no = :pno and m.dlv_no = d.dlv_no " +
				" and m.work_date between :d1 and :d2 and m.confirm_mark = 'Y' order by m.dlv_no";
			ora.AddParameters(":pno", pno);
			ora.AddParameters(":d1", d1);
			ora.AddParameters(":d2", d2);
			return CreateInstances(ora.ExecuteDataTable());
		}

		public static List<Work_D> SelectbyDate(DateTime d1, DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select d.dlv_no,p_no,qty,s_price,d.S_Amount,price,p_amount,d.remark " +
				" from work_d d, work_m m where m.dlv_no = d.dlv_no " +
				" and m.work_date between :d1 and :d2 and m.confirm_mark = 'Y' order by m.dlv_no";
			ora.AddParameters(":d1", d1);
			ora.AddParameters(":d2", d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// There is no confirm_mark filter here, so orders in every state within the date range are
		/// returned.
		/// </summary>
		public static List<Work_D> SelectbyCst_Date(string Cst_No, DateTime d1 , DateTime d2)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "select d.dlv_no,p_no,qty,s_price,d.S_Amount,price,p_amount " +
				" from work_d d, work_m m where m.cst_no = :cst_no and m.dlv_no = d.dlv_no " +
				" and m.work_date between :d1 and :d2 order by m.dlv_no";
			ora.AddParameters(":d1", d1);
			ora.AddParameters(":d2", d2);
			ora.AddParameters(":cst_no",Cst_No);
			return CreateInstances(ora.ExecuteDataTable());
		}
		decimal _pur_price;
		public decimal Pur_Price
		{
			get { return _pur_price; }
			set { _pur_price = value; }
		}
		decimal _pur_amount;
		public decimal Pur_Amount
		{
			get { return _pur_amount; }
			set { _pur_amount = value; }
		}

		/// <summary>
		/// For each line of one order, pur_price is the highest in_stk_d price for that product
		/// among stock-in records whose pay_date is earlier than the order's date_time. The (+)
		/// outer join keeps lines that have no such purchase, and nvl then falls back to the line's
		/// own price. For qty 2 at price 50, no purchase gives pur_amount 100, while a purchase
		/// maximum of 40 gives 80.
		/// </summary>
		public static List<Work_D> SelectbyCst_WorkVSPurchase_Income(string dlv_No)
		{
			IDataProvider ora = DataEntryBase<Work_D>.CreateOracleHQ();
			ora.Sql = "select dlv_no,t.p_no,t.qty,t.price,t.p_amount,nvl(m.pur_price,t.price) as pur_price,t.qty * nvl(m.pur_price,t.price) as pur_amount from work_d t," +
				" (select isd.p_no,pm.p_name,max(isd.price) as pur_price from in_stk_m ism,in_stk_d isd,product_m pm,work_m wm where isd.p_no = pm.p_no and ism.in_no = isd.in_no and ism.pay_date < wm.date_time" +
				" and wm.dlv_no = :dlv_no group by isd.p_no,pm.p_name order by isd.p_no) m where dlv_no = :dlv_no and t.p_no = m.p_no(+)";
			ora.AddParameters(":dlv_no", dlv_No);
			return CreateInstances(ora.ExecuteDataTable());
		}
		
	}
}
