/*
 * Runs the report engine over two SQLite archive files of two events each and checks which events
 * reach each report's result database. The constructor stores the archive and cache paths in
 * tbl_Config, writes a.db and b.db, and points ThreadContainer's static loggers at files in the
 * test folder. Queue adds tbl_RptQueue rows, Status reads them back, and Computers lists a
 * result's Computer column, which is how every test identifies the selected events. The engine is
 * driven three ways: through QueueService, through a ThreadContainer on its own thread, and
 * through ProcessService directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Threading;
using Prism.Common;
using Prism.Common.ErrorLogger;
using Prism.Reports.QueueParameters;
using Prism.Reports.ServiceProcess;
using ReporterService;
using Xunit;

namespace Prism.Tests
{
    public class ReportEngineTests
    {
        /// <summary>
        /// Schema of both archive files; each event has its own Computer value, so a list of
        /// computers names the selected events: WEB1 and DB1 in a.db, PC7 and PC8 in b.db, in that
        /// order.
        /// </summary>
        private const string EventsTable = "CREATE TABLE Events (LogTime TEXT, EventId INTEGER, LogType INTEGER, EventType INTEGER, Domain TEXT, EventSource TEXT, EventUser TEXT, CategoryId INTEGER, Computer TEXT, Description TEXT)";
        private readonly string folder = TestDb.Folder("engine");

        public ReportEngineTests()
        {
            TestDb.Reset();
            Directory.CreateDirectory(Path.Combine(folder, "arch"));
            // Both paths are joined with / and stored as text; tests expect each report's result
            // file, named by queue ID, in the cache folder, which is not created here.
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_Config (ConfigName, ConfigValue) VALUES ('ArchivePath','" + folder + "/arch'),('ReportDataCachePath','" + folder + "/cache')");
            TestDb.ExecFile(Path.Combine(folder, "arch", "a.db"), EventsTable,
                "INSERT INTO Events VALUES ('2026-01-01 10:00:00',4625,2,5,'CORP','Security','bob',12,'WEB1','An account failed to log on (bad password)')",
                "INSERT INTO Events VALUES ('2026-01-02 11:00:00',7036,1,3,'CORP','Service Control Manager','SYSTEM',0,'DB1','The service entered the running state')");
            TestDb.ExecFile(Path.Combine(folder, "arch", "b.db"), EventsTable,
                "INSERT INTO Events VALUES ('2026-02-01 09:00:00',4624,2,4,'LAB','Security','alice',12,'PC7','An account was logged on')",
                "INSERT INTO Events VALUES ('2026-02-03 12:00:00',1000,3,1,'LAB','Application Error','alice',100,'PC8','Faulting application (x.exe)')");
            // ThreadContainer logs through these static loggers;
            // EngineErrorIsLoggedAndFailsTheReport reads exception.log back.
            ThreadContainer.ExceptionLogger = new ErrorLog(Path.Combine(folder, "exception.log"));
            ThreadContainer.ProcessLogger = new ErrorLog(Path.Combine(folder, "process.log"));
        }

        private static void Queue(int id, ReportStatus status, string search)
        {
            // The search text goes between single quotes in the SQL, so it may hold double quotes
            // but not single ones; every row gets the same start date.
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_RptQueue (ID, QueueType, Status, SearchOption, StartDate) VALUES (" + id + ",1," + (int)status + ",'" + search + "','2026-01-01 12:00')");
        }

        /// <summary>
        /// Used only on result databases: the archive schema above has no RowNum column to order
        /// by.
        /// </summary>
        private static string[] Computers(string database)
        {
            using (OdbcConnection connection = new OdbcConnection("Driver=SQLite3;Database=" + database))
            {
                connection.Open();
                DataTable table = new DataTable();
                new OdbcDataAdapter("SELECT Computer FROM Events ORDER BY RowNum", connection).Fill(table);
                return table.Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToArray();
            }
        }

        private static string Status(int id)
        {
            return TestDb.Scalar(TestDb.Reports, "SELECT Status FROM tbl_RptQueue WHERE ID=" + id);
        }

        private static void RunOnThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.Start();
            // Join(30000) returns false on timeout, so a run longer than 30 seconds fails the test
            // instead of hanging it; the thread itself is not stopped.
            Assert.True(thread.Join(30000));
        }

        [Fact]
        public void ServiceProcessesQueuedReports()
        {
            // Selects events of type Audit Success or Error in domain LAB; only PC7 and PC8
            // qualify, and they end up in 1.db.
            Queue(1, ReportStatus.Initialize, "\"eventtype:Audit Success,Error\" & \"domain:LAB\"");
            // Seven more rows whose search matches no event, so eight reports must all finish.
            for (int id = 2; id <= 8; id++)
                Queue(id, ReportStatus.Initialize, "nothingmatches");
            new QueueService().StartQueuedReports();
            // Polls at most 300 times 100 ms, about 30 seconds, and leaves early once every row
            // reads "2".
            for (int i = 0; i < 300 && Enumerable.Range(1, 8).Any(id => Status(id) != "2"); i++)
                Thread.Sleep(100);
            Assert.Equal(Enumerable.Repeat("2", 8), Enumerable.Range(1, 8).Select(Status));
            Assert.Equal(new[] { "PC7", "PC8" }, Computers(Path.Combine(folder, "cache", "1.db")));
            // Queue ID 2's result database has the result table but no rows.
            Assert.Empty(Computers(Path.Combine(folder, "cache", "2.db")));
        }

        [Fact]
        public void ClientStoppedReportIsCancelledAtTheNextProgressEvent()
        {
            // The row is already ClientStopped before processing starts; it ends Cancelled with an
            // empty result database, so no event was copied.
            Queue(3, ReportStatus.ClientStopped, "");
            QueueParameter param = new QueueParameter(AppId.ReportConsole) { QueueId = 3 };
            RunOnThread(new ThreadContainer(param).StartReportProcessing);
            Assert.Equal(((int)ReportStatus.Cancelled).ToString(), Status(3));
            Assert.Empty(Computers(Path.Combine(folder, "cache", "3.db")));
        }

        [Fact]
        public void EngineErrorIsLoggedAndFailsTheReport()
        {
            // A text file in the archive folder cannot be opened as SQLite; the report ends Failed
            // and the exception log names it as Report 4.
            File.WriteAllText(Path.Combine(folder, "arch", "c.db"), "not a database");
            Queue(4, ReportStatus.Initialize, "");
            RunOnThread(new ThreadContainer(new QueueParameter(AppId.ReportConsole) { QueueId = 4 }).StartReportProcessing);
            Assert.Equal(((int)ReportStatus.Failed).ToString(), Status(4));
            Assert.Contains("Report 4", File.ReadAllText(Path.Combine(folder, "exception.log")));
        }

        /// <summary>
        /// Each case lists the matching computers in archive order. or binds looser than and: the
        /// fifth case groups as user or (domain and category 100), giving WEB1 and PC8, while the
        /// bracketed sixth gives WEB1 and PC7. The !…! text, brackets included, is found only in
        /// WEB1's description. Bare words must all appear but need not be adjacent: account logged
        /// matches PC7, whose description has a word between them.
        /// </summary>
        [Theory]
        [InlineData("", "WEB1,DB1,PC7,PC8")]
        [InlineData("\"logtype:2\"", "WEB1,PC7")]
        [InlineData("\"logtype:Security\" & \"user:alice\"", "PC7")]
        [InlineData("\"computer:WEB1,PC8\"", "WEB1,PC8")]
        [InlineData("\"user:bob\" or \"domain:LAB\" and \"cat:100\"", "WEB1,PC8")]
        [InlineData("(\"user:bob\" or \"domain:LAB\") and \"cat:12\"", "WEB1,PC7")]
        [InlineData("\"event_id:4625\" & (\"desc:failed\" or \"desc:running\")", "WEB1")]
        [InlineData("\"desc:!(bad password)!\"", "WEB1")]
        [InlineData("account logged", "PC7")]
        [InlineData("Event Type: Information", "DB1")]
        [InlineData("\"event source:Application Error\"", "PC8")]
        public void SearchTextSelectsTheEvents(string search, string computers)
        {
            // Every case reuses this file name; the constructor's folder reset gives each case a
            // fresh folder.
            string result = Path.Combine(folder, "result.db");
            // An empty search selects all four events.
            ProcessService engine = new ProcessService(new QueueData(AppId.EventLogSearch) { SearchOption = search, ReportDatabase = result });
            Assert.Equal(ReportStatus.Completed, engine.StartReportProcessing());
            Assert.Equal(computers.Split(','), Computers(result));
        }

        [Fact]
        public void TimeRangeProgressAndCancel()
        {
            string result = Path.Combine(folder, "result.db");
            // The time range keeps DB1 from a.db and PC7 from b.db.
            QueueData data = new QueueData(AppId.EventLogSearch) { ReportDatabase = result, StartTime = new DateTime(2026, 1, 2), EndTime = new DateTime(2026, 2, 2) };
            ProcessService engine = new ProcessService(data);
            List<string> progress = new List<string>();
            // Progress gives the file index and total; the record count is a running total, 1
            // after a.db and 2 after b.db, with one match per file.
            engine.On_Service_Processing += (file, total, name, status) => progress.Add(file + "/" + total + " " + Path.GetFileName(name));
            engine.On_Service_Processing_Records += records => progress.Add(records + " records");
            engine.On_Service_Processing_Completed += status => progress.Add(status.ToString());
            Assert.Equal(ReportStatus.Completed, engine.StartReportProcessing());
            Assert.Equal(new[] { "1/2 a.db", "1 records", "2/2 b.db", "2 records", "Completed" }, progress);
            Assert.Equal(new[] { "DB1", "PC7" }, Computers(result));

            engine = new ProcessService(data);
            // Setting Cancel as the second file starts ends the run Cancelled with only DB1 in the
            // result; the first run's rows are gone, so each run starts its result database
            // afresh.
            engine.On_Service_Processing += (file, total, name, status) => engine.Cancel = file == 2;
            Assert.Equal(ReportStatus.Cancelled, engine.StartReportProcessing());
            Assert.Equal(new[] { "DB1" }, Computers(result));
        }

        [Fact]
        public void MalformedSearchTextFails()
        {
            // The unclosed bracket makes the search malformed, and the run returns Failed instead
            // of throwing.
            ProcessService engine = new ProcessService(new QueueData(AppId.EventLogSearch) { SearchOption = "(\"user:bob\"", ReportDatabase = Path.Combine(folder, "result.db") });
            Assert.Equal(ReportStatus.Failed, engine.StartReportProcessing());
        }
    }
}
