/*
 * Helpers for the two ODBC data sources every test shares, for SQLite files opened by path, and
 * for per-name temp folders. Because all test classes reset and write the same data sources,
 * registry keys and folders, the assembly attribute below turns off xUnit's parallel running of
 * test classes.
 */
using System.Data;
using Prism.Common.DatabaseLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Prism.Tests
{
    /// <summary>
    /// Empties and fills the stand-in databases (ODBCINI must name the setup script's odbc.ini).
    /// </summary>
    internal static class TestDb
    {
        /// <summary>
        /// Data source names passed as DSN; Reset's sqlite_master query shows both are SQLite
        /// databases.
        /// </summary>
        public const string Issdb = "Issdb";
        public const string Reports = "ETReporterV1";

        public static void Reset()
        {
            foreach (string dsn in new[] { Issdb, Reports })
            {
                // Lists user tables from sqlite_master, skipping SQLite's internal sqlite_ tables,
                // and empties each while keeping its schema, so rows seeded by an earlier test
                // never carry over.
                foreach (DataRow row in Table(dsn, "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'").Rows)
                {
                    Exec(dsn, "DELETE FROM " + row[0]);
                }
            }
        }

        public static void Exec(string dsn, params string[] sqls)
        {
            foreach (string sql in sqls)
            {
                // Statements run one at a time, each through its own call, in the order given.
                Database.ExecuteNonQuery(sql, DatabaseType.Odbc, new DatabaseParams { DSN = dsn });
            }
        }

        public static DataTable Table(string dsn, string sql)
        {
            return Database.GetDataTable(sql, DatabaseType.Odbc, new DatabaseParams { DSN = dsn });
        }

        /// <summary>
        /// A fresh folder under the temp folder.
        /// </summary>
        public static string Folder(string name)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prism-tests", name);
            if (System.IO.Directory.Exists(path))
            {
                // Deleting with true removes the contents as well; every instance of a test class
                // passes the same name, so files from earlier tests are dropped.
                System.IO.Directory.Delete(path, true);
            }
            System.IO.Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Runs SQL on an SQLite database file, creating it.
        /// </summary>
        public static void ExecFile(string path, params string[] sqls)
        {
            using (System.Data.Odbc.OdbcConnection connection = new System.Data.Odbc.OdbcConnection("Driver=SQLite3;Database=" + path))
            {
                connection.Open();
                foreach (string sql in sqls)
                {
                    // All statements share this one connection and run in the order given.
                    new System.Data.Odbc.OdbcCommand(sql, connection).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The first column of each row of a query on an SQLite database file.
        /// </summary>
        public static string[] Rows(string path, string sql)
        {
            System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
            using (System.Data.Odbc.OdbcConnection connection = new System.Data.Odbc.OdbcConnection("Driver=SQLite3;Database=" + path))
            {
                connection.Open();
                // A NULL first column comes back as an empty string, since DBNull.ToString returns
                // "".
                using (System.Data.Odbc.OdbcDataReader reader = new System.Data.Odbc.OdbcCommand(sql, connection).ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader[0].ToString());
            }
            return rows.ToArray();
        }

        public static string Scalar(string dsn, string sql)
        {
            return Database.ExecuteScalar(sql, DatabaseType.Odbc, new DatabaseParams { DSN = dsn });
        }
    }
}
