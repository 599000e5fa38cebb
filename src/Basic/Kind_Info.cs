/*
 * Maps rows of the kind_info table to Kind_Info objects and back. The read methods open their own
 * provider through CreateOracleHQ and turn the returned DataTable into objects with the base class
 * helpers. Insert and Update instead run on a provider the caller passes in, so the caller decides
 * which connection they go through. Kind_Info_1 calls SelectByKindNo when it builds each of its
 * rows.
 */
using System.Collections.Generic;
using System.Data;
using Interface;

namespace Components.Basic
{
    /// <summary>
    /// Kind_Info.cs 的摘要描述
    /// Data Entity for table [Kind_Info]
    /// </summary>
    public  class Kind_Info : DataEntryBase<Kind_Info>
    {
        public Kind_Info(){}
        public Kind_Info(DataTable table, int rowIndex)
            : base(table, rowIndex)
        { }
        /// <summary>
        /// 單號,PK
        /// </summary>
        public string Kind_No { get; set; }	
        /// <summary>
        /// 名稱
        /// </summary>
        public string Kind_Name { get; set; }
        /// <summary>
        /// 科目
        /// </summary>
        public string Kind_Acct { get; set; }

        /// <summary>
        /// 新增資料
        /// </summary>
        public static bool Insert(IDataProvider ora, Kind_Info ki)
        {
            // All three columns are written from the object, and the values are bound as named
            // parameters rather than spliced into the SQL text.
            ora.Sql = "insert into kind_info(kind_no,kind_name,kind_acct) values(:kind_no,:kind_name,:kind_acct)";
            ora.AddParameters(":kind_no", ki.Kind_No);
            ora.AddParameters(":kind_name", ki.Kind_Name);
            ora.AddParameters(":kind_acct", ki.Kind_Acct);
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// 依據類別之代碼修改類別名稱
        /// </summary>
        public static bool Update(IDataProvider ora, Kind_Info ki)
        {
            // Only kind_name changes; kind_acct is left as it is, and kind_no serves only to find
            // the row.
            ora.Sql = "update kind_info set kind_name = :kind_name where kind_no = :kind_no";
            ora.AddParameters(":kind_no", ki.Kind_No);
            ora.AddParameters(":kind_name", ki.Kind_Name);           
            return ora.ExecuteSQLString();
        }

        /// <summary>
        /// 查詢所有類別
        /// </summary>
        public static List<Kind_Info> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            // Ordered by kind_no so lists come back in code order.
            ora.Sql = "select kind_no,kind_name,kind_acct from kind_info order by kind_no";
            return  CreateInstances(ora.ExecuteDataTable());
        }

        /// <summary>
        /// 依據類別代碼查詢類別
        /// </summary>
        public static Kind_Info SelectByKindNo(string kind_no)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select kind_no,kind_name,kind_acct from kind_info where kind_no = :kind_no";
            ora.AddParameters(":kind_no", kind_no);
            return CreateInstance(ora.ExecuteDataTable()); 
        }

        /// <summary>
        /// 依據類別科目查詢類別
        /// </summary>
        public static Kind_Info SelectByKindAcct(string kind_acct)
        {
            IDataProvider ora = CreateOracleHQ();
            // Looks up by account rather than by key; the result is a single instance built from
            // whatever rows match.
            ora.Sql = "select kind_no,kind_name,kind_acct from kind_info where kind_acct = :kind_acct";
            ora.AddParameters(":kind_acct", kind_acct);
            return CreateInstance(ora.ExecuteDataTable());
        }

    }
}
