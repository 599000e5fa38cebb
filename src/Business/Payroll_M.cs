/*
 * Maps payroll header rows, one per pay run, to objects, holding company-wide totals for gross
 * pay, CPP, EI and taxes. The insert writes through a provider supplied by the caller. Reads open
 * their own via CreateOracleHQ and select months through to_char(pay_date, 'yyyymm') against
 * six-character strings. The two list queries split rows by cpp_emp: rows equal to zero go to one
 * list and rows above zero go to the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Interface;


namespace Components.Business
{
    /// <summary>
    /// 员工工资表头
    /// </summary>
    public class Payroll_M : DataEntryBase<Payroll_M>
    {
        public Payroll_M() { }
        public Payroll_M(DataTable table, Int32 rowIndex)
            : base(table, rowIndex)
        { }

        /// <summary>
        /// 帐款编号
        /// </summary>
        public string Pay_No { get; set; }

        /// <summary>
        /// 帐款日期
        /// </summary>
        public DateTime Pay_Date { get; set; }

        /// <summary>
        /// 总薪水
        /// </summary>
        public decimal Gross_Payroll { get; set; }

        /// <summary>
        /// 员工CPP
        /// </summary>
        public decimal Cpp_Emp { get; set; }

        /// <summary>
        /// 公司CPP
        /// </summary>
        public decimal Cpp_Comp { get; set; }

        /// <summary>
        /// 员工EI
        /// </summary>
        public decimal Ei_Emp { get; set; }

        /// <summary>
        /// 公司EI
        /// </summary>
        public decimal Ei_Comp { get; set; }

        /// <summary>
        /// 加拿大税
        /// </summary>
        public decimal Fed_Tax { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public decimal Prov_Tax { get; set; }

        /// <summary>
        /// 实发合计
        /// </summary>
        public decimal Curr_Pay { get; set; }

        /// <summary>
        /// 净帐合计
        /// </summary>
        public decimal Net_Pay { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 临时工总计
        /// </summary>
        public decimal Part_Time { get; set; }

        #region 公共方法  
        #region 增

        /// <summary>
        /// part_time is not in the insert, so the Part_Time property is not stored here even though
        /// the selects read it back.
        /// </summary>
        public static bool Insert(IDataProvider Ora, Payroll_M pm)
        {
            Ora.Sql = "insert into payroll_m(pay_no,pay_date,gross_payroll,cpp_emp,cpp_comp,ei_emp,ei_comp,fed_tax,prov_tax,curr_pay,net_pay,remark) values(:pay_no,:pay_date,:gross_payroll,:cpp_emp,:cpp_comp,:ei_emp,:ei_comp,:fed_tax,:prov_tax,:curr_pay,:net_pay,:remark)";


            Ora.AddParameters(":pay_no", pm.Pay_No);
            Ora.AddParameters(":pay_date", pm.Pay_Date);
            Ora.AddParameters(":gross_payroll", pm.Gross_Payroll);
            Ora.AddParameters(":cpp_emp", pm.Cpp_Emp);
            Ora.AddParameters(":cpp_comp", pm.Cpp_Comp);
            Ora.AddParameters(":ei_emp", pm.Ei_Emp);
            Ora.AddParameters(":ei_comp", pm.Ei_Comp);
            Ora.AddParameters(":fed_tax", pm.Fed_Tax);
            Ora.AddParameters(":prov_tax", pm.Prov_Tax);
            Ora.AddParameters(":curr_pay", pm.Curr_Pay);
            Ora.AddParameters(":net_pay", pm.Net_Pay);
            Ora.AddParameters(":remark", pm.Remark);

            return Ora.ExecuteSQLString();
        }

        #endregion

        #region 查

        /// <summary>
        /// Called by Payroll_D's constructor for every detail row it materializes.
        /// </summary>
        public static Payroll_M SelectByPayNo(string payno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select pay_no,pay_date,gross_payroll,cpp_emp,cpp_comp,ei_emp,ei_comp,fed_tax,prov_tax,curr_pay,net_pay,remark,part_time from payroll_m where pay_no = :pay_no";
            ora.AddParameters(":pay_no", payno);

            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary>
        /// paydate is a yyyymm string such as "202403". If a month holds more than one pay run, the
        /// query can return several rows, and only one object comes back through CreateInstance.
        /// </summary>
        public static Payroll_M SelectByPayDate(string paydate)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select pay_no,pay_date,gross_payroll,cpp_emp,cpp_comp,ei_emp,ei_comp,fed_tax,prov_tax,curr_pay,net_pay,remark,part_time from payroll_m where to_char(pay_date,'yyyymm') = :pay_date";
            ora.AddParameters(":pay_date", paydate);

            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 底稿
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static List<Payroll_M> SelectByList_Date(string d1, string d2)
        {
            // Only runs with cpp_emp = 0, in date order. A run with a negative cpp_emp would
            // appear in neither this list nor the tax list.
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select pay_no,pay_date,gross_payroll,cpp_emp,cpp_comp,ei_emp,ei_comp,fed_tax,prov_tax,curr_pay,net_pay,remark,part_time from payroll_m where to_char(pay_date, 'yyyymm')  between :d1 and :d2 and cpp_emp = 0 order by pay_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }
        
        /// <summary>
        /// 报税
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static List<Payroll_M> SelectByTax_List_Date(string d1, string d2)
        {
            // Only runs with cpp_emp above zero, in date order, over the inclusive month range.
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select pay_no,pay_date,gross_payroll,cpp_emp,cpp_comp,ei_emp,ei_comp,fed_tax,prov_tax,curr_pay,net_pay,remark,part_time from payroll_m where to_char(pay_date, 'yyyymm')  between :d1 and :d2 and cpp_emp > 0 order by pay_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Totals every run in the month range into a single row labelled '1001'. The aggregate has
        /// no GROUP BY, so an empty range still yields one row, with every sum null. pay_date is
        /// not selected.
        /// </summary>
        public static Payroll_M SelectByGroup_Date(string d1, string d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select '1001' as pay_no,sum(gross_payroll) as gross_payroll,sum(cpp_emp) as cpp_emp,sum(cpp_comp) as cpp_comp, sum(ei_emp) as ei_emp,sum(ei_comp) as ei_comp,sum(fed_tax)  as fed_tax,sum(prov_tax) as prov_tax,sum(curr_pay) as curr_pay,sum(net_pay) as net_pay,sum(part_time) as part_time from payroll_m where to_char(pay_date, 'yyyymm') between :d1 and :d2 ";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstance(ora.ExecuteDataTable());
        }
        #endregion

        #region 删
        #endregion

        #region 改
        #endregion
        #endregion
    }
}
