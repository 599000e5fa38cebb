/*
 * Maps per-employee payroll lines to objects. Each line belongs to a payroll header and an
 * employee, and both are loaded when a line is built from a row. Period filters compare
 * to_char(pay_date, 'yyyymm') with six-character strings. Because the text has a fixed width, text
 * order matches calendar order, and a range from month 01 to month 03 of one year takes in all
 * three months. The grouped queries return totals under the constant pay_no '1001'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Interface;

namespace Components.Business
{
    /// <summary>
    /// 员工工资表身体
    /// </summary>
    public class Payroll_D : DataEntryBase<Payroll_D>
    {
        public Payroll_D() { }
        public Payroll_D(DataTable table, Int32 rowIndex)
            : base(table, rowIndex)
        {
            // Every row triggers a Payroll_M lookup and an Employee lookup. For the grouped
            // queries the Pay_No column is '1001', so the header lookup is by that constant, not
            // by a real pay run.
            pm = Payroll_M.SelectByPayNo((string)table.Rows[rowIndex]["Pay_No"]);
            emp = Employee.SelectByEmpno((string)table.Rows[rowIndex]["Emp_no"]);
        }

        /// <summary>
        /// 帐款编号
        /// </summary>
        public Payroll_M pm { get; set; }

        /// <summary>
        /// 员工编号
        /// </summary>
        public Employee emp { get; set; }

        /// <summary>
        /// 报税收入
        /// </summary>
        public decimal Pay_Income { get; set; }

        /// <summary>
        /// 联邦
        /// </summary>
        public decimal Fed_Tax { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public decimal Prov_Tax { get; set; }

        /// <summary>
        /// 员工CPP
        /// </summary>
        public decimal Cpp_Emp { get; set; }

        /// <summary>
        /// 员工EI
        /// </summary>
        public decimal EI_Emp { get; set; }

        /// <summary>
        /// 净帐
        /// </summary>
        public decimal Net_Pay { get; set; }

        /// <summary>
        /// 工作时间
        /// </summary>
        public decimal Work_Hour { get; set; }

        /// <summary>
        /// 每小时工资
        /// </summary>
        public decimal Rate_Hour { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }


        #region 公共方法  
        #region 增

        /// <summary>
        /// pd.pm and pd.emp must be set, because their keys fill pay_no and emp_no. The parameters
        /// are added in a different order from the placeholders in the SQL.
        /// </summary>
        public static bool Insert(IDataProvider ora, Payroll_D pd)
        {

            ora.Sql = "insert into payroll_d(pay_no,emp_no,pay_income,fed_tax,prov_tax,cpp_emp,ei_emp,net_pay,work_hour,rate_hour,remark) values(:pay_no,:emp_no,:pay_income,:fed_tax,:prov_tax,:cpp_emp,:ei_emp,:net_pay,:work_hour,:rate_hour,:remark)";


            ora.AddParameters(":pay_no", pd.pm.Pay_No);
            ora.AddParameters(":emp_no", pd.emp.EmpNO);
            ora.AddParameters(":pay_income", pd.Pay_Income);
            ora.AddParameters(":fed_tax", pd.Fed_Tax);
            ora.AddParameters(":prov_tax", pd.Prov_Tax);
            ora.AddParameters(":cpp_emp", pd.Cpp_Emp);
            ora.AddParameters(":ei_emp", pd.EI_Emp);
            ora.AddParameters(":net_pay", pd.Net_Pay);
            ora.AddParameters(":remark", pd.Remark);
            ora.AddParameters(":work_hour", pd.Work_Hour);
            ora.AddParameters(":rate_hour", pd.Rate_Hour);

            return ora.ExecuteSQLString();
        }

        #endregion

        #region 查

        /// <summary>
        /// All lines of one pay run, in no stated order.
        /// </summary>
        public static List<Payroll_D> SelectByPayNo(string payno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select pay_no,emp_no,pay_income,fed_tax,prov_tax,cpp_emp,ei_emp,net_pay,work_hour,rate_hour,remark from payroll_d where pay_no = :pay_no";
            ora.AddParameters(":pay_no", payno);

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Sums one employee's amounts over every pay run joined to a header. The result has at
        /// most one row. Work hours, rate and remark are not selected.
        /// </summary>
        public static List<Payroll_D> SelectByGroup_EmpNo(string empno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select '1001' as pay_no,emp_no,sum(pay_income) as pay_income,sum(d.fed_tax) as fed_tax, sum(d.prov_tax) as prov_tax,sum(d.cpp_emp) as cpp_emp,sum(d.ei_emp) as ei_emp,sum(d.net_pay) as net_pay from payroll_m m, payroll_d d where emp_no = :emp_no and m.pay_no = d.pay_no group by emp_no";
            ora.AddParameters(":emp_no", empno);

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// One employee's lines for the months d1 to d2 inclusive, in pay-date order. d1 and d2
        /// must be yyyymm strings, so a value like "2024-1" would compare as text and select the
        /// wrong rows.
        /// </summary>
        public static List<Payroll_D> SelectByPaydate_EmpNo(string d1,string d2, string empno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select m.pay_no,m.pay_date,emp_no,pay_income,d.fed_tax,d.prov_tax,d.cpp_emp,d.ei_emp,d.net_pay,work_hour,rate_hour,d.remark from payroll_m m,payroll_d d where emp_no = :emp_no and m.pay_no = d.pay_no and to_char(m.pay_date, 'yyyymm') between :d1 and :d2 order by m.pay_date";
            ora.AddParameters(":emp_no", empno);
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// One row per employee, with totals including work_hour, over the month range d1 to d2
        /// inclusive.
        /// </summary>
        public static List<Payroll_D> SelectByGroup_DATE(string d1, string d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select '1001' as pay_no,emp_no,sum(pay_income) as pay_income,sum(d.fed_tax) as fed_tax,sum(d.prov_tax) as prov_tax, sum(d.cpp_emp) as cpp_emp,sum(d.ei_emp) as ei_emp,sum(d.net_pay) as net_pay,sum(work_hour) as work_hour from payroll_m m,payroll_d d where m.pay_no = d.pay_no and to_char(m.pay_date, 'yyyymm') between :d1 and :d2 group by emp_no";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }
       
        #endregion

        #region 删
        #endregion

        #region 改
        #endregion
        #endregion
    }
}
