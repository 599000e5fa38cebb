/*
 * Records transfers in trans_m, each pairing a first product (pm1 with the P_ fields) and a second
 * product (pm2 with the Pt_ fields), or the first product alone via Insert_Sparate. SelectByDate
 * reads transfers by date range and status. The two SelectByDatePm variants reuse it and filter in
 * memory by product number. Every loaded row runs two Product_M queries, so a wide range costs two
 * queries per transfer in it, not per match.
 */
using System;
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using System.Collections.Generic;

namespace Components.Business
{
    public class Trans_M : DataEntryBase<Trans_M>
    {
        public Trans_M() { }
        /// <summary>
        /// p_No must be non-null because the cast throws on DBNull; a row without pt_No, as
        /// Insert_Sparate writes it, gets no pm2. Each row costs two product queries.
        /// </summary>
        public Trans_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            this.pm1 = Components.Business.Product_M.SelectByPNo((string)table.Rows[rowIndex]["p_No"]);
            this.pm2 = Components.Business.Product_M.SelectByPNo(table.Rows[rowIndex]["pt_No"] as string);
        }
        public string Tra_No { get; set; }
        public Product_M pm1 { get; set; }
        public decimal P_Qty { get; set; }
        public decimal P_Price { get; set; }
        public decimal P_Amount { get; set; }
        public Product_M pm2 { get; set; }
        public decimal Pt_Qty { get; set; }
        public decimal Pt_Price { get; set; }
        public decimal Pt_Amount { get; set; }
        public DateTime Tra_Date { get; set; }
        public string Remark { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Both pm1 and pm2 must be set. tra_date comes from trunc(sysdate), so Tra_Date is never
        /// stored.
        /// </summary>
        public static bool Insert(IDataProvider ora, Trans_M tm)
        {
            ora.Sql = "insert into trans_m(tra_no,p_no,p_qty,p_price,p_amount,pt_no,pt_qty,pt_price,pt_amount,tra_date,remark,status) "
                    + "values(:tra_no,:p_no,:p_qty,:p_price,:p_amount,:pt_no,:pt_qty,:pt_price,:pt_amount,trunc(sysdate),:remark,:status)";
            ora.AddParameters(":tra_no", tm.Tra_No);
            ora.AddParameters(":p_no", tm.pm1.P_No);
            ora.AddParameters(":p_qty", tm.P_Qty);
            ora.AddParameters(":p_price", tm.P_Price);
            ora.AddParameters(":p_amount", tm.P_Amount);
            ora.AddParameters(":pt_no", tm.pm2.P_No);
            ora.AddParameters(":pt_qty", tm.Pt_Qty);
            ora.AddParameters(":pt_price", tm.Pt_Price);
            ora.AddParameters(":pt_amount", tm.Pt_Amount);
            ora.AddParameters(":remark", tm.Remark);
            ora.AddParameters(":status", tm.Status);
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// Leaves the pt_ columns out of the insert and never reads tm.pm2, so pm2 may be null
        /// here.
        /// </summary>
        public static bool Insert_Sparate(IDataProvider ora, Trans_M tm)
        {
            ora.Sql = "insert into trans_m(tra_no,p_no,p_qty,p_price,p_amount,tra_date,remark,status) "
                    + "values(:tra_no,:p_no,:p_qty,:p_price,:p_amount,trunc(sysdate),:remark,:status)";
            ora.AddParameters(":tra_no", tm.Tra_No);
            ora.AddParameters(":p_no", tm.pm1.P_No);
            ora.AddParameters(":p_qty", tm.P_Qty);
            ora.AddParameters(":p_price", tm.P_Price);
            ora.AddParameters(":p_amount", tm.P_Amount);
            ora.AddParameters(":remark", tm.Remark);
            ora.AddParameters(":status", tm.Status);
            return ora.ExecuteSQLString();
        }
        /// <summary>
        /// between includes both ends. Because tra_date is stored truncated to midnight, a d1 with
        /// a time of day excludes transfers made on d1 itself, while a d2 with a time still
        /// includes its day.
        /// </summary>
        public static List<Trans_M> SelectByDate(DateTime d1, DateTime d2, string status)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select tra_no,p_no,p_qty,p_price,p_amount,pt_no,pt_qty,pt_price,pt_amount,tra_date,remark,status  "
                    + "from trans_m where tra_date between :d1 and :d2 and status = :status order by tra_no";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            ora.AddParameters(":status", status);
            return CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Trans_M> SelectByDatePm(DateTime d1, DateTime d2, Product_M pm1, string status)
        {

            // Loads every transfer matching the range and status, then keeps those whose first
            // product number equals pm1.P_No. The pm1 argument must be non-null.
            List<Trans_M> tmsall = SelectByDate(d1, d2, status);

            List<Trans_M> listall = new List<Trans_M>();

            for (int i = 0; i <= tmsall.Count - 1; i++)
            {
                if (tmsall[i].pm1.P_No == pm1.P_No)
                {
                    listall.Add(tmsall[i]);
                }
            }
            return listall;
        }
        /// <summary>
        /// Same as SelectByDatePm, but matches the target product pm2; a row without pm2 does not match.
        /// </summary>
        public static List<Trans_M> SelectByDatePm2(DateTime d1, DateTime d2, Product_M pm1, string status)
        {

            List<Trans_M> tmsall = SelectByDate(d1, d2, status);

            List<Trans_M> listall = new List<Trans_M>();

            for (int i = 0; i <= tmsall.Count - 1; i++)
            {
                if (tmsall[i].pm2?.P_No == pm1.P_No)
                {
                    listall.Add(tmsall[i]);
                }
            }
            return listall;
        }
    }
}
