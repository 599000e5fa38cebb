/*
 * Looks up product_c4_m records by category, by code, or by partial model or name text, all
 * read-only through providers from CreateOracleHQ. Each row read also fetches its category through
 * Kind_Info_2.SelectbyKind_2_No, so a search that returns many rows runs that many further
 * queries. The two text searches build the same pattern and differ only in the column they match.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Interface;
using Components.Basic;

namespace Components.Business
{
    public class Product_C4_M:DataEntryBase<Product_C4_M>
    {
        #region 构造方法
        public Product_C4_M()
        { }
        public Product_C4_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // The category key is read from the Kind_2_no column. A DBNull there makes the cast
            // throw before the lookup runs.
            kind_2_info = Basic.Kind_Info_2.SelectbyKind_2_No((string)table.Rows[rowIndex]["Kind_2_no"]);

        }
        #endregion

        #region 属性
        public Basic.Kind_Info_2 kind_2_info { get; set; } //类别

        public string C4_No { get; set; }//品号
        public string C4_Modle { get; set; }//品牌
        public string C4_Name { get; set; }//品名
        public decimal Pur_Price { get; set; }//进价
        public decimal Msrp_Price { get; set; }//售价
        public string Remark { get; set; }//备注
        #endregion
        /// <summary>
        /// Exact match on kind_2_no, with no pattern and no upper-casing, unlike the two text
        /// searches below.
        /// </summary>
        public static List<Product_C4_M> SelectbyKindNo_2(string kind_2_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_2_no,c4_no,c4_modle,c4_name,pur_price,msrp_price,remark " +
                       "from product_c4_m where kind_2_no = :kind_2_no order by c4_no";
            ora.AddParameters(":kind_2_no",kind_2_no);
            return DataProvider.Entity.DataEntityBase<Product_C4_M>.CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// The column and the text are upper-cased before matching and the text is wrapped in %, so
        /// "ab" is sent as "%AB%" and finds any model containing AB. Results sort by name, not number.
        /// </summary>
        public static List<Product_C4_M> SelectbyLIKE(string _c4_modle)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_2_no,c4_no,c4_modle,c4_name,pur_price,msrp_price,remark " +
                      "from product_c4_m where upper(C4_Modle) like :C4_modle order by c4_name";
            // A null argument throws at ToUpper. An empty string becomes "%%", which matches every
            // row whose model is not null.
            ora.AddParameters(":C4_modle","%"+_c4_modle.ToUpper()+"%");
            return DataProvider.Entity.DataEntityBase<Product_C4_M>.CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Same as SelectbyLIKE, but matches the upper-cased text against the upper-cased C4_name.
        /// </summary>
        public static List<Product_C4_M> SelectbyLIKE_NAME(string _C4_name)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_2_no,c4_no,c4_modle, c4_name,pur_price,msrp_price,remark " +
                      "from product_c4_m where UPPER(C4_name) like :C4_name order by c4_name";
            // Null input throws here too, and an empty string matches every row that has a name.
            ora.AddParameters(":C4_name","%"+_C4_name.ToUpper()+"%");
            return DataProvider.Entity.DataEntityBase<Product_C4_M>.CreateInstances(ora.ExecuteDataTable());
        }
        /// <summary>
        /// Exact match on C4_no, with no pattern or upper-casing applied.
        /// </summary>
        public static Product_C4_M SelectbyC4NO(string _C4_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_2_no,c4_no,c4_modle,c4_name,pur_price,msrp_price,remark " +
                     "from product_c4_m where C4_no = :C4_no ";
            ora.AddParameters(":C4_no",_C4_no);
            return DataProvider.Entity.DataEntityBase<Product_C4_M>.CreateInstance(ora.ExecuteDataTable());
        }

    }
}
