/*
 * Reads and updates per-card running totals in bank_account_s, one row per card_no. Update writes
 * through a provider the caller passes in. The finders open their own provider through
 * CreateOracleProvider. Each row built from a table fetches its Bank_Card.
 */
using System.Collections.Generic;
using System.Data;
using Interface;
using DataProvider.Entity;

namespace Components.Business
{
  public  class Bank_Account_S:DataEntryBase<Bank_Account_S>
    {
      public Bank_Account_S()
      {
      }

      /// <summary>
      /// A DBNull Card_No makes the string cast throw before the card lookup runs.
      /// </summary>
      public Bank_Account_S(DataTable table, int rowIndex)
          : base(table, rowIndex)
      {
          bank_card = Bank_Card.SelectbyCardNo((string)table.Rows[rowIndex]["Card_No"]);
      }

      public Bank_Card bank_card { get; set; }

      public decimal Sys_InIt { get; set; }

      public decimal Trans_Amount { get; set; }

      public decimal Income { get; set; }

      public decimal Check_Out { get; set; }

      public decimal Total { get; set; }

      /// <summary>
      /// Overwrites income, check_out, total and trans_amount for the card, leaving sys_init as
      /// stored. The new totals come from the object as given. bank_card must be set, or reading
      /// Card_No throws NullReferenceException.
      /// </summary>
      public static bool Update(IDataProvider ora, Bank_Account_S bs)
      {
          ora.Sql = "update bank_account_s set income = :income, check_out = :check_out,total = :total,trans_amount = :trans_amount where card_no = :card_no";
          ora.AddParameters(":card_no", bs.bank_card.Card_No);
          ora.AddParameters(":income", bs.Income);
          ora.AddParameters(":check_out", bs.Check_Out);
          ora.AddParameters(":trans_amount", bs.Trans_Amount);
          ora.AddParameters(":total", bs.Total);
          return ora.ExecuteSQLString();
      }


      public static Bank_Account_S SelectbyCardNo(string card_no)
          {
          IDataProvider ora = CreateOracleProvider();
          ora.Sql = "select card_no,sys_init,trans_amount,income,check_out,total from bank_account_s where card_no = :card_no";
          ora.AddParameters(":card_no", card_no);
          return CreateInstance(ora.ExecuteDataTable());                  
      }

      public static List<Bank_Account_S> SelectbyAll()
      { 
          IDataProvider ora = CreateOracleProvider();
          // Joins each summary to its bank_card row and orders by card kind, then card name.
          ora.Sql = "select s.card_no,b.card_name,b.card_kind,sys_init,trans_amount,income,check_out,total from bank_account_s s,bank_card b where s.card_no = b.card_no order by card_kind,card_name";
          return CreateInstances(ora.ExecuteDataTable());
      }

      public static List<Bank_Account_S> SelectbyAll_ExceptStorage()
      {
          IDataProvider ora = CreateOracleProvider();
          // Leaves out cards whose number appears as stk_area in any branch row. Under SQL NOT IN
          // rules, a single null stk_area in branch makes the test unknown for every card, and the
          // list comes back empty.
          ora.Sql = "select s.card_no,b.card_name,b.card_kind,sys_init,trans_amount,income,check_out,total from bank_account_s s,bank_card b where s.card_no = b.card_no and b.card_no not in (select stk_area from branch) order by card_kind,card_name";
          return CreateInstances(ora.ExecuteDataTable());
      }


    }
}
