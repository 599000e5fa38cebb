/*
 * Collects report queries against the Oracle database on one entity type, whose properties cover
 * purchases, vendor returns, stock, work orders, card accounts and payroll, plus two static string
 * helpers. Each query method gets a new provider from CreateOracleHQ, sets Sql, binds parameters
 * and hands the resulting DataTable to CreateInstance for a single object or CreateInstances for a
 * list. The column aliases in each SELECT are chosen to match property names of this class.
 * SelectByGroup_Payroll_Emp reuses SelectByGroup_Payroll and filters its list in memory.
 */
using System;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;
using Interface;

namespace Components
{
    public class Evvetia_Fun : DataEntryBase<Evvetia_Fun>
    {
        #region Construct

        public Evvetia_Fun() { }

        public Evvetia_Fun(DataTable table, int rowIndex) : base(table, rowIndex) { }

        #endregion
        public decimal Amount { get; set; }
        public decimal Cost_Amount { get; set; }
        public decimal t_gst { get; set; }
        public decimal t_pst { get; set; }
        public decimal total { get; set; }

        public decimal prod_Price { get; set; }
        public decimal workd_price { get; set; }
        public string p_name { get; set; }
        public string p_no { get; set; }
        public string dlv_no { get; set; }
        public DateTime date_time { get; set; }

        public decimal Pur_Total { get; set; }
        public decimal Pur_Gst_Total { get; set; }

        public string Card_No { get; set; }
        public string Card_Name { get; set; }
        public decimal Retn_Total { get; set; }
        public decimal Retn_Gst { get; set; }

        /// <summary>
        /// Unlike the query methods below, this one calls OpenConnection before returning, so the
        /// caller gets a provider whose connection is already open.
        /// </summary>
        public static IDataProvider OpenOracleProvider()
        {
            IDataProvider provider = CreateOracleProvider();
            provider.OpenConnection();
            return provider;

        }

        /// <summary>
        /// 判断字符串是不是数字
        /// </summary>
        public static bool IsNumber(string kc)
        {
            // Convert.ToDecimal returns zero for a null string, so null counts as a number; text
            // that overflows decimal or fails to parse raises an exception that the bare catch
            // turns into false.
            try
            {
                Convert.ToDecimal(kc);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 转换电话格式
        /// </summary>
        public static string TelNo_Transfer_Format(string telno)
        {
            // Removes hyphens and parentheses, parses the rest as a decimal and lays the digits
            // into ten # placeholders from the right. For example, "416-555-1234" becomes
            // 4165551234 and then "(416)555-1234". Leading zeros are lost, and an eleventh digit
            // goes into the area-code group. Null input throws in Replace, and letters or inner
            // spaces make decimal.Parse throw.
            telno = telno.Replace("-", "");
            telno = telno.Replace("(", "");
            telno = telno.Replace(")", "");
            decimal t_number = decimal.Parse(telno);
            return string.Format("{0:(###)###-####}", t_number);
        }

        /// <summary>
        /// in_date must be in the YYYYMM form to equal to_char(pay_date, 'YYYYMM'). An aggregate
        /// with no GROUP BY yields exactly one row, whose sums are NULL when no row matches.
        /// </summary>
        public static Evvetia_Fun SelectByMonth_INTotal_Amount(string in_date)
        {
            IDataProvider provider = CreateOracleHQ();
            provider.Sql = "select sum(total) as pur_total,sum(t_gst) as pur_gst_total from in_stk_m where to_char(pay_date, 'YYYYMM') = :d1";
            provider.AddParameters(":d1", in_date);
            return CreateInstance(provider.ExecuteDataTable());
        }

        public static Evvetia_Fun SelectByMonth_RetnTotal_Amount(string in_date)
        {
            IDataProvider provider = CreateOracleHQ();
            // Joins return masters to their detail lines on retn_no and sums the detail total and
            // gst for every line dated in the given month.
            provider.Sql = "select sum(d.total) as retn_total, sum(d.gst) as retn_gst from ven_retn_m m,ven_retn_d d where to_char(retn_date, 'YYYYMM') = :d1 and m.retn_no = d.retn_no ";
            provider.AddParameters(":d1", in_date);
            return CreateInstance(provider.ExecuteDataTable());
        }

        public static Evvetia_Fun SelectByMonth_OUTTotal_Amount(string out_date)
        {
            IDataProvider provider = CreateOracleHQ();
            // Same monthly pattern as the purchase query, summing detail amount over out_stk_m
            // joined to out_stk_d on out_no.
            provider.Sql = "select sum(d.amount) as amount from out_stk_m m,out_stk_d d where to_char(out_date, 'YYYYMM') = :d1 and m.out_no = d.out_no";
            provider.AddParameters(":d1", out_date);
            return CreateInstance(provider.ExecuteDataTable());
        }

        public static Evvetia_Fun SelectByPur_GroupByDate(DateTime d1, DateTime d2)
        {
            IDataProvider provider = CreateOracleHQ();
            // BETWEEN includes both d1 and d2. The four sums come back as one row named after the
            // Amount, t_gst, t_pst and total properties.
            provider.Sql = "select sum(amount) as amount,sum(t_gst) as t_gst,sum(t_pst) as t_pst,sum(total) as total from in_stk_m where pay_date between :d1 and :d2 ";

            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);

            return CreateInstance(provider.ExecuteDataTable());
        }

        public static Evvetia_Fun SelectByRetn_GroupByDate(DateTime d1, DateTime d2)
        {
            IDataProvider provider = CreateOracleHQ();
            // amount is derived as the net of taxes. For example, a total of 113 with gst 5 and
            // pst 8 gives amount 100.
            provider.Sql = "select sum(total) as total,sum(gst) as t_gst,sum(pst) as t_pst,sum(total)-sum(gst)-sum(pst) as amount from ven_retn_m m,ven_retn_d d where m.retn_no = d.retn_no and retn_date between :d1 and :d2 ";
            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);

            return CreateInstance(provider.ExecuteDataTable());
        }

