/*
 * Stores and reads the product lines of vendor returns in ven_retn_d, joined to their ven_retn_m
 * header for date and vendor. Building a line loads its Ven_Retn_M by Retn_No and its Product_M.
 * The Ven_Retn_M constructor in turn loads a Vender_M and an In_Stk_M, so each line read costs
 * four queries. SelectbyDate_Vender has no SQL of its own: it loads all lines in a date range and
 * filters them by vendor through the loaded header.
 */
using System;
using Interface;
using System.Data;
using DataProvider;
using DataProvider.Entity;
using System.Collections.Generic;

namespace Components.Business
{
    public class Ven_Retn_D : DataEntryBase<Ven_Retn_D>
    {
        public Ven_Retn_D() { }
        public Ven_Retn_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Both casts throw on DBNull, which is why every query here selects retn_no and p_no.
            // The header is fetched again for each line, even when several lines share one return.
            this.ven_retn_m = Components.Business.Ven_Retn_M.SelectBy_RetnNo((string)table.Rows[rowIndex]["Retn_No"]);
            this.pm = Components.Business.Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }
        public Ven_Retn_M ven_retn_m { get; set; }
        public Product_M pm { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
        public decimal Gst { get; set; }
        public decimal Pst { get; set; }
        public decimal Total { get; set; }

        public static bool Insert(IDataProvider ora, Ven_Retn_D vd)
        {
            // vd.ven_retn_m and vd.pm must be set. gst, pst and total are stored as given, not
            // derived from qty and price.
            ora.Sql = "insert into ven_retn_d(retn_no,p_no,qty,price,gst,pst,total) " +
                      "values(:retn_no,:p_no,:qty,:price,:gst,:pst,:total)";
            ora.AddParameters(":retn_no", vd.ven_retn_m.Retn_No);
            ora.AddParameters(":p_no", vd.pm.P_No);
            ora.AddParameters(":qty", vd.Qty);
            ora.AddParameters(":price", vd.Price);
            ora.AddParameters(":gst", vd.Gst);
            ora.AddParameters(":pst", vd.Pst);
            ora.AddParameters(":total", vd.Total);
            return ora.ExecuteSQLString();
        }
        public static List<Ven_Retn_D> SelectbyDate(DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            // between includes both end dates, and lines come ordered by return date.
            ora.Sql = "select m.retn_no,m.ven_no,m.in_no,retn_date,p_no,qty,price,gst,pst,total from ven_retn_d d, ven_retn_m m "
                    + "where m.retn_no = d.retn_no and m.retn_date between :d1 and :d2 order by m.retn_date";
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);
            return CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Ven_Retn_D> SelectbyDate_Vender(DateTime d1, DateTime d2, string vender_no)
        {
            List<Ven_Retn_D> listall = new List<Ven_Retn_D>();
            List<Ven_Retn_D> retns = SelectbyDate(d1, d2);

            for (int i = 0; i <= retns.Count - 1; i++)
            {
                // Depends on each line's header and its vender_m having loaded. The test is an
                // exact, case-sensitive string match.
                if (retns[i].ven_retn_m.vender_m.Vender_No == vender_no)
                {
                    listall.Add(retns[i]);
                }
            }
            return listall;
        }
        public static List<Ven_Retn_D> SelectbyDate_PNo(string pno, DateTime d1, DateTime d2)
        {
            IDataProvider ora = CreateOracleHQ();
            // Same as SelectbyDate, but the product filter runs in the database rather than in
            // memory.
            ora.Sql = "select m.retn_no,m.ven_no,m.in_no,retn_date,p_no,qty,price,gst,pst,total "
                    + "from ven_retn_d d, ven_retn_m m "
                    + "where p_no = :pno and m.retn_no = d.retn_no and m.retn_date between :d1 and :d2 order by m.retn_date";
            ora.AddParameters(":pno", pno);
            ora.AddParameters(":d1", d1);
            ora.AddParameters(":d2", d2);

            return CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Ven_Retn_D> SelectbyPNo(string pno)
        {
            IDataProvider ora = CreateOracleHQ();
            // Has no date bounds: returns every recorded return line for the product, ordered by
            // return date.
            ora.Sql = "select retn_date,d.retn_no,p_no,qty,price,gst,pst,total from ven_retn_d d,ven_retn_m m where p_no = :pno and m.retn_no = d.retn_no order by retn_date";
            ora.AddParameters(":pno", pno);

            return CreateInstances(ora.ExecuteDataTable());
        }
    }
}
