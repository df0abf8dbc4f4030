-- ETReporterV1: report queue, settings and report console tables.
CREATE TABLE tbl_RptQueue (ID INTEGER PRIMARY KEY AUTOINCREMENT, ReportTitle TEXT, AppId INTEGER, ReportType INTEGER, TaskEntity TEXT,
  QueueType INTEGER, Enterprise INTEGER, StartDate TEXT, EndDate TEXT, Systems TEXT, System_Groups TEXT, Categories TEXT, SiteId INTEGER,
  StdChapter TEXT, SortBy TEXT, ChartType TEXT, ExportType TEXT, CustomData TEXT, Frequency TEXT, ReportTime TEXT, FilterParams TEXT,
  Status INTEGER, Priority INTEGER, SearchOption TEXT, Header TEXT, Footer TEXT, AddedBy TEXT, UpdatedBy TEXT, AddDateTime INTEGER,
  UpdateDateTime INTEGER, VirtualReportPath TEXT, SuperGroupId INTEGER, ReportStartTime TEXT, ReportEndTime TEXT,
  ReportScheduleTime TEXT, ReportUpdateTime TEXT);
CREATE TABLE tbl_Config (AppId INTEGER, ModuleId INTEGER, ConfigName TEXT, ConfigValue TEXT);
CREATE TABLE tbl_RptSummary (LogId INTEGER PRIMARY KEY, QueId INTEGER, ReportFileName TEXT);
CREATE TABLE Favorites (ID INTEGER PRIMARY KEY AUTOINCREMENT, FavName TEXT, VirtualPath TEXT, FavoriteType INTEGER, Param TEXT);
CREATE TABLE tbl_Columns (ID INTEGER PRIMARY KEY, ColumnName TEXT, ColumnAlias TEXT, ColumnType INTEGER, KeyValueSplitter TEXT,
  KeyValueTerminator TEXT, Status INTEGER, "Default" INTEGER);
-- The settings rows that the installer's tools update.
INSERT INTO tbl_Config (AppId, ModuleId, ConfigName, ConfigValue) VALUES
  (12, 0, 'ReportDataCachePath', ''), (12, 0, 'ReportDataPurgeFreq', ''), (12, 0, 'ReportsPath', ''),
  (12, 0, 'SuspiciousPortsIndexFile', ''), (12, 0, 'FromEmail', ''), (12, 0, 'MaxProcessTime', ''), (12, 0, 'HostName', ''),
  (12, 0, 'ArchivePath', ''), (12, 0, 'AlertAnalysisPath', ''), (12, 0, 'UserAnalysisPath', ''),
  (12, 0, 'CorrelationIndexFile', ''), (12, 0, 'ConsoleType', ''), (12, 0, 'SMTPServer', ''), (12, 0, 'UserName', ''),
  (12, 0, 'Pasword', '');