        public static List<Evvetia_Fun> SelectByRetn_ByDate(DateTime d1, DateTime d2)
        {
            IDataProvider provider = CreateOracleHQ();
            // Groups by return number and date, so each return yields one row, with its date
            // aliased to date_time and the list sorted by that date.
            provider.Sql = "select m.retn_no,m.retn_date as date_time,sum(total) as total,sum(gst) as t_gst,sum(pst) as t_pst,sum(total)-sum(gst)-sum(pst) as amount from ven_retn_m m,ven_retn_d d where m.retn_no = d.retn_no and retn_date between :d1 and :d2 group by m.retn_no,m.retn_date order by date_time";
            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);

            return CreateInstances(provider.ExecuteDataTable());
        }

        public static Evvetia_Fun SelectBySTKAmount()
        {
            IDataProvider provider = CreateOracleHQ();
            // Takes no filter and sums amount over the whole stk_m table into a single row.
            provider.Sql = "select sum(amount) as amount from stk_m";
            return CreateInstance(provider.ExecuteDataTable());
        }

        public static List<Evvetia_Fun> SelectByStk_Workd(string dlv_no)
        {
            IDataProvider provider = CreateOracleHQ();
            // Keeps only lines of the given delivery whose work_d price differs from the product_m
            // list price, returning both prices. Under SQL rules, <> drops any row where either
            // price is NULL.
            provider.Sql = "select d.dlv_no,d.p_no,p.p_name,p.price as prod_price, d.price as workd_price from work_d d,product_m p where d.p_no = p.p_no and d.dlv_no = :dlv_no and d.price <> p.price";
            provider.AddParameters(":dlv_no", dlv_no);
            return CreateInstances(provider.ExecuteDataTable());
        }

        public static Evvetia_Fun SelectByWork_Total(DateTime d1, DateTime d2)
        {
            IDataProvider provider = CreateOracleHQ();
            // Sums amount and cost_amount over work_m rows whose date_time falls between d1 and d2
            // inclusive.
            provider.Sql = "select sum(amount) as amount,sum(cost_amount) as cost_amount from work_m  where date_time between :d1 and :d2  ";
            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);
            return CreateInstance(provider.ExecuteDataTable());
        }

        public static List<Evvetia_Fun> SelectGroupKindAllDate(string kind, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider provider = CreateOracleHQ();
            // One row per card, giving its number, name and summed amount for entries in the date
            // range whose account_state equals kind.
            provider.Sql = "select t.card_no,d.card_name,sum(amount) as Amount  from bank_account_d t,bank_Card d where t.card_no = d.card_no and t.pay_date between :pay_date1 and :pay_date2 and account_state = :kind group by t.card_no,d.card_name";

            provider.AddParameters(":kind", kind);           
            provider.AddParameters(":pay_date1", paydate1);
            provider.AddParameters(":pay_date2", paydate2);
            return CreateInstances(provider.ExecuteDataTable());
        }

        /// <summary>
        /// Payroll totals that SelectByGroup_Payroll fills, one object per employee.
        /// </summary>
        public string Emp_No { get; set; }
        public decimal Pay_Income { get; set; }
        public decimal Fed_Tax { get; set; }
        public decimal Prov_Tax { get; set; }
        public decimal Cpp_Emp { get; set; }
        public decimal EI_Emp { get; set; }
        public decimal Net_Pay { get; set; }
        public decimal Work_Hour { get; set; }

        public static Evvetia_Fun SelectByGroup_Payroll_Emp(string d1, string d2, string Emp_No)
        {
            // Runs the full grouped payroll query and scans it in memory, so every call fetches
            // all employees for the range.
            List<Evvetia_Fun> klist = SelectByGroup_Payroll(d1, d2);

            // This empty object is the fallback. A missing Emp_No yields an instance with null
            // Emp_No and zero totals, never null.
            Evvetia_Fun evvetia = new Evvetia_Fun();

            for (int i = 0; i <= klist.Count - 1; i++)
            {
                // Ordinal, case-sensitive string equality; the first match ends the scan.
                if (klist[i].Emp_No == Emp_No)
                {
                    evvetia = klist[i];
                    break;
                }
            }

            return evvetia;
        }

        public static List<Evvetia_Fun> SelectByGroup_Payroll(string d1, string d2)
        {
            IDataProvider provider = CreateOracleHQ();

            // d1 and d2 are YYYYMM strings compared as text against to_char(m.pay_date, 'YYYYMM').
            // Equal-length values order correctly, so both end months are included. Rows are
            // grouped per employee across payroll masters and details joined on pay_no.
            provider.Sql = "select emp_no,sum(pay_income) as pay_income,sum(d.fed_tax) as fed_tax, sum(d.prov_tax) as prov_tax,sum(d.cpp_emp) as cpp_emp,sum(d.ei_emp) as ei_emp,sum(d.net_pay) as net_pay, sum(d.work_hour) as work_hour from payroll_m m, payroll_d d where to_char(m.pay_date, 'YYYYMM') between :d1 and :d2 and m.pay_no = d.pay_no Group by emp_no";

            provider.AddParameters(":d1", d1);
            provider.AddParameters(":d2", d2);
            return CreateInstances(provider.ExecuteDataTable());
        }
    }
}
