/*
 * Runs a ProcessService report job on a BackgroundWorker and turns its callbacks into progress
 * data and state changes published through events. File-progress and record-count callbacks update
 * one shared SearchEngineData object and raise SearchEngineDataChanged, and the first nonzero
 * count raises ResultFound. Stop, NewSearch, AutoNewSearch and AutoXMLSearch set
 * ProcessService.Cancel and announce Cancelling. The flags they set decide which states and
 * SearchEngineStopped calls follow once the worker finishes. The Processing state is raised from
 * the worker thread, so handlers cannot assume the UI thread.
 */
using System.ComponentModel;
using Prism.Common;
using Prism.Reports.QueueParameters;
using Prism.Reports.ServiceProcess;

namespace Prism.EventLogSearch {
    /// <summary>
    /// One instance is reused and passed to every SearchEngineDataChanged call, so a handler that
    /// keeps it sees later updates in the same object.
    /// </summary>
    public class SearchEngineData {
        private int _totalRecordsfound=0;
        private int _totalFiles=0;
        private int _currentFileNo=0;
        public int TotalRecordsfound {
            get {
                return _totalRecordsfound;
            }
            set {
                _totalRecordsfound = value;
            }
        }

        public int CurrentFileNo {
            get {
                return _currentFileNo;
            }
            set {
                _currentFileNo = value;
            }
        }
        public int TotalFiles {
            get {
                return _totalFiles;
            }
            set {
                _totalFiles = value;
            }
        }
    }
    public class SearchEngine {
        public delegate void StateChangedDelegate(SearchEngineState state);
        public delegate void SearchEngineDataChangedDelegate(SearchEngineData enginedata);
        public delegate void SearchEngineStoppedDelegate(ReportStatus status);

        public event StateChangedDelegate StateChanged;
        public event SearchEngineDataChangedDelegate SearchEngineDataChanged;
        public event SearchEngineStoppedDelegate SearchEngineStopped;


        /// <summary>
        /// This latches, so ResultFound is raised at most once per engine instance.
        /// </summary>
        private bool _recordfound = false;
        private string _databasePath = string.Empty;
        /// <summary>
        /// These three request flags are read only when the worker completes with status Completed,
        /// and nothing here resets them.
        /// </summary>
        private bool _newSearch = false;

        private bool _autoNewSearch = false;

        private bool _autoXMLSearch = false;

        private ProcessService _searchEngine;
        private SearchEngineData _searchengineData = new SearchEngineData();
        private BackgroundWorker wpSearch = new BackgroundWorker();
        /// <summary>
        /// DoWork writes the status and the completed handler reads it; BackgroundWorker runs that
        /// handler only after DoWork has returned.
        /// </summary>
        private ReportStatus _status;
        
        public bool RecordFound {
            get {
                return _recordfound;
            }
        }
        #region Public methods
        public SearchEngine(QueueParameter QueueParam) {
            _searchEngine = new ProcessService(QueueParam);
            
            _searchEngine.On_Service_Processing+=
                new ProcessService.Event_On_Service_Processing(_searchEngine_On_Service_Processing);
            
            _searchEngine.On_Service_Processing_Completed+=
                    new ProcessService.Event_On_Service_Processing_Completed(_searchEngine_On_Service_Processing_Completed);
            
            _searchEngine.On_Service_Processing_Records+=
                    new ProcessService.Event_On_Service_Processing_Records(_searchEngine_On_Service_Processing_Records);

            // The cast throws InvalidCastException for any QueueParameter that is not a QueueData.
            _databasePath = ((QueueData)QueueParam).ReportDatabase;
            wpSearch.DoWork += new DoWorkEventHandler(wpSearch_DoWork);
            wpSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(wpSearch_RunWorkerCompleted);
        }

        private void _searchEngine_On_Service_Processing_Records(long records) {
            _searchengineData.TotalRecordsfound = (int)records;
            // Assigning the same object through the private setter serves only to raise
            // SearchEngineDataChanged.
            this.SearchEngineData = _searchengineData;
            if (_recordfound == false && _searchengineData.TotalRecordsfound > 0) {
                _recordfound = true;
                this.EngineState = SearchEngineState.ResultFound;
            }
        }

