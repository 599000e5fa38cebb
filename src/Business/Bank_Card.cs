/*
 * Maps bank_card rows, the card records that the account classes resolve their card_no values
 * against. Insert uses a provider the caller supplies. The finders open their own: most through
 * CreateOracleProvider, and SelectbyCreditNotReturn through CreateOracleHQ. Unlike the account
 * classes, building a card from a row makes no further lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;
using DataProvider.Entity;

namespace Components.Business
{
   public class Bank_Card : DataEntryBase<Bank_Card>
    {
        public Bank_Card():base()
        {
        }

        public Bank_Card(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }

        public string Card_No { get; set; }

        public string Card_Name { get; set; }

        public decimal Card_Balance { get; set; }

        public decimal Creditlimit { get; set; }

        public string Card_Kind { get; set; }

        /// <summary>
        /// Kept as text here, unlike the DateTime pay dates of Bank_Account_D.
        /// </summary>
        public string Pay_Date { get; set; }

        /// <summary>
        /// Writes only number, name, kind and pay date; card_balance and creditlimit are not part
        /// of the insert.
        /// </summary>
        public static bool Insert(IDataProvider ora, Bank_Card bc)
        {
            ora.Sql = "insert into bank_card(card_no,card_name,card_kind,pay_date) values(:card_no,:card_name,:card_kind,:pay_date)";
            ora.AddParameters(":card_no", bc.Card_No);
            ora.AddParameters(":card_name", bc.Card_Name);
            ora.AddParameters(":card_kind", bc.Card_Kind);
            ora.AddParameters(":pay_date", bc.Pay_Date);
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// The account classes' table constructors call this once per loaded row, so its query
        /// repeats for every row they build.
        /// </summary>
        public static Bank_Card SelectbyCardNo(string cardno)
        { 
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select card_no,card_name,card_balance,creditlimit,card_kind,pay_date from bank_card where card_no = :cardno";                      
            ora.AddParameters(":cardno", cardno);
            return CreateInstance(ora.ExecuteDataTable());
        }


        public static List<Bank_Card> Selectbyall()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select card_no,card_name,card_balance,creditlimit,card_kind,pay_date from bank_card order by card_name";          
            return CreateInstances(ora.ExecuteDataTable());
        }


        /// <summary>
        /// Keeps only cards of kinds C, V, D and B, ordered by card number.
        /// </summary>
        public static List<Bank_Card> SelectbyIncome()
        {
            IDataProvider ora = CreateOracleProvider();
            ora.Sql = "select card_no,card_name,card_balance,creditlimit,card_kind,pay_date from bank_card " +
                      " where card_kind in ('C','V','D','B') order by card_no";
            return CreateInstances(ora.ExecuteDataTable());
        }


        /// <summary>
        /// Lists V cards that have no negative TRA movement in bank_account_d between d1 and d2
        /// inclusive. A card with even one such movement on any day of the range is left out.
        /// </summary>
        public static List<Bank_Card> SelectbyCreditNotReturn(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = " select card_no,card_name,pay_date from bank_card c where card_no " +
                      " not in " +
                      " ( select d.card_no " +
                      " from bank_account_d d, bank_card c" +                     
                      " where c.card_kind = 'V' and d.account_state = 'TRA' and d.amount < 0" +
                      " and c.card_no = d.card_no and d.pay_date between :d1 and :d2 )" +
                      " and card_kind ='V' ";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            return CreateInstances(ora.ExecuteDataTable());
        }
   }
}
