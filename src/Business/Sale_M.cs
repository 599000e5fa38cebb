/*
 * Holds a sale header with a customer name, an address, a date and a shipping method. The row
 * constructor fetches the method by Ship_No, which reads the whole ship_method table for each row.
 */
using System;
using Interface;
using System.Data;

namespace Components.Business
{
    public class Sale_M : DataEntryBase<Sale_M>
    {
        public Sale_M()
        { }
        public Sale_M(DataTable table, int rowIndex)
            : base(table, rowIndex)
        {
            ship_method = Ship_Method.SelectByShipNo((string)table.Rows[rowIndex]["Ship_No"]);
        }
        #region  属性
        public string Sal_No { get; set; }
        public Ship_Method ship_method { get; set; }
        public string Cst_Name { get; set; }
        public string Cst_Addr { get; set; }
        public DateTime date_dime { get; set; }
        #endregion
    }
}
