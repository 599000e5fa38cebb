/*
 * Generic base for the entity classes in this program, constrained so each subclass names itself
 * as T. It passes both constructors straight to DataEntityBase and adds two static factories that
 * request the same provider name, ORACLEDataProvider.
 */
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components
{
    public abstract class DataEntryBase<T> : DataEntityBase<T> where T : DataEntryBase<T>
    {
        public DataEntryBase() { }
        public DataEntryBase(DataTable table, int rowIndex) : base(table, rowIndex) { }

        public static Interface.IDataProvider CreateOracleProvider()
        {
            return DataEntityBase<T>.CreateDataProvider("ORACLEDataProvider");
        }

        public static Interface.IDataProvider CreateOracleHQ()
        {
            return DataEntityBase<T>.CreateDataProvider("ORACLEDataProvider");
        }
    }
}
