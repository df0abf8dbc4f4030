/*
 * Hosts an HTML search page and an ad page, and runs one SearchEngine at a time that writes its
 * results to a local database file. A query is read from the page's search box, joined with a
 * "cat:" term when a category is chosen, and handed to the engine together with the current date
 * range. If a search is already running, the query is parked in pendingQuery, and
 * searchEngine_SearchEngineStopped starts it once the engine has stopped. Refine reads that same
 * database, narrows the date range and joins its condition onto the last query. Progress events
 * from the engine are shown in a status label on the UI thread.
 */
using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Prism.Common;
using Prism.Common.DatabaseLibrary;
using Prism.Reports.QueueParameters;
using Prism.Reports.ServiceProcess;

namespace Prism.EventLogSearch
{
    /// <summary>
    /// The search window: the search page with its auto-suggest, a category choice, Search, Stop
    /// and Refine over one result database, and the ad page.
    /// </summary>
    public class MainForm : Form
    {
        private WebBrowser searchPage = new WebBrowser();
        private WebBrowser adPage = new WebBrowser();
        private ComboBox cbCategory = new ComboBox();
        private Button btnSearch = new Button();
        private Button btnStop = new Button();
        private Button btnRefine = new Button();
        private Label lblState = new Label();
        private Label lblRefine = new Label();
        private AutoSuggestTableProcess autoSuggest;
        private SearchEngine searchEngine;
        /// <summary>
        /// Passed to the engine as ReportDatabase and to RefineDialog as DatabasePath, so Refine
        /// works on what the last search wrote.
        /// </summary>
        private string resultDatabase = Application.StartupPath + "\\SearchResult.db";
        /// <summary>
        /// MinValue and MaxValue mean no time limit. Search resets both, and btnRefine_Click
        /// narrows them.
        /// </summary>
        private DateTime fromDate = DateTime.MinValue;
        private DateTime toDate = DateTime.MaxValue;
        /// <summary>
        /// Holds the query without its category term, so a later WithCategory call does not add the
        /// term twice.
        /// </summary>
        private string lastQuery = string.Empty;
        /// <summary>
        /// Non-null only while a query waits for the running engine to stop. Each new query
        /// overwrites it, so only the latest one runs.
        /// </summary>
        private string pendingQuery;

        public MainForm()
        {
            this.Text = "Event Log Search";
            this.Size = new System.Drawing.Size(800, 560);
            this.searchPage.Dock = DockStyle.Top;
            this.searchPage.Height = 160;
            this.adPage.Dock = DockStyle.Fill;
            this.cbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.btnSearch.Text = "&Search";
            this.btnStop.Text = "S&top";
            this.btnRefine.Text = "&Refine";
            this.lblState.AutoSize = true;
            this.lblRefine.AutoSize = true;
            this.btnSearch.Click += new EventHandler(btnSearch_Click);
            this.btnStop.Click += new EventHandler(btnStop_Click);
            this.btnRefine.Click += new EventHandler(btnRefine_Click);
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.Height = 60;
            bar.Controls.AddRange(new Control[] { cbCategory, btnSearch, btnStop, btnRefine, lblState, lblRefine });
            // Docking is applied from the last control in the collection to the first, so
            // searchPage takes the top, the bar sits under it, and adPage fills the rest.
            // Reordering this array changes the layout.
            this.Controls.AddRange(new Control[] { adPage, bar, searchPage });

            using (EventCategory category = new EventCategory())
            {
                cbCategory.Items.AddRange(category.CategoryList.ToArray());
            }
            // Index 0 is the entry WithCategory treats as no category. This line needs
            // CategoryList to hold at least one item.
            cbCategory.SelectedIndex = 0;
            autoSuggest = new AutoSuggestTableProcess(searchPage);
            searchPage.Navigate(Path.Combine(Application.StartupPath, "MainPageResource", "Search.html"));

            AdFileDownLoadManager ad = AdFileDownLoadManager.CreateInstance(ConfigurationManager.AppSettings["PulseAd Url"]);
            ad.DownloadCompleted += new AdFileDownLoadManager.DownloadComplete(ad_DownloadCompleted);
            ad.DownloadFile();
        }

        private void ad_DownloadCompleted(string FileName)
        {
            // The downloaded file name is not used; the page always shows the local
            // defaultAd.html.
            adPage.Navigate(Path.Combine(Application.StartupPath, "MainPageResource", "defaultAd.html"));
        }

