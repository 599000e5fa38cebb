/*
 * Reads and writes rows of the cst_quote_m table, with each row held as a Cst_Quote_M and its
 * customer loaded as a Cst_Mast. The write methods Insert, Update, delete and Update_CstQuoteM run
 * on a provider the caller passes in and return the result of ExecuteSQLString, so the caller
 * decides which connection runs them. The read methods open their own provider with
 * CreateOracleHQ. Every method sets Sql before adding the parameters it names. The row constructor
 * runs a further customer query for each row, so SelectByAll costs one extra query per quote read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interface;
namespace Components.Business
{
    public class Cst_Quote_M:DataEntryBase<Cst_Quote_M>
    {
        public Cst_Quote_M()
        { }
        /// <summary>
        /// Builds a quote from one result row. After the base constructor runs, the Cst_No column
        /// is cast to string and looked up again. A DBNull in that column makes the cast throw
        /// before the lookup.
        /// </summary>
        public Cst_Quote_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            cst_mast = Cst_Mast.SelectByCstNo((string)table.Rows[rowIndex]["Cst_No"]);
        }
        #region 属性
        public string Quote_No { get; set; }
        /// <summary>
        /// Customer of the quote. Insert reads Cst_No from it, so it must be set before inserting
        /// or the property access throws.
        /// </summary>
        public Cst_Mast cst_mast { get; set; }
        public string Confirm_Mark { get; set; }
        public DateTime Approve_Date { get; set; }
        public DateTime Quote_Date { get; set; }
        public string Remark { get; set; }
        public string Work_Addr { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Sub_Total and Subtotal map to two separate columns, sub_total and subtotal, and each is
        /// written on its own.
        /// </summary>
        public decimal Sub_Total { get; set; } 
        public decimal Dis_Per { get; set; }
        public string Dlv_NO { get; set; }
        public decimal Permit { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Unit { get; set; }
        public decimal Discount { get; set; }
        public decimal C_Version { get; set; }
        #endregion 
        public static bool Insert(IDataProvider ora, Cst_Quote_M wm)
        {
            // quote_date and Approve_Date are not taken from the object. Both are set to the
            // database's current day, with the time cut off by trunc(sysdate). Any Approve_Date
            // set on the object is ignored here, and confirm_mark is not written at all.
            ora.Sql = "insert into cst_quote_m(quote_no,cst_no,remark,amount,quote_date,Approve_Date,work_addr,sub_total,dis_per,permit,subtotal,unit,discount,c_version) values(:quote_no,:cst_no,:remark,:amount,trunc(sysdate),trunc(sysdate),:work_addr,:sub_total,:dis_per,:permit,:subtotal,:unit,:discount,:c_version)";
            ora.AddParameters(":quote_no", wm.Quote_No);
            ora.AddParameters(":cst_no", wm.cst_mast.Cst_No);
            ora.AddParameters(":remark", wm.Remark);
            ora.AddParameters(":amount", wm.Amount);
            ora.AddParameters(":work_addr", wm.Work_Addr);
            ora.AddParameters(":sub_total", wm.Sub_Total);
            ora.AddParameters(":dis_per", wm.Dis_Per);
            ora.AddParameters(":permit", wm.Permit);
            ora.AddParameters(":subtotal", wm.Subtotal);
            ora.AddParameters(":unit", wm.Unit);
            ora.AddParameters(":discount", wm.Discount);
            ora.AddParameters(":c_version",wm.C_Version);
            return ora.ExecuteSQLString();
        }
        public static bool Update(IDataProvider ora, Cst_Quote_M cqm)
        {
            // Touches only confirm_mark and approve_date for one quote_no. The amounts and text
            // fields are changed through Update_CstQuoteM instead.
            ora.Sql = "update cst_quote_m set confirm_mark = :confirm_mark, approve_date = :approve_date where quote_no = :quote_no";
            ora.AddParameters(":quote_no", cqm.Quote_No);
            ora.AddParameters(":approve_date", cqm.Approve_Date);
            ora.AddParameters(":confirm_mark", cqm.Confirm_Mark);
            return ora.ExecuteSQLString();
        }
        public static bool delete(IDataProvider ora, string quoteno)
        {
            // Removes only the header row for this number. Any cst_quote_d lines for the same
            // quote are not deleted by this statement.
            ora.Sql = "delete cst_quote_m where quote_no = :quote_no";
            ora.AddParameters(":quote_no",quoteno);
            return ora.ExecuteSQLString();
        }

        //更新cstquotem
        public static bool Update_CstQuoteM(IDataProvider ora, Cst_Quote_M cqm)
        {
            // Rewrites every editable amount and text column. cst_no, quote_date, approve_date and
            // confirm_mark keep their stored values.
            ora.Sql = "update cst_quote_m set remark = :remark, amount = :amount, " +
                       "work_addr = :work_addr,sub_total = :sub_total,dis_per = :dis_per, " +
                       "permit = :permit,subtotal = :subtotal,unit = :unit,"+
                       "discount = :discount, c_version = :c_version where quote_no = :quote_no";
            ora.AddParameters(":quote_no", cqm.Quote_No);
            ora.AddParameters(":remark", cqm.Remark);
            ora.AddParameters(":amount", cqm.Amount);
            ora.AddParameters(":work_addr", cqm.Work_Addr);
            ora.AddParameters(":sub_total", cqm.Sub_Total);
            ora.AddParameters(":dis_per", cqm.Dis_Per);
            ora.AddParameters(":permit", cqm.Permit);
            ora.AddParameters(":subtotal", cqm.Subtotal);
            ora.AddParameters(":unit",cqm.Unit);
            ora.AddParameters(":discount", cqm.Discount);
            ora.AddParameters(":c_version", cqm.C_Version);
            return ora.ExecuteSQLString();
        }

        public static Cst_Quote_M SelectByQuoteNo(string quote_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select quote_no,cst_no,remark,amount,quote_date,Approve_Date,work_addr,sub_total,dis_per,confirm_mark,permit,subtotal,unit,discount,c_version from cst_quote_m where quote_no = :quote_no";
            ora.AddParameters(":quote_no",quote_no);
            return DataProvider.Entity.DataEntityBase<Cst_Quote_M>.CreateInstance(
                ora.ExecuteDataTable());
        }
        public static List<Cst_Quote_M> SelectByAllNoDone()
        {
            List<Cst_Quote_M> cqmlist = new List<Cst_Quote_M>();
            List<Cst_Quote_M> quotem_list = SelectByAll();
            for (int i = 0; i <= quotem_list.Count - 1; i++)
            {
                // The filtering happens in memory after every quote has been read, so each quote
                // still costs its customer lookup. Only the exact string "Y" is left out, so a
                // null or lowercase "y" mark counts as not done.
                if (quotem_list[i].Confirm_Mark != "Y")
                {
                    cqmlist.Add(quotem_list[i]);
                }
            }
            return cqmlist;
        }
        public static List<Cst_Quote_M> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            // Ordered by quote_no, and SelectByAllNoDone keeps that order because it filters the
            // list without re-sorting it.
            ora.Sql = "select quote_no,cst_no,remark,amount,quote_date,Approve_Date,work_addr,sub_total,dis_per,confirm_mark,permit,subtotal,unit,discount,c_version   from cst_quote_m order by quote_no";
            return DataProvider.Entity.DataEntityBase<Cst_Quote_M>.CreateInstances(ora.ExecuteDataTable());
        }
    
    }
    
}
