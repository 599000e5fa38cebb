/*
 * Maps rows of work_m, the work order header, to Work_M objects and holds the SQL that inserts,
 * updates, deletes and queries them through an IDataProvider. The row constructor reads Cst_No and
 * loads its Cst_Mast, and every select here includes cst_no. Write methods take the caller's
 * provider, while every select creates its own with CreateOracleHQ. The update methods each write
 * their own group of columns, and two selects narrow another query's result in memory rather than
 * in SQL. SelectByTotal is the only query that returns the four per-customer total columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Business
{
	public class Work_M : DataEntryBase<Work_M>
	{
		public Work_M()
		{
		}

		/// <summary>
		/// A DBNull Cst_No makes the string cast throw; otherwise each header built this way costs
		/// one extra customer query.
		/// </summary>
		public Work_M(DataTable table, int rowIndex)
			:
			base(table, rowIndex)
		{
			cst_mast = Cst_Mast.SelectByCstNo((string)table.Rows[rowIndex]["Cst_No"]);
		}

		string _dlvno;
		public string Dlv_No
		{
			get{return _dlvno;}
			set{_dlvno = value;}
		}
		Cst_Mast _cst_mast;
		public Cst_Mast cst_mast
		{
			get { return _cst_mast; }
			set { _cst_mast = value; }
		}
		DateTime _workdate;
		public DateTime Work_Date
		{
			get{return _workdate;}
			set{_workdate = value;}
		}
		DateTime _datetime;
		public DateTime Date_Time
		{
			get{return _datetime;}
			set{_datetime = value;}
		}
		string _content;
		public string Contents
		{
			get{return _content;}
			set{_content = value;}
		}
		string _remark;
		public string Remark
		{
			get{return _remark;}
			set{_remark = value;}
		}
		string _confirm_mark;
		public string ConFirm_Mark
		{
			get{return _confirm_mark;}
			set{_confirm_mark = value;}
		}
		string _tax_mark;
		public string Tax_Mark
		{
			get{return _tax_mark;}
			set{_tax_mark = value;}
		}
		decimal _amount;
		public decimal Amount
		{
			get{return _amount;}
			set{_amount = value;}
		}
		decimal _permit_fee;
		public decimal Permit_Fee
		{
			get{return _permit_fee;}
			set{_permit_fee = value;}
		}
		decimal _peter_fee;
		public decimal Peter_Fee
		{
			get{return _peter_fee;}
			set{_peter_fee = value;}
		}
		decimal _service_fee;
		public decimal Service_Fee
		{
			get{return _service_fee;}
			set{_service_fee = value;}
		}
		decimal _tax_fee;
		public decimal Tax_Fee
		{
			get{return _tax_fee;}
			set{_tax_fee = value;}
		}
		string _pay_flag;
		public string Pay_Flag
		{
			get{return _pay_flag;}
			set{_pay_flag = value;}
		}
		decimal _pay_amount;
		public decimal Pay_Amount
		{
			get{return _pay_amount;}
			set{_pay_amount = value;}
		}
		string _work_addr;
		public string Work_Addr
		{
			get{return _work_addr;}
			set{_work_addr = value;}
		}
		decimal _cost_amount;
		public decimal Cost_Amount
		{
			get{return _cost_amount;}
			set{_cost_amount = value;}
		}
		decimal _sale_amount;
		public decimal Sale_Amount
		{
			get{return _sale_amount;}
			set{_sale_amount = value;}
		}
		decimal _sub_total;
		public decimal Sub_Total
		{
			get{return _sub_total;}
			set{_sub_total = value;}
		}
		decimal _dis_per;
		public decimal Dis_Per
		{
			get{return _dis_per;}
			set{_dis_per = value;}
		}
		decimal _charge_fee;
		public decimal Charge_Fee
		{
			get{return _charge_fee;}
			set{_charge_fee = value;}
		}
		string _invoice_mark;
		public string Invoice_Mark
		{
			get {return _invoice_mark;}
			set {_invoice_mark = value;}
		}
		string _invoice_no;
		public string Invoice_No
		{
			get { return _invoice_no; }
			set { _invoice_no = value; }
		}
		decimal _invoice_amount;
		public decimal Invoice_Amount
		{
			set { _invoice_amount = value; }
			get { return _invoice_amount; }
		}
		decimal _work_amount;
		public decimal Work_Amount
		{
			set { _work_amount = value; }
			get { return _work_amount; }
		}
		decimal _work_time;
		public decimal Work_Time
		{
			set { _work_time = value; }
			get { return _work_time; }
		}
		string _house_YN;
		public string House_YN
		{
			set { _house_YN = value; }
			get { return _house_YN; }
		}
		decimal _Vacuumn_Fee;
		public decimal Vacuumn_Fee
		{
			set { _Vacuumn_Fee = value; }
			get { return _Vacuumn_Fee; }
		}
		#region // 單頭 增減 及 更改
		/// <summary>
		/// Writes the header's amounts and text but not confirm_mark, work_date, remark, pay_flag,
		/// the invoice fields, work_amount, work_time, house_YN or Vacuumn_Fee. Of these, remark is
		/// written by no method here, and the others are set by Update, Update_Pay, Update_Invoice,
		/// Update_WorkAmount and Update_workm. cst_mast must be set, since its Cst_No is read.
		/// </summary>
		public static bool Insert(IDataProvider ora, Work_M wm)
		{
			
			ora.Sql = "insert into work_m(dlv_no,cst_no,contents,tax_mark,peter_fee,permit_fee,service_fee,amount,tax_fee,date_time,work_addr,cost_amount,sub_total,dis_per,charge_fee,sale_amount) " +
				" values(:dlv_no,:cst_no,:contents,:tax_mark,:peter_fee,:permit_fee,:service_fee,:amount,:tax_fee,:date_time,:work_addr,:cost_amount,"+
				":sub_total,:dis_per,:charge_fee,:sale_amount)";
			ora.AddParameters(":dlv_no",wm.Dlv_No);
			ora.AddParameters(":cst_no",wm.cst_mast.Cst_No);
			ora.AddParameters(":contents",wm.Contents);
			ora.AddParameters(":tax_mark",wm.Tax_Mark);
			ora.AddParameters(":amount",wm.Amount);
			ora.AddParameters(":permit_fee",wm.Permit_Fee);
			ora.AddParameters(":peter_fee",wm.Peter_Fee);
			ora.AddParameters(":service_fee",wm.Service_Fee);
			ora.AddParameters(":tax_fee",wm.Tax_Fee);
			ora.AddParameters(":date_time",wm.Date_Time);
			ora.AddParameters(":work_addr",wm.Work_Addr);
			ora.AddParameters(":cost_amount",wm.Cost_Amount);
			ora.AddParameters(":sub_total",wm.Sub_Total);
			ora.AddParameters(":dis_per",wm.Dis_Per);
			ora.AddParameters(":charge_fee",wm.Charge_Fee);
			ora.AddParameters(":sale_amount",wm.Sale_Amount);
			return ora.ExecuteSQLString();
		}

		/// <summary>
		/// Deletes only the header; the detail lines in work_d are removed by Work_D.Delete, which
		/// is keyed on the same dlv_no.
		/// </summary>
		public static bool Delete(IDataProvider ora, string dlvno)
		{
			ora.Sql = " delete work_m where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no", dlvno);
			return ora.ExecuteSQLString();
		}

		/// <summary>
		/// Changes only confirm_mark and work_date, the fields that the status queries here and the
		/// date queries in Work_D filter on.
		/// </summary>
		public static bool Update(IDataProvider ora, Work_M wm)
		{
			ora.Sql = "update work_m set confirm_mark = :confirm_mark, work_date = :work_date " +
				"where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no", wm.Dlv_No);
			ora.AddParameters(":work_date",wm.Work_Date);
			ora.AddParameters(":confirm_mark",wm.ConFirm_Mark);
			return ora.ExecuteSQLString();
		}
		
		/// <summary>
		/// Writes only work_amount and work_time, keyed by dlv_no, and returns whatever
		/// ExecuteSQLString reports.
		/// </summary>
		public static bool Update_WorkAmount(IDataProvider ora, Work_M wm)
		{
			ora.Sql = "update work_m set work_amount = :work_amount, work_time = :work_time " +
				"where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no", wm.Dlv_No);
			ora.AddParameters(":work_amount", wm.Work_Amount);
			ora.AddParameters(":work_time", wm.Work_Time);
			return ora.ExecuteSQLString();
		}

		/// <summary>
		/// The invoice_mark written here decides whether SelectByAllNeedInvoice,
		/// SelectByCst_Invoice and SelectByTotal count the order.
		/// </summary>
		public static bool Update_Invoice(IDataProvider ora, Work_M wm)
		{
			ora.Sql = "update work_m set invoice_mark = :invoice_mark, invoice_no = :invoice_no " +
				"where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no", wm.Dlv_No);
			ora.AddParameters(":invoice_mark", wm.Invoice_Mark);
			ora.AddParameters(":invoice_no", wm.Invoice_No);
			return ora.ExecuteSQLString();
		}

		/// <summary>
		/// A pay_flag of 'N' is what SelectByAllNone_Content and SelectByAllNeedPay select on.
		/// </summary>
		public static bool Update_Pay(IDataProvider ora, Work_M wm)
		{
			ora.Sql = "update work_m set pay_flag = :pay_flag," +
				"pay_amount = :pay_amount " +
				"where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no", wm.Dlv_No);
			ora.AddParameters(":pay_flag", wm.Pay_Flag);
			ora.AddParameters(":pay_amount", wm.Pay_Amount);
			return ora.ExecuteSQLString();
		}

		/// <summary>
		/// Rewrites the editable amount and text columns plus cst_no, house_YN and Vacuumn_Fee. It
		/// leaves confirm_mark, work_date, the pay fields and the invoice fields untouched, and
		/// cst_mast must be non-null.
		/// </summary>
		public static bool Update_workm(IDataProvider ora,Work_M wm)
		{

			ora.Sql = "update work_m set contents = :contents, " +
				"amount = :amount," +
				"permit_fee = :permit_fee, " +
				"peter_fee = :peter_fee, " +
				"service_fee = :service_fee, " +
				"tax_mark = :tax_mark, " +
				"tax_fee = :tax_fee," +
				"date_time = :date_time," +
				"work_addr = :work_addr," +
				"cost_amount = :cost_amount," +
				"sub_total = :sub_total," +
				"dis_per = :dis_per," +
				"charge_fee = :charge_fee," +
				"sale_amount = :sale_amount, " +
				"cst_no = :cst_no,"+
				"house_YN = :house_YN,"+
				"Vacuumn_Fee = :Vacuumn_Fee "+
				"where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no",wm.Dlv_No);
			ora.AddParameters(":contents",wm.Contents);
			ora.AddParameters(":amount",wm.Amount);
			ora.AddParameters(":permit_fee",wm.Permit_Fee);
			ora.AddParameters(":peter_fee",wm.Peter_Fee);
			ora.AddParameters(":service_fee",wm.Service_Fee);
			ora.AddParameters(":tax_mark",wm.Tax_Mark);
			ora.AddParameters(":tax_fee",wm.Tax_Fee);
			ora.AddParameters(":date_time",wm.Date_Time);
			ora.AddParameters(":work_addr",wm.Work_Addr);
			ora.AddParameters(":cost_amount",wm.Cost_Amount);
			ora.AddParameters(":sub_total",wm.Sub_Total);
			ora.AddParameters(":dis_per",wm.Dis_Per);
			ora.AddParameters(":charge_fee",wm.Charge_Fee);
			ora.AddParameters(":sale_amount",wm.Sale_Amount);
			ora.AddParameters(":cst_no",wm.cst_mast.Cst_No);
			ora.AddParameters(":house_YN",wm.House_YN);
			ora.AddParameters(":Vacuumn_Fee",wm.Vacuumn_Fee);
			return ora.ExecuteSQLString();
		}

		#endregion

		#region // 查詢

		/// <summary>
		/// 查詢 工單號碼
		/// </summary>
		/// <param name="dlvno">工單號碼</param>
		public static Work_M SelectByDlvNo(string dlvno)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark," +
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount," +
				"work_addr,cost_amount,sale_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time," +
				"house_YN,Vacuumn_Fee from work_m where dlv_no = :dlv_no";
			ora.AddParameters(":dlv_no",dlvno);
			return CreateInstance(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 查詢所有未付款工單
		/// </summary>
		public static List<Work_M> SelectByAllNone_Content()
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// contents is replaced by the order number, two spaces and the original text, so
			// dlv_no A1 with contents Fix yields "A1  Fix". Oracle's || treats a null contents as
			// empty, which gives "A1  ".
			ora.Sql = "select dlv_no,dlv_no||'  '||contents as contents,cst_no,work_date,date_time,confirm_mark," +
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount," +
				"work_addr,sale_amount,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,"+
				"house_YN,Vacuumn_Fee from work_m where pay_flag = 'N' order by dlv_no";
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 查詢未完工之工單
		/// </summary>
		public static List<Work_M> SelectByAllNoDone()
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Keeps confirm_mark N, S or I; rows with any other mark, or a null one, are left out.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark," +
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount," +
				"work_addr,sale_amount,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,"+
				"house_YN,Vacuumn_Fee "+
				" from work_m where confirm_mark in('N', 'S', 'I') order by dlv_no";
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 查詢未完工之工單_DlvNo
		/// </summary>
		public static List<Work_M> SelectByAllNoDone_DvlNo()
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// A null confirm_mark never satisfies != 'Y', so such orders are left out. cst_no is
			// selected for the row constructor's customer lookup.
			ora.Sql = "select dlv_no,cst_no from work_m where confirm_mark != 'Y' order by dlv_no";
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByAllNoFinish()
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Reads only dlv_no, cst_no and a combined work_addr. That column carries the same
			// dlv_no-plus-two-spaces prefix that SelectByAllNone_Content applies to contents.
			ora.Sql = "select dlv_no,cst_no,dlv_no||'  '||work_addr as work_addr " +
				" from work_m where confirm_mark != 'Y' order by dlv_no";
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 查詢未付款工單 並且 已完工或發票開立
		/// </summary>
		/// <param name="cst_no">客戶號碼</param>
		public static List<Work_M> SelectByAllNeedPay(string cst_no)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Both conditions must hold for the one cst_no: pay_flag 'N' and confirm_mark Y or I.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee, "+
				"pay_flag,pay_amount,work_addr,sale_amount,cost_amount,sale_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,"+
				"work_amount,work_time,house_YN,Vacuumn_Fee "+
				" from work_m "+
				" where cst_no = :cst_no and pay_flag = 'N' and confirm_mark in ('Y', 'I') order by dlv_no";
			ora.AddParameters(":cst_no",cst_no);
			return CreateInstances(ora.ExecuteDataTable());
		}

		/// <summary>
		/// 查詢未付款工單 並且 未開立發票
		/// </summary>
		/// <param name="cst_no">客戶號碼</param>
		public static List<Work_M> SelectByAllNeedInvoice(string cst_no)
		{
			// Filters SelectByAllNeedPay in memory, keeping rows whose Invoice_Mark equals "N" by
			// ordinal comparison. A null mark or a lower-case "n" is dropped, and an empty source
			// list gives an empty result.
			List<Work_M> list1 = new List<Work_M>();
			List<Work_M> list2 = SelectByAllNeedPay(cst_no);
			for (int i = 0; i <= list2.Count - 1 ; i++)
			{
				if (list2[i].Invoice_Mark == "N")
				{
					list1.Add(list2[i]);
				}
			}
			return list1;
		}
		public static List<Work_M> SelectByAllDatetime(DateTime d1, DateTime d2)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// between includes both ends, so with d2 at midnight an order stamped later that same
			// day is not returned.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount,"+
				"work_addr,sale_amount,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN,"+
				"Vacuumn_Fee "+
				" from work_m "+
				" where date_time between :d1 and :d2 "+
				" order by date_time";
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByAllDatetime_New(DateTime d1, DateTime d2)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Uses the same range and ordering as SelectByAllDatetime, further limited to rows
			// with house_YN 'Y'.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark," +
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount," +
				"work_addr,sale_amount,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN," +
				"Vacuumn_Fee "+
				" from work_m " +
				" where date_time between :d1 and :d2 " +
				" and house_YN = 'Y' order by date_time";
			ora.AddParameters(":d1", d1);
			ora.AddParameters(":d2", d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByAllDatetime_Group(DateTime d1, DateTime d2)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Returns one Work_M per customer rather than per order. Only cst_no and the three
			// sums are selected, so no dlv_no or other order field is read. Customers with no
			// orders in the range do not appear.
			ora.Sql = "select cst_no,sum(amount) as amount,sum(sale_amount) as sale_amount,sum(cost_amount) as cost_amount " +
				" from work_m " +
				" where date_time between :d1 and :d2 "+
				" group by cst_no ";
			ora.AddParameters(":d1", d1);
			ora.AddParameters(":d2", d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 查詢工單 by 地址
		/// </summary>
		/// <param name="_addr">地址字串</param>
		public static List<Work_M> SelectByAllAddr(string _addr)
		{
			// Both the argument and work_addr are upper-cased, and the argument is wrapped in % so
			// that any substring matches; for example, "road" finds "12 ROAD". A % or _ in the
			// argument also acts as a LIKE wildcard, and a null argument throws on ToUpper.
			string _addr1 = _addr.ToUpper();

			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount,"+
				"work_addr,sale_amount,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN,"+
				"Vacuumn_Fee "+
				" from work_m where upper(work_addr)  like :work_addr order by date_time";
			ora.AddParameters(":work_addr", "%" + _addr1 + "%");
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 依狀態碼選擇資料
		/// </summary>
		/// <param name="status">單據狀態碼</param>
		public static List<Work_M> SelectByStatus(string status)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// status is compared with confirm_mark exactly. A null status matches no rows, since =
			// with null is never true in SQL.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount,"+
				"work_addr,sale_amount,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN,"+
				"Vacuumn_Fee "+
				" from work_m where confirm_mark = :status order by date_time";
			ora.AddParameters(":status",status);
			return CreateInstances(ora.ExecuteDataTable());
		}

		/// <summary>
		/// 依所有 客戶 與 時間 順序 方式查詢
		/// </summary>
		/// <param name="cstno">客戶號碼</param>
		public static List<Work_M> SelectByAllCst(string cstno)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Returns all orders of one customer in date_time order, with no status, pay or
			// invoice filter.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,"+
				"sale_amount,pay_amount,work_addr,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN,"+
				"Vacuumn_Fee "+
				" from work_m where cst_no = :cstno order by date_time";
			ora.AddParameters(":cstno",cstno);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByAllCst_date(string cstno, DateTime d1, DateTime d2)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Same as SelectByAllCst, plus a date_time range inclusive at both ends.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,"+
				"sale_amount,pay_amount,work_addr,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN,"+
				"Vacuumn_Fee "+
				" from work_m where cst_no = :cstno and date_time between :d1 and :d2 order by date_time";
			ora.AddParameters(":cstno", cstno);
			ora.AddParameters(":d1", d1);
			ora.AddParameters(":d2", d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByAllCst_date_Status(string cstno, DateTime d1, DateTime d2,string _status)
		{
			// Narrows SelectByAllCst_date in memory to rows whose ConFirm_Mark equals _status. The
			// comparison is ordinal and case-sensitive, and a null _status keeps only rows whose
			// ConFirm_Mark is null.
			List<Work_M> _work_M = new List<Work_M>();
			List<Work_M> output_work_M = SelectByAllCst_date(cstno, d1, d2);
			for (int i = 0; i <= output_work_M.Count - 1; i++)
			{
				if (output_work_M[i].ConFirm_Mark == _status)
					_work_M.Add(output_work_M[i]);
			}
			return _work_M;
		}
		public static List<Work_M> SelectByCst_Invoice(string cstno, string invoice_mark)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// invoice_mark must equal the argument exactly, within the one customer.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount,"+
				"work_addr,cost_amount,sale_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,house_YN,"+
				"Vacuumn_Fee "+
				" from work_m where cst_no = :cstno and invoice_mark = :invoice_mark order by date_time";
			ora.AddParameters(":cstno", cstno);
			ora.AddParameters(":invoice_mark", invoice_mark);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByCst_VS_Invoice(string cstno)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Joins each order to its cust_invoice_d lines by order_no and keeps pairs whose
			// amounts differ, returning the line amount as invoice_amount. An order of 1000
			// against a line of 950 is listed, while equal amounts or a null on either side are
			// not. An order with several differing lines appears once per line.
			ora.Sql = "select dlv_no,m.cst_no,m.invoice_no,m.amount,d.amount as invoice_amount " +
				" from work_m m,cust_invoice_d d where m.cst_no = :cst_no and m.dlv_no = d.order_no and m.amount <> d.amount order by dlv_no";
			ora.AddParameters(":cst_no", cstno);
			return CreateInstances(ora.ExecuteDataTable());
		}
		public static List<Work_M> SelectByAccountIN(DateTime d1, DateTime d2)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Selects orders whose dlv_no appears as a sheet_no in bank_account_d with
			// account_state 'IN' and a pay_date in the range; sale_amount and Vacuumn_Fee are not
			// in the column list.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark," +
				"tax_mark,remark,amount,peter_fee,permit_fee,service_fee,tax_fee,pay_flag,pay_amount," +
				"work_addr,cost_amount,sub_total,dis_per,charge_fee,invoice_mark,invoice_no,work_amount,work_time,"+
				"house_YN "+
				" from work_m where dlv_no in(select sheet_no from bank_account_d where account_state = 'IN'"+
				" and pay_date between :d1 and :d2) order by date_time";
			ora.AddParameters(":d1",d1);
			ora.AddParameters(":d2",d2);
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// 查詢工單 by 發票號碼
		/// </summary>
		public static List<Work_M> SelectByInvoice(string invoice_no)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Finds every order linked to the invoice through cust_invoice_d.order_no; amount and
			// invoice_no take the work_m values through the m prefix. permit_fee, peter_fee and
			// sale_amount are not read, and an order with several lines on the invoice appears
			// once per line.
			ora.Sql = "select dlv_no,cst_no,work_date,date_time,contents,confirm_mark,"+
				"tax_mark,remark,m.amount,service_fee,tax_fee,pay_flag,pay_amount,"+
				"m.work_addr,m.cost_amount,sub_total,dis_per,charge_fee,invoice_mark,m.invoice_no,work_amount,work_time,"+
				"house_YN,Vacuumn_Fee "+
				" from work_m m,cust_invoice_d d where d.invoice_no = :invoice_no and m.dlv_no = d.order_no order by m.dlv_no";
			ora.AddParameters(":invoice_no", invoice_no);
			return CreateInstances(ora.ExecuteDataTable());
		}
		#endregion

		/// <summary>
		/// SelectByTotal is the only query here that selects the columns behind these four totals.
		/// </summary>
		decimal noinvoice_Total;
		public decimal Noinvoice_Total
		{
			get { return noinvoice_Total; }
			set { noinvoice_Total = value; }
		}
		decimal start_Total;
		public decimal Start_Total
		{
			get { return start_Total; }
			set { start_Total = value; }
		}
		decimal uninvoice_Total;
		public decimal Uninvoice_Total
		{
			get { return uninvoice_Total; }
			set { uninvoice_Total = value; }
		}

		decimal amount_Total;
		public decimal Amount_Total
		{
			get { return amount_Total; }
			set { amount_Total = value; }
		}


		public static Work_M SelectByTotal(string cstno)
		{
			IDataProvider ora = DataEntryBase<Work_M>.CreateOracleHQ();
			// Cross-joins five inline views for one customer: a sums amount where invoice_mark is
			// 'D', b where it is 'Y' (returned as invoice_amount), c where confirm_mark is 'S',
			// and d where confirm_mark is 'Y' and invoice_mark is 'N'. Views a to d are ungrouped
			// aggregates wrapped in nvl, so each yields exactly one row, with 0 when nothing
			// matches. View e is grouped by cst_no, so a customer with no orders makes e, and
			// therefore the whole result, empty.
			ora.Sql = "select cst_no,noinvoice_total,invoice_amount,start_total,uninvoice_total,amount_total from (select nvl(sum(amount),0) as noinvoice_total "+
				" from work_m t where cst_no = :cst_no and invoice_mark  = 'D' ) a, (select nvl(sum(amount),0) as invoice_amount from work_m t where cst_no = :cst_no and invoice_mark = 'Y') b,"+
				" (select nvl(sum(amount),0) as start_total from work_m t where cst_no = :cst_no and confirm_mark = 'S') c,"+
				" (select nvl(sum(amount),0) as uninvoice_total "+
				" from work_m t where cst_no = :cst_no and confirm_mark = 'Y' and invoice_mark = 'N') d,"+
				" (select cst_no,sum(amount) as Amount_total from work_m t where cst_no = :cst_no group by cst_no) e";
			ora.AddParameters(":cst_no",cstno);
			return CreateInstance(ora.ExecuteDataTable());
		}
		


	}
}
