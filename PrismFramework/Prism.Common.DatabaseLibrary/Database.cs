using System.Data;
using System.Data.Odbc;
using System.IO;

namespace Prism.Common.DatabaseLibrary
{
    /// <summary>
    /// Runs SQL on the database that the DSN of the parameters names, through ODBC.
    /// </summary>
    public static class Database
    {
        public static OdbcConnection OpenConnection(DatabaseParams dbParams)
        {
            return Open("DSN=" + dbParams.DSN);
        }

        /// <summary>
        /// Opens a database file without a DSN, creating it when it does not exist.
        /// </summary>
        internal static OdbcConnection OpenDatabaseFile(string path)
        {
            return Open("Driver=SQLite3;Database=" + LocalPath(path));
        }

        /// <summary>
        /// The path with the separators of this system.
        /// </summary>
        internal static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static OdbcConnection Open(string connectionString)
        {
            OdbcConnection connection = new OdbcConnection(connectionString);
            connection.Open();
            return connection;
        }

        public static DataTable GetDataTable(string sql, DatabaseType type, DatabaseParams dbParams)
        {
            DataTable table = new DataTable();
            using (OdbcConnection connection = OpenConnection(dbParams))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(sql, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        public static DataTable GetDataTable(DatabaseParams dbParams)
        {
            return GetDataTable(dbParams.SqlQry, dbParams.DatabaseType, dbParams);
        }

        public static int ExecuteNonQuery(string sql, DatabaseType type, DatabaseParams dbParams)
        {
            using (OdbcConnection connection = OpenConnection(dbParams))
            using (OdbcCommand command = new OdbcCommand(sql, connection))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// With closeConnection the connection closes with the returned reader.
        /// </summary>
        public static IDataReader ExecuteReader(string sql, DatabaseType type, DatabaseParams dbParams, bool closeConnection)
        {
            OdbcCommand command = new OdbcCommand(sql, OpenConnection(dbParams));
            return command.ExecuteReader(closeConnection ? CommandBehavior.CloseConnection : CommandBehavior.Default);
        }

        public static IDataReader ExecuteReader(DatabaseParams dbParams)
        {
            return ExecuteReader(dbParams.SqlQry, dbParams.DatabaseType, dbParams, true);
        }

        /// <summary>
        /// The first column of the first row as text; null when there is no row.
        /// </summary>
        public static string ExecuteScalar(string sql, DatabaseType type, DatabaseParams dbParams)
        {
            using (OdbcConnection connection = OpenConnection(dbParams))
            using (OdbcCommand command = new OdbcCommand(sql, connection))
            {
                object result = command.ExecuteScalar();
                return result == null ? null : result.ToString();
            }
        }
    }
}
