/*
 * Reads per-card totals from bank_account_t, which has the same columns as bank_account_s. This
 * class only reads, through providers from CreateOracleProvider, and each row built from a table
 * fetches its Bank_Card.
 */
using System.Collections.Generic;
using System.Data;
using Interface;
using DataProvider.Entity;

namespace Components.Business
{
   public  class Bank_Account_T: DataEntryBase<Bank_Account_T>
    {
       public Bank_Account_T()
       {
       }

       public Bank_Account_T(DataTable table, int rowIndex)
           : base(table, rowIndex)
       {
           // A DBNull Card_No makes this string cast throw InvalidCastException.
           bank_card = Bank_Card.SelectbyCardNo((string)table.Rows[rowIndex]["Card_No"]);
       }

       public Bank_Card bank_card { get; set; }

       public decimal Sys_InIt { get; set; }

       public decimal Trans_Amount { get; set; }

       public decimal Income { get; set; }

       public decimal Check_Out { get; set; }

       public decimal Total { get; set; }

       public static Bank_Account_T SelectbyCardNo(string card_no)
       {
           IDataProvider ora = CreateOracleProvider();
           ora.Sql = "select card_no,sys_init,trans_amount,income,check_out,total from bank_account_t where card_no = :card_no";
           ora.AddParameters(":card_no", card_no);
           return CreateInstance(ora.ExecuteDataTable());
       }

       /// <summary>
       /// Returns every row, ordered by card_no.
       /// </summary>
       public static List<Bank_Account_T> SelectbyAll()
       {
           IDataProvider ora = CreateOracleProvider();
           ora.Sql = "select card_no,sys_init,trans_amount,income,check_out,total from bank_account_t order by card_no";
           return CreateInstances(ora.ExecuteDataTable());
       }



    }
}
