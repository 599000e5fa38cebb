/*
 * Maps rows of Company_Out_M, payment records tied to a card number and a payment type, to objects
 * and back. Each object built from a row loads its Payment_Name from the row's Pay_No, which is
 * why every query here selects pay_no. Insert takes the caller's provider; the queries open their
 * own. They filter by pay date range plus card, payment type, a remark marker or card returns, and
 * one sums amounts per payment type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Business
{
    /// <summary>
    /// Company_Out_M.cs 的摘要描述
    /// Data Entity for table [Company_Out_M]
    /// </summary>
    public class Company_Out_M : DataEntryBase<Company_Out_M>
    {
        public Company_Out_M() { }
        public Company_Out_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Runs one extra query per row: 20 rows built through this constructor mean 1 + 20 =
            // 21 queries. Pay_No must be a non-null string, or the cast throws.
            this.payname = Payment_Name.SelectByPayNo((string)table.Rows[rowIndex]["Pay_No"]);
        }

        public string Card_No { get; set; }
        public DateTime Pay_Date { get; set; }
        public DateTime Date_Time { get; set; }
        public string Account_State { get; set; }
        public decimal B_Gst { get; set; }
        public decimal B_Pst { get; set; }
        public decimal Amount { get; set; }
        public string Sheet_No { get; set; }
        public Payment_Name payname { get; set; }
        public string Remark { get; set; }
        public decimal Total { get; set; }
        public string P_Flag { get; set; }

        public static bool Insert(IDataProvider ora, Company_Out_M bd)    //新增
        {
            // pay_date is stored with its time cut off, and date_time is always set from the
            // database clock at insert. So the object's Date_Time is never written by this method.
            ora.Sql = "insert into Company_Out_M(card_no,pay_date,date_time,account_state,b_gst,b_pst,amount,sheet_no," +
                "pay_no,remark,total,p_flag) values(:card_no,trunc(:pay_date),trunc(sysdate)," +
                ":account_state,:b_gst,:b_pst,:amount,:sheet_no,:pay_no, :remark,:total,:p_flag)";
            ora.AddParameters(":card_no", bd.Card_No);
            ora.AddParameters(":pay_date", bd.Pay_Date);
            ora.AddParameters(":account_state", bd.Account_State);
            ora.AddParameters(":amount", bd.Amount);
            ora.AddParameters(":sheet_no", bd.Sheet_No);
            // payname must be set before calling, or reading Pay_No throws NullReferenceException.
            ora.AddParameters(":pay_no", bd.payname.Pay_No);
            ora.AddParameters(":remark", bd.Remark);
            ora.AddParameters(":b_gst", bd.B_Gst);
            ora.AddParameters(":b_pst", bd.B_Pst);
            ora.AddParameters(":total", bd.Total);
            ora.AddParameters(":p_flag", bd.P_Flag);
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// 依據信用卡條件搜尋出相符資料
        /// </summary>
        public static List<Company_Out_M> SelectByCardNo(string card_no, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            // between includes both ends. Because Insert stores pay_date truncated to midnight,
            // passing the first and last day of a month at midnight returns records dated on both
            // of those days.
            ora.Sql = "select card_no,pay_date,date_time,account_state,b_gst,b_pst,amount,sheet_no,pay_no,remark,total,p_flag " +
                " from Company_Out_M where card_no = :card_no and pay_date between :pay_date1 and :pay_date2 " +
                " order by pay_date";
            ora.AddParameters(":card_no", card_no);
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據支付條件搜尋出相符資料
        /// </summary>
        public static List<Company_Out_M> SelectByPayNo_Date(string pay_no, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            // Same shape as SelectByCardNo, but filtered by payment type instead of card.
            ora.Sql = "select card_no,pay_date,date_time,account_state,b_gst,b_pst,amount,sheet_no,pay_no,remark,total,p_flag " +
                " from Company_Out_M where pay_no = :pay_no and pay_date between :pay_date1 and :pay_date2 " +
                " order by pay_date";
            ora.AddParameters(":pay_no", pay_no);
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據條件搜尋明細
        /// </summary>
        public static List<Company_Out_M> SelectByAllDate(DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select card_no,pay_date,date_time,account_state,b_gst,b_pst,amount,sheet_no,pay_no,remark,total,p_flag " +
                "  from Company_Out_M where pay_date between :pay_date1 and :pay_date2 " +
                " order by pay_date";
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據條件搜尋 Group
        /// </summary>
        public static List<Company_Out_M> SelectByAllDate_Group(DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            // Sums the money columns per payment type over records whose p_flag is 'N', joined to
            // payment_name for the name. The result has only pay_no, pay_name and the four sums,
            // so the built objects carry no card, date or sheet fields. Pay_No is still present
            // for the row constructor.
            ora.Sql = "select m.pay_no,p.pay_name,sum(b_gst) as b_gst,sum(b_pst) as b_pst,sum(amount) as amount " + 
                ",sum(total) as total from Company_Out_M m,payment_name p where m.pay_no = p.pay_no and pay_date between :pay_date1 and :pay_date2 " +
                " and m.p_flag = 'N'" +
                " group by m.pay_no,p.pay_name order by m.pay_no";
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據條件搜尋當筆資料
        /// </summary>
        public static List<Company_Out_M> SelectByConfirmNull()
        {
            IDataProvider ora = CreateOracleHQ();
            // Picks records whose remark column holds 'N', and leaves p_flag out of the select
            // list.
            ora.Sql = "select card_no,pay_date,date_time,account_state,b_gst,b_pst,amount,sheet_no,pay_no,remark,total " +
                "  from Company_Out_M where remark = 'N'";
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據條件搜尋信用卡退貨資料
        /// </summary>
        public static List<Company_Out_M> SelectByCreditCard_Return(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            // Keeps rows joined to bank_card on card_no where card_kind is 'V', account_state is
            // 'TRA' and amount is below zero, within the pay date range, ordered by pay date.
            ora.Sql = "select d.card_no,d.pay_date,date_time,account_state,b_gst,b_pst,amount,sheet_no,d.pay_no,remark,total " +
                "  from Company_Out_M d, bank_card c where d.card_no = c.card_no and c.card_kind = 'V' and d.account_state = 'TRA' " +
                " and d.amount < 0 and d.pay_date between :d1 and :d2 order by d.pay_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            return CreateInstances(ora.ExecuteDataTable());
        }
    }
}
