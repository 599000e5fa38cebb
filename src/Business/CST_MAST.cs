/*
 * Handles the customer master table cst_mast: adding and editing customers, fetching one or all of
 * them, and listing customers that have work_m or cust_invoice_m rows in given states. Insert and
 * Update use a provider given by the caller. Every select builds its own provider, some through
 * CreateOracleProvider and some through CreateOracleHQ. NewOrderNo also lives here and returns the
 * result of the database function sf_water_no in the Cst_No field. The account and summary classes
 * call SelectByCstNo for each row they load.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Interface;
using Components;

namespace Components.Business
{
    public class Cst_Mast : DataEntryBase<Cst_Mast>
    {
        public Cst_Mast() { }
        public Cst_Mast(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        public string Cst_No { get; set; }
        public string Cst_Name { get; set; }
        public string Cst_Addr { get; set; }
        public string Cst_Abbr { get; set; }
        public string Zip_Code { get; set; }
        public string Tel_No { get; set; }
        public DateTime Edit_Date { get; set; }
        public string Remark { get; set; }
        public string Iphone { get; set; }
        public string Cst_Company { get; set; }
        public string invoice_no { get; set; }
        public string Price_Code { get; set; }
        //取的新销售单
        public static Cst_Mast NewOrderNo(string code)
        {
            IDataProvider ora;
            ora = CreateOracleProvider();
            // The function's result is aliased cst_no so that it lands in Cst_No of the returned
            // object; no customer row is read.
            ora.Sql = "select sf_water_no(:code) as cst_no from dual";
            ora.AddParameters(":code", code);
            return Cst_Mast.CreateInstance(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Writes today's date with the time cut off into date_time. Edit_Date and invoice_no are
        /// not stored. Cst_No must already be set on cm by the caller.
        /// </summary>
        public static bool Insert(IDataProvider ora, Cst_Mast cm)
        {
            ora.Sql = "insert into cst_mast(cst_no,cst_name,cst_abbr,cst_addr,zip_code,tel_no,date_time,remark,iphone,cst_company,price_code) values(:cst_no,:cst_name,:cst_abbr,:cst_addr,:zip_code,:tel_no,trunc(sysdate),:remark,:iphone,:cst_company,:price_code)";
            ora.AddParameters(":cst_no", cm.Cst_No);
            ora.AddParameters(":cst_name", cm.Cst_Name);
            ora.AddParameters(":cst_abbr", cm.Cst_Abbr);
            ora.AddParameters(":cst_addr", cm.Cst_Addr);
            ora.AddParameters(":zip_code", cm.Zip_Code);
            ora.AddParameters(":tel_no", cm.Tel_No);
            ora.AddParameters(":remark", cm.Remark);
            ora.AddParameters(":iphone", cm.Iphone);
            ora.AddParameters(":cst_company", cm.Cst_Company);
            ora.AddParameters(":price_code", cm.Price_Code);
            return ora.ExecuteSQLString();
        }
        /// <summary>
        /// Overwrites every editable column of the customer whose number is cm.Cst_No, so fields
        /// left null on cm become null in the table, and it stamps edit_date with today's date. A
        /// Cst_No that matches no row changes nothing.
        /// </summary>
        public static bool Update(IDataProvider ora,Cst_Mast cm)
        {
            ora.Sql = "update cst_mast set cst_name = :cst_name, cst_abbr = :cst_abbr,cst_addr = :cst_addr,zip_code = :zip_code,tel_no = :tel_no,edit_date =trunc(sysdate),remark = :remark,iphone = :iphone,cst_company =:cst_company,price_code = :price_code where cst_no = :cst_no";
            ora.AddParameters(":cst_no", cm.Cst_No);
            ora.AddParameters(":cst_name", cm.Cst_Name);
            ora.AddParameters(":cst_abbr", cm.Cst_Abbr);
            ora.AddParameters(":cst_addr", cm.Cst_Addr);
            ora.AddParameters(":zip_code", cm.Zip_Code);
            ora.AddParameters(":tel_no", cm.Tel_No);
            ora.AddParameters(":remark", cm.Remark);
            ora.AddParameters(":iphone", cm.Iphone);
            ora.AddParameters(":cst_company", cm.Cst_Company);
            ora.AddParameters(":price_code", cm.Price_Code);
            return ora.ExecuteSQLString();
        }
        public static Cst_Mast SelectByCstNo(string cstno)
        {
            IDataProvider ora;
            ora = CreateOracleProvider();
            // Both Cst_Account_D and Cst_Account_S call this once for every row they map.
            ora.Sql = "select cst_no,cst_name,cst_abbr,cst_addr,zip_code,tel_no,edit_date,remark,iphone,cst_company,price_code from cst_mast where cst_no = :cstno";
            ora.AddParameters(":cstno", cstno);
            return Cst_Mast.CreateInstance(ora.ExecuteDataTable());
        }
        public static List<Cst_Mast> SelectByCstAll()
        {
            IDataProvider ora;
            ora = CreateOracleProvider();
            // Returns cst_name with '--' and the customer number appended: name Acme with number
            // C001 gives 'Acme--C001'. Cst_Name in these objects is therefore a display label, not
            // the stored name.
            ora.Sql = "select cst_no,cst_name||'--'||cst_no as cst_name,cst_abbr,cst_addr,zip_code,tel_no,edit_date,remark,iphone,cst_company,price_code from cst_mast order by cst_name";
            return Cst_Mast.CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Cst_Mast> SelectByCst_Code(string p_code)
        {
            IDataProvider ora;
            ora = CreateOracleProvider();
            // Uses the same label form as SelectByCstAll, limited to customers with the given
            // price_code.
            ora.Sql = "select cst_no,cst_name||'--'||cst_no as cst_name,cst_abbr,cst_addr,zip_code,tel_no,edit_date,remark,iphone,cst_company,price_code from cst_mast where price_code = :price_code order by cst_name";
            ora.AddParameters(":price_code",p_code);
            return Cst_Mast.CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Cst_Mast> SelectByCstNeedInvoice()
        {
            IDataProvider ora;
            ora = CreateOracleProvider();   //普通查询
            // Returns customers with at least one work_m row whose confirm_mark is 'Y' or 'I' and
            // whose invoice_mark is 'N'. The grouping gives one row per customer, and only the
            // number and name are filled.
            ora.Sql = "select c.cst_no,c.cst_name from cst_mast c, work_m m where m.confirm_mark in ('Y','I')  and m.invoice_mark = 'N' and m.cst_no = c.cst_no group by c.cst_no, c.cst_name order by c.cst_no";   //普通查询
            return Cst_Mast.CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Cst_Mast> SelectByNoPay()
        {
            IDataProvider ora;
            ora = CreateOracleHQ();
            // Returns customers with at least one cust_invoice_m row whose paid_mark is 'N', one
            // row each.
            ora.Sql = "select m.cst_no,m.cst_name from cst_mast m,cust_invoice_m d where paid_mark ='N' and d.cst_no = m.cst_no group by m.cst_no,m.cst_name order by m.cst_no";
            return Cst_Mast.CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Cst_Mast> SelectbyWorking()
        {
            IDataProvider ora;
            ora = CreateOracleHQ();
            // Returns customers with a work_m row whose confirm_mark is 'S'; distinct removes
            // repeats, and only the number and name are filled.
            ora.Sql = "select distinct(m.cst_no),cst_name  from cst_mast c,work_m m   where c.cst_no = m.cst_no and confirm_mark = 'S' order by m.cst_no"; //普通查询
            return Cst_Mast.CreateInstances(ora.ExecuteDataTable());
        }
       }
}
