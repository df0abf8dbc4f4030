/*
 * Loads suggestion data on a background worker and shows it as a clickable table under a search
 * box in a hosted web page. The load runs once at construction and again on each timer tick while
 * IsTimerActivated holds. On the first DocumentCompleted the class binds wrappers to the page's
 * text box, suggestion row and suggestion table. After that, each key-up either moves the
 * selection with the arrow keys or rebuilds the table's HTML from DataTable rows matching the
 * typed text. Page scripts do the hiding, selecting and value assignment. Key handling is ignored
 * until the first load has completed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Text;
using System.Windows.Forms;

using Prism.SearchDAL.DAL;
using Prism.FrameWork.DAL;

namespace Prism.EventLogSearch {
    public class AutoSuggestTableProcess {
        
        /// <summary>
        /// This flag gates both the first timer start and every tick's reload. DoWork clears it
        /// when loading throws, after which the timer keeps ticking but no further reload starts.
        /// </summary>
        private bool _IsTimerActivated = true; public bool IsTimerActivated { get { return _IsTimerActivated; } set { _IsTimerActivated = value; } }

        /// <summary>
        /// The setter applies the new interval to the timer straight away, so a change takes effect
        /// while the timer is running.
        /// </summary>
        private int _timerIntervalMinutes = 10; public int TimerIntervalMinutes { get { return _timerIntervalMinutes; } set { _timerIntervalMinutes = value; _timer.Interval = MillisecondConvertor.GetMillisecondConvertorFromMinutes(value).Value; } }
        
        /// <summary>
        /// This is the Windows Forms timer, so Tick and the reload request it makes run on the UI
        /// thread.
        /// </summary>
        private Timer _timer = new Timer();

        private BackgroundWorker wk_Process = new BackgroundWorker();

        /// <summary>
        /// This becomes true after the first completed load and is never cleared again.
        /// </summary>
        private bool _dataLoaded = false;
        private DataTable dtCommon;
        private WebBrowser _browser;
        
        private ExtendedHTMLElement txtBox;
        private ExtendedHTMLElement AutoSuggestBox;
        private ExtendedHTMLElement AutoSuggestTable;

        public AutoSuggestTableProcess(WebBrowser Browser) {
            this._browser = Browser;
            wk_Process.DoWork += new DoWorkEventHandler(wk_Process_DoWork);
            wk_Process.RunWorkerCompleted += new RunWorkerCompletedEventHandler(wk_Process_RunWorkerCompleted);
            wk_Process.WorkerSupportsCancellation = true;
            _browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_browser_DocumentCompleted);
            _timer.Tick += new EventHandler(_timer_Tick);
            // Interval is taken from the default of 10 minutes at construction; setting
            // TimerIntervalMinutes later resets it.
            MillisecondConvertor millisecondConvertor = MillisecondConvertor.GetMillisecondConvertorFromMinutes(_timerIntervalMinutes);
            _timer.Interval = millisecondConvertor.Value;
            if (_IsTimerActivated) _timer.Start();
            // The first load starts immediately rather than one full interval later.
            this.Run();

        }
        void _timer_Tick(object sender, EventArgs e) {
            if (_IsTimerActivated) this.Run();
        }

        void wk_Process_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // The loaded table replaces the old one here, on the UI thread that filters it.
            if (dtCommon != null) dtCommon.Rows.Clear();
            // If DoWork threw, Result is null and dtCommon becomes null. GetHTMLTable then returns
            // empty, because Select on the null table throws inside its try.
            dtCommon = (DataTable)e.Result;
            _dataLoaded = true;
        }
        void wk_Process_DoWork(object sender, DoWorkEventArgs e) {
            try {
                AutosuggestData autosuggest = new AutosuggestData();
                e.Result = autosuggest.AutoData;

            } catch {
                // CancelAsync only records a request. The effective step is clearing the flag so
                // later ticks stop reloading.
                wk_Process.CancelAsync(); _IsTimerActivated = false;
            }

        }
        void _browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            // The null check binds the wrappers once, to the first loaded document; later
            // navigations keep them.
            if (txtBox == null) {
                txtBox = new ExtendedHTMLElement("txtSearchString", _browser.Document);
                txtBox.KeyUp += new ExtendedHTMLElement.KeyUped(txtBox_KeyUp);
                AutoSuggestBox = new ExtendedHTMLElement("AutoSuggestRow", _browser.Document);
                // Hiding at bind time makes the suggestion row start out hidden.
                _browser.Document.InvokeScript("HideAutosuggest");
                AutoSuggestTable = new ExtendedHTMLElement("AutoSuggestTable", _browser.Document);
            }
        }

        void txtBox_KeyUp(object sender, HtmlElementEventArgs e) {
            if (!_dataLoaded) return;
            // Arrow keys only move the selection while the box is visible; otherwise they fall
            // through and rebuild the list like any other key.
            if (AutoSuggestBox.Visible == true) {
                if (e.KeyPressedCode == (int)System.Windows.Forms.Keys.Down) {
                    _browser.Document.InvokeScript("SelectRowDown");
                    return;
                } else if (e.KeyPressedCode == (int)System.Windows.Forms.Keys.Up) {
                    _browser.Document.InvokeScript("SelectRowUp");
                    return;
                }
            }
            string strSuggestion = GetHTMLAutoSuggestString(txtBox.Text);
            if (strSuggestion == string.Empty) {
                _browser.Document.InvokeScript("HideAutosuggest");
            } else {
                AutoSuggestTable.InnerHtml = strSuggestion;
                AutoSuggestBox.Visible = true;
            }
        }
        private string GetHTMLAutoSuggestString(string SearchString) {
            if (SearchString == string.Empty) {
                _browser.Document.InvokeScript("HideAutosuggest");
                return string.Empty;
            }

            // The text is lowercased here, and GetHTMLTable also compares case-insensitively.
            string htmlTable = GetHTMLTable(SearchString.ToLower(), dtCommon);

            if (htmlTable == string.Empty) {
                _browser.Document.InvokeScript("HideAutosuggest");
                return string.Empty;
            } else {
                return htmlTable;
            }
        }
        private string GetHTMLTable(string SearchString, DataTable dtData) {
            // An empty where clause means the text gives no query, so no suggestions are shown.
            string whereClause = AutosuggestData.GetWhereClause(SearchString);
            if (whereClause == string.Empty) return string.Empty;
            // Lookup mode 1 is tried, then mode 2, with "0" meaning no match. If neither matches,
            // typecode falls back to the search text itself. Below, when typecode differs from the
            // text, event-type and log-type rows are kept only if their decoded name contains the
            // text.
            string typecode = PmsLogEnumLookup.GetTypeCode(SearchString, 1);
            if (typecode == "0")
            {
                typecode = PmsLogEnumLookup.GetTypeCode(SearchString, 2);
                if (typecode == "0") typecode = SearchString;
            }


            DataRow[] drs = null;
            // A filter that DataTable.Select cannot parse or evaluate throws, and that is turned
            // into no suggestions.
            try { drs = dtData.Select(whereClause); } catch { return string.Empty; }
            if (drs.Length <= 0) return string.Empty;
            string rheader = "<TABLE style=\" width:100%\" border=\"0\" cellspacing=\"0\" id=\"AutoTable\">";
            int i = 1;string autosuggeststr;string tmpstr;int indstr;int intstr;
            foreach (DataRow dr in drs) {
                // i starts at 1 and advances only for emitted rows, so at most 10 rows appear.
                // Skipped rows take no number: if the second and third matches are skipped, the
                // fourth becomes TR2.
                if (i >= 11) break;
                autosuggeststr=string.Empty;
                // Rows are read as category in column 0 and value in column 1. Event-type and
                // log-type values are codes that are mapped to names before display.
                if (dr[0].ToString().ToLower() != "event type" && dr[0].ToString().ToLower() != "log type")
                    autosuggeststr = dr[0].ToString() + ": " + dr[1].ToString();
                else
                {
                    tmpstr = dr[1].ToString();

                    if (dr[0].ToString().ToLower() == "event type")
                    {
                        tmpstr = PmsLogEnumLookup.GetEventType(dr[1].ToString());
                    }
                    else if (dr[0].ToString().ToLower() == "log type")
                    {
                        tmpstr = PmsLogEnumLookup.GetLogType(dr[1].ToString());
                    }
                    if (typecode.ToLower() != SearchString.ToLower())
                    {
                        indstr = tmpstr.ToLower().IndexOf(SearchString.ToLower());
                        if (indstr < 0) continue;

                    }
                    autosuggeststr = dr[0].ToString() + ": " + tmpstr;
                }
                rheader = rheader + "<TR id=\"TR" + i + "\"  onclick=\"" + WebUtility.HtmlEncode("javascript:AssignAutoSuggestValue('" + JsStringEncode(autosuggeststr) + "');") + "\" onmousemove=\"javascript:OnMouseMoveSelectRow(" + i + ")\">";
                rheader = rheader + "<TD id=\"TD1" + i + "\" style=\" width:100%; text-align:left;font-size:10px\"><font face=\"Arial\">" + WebUtility.HtmlEncode(autosuggeststr) + "</font></TD>";
                intstr=0;
                if(int.TryParse(dr[2].ToString(), out intstr))intstr.ToString("n0");

                rheader = rheader + "</TR>";

                i++;
            }
                
            // A trailing row holds the close link that calls the page's CloseAutosuggest.
            rheader = rheader + "<TR>";
            rheader = rheader + "<TD style=\" width:50%; text-align:left\">";
            rheader = rheader + "<TD style=\" width:50%;text-align:right;color:#008000;font-size:8px\"><font face=\"Arial\"><a href=\"javascript:CloseAutosuggest();\"  onclick=\"javascript:CloseAutosuggest();\">close</font></TD>";
            rheader = rheader + "</TR>";
            rheader = rheader + "</TABLE>";
            return rheader;
        }
        private static string JsStringEncode(string value) {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value) {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == ' ')
                    sb.Append(c);
                else
                    sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// The busy check stops a tick from overlapping a running load; RunWorkerAsync on a busy
        /// worker would throw.
        /// </summary>
        public void Run() { if (!wk_Process.IsBusy) wk_Process.RunWorkerAsync(); }
    }
}
