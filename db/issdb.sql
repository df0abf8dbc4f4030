-- Issdb: categories, groups, systems, report catalogue, sites and RSS feeds.
CREATE TABLE Group_Master (Group_ID INTEGER PRIMARY KEY, Group_Name TEXT, Parent_ID INTEGER);
CREATE TABLE Category_Group (Category_ID INTEGER PRIMARY KEY, Category_Name TEXT);
CREATE TABLE Category_Group_Relation (Category_ID INTEGER, Group_ID INTEGER);
CREATE TABLE System_Group (Group_Name TEXT, System_Name TEXT);
CREATE TABLE Module_Table (System_Name TEXT, Module_ID INTEGER);
CREATE TABLE System_Table (System_Name TEXT);
CREATE TABLE System_Group_Master (Group_Name TEXT);
CREATE TABLE MP_Client_Detail (Client_Id INTEGER PRIMARY KEY, Client_Name TEXT, Path_Name TEXT);
CREATE TABLE Cnfg_Reports_Mast (ReportId INTEGER PRIMARY KEY, ReportName TEXT, Status INTEGER);
CREATE TABLE Cnfg_Reports_Group_Mast (GroupId INTEGER PRIMARY KEY, GroupName TEXT, ParentId INTEGER);
CREATE TABLE Cnfg_Reports_Group_Rel (ReportId INTEGER, GroupId INTEGER);
CREATE TABLE Cnfg_Reports_Chapters (ReportId INTEGER, ChapterId INTEGER, ChapterName TEXT);
CREATE TABLE Cnfg_RptGroup_SubGroup_Rel (GroupId INTEGER, ParentId INTEGER);
CREATE TABLE Cnfg_RptGroup_Catgories_Rel (CategoryId INTEGER, RptGroupId INTEGER);
CREATE TABLE Cnfg_RptGroup_CatGroup_Rel (CatGroupId INTEGER, RptGroupParentId INTEGER);
CREATE TABLE Evtrpt_Config (Sch_id TEXT, Report_Title TEXT, Email_rpt INTEGER, smtp_Server TEXT, From_Email TEXT);
CREATE TABLE Evtrpt_Notes (AddedDateTime TEXT, NotesDesc TEXT, RptFileName TEXT);
CREATE TABLE tbl_elcRptQueue (ID INTEGER PRIMARY KEY, RptFileName TEXT, QueueType INTEGER, StartDate TEXT, EndDate TEXT, Systems TEXT,
  System_Groups TEXT, Categories TEXT, Sitename TEXT, ReportType TEXT, SortBy TEXT, ChartType TEXT, CustomParams TEXT, ExportType TEXT,
  Frequency TEXT, ReportTime TEXT, SearchOption TEXT, Header TEXT, Footer TEXT, AddedBy TEXT, UpdatedBy TEXT, AddedDateTime TEXT,
  UpdatedDateTime TEXT);
CREATE TABLE tbl_rss_feeds (Rss_Feed_Id INTEGER PRIMARY KEY, Rss_Feed_Name TEXT);
CREATE TABLE tbl_rss_Configuration (Rss_Config_Id INTEGER PRIMARY KEY, Title TEXT, Rss_Feed_Id INTEGER, EvtAnalysis_id INTEGER, AddedDate TEXT);
