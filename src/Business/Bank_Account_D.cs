/*
 * Maps rows of bank_account_d, one entry per card movement, to Bank_Account_D objects and back.
 * Insert and Delete run on a provider the caller passes in, so they run inside whatever
 * transaction that provider holds. The finders open their own provider through CreateOracleHQ.
 * Each row built through the table constructor resolves its card and payment name with further
 * lookups. Several finders run one SQL query and then narrow the list in C# by state, amount,
 * payment number or remark, keeping the query's pay_date order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;
using DataProvider.Entity;

namespace Components.Business
{
 public class Bank_Account_D : DataEntryBase<Bank_Account_D>
    {
        public Bank_Account_D()
        {
        }

        /// <summary>
        /// Besides passing the table and row to the base constructor, reads the row's Card_No and
        /// Pay_No columns as strings and fetches the matching Bank_Card and Payment_Name. Each row
        /// therefore costs two extra lookups, and every query feeding this constructor must return
        /// both columns. A DBNull in either column makes the string cast throw
        /// InvalidCastException.
        /// </summary>
        public Bank_Account_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            bank_card = Bank_Card.SelectbyCardNo((string)table.Rows[rowIndex]["Card_No"]);
            payname = Payment_Name.SelectByPayNo((string)table.Rows[rowIndex]["Pay_No"]);
        }

        /// <summary>
        /// Set from Card_No by the table constructor. Insert, Delete and SelectByCard_KindGroupDate
        /// read its Card_No, so it must be set before they use it.
        /// </summary>
        public Bank_Card bank_card { get; set; }

        /// <summary>
        /// Insert stores only the calendar day of this value. Delete and
        /// SelectByCard_pay_acc_amount_payno also compare it by day.
        /// </summary>
        public DateTime Pay_Date { get; set; }

        public DateTime Date_Time { get; set; }

        public string Account_State { get; set; }

        public decimal Amount { get; set; }

        public string Sheet_No { get; set; }

        /// <summary>
        /// Set from Pay_No by the table constructor. Insert and Delete read its Pay_No, and
        /// SelectByCardTRANGroupDate compares it.
        /// </summary>
        public Payment_Name payname { get; set; }

        public string Remark { get; set; }

        #region 查询附加列
        /// <summary>
        /// Carries the m_amount column returned by SelectByIncome_Date: work_m.amount, or 0 when no
        /// work_m row matches.
        /// </summary>
        public decimal m_amount { get; set; }

        /// <summary>
        /// Carries the tax_fee column of SelectByIncome_Date, which is 0 when no work_m row
        /// matches.
        /// </summary>
        public decimal tax_fee { get; set; }

        public decimal m_cost { get; set; }

        /// <summary>
        /// Carries the vender_name column that SelectByCard_Pur_GroupDate returns; the other
        /// queries do not select it.
        /// </summary>
        public string Vender_Name { get; set; }


        #endregion 查询附加列

        /// <summary>
        /// Adds one movement through the caller's provider. pay_date is truncated to the day, and
        /// date_time is set to the database server's current day, so any Date_Time on the object is
        /// ignored. bank_card and payname must be set, or reading their numbers throws
        /// NullReferenceException. Returns the result of ExecuteSQLString.
        /// </summary>
        public static bool Insert(IDataProvider ora, Bank_Account_D bd)
        {
            ora.Sql = "insert into bank_account_d(card_no,pay_date,date_time,account_state,amount,sheet_no,pay_no,remark) values(:card_no,trunc(:pay_date),trunc(sysdate),:account_state,:amount,:sheet_no,:pay_no, :remark)";
            ora.AddParameters(":card_no", bd.bank_card.Card_No);
            ora.AddParameters(":pay_date", bd.Pay_Date);
            ora.AddParameters(":account_state", bd.Account_State);
            ora.AddParameters(":amount", bd.Amount);
            ora.AddParameters(":sheet_no", bd.Sheet_No);
            ora.AddParameters(":pay_no", bd.payname.Pay_No);
            ora.AddParameters(":remark", bd.Remark);
            return ora.ExecuteSQLString();
        }

        public static bool Delete(IDataProvider ora, Bank_Account_D bd)
        {
            // Matches on card, pay day, state, amount and payment number, but not on sheet number
            // or remark. Every row sharing those five values is removed, however many there are.
            // Comparing to_char(...,'yyyymmdd') on both sides makes the time of day on Pay_Date
            // irrelevant.
            ora.Sql = "delete bank_account_d where card_no = :card_no and to_char(pay_date,'yyyymmdd') = to_char(:pay_date,'yyyymmdd') and account_state = :account_state and amount = :amount and pay_no = :pay_no";            
            ora.AddParameters(":card_no", bd.bank_card.Card_No);
            ora.AddParameters(":pay_date", bd.Pay_Date);
            ora.AddParameters(":account_state", bd.Account_State);
            ora.AddParameters(":amount", bd.Amount);
            ora.AddParameters(":pay_no", bd.payname.Pay_No);
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// Looks up a movement by the same five values Delete matches on, taken as separate
        /// arguments rather than an object. The result table is turned into a single instance by
        /// CreateInstance.
        /// </summary>
        public static Bank_Account_D SelectByCard_pay_acc_amount_payno(string old_card_no, DateTime old_paydate, string old_account_state, decimal old_amount, string old_payno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select card_no,pay_date,date_time,account_state,amount,sheet_no,pay_no,remark " +
                      " from bank_account_d" +
                      " where amount = :amount" +
                      " and to_char(pay_date,'yyyymmdd') = to_char(:pay_date,'yyyymmdd')" +
                      " and card_no = :card_no" +
                      " and account_state = :account_state" +
                      " and pay_no = :pay_no";
            ora.AddParameters(":card_no", old_card_no);
            ora.AddParameters(":pay_date", old_paydate);
            ora.AddParameters(":account_state", old_account_state);
            ora.AddParameters(":amount", old_amount);
            ora.AddParameters(":pay_no", old_payno);
            return CreateInstance(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Returns one card's movements whose pay_date lies between the two bounds, both ends
        /// included, ordered by pay_date. Insert stores pay_date at midnight. So a paydate2
        /// carrying a time of day still takes in its own day, while a paydate1 with a time after
        /// midnight leaves out its own day.
        /// </summary>
        public static List<Bank_Account_D> SelectByCardNo(string card_no, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select card_no,pay_date,date_time,account_state,amount,sheet_no,pay_no,remark " +
                      " from bank_account_d" +
                      " where card_no = :card_no" +
                      " and pay_date between :pay_date1 and :pay_date2  order by pay_date";
            ora.AddParameters(":card_no", card_no);
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Runs SelectByCardNo and keeps only entries whose Remark property is not null, in the
        /// same order.
        /// </summary>
        public static List<Bank_Account_D> SelectByCardNo_Remark(string card_no, DateTime paydate1, DateTime paydate2)
        {
            List<Bank_Account_D> bal = SelectByCardNo(card_no, paydate1, paydate2);
            List<Bank_Account_D> bal1 = new List<Bank_Account_D>();
            for (int i = 0; i <= bal.Count - 1; i++)
            {
                if (bal[i].Remark != null)
                {
                    bal1.Add(bal[i]);
                }
            }
            return bal1;
        }
        /// <summary>
        /// Inner-joins each PUR movement to in_stk_m on sheet_no = in_no and then to vender_m. A
        /// PUR row whose sheet has no stock-in record, or whose vendor is missing, does not appear.
        /// date_time and account_state are not returned, while vender_name is.
        /// </summary>
        public static List<Bank_Account_D> SelectByCard_Pur_GroupDate(string card_no, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select card_no" +
                          " ,t.pay_date" +
                          " ,t.amount" +
                          " ,sheet_no" +
                          " ,pay_no" +
                          " ,t.remark" +
                          " ,v.vender_name as vender_name " +
                          "   from bank_account_d t ,in_stk_m m, vender_m v " +
                          " where card_no = :card_no " +
                          " and t.pay_date between :pay_date1 and :pay_date2 " +
                          " and t.sheet_no = m.in_no " +
                          " and t.account_state = 'PUR' " +
                          " and v.vender_no = m.vender_no " +
                          " order by t.pay_date";
            ora.AddParameters(":card_no", card_no);
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());

        }

        /// <summary>
        /// Filters SelectByCardNo in memory, keeping rows whose Account_State equals kind exactly
        /// (case-sensitive) and whose Amount is at least t_amount. With t_amount 100 and amounts
        /// 50, 100 and 150, the 100 and 150 rows stay. With t_amount -20, a -10 row stays and a -30
        /// row is dropped.
        /// </summary>
        public static List<Bank_Account_D> SelectByCardNoGroupDate(string card_no, decimal t_amount, string kind, DateTime paydate1, DateTime paydate2)
        {
            List<Bank_Account_D> rst_bank_account = new List<Bank_Account_D>();
            List<Bank_Account_D> b_d = SelectByCardNo(card_no, paydate1, paydate2);
            for (int i = 0; i <= b_d.Count - 1; i++)
            {
                if (b_d[i].Account_State == kind && b_d[i].Amount >= t_amount)
                {
                    rst_bank_account.Add(b_d[i]);
                }
            }
            return rst_bank_account;
        }

        /// <summary>
        /// Applies the same filter as SelectByCardNoGroupDate, and also requires payname.Pay_No to
        /// equal card_no2.
        /// </summary>
        public static List<Bank_Account_D> SelectByCardTRANGroupDate(string card_no, string card_no2, decimal t_amount, string kind, DateTime paydate1, DateTime paydate2)
        {
            List<Bank_Account_D> rst_bank_account = new List<Bank_Account_D>();
            List<Bank_Account_D> b_d = SelectByCardNo(card_no, paydate1, paydate2);
            for (int i = 0; i <= b_d.Count - 1; i++)
            {
                if (b_d[i].Account_State == kind && b_d[i].Amount >= t_amount && b_d[i].payname.Pay_No == card_no2)
                {
                    rst_bank_account.Add(b_d[i]);
                }
            }
            return rst_bank_account;
        }

        /// <summary>
        /// Works like SelectByCardNo without the card condition: every card's movements in the
        /// inclusive range, ordered by pay_date.
        /// </summary>
        public static List<Bank_Account_D> SelectByAllDate(DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select card_no,pay_date,date_time,account_state,amount,sheet_no,pay_no,remark " +
                      " from bank_account_d " +
                      " where pay_date between :pay_date1 and :pay_date2  order by pay_date";                      
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Compares amount exactly, so 100 finds 100.00 but not 100.01. The date range is inclusive
        /// at both ends.
        /// </summary>
        public static List<Bank_Account_D> SelectByAmount_Date(decimal t_amount, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select card_no,pay_date,date_time,account_state,amount,sheet_no,pay_no,remark " +
                      " from bank_account_d " +
                      " where amount = :amount" +
                      " and pay_date between :pay_date1 and :pay_date2 order by pay_date";    
            ora.AddParameters(":amount", t_amount);
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }


        /// <summary>
        /// Runs SelectByAllDate and keeps entries whose Remark property is not null, in pay_date
        /// order.
        /// </summary>
        public static List<Bank_Account_D> SelectByAllDate_Remark(DateTime paydate1, DateTime paydate2)
        {
            List<Bank_Account_D> bal = SelectByAllDate(paydate1, paydate2);
            List<Bank_Account_D> bal1 = new List<Bank_Account_D>();
            for (int i = 0; i <= bal.Count - 1; i++)
            {
                if (bal[i].Remark != null)
                {
                    bal1.Add(bal[i]);
                }
            }
            return bal1;
        }
        /// <summary>
        /// Runs SelectByAllDate and keeps entries whose Account_State equals kind exactly; no
        /// amount limit applies here.
        /// </summary>
        public static List<Bank_Account_D> SelectByKindGroupDate(string kind, DateTime paydate1, DateTime paydate2)
        {
            List<Bank_Account_D> rst_bank_account = new List<Bank_Account_D>();
            List<Bank_Account_D> b_d = SelectByAllDate(paydate1, paydate2);
            for (int i = 0; i <= b_d.Count - 1; i++)
            {
                if (b_d[i].Account_State == kind)
                {
                    rst_bank_account.Add(b_d[i]);
                }
            }
            return rst_bank_account;
        }
     
        /// <summary>
        /// Takes IN movements in the range and outer-joins them to work_m on sheet_no = dlv_no. The
        /// (+) keeps a movement that has no work_m row, and nvl turns its missing amount and
        /// tax_fee into 0. If several work_m rows share one dlv_no, the movement repeats once per
        /// row. Only pay_date, sheet_no, the amounts, pay_no and card_no come back.
        /// </summary>
        public static List<Bank_Account_D> SelectByIncome_Date(DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select d.pay_date" +
                      " ,d.sheet_no" +
                      " ,nvl(m.amount,0) as m_amount" +
                      " ,nvl(m.tax_fee,0) as tax_fee" +
                      " ,d.amount" +
                      " ,d.pay_no" +
                      " ,d.card_no" +
                      " from work_m m," +
                      " (select pay_date,sheet_no,amount,pay_no,card_no from bank_account_d " +
                      " where account_state = 'IN' and pay_date between :pay_date1 and :pay_date2 order by pay_date) d" +
                      " where d.sheet_no = m.dlv_no (+) ";
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Returns every movement whose remark is exactly 'N', with no date or card limit. Rows
        /// with a null remark do not match.
        /// </summary>
        public static List<Bank_Account_D> SelectByConfirmNull()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select card_no" +
                      " ,pay_date" +
                      " ,date_time" +
                      " ,account_state" +
                      " ,amount" +
                      " ,sheet_no" +
                      " ,pay_no" +
                      " ,remark " +
                      " from bank_account_d" +
                      " where remark = 'N'";
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Joins each movement to its card and to that card's bank_account_s row. Keeps TRA
        /// movements with a negative amount, on V cards whose summary total is zero or below,
        /// within d1..d2 inclusive. A card with no bank_account_s row drops out.
        /// </summary>
        public static List<Bank_Account_D> SelectByCreditCard_Return(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select d.card_no,d.pay_date,date_time,account_state,amount,sheet_no, d.pay_no,remark " +
                      "  from bank_account_d d, bank_card c, bank_account_s s" +
                      " where d.card_no = c.card_no" +
                      " and d.card_no = s.card_no" +
                      " and c.card_kind = 'V' and d.account_state = 'TRA' and d.amount < 0 and s.total <= 0" +
                      " and d.pay_date between :d1 and :d2 order by d.pay_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Sums amount per card, state and payment number over the range, so each result stands for
        /// a group rather than one movement. Two rows of 30 and -10 with the same card, state and
        /// pay_no give one entry with Amount 20. Pay date, sheet number and remark are not
        /// returned.
        /// </summary>
        public static List<Bank_Account_D> SelectBygruopDate(DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select card_no" +
                      " ,account_state" +
                      " ,sum(amount) as amount" +
                      " ,pay_no " +
                      " from bank_account_d" +
                      " where pay_date between :pay_date1 and :pay_date2 group by card_no,account_state,pay_no order by card_no,account_state,pay_no";
                        
            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// Uses the same grouping and sums as SelectBygruopDate, limited to one card.
        /// </summary>
        public static List<Bank_Account_D> SelectBygruopCard_Date(string card_no, DateTime paydate1, DateTime paydate2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select card_no" +
                      " ,account_state" +
                      " ,sum(amount) as amount" +
                      " ,pay_no " +
                      " from bank_account_d" +
                      " where card_no = :card_no and pay_date between :pay_date1 and :pay_date2 group by card_no,account_state,pay_no order by card_no,account_state,pay_no";

            ora.AddParameters(":pay_date1", paydate1);
            ora.AddParameters(":pay_date2", paydate2);
            ora.AddParameters(":card_no", card_no);
            return CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Filters the per-card groups of SelectBygruopCard_Date to those whose Account_State
        /// equals kind and whose resolved card number equals _card_no. The result holds one summed
        /// amount per payment number.
        /// </summary>
        public static List<Bank_Account_D> SelectByCard_KindGroupDate(string _card_no, string kind, DateTime paydate1, DateTime paydate2)
        {
            List<Bank_Account_D> rst_bank_account = new List<Bank_Account_D>();
            List<Bank_Account_D> b_d = SelectBygruopCard_Date(_card_no, paydate1, paydate2);
            for (int i = 0; i <= b_d.Count - 1; i++)
            {
                if (b_d[i].Account_State == kind && b_d[i].bank_card.Card_No == _card_no)
                {
                    rst_bank_account.Add(b_d[i]);
                }
            }
            return rst_bank_account;
        }

    }
}
