/*
 * Reads and writes product_m, the product list. When a row is read, the product's kind is loaded
 * through Kind_Info.SelectByKindNo. Insert, Update and Update_CheckYN run on the caller's
 * provider. The selects create their own provider and differ only in their filter: all rows, rows
 * with p_stop = 'N', one kind, or a name pattern. PickUp_D, PickUp_List and Stk_Adj load their
 * product through SelectByPNo, one query per row.
 */
using System.Collections.Generic;
using System.Data;
using Interface;
namespace Components.Business
{
    public class Product_M:DataEntryBase<Product_M>
    {
        public Product_M()
        { }
        public Product_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Runs one kind query per product read. kind_info must also be set before Insert or
            // Update, because both read Kind_No from it.
            kind_info = Basic.Kind_Info.SelectByKindNo((string)table.Rows[rowIndex]["Kind_No"]);
        }
        #region 属性
        public string P_No { get; set; }
        public string P_Name { get; set; }
        public string P_Size { get; set; }
        public string P_Unit { get; set; }
        public decimal P_Price { get; set; }
        public string Remark { get; set; }
        public Basic.Kind_Info kind_info { get; set; }
        public string P_Stop { get; set; }  //是否停用
        public decimal S_Price { get; set; }   //零售价格
        public decimal P_Gst { get; set; }  //GST
        public decimal P_Pst { get; set; }    //PST
        public decimal Price { get; set; }    //服务单价
        public decimal C_Price { get; set; } //成本价格
        public string CK_Status { get; set; }//N表示未核查,Y表示已核查
        public string View_YN { get; set; }//是否显示该产品
        #endregion
        public static bool Insert(IDataProvider ora, Product_M pm)
        {
            // p_stop, ck_status and view_yn are not inserted, so a new row gets the table's
            // defaults or null for them. The filters on p_stop = 'N' leave out any product whose
            // p_stop is null.
            ora.Sql = "insert into product_m(p_no,p_name,p_size,p_unit,p_price," +
                      "remark,kind_no,s_price,price,p_gst,p_pst,c_price) values(:p_no,:p_name,:p_size," +
                      ":p_unit,:p_price,:remark,:kind_no,:s_price,:price,:p_gst,:p_pst,:c_price) ";
            ora.AddParameters(":p_no", pm.P_No);
            ora.AddParameters(":p_name", pm.P_Name);
            ora.AddParameters(":p_size", pm.P_Size);
            ora.AddParameters(":p_unit", pm.P_Unit);
            ora.AddParameters(":p_price", pm.P_Price);
            ora.AddParameters(":remark", pm.Remark);
            ora.AddParameters(":kind_no", pm.kind_info.Kind_No);
            ora.AddParameters(":s_price",pm.S_Price);
            ora.AddParameters(":price",pm.Price);
            ora.AddParameters(":p_gst",pm.P_Gst);
            ora.AddParameters(":p_pst",pm.P_Pst);
            ora.AddParameters(":c_price",pm.C_Price);
            return ora.ExecuteSQLString();
        }
        public static bool Update(IDataProvider ora, Product_M pm)
        {
            // Overwrites every column except ck_status, which only Update_CheckYN changes. The
            // check flag therefore survives ordinary edits.
            ora.Sql = "update product_m set p_name = :p_name,p_size = :p_size,p_unit = :p_unit,p_price = :p_price,remark = :remark, kind_no = :kind_no," +
                      "p_stop = :p_stop,s_price = :s_price,price = :price,p_gst = :p_gst, p_pst = :p_pst,c_price = :c_price, view_yn = :view_yn where p_no = :p_no ";
            ora.AddParameters(":p_no", pm.P_No);
            ora.AddParameters(":p_name", pm.P_Name);
            ora.AddParameters(":p_size", pm.P_Size);
            ora.AddParameters(":p_unit", pm.P_Unit);
            ora.AddParameters(":p_price", pm.P_Price);
            ora.AddParameters(":remark", pm.Remark);
            ora.AddParameters(":kind_no", pm.kind_info.Kind_No);
            ora.AddParameters(":p_stop", pm.P_Stop);
            ora.AddParameters(":s_price", pm.S_Price);
            ora.AddParameters(":price", pm.Price);
            ora.AddParameters(":p_gst", pm.P_Gst);
            ora.AddParameters(":p_pst", pm.P_Pst);
            ora.AddParameters(":c_price", pm.C_Price);
            ora.AddParameters(":view_yn", pm.View_YN);
            return ora.ExecuteSQLString();

        }

