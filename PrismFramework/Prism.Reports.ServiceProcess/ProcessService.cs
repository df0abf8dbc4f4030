/*
 * Runs one report. It compiles the queue's search text and recreates the result database with an
 * empty Events table. It then searches every archive file in name order, selecting events inside
 * the time range and copying those the filter accepts. Progress reaches the caller through three
 * events, and Cancel, which a progress handler may set, is read before each file is searched.
 * StartReportProcessing wraps the run, logs the outcome and, for a queued report, writes the
 * status to tbl_RptQueue; Config reads settings from tbl_Config.
 */
using System;
using System.Data.Odbc;
using System.IO;
using Prism.Common.DatabaseLibrary;
using Prism.Common.ErrorLogger;
using Prism.Reports.QueueParameters;

namespace Prism.Reports.ServiceProcess
{
    /// <summary>
    /// The report engine: copies the archived events that match a report's search text and time
    /// range into the report's result database, file by file.
    /// </summary>
    public class ProcessService
    {
        /// <summary>
        /// fileNo counts from 1 up to totalCount.
        /// </summary>
        public delegate void Event_On_Service_Processing(int fileNo, int totalCount, string currentFile, ReportStatus status);
        public delegate void Event_On_Service_Processing_Completed(ReportStatus status);
        public delegate void Event_On_Service_Processing_Records(long records);

        /// <summary>
        /// Raised before each archive file is searched; a handler may set Cancel.
        /// </summary>
        public event Event_On_Service_Processing On_Service_Processing;
        /// <summary>
        /// Raised only after every file has been searched, not on cancel or error.
        /// </summary>
        public event Event_On_Service_Processing_Completed On_Service_Processing_Completed;
        /// <summary>
        /// Raised after each archive file with the number of events found so far.
        /// </summary>
        public event Event_On_Service_Processing_Records On_Service_Processing_Records;

        /// <summary>
        /// The select and the insert share this order, because CopyMatchingEvents binds each insert
        /// parameter from the reader column with the same index.
        /// </summary>
        private const string Columns = "LogTime, EventId, LogType, EventType, Domain, EventSource, EventUser, CategoryId, Computer, Description";
        private const string ColumnTypes = "LogTime TEXT, EventId INTEGER, LogType INTEGER, EventType INTEGER, Domain TEXT, EventSource TEXT, EventUser TEXT, CategoryId INTEGER, Computer TEXT, Description TEXT";
        /// <summary>
        /// Zero-padded with the largest unit first, so comparing LogTime as text orders it like
        /// time. The default StartTime and EndTime then span every value written in this format.
        /// </summary>
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly QueueParameter queue;

        public ProcessService(QueueParameter queue)
        {
            this.queue = queue;
        }

        /// <summary>
        /// If an On_Service_Processing handler sets this, the file just announced is skipped and
        /// the run stops. Events already copied stay in the result database.
        /// </summary>
        public bool Cancel { get; set; }
        public bool Warning { get; set; }
        /// <summary>
        /// Paths of the error and progress logs; a null path turns that log off.
        /// </summary>
        public string ExceptionLogger { get; set; }
        public string ProcessLogger { get; set; }
        public string Application { get; set; }

        /// <summary>
        /// Runs the report; errors are logged and give Failed. A queued report (QueueId above 0)
        /// gets its final status in tbl_RptQueue.
        /// </summary>
        public ReportStatus StartReportProcessing()
        {
            ReportStatus status;
            try
            {
                // Malformed search text throws FormatException from EventFilter and so ends as
                // Failed.
                status = Search();
            }
            catch (Exception ex)
            {
                Log(ExceptionLogger, "Report " + queue.QueueId + ": " + ex);
                status = ReportStatus.Failed;
            }
            Log(ProcessLogger, "Report " + queue.QueueId + " " + status);
            // The status write is outside the try, so a failure there reaches the caller.
            // Cancelled is recorded like any other outcome.
            if (queue.QueueId > 0)
                SetQueueStatus(queue.QueueId, status);
            return status;
        }

        /// <summary>
        /// Records the status of a queued report in tbl_RptQueue.
        /// </summary>
        public static void SetQueueStatus(int queueId, ReportStatus status)
        {
            // ODBC binds "?" markers by position, not by name, so the parameters must be added as
            // status, then ID.
            using (OdbcConnection connection = Database.OpenConnection(new DatabaseParams { DSN = "ETReporterV1" }))
            using (OdbcCommand update = new OdbcCommand("UPDATE tbl_RptQueue SET Status = ? WHERE ID = ?", connection))
            {
                update.Parameters.AddWithValue("@status", (int)status);
                update.Parameters.AddWithValue("@id", queueId);
                update.ExecuteNonQuery();
            }
        }

