/*
 * Maps rows of work_t, work entries linked to a dlv_no and an employee number, to objects and
 * back. The row constructor fills WM and EM with lookups by those two keys. Insert writes through
 * a caller-supplied provider by reading the keys back out of WM and EM, and Delete clears every
 * entry of one dlv_no. The queries return all entries of a dlv_no, or those in a work date range,
 * optionally for one employee.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Business
{
    /// <summary>
    /// Work_T.cs 的摘要描述
    /// Data Entity for table [Work_T]
    /// </summary>
    public class Work_T : DataEntryBase<Work_T>
    {
        public Work_T() { }
        public Work_T(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Two lookups per row: 10 rows built through this constructor run the list query plus
            // 20 lookups. Dlv_No and Empno must be non-null strings, or the casts throw.
            this.WM = Work_M.SelectByDlvNo((string)table.Rows[rowIndex]["Dlv_No"]);
            this.EM = Employee.SelectByEmpno((string)table.Rows[rowIndex]["Empno"]);      
        }

        public Work_M WM { get; set; }
        public Employee EM { get; set; }
        public decimal Work_Amount { get; set; }
        public string Remark { get; set; }
        public DateTime Work_Date { get; set; }
        public decimal Work_Time { get; set; }
        public DateTime From_Time { get; set; }
        public DateTime End_Time { get; set; }
        public decimal Work_Price { get; set; }

        public static bool Insert(IDataProvider ora, Work_T WT)    //新增
        {
            ora.Sql = "insert into work_t(dlv_no,empno,work_amount,remark,work_time,work_date,work_price,from_time,end_time) values(:dlv_no,:empno,:work_amount,:remark,:work_time,:work_date,:work_price,:from_time,:end_time)";
            // WM and EM must both be set, since the keys are read from them.
            ora.AddParameters(":dlv_no", WT.WM.Dlv_No);
            ora.AddParameters(":empno", WT.EM.EmpNO);
            ora.AddParameters(":work_amount", WT.Work_Amount);
            ora.AddParameters(":remark", WT.Remark);
            ora.AddParameters(":work_time", WT.Work_Time);
            ora.AddParameters(":work_date", WT.Work_Date);
            // The stored price is the employee's Rate_Hour at insert time, not the Work_Price
            // property, which this method never reads.
            ora.AddParameters(":work_price", WT.EM.Rate_Hour);
            ora.AddParameters(":from_time", WT.From_Time);
            ora.AddParameters(":end_time", WT.End_Time);
            return ora.ExecuteSQLString();
        }

        public static bool Delete(IDataProvider ora, string dlvno)
        {
            // Removes all entries for the dlv_no at once. The return value is whatever
            // ExecuteSQLString reports, with no separate check for zero matches.
            ora.Sql = " delete work_t where dlv_no = :dlv_no";
            ora.AddParameters(":dlv_no", dlvno);
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// 依據傳入的單號搜尋出相符資料
        /// </summary>
        public static List<Work_T> SelectByDlvNo(string dlv_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select dlv_no,empno,work_amount,remark,work_time,work_date,work_price,from_time,end_time" +
                " from work_t where dlv_no = :dlv_no";
            ora.AddParameters(":dlv_no", dlv_no);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據傳入的日期及條件搜尋出相符資料
        /// </summary>
        public static List<Work_T> SelectByDate(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select dlv_no,empno,work_amount,remark,work_time,work_date,work_price,from_time,end_time" +
                " from work_t where work_date between :d1 and :d2 order by work_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據傳入的日期及條件搜尋出相符資料
        /// </summary>
        public static List<Work_T> SelectByDate(string empno, DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
                        ora.Sql = "select dlv_no,empno,work_amount,remark,work_time,work_date,work_price,from_time,end_time" +
                        " from work_t where empno = :empno and work_date between :d1 and :d2 order by work_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            ora.AddParameters(":empno", empno);
            return CreateInstances(ora.ExecuteDataTable());
        }

    }
}