        /// <summary>
        /// The text of the page's search box; empty while the page has no document.
        /// </summary>
        private string SearchText
        {
            get
            {
                // Also returns empty when the loaded page has no txtSearchString element, so
                // Search receives "".
                if (searchPage.Document == null || searchPage.Document.GetElementById("txtSearchString") == null)
                    return string.Empty;
                return searchPage.Document.GetElementById("txtSearchString").GetAttribute("value");
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search(SearchText);
        }

        /// <summary>
        /// Searches the whole time range for the query.
        /// </summary>
        public void Search(string query)
        {
            // A plain search always drops any date range set by Refine.
            fromDate = DateTime.MinValue;
            toDate = DateTime.MaxValue;
            StartSearch(query);
        }

        /// <summary>
        /// Starts the engine on the query and the chosen category, writing its results to the
        /// result database. A running search is stopped first; this one starts once it has stopped.
        /// </summary>
        private void StartSearch(string query)
        {
            // Set before the running check, so Refine builds on the newest query even while it is
            // only pending.
            lastQuery = query;
            if (searchEngine != null)
            {
                // The category and dates are read when the queued search actually starts, not now.
                pendingQuery = query;
                searchEngine.NewSearch();
                return;
            }
            QueueData data = new QueueData(AppId.EventLogSearch);
            data.SearchOption = WithCategory(query);
            data.ReportDatabase = resultDatabase;
            data.StartTime = fromDate;
            data.EndTime = toDate;
            searchEngine = new SearchEngine(data);
            // Handlers are attached before Start so that no early event is missed.
            searchEngine.StateChanged += new SearchEngine.StateChangedDelegate(searchEngine_StateChanged);
            searchEngine.SearchEngineDataChanged += new SearchEngine.SearchEngineDataChangedDelegate(searchEngine_SearchEngineDataChanged);
            searchEngine.SearchEngineStopped += new SearchEngine.SearchEngineStoppedDelegate(searchEngine_SearchEngineStopped);
            searchEngine.Start();
        }

        /// <summary>
        /// The query and a "cat:" term of the chosen category's ids; "None" leaves the query as it is.
        /// </summary>
        private string WithCategory(string query)
        {
            // Also covers -1, when nothing is selected.
            if (cbCategory.SelectedIndex <= 0)
                return query;
            List<string> ids = new List<string>();
            using (OdbcConnection connection = Database.OpenConnection(new DatabaseParams { DSN = "Issdb" }))
            using (OdbcCommand select = new OdbcCommand("SELECT Category_ID FROM Category_Group WHERE Category_Name = ?", connection))
            {
                // ODBC parameters are positional, matching the ? marker in order; the name is not
                // used for matching.
                select.Parameters.AddWithValue("@name", cbCategory.Text);
                using (OdbcDataReader reader = select.ExecuteReader())
                    while (reader.Read())
                        ids.Add(reader[0].ToString());
            }
            // For example, ids 4 and 7 with the query "error" give (error) & ("cat:4,7"). A
            // category with no rows gives "cat:" with no ids.
            return Both(query, "\"cat:" + string.Join(",", ids) + "\"");
        }

        /// <summary>
        /// A search for what both queries find; an empty first query leaves the second.
        /// </summary>
        private static string Both(string first, string second)
        {
            // Only the first query is trimmed and checked. For example, Both("a", "b") gives "(a)
            // & (b)", and the parentheses keep each side's operators grouped.
            return first.Trim() == "" ? second : "(" + first + ") & (" + second + ")";
        }

        private void ShowState(string text)
        {
            // The engine's events can arrive off the UI thread. BeginInvoke queues the update
            // without blocking the caller.
            if (this.InvokeRequired)
                this.BeginInvoke(new Action<string>(ShowState), text);
            else
                lblState.Text = text;
        }

        private void searchEngine_StateChanged(SearchEngineState state)
        {
            ShowState(state.ToString());
        }

        private void searchEngine_SearchEngineDataChanged(SearchEngineData enginedata)
        {
            // For example: "File 3 of 10, 250 events found".
            ShowState("File " + enginedata.CurrentFileNo + " of " + enginedata.TotalFiles + ", " + enginedata.TotalRecordsfound + " events found");
        }

        private void searchEngine_SearchEngineStopped(ReportStatus status)
        {
            ShowState("Search " + status);
            // Cleared first, so the StartSearch call below builds a new engine instead of queuing
            // again.
            searchEngine = null;
            if (pendingQuery != null)
            {
                string query = pendingQuery;
                // Cleared before restarting, so the new search is not taken as pending again.
                pendingQuery = null;
                StartSearch(query);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (searchEngine != null)
                searchEngine.Stop();
            // Without this, stopping a search would still start a query waiting behind it.
            pendingQuery = null;
        }

        private void btnRefine_Click(object sender, EventArgs e)
        {
            RefineDialog refine = new RefineDialog();
            refine.DatabasePath = resultDatabase;
            refine.TableName = "Events";
            List<string> result = refine.ShowDialog();
            // An empty list means the dialog gave nothing back. Otherwise result[0] is the
            // condition to add and result[1] is its label text.
            if (result.Count == 0)
                return;
            lblRefine.Text = result[1];
            fromDate = Convert.ToDateTime(refine.FromDate);
            toDate = Convert.ToDateTime(refine.ToDate);
            // Refinements build up: "error" refined by x and then by y becomes ((error) & (x)) &
            // (y).
            StartSearch(Both(lastQuery, result[0]));
        }
    }
}