        private ReportStatus Search()
        {
            // Built before any file is touched, so malformed search text leaves an earlier result
            // database as it was.
            EventFilter filter = new EventFilter(queue.SearchOption);
            QueueData data = queue as QueueData;
            // A QueueData names its own file. Any other report goes to ReportDataCachePath; for
            // example, QueueId 42 gives "42.db" in that folder.
            string resultPath = Database.LocalPath(data != null ? data.ReportDatabase : Config("ReportDataCachePath") + "\\" + queue.QueueId + ".db");
            string[] files = Directory.GetFiles(Database.LocalPath(Config("ArchivePath")));
            // Sorted so that files are searched, and numbered in progress events, in name order.
            Array.Sort(files);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(resultPath)));
            // Replaces an earlier result for the same report; File.Delete does nothing when the
            // file is absent.
            File.Delete(resultPath);
            long records = 0;
            using (OdbcConnection result = Database.OpenDatabaseFile(resultPath))
            {
                new OdbcCommand("CREATE TABLE Events (RowNum INTEGER PRIMARY KEY, " + ColumnTypes + ")", result).ExecuteNonQuery();
                for (int i = 0; i < files.Length; i++)
                {
                    if (On_Service_Processing != null)
                        On_Service_Processing(i + 1, files.Length, files[i], ReportStatus.Processing);
                    if (Cancel)
                        return ReportStatus.Cancelled;
                    // A running total over all files, which On_Service_Processing_Records reports
                    // after each one.
                    records += CopyMatchingEvents(files[i], result, filter);
                    if (On_Service_Processing_Records != null)
                        On_Service_Processing_Records(records);
                }
            }
            if (On_Service_Processing_Completed != null)
                On_Service_Processing_Completed(ReportStatus.Completed);
            return ReportStatus.Completed;
        }

        /// <summary>
        /// The time range is applied in SQL, with both ends inclusive; the search text is applied
        /// in memory, row by row. All inserts for one file share a transaction that is committed
        /// once the reader is done, and the method returns that file's count.
        /// </summary>
        private long CopyMatchingEvents(string archiveFile, OdbcConnection result, EventFilter filter)
        {
            long copied = 0;
            using (OdbcConnection archive = Database.OpenDatabaseFile(archiveFile))
            using (OdbcCommand select = new OdbcCommand("SELECT " + Columns + " FROM Events WHERE LogTime >= ? AND LogTime <= ? ORDER BY LogTime", archive))
            using (OdbcCommand insert = new OdbcCommand("INSERT INTO Events (" + Columns + ") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", result))
            {
                select.Parameters.AddWithValue("@from", queue.StartTime.ToString(TimeFormat));
                select.Parameters.AddWithValue("@to", queue.EndTime.ToString(TimeFormat));
                // Only the insert needs the transaction; the select runs on the archive's own
                // connection.
                insert.Transaction = result.BeginTransaction();
                using (OdbcDataReader reader = select.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The filter reads columns by name, and ToString turns a database null
                        // into empty text.
                        if (!filter.IsMatch(column => reader[column].ToString()))
                            continue;
                        // The command is reused for every row, so the previous row's values are
                        // cleared first.
                        insert.Parameters.Clear();
                        // Reader column i is the i-th name in Columns and fills the i-th "?" of
                        // the insert.
                        for (int column = 0; column < reader.FieldCount; column++)
                            insert.Parameters.AddWithValue("@p" + column, reader.GetValue(column));
                        insert.ExecuteNonQuery();
                        copied++;
                    }
                }
                insert.Transaction.Commit();
            }
            return copied;
        }

        internal static string Config(string name)
        {
            using (OdbcConnection connection = Database.OpenConnection(new DatabaseParams { DSN = "ETReporterV1" }))
            using (OdbcCommand select = new OdbcCommand("SELECT ConfigValue FROM tbl_Config WHERE ConfigName = ?", connection))
            {
                select.Parameters.AddWithValue("@name", name);
                // ExecuteScalar gives null when no row has that name, and this is turned into an
                // exception that names the setting.
                object value = select.ExecuteScalar();
                if (value == null)
                    throw new InvalidOperationException("tbl_Config has no " + name + ".");
                return value.ToString();
            }
        }

        private void Log(string logFile, string message)
        {
            // Each message goes through a new ErrorLog tagged with Application and the module
            // name.
            if (logFile != null)
                new ErrorLog(logFile) { Application = Application, Module = "Report Engine", ErrorMessage = message }.LogErrorInfo();
        }
    }
}
