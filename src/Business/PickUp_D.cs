/*
 * Maps lines of the pickup_d table, each linking a pickup header to a product and a quantity. The
 * row constructor loads both the PickUp_M and the Product_M for its row, so reading n lines runs
 * 2n more queries. Insert takes both keys from those two objects, so they must be set first.
 */
using System.Collections.Generic;
using System.Data;
using Interface;
namespace Components.Business
{
    public class PickUp_D:DataEntryBase<PickUp_D>
    {
        public PickUp_D()
        { }
        public PickUp_D(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            pickup_m = PickUp_M.SelectByPUno((string)table.Rows[rowIndex]["Pu_No"]);
            pm = Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
        }
        #region 属性
        public PickUp_M pickup_m { get; set; }
        public Product_M pm { get; set; }
        public decimal p_qty { get; set; }
        #endregion
        public static bool Insert(IDataProvider ora, PickUp_D pd)
        {
            ora.Sql = "insert into pickup_d(pu_no,p_no,p_qty) values(:pu_no,:p_no,:p_qty)";
            ora.AddParameters(":pu_no",pd.pickup_m.PU_No);
            ora.AddParameters(":p_no",pd.pm.P_No);
            ora.AddParameters(":p_qty",pd.p_qty);
            return ora.ExecuteSQLString();
        }
        public static List<PickUp_D> SelectByPuNo(string puno)
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select pu_no,p_no,p_qty from pickup_d where pu_no = :pu_no";
            ora.AddParameters(":pu_no",puno);
            // The query has no order by, so lines for the same pickup come back in no set order.
            return DataProvider.Entity.DataEntityBase<Business.PickUp_D>.CreateInstances(ora.ExecuteDataTable());
        }
    }
}
