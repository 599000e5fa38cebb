/*
 * Reads monthly card history from bank_account_h, keyed by card and a year_month text whose first
 * four characters are the year. Every finder opens its own provider through CreateOracleHQ. Each
 * row built from a table also fetches its Bank_Card. SelectByYear pivots one year into twelve
 * month columns per card. SelectByAccountVSSTK_Year_Card sets each month beside that month's stk_h
 * total.
 */
using System.Collections.Generic;
using System.Data;
using Interface;
using DataProvider.Entity;

namespace Components.Business
{
  public  class Bank_Account_H:DataEntryBase<Bank_Account_H>
    {
      public Bank_Account_H()
      {
      }

      /// <summary>
      /// Reads Card_No as a string and fetches the matching Bank_Card, one lookup per row. A DBNull
      /// there makes the cast throw InvalidCastException.
      /// </summary>
      public Bank_Account_H(DataTable table, int rowIndex)
          : base(table, rowIndex)
      {
          bank_card = Bank_Card.SelectbyCardNo((string)table.Rows[rowIndex]["Card_No"]);
      }

      public Bank_Card bank_card { get; set; }

      public string Year_Month { get; set; }

      public decimal Last_Total { get; set; }

      public decimal Curr_Income { get; set; }

      public decimal Curr_Out { get; set; }

      public decimal Curr_Tra { get; set; }

      public decimal Curr_Pur { get; set; }

      public decimal Curr_Total { get; set; }

      public decimal Curr_Retn { get; set; }

      /// <summary>
      /// V_Jan through V_Dec are only returned by SelectByYear, each holding that month's
      /// last_total for the card.
      /// </summary>
      public decimal V_Jan { get; set; }

      public decimal V_Feb { get; set; }

      public decimal V_Mar { get; set; }

      public decimal V_Apr { get; set; }

      public decimal V_May { get; set; }

      public decimal V_Jun { get; set; }

      public decimal V_Jul { get; set; }

      public decimal V_Aug { get; set; }

      public decimal V_Sep { get; set; }

      public decimal V_Oct { get; set; }

      public decimal V_Nov { get; set; }

      public decimal V_Dec { get; set; }

      /// <summary>
      /// Only returned by SelectByAccountVSSTK_Year_Card, where it is the month's summed stk_h
      /// amount.
      /// </summary>
      public decimal Amount { get; set; }





      /// <summary>
      /// The inner query takes the characters from position 5 of year_month as tid. Each decode
      /// compares tid, converted to a number, with one month number and yields last_total on a
      /// match, otherwise 0. A year_month ending in 03 therefore adds only to V_MAR. Grouping by
      /// card folds the months into one row per card, with 0 for months that have no history row.
      /// </summary>
      public static List<Bank_Account_H> SelectByYear(string v_year)
      {
          IDataProvider ora = CreateOracleHQ();
          ora.Sql = "select  t.card_no,sum(decode(t.tid,1,t.last_total,0)) V_JAN,sum(decode(t.tid,2,t.last_total,0)) V_FEB " +
                    " ,sum(decode(t.tid,3,t.last_total,0)) V_MAR,sum(decode(t.tid,4,t.last_total,0)) V_APR" +
                    " ,sum(decode(t.tid,5,t.last_total,0)) V_MAY,sum(decode(t.tid,6,t.last_total,0)) V_JUN" +
                    " ,sum(decode(t.tid,7,t.last_total,0)) V_JUL,sum(decode(t.tid,8,t.last_total,0)) V_AUG" +
                    " ,sum(decode(t.tid,9,t.last_total,0)) V_SEP,sum(decode(t.tid,10,t.last_total,0)) V_OCT" +
                    " ,sum(decode(t.tid,11,t.last_total,0)) V_NOV ,sum(decode(t.tid,12,t.last_total,0)) V_DEC " +
                    " from (select card_no,substr(year_month,5,6) tid,last_total from bank_account_h where substr(year_month,1,4) = :v_year order by card_no,year_month) t " +
                    " group by t.card_no " +
                    " order by card_no";
          ora.AddParameters(":v_year", v_year);
          return CreateInstances(ora.ExecuteDataTable());

      }

      /// <summary>
      /// Returns one card's monthly rows for the year in year_month order; :d1 here is the
      /// four-character year.
      /// </summary>
      public static List<Bank_Account_H> SelectByYear_Card(string v_year, string card_no)
      {
          IDataProvider ora = CreateOracleHQ();
          ora.Sql = "select card_no,year_month,last_total,curr_income,curr_out,curr_tra,curr_pur,curr_total,curr_retn " +
                    "from bank_account_h where substr(year_month,1,4) = :d1 and card_no = :card_no order by year_month";
          ora.AddParameters(":d1", v_year);
          ora.AddParameters(":card_no", card_no);
          return CreateInstances(ora.ExecuteDataTable());
      }

      /// <summary>
      /// Joins the card's months to stk_h totals for the same months. stk_h is summed over all its
      /// rows in a month, not per card. As an inner join, it leaves out any month missing from
      /// either side. :d1 is bound once and used in both subqueries.
      /// </summary>
      public static List<Bank_Account_H> SelectByAccountVSSTK_Year_Card(string v_year, string card_no)
      {
          IDataProvider ora = CreateOracleHQ();
          ora.Sql = "select a.card_no,a.year_month,last_total,curr_out,curr_pur,curr_retn,curr_total,amount from ( select card_no, year_month, last_total, " +
                          "curr_out, curr_pur, curr_retn, curr_total"+
                          " from bank_account_h t where card_no = :card_no and substr(year_month,1,4) = :d1 order by year_month) a," +
                          " (select year_month, sum(amount) as amount from stk_h where substr(year_month, 1, 4) = :d1 group by year_month order by year_month) b where a.year_month = b.year_month order by a.year_month";
          ora.AddParameters(":d1", v_year);
          ora.AddParameters(":card_no", card_no);
          return CreateInstances(ora.ExecuteDataTable());
      }

      /// <summary>
      /// Compares year_month exactly, so d1 must be the full year-and-month text. Returns one row
      /// per card in card_no order.
      /// </summary>
      public static List<Bank_Account_H> SelectByDate(string d1)
      {
          IDataProvider ora = CreateOracleHQ();
          ora.Sql = "select card_no,year_month,last_total,curr_income,curr_out,curr_tra,curr_pur,curr_total,curr_retn " +
                    "from bank_account_h where year_month = :d1 order by card_no";
          ora.AddParameters(":d1", d1);
          return CreateInstances(ora.ExecuteDataTable());
      }
      /// <summary>
      /// Returns the row for one card and one month through CreateInstance.
      /// </summary>
      public static Bank_Account_H SelectByCard_Date(string d1, string card_no)
      {
          IDataProvider ora = CreateOracleHQ();
          ora.Sql = "select card_no,year_month,last_total,curr_income,curr_out,curr_tra,curr_pur,curr_total,curr_retn " +
                    "from bank_account_h where year_month = :d1 and card_no = :card_no";
          ora.AddParameters(":d1", d1);
          ora.AddParameters(":card_no", card_no);
          return (CreateInstance(ora.ExecuteDataTable()));
      }
    }
}