        /// <summary>
        /// Writes only ck_status for the given p_no. Every other field on pm is ignored.
        /// </summary>
        public static bool Update_CheckYN(IDataProvider ora, Product_M pm)
        {
            ora.Sql = "update product_m set ck_status = :ck_status where p_no = :p_no ";
            ora.AddParameters(":p_no", pm.P_No);
            ora.AddParameters(":ck_status", pm.CK_Status);
            return ora.ExecuteSQLString();

        }
        public static Product_M SelectByPNo(string pno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select p_no,p_name,p_size,p_unit,p_price,remark,kind_no,p_stop,s_price,price,p_gst,p_pst,c_price,ck_Status,view_yn" +
                      " from product_m  where p_no = :p_no";
            ora.AddParameters(":p_no", pno);
            return DataProvider.Entity.DataEntityBase<Product_M>.CreateInstance(ora.ExecuteDataTable());
        }

        
        public static List<Product_M> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select p_no,p_name,p_size,p_unit,p_price,remark,kind_no,p_stop,s_price,price,p_gst,p_pst,c_price,ck_Status,view_yn from product_m order by kind_no,p_name";
            return DataProvider.Entity.DataEntityBase<Product_M>.CreateInstances(ora.ExecuteDataTable());
        }
        public static List<Product_M> SelectByNoStop()
        {
            IDataProvider ora = CreateOracleHQ();
            // p_stop is left out of the column list, so the results carry no P_Stop value from the
            // database, even though every row matched 'N'.
            ora.Sql = "select p_no,p_name,p_size,p_unit,p_price,remark,kind_no,s_price,price,p_gst,p_pst,c_price,ck_Status,view_yn from product_m where p_stop = 'N' order by kind_no,p_name";
            return DataProvider.Entity.DataEntityBase<Product_M>.CreateInstances(ora.ExecuteDataTable());
            
        }

        public static List<Product_M> SelectByPurchase()
        {
            IDataProvider ora = CreateOracleHQ();
            // p_name comes back joined with p_size as name---size; for example, Bolt and 10mm give
            // Bolt---10mm. Oracle treats a null p_size as empty, giving Bolt---. p_size itself is
            // not selected.
            ora.Sql = "select p_no,p_name||'---'||p_size as p_name,p_unit,p_price,remark,kind_no,s_price,price,p_gst,p_pst,c_price,ck_Status,view_yn from product_m where p_stop = 'N' order by kind_no,p_name";
            
            return DataProvider.Entity.DataEntityBase<Product_M>.CreateInstances(ora.ExecuteDataTable());
            
        }
        
        public static List<Product_M> SelectByKind(string kind_no)
        {
            IDataProvider ora = CreateOracleHQ();
            // Returns only products that are not stopped and that match kind_no.
            ora.Sql = "select p_no,p_name,p_size,p_unit,p_price,remark,kind_no,p_stop,s_price,price,p_gst,p_pst,c_price,ck_Status,view_yn from product_m where kind_no = :kind_no and p_stop = 'N' order by kind_no,p_name";
            ora.AddParameters(":kind_no",kind_no);
            return DataProvider.Entity.DataEntityBase<Product_M>.CreateInstances(ora.ExecuteDataTable());
        }

        public static List<Product_M> SelectByLooking(string p_name)
        {
            IDataProvider ora = CreateOracleHQ();
            // Unlike the Product_C4_M searches, the text is not upper-cased, so matching follows
            // the database's own case rules. Stopped products are included. A null or empty p_name
            // gives "%%", which matches every product that has a name.
            ora.Sql = "select p_no,p_name,p_size,p_unit,p_price,remark,kind_no,p_stop,s_price,price,p_gst,p_pst,c_price,ck_Status,view_yn from product_m where p_name like :p_name order by kind_no,p_name";
            ora.AddParameters(":p_name", "%" + p_name + "%");
            return DataProvider.Entity.DataEntityBase<Product_M>.CreateInstances(ora.ExecuteDataTable());
        }
        
       
    }
}
