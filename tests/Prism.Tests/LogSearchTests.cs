/*
 * Drives the log search UI and its helpers against database files built by TestDb. It covers the
 * refine dialog and its tag cloud, the background SearchEngine, the main window's search and
 * refine cycle, auto-suggest, the ad page downloader and a few small utilities. Private fields and
 * handlers are reached by reflection through Get and Call, so renaming one in a form breaks these
 * tests only at run time. Modal dialogs are driven by a WinForms timer ticking inside their own
 * message loop. Background work is awaited by pumping Application.DoEvents or by Monitor.Wait on
 * the list that event handlers fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Prism.Common;
using Prism.EventLogSearch;
using Prism.FrameWork.DAL.TagCloud;
using Prism.Reports.QueueParameters;
using Prism.Reports.ServiceProcess;
using Prism.SearchDAL.DAL;
using Prism.Win.Controls;
using Xunit;

namespace Prism.Tests
{
    public class LogSearchTests
    {
        /// <summary>
        /// One schema serves both the refine result table and the archive tables. Stripping the
        /// type words from it gives the plain column list used in INSERT statements.
        /// </summary>
        private const string Columns = "LogTime TEXT, EventId INTEGER, LogType INTEGER, EventType INTEGER, Domain TEXT, EventSource TEXT, EventUser TEXT, CategoryId INTEGER, Computer TEXT, Description TEXT";
        /// <summary>
        /// Flags for private instance members, shared by Get, Call and the reflective constructor
        /// and field access below.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Result, search and archive database files for these tests all live under this folder.
        /// </summary>
        private readonly string folder = TestDb.Folder("logsearch");

        /// <summary>
        /// Writes four events with an explicit RowNum key. Event IDs 9, 10 and 4624 are chosen so
        /// numeric order differs from text order. LogType 2 appears three times and 'Disk (x)' adds
        /// parentheses inside a value.
        /// </summary>
        private string ResultDb()
        {
            string db = Path.Combine(folder, "result.db");
            TestDb.ExecFile(db, "CREATE TABLE Events (RowNum INTEGER PRIMARY KEY, " + Columns + ")",
                "INSERT INTO Events (" + Columns.Replace(" TEXT", "").Replace(" INTEGER", "") + ") VALUES " +
                "('2026-01-01 10:00:00',4624,2,4,'CORP','Security','bob',12,'WEB1','An account was logged on')," +
                "('2026-01-02 10:00:00',10,2,5,'CORP','Security','bob',9,'WEB1','Special privileges assigned')," +
                "('2026-01-03 10:00:00',9,1,1,'LAB','Disk (x)','SYSTEM',100,'PC7','Disk error')," +
                "('2026-01-04 10:00:00',4624,2,4,'CORP','Security','alice',12,'DB1','An account was logged on')");
            return db;
        }

        private static T Get<T>(object target, string field)
        {
            // GetField returns null for an unknown name, so a misspelt field fails here with a
            // NullReferenceException.
            return (T)target.GetType().GetField(field, Private).GetValue(target);
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Exceptions thrown by the invoked method reach the test wrapped in a
            // TargetInvocationException.
            return target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        private static string[] Items(ListBox list)
        {
            return list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        /// <summary>
        /// Runs the action on the refine form once it has loaded, from inside its modal loop.
        /// </summary>
        private static void WhenRefineLoaded(Action<frmRefine> action)
        {
            // Created before ShowDialog blocks; its Tick runs on the UI thread inside the modal
            // loop, polling every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                frmRefine form = Application.OpenForms.OfType<frmRefine>().FirstOrDefault();
                // Waits until the form exists, its background loader has finished and the main
                // panel is shown, which is when the lists are filled.
                if (form == null || Get<System.ComponentModel.BackgroundWorker>(form, "wpRefineProcessing").IsBusy || !Get<Panel>(form, "pnlRefineMain").Visible)
                    return;
                // Stopped before the action runs, so the action is not re-entered if it pumps
                // messages or opens the form again.
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Used where the form is driven without ShowDialog. It pumps messages for at most 200 × 20
        /// ms, about 4 s, until loading has finished and the system list has items. The form is
        /// returned even if that limit is reached.
        /// </summary>
        private static frmRefine LoadedRefineForm(string db)
        {
            frmRefine form = new frmRefine(db, "Events");
            for (int i = 0; i < 200 && (Get<System.ComponentModel.BackgroundWorker>(form, "wpRefineProcessing").IsBusy || Get<CheckedListBox>(form, "lstSystem").Items.Count == 0); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return form;
        }

        [Fact]
        public void RefineDialogListsCountsInNumericOrderAndReturnsQueryAndSummary()
        {
            RefineDialog dialog = new RefineDialog { DatabasePath = ResultDb(), TableName = "Events" };
            string[] eventIds = null, categories = null, logTypes = null;
            bool keptOpen = false;
            WhenRefineLoaded(form =>
            {
                eventIds = Items(Get<CheckedListBox>(form, "lstEventId"));
                categories = Items(Get<CheckedListBox>(form, "lstCategory"));
                logTypes = Items(Get<CheckedListBox>(form, "lstLogType"));
                DateTimePicker from = Get<DateTimePicker>(form, "dateTimePickerFrom");
                DateTime start = from.Value;
                // Moving From one day past To makes the range invalid, so the first OK click must
                // be refused.
                from.Value = Get<DateTimePicker>(form, "dateTimePickerTo").Value.AddDays(1);
                Call(form, "btnOK_Click", form, EventArgs.Empty);
                // Counts as kept open only if DialogResult is still None and the error provider
                // shows a message on the From picker.
                keptOpen = form.DialogResult == DialogResult.None && Get<ErrorProvider>(form, "_errorProvider").GetError(from) != "";
                from.Value = start;
                CheckedListBox logType = Get<CheckedListBox>(form, "lstLogType");
                // List items are displayed as 'value (count)'; three rows have LogType 2.
                logType.SetItemChecked(logType.Items.IndexOf("Security (3)"), true);
                CheckedListBox source = Get<CheckedListBox>(form, "lstSource");
                source.SetItemChecked(source.Items.IndexOf("Disk (x) (1)"), true);
                Get<TextBox>(form, "txtDescription").Text = "logged OR \"Special privileges assigned\"";
                Call(form, "btnOK_Click", form, EventArgs.Empty);
            });
            List<string> result = dialog.ShowDialog();

            // Event IDs and categories are listed numerically (9, 10, 4624), not as text, which
            // would put 10 before 9.
            Assert.Equal(new[] { "9 (1)", "10 (1)", "4624 (2)" }, eventIds);
            Assert.Equal(new[] { "9 (1)", "12 (2)", "100 (1)" }, categories);
            Assert.Contains("Security (3)", logTypes);
            Assert.True(keptOpen);
            // Element 0 is the search query. The log type is sent as its number, the parentheses
            // in the source are escaped as '!(' and ')!', and the description's OR expression is
            // grouped in parentheses.
            Assert.Equal("\"logtype:2\" & \"event source:Disk !(x)!\" & (\"desc:logged\" OR \"desc:Special privileges assigned\")", result[0]);
            // Element 1 is the readable summary of the chosen filters followed by the time range.
            Assert.StartsWith(" LogType:\"Security\" AND Event Source:\"Disk !(x)!\" AND Description: logged OR \"Special privileges assigned\" AND Time range: ", result[1]);
            // From and To default to the earliest and latest LogTime in the table, 2026-01-01 and
            // 2026-01-04.
            Assert.Equal(Convert.ToDateTime("2026-01-01 10:00:00"), Convert.ToDateTime(dialog.FromDate));
            Assert.Equal(Convert.ToDateTime("2026-01-04 10:00:00"), Convert.ToDateTime(dialog.ToDate));
        }

        [Fact]
        public void RefineDialogCancelReturnsNothing()
        {
            RefineDialog dialog = new RefineDialog { DatabasePath = ResultDb(), TableName = "Events" };
            WhenRefineLoaded(form => Call(form, "btnCancel_Click", form, EventArgs.Empty));
            // Cancelling yields an empty list rather than null.
            Assert.Empty(dialog.ShowDialog());
        }

        [Fact]
        public void TagCloudOfAListAndAClickedTagRefinesByThatValueAlone()
        {
            frmRefine form = LoadedRefineForm(ResultDb());
            TagCloudForm cloud = Get<TagCloudForm>(form, "tagCloudForm");
            // Fills the cloud from the system list: DB1, PC7 and WEB1 become tags tag1 to tag3.
            Call(form, "ShowTag", "lnkTagSystem");
            string html = (string)Call(cloud, "GetTagHTML");
            Assert.Contains("id=\"tag1\"", html);
            Assert.Contains(">DB1</a>", html);
            Assert.Contains("id=\"tag3\"", html);

            // Switching type and list re-renders the cloud, with event type 4 shown by its name.
            cloud.Type = TagCloudType.EventType;
            cloud.ListBox = Get<CheckedListBox>(form, "lstEventType");
            Assert.Contains(">Audit Success</a>", (string)Call(cloud, "GetTagHTML"));

            // Clicking a tag closes the form with OK and a query for that value alone, ignoring
            // other selections.
            Call(form, "frmTagCloud_TagClicked", "WEB1", TagCloudType.System);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("\"computer:WEB1\"", form.SearchQuery);
            Assert.StartsWith(" System:\"WEB1\" AND Time range: ", form.RefineString);
        }

        [Fact]
        public void TagCloudSizesByCountAndTakesItemsWithoutCounts()
        {
            // '1,000' is read as one thousand. The largest count gets 30px, the smallest 10px, and
            // an item with no count is treated as count 1.
            string html = new TagCloud(AppId.EventLogSearch).PopulateCloud(new List<string> { "WEB1 (1,000)", "PC7 (10)", "DB1" }.GetEnumerator());
            Assert.Contains("id=\"tag1\" title=\"WEB1 (1,000)\" href=\"#\" style=\"font-size:30px;margin:4px\">WEB1</a>", html);
            Assert.Contains("id=\"tag3\" title=\"DB1 (1)\" href=\"#\" style=\"font-size:10px;margin:4px\">DB1</a>", html);
            // The trailing ' (…)' is removed whatever separator sits inside it.
            Assert.Equal("4624", RefineUtils.RemoveCount("4624 (1.204)"));
        }

        [Fact]
        public void DescriptionWordsKeepQuotedPhrasesAndFieldTests()
        {
            // Runs of spaces are skipped. A quoted phrase becomes one item without its quotes, and
            // a field test keeps its quoted value intact.
            Assert.Equal(new[] { "a", "Special privileges assigned", "or", "user=\"x y\"" }, RefineUtils.initParameterList("a  \"Special privileges assigned\" or user=\"x y\""));
        }

        /// <summary>
        /// Resets the databases, points the ArchivePath setting at the arch folder and writes one
        /// archive file with two events. The stopped handler adds and pulses under the list's lock
        /// so Run can wake; the other handlers add without locking.
        /// </summary>
        private SearchEngine Engine(string search, List<string> seen)
        {
            TestDb.Reset();
            Directory.CreateDirectory(Path.Combine(folder, "arch"));
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_Config (ConfigName, ConfigValue) VALUES ('ArchivePath','" + folder + "/arch')");
            TestDb.ExecFile(Path.Combine(folder, "arch", "a.db"), "CREATE TABLE Events (" + Columns + ")",
                "INSERT INTO Events VALUES ('2026-01-01 10:00:00',4625,2,5,'CORP','Security','bob',12,'WEB1','An account failed to log on')",
                "INSERT INTO Events VALUES ('2026-01-02 10:00:00',7036,1,3,'CORP','Service Control Manager','SYSTEM',0,'DB1','The service entered the running state')");
            SearchEngine engine = new SearchEngine(new QueueData(AppId.EventLogSearch) { SearchOption = search, ReportDatabase = Path.Combine(folder, "search.db") });
            engine.StateChanged += state => seen.Add(state.ToString());
            engine.SearchEngineDataChanged += data => seen.Add(data.CurrentFileNo + "/" + data.TotalFiles + ":" + data.TotalRecordsfound);
            engine.SearchEngineStopped += status => { lock (seen) { seen.Add("stopped " + status); Monitor.Pulse(seen); } };
            return engine;
        }

        private static void Run(Action start, List<string> seen)
        {
            // The lock is taken before starting so the stop Pulse cannot fire before Wait begins;
            // Wait releases the lock while it blocks for up to 20 s.
            lock (seen)
            {
                start();
                Assert.True(Monitor.Wait(seen, 20000));
            }
            // Gives events raised after SearchEngineStopped time to arrive, such as the final
            // Stopped state expected in the sequences below.
            Thread.Sleep(100);
        }

        [Fact]
        public void SearchEngineRaisesStatesProgressAndStop()
        {
            List<string> seen = new List<string>();
            SearchEngine engine = Engine("\"user:bob\"", seen);
            Run(engine.Start, seen);
            // One archive file is processed and 'user:bob' matches one of its two rows, so the
            // count goes from 0 to 1 before the stop events.
            Assert.Equal(new[] { "Processing", "1/1:0", "1/1:1", "ResultFound", "stopped Completed", "Stopped" }, seen);
            Assert.True(engine.RecordFound);
        }

        [Theory]
        [InlineData("Stop", "Cancelling,Processing,1/1:0,Stopped,stopped Cancelled")]
        [InlineData("NewSearch", "Cancelling,Processing,1/1:0,Stopped,stopped Cancelled")]
        [InlineData("AutoNewSearch", "Cancelling,AutoNewSearch,Processing,1/1:0,Stopped,stopped Cancelled")]
        [InlineData("AutoXMLSearch", "Cancelling,AutoXMLSearch,Processing,1/1:0,Stopped,stopped Cancelled")]
        public void StoppingBeforeTheFirstFileCancels(string stop, string states)
        {
            List<string> seen = new List<string>();
            SearchEngine engine = Engine("", seen);
            // The stop method is called before Start. The engine then reports Cancelling and any
            // auto mode, processes the first file with 0 found, and stops as Cancelled.
            Run(() => { typeof(SearchEngine).GetMethod(stop).Invoke(engine, null); engine.Start(); }, seen);
            Assert.Equal(states.Split(','), seen);
        }

        /// <summary>
        /// Runs the search, then pumps messages for at most 500 × 20 ms, about 10 s, until the
        /// window has no engine and no pending query. It then reads 'user id' for each result row
        /// in RowNum order.
        /// </summary>
        private static string[] SearchWindow(MainForm window, Action search)
        {
            search();
            for (int i = 0; i < 500 && (Get<SearchEngine>(window, "searchEngine") != null || Get<string>(window, "pendingQuery") != null); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return TestDb.Rows(Get<string>(window, "resultDatabase").Replace('\\', '/'), "SELECT EventUser || ' ' || EventId FROM Events ORDER BY RowNum");
        }

        [Fact]
        public void WindowRefinesTheLastSearchAndAddsTheCategory()
        {
            List<string> seen = new List<string>();
            // Called only for its database and archive setup; the engine it returns is not used.
            Engine("", seen);
            TestDb.ExecFile(Path.Combine(folder, "arch", "a.db"), "DELETE FROM Events",
                "INSERT INTO Events VALUES ('2026-01-01 10:00:00',4625,2,5,'CORP','Security','bob',2,'WEB1','An account failed to log on')," +
                "('2026-01-02 10:00:00',4624,2,4,'CORP','Security','bob',1,'WEB1','An account was logged on')," +
                "('2026-01-02 12:00:00',4625,2,5,'CORP','Security','alice',2,'DB1','An account failed to log on')," +
                "('2026-01-03 10:00:00',4625,2,5,'CORP','Security','bob',2,'WEB1','An account failed to log on')," +
                "('2025-06-01 10:00:00',4624,2,4,'CORP','Security','alice',1,'DB1','An account was logged on')");
            TestDb.Exec(TestDb.Issdb, "INSERT INTO Category_Group VALUES (1,'Logon'),(2,'Logon Failures')");
            MainForm window = new MainForm();
            Assert.Equal(new[] { "bob 4625", "bob 4624", "bob 4625" }, SearchWindow(window, () => window.Search("Computer: WEB1")));

            WhenRefineLoaded(form =>
            {
                CheckedListBox eventType = Get<CheckedListBox>(form, "lstEventType");
                eventType.SetItemChecked(eventType.Items.IndexOf("Audit Failure (2)"), true);
                Call(form, "btnOK_Click", form, EventArgs.Empty);
            });
            // Refine works on the last search's results, so checking Audit Failure narrows WEB1's
            // three rows to its two 4625 events.
            Assert.Equal(new[] { "bob 4625", "bob 4625" }, SearchWindow(window, () => Call(window, "btnRefine_Click", window, EventArgs.Empty)));
            Assert.Equal(new[] { "alice 4624", "alice 4625" }, SearchWindow(window, () => window.Search("\"user:alice\"")));

            // Selecting a category limits the search to rows whose CategoryId matches it ('Logon
            // Failures' is 2), giving three rows across both computers.
            Get<ComboBox>(window, "cbCategory").SelectedItem = "Logon Failures";
            Assert.Equal(new[] { "bob 4625", "alice 4625", "bob 4625" }, SearchWindow(window, () => window.Search("")));
            for (int i = 0; i < 40; i++)
                File.Copy(Path.Combine(folder, "arch", "a.db"), Path.Combine(folder, "arch", "b" + i + ".db"));
            // With 41 archive files holding two matching rows each (category still set), 82 rows
            // are expected. Issuing two searches back to back leaves only the second query's
            // results.
            Assert.Equal(Enumerable.Repeat("bob 4625", 82), SearchWindow(window, () => { window.Search(""); window.Search("Computer: WEB1"); }));
            window.Dispose();
        }

        [Fact]
        public void AutoSuggestRowsFromArchivedEventsAtMostTen()
        {
            List<string> seen = new List<string>();
            Engine("", seen);
            // Twelve rows with EventType 5, plus the original 4625 row, give a count of 13 for
            // event type 5.
            for (int i = 0; i < 12; i++)
                TestDb.ExecFile(Path.Combine(folder, "arch", "a.db"), "INSERT INTO Events (Computer, LogType, EventType) VALUES ('SRV" + i + "', 2, 5)");
            DataTable data = new AutosuggestData().AutoData;
            Assert.Equal(13L, data.Select("Field='event type' AND Value='5'")[0][2]);

            AutoSuggestTableProcess process = new AutoSuggestTableProcess(new WebBrowser());
            // Typing 'audit' matches event types by display name, so 'Audit Failure' is offered
            // and 'Information' is not.
            string html = (string)Call(process, "GetHTMLTable", "audit", data);
            Assert.Contains("event type: Audit Failure", html);
            Assert.DoesNotContain("Information", html);
            html = (string)Call(process, "GetHTMLTable", "srv", data);
            // Twelve SRV computers match, but the table stops at TR10.
            Assert.Contains("id=\"TR10\"", html);
            Assert.DoesNotContain("id=\"TR11\"", html);
            Assert.Equal("", AutosuggestData.GetWhereClause(" "));
        }

        private static string ServeOnce(string body)
        {
            // A one-shot HTTP server on a free loopback port. It reads request lines up to the
            // blank line, writes the body with an ASCII Content-Length and then stops listening.
            System.Net.Sockets.TcpListener server = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            server.Start();
            server.BeginAcceptTcpClient(result =>
            {
                using (System.Net.Sockets.TcpClient client = server.EndAcceptTcpClient(result))
                using (Stream stream = client.GetStream())
                {
                    StreamReader request = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(request.ReadLine())) { }
                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                    stream.Write(bytes, 0, bytes.Length);
                }
                server.Stop();
            }, null);
            return "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/";
        }

        [Fact]
        public void AdPageIsDownloadedOnceADayAndABadAddressGivesTheDefault()
        {
            string resources = Path.Combine(Application.StartupPath, "MainPageResource");
            Directory.CreateDirectory(resources);
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BrariNix\EventTracker\Manager");
            string managerKey = @"SOFTWARE\BrariNix\" + @"\EventTracker\Manager";
            // Clears the stored download date so the first download is not skipped as already done
            // today.
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(managerKey, true).DeleteValue("AdFileDownloadedDate", false);
            List<string> completed = new List<string>();
            // The private constructor takes an address that cannot be used. The default page is
            // reported immediately, with no wait.
            AdFileDownLoadManager bad = (AdFileDownLoadManager)Activator.CreateInstance(typeof(AdFileDownLoadManager), Private, null, new object[] { "no address" }, null);
            bad.DownloadCompleted += name => completed.Add(name);
            bad.DownloadFile();
            bad.Dispose();
            Assert.Equal(new[] { "defaultAd.html" }, completed);

            AdFileDownLoadManager ad = AdFileDownLoadManager.CreateInstance(ServeOnce("<html>\nPulse\n</html>") + "pulsead.html");
            ad.DownloadCompleted += name => { lock (completed) { completed.Add(name); Monitor.Pulse(completed); } };
            lock (completed)
            {
                ad.DownloadFile();
                Assert.True(Monitor.Wait(completed, 20000));
            }
            Assert.Equal("pulsead.html", completed[1]);
            // The downloaded page replaces defaultAd.html, its lines rejoined with CRLF and ending
            // with a newline.
            Assert.Equal("<html>\r\nPulse\r\n</html>" + Environment.NewLine, File.ReadAllText(Path.Combine(resources, "defaultAd.html")));
            Assert.Equal(DateTime.Now.Date.ToShortDateString(), Microsoft.Win32.Registry.LocalMachine.OpenSubKey(managerKey).GetValue("AdFileDownloadedDate"));
            // A second call on the same day reports the default page at once without downloading.
            ad.DownloadFile();
            Assert.Equal("defaultAd.html", completed[2]);

            // Starting and stopping a listener gives a port with nothing listening, so the first
            // download below fails to connect.
            System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            foreach (string prefix in new[] { "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/", ServeOnce("<html>\nNext\n</html>") })
            {
                // Sets _url and calls the private download method directly, bypassing the
                // once-a-day check.
                typeof(AdFileDownLoadManager).GetField("_url", Private).SetValue(ad, prefix + "pulsead.html");
                lock (completed)
                {
                    Call(ad, "downloadfile");
                    Assert.True(Monitor.Wait(completed, 20000));
                }
            }
            ad.Dispose();
            // The failed connection reports the default page, the working one reports
            // pulsead.html, and the file then holds the new page.
            Assert.Equal(new[] { "defaultAd.html", "pulsead.html" }, completed.Skip(3));
            Assert.Equal("<html>\r\nNext\r\n</html>" + Environment.NewLine, File.ReadAllText(Path.Combine(resources, "defaultAd.html")));
        }

        [Fact]
        public void CategoriesStartWithNone()
        {
            TestDb.Reset();
            TestDb.Exec(TestDb.Issdb, "INSERT INTO Category_Group VALUES (1,'Logon'),(2,'Disk'),(3,'Logon')");
            // 'None' comes first, then unique names in sorted order; the duplicate 'Logon' appears
            // once.
            Assert.Equal(new[] { "None", "Disk", "Logon" }, new EventCategory().CategoryList);
        }

        [Fact]
        public void LicenceIsRefusedByTheStandIn()
        {
            Assert.False(LogSearchLicenseActivation.IsLicenseActivated());
        }

        [Fact]
        public void MillisecondConvertorBounds()
        {
            // 0.01 h is 36 s and is raised to a 5 min floor. 0.5 h stays 30 min. 1000 h is capped
            // at 24 h. The minutes form turns 1 into 60 000 ms with no floor.
            Assert.Equal(5 * 60 * 1000, MillisecondConvertor.GetMillisecondConvertorFromHours(0.01f).Value);
            Assert.Equal(30 * 60 * 1000, MillisecondConvertor.GetMillisecondConvertorFromHours(0.5f).Value);
            Assert.Equal(24 * 3600 * 1000, MillisecondConvertor.GetMillisecondConvertorFromHours(1000f).Value);
            Assert.Equal(60 * 1000, MillisecondConvertor.GetMillisecondConvertorFromMinutes(1).Value);
        }

        [Fact]
        public void UniqueListIgnoresCase()
        {
            UniqueList list = new UniqueList();
            list.Add("Error");
            list.Add("error");
            list.Add("Warning");
            // The second, differently cased 'error' is ignored and the first spelling is kept.
            Assert.Equal(new[] { "Error", "Warning" }, list);
        }
    }
}
