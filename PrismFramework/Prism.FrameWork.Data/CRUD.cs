/*
 * Opens a database file once in the constructor and keeps that connection open for reads until
 * Dispose; ODBC failures while opening or reading come back as CrudException, with the path or the
 * SQL as message and the original error as inner exception, and WriteToFile can log them.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using Prism.Common.DatabaseLibrary;
using Prism.Common.ErrorLogger;

namespace Prism.FrameWork.Data
{
    /// <summary>
    /// Reads a result database file.
    /// </summary>
    public class CRUD : IDisposable
    {
        private readonly OdbcConnection connection;

        public CRUD(string databasePath)
        {
            try
            {
                connection = Database.OpenDatabaseFile(databasePath);
            }
            catch (OdbcException ex)
            {
                throw new CrudException("Cannot open " + databasePath, ex);
            }
        }

        public DataTable DataTable(string sql)
        {
            DataTable table = new DataTable();
            try
            {
                using (OdbcDataAdapter adapter = new OdbcDataAdapter(sql, connection))
                {
                    adapter.Fill(table);
                }
            }
            catch (OdbcException ex)
            {
                // Only OdbcException is wrapped; other errors pass through unchanged.
                throw new CrudException(sql, ex);
            }
            return table;
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }

    /// <summary>
    /// A failed read of a result database.
    /// </summary>
    public class CrudException : Exception
    {
        public CrudException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Logs the error to Logs\Crud.log beside the program.
        /// </summary>
        public void WriteToFile()
        {
            // ErrorLog creates the Logs folder; only Module is set, so the Application and
            // ReportType fields stay empty.
            new ErrorLog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "Crud.log")) { Module = "CRUD" }.LogErrorInfo(this);
        }
    }
}
