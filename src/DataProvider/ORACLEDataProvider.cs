using System;
using System.Data;
using System.Data.Common;
using Interface;

namespace DataProvider
{
    /// <summary>
    /// Runs statements through the ADO.NET factory registered as "Oracle.ManagedDataAccess.Client"
    /// (the host registers it), on the connection string of the environment setting
    /// ORACLEDataProvider.
    /// </summary>
    public class ORACLEDataProvider : IDataProvider
    {
        readonly DbProviderFactory factory = DbProviderFactories.GetFactory("Oracle.ManagedDataAccess.Client");
        readonly DbConnection connection;
        DbCommand command;

        public ORACLEDataProvider()
        {
            connection = factory.CreateConnection();
            connection.ConnectionString = Environment.GetEnvironmentVariable("ORACLEDataProvider");
        }

        public string Sql
        {
            get { return command == null ? null : command.CommandText; }
            set
            {
                command = factory.CreateCommand();
                command.Connection = connection;
                command.CommandText = value;
                // Oracle's client binds by position unless told otherwise; these statements bind by name.
                command.GetType().GetProperty("BindByName")?.SetValue(command, true);
            }
        }

        /// <summary>
        /// The name is kept as given (":dlv_no"); null is sent as DBNull.
        /// </summary>
        public void AddParameters(string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public void OpenConnection()
        {
            connection.Open();
        }

        public DataTable ExecuteDataTable()
        {
            return Run(() =>
            {
                DataTable table = new DataTable();
                using (DbDataReader reader = command.ExecuteReader())
                    table.Load(reader);
                return table;
            });
        }

        public int ExecuteNonQuery()
        {
            return Run(command.ExecuteNonQuery);
        }

        public bool ExecuteSQLString()
        {
            try
            {
                ExecuteNonQuery();
                return true;
            }
            catch (DbException)
            {
                return false;
            }
        }

        /// <summary>
        /// A connection the caller opened stays open; otherwise it is opened for this call only.
        /// </summary>
        T Run<T>(Func<T> call)
        {
            if (connection.State == ConnectionState.Open)
                return call();
            connection.Open();
            try
            {
                return call();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
