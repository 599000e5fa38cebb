/*
 * Reads and writes rows of cst_account_d, where each row is one IN or OUT money entry for a
 * customer, with amount, tax, total and invoice fields. Insert and Update run on a provider the
 * caller passes in. Every select builds its own provider through CreateOracleHQ and maps the
 * result table to objects. Entries with invoice_mark 'R' and no invoice number are listed by
 * SelectBy_YUFU and picked by SelectBy_YUFU_Amount, and Update turns such an entry into 'Y' with
 * an invoice number and new amounts. Each object built from a row runs one more query to load its
 * customer.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Interface;
using Components;

namespace Components.Business
{
    public class Cst_Account_D : DataEntryBase<Cst_Account_D>
    {
        public Cst_Account_D() { }
        /// <summary>
        /// Besides the base mapping, this looks up the customer by the row's Cst_No column. That
        /// column must be present and hold a string, since the cast fails otherwise, and each
        /// mapped row costs one extra query through Cst_Mast.SelectByCstNo.
        /// </summary>
        public Cst_Account_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            cst_mast = Cst_Mast.SelectByCstNo((string)table.Rows[rowIndex]["Cst_No"]);
        }
        public Cst_Mast cst_mast { get; set; }
        public DateTime Pay_Date { get; set; }
        public string Account_State { get; set; }
        public decimal Amount { get; set; }
        public decimal Out_Amount { get; set; }
        public string Sheet_No { get; set; }
        public string payname { get; set; }
        public decimal G_Tax { get; set; }
        public decimal P_Tax { get; set; }
        public decimal Total { get; set; }
        public string P_Flag { get; set; }
        public DateTime Date_Time { get; set; }
        public string Remark { get; set; }
        public string Invoice_Mark { get; set; }
        public string Invoice_No { get; set; }
        public string Work_Addr { get; set; }
        public string Work_Contents { get; set; }
        /// <summary>
        /// Requires cd.cst_mast to be set, because the customer number comes from it. The database
        /// sets date_time to today's date with the time cut off. Total is not taken from cd.Total
        /// but computed here: Amount 100, G_Tax 6 and P_Tax 2 store a total of 108. Out_Amount,
        /// Work_Addr and Work_Contents are not written.
        /// </summary>
        public static bool Insert(IDataProvider ora, Cst_Account_D cd)
        {
            ora.Sql = "insert into cst_account_d(cst_no,pay_date,date_time,account_state,amount,sheet_no,g_tax,total,payname,p_tax,p_flag,invoice_mark,invoice_no,remark) values(:cst_no, :pay_date,trunc(sysdate), :account_state, :amount, :sheet_no,:g_tax,:total,:payname,:p_tax,:p_flag,:invoice_mark,:invoice_no,:remark)";
            ora.AddParameters(":cst_no", cd.cst_mast.Cst_No);
            ora.AddParameters(":pay_date", cd.Pay_Date);
            ora.AddParameters(":account_state", cd.Account_State);
            ora.AddParameters(":amount", cd.Amount);
            ora.AddParameters(":sheet_no", cd.Sheet_No);
            ora.AddParameters(":g_tax",cd.G_Tax);
            ora.AddParameters(":total", cd.Amount + cd.G_Tax + cd.P_Tax);
            ora.AddParameters(":payname", cd.payname);
            ora.AddParameters(":p_tax", cd.P_Tax);
            ora.AddParameters(":p_flag", cd.P_Flag);
            ora.AddParameters(":invoice_mark",cd.Invoice_Mark );
            ora.AddParameters(":invoice_no",cd.Invoice_No);
            ora.AddParameters(":remark",cd.Remark);
            return ora.ExecuteSQLString();
        }
        //已入正式发票，更新账单的发票状态为Y，并变成正式价格计算
        public static bool Update(IDataProvider ora, string _cst_no, decimal _total,decimal _amount,decimal _gst, string _invoice_no)
        {
            // Finds the entry by customer and its current total, and only while it is still 'R'
            // with no invoice number, so a second call for the same entry matches nothing. The new
            // total is recomputed from the new amount and tax without P_Tax: amount 100 and g_tax
            // 13 give a total of 113. If several open entries share the customer and the total,
            // all of them are updated.
            ora.Sql = "update cst_account_d set invoice_no = :invoice_no, invoice_mark = 'Y', amount = :amount,g_tax = :g_tax, total = :amount + :g_tax where cst_no = :cst_no and total = :total and invoice_mark = 'R' and invoice_no is null";
            ora.AddParameters(":cst_no", _cst_no);
            ora.AddParameters(":total", _total);
            ora.AddParameters(":invoice_no", _invoice_no);
            ora.AddParameters(":amount",_amount);
            ora.AddParameters(":g_tax",_gst);
            return ora.ExecuteSQLString();
        }
        /// <summary>
        /// Sums per customer for pay dates between both bounds inclusive, giving IN sums as
        /// positive and OUT sums negated, combined with UNION and sorted by customer number. A
        /// customer with both kinds gets two rows: IN 300 and OUT 50 give 300 and -50, not one net
        /// row of 250. UNION also drops rows that are exactly equal.
        /// </summary>
        public static List<Cst_Account_D> SelectByGroupCst_Date(DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select c.cst_no,m.cst_name,sum(amount) as amount, sum(g_tax) as g_tax, sum(total) as total from cst_account_d c,cst_mast m where c.cst_no = m.cst_no and account_state = 'IN' and pay_date between :pay_date1 and :pay_date2 group by c.cst_no,m.cst_name union select c.cst_no,m.cst_name,-sum(amount) as amount, -sum(g_tax) as g_tax, -sum(total) as total from cst_account_d c,cst_mast m where c.cst_no = m.cst_no and account_state = 'OUT' and pay_date between :pay_date1 and :pay_date2 group by c.cst_no,m.cst_name order by cst_no";
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return Cst_Account_D.CreateInstances(ora.ExecuteDataTable());
        }
        //查询当前某客户被暂开的账单金额（未开正式发票的）
        public static List<Cst_Account_D> SelectBy_YUFU(string cst_no)
        {
            // Lists the customer's entries that are still 'R' with no invoice number, which is the
            // same condition Update matches on. These rows carry no payname, p_tax or date_time.
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select cst_no,pay_date,account_state,amount,g_tax,total,sheet_no,invoice_mark,remark from cst_account_d where cst_no = :cst_no and invoice_mark = 'R'  and invoice_no is null";
            ora.AddParameters(":cst_no", cst_no);
            return Cst_Account_D.CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Scans those open entries in query order and returns the first whose Total equals _total
        /// exactly. When none matches, the result is a new empty object with a null cst_mast rather
        /// than null, so callers must check a field instead of testing for null.
        /// </summary>
        public static Cst_Account_D SelectBy_YUFU_Amount(string _cst_no,decimal _total)
        {
            Cst_Account_D rtn = new Cst_Account_D();
            List<Cst_Account_D> list = Cst_Account_D.SelectBy_YUFU(_cst_no);
            for (int i = 0; i <= list.Count - 1; i++)
            {
                if (list[i].Total == _total)
                {
                    rtn = list[i];
                    break;
                }
            }
            return rtn;
        }
        //查询日期查询当前正常销售单
        public static List<Cst_Account_D> SelectBy_Date(DateTime paydate1, DateTime paydate2)
        {
            // Returns only IN entries with pay_date between both dates inclusive, oldest first.
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select cst_no,pay_date,date_time,account_state,amount,sheet_no,g_tax,total,payname,p_tax,p_flag,remark  from cst_account_d    where account_state = 'IN' and pay_date between :pay_date1 and :pay_date2 order by pay_date";
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return Cst_Account_D.CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Uses the same filter as SelectBy_Date, narrowed to one customer, and returns only the
        /// amount columns and remark.
        /// </summary>
        public static List<Cst_Account_D> SelectBy_Cst(string cst_no,DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select cst_no,pay_date,amount,g_tax,total,remark from cst_account_d    where account_state = 'IN' and cst_no = :cst_no and pay_date between :pay_date1 and :pay_date2 order by pay_date";
            ora.AddParameters(":cst_no", cst_no);
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return Cst_Account_D.CreateInstances(ora.ExecuteDataTable());
        }
        //查询收多开客户，正常的销售账单，还没开发票的
        public static List<Cst_Account_D> SelectByNeedInvoiceCstno(string cst_no)
        {
            // Lists the customer's 'Y' entries that still have no invoice number, joined to work_m
            // where sheet_no equals dlv_no for the same customer. Entries without such a work_m
            // row are left out. The contents column is renamed to work_contents so it fills
            // Work_Contents.
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select d.cst_no,d.amount,d.sheet_no,d.g_tax,d.total,d.p_tax,d.invoice_mark,work_addr,contents as work_contents from cst_account_d d,work_m m where d.sheet_no = m.dlv_no and d.cst_no = m.cst_no and d.invoice_mark = 'Y' and d.invoice_no is null and d.cst_no = :cst_no";
            ora.AddParameters(":cst_no", cst_no);
            return Cst_Account_D.CreateInstances(ora.ExecuteDataTable());
        }
        //查询正式发票的cst_account_d
        public static List<Cst_Account_D> SelectByNeedInvoiceno(string invoice_no)
        {
            // Returns every entry that carries the given invoice number, IN and OUT alike, ordered
            // by pay date.
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select cst_no,pay_date,date_time,account_state,amount,sheet_no,g_tax,total,payname,p_tax,p_flag,remark  from cst_account_d    where invoice_no = :invoice_no order by pay_date";
            ora.AddParameters(":invoice_no", invoice_no);
            return Cst_Account_D.CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Joins a one-row IN sum with a one-row OUT sum for the customer. If the customer has no
        /// IN entries, the first part has no row and the join returns nothing. With no OUT entries,
        /// out_amount comes back as SQL null. Example: IN 500 and OUT 120 give amount 500 and
        /// out_amount 120, and the subtraction is left to the caller.
        /// </summary>
        public static Cst_Account_D SelectCst_Total(string cst_no)
        {
            IDataProvider ora = Cst_Account_D.CreateOracleHQ();
            ora.Sql = "select cst_no,amount,out_amount from (select cst_no,sum(amount) amount from cst_account_d where cst_no = :cst_no and account_state = 'IN' group by cst_no) a,   (select sum(amount) as out_amount from cst_account_d where cst_no = :cst_no and account_state = 'OUT') b ";
            ora.AddParameters(":cst_no", cst_no);
            return Cst_Account_D.CreateInstance(ora.ExecuteDataTable());
        }
    }
}
