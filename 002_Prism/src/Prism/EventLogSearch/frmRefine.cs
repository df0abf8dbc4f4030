/*
 * Builds a modal dialog that narrows an event log search. It loads the distinct values of eight
 * event columns and the log time range from a database file. The user checks values, types
 * description terms and picks dates, and the dialog returns a query string plus a readable
 * summary. The constructor starts a BackgroundWorker whose DoWork runs InitializeControls on the
 * UI thread; RunWorkerCompleted then shows either the refine panel or, for the three-argument
 * constructor, a tag cloud for one column. The Refine button (btnOK_Click) or a tag click
 * (frmTagCloud_TagClicked via TagCloudRefine) fills the result fields, sets DialogResult.OK and
 * closes, after which the caller reads SearchQuery, RefineString, FromDate and ToDate.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using System.Data;
using Prism.FrameWork.DAL;
using Prism.Win.Controls;
using System.Collections.Generic;

using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using System.Linq;
using System.Configuration;

#endregion
namespace Prism.EventLogSearch
{
    /// <summary>
    /// The refine panel and the embedded tag cloud have the same location and size, so the form
    /// switches between them by toggling their Visible flags rather than opening another window.
    /// </summary>
    public class frmRefine : Form
    {
        #region Fields
        /// <summary>
        /// Query handed back to the caller: clauses joined by " &amp; ", each of the form
        /// "field:value[,value]" in double quotes. It is reset to empty on cancel.
        /// </summary>
        private string  _searchQuery=string.Empty;
        /// <summary>
        /// Human-readable twin of _searchQuery: clauses joined by " AND ", with display names where
        /// the query uses codes, ending with the time range.
        /// </summary>
        private  string  _refineString=string.Empty;
        bool _exactMatch;
        string _tableName = string.Empty;
        string _databasePath = string.Empty;
        string _fromDate = string.Empty;
        string _toDate = string.Empty;
        string _tagName = string.Empty;
        /// <summary>
        /// Static, so a value read from config by one instance stays in place for later instances.
        /// If the RefineCount setting is missing or is not a boolean, the constructors swallow the
        /// error and the previous value (initially false) stays. It decides whether list entries
        /// carry row counts and whether any LinkLabel on the panel is shown.
        /// </summary>
        public static bool showRefineCount;
        /// <summary>
        /// Runs the initial load. It is created in code rather than by the designer, so its
        /// handlers are attached in both constructors.
        /// </summary>
        private System.ComponentModel.BackgroundWorker wpRefineProcessing;
        
        #endregion
        /// <summary>
        /// Opens the full refine panel. The database path and table name are kept before loading
        /// starts because InitializeControls reads them. The label text is set after
        /// RunWorkerAsync, but the invoked load cannot run until this constructor returns control
        /// to the message loop.
        /// </summary>
        public frmRefine(string DatabasePath,string TableName)
        {
            this._tableName = TableName;
            this._databasePath = DatabasePath;
            InitializeComponent();
            this.tagCloudForm.TagClicked += new TagCloudForm.TagClick(frmTagCloud_TagClicked);
            this.tagCloudForm.Closed += new TagCloudForm.Close(tagCloudForm_Closed);
            this.tagCloudForm.RefineOptionClicked += new TagCloudForm.RefineOption(tagCloudForm_RefineOptionClicked);
            try
            {
                // AppSettings returns null for an absent key, so the ToString call throws and the
                // empty catch leaves showRefineCount unchanged.
                showRefineCount = Convert.ToBoolean(ConfigurationManager.AppSettings["RefineCount"].ToString());
            }
            catch
            {
            }
            this.wpRefineProcessing = new BackgroundWorker();
            this.wpRefineProcessing.DoWork += new DoWorkEventHandler(wpRefineProcessing_DoWork);
            this.wpRefineProcessing.RunWorkerCompleted += new RunWorkerCompletedEventHandler(wpRefineProcessing_RunWorkerCompleted);
            this.wpRefineProcessing.WorkerReportsProgress = true;
            this.wpRefineProcessing.WorkerSupportsCancellation = true;
            // Loading starts before the form is shown, so the handle that DoWork invokes on is
            // made here. RunWorkerCompleted decides whether the refine panel or the tag cloud
            // appears.
            this.CreateHandle();
            this.wpRefineProcessing.RunWorkerAsync();
            this.Focus();
            this.lblProcessing.Text = "Loading Refine Information......";
        }

        /// <summary>
        /// Opens straight into the tag cloud for one column. TagName must be one of the names
        /// ShowTag switches on (a "mnu..." or "lnkTag..." name); any other name leaves both the
        /// panel and the cloud hidden after loading.
        /// </summary>
        public frmRefine(string TagName, string DatabasePath, string TableName)
        {
            this._tableName = TableName;
            this._databasePath = DatabasePath;
            InitializeComponent();
            this.tagCloudForm.TagClicked += new TagCloudForm.TagClick(frmTagCloud_TagClicked);
            this.tagCloudForm.Closed += new TagCloudForm.Close(tagCloudForm_Closed);
            this.tagCloudForm.RefineOptionClicked += new TagCloudForm.RefineOption(tagCloudForm_RefineOptionClicked);
            this.tagCloudForm.CloseButtonText = "&Cancel";
            try
            {
                showRefineCount = Convert.ToBoolean(ConfigurationManager.AppSettings["RefineCount"].ToString());
            }
            catch
            {
            }
            // These two fields are read in RunWorkerCompleted, which calls ShowTag(_tagName)
            // instead of ShowControls when isOnlyTagCloud is set.
            this._tagName = TagName;
            this.isOnlyTagCloud = true;
            this.wpRefineProcessing = new BackgroundWorker();
            this.wpRefineProcessing.DoWork += new DoWorkEventHandler(wpRefineProcessing_DoWork);
            this.wpRefineProcessing.RunWorkerCompleted += new RunWorkerCompletedEventHandler(wpRefineProcessing_RunWorkerCompleted);
            this.wpRefineProcessing.WorkerReportsProgress = true;
            this.wpRefineProcessing.WorkerSupportsCancellation = true;
            this.CreateHandle();
            this.wpRefineProcessing.RunWorkerAsync();
            this.lblProcessing.Text = "Loading Tag Cloud......";
            this.Focus();
        }

        /// <summary>
        /// Raised by the tag cloud to switch to the full panel. Clearing isOnlyTagCloud keeps later
        /// code on the panel path.
        /// </summary>
        void tagCloudForm_RefineOptionClicked()
        {
            this.tagCloudForm.Visible = false;
            this.pnlRefineMain.Visible = true;
            this.isOnlyTagCloud = false;
            this.ShowControls();
        }

        /// <summary>
        /// Closing the embedded cloud closes the whole dialog, leaving DialogResult at its default.
        /// </summary>
        void tagCloudForm_Closed()
        {
            this.Close();
        }

        /// <summary>
        /// Runs on the UI thread once InitializeControls has finished. Because DoWork never checks
        /// CancellationPending, a cancel pressed during loading only takes effect here through the
        /// cancelRequest flag.
        /// </summary>
        private void wpRefineProcessing_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set by btnCancel_Click while loading: discard any query, dispose the progress
            // animation and close as a cancel.
            if (cancelRequest)
            {
                this._searchQuery = "";
                this.DialogResult = DialogResult.Cancel;
                this.picRefineProcessing.Image.Dispose();
                this.Close();
                return;
            }
            // Exceptions other than CrudException thrown by InitializeControls come back through
            // Invoke into DoWork and arrive here. After the message, the form still shows whatever
            // was loaded.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Refine", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (!this.isOnlyTagCloud)
            {
                this.ShowControls();
                return;
            }
            this.ShowTag(this._tagName);
        }

        /// <summary>
        /// BackgroundWorker only provides the asynchronous start here; all of the work runs on the
        /// UI thread, so the form does not respond to input while InitializeControls runs.
        /// </summary>
        private void wpRefineProcessing_DoWork(object sender, DoWorkEventArgs e)
        {
            // The lists and date pickers belong to the UI thread, so they are filled there.
            this.Invoke(new MethodInvoker(this.InitializeControls));
        }

        /// <summary>
        /// Written by btnCancel_Click while the worker is busy and read once in RunWorkerCompleted.
        /// </summary>
        private bool cancelRequest = false;
        /// <summary>
        /// True while the dialog is in tag-cloud-only mode. It chooses between ShowTag and
        /// ShowControls when loading completes.
        /// </summary>
        private bool isOnlyTagCloud = false;


        /// <summary>
        /// Builds both result strings from the checked items, the description text and the date
        /// range. For example, checking Event ID entries "4624 (12)" and "4625 (3)" appends &amp;
        /// "event_id:4624,4625" to the query and AND Event Id:"4624,4625" to the summary.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {            
            // Validation stops here with the dialog still open. The error icon is cleared again
            // from dateTimePickerFrom_ValueChanged.
            if (this.dateTimePickerFrom.Value > this.dateTimePickerTo.Value)
            {
                this._errorProvider.SetError(this.dateTimePickerFrom, "From date should be less than To date");
                return;
            }

            string buffer = string.Empty;            
            // For log and event types the query needs type codes, which GetCommaSeparatedValues
            // supplies. The loop below rebuilds the list from display names for the summary, so
            // the two strings differ for these two columns.
            buffer = GetCommaSeparatedValues(this.lstLogType);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"logtype:" + buffer + "\"";
                buffer = string.Empty;
                // The comma goes in front of each name, and TrimStart then removes the one before
                // the first name: ",Security,System" becomes "Security,System".
                for (int ctr = 0; ctr < lstLogType.CheckedItems.Count; ctr++)
                {
                    buffer = buffer + "," + RefineUtils.RemoveCount(this.lstLogType.CheckedItems[ctr].ToString());
                }
                buffer = buffer.Trim();                
                buffer = buffer.TrimStart(',');
                _refineString = _refineString + " AND LogType:\"" + buffer + "\"";
                
            }
                        
            buffer = GetCommaSeparatedValues(this.lstEventType);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"eventtype:" + buffer + "\"";
                buffer = string.Empty;
                for (int ctr = 0; ctr < lstEventType.CheckedItems.Count; ctr++)
                {
                    buffer = buffer + "," + RefineUtils.RemoveCount(this.lstEventType.CheckedItems[ctr].ToString());
                }
                buffer = buffer.Trim();                
                buffer = buffer.TrimStart(',');
                _refineString = _refineString + " AND EventType:\"" + buffer + "\"";
            }

            // For the remaining columns one buffer serves both strings, so any "!(" and ")!"
            // markers added by GetCommaSeparatedValues also appear in the summary.
            buffer = GetCommaSeparatedValues(this.lstEventId);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"event_id:" + buffer + "\"";
                _refineString = _refineString + " AND Event Id:\"" + buffer + "\"";
            }

            buffer = GetCommaSeparatedValues(this.lstSystem);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"computer:" + buffer + "\"";
                _refineString = _refineString + " AND System:\"" + buffer + "\"";
            }

            buffer = GetCommaSeparatedValues(this.lstDomain);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"domain:" + buffer + "\"";
                _refineString = _refineString + " AND Domain:\"" + buffer + "\"";
            }

            buffer = GetCommaSeparatedValues(this.lstSource);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"event source:" + buffer + "\"";
                _refineString = _refineString + " AND Event Source:\"" + buffer + "\"";
            }

            buffer = GetCommaSeparatedValues(this.lstUser);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"user:" + buffer + "\"";
                _refineString = _refineString + " AND User:\"" + buffer + "\"";
            }

            buffer = GetCommaSeparatedValues(this.lstCategory);
            if (buffer.Length > 0)
            {
                _searchQuery = _searchQuery + " & \"cat:" + buffer + "\"";
                _refineString = _refineString + " AND Category:\"" + buffer + "\"";
            }

            // The description is copied raw into the summary first. Then it is rewritten into a
            // parenthesised group of desc: terms for the query.
            if (this.txtDescription.Text.Length > 0)
            {
                buffer = this.txtDescription.Text;
                _refineString = _refineString + " AND Description: " + buffer;
                buffer = buffer.Replace(',', '^');
                // Parentheses are wrapped the same way as list values in GetCommaSeparatedValues,
                // so "(admin)" becomes "!(admin)!".
                buffer = buffer.Replace("(", "!(").Replace(")", ")!");
                List<string> words = RefineUtils.initParameterList(buffer);
                _searchQuery += " & (";
                foreach (string word in words)
                {
                    // A word "and" or "or" in any case is passed through between spaces as an
                    // operator instead of becoming a desc: term.
                    if (word.ToLower() == "and" | word.ToLower() == "or")
                    {
                        _searchQuery = _searchQuery + " " + word + " ";
                        continue;
                    }
                    // A word already holding a field separator is copied as it is when it also
                    // holds a double quote. Otherwise it is wrapped as a quoted desc: term with a
                    // leading space. Plain words take the last branch, with no space in front.
                    if (word.Contains("=") | word.Contains(":"))
                    {
                        if (word.Contains("\""))
                        {
                            _searchQuery += word;
                        }
                        else
                        {
                            _searchQuery = _searchQuery + " \"desc:" + word + "\"";
                        }
                    }
                    else
                    {
                        _searchQuery = _searchQuery + "\"desc:" + word + "\"";
                    }                    
                }
                _searchQuery += ")";
                _searchQuery = _searchQuery.Replace('^', ',');
            }            

            // The pickers' values are stored as strings in the current culture's default DateTime
            // format, and these are what FromDate and ToDate return.
            this._fromDate = this.dateTimePickerFrom.Value.ToString();
            this._toDate = this.dateTimePickerTo.Value.ToString();
            _refineString += " AND Time range: " + _fromDate + " - " + _toDate;
            _searchQuery = _searchQuery.Trim();
            // Every clause was added with a leading " & ", so trimming whitespace, then a leading
            // '&', then whitespace again leaves the query starting at its first quoted term.
            _searchQuery = _searchQuery.TrimStart('&');
            _searchQuery = _searchQuery.Trim();
            _refineString = _refineString.Trim();
            // Each summary clause starts with " AND ". After Trim, removing leading 'A', then 'N',
            // then 'D' strips that first keyword: "AND LogType:..." becomes " LogType:...". The
            // single time-range clause is always present, so the summary never comes out empty.
            _refineString = _refineString.TrimStart('A');
            _refineString = _refineString.TrimStart('N');
            _refineString = _refineString.TrimStart('D');

            // Setting DialogResult on a modal form already ends ShowDialog; Close also covers the
            // case where the form is shown modelessly.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        
       
        /// <summary>
        /// The form may be shown while loading is still running, with only the progress picture and
        /// label visible.
        /// </summary>
        private void frmRefine_Load(object sender, System.EventArgs e)
        {
            this.Visible = true;
            this.Focus();
        }

        /// <summary>
        /// Also reached through Escape, because this button is the form's CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // While loading, the form stays open. RunWorkerCompleted sees cancelRequest and
            // performs the same steps as the lines below.
            if (wpRefineProcessing.IsBusy)
            {
                this.cancelRequest = true;
                this.wpRefineProcessing.CancelAsync();
                return;
            }
            this._searchQuery = "";
            this.DialogResult = DialogResult.Cancel;
            this.picRefineProcessing.Image.Dispose();
            this.Close();
        }

        /// <summary>
        /// Shared MouseMove handler of all eight checked lists. It shows the full text of the item
        /// under the pointer, which may be wider than the list.
        /// </summary>
        private void lstBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender is ListBox)
            {
                tooltipCtrl.UseFading = true;
                ListBox lstBox = (ListBox) sender;
                int index = lstBox.IndexFromPoint(e.Location);
                // IndexFromPoint returns -1 away from any item. Comparing with the current tip
                // sets the tip only when the pointer reaches a different item, not on every mouse
                // move.
                if ((index >= 0) && (index < lstBox.Items.Count) && (tooltipCtrl.GetToolTip(lstBox)!= lstBox.Items[index].ToString()))
                {
                    tooltipCtrl.SetToolTip(lstBox, lstBox.Items[index].ToString());
                }
            }
        }


        /// <summary>
        /// Returns the checked items of one list as a comma-joined string, or an empty string when
        /// nothing is checked; callers use the empty result to skip that column. The row counts are
        /// removed from each item first.
        /// </summary>
        private string GetCommaSeparatedValues(CheckedListBox lstBox)
        {
            string buffer = string.Empty;
            // An empty string here tells btnOK_Click to add no clause for this list.
            if (lstBox.CheckedItems.Count <= 0)
                return buffer;
            for (int i = 0; i < lstBox.CheckedItems.Count; i++)
            {
                if (lstBox.Name.Equals("lstLogType"))
                {
                    // Log types and event types are listed by display name but queried by code;
                    // the second argument (1 or 2) selects which lookup GetExactTypeCode uses.
                    string logTypeCode = PmsLogEnumLookup.GetExactTypeCode(RefineUtils.RemoveCount((string)lstBox.CheckedItems[i]), 1);
                    buffer = buffer + logTypeCode + ",";
                }
                else if (lstBox.Name.Equals("lstEventType"))
                {
                    string eventTypeCode = PmsLogEnumLookup.GetExactTypeCode(RefineUtils.RemoveCount((string)lstBox.CheckedItems[i]), 2);
                    buffer = buffer + eventTypeCode + ",";
                }
                else
                {
                    // Literal parentheses in a value are marked as "!(" and ")!", so "App (Main)"
                    // becomes "App !(Main)!". The same marking is used for description words.
                    string lstString = RefineUtils.RemoveCount(lstBox.CheckedItems[i].ToString()).Replace("(", "!(").Replace(")", ")!");
                    buffer = buffer + lstString + ",";
                }
            }
            // Every item was followed by a comma; only the last one is removed: "4624,4625,"
            // becomes "4624,4625".
            buffer = buffer.TrimEnd(',');
            return buffer;
        }

        private string MatchString(Match m)
        {
            string val = m.ToString();
            return "<span>" + val + "</span>";
        }

        
        
        
        /// <summary>
        /// Fills the eight lists and the two date pickers from the database. It runs on the UI
        /// thread through Invoke from DoWork, because it touches controls directly. It does nothing
        /// when no table name is set or the database file does not exist, and then the form shows
        /// empty lists with pickers at their defaults.
        /// </summary>
        private void InitializeControls()
        {
            if (this._tableName == string.Empty)
                return;
            if (!File.Exists(this._databasePath))
                return;
            // For any table other than Events, the join limits the read to Events rows whose
            // RowNum appears in that table. For a table "results1", the query ends with "FROM
            // Events e,results1 t where t.RowNum=e.RowNum".
            string joinClause = "," + this._tableName + " t where t.RowNum=e.RowNum";
            string strSelect = string.Empty;
            if (this._tableName.ToLower() != "events")
            {
                strSelect = @"SELECT 
[EventId],[LogType],[EventType],[Domain],[EventSource],[EventUser],[CategoryId],
[Computer]
FROM Events e"+joinClause;
            }
            else
            {
                strSelect = @"SELECT 
[EventId],[LogType],[EventType],[Domain],[EventSource],[EventUser],[CategoryId],
[Computer]
FROM Events e";
            }
                 
            try
            {

                DataTable dtbl = null;


                // Each CRUD instance is opened for one query and disposed by its using block. A
                // second instance below reads the times.
                using (Prism.FrameWork.Data.CRUD inst = new Prism.FrameWork.Data.CRUD(this._databasePath))
                {
                    dtbl = inst.DataTable(strSelect);
                    UniqueList UniqueEventId = new UniqueList();
                    UniqueList UniqueLogType = new UniqueList();
                    UniqueList UniqueEventType = new UniqueList();
                    UniqueList UniqueDomain = new UniqueList();
                    UniqueList UniqueEventSource = new UniqueList();
                    UniqueList UniqueEventUser = new UniqueList();
                    UniqueList UniqueCategory = new UniqueList();
                    UniqueList UniqueSystem = new UniqueList();

                    // Empty cell values are skipped in every column, so blank values never appear
                    // as list entries.
                    foreach (DataRow row in dtbl.Rows)
                    {
                        string strEventId = row["EventId"].ToString();
                        if (strEventId != string.Empty)
                            UniqueEventId.Add(strEventId);

                        // Log and event types are stored as codes and listed by display name. The
                        // code is upper-cased before lookup, and an empty lookup result leaves the
                        // value out.
                        string strLogType = PmsLogEnumLookup.GetLogType(row["LogType"].ToString().ToUpper());
                        if (strLogType != string.Empty)
                            UniqueLogType.Add(strLogType);

                        string strEventType = PmsLogEnumLookup.GetEventType(row["EventType"].ToString().ToUpper());
                        if (strEventType != string.Empty)
                            UniqueEventType.Add(strEventType);

                        string strDomain = row["Domain"].ToString();
                        if (strDomain != string.Empty)
                            UniqueDomain.Add(strDomain);

                        string strEventSource = row["EventSource"].ToString();
                        if (strEventSource != string.Empty)
                            UniqueEventSource.Add(strEventSource);

                        string strEventUser = row["EventUser"].ToString();
                        if (strEventUser != string.Empty)
                            UniqueEventUser.Add(strEventUser);

                        string strCategory = row["CategoryId"].ToString();
                        if (strCategory != string.Empty)
                            UniqueCategory.Add(strCategory);

                        string strSystem = row["Computer"].ToString();
                        if (strSystem != string.Empty)
                            UniqueSystem.Add(strSystem);
                    }

                    // Without counts, each list gets its values directly. With counts, each value
                    // is labelled with its number of matching rows.
                    if (!showRefineCount)
                    {
                        lstEventId.Items.AddRange(UniqueEventId.ToArray());
                        lstLogType.Items.AddRange(UniqueLogType.ToArray());
                        lstEventType.Items.AddRange(UniqueEventType.ToArray());
                        lstDomain.Items.AddRange(UniqueDomain.ToArray());
                        lstSource.Items.AddRange(UniqueEventSource.ToArray());
                        lstUser.Items.AddRange(UniqueEventUser.ToArray());
                        lstCategory.Items.AddRange(UniqueCategory.ToArray());
                        lstSystem.Items.AddRange(UniqueSystem.ToArray());

                    }
                    else
                    {
                        List<string> eventId = new List<string>();
                        List<string> logType = new List<string>();
                        List<string> eventType = new List<string>();
                        List<string> domain = new List<string>();
                        List<string> eventSource = new List<string>();
                        List<string> eventUser = new List<string>();
                        List<string> category = new List<string>();
                        List<string> system = new List<string>();

                        foreach (string ent in UniqueEventId)
                        {
                            // Event ID, log type and event type are compared as unquoted numbers
                            // in DataTable.Select. Log and event type names are turned back into
                            // codes for the filter.
                            string expression = "[EventID] =" + ent;
                            DataRow[] dtRows = dtbl.Select(expression);
                            // "n0" adds culture group separators, so 1234 rows show as "Security
                            // (1,234)" in an en-US culture. NumericCompare and
                            // RefineUtils.RemoveCount later strip this suffix again.
                            string count = dtRows.Length.ToString("n0");
                            eventId.Add(ent + " (" + count + ")");
                        }

                        foreach (string lType in UniqueLogType)
                        {
                            string expression = "[LogType] ="+ PmsLogEnumLookup.GetExactTypeCode(lType, 1);
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            logType.Add(lType + " (" + count + ")");
                        }

                        foreach (string leType in UniqueEventType)
                        {
                            string expression = "[EventType] =" + PmsLogEnumLookup.GetExactTypeCode(leType, 2);
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            eventType.Add(leType + " (" + count + ")");
                        }                        

                        foreach (string doms in UniqueDomain)
                        {
                            // Text columns are quoted for DataTable.Select, with embedded single
                            // quotes doubled: a domain O'Neil gives [Domain] ='O''Neil'.
                            string expression = "[Domain] ='" + doms.Replace("'", "''") + "'";
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            domain.Add(doms + " (" + count + ")");
                        }

                        foreach (string eSource in UniqueEventSource)
                        {
                            string expression = "[EventSource] ='" + eSource.Replace("'", "''") + "'";
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            eventSource.Add(eSource + " (" + count + ")");
                        }

                        foreach (string euser in UniqueEventUser)
                        {
                            string expression = "[EventUser] ='" + euser.Replace("'", "''") + "'";
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            eventUser.Add(euser + " (" + count + ")");
                        }
                        
                        foreach (string cat in UniqueCategory)
                        {
                            string expression = "[CategoryId] ='" + cat.Replace("'", "''") + "'";
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            category.Add(cat + " (" + count + ")");
                        }

                        foreach (string syst in UniqueSystem)
                        {
                            string expression = "[Computer] ='" + syst.Replace("'", "''") + "'";
                            DataRow[] dtRows = dtbl.Select(expression);
                            string count = dtRows.Length.ToString("n0");
                            system.Add(syst + " (" + count + ")");
                        }

                        // Each counted list is built from the matching unique list, so the else
                        // branch is taken only when that unique list is empty.
                        if (eventId.Count > 0)
                            lstEventId.Items.AddRange(eventId.ToArray());
                        else
                            lstEventId.Items.AddRange(UniqueEventId.ToArray());

                        if (logType.Count > 0)
                            lstLogType.Items.AddRange(logType.ToArray());
                        else
                            lstLogType.Items.AddRange(UniqueLogType.ToArray());

                        if (eventType.Count > 0)
                            lstEventType.Items.AddRange(eventType.ToArray());
                        else
                            lstEventType.Items.AddRange(UniqueEventType.ToArray());

                        if (domain.Count > 0)
                            lstDomain.Items.AddRange(domain.ToArray());
                        else
                            lstDomain.Items.AddRange(UniqueDomain.ToArray());

                        if (eventSource.Count > 0)
                            lstSource.Items.AddRange(eventSource.ToArray());
                        else
                            lstSource.Items.AddRange(UniqueEventSource.ToArray());

                        if (eventUser.Count > 0)
                            lstUser.Items.AddRange(eventUser.ToArray());
                        else
                            lstUser.Items.AddRange(UniqueEventUser.ToArray());

                        if (category.Count > 0)
                            lstCategory.Items.AddRange(category.ToArray());
                        else
                            lstCategory.Items.AddRange(UniqueCategory.ToArray());

                        if (system.Count > 0)
                            lstSystem.Items.AddRange(system.ToArray());
                        else
                            lstSystem.Items.AddRange(UniqueSystem.ToArray());
                    }
                }

                // The earliest and latest LogTime become the default range. With no rows, both
                // pickers start at the current time.
                using (Prism.FrameWork.Data.CRUD crudInst = new Prism.FrameWork.Data.CRUD(this._databasePath))
                {
                    if (this._tableName.ToLower() != "events")
                    {
                        // Sorting ascending makes row 0 the earliest time and the last row the
                        // latest.
                        strSelect = "SELECT [LogTime] FROM Events e" + joinClause + " ORDER by [LogTime] ASC";
                    }
                    else
                    {
                        strSelect = "SELECT [LogTime] FROM Events ORDER by [LogTime] ASC";
                    }
                    dtbl = crudInst.DataTable(strSelect);
                    string strFromDateTime = DateTime.Now.ToString();
                    string strToDateTime = DateTime.Now.ToString();
                    if (dtbl.Rows.Count > 0)
                    {
                        strFromDateTime = dtbl.Rows[0][0].ToString();
                        strToDateTime = dtbl.Rows[dtbl.Rows.Count - 1][0].ToString();
                    }
                    // The values go through strings and back with Convert.ToDateTime, so parsing
                    // uses the current culture.
                    this.dateTimePickerFrom.Value = Convert.ToDateTime(strFromDateTime);
                    this.dateTimePickerTo.Value = Convert.ToDateTime(strToDateTime);
                }

                // Event IDs and categories are re-sorted numerically because the designer's Sorted
                // = true orders them as text: with text order "10 (3)" comes before "9 (5)",
                // numerically 9 comes first.
                Object[] items = new Object[lstEventId.Items.Count];

                lstEventId.Items.CopyTo(items, 0);
                
                
                IComparer<Object> compare = new NumericCompare();
                
                Array.Sort(items,compare);

                lstEventId.Items.Clear();
                // Sorted must be turned off before AddRange, or the list would sort the items back
                // into text order.
                lstEventId.Sorted = false;
                
                lstEventId.Items.AddRange(items);

                items = new Object[lstCategory.Items.Count];
                lstCategory.Items.CopyTo(items, 0);


                compare = new NumericCompare();

                Array.Sort(items, compare);

                lstCategory.Items.Clear();
                lstCategory.Sorted = false;

                lstCategory.Items.AddRange(items);
            }
            catch (Prism.FrameWork.Data.CrudException ex)
            {
                // Database errors are only written to a file, so the form still opens with
                // whatever was loaded before the failure. Other exception types are not caught
                // here.
                ex.WriteToFile();
            }
        }

        /// <summary>
        /// Shows every panel control except the progress picture and label. LinkLabels, which
        /// include the tag links and the description Tip link, appear only when showRefineCount is
        /// true.
        /// </summary>
        private void ShowControls()
        {
            foreach (System.Windows.Forms.Control c1 in this.pnlRefineMain.Controls)
            {
                if ((c1.Name != "picRefineProcessing") && (c1.Name != "lblProcessing"))
                {
                    if (c1 is LinkLabel)
                    {
                        if (showRefineCount)
                        {
                            c1.Visible = true;
                        }
                    }
                    else
                        c1.Visible = true;
                }
                else
                    c1.Visible = false;
            }
        }
       
        /// <summary>
        /// Used before the tag cloud is shown; ShowControls brings the panel controls back.
        /// </summary>
        private void HideAllControls()
        {
            foreach (System.Windows.Forms.Control c1 in this.pnlRefineMain.Controls)
            {
                c1.Visible = false;
            }
        }
        
        private enum DataType
        {
            Text,
            Number,
            Date
        }

        /// <summary>
        /// Read by the caller after DialogResult.OK; empty after a cancel.
        /// </summary>
        public string SearchQuery
        {
            get
            {
                return _searchQuery;
            }
        }

        public bool ExactMatch
        {
            get
            {
                return _exactMatch;
            }
            set
            {
                _exactMatch = value;
            }
        }

        /// <summary>
        /// Set only by btnOK_Click or TagCloudRefine, as DateTime.ToString output; empty until
        /// then.
        /// </summary>
        public string FromDate
        {
            get
            {
                return _fromDate;
            }
        }

        public string ToDate
        {
            get
            {
                return _toDate;
            }
        }


        /// <summary>
        /// Summary built alongside SearchQuery, with names and the time range, starting after the
        /// first AND has been removed.
        /// </summary>
        public string RefineString
        {
            get
            {
                return _refineString;
            }
        }
        

        /// <summary>
        /// Shows an explanatory balloon beside the Tip link for 25 seconds (the 25000 ms argument).
        /// </summary>
        private void lnkDescTip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string tipDescription;
            tipDescription = "Log Search results can be refined by providing phrase present in event description.\r\n" +
                "If you want to refine the results having " + char.ConvertFromUtf32(34) + "Special privileges " +" assigned" + char.ConvertFromUtf32(34) + 
                " as part of event description, then provide " + char.ConvertFromUtf32(34) +
                "Special privileges " + " assigned" + char.ConvertFromUtf32(34) + " in Event description text box.";
            this.toolTipEventDesc.Show(tipDescription, this.lnkDescTip, 25000);
        }

        /// <summary>
        /// Clears the date error once From is no longer after To.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePickerFrom.Value <= this.dateTimePickerTo.Value)
            {
               this._errorProvider.Clear();                
            }
        }

        /// <summary>
        /// The clicked link's Name selects the column, so these names must stay in step with the
        /// case labels in ShowTag.
        /// </summary>
        private void lnkTagCloud_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string name = ((LinkLabel)sender).Name;
            this.ShowTag(name);
        }

        /// <summary>
        /// Maps a link or menu name to a tag cloud type and its list. The "mnu..." names come only
        /// through the three-argument constructor; an unknown name does nothing.
        /// </summary>
        private void ShowTag(string Name)
        {
            TagCloudType Type = TagCloudType.EventID;
            switch (Name)
            {
                case "mnuLogType":
                case "lnkTagLogType":
                    Type = TagCloudType.LogType;
                    ShowTagCloud(Type, this.lstLogType);
                    break;
                case "mnuEventType":
                case "lnkTagEventType":
                    Type = TagCloudType.EventType;
                    ShowTagCloud(Type, this.lstEventType);
                    break;
                case "mnuCategory":
                case "lnkTagCategory":
                    Type = TagCloudType.Category;
                    ShowTagCloud(Type, this.lstCategory);
                    break;
                case "mnuEventId":
                case "lnkTagEventID":
                    Type = TagCloudType.EventID;
                    ShowTagCloud(Type, this.lstEventId);
                    break;
                case "mnuSource":
                case "lnkTagSource":
                    Type = TagCloudType.Source;
                    ShowTagCloud(Type, this.lstSource);
                    break;
                case "mnuDomain":
                case "lnkTagDomain":
                    Type = TagCloudType.Domain;
                    ShowTagCloud(Type, this.lstDomain);
                    break;
                case "mnuSystem":
                case "lnkTagSystem":
                    Type = TagCloudType.System;
                    ShowTagCloud(Type, this.lstSystem);
                    break;
                case "mnuUserName":
                case "lnkTagUserName":
                    Type = TagCloudType.UserName;
                    ShowTagCloud(Type, this.lstUser);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hands the column's list box to the cloud before GetTagCloud, then hides the panel so
        /// only the cloud is visible.
        /// </summary>
        private void ShowTagCloud(TagCloudType type, CheckedListBox ListBox)
        {
            this.tagCloudForm.Type = type;
            this.tagCloudForm.ListBox = ListBox;
            this.tagCloudForm.GetTagCloud();
            this.HideAllControls();
            this.tagCloudForm.Visible = true;
            this.pnlRefineMain.Visible = false;
        }

        /// <summary>
        /// Orders list entries by their leading number after the count suffix is removed, for
        /// example "4624 (1,234)" compares as 4624. Text that does not parse compares as 0, because
        /// a failed TryParse sets its out value to 0.
        /// </summary>
        public class NumericCompare : IComparer<Object>
        {
            int IComparer<Object>.Compare(Object x, Object y)
            {
                Int32 xId = -1;
                Int32 yId = -1;
                string tempx = RemoveCount(x.ToString());
                string tempy = RemoveCount(y.ToString());

                Int32.TryParse(tempx, out xId);
                Int32.TryParse(tempy, out yId);
                       
                int value = xId.CompareTo(yId);

                return value;
            }
            /// <summary>
            /// Removes a parenthesised count such as "(1,234)" or "(1.234)" and trims the rest; it
            /// returns an empty string if the regex call throws.
            /// </summary>
            private string RemoveCount(string Value)
            {
                try
                {
                    string retValue = string.Empty;
                    // Matches a count whose groups are separated by commas, as produced by "n0" in
                    // comma-grouping cultures.
                    retValue = Regex.Replace(Value, @"\(\d+[,\d+]*\)", string.Empty, RegexOptions.Compiled | RegexOptions.Multiline);
                    // Second pass for cultures that group digits with periods.
                    retValue = Regex.Replace(retValue, @"\(\d+[\.\d+]*\)", string.Empty, RegexOptions.Compiled | RegexOptions.Multiline);
                    return retValue.Trim();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Finishes a tag click the same way btnOK_Click finishes the panel: it validates the
        /// dates, then replaces rather than appends both strings, adds the time range and trims the
        /// leading '&amp;' and AND before closing with OK.
        /// </summary>
        private void TagCloudRefine(string SearchQuery,string RefineQuery)
        {
            if (this.dateTimePickerFrom.Value > this.dateTimePickerTo.Value)
            {
                this._errorProvider.SetError(this.dateTimePickerFrom, "From date should be less than To date");
                return;
            }

            _searchQuery = SearchQuery;
            _refineString =  RefineQuery;

            this._fromDate = this.dateTimePickerFrom.Value.ToString();
            this._toDate = this.dateTimePickerTo.Value.ToString();
            _refineString += " AND Time range: " + _fromDate + " - " + _toDate;
            _searchQuery = _searchQuery.Trim();
            _searchQuery = _searchQuery.TrimStart('&');
            _searchQuery = _searchQuery.Trim();
            _refineString = _refineString.Trim();
            _refineString = _refineString.TrimStart('A');
            _refineString = _refineString.TrimStart('N');
            _refineString = _refineString.TrimStart('D');

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

      
        /// <summary>
        /// Turns one clicked tag into a single-clause query. TagValue is used as it is, except for
        /// log and event types, which are converted to codes.
        /// </summary>
        private void frmTagCloud_TagClicked(string TagValue, TagCloudType Type)
        {
           string typeCode = string.Empty;
           string searchTerm = string.Empty;
           string refineTerm = string.Empty;

            switch (Type)
            {
                case TagCloudType.LogType:
                    // For log types, the code goes into both the query and the summary.
                    typeCode = PmsLogEnumLookup.GetExactTypeCode(TagValue, 1);                    
                    TagCloudRefine(" & \"logtype:" + typeCode + "\"", " AND LogType:\"" + typeCode + "\"");
                    break;
                case TagCloudType.EventType:
                    typeCode = PmsLogEnumLookup.GetExactTypeCode(TagValue, 2);
                    searchTerm = " & \"eventtype:" + typeCode + "\"";
                    refineTerm = " AND EventType:\"" + typeCode + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
                // For the remaining columns the clause shapes match those built in btnOK_Click,
                // but the value gets no parenthesis marking.
                case TagCloudType.Category:                    
                    searchTerm = searchTerm + " & \"cat:" + TagValue + "\"";
                    refineTerm = refineTerm + " AND Category:\"" + TagValue + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
                case TagCloudType.EventID:
                    searchTerm = searchTerm + " & \"event_id:" + TagValue + "\"";
                    refineTerm = refineTerm + " AND Event Id:\"" + TagValue + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
                case TagCloudType.Source:
                    searchTerm = searchTerm + " & \"event source:" + TagValue + "\"";
                    refineTerm = refineTerm + " AND Event Source:\"" + TagValue + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
                case TagCloudType.Domain:
                    searchTerm = searchTerm + " & \"domain:" + TagValue + "\"";
                    refineTerm = refineTerm + " AND Domain:\"" + TagValue + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
                case TagCloudType.System:
                    searchTerm = searchTerm + " & \"computer:" + TagValue + "\"";
                    refineTerm = refineTerm + " AND System:\"" + TagValue + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
                case TagCloudType.UserName:
                    searchTerm = searchTerm + " & \"user:" + TagValue + "\"";
                    refineTerm = refineTerm + " AND User:\"" + TagValue + "\"";
                    TagCloudRefine(searchTerm, refineTerm);
                    break;
            }
           
        }

        private void frmTagCloud_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this.Visible = true;
            }
            catch
            { }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSystem;
        private System.Windows.Forms.Label lblEventType;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Label lblEventID;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblLogType;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.CheckedListBox lstSource;
        private System.Windows.Forms.CheckedListBox lstEventType;
        private System.Windows.Forms.CheckedListBox lstLogType;
        private System.Windows.Forms.CheckedListBox lstEventId;
        private System.Windows.Forms.CheckedListBox lstUser;
        private System.Windows.Forms.CheckedListBox lstSystem;
        private System.Windows.Forms.CheckedListBox lstDomain;
        private System.Windows.Forms.CheckedListBox lstCategory;
        private System.Windows.Forms.ToolTip tooltipCtrl;
        private System.Windows.Forms.LinkLabel lnkDescTip;
        private System.Windows.Forms.ToolTip toolTipEventDesc;
        private System.Windows.Forms.Label lblProcessing;
        private System.Windows.Forms.PictureBox picRefineProcessing;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.Label lblTimeRange;
        private System.Windows.Forms.LinkLabel lnkTagLogType;
        private System.Windows.Forms.LinkLabel lnkTagEventID;
        private System.Windows.Forms.LinkLabel lnkTagCategory;
        private System.Windows.Forms.LinkLabel lnkTagEventType;
        private System.Windows.Forms.LinkLabel lnkTagUserName;
        private System.Windows.Forms.LinkLabel lnkTagSystem;
        private System.Windows.Forms.LinkLabel lnkTagDomain;
        private System.Windows.Forms.LinkLabel lnkTagSource;
        private System.Windows.Forms.Panel pnlRefineMain;
        private TagCloudForm tagCloudForm;

        /// <summary>
        /// Disposes the designer's component container (error provider and tool tips) before the
        /// base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every panel control except the progress picture and label starts
        /// hidden, and ShowControls reveals them after loading. The panel and tagCloudForm both sit
        /// at (0,0) with size 957x425, which lets the form swap between them. btnOK is the
        /// AcceptButton, so Enter triggers btnOK_Click once the panel is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRefine));
            this.lblSystem = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblEventType = new System.Windows.Forms.Label();
            this.lblLogType = new System.Windows.Forms.Label();
            this.lblEventID = new System.Windows.Forms.Label();
            this.lblCategory = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lstEventId = new System.Windows.Forms.CheckedListBox();
            this.lstLogType = new System.Windows.Forms.CheckedListBox();
            this.lstEventType = new System.Windows.Forms.CheckedListBox();
            this.lstSource = new System.Windows.Forms.CheckedListBox();
            this.lstCategory = new System.Windows.Forms.CheckedListBox();
            this.lstDomain = new System.Windows.Forms.CheckedListBox();
            this.lstSystem = new System.Windows.Forms.CheckedListBox();
            this.lstUser = new System.Windows.Forms.CheckedListBox();
            this.tooltipCtrl = new System.Windows.Forms.ToolTip(this.components);
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lnkDescTip = new System.Windows.Forms.LinkLabel();
            this.toolTipEventDesc = new System.Windows.Forms.ToolTip(this.components);
            this.lblProcessing = new System.Windows.Forms.Label();
            this.picRefineProcessing = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTimeRange = new System.Windows.Forms.Label();
            this.lnkTagLogType = new System.Windows.Forms.LinkLabel();
            this.lnkTagEventType = new System.Windows.Forms.LinkLabel();
            this.lnkTagCategory = new System.Windows.Forms.LinkLabel();
            this.lnkTagEventID = new System.Windows.Forms.LinkLabel();
            this.lnkTagSource = new System.Windows.Forms.LinkLabel();
            this.lnkTagDomain = new System.Windows.Forms.LinkLabel();
            this.lnkTagSystem = new System.Windows.Forms.LinkLabel();
            this.lnkTagUserName = new System.Windows.Forms.LinkLabel();
            this.pnlRefineMain = new System.Windows.Forms.Panel();
            this.tagCloudForm = new TagCloudForm();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefineProcessing)).BeginInit();
            this.pnlRefineMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSystem
            // 
            this.lblSystem.AutoSize = true;
            this.lblSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSystem.Location = new System.Drawing.Point(478, 169);
            this.lblSystem.Name = "lblSystem";
            this.lblSystem.Size = new System.Drawing.Size(53, 15);
            this.lblSystem.TabIndex = 5;
            this.lblSystem.Text = "System";
            this.lblSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSystem.Visible = false;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomain.Location = new System.Drawing.Point(236, 169);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(57, 15);
            this.lblDomain.TabIndex = 4;
            this.lblDomain.Text = "Domain";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDomain.Visible = false;
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSource.Location = new System.Drawing.Point(6, 169);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(52, 15);
            this.lblSource.TabIndex = 3;
            this.lblSource.Text = "Source";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSource.Visible = false;
            // 
            // lblEventType
            // 
            this.lblEventType.AutoSize = true;
            this.lblEventType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEventType.Location = new System.Drawing.Point(237, 7);
            this.lblEventType.Name = "lblEventType";
            this.lblEventType.Size = new System.Drawing.Size(76, 15);
            this.lblEventType.TabIndex = 1;
            this.lblEventType.Text = "Event Type";
            this.lblEventType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEventType.Visible = false;
            // 
            // lblLogType
            // 
            this.lblLogType.AutoSize = true;
            this.lblLogType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogType.Location = new System.Drawing.Point(12, 7);
            this.lblLogType.Name = "lblLogType";
            this.lblLogType.Size = new System.Drawing.Size(65, 15);
            this.lblLogType.TabIndex = 0;
            this.lblLogType.Text = "Log Type";
            this.lblLogType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLogType.Visible = false;
            // 
            // lblEventID
            // 
            this.lblEventID.AutoSize = true;
            this.lblEventID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEventID.Location = new System.Drawing.Point(714, 7);
            this.lblEventID.Name = "lblEventID";
            this.lblEventID.Size = new System.Drawing.Size(60, 15);
            this.lblEventID.TabIndex = 2;
            this.lblEventID.Text = "Event ID";
            this.lblEventID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEventID.Visible = false;
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCategory.Location = new System.Drawing.Point(480, 7);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(63, 15);
            this.lblCategory.TabIndex = 8;
            this.lblCategory.Text = "Category";
            this.lblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCategory.Visible = false;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.Location = new System.Drawing.Point(719, 171);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(79, 15);
            this.lblUserName.TabIndex = 6;
            this.lblUserName.Text = "User Name";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUserName.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(24, 338);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 15);
            this.label2.TabIndex = 14;
            this.label2.Text = "Event Description";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // btnCancel
            // 
            // No DialogResult of its own: btnCancel_Click closes the dialog, and only once loading
            // has finished.
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.Location = new System.Drawing.Point(864, 388);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(771, 389);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&Refine";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // lstEventId
            // 
            this.lstEventId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstEventId.CheckOnClick = true;
            this.lstEventId.FormattingEnabled = true;
            this.lstEventId.HorizontalScrollbar = true;
            this.lstEventId.Location = new System.Drawing.Point(715, 25);
            this.lstEventId.Name = "lstEventId";
            this.lstEventId.Size = new System.Drawing.Size(213, 137);
            this.lstEventId.Sorted = true;
            this.lstEventId.TabIndex = 15;
            this.lstEventId.Visible = false;
            this.lstEventId.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstLogType
            // 
            this.lstLogType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstLogType.CheckOnClick = true;
            this.lstLogType.FormattingEnabled = true;
            this.lstLogType.HorizontalScrollbar = true;
            this.lstLogType.Location = new System.Drawing.Point(12, 25);
            this.lstLogType.Name = "lstLogType";
            this.lstLogType.Size = new System.Drawing.Size(213, 137);
            this.lstLogType.Sorted = true;
            this.lstLogType.TabIndex = 16;
            this.lstLogType.Visible = false;
            this.lstLogType.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstEventType
            // 
            this.lstEventType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstEventType.CheckOnClick = true;
            this.lstEventType.FormattingEnabled = true;
            this.lstEventType.HorizontalScrollbar = true;
            this.lstEventType.Location = new System.Drawing.Point(239, 25);
            this.lstEventType.Name = "lstEventType";
            this.lstEventType.Size = new System.Drawing.Size(213, 137);
            this.lstEventType.Sorted = true;
            this.lstEventType.TabIndex = 17;
            this.lstEventType.Visible = false;
            this.lstEventType.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstSource
            // 
            this.lstSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstSource.CheckOnClick = true;
            this.lstSource.FormattingEnabled = true;
            this.lstSource.HorizontalScrollbar = true;
            this.lstSource.Location = new System.Drawing.Point(9, 189);
            this.lstSource.Name = "lstSource";
            this.lstSource.Size = new System.Drawing.Size(213, 137);
            this.lstSource.Sorted = true;
            this.lstSource.TabIndex = 18;
            this.lstSource.Visible = false;
            this.lstSource.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstCategory
            // 
            this.lstCategory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstCategory.CheckOnClick = true;
            this.lstCategory.FormattingEnabled = true;
            this.lstCategory.HorizontalScrollbar = true;
            this.lstCategory.Location = new System.Drawing.Point(481, 25);
            this.lstCategory.Name = "lstCategory";
            this.lstCategory.Size = new System.Drawing.Size(213, 137);
            this.lstCategory.Sorted = true;
            this.lstCategory.TabIndex = 19;
            this.lstCategory.Visible = false;
            this.lstCategory.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstDomain
            // 
            this.lstDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstDomain.CheckOnClick = true;
            this.lstDomain.FormattingEnabled = true;
            this.lstDomain.HorizontalScrollbar = true;
            this.lstDomain.Location = new System.Drawing.Point(239, 189);
            this.lstDomain.Name = "lstDomain";
            this.lstDomain.Size = new System.Drawing.Size(213, 137);
            this.lstDomain.Sorted = true;
            this.lstDomain.TabIndex = 20;
            this.lstDomain.Visible = false;
            this.lstDomain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstSystem
            // 
            this.lstSystem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstSystem.CheckOnClick = true;
            this.lstSystem.FormattingEnabled = true;
            this.lstSystem.HorizontalScrollbar = true;
            this.lstSystem.Location = new System.Drawing.Point(478, 189);
            this.lstSystem.Name = "lstSystem";
            this.lstSystem.Size = new System.Drawing.Size(213, 137);
            this.lstSystem.Sorted = true;
            this.lstSystem.TabIndex = 21;
            this.lstSystem.Visible = false;
            this.lstSystem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // lstUser
            // 
            this.lstUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstUser.CheckOnClick = true;
            this.lstUser.FormattingEnabled = true;
            this.lstUser.HorizontalScrollbar = true;
            this.lstUser.Location = new System.Drawing.Point(717, 189);
            this.lstUser.Name = "lstUser";
            this.lstUser.Size = new System.Drawing.Size(213, 137);
            this.lstUser.Sorted = true;
            this.lstUser.TabIndex = 22;
            this.lstUser.Visible = false;
            this.lstUser.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBox_MouseMove);
            // 
            // txtDescription
            // 
            this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescription.Location = new System.Drawing.Point(161, 338);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(729, 20);
            this.txtDescription.TabIndex = 7;
            this.txtDescription.Visible = false;
            // 
            // lnkDescTip
            // 
            this.lnkDescTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkDescTip.AutoSize = true;
            this.lnkDescTip.Location = new System.Drawing.Point(908, 345);
            this.lnkDescTip.Name = "lnkDescTip";
            this.lnkDescTip.Size = new System.Drawing.Size(22, 13);
            this.lnkDescTip.TabIndex = 23;
            this.lnkDescTip.TabStop = true;
            this.lnkDescTip.Text = "Tip";
            this.lnkDescTip.Visible = false;
            this.lnkDescTip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDescTip_LinkClicked);
            // 
            // toolTipEventDesc
            // 
            this.toolTipEventDesc.BackColor = System.Drawing.Color.White;
            this.toolTipEventDesc.ToolTipTitle = "EventTracker Log Search";
            // 
            // lblProcessing
            // 
            this.lblProcessing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProcessing.AutoSize = true;
            this.lblProcessing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProcessing.Location = new System.Drawing.Point(383, 174);
            this.lblProcessing.Name = "lblProcessing";
            this.lblProcessing.Size = new System.Drawing.Size(160, 13);
            this.lblProcessing.TabIndex = 25;
            this.lblProcessing.Text = "Loading Refine Information";
            // 
            // picRefineProcessing
            // 
            this.picRefineProcessing.Image = ((System.Drawing.Image)(resources.GetObject("picRefineProcessing.Image")));
            this.picRefineProcessing.Location = new System.Drawing.Point(410, 160);
            this.picRefineProcessing.Name = "picRefineProcessing";
            this.picRefineProcessing.Size = new System.Drawing.Size(106, 11);
            this.picRefineProcessing.TabIndex = 24;
            this.picRefineProcessing.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(352, 394);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 14);
            this.label3.TabIndex = 30;
            this.label3.Text = "To";
            this.label3.Visible = false;
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerTo.CalendarTitleBackColor = System.Drawing.Color.FromArgb(157, 178, 216);
            this.dateTimePickerTo.CalendarTitleForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dateTimePickerTo.CustomFormat = "MM/dd/yyyy hh:mm:ss:tt";
            this.dateTimePickerTo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTo.Location = new System.Drawing.Point(386, 390);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(235, 22);
            this.dateTimePickerTo.TabIndex = 29;
            this.dateTimePickerTo.Visible = false;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrom.Location = new System.Drawing.Point(74, 393);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(38, 14);
            this.lblFrom.TabIndex = 28;
            this.lblFrom.Text = "From";
            this.lblFrom.Visible = false;
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.CalendarTitleBackColor = System.Drawing.Color.FromArgb(157, 178, 216);
            this.dateTimePickerFrom.CalendarTitleForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dateTimePickerFrom.CustomFormat = "MM/dd/yyyy hh:mm:ss:tt";
            this.dateTimePickerFrom.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFrom.Location = new System.Drawing.Point(124, 390);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(216, 22);
            this.dateTimePickerFrom.TabIndex = 27;
            this.dateTimePickerFrom.Visible = false;
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.AutoSize = true;
            this.lblTimeRange.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeRange.Location = new System.Drawing.Point(24, 370);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.Size = new System.Drawing.Size(84, 14);
            this.lblTimeRange.TabIndex = 31;
            this.lblTimeRange.Text = "Time Range";
            this.lblTimeRange.Visible = false;
            // 
            // lnkTagLogType
            // 
            this.lnkTagLogType.AutoSize = true;
            this.lnkTagLogType.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagLogType.LinkColor = System.Drawing.Color.Black;
            this.lnkTagLogType.Location = new System.Drawing.Point(74, 10);
            this.lnkTagLogType.Name = "lnkTagLogType";
            this.lnkTagLogType.Size = new System.Drawing.Size(32, 13);
            this.lnkTagLogType.TabIndex = 32;
            this.lnkTagLogType.TabStop = true;
            this.lnkTagLogType.Text = "(Tag)";
            this.lnkTagLogType.Visible = false;
            this.lnkTagLogType.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagEventType
            // 
            this.lnkTagEventType.AutoSize = true;
            this.lnkTagEventType.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagEventType.LinkColor = System.Drawing.Color.Black;
            this.lnkTagEventType.Location = new System.Drawing.Point(310, 10);
            this.lnkTagEventType.Name = "lnkTagEventType";
            this.lnkTagEventType.Size = new System.Drawing.Size(32, 13);
            this.lnkTagEventType.TabIndex = 33;
            this.lnkTagEventType.TabStop = true;
            this.lnkTagEventType.Text = "(Tag)";
            this.lnkTagEventType.Visible = false;
            this.lnkTagEventType.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagCategory
            // 
            this.lnkTagCategory.AutoSize = true;
            this.lnkTagCategory.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagCategory.LinkColor = System.Drawing.Color.Black;
            this.lnkTagCategory.Location = new System.Drawing.Point(542, 10);
            this.lnkTagCategory.Name = "lnkTagCategory";
            this.lnkTagCategory.Size = new System.Drawing.Size(32, 13);
            this.lnkTagCategory.TabIndex = 34;
            this.lnkTagCategory.TabStop = true;
            this.lnkTagCategory.Text = "(Tag)";
            this.lnkTagCategory.Visible = false;
            this.lnkTagCategory.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagEventID
            // 
            this.lnkTagEventID.AutoSize = true;
            this.lnkTagEventID.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagEventID.LinkColor = System.Drawing.Color.Black;
            this.lnkTagEventID.Location = new System.Drawing.Point(773, 9);
            this.lnkTagEventID.Name = "lnkTagEventID";
            this.lnkTagEventID.Size = new System.Drawing.Size(32, 13);
            this.lnkTagEventID.TabIndex = 35;
            this.lnkTagEventID.TabStop = true;
            this.lnkTagEventID.Text = "(Tag)";
            this.lnkTagEventID.Visible = false;
            this.lnkTagEventID.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagSource
            // 
            this.lnkTagSource.AutoSize = true;
            this.lnkTagSource.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagSource.LinkColor = System.Drawing.Color.Black;
            this.lnkTagSource.Location = new System.Drawing.Point(55, 171);
            this.lnkTagSource.Name = "lnkTagSource";
            this.lnkTagSource.Size = new System.Drawing.Size(32, 13);
            this.lnkTagSource.TabIndex = 36;
            this.lnkTagSource.TabStop = true;
            this.lnkTagSource.Text = "(Tag)";
            this.lnkTagSource.Visible = false;
            this.lnkTagSource.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagDomain
            // 
            this.lnkTagDomain.AutoSize = true;
            this.lnkTagDomain.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagDomain.LinkColor = System.Drawing.Color.Black;
            this.lnkTagDomain.Location = new System.Drawing.Point(291, 172);
            this.lnkTagDomain.Name = "lnkTagDomain";
            this.lnkTagDomain.Size = new System.Drawing.Size(32, 13);
            this.lnkTagDomain.TabIndex = 37;
            this.lnkTagDomain.TabStop = true;
            this.lnkTagDomain.Text = "(Tag)";
            this.lnkTagDomain.Visible = false;
            this.lnkTagDomain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagSystem
            // 
            this.lnkTagSystem.AutoSize = true;
            this.lnkTagSystem.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagSystem.LinkColor = System.Drawing.Color.Black;
            this.lnkTagSystem.Location = new System.Drawing.Point(527, 171);
            this.lnkTagSystem.Name = "lnkTagSystem";
            this.lnkTagSystem.Size = new System.Drawing.Size(32, 13);
            this.lnkTagSystem.TabIndex = 38;
            this.lnkTagSystem.TabStop = true;
            this.lnkTagSystem.Text = "(Tag)";
            this.lnkTagSystem.Visible = false;
            this.lnkTagSystem.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // lnkTagUserName
            // 
            this.lnkTagUserName.AutoSize = true;
            this.lnkTagUserName.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTagUserName.LinkColor = System.Drawing.Color.Black;
            this.lnkTagUserName.Location = new System.Drawing.Point(795, 173);
            this.lnkTagUserName.Name = "lnkTagUserName";
            this.lnkTagUserName.Size = new System.Drawing.Size(32, 13);
            this.lnkTagUserName.TabIndex = 39;
            this.lnkTagUserName.TabStop = true;
            this.lnkTagUserName.Text = "(Tag)";
            this.lnkTagUserName.Visible = false;
            this.lnkTagUserName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTagCloud_LinkClicked);
            // 
            // pnlRefineMain
            // 
            this.pnlRefineMain.Controls.Add(this.lstUser);
            this.pnlRefineMain.Controls.Add(this.lblTimeRange);
            this.pnlRefineMain.Controls.Add(this.lnkTagUserName);
            this.pnlRefineMain.Controls.Add(this.label3);
            this.pnlRefineMain.Controls.Add(this.lblLogType);
            this.pnlRefineMain.Controls.Add(this.dateTimePickerTo);
            this.pnlRefineMain.Controls.Add(this.lblFrom);
            this.pnlRefineMain.Controls.Add(this.lnkTagSystem);
            this.pnlRefineMain.Controls.Add(this.dateTimePickerFrom);
            this.pnlRefineMain.Controls.Add(this.lblEventID);
            this.pnlRefineMain.Controls.Add(this.lnkDescTip);
            this.pnlRefineMain.Controls.Add(this.lnkTagDomain);
            this.pnlRefineMain.Controls.Add(this.txtDescription);
            this.pnlRefineMain.Controls.Add(this.lblEventType);
            this.pnlRefineMain.Controls.Add(this.label2);
            this.pnlRefineMain.Controls.Add(this.lnkTagSource);
            this.pnlRefineMain.Controls.Add(this.btnCancel);
            this.pnlRefineMain.Controls.Add(this.lblUserName);
            this.pnlRefineMain.Controls.Add(this.btnOK);
            this.pnlRefineMain.Controls.Add(this.lblCategory);
            this.pnlRefineMain.Controls.Add(this.lblSystem);
            this.pnlRefineMain.Controls.Add(this.lnkTagEventID);
            this.pnlRefineMain.Controls.Add(this.lblSource);
            this.pnlRefineMain.Controls.Add(this.lnkTagCategory);
            this.pnlRefineMain.Controls.Add(this.lstEventId);
            this.pnlRefineMain.Controls.Add(this.lnkTagEventType);
            this.pnlRefineMain.Controls.Add(this.lstLogType);
            this.pnlRefineMain.Controls.Add(this.lnkTagLogType);
            this.pnlRefineMain.Controls.Add(this.lstEventType);
            this.pnlRefineMain.Controls.Add(this.lstSource);
            this.pnlRefineMain.Controls.Add(this.lstCategory);
            this.pnlRefineMain.Controls.Add(this.lblDomain);
            this.pnlRefineMain.Controls.Add(this.lstDomain);
            this.pnlRefineMain.Controls.Add(this.lstSystem);
            this.pnlRefineMain.Controls.Add(this.lblProcessing);
            this.pnlRefineMain.Controls.Add(this.picRefineProcessing);
            this.pnlRefineMain.Location = new System.Drawing.Point(0, 0);
            this.pnlRefineMain.Name = "pnlRefineMain";
            this.pnlRefineMain.Size = new System.Drawing.Size(957, 425);
            this.pnlRefineMain.TabIndex = 40;
            // 
            // tagCloudForm
            // 
            this.tagCloudForm.BackColor = System.Drawing.Color.White;
            this.tagCloudForm.ListBox = null;
            this.tagCloudForm.Location = new System.Drawing.Point(0, 0);
            this.tagCloudForm.Name = "tagCloudForm";
            this.tagCloudForm.Size = new System.Drawing.Size(957, 425);
            this.tagCloudForm.TabIndex = 41;
            this.tagCloudForm.Type = TagCloudType.EventID;
            this.tagCloudForm.Visible = false;
            // 
            // frmRefine
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(957, 442);
            this.Controls.Add(this.pnlRefineMain);
            this.Controls.Add(this.tagCloudForm);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(963, 466);
            this.Name = "frmRefine";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Refine Search";
            this.Load += new System.EventHandler(this.frmRefine_Load);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefineProcessing)).EndInit();
            this.pnlRefineMain.ResumeLayout(false);
            this.pnlRefineMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
