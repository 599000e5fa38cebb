/*
 * Maps rows of the payment-name table, the categories used for income, spending and cards, to
 * objects. Writes take the caller's provider. Reads open their own through CreateOracleProvider,
 * unlike the other entity classes here, which use CreateOracleHQ. The select methods differ only
 * in their filters on the one-letter codes: status I, O or B, p_flag Y or N, g_flag Y, and stop N.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Interface;


namespace Components.Business
{
    /// <summary>
    /// 财务名目
    /// </summary>
    public class Payment_Name : DataEntryBase<Payment_Name>
    {
        public Payment_Name() { }
        public Payment_Name(DataTable table, Int32 rowIndex)
            : base(table, rowIndex)
        { }

        /// <summary>
        /// 帐款编号
        /// </summary>
        public string Pay_No { get; set; }

        /// <summary>
        /// 财务名目
        /// </summary>
        public string Pay_Name { get; set; }

        /// <summary>
        /// 财务名目简写
        /// </summary>
        public string Pay_Cha { get; set; }

        /// <summary>
        /// 是否生意开支(Y/N)
        /// </summary>
        public string P_Flag { get; set; }

        /// <summary>
        /// 收入标示(I/O/D/B)
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 停用标志(Y/N)
        /// </summary>
        public string Stop { get; set; }

        /// <summary>
        /// 是否有GST(Y/N)
        /// </summary>
        public string G_Flag { get; set; }


        #region 公共方法  
        #region 增

        /// <summary>
        /// stop is not in the column list, so a new row gets whatever default the table gives that
        /// column.
        /// </summary>
        public static bool Insert(IDataProvider ora, Payment_Name pm)
        {
            ora.Sql = "insert into payment_name(pay_no,pay_name,pay_cha,p_flag,status,g_flag) values(:pay_no,:pay_name,:pay_cha,:p_flag,:status,:g_flag)";


            ora.AddParameters(":pay_no", pm.Pay_No);
            ora.AddParameters(":pay_name", pm.Pay_Name);
            ora.AddParameters(":pay_cha", pm.Pay_Cha);
            ora.AddParameters(":p_flag", pm.P_Flag);
            ora.AddParameters(":status", pm.Status);
            ora.AddParameters(":g_flag", pm.G_Flag);
            return ora.ExecuteSQLString();
        }

        #endregion

        #region 查

        #endregion

        #region 删
        #endregion

        #region 改

        /// <summary>
        /// Changes only the stop flag of the row whose pay_no matches. Every other column is left
        /// alone.
        /// </summary>
        public static bool Update_Stop(IDataProvider ora, Payment_Name pm)
        {
            ora.Sql = "update payment_name set stop = :stop where pay_no = :pay_no";


            ora.AddParameters(":stop", pm.Stop);
            ora.AddParameters(":pay_no", pm.Pay_No);
            
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// Overwrites every column except the key from the object. Fields left null on pm are
        /// written as given.
        /// </summary>
        public static bool Update(IDataProvider ora, Payment_Name pm)
        {
            ora.Sql = "update payment_name set stop = :stop,pay_name = :pay_name,p_flag = :p_flag, g_flag = :g_flag,status = :status,pay_cha = :pay_cha where pay_no = :pay_no";


            ora.AddParameters(":stop", pm.Stop);
            ora.AddParameters(":pay_no", pm.Pay_No);
            ora.AddParameters(":pay_name", pm.Pay_Name);
            ora.AddParameters(":pay_cha", pm.Pay_Cha);
            ora.AddParameters(":p_flag", pm.P_Flag);
            ora.AddParameters(":status", pm.Status);
            ora.AddParameters(":g_flag", pm.G_Flag);

            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// Returns every category, stopped ones included, ordered by pay_no.
        /// </summary>
        public static List<Payment_Name> SelectByAll()
        {

            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop from payment_name order by pay_no ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        public static Payment_Name SelectByPayNo(string payno)
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop  from payment_name where pay_no = :pay_no";
            ora.AddParameters(":pay_no", payno);

            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Returns all income categories whatever their p_flag, sorted by name, stopped ones
        /// included.
        /// </summary>
        public static List<Payment_Name> SelectByIncome()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop  from payment_name where status = 'I' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Income categories with p_flag N. Together with SelectByBusiness_Income (p_flag Y), this
        /// covers every income row whose p_flag is Y or N.
        /// </summary>
        public static List<Payment_Name> SelectBySelf_Income()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop  from payment_name where status = 'I' and p_flag = 'N' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        public static List<Payment_Name> SelectByBusiness_Income()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop  from payment_name where status = 'I' and p_flag = 'Y' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// This is the only select that also requires stop = 'N', so stopped spending categories
        /// are left out here but still returned by the other selects.
        /// </summary>
        public static List<Payment_Name> SelectByOut_Life()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop from payment_name where status = 'O' and p_flag = 'N' and stop = 'N' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        public static List<Payment_Name> SelectByProject_Out()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop from payment_name where status = 'O' and p_flag = 'Y' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Filters on g_flag alone, so income rows flagged Y are returned as well as spending rows.
        /// </summary>
        public static List<Payment_Name> SelectByGST_Out()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,status,g_flag,stop from payment_name where G_flag = 'Y' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }

        public static List<Payment_Name> SelectByCard()
        {
            IDataProvider ora = CreateOracleProvider();
            // The column list leaves out status, so the objects returned here do not get Status
            // from the query.
            ora.Sql = "select pay_no,pay_name,pay_cha,p_flag,g_flag,stop from payment_name where status = 'B' order by pay_name ";

            return CreateInstances(ora.ExecuteDataTable());
        }
        #endregion
        #endregion

    }
}
