/*
 * Lists the shipping methods from ship_method and finds one by number, which is how the Sale_M row
 * constructor fills its ship_method.
 */
using System.Collections.Generic;
using Interface;
using System.Data;

namespace Components.Business
{
    public class Ship_Method:DataEntryBase<Ship_Method>
    {
        public Ship_Method()
        { }
        public Ship_Method(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
        }
        #region 属性
        public string Ship_No { get; set; }
        public string Ship_Name { get; set; }
        #endregion
        public static List<Ship_Method> SelectByAll()
        {
            IDataProvider ora = CreateOracleHQ();
            ora.Sql = "select ship_no,ship_name from ship_method order by ship_no";
            return DataProvider.Entity.DataEntityBase<Ship_Method>.CreateInstances(ora.ExecuteDataTable());

        }
        /// <summary>
        /// Scans the full list instead of querying one row. An unknown shipno returns a new, empty
        /// Ship_Method rather than null. If numbers repeat, the last match is kept.
        /// </summary>
        public static Ship_Method SelectByShipNo(string shipno)
        {
            Ship_Method sm = new Ship_Method();
            List<Ship_Method> lsm = SelectByAll();
            for (int i = 0; i <= lsm.Count - 1; i++)
            {
                if (lsm[i].Ship_No == shipno) sm = lsm[i];
            }
            return sm;
        }
    }
}
