/*
 * Maps rows of kind_info_1, the sub-items of a kind, to Kind_Info_1 objects. Each object built
 * from a row also carries its parent Kind_Info, loaded by key in the row constructor. Kind_Info_2
 * in turn loads its parent through SelectbyKind_1_No. Every method opens its own provider and uses
 * the base class helpers to build results.
 */
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Basic
{
    /// <summary>
    /// Kind_Info_1.cs 的摘要描述
    /// Data Entity for table [Kind_Info_1]
    /// </summary>
    public  class Kind_Info_1 : DataEntryBase<Kind_Info_1>
    {
        #region 建構
        public Kind_Info_1(){}
        public Kind_Info_1(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            // Runs one separate query per row, so a list of 8 rows built through this constructor
            // costs 1 + 8 = 9 queries. The Kind_no value must be a string; a DBNull in that column
            // makes the cast throw InvalidCastException. DataRow name lookup ignores case, so the
            // lower-case select list still matches.
            this.kind_info = Kind_Info.SelectByKindNo((string)table.Rows[rowIndex]["Kind_no"]);
        }

        #endregion

        #region 欄位設定
        /// <summary>
        /// 類別
        /// </summary>
        public Kind_Info kind_info { get; set; }
        /// <summary>
        /// 單號
        /// </summary>
        public string Kind_1_No { get; set; }
        /// <summary>
        /// 名稱
        /// </summary>
        public string Kind_1_Name { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 查詢所有類別細目
        /// </summary>
        public static List<Kind_Info_1> SelectbyAll()
        {
            IDataProvider ora = CreateOracleHQ();
            // Sorts by name, unlike SelectbyKindNo, which sorts by kind_1_no.
            ora.Sql = "select kind_no,kind_1_no,kind_1_name from kind_info_1 order by kind_1_name";
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 查詢類別細目(by no)
        /// </summary>
        public static List<Kind_Info_1> SelectbyKindNo(string kindno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,kind_1_no,kind_1_name from kind_info_1 where kind_no = :kind_no order by kind_1_no";
            ora.AddParameters(":kind_no", kindno);
            return CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 查詢類別細目(by no)
        /// </summary>
        public static Kind_Info_1 SelectbyKind_1_No(string kind_1_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,kind_1_no,kind_1_name from kind_info_1 where kind_1_no = :kind_1_no ";
            ora.AddParameters(":kind_1_no", kind_1_no);
            return CreateInstance(ora.ExecuteDataTable());
        }

        #endregion
    }
}
