/*
 * Maps rows of kind_info_2, the level below kind_info_1, to Kind_Info_2 objects. Each object holds
 * its parent Kind_Info_1, loaded in the row constructor.
 */
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Basic
{
    /// <summary>
    /// Kind_Info_2.cs 的摘要描述
    /// Data Entity for table [Kind_Info_2]
    /// </summary>
    public  class Kind_Info_2 : DataEntryBase<Kind_Info_2>
    {
        #region 建構
        public Kind_Info_2(){}
        public Kind_Info_2(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Chains two lookups per row, because building the Kind_Info_1 also loads its
            // Kind_Info. So 5 rows built through this constructor cost 1 + 5 × 2 = 11 queries.
            // Kind_1_no must be present and non-null, or the string cast throws.
            this.kind_info_1 = Kind_Info_1.SelectbyKind_1_No((string)table.Rows[rowIndex]["Kind_1_no"]);
        }

        #endregion
         #region 欄位設定
        /// <summary>
        /// 類別細目
        /// </summary>
        public Kind_Info_1 kind_info_1 { get; set;}
        /// <summary>
        /// 單號
        /// </summary> 
        public string Kind_2_No { get; set;}
        /// <summary>
        /// 名稱
        /// </summary>
        public string Kind_2_Name { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 查詢類別細目(by no)
        /// </summary>
        public static List<Kind_Info_2> SelectbyKindNo_1(string kind_1_no)
        {
            IDataProvider ora = CreateOracleHQ();
            // Returns the children of one kind_1_no, ordered by kind_2_no.
            ora.Sql = "select kind_1_no,kind_2_no,kind_2_name from kind_info_2 where kind_1_no = :kind_1_no order by kind_2_no";
            ora.AddParameters(":kind_1_no", kind_1_no);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 查詢類別細目(by no)
        /// </summary>
        public static Kind_Info_2 SelectbyKind_2_No(string kind_2_no)
        {
            IDataProvider ora = CreateOracleHQ();
            // Single-row lookup by the kind_2_no key.
            ora.Sql = "select kind_1_no,kind_2_no,kind_2_name from kind_info_2 where kind_2_no = :kind_2_no ";
            ora.AddParameters(":kind_2_no", kind_2_no);
            return CreateInstance(ora.ExecuteDataTable());
        }
        #endregion
    }
}
