using System.Data;

namespace Interface
{
    /// <summary>
    /// One statement at a time against the database: set Sql, add its parameters, then run it.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Setting it starts a new statement, so the parameters of the last one are dropped.
        /// </summary>
        string Sql { get; set; }

        void AddParameters(string name, object value);

        DataTable ExecuteDataTable();

        /// <summary>
        /// True when the statement ran, false when the database refused it.
        /// </summary>
        bool ExecuteSQLString();

        int ExecuteNonQuery();

        /// <summary>
        /// Opens the connection and keeps it for the calls that follow; the caller owns it.
        /// </summary>
        void OpenConnection();
    }
}