        private void _searchEngine_On_Service_Processing_Completed(ReportStatus status) {
            // State reporting is left to wpSearch_RunWorkerCompleted; this callback only clears
            // the refine-count flag.
            frmRefine.showRefineCount = false;
        }

        private void _searchEngine_On_Service_Processing(int fileNo, int totalCount, string currentFile, ReportStatus status) {
            this._searchengineData.TotalFiles = totalCount;
            this._searchengineData.CurrentFileNo = fileNo;
            this.SearchEngineData = _searchengineData;
        }

        public void Start() {
            wpSearch.WorkerReportsProgress = true;
            wpSearch.WorkerSupportsCancellation = true;
            // Calling Start again while a run is in progress makes RunWorkerAsync throw
            // InvalidOperationException.
            wpSearch.RunWorkerAsync();
        }

        public void Stop() {
            _searchEngine.Cancel = true;
            this.EngineState =SearchEngineState.Cancelling;
        }

        public void AutoNewSearch() {
            _searchEngine.Cancel = true;
            this.EngineState = SearchEngineState.Cancelling;
            // Handlers see Cancelling and then AutoNewSearch straight away, before the worker has
            // actually stopped.
            this.EngineState = SearchEngineState.AutoNewSearch;
            _autoNewSearch = true;
        }

        public void AutoXMLSearch() {
            _searchEngine.Cancel = true;
            this.EngineState = SearchEngineState.Cancelling;
            this.EngineState = SearchEngineState.AutoXMLSearch;
            _autoXMLSearch = true;
        }
        public void NewSearch() {
            _searchEngine.Cancel = true;
            this.EngineState = SearchEngineState.Cancelling;
            // The NewSearch state itself is raised only on completion, and only if the status
            // comes back Completed.
            _newSearch = true;
        }
        #endregion

        #region State management Methods
        private SearchEngineData SearchEngineData {
            set {
                _searchengineData = value;
                if(SearchEngineDataChanged != null)
                SearchEngineDataChanged(_searchengineData);
            }
        }
        private SearchEngineState EngineState {
            set {
                
                _searchengineState = value;
                if (StateChanged != null)
                    StateChanged(this._searchengineState);
            }
        }
        public SearchEngineState State {
            get {
                return _searchengineState;
            }
        }
        #endregion

        #region Private methods
        private SearchEngineState _searchengineState = new SearchEngineState();
        void wpSearch_DoWork(object sender, DoWorkEventArgs e) {
            this.EngineState = SearchEngineState.Processing;
            try {
                _status=_searchEngine.StartReportProcessing();
            } catch  {
                _status = ReportStatus.Failed;
               }
        }

        void wpSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // With status Completed, a NewSearch request yields NewSearch, the stopped event, then
            // Stopped. An auto request raises only the stopped event and leaves its own state in
            // place. Cancelled raises Stopped before the event, while Failed and Cancelling raise
            // it after. Any other status raises nothing.
            switch (_status) {
                case ReportStatus.Completed:
                    if (this._newSearch) {
                        this.EngineState = SearchEngineState.NewSearch;
                        if (this.SearchEngineStopped != null)
                            SearchEngineStopped(_status);
                        this.EngineState = SearchEngineState.Stopped;
                    } else if (this._autoNewSearch) {
                        if (this.SearchEngineStopped != null)
                            SearchEngineStopped(_status);
                    } else if (this._autoXMLSearch) {
                        if (this.SearchEngineStopped != null)
                            SearchEngineStopped(_status);
                    } else {
                        if (this.SearchEngineStopped != null)
                            SearchEngineStopped(_status);
                        this.EngineState = SearchEngineState.Stopped;
                    }
                    break;
                case ReportStatus.Failed:
                    if (this.SearchEngineStopped != null)
                        SearchEngineStopped(_status);
                    this.EngineState = SearchEngineState.Stopped;
                    break;
                case ReportStatus.Cancelled:
                    this.EngineState = SearchEngineState.Stopped;
                    if (this.SearchEngineStopped != null)
                        SearchEngineStopped(_status);
                    break;
                case ReportStatus.Cancelling:
                    if (this.SearchEngineStopped != null)
                        SearchEngineStopped(_status);
                    this.EngineState = SearchEngineState.Stopped;
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
