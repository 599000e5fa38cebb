/*
 * Reads and writes rows of the Users table, keyed by empno. Every method opens its own provider
 * with CreateOracleHQ, and the write methods report success only when exactly one row changed.
 * Passwords pass through the database function sf_set_password both when stored and when compared
 * at login, so both sides must keep using the same function. UpdateOff and UpdateOn flip the stop
 * flag and stop date, which callers can read back after LoginOn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Basic
{
    /// <summary>
    /// User.cs 的摘要描述
    /// Data Entity for table [Users]
    /// </summary>
    public class Users : DataEntryBase<Users>
    {
        //方法
        public Users(string name)
        {
            EmpNm = name;
        }
        public Users(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        #region 欄位設定       
        /// <summary>
        /// 檢查號碼
        /// </summary>
        /// <value> EmpNO</value>
        /// <returns>System.String</returns>
        public string EmpNO { get;  set; }
        /// <summary>
        /// 姓名
        /// </summary>
        /// <value> EmpNm</value>
        /// <returns>System.String</returns>
        public string EmpNm { get; private set; }
        public string Cst { get;  set; }
        /// <summary>
        ///    密碼
        /// </summary>
        /// <value> Password</value>
        /// <returns>System.String</returns>
        public string Password { get;  set; }
        /// <summary>
        /// 離職時間
        /// </summary>
        /// <value> Stpdt</value>
        /// <returns>System.DateTime</returns>
        public DateTime Stpdt { get;  set; }
        /// <summary>
        /// 部門
        /// </summary>
        /// <value> Boss</value>
        /// <returns>System.String</returns>
        public string Boss { get;  set; }
        /// <summary>
        /// 離職
        /// </summary>
        /// <value> Stop</value>
        /// <returns>System.String</returns>
        public string Stop { get;  set; }


        #endregion

        #region 方法:

        /// <summary>
        /// 新增函數
        /// </summary>
        public static bool Insert(Users emp)
        {
            IDataProvider ora = CreateOracleHQ();
            // Only empnm and boss are written; empno is not in the column list.
            ora.Sql = "insert into Users(empnm,boss) values(:empnm,:boss)";
            ora.AddParameters(":empnm", emp.EmpNm);
            ora.AddParameters(":boss", emp.Boss);
            return ora.ExecuteNonQuery() == 1;
        }

        /// <summary>
        /// 依據傳入的檢查號碼更新
        /// </summary>
        public static bool Update(Users emp)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "update Users set password = sf_set_password(:password)  where empno = :empno";
            ora.AddParameters(":empno", emp.EmpNO);
            ora.AddParameters(":password", emp.Password);
            // A count of 0, as when no row has that empno, returns false, as does any count above
            // 1.
            return ora.ExecuteNonQuery() == 1;
        }
        public static bool Update_Name(Users emp)
        {
            IDataProvider ora = CreateOracleHQ();
            // Replaces name, cst and boss together with emp's values in one statement.
            ora.Sql = "update Users set empnm = :empnm,cst = :cst,boss = :boss  where empno = :empno";
            ora.AddParameters(":empno", emp.EmpNO);
            ora.AddParameters(":empnm", emp.EmpNm);
            ora.AddParameters(":cst", emp.Cst);
            ora.AddParameters(":boss", emp.Boss);
            return ora.ExecuteNonQuery() == 1;
        }

        /// <summary>
        /// 依據傳入的檢查號碼更新
        /// </summary>
        public static bool Update_Pass(Users emp)
        {
            IDataProvider ora = CreateOracleHQ();
            // Same statement as Update: the plain password goes to the database, which stores the
            // result of sf_set_password.
            ora.Sql = "update Users set password = sf_set_password(:password) where empno = :empno";
            ora.AddParameters(":empno", emp.EmpNO);
            ora.AddParameters(":password", emp.Password);
            return ora.ExecuteNonQuery() == 1;
        }

        /// <summary>
        /// 依據傳入的檢查號碼更新
        /// </summary>
        public static bool UpdateOff(string  empno)
        {
            IDataProvider ora = CreateOracleHQ();
            // Marks the user as stopped and records the date from the database clock, with the
            // time cut off by trunc.
            ora.Sql = "update Users set stpdt = trunc(sysdate),stop = 'Y' where empno = :empno";
            ora.AddParameters(":empno", empno);
            return ora.ExecuteNonQuery() == 1;
        }
        public static bool UpdateOn(string empno)
        {
            IDataProvider ora = CreateOracleHQ();
            // Reverses UpdateOff: stop goes back to 'N' and the stop date is cleared.
            ora.Sql = "update Users set stpdt = null, stop = 'N' where empno = :empno";
            ora.AddParameters(":empno", empno);
            return ora.ExecuteNonQuery() == 1;
        }

        /// <summary>
        /// 依據傳入的檢查號碼搜尋出相符資料
        /// </summary>
        public static Users SelectByEmpno(string empno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select empno,empnm,password,stpdt,boss,stop,cst from Users where empno = :empno";
            ora.AddParameters(":empno", empno);
            return CreateInstance(ora.ExecuteDataTable());
        }
        /// <summary>
        /// 依據傳入的名稱出相符資料
        /// </summary>
        public static Users SelectByEmpnm(string empnm)
        {
            IDataProvider ora = CreateOracleHQ();
            // Names are not a key here; if several users share a name, which one comes back
            // depends on how the base builds one instance from the table.
            ora.Sql = "select empno,empnm,password,stpdt,boss,stop,cst from Users where empnm = :empnm";
            ora.AddParameters(":empnm", empnm);
            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary> 
        /// 當用使用者登陸時,搜尋資料庫中是否有該筆資料(登錄判斷使用)
        /// </summary>
        public static Users LoginOn(string empno, string password)
        {
            IDataProvider ora = CreateOracleHQ();
            // Matches only when both empno and the transformed password agree. It does not filter
            // on stop, so the caller must check Stop on the result. Only four columns are
            // selected, so Boss, Cst and Stpdt are absent from the returned table.
            ora.Sql = "select empno,empnm,password,stop from Users where  empno = :empno and password = (select sf_set_password(:password) from dual)";
            ora.AddParameters(":empno", empno);
            ora.AddParameters(":password", password);
            return CreateInstance(ora.ExecuteDataTable());
        }

           /// <summary>
        /// 再次確認輸入者姓名
        /// </summary>
        public static Users SelectByLoginName(string empno)
        {
            IDataProvider ora = CreateOracleHQ();
            // Same row as SelectByEmpno, with the columns in a different order.
            ora.Sql = "select empno,empnm,password,stpdt,stop,boss,cst from Users where empno = :empno";
            ora.AddParameters(":empno", empno);
            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 搜尋所有資料
        /// </summary>
        public static List<Users> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            // No order by, so the database decides the row order.
            ora.Sql = "select empno,empnm,password,stpdt,stop,boss,cst from Users ";
            return CreateInstances(ora.ExecuteDataTable());
        }


        #endregion
    }
}
