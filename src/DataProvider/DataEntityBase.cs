using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Interface;

namespace DataProvider.Entity
{
    /// <summary>
    /// Builds entities from the rows of a query: each property whose name matches a column of the
    /// row, in any case, takes that column's value.
    /// </summary>
    public abstract class DataEntityBase<T> where T : DataEntityBase<T>
    {
        public DataEntityBase() { }

        /// <summary>
        /// Private setters are filled too. A DBNull leaves the property at its default.
        /// </summary>
        public DataEntityBase(DataTable table, int rowIndex)
        {
            DataRow row = table.Rows[rowIndex];
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !table.Columns.Contains(property.Name) || row.IsNull(property.Name))
                    continue;
                property.SetValue(this, Convert.ChangeType(row[property.Name], property.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Makes the provider class DataProvider.name, e.g. "ORACLEDataProvider".
        /// </summary>
        public static IDataProvider CreateDataProvider(string name)
        {
            return (IDataProvider)Activator.CreateInstance(Type.GetType("DataProvider." + name, true));
        }

        /// <summary>
        /// The first row as an entity, or null when the table has no rows.
        /// </summary>
        public static T CreateInstance(DataTable table)
        {
            return table.Rows.Count == 0 ? null : Create(table, 0);
        }

        /// <summary>
        /// One entity a row, each built through T's (DataTable, int) constructor so that its
        /// related lookups run.
        /// </summary>
        public static List<T> CreateInstances(DataTable table)
        {
            List<T> list = new List<T>();
            for (int i = 0; i < table.Rows.Count; i++)
                list.Add(Create(table, i));
            return list;
        }

        static T Create(DataTable table, int rowIndex)
        {
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions,
                null, new object[] { table, rowIndex }, null);
        }
    }
}
