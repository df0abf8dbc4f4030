-- ETReporterV1: report queue, settings and report console tables.
CREATE TABLE tbl_RptQueue (ID INTEGER PRIMARY KEY AUTOINCREMENT, ReportTitle TEXT, AppId INTEGER, ReportType INTEGER, TaskEntity TEXT,
  QueueType INTEGER, Enterprise INTEGER, StartDate TEXT, EndDate TEXT, Systems TEXT, System_Groups TEXT, Categories TEXT, SiteId INTEGER,
  StdChapter TEXT, SortBy TEXT, ChartType TEXT, ExportType TEXT, CustomData TEXT, Frequency TEXT, ReportTime TEXT, FilterParams TEXT,
  Status INTEGER, Priority INTEGER, SearchOption TEXT, Header TEXT, Footer TEXT, AddedBy TEXT, UpdatedBy TEXT, AddDateTime INTEGER,
  UpdateDateTime INTEGER, VirtualReportPath TEXT, SuperGroupId INTEGER, ReportStartTime TEXT, ReportEndTime TEXT,
  ReportScheduleTime TEXT, ReportUpdateTime TEXT);
CREATE TABLE tbl_Config (AppId INTEGER, ModuleId INTEGER, ConfigName TEXT, ConfigValue TEXT);
