/*
 * Moves report schedules, report files, favorites and report configuration from an older reporting
 * layout into newer tables and folders in two Jet databases, reached through the DSNs ETReporterV1
 * and Issdb. StartMigration handles schedules and files. It checks both databases, passes
 * schedules out and back in through the native issExIm library, copies tbl_elcRptQueue rows into
 * tbl_RptQueue, then renames and copies PDF reports into Local or per-site Enterprise folders.
 * ETCreationDatabaseInIssdb handles the schema in a fixed order: it backs up both .mdb files,
 * rebuilds the Cnfg report tables, adds columns, fills tables through native calls and normalises
 * favorites and column rows. The file-moving helpers share two pieces of state: the static
 * ReportAppId set by StartMigration and the siteIdNotPresent folder path.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Microsoft.Win32;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using Prism.Common;
using Prism.Common.CollectionLibrary;
using Prism.Common.ErrorLogger;
using Prism.Common.DatabaseLibrary;
using Prism.Common.DateTimeLibrary;
using Prism.Common.FilesLibrary;
using Prism.Common.SecurityLibrary;


using Prism.Common.LocalRegistryLibrary;
using Prism.Reports.DocumentComment;
using Prism.Reports.QueueParameters;

namespace Prism.Reports.MigrationUtility
{
    /// <summary>
    /// Each instance holds its own two sets of database parameters, its own error log and its own
    /// native parameter block. ReportAppId and SetPermission are static, so every instance reads
    /// the same ReportAppId, and that value is whatever the latest StartMigration call stored.
    /// </summary>
    public class Migration
    {

        /// <summary>
        /// Passed by reference to the issExIm export and import functions. A C# struct has
        /// sequential layout by default, so the field order here is the layout the native side
        /// receives, and the fields must not be reordered or retyped.
        /// </summary>
        public struct ISS_EXIM_PARAMS
        {
            public string Name;
            public string file_path;
            public string message;
        };

        /// <summary>
        /// Every entry point below is resolved by name from issExIm.dll when it is first called and
        /// returns an int status. A missing DLL or entry point surfaces as an exception at that
        /// first call, not at load time.
        /// </summary>
        [DllImport("issExIm.dll")]
        static extern int issExImImportSchRptFromissch_ET6(ref ISS_EXIM_PARAMS Param);
        [DllImport("issExIm.dll")]
        static extern int issExImExportSchRpt_ET6(ref ISS_EXIM_PARAMS Param);
        [DllImport("issExIm.dll")]
        static extern int issExImImportSchRptFromissch(ref ISS_EXIM_PARAMS Param);
        [DllImport("issExIm.dll")]
        static extern int issExImExportSchRpt(ref ISS_EXIM_PARAMS Param);
        [DllImport("issExIm.dll")]
        static extern int issPopulateELCTable(ref StringBuilder ReportPath);
        /// <summary>
        /// The Populate_* functions take the install path as a StringBuilder. PopulateReports logs
        /// any nonzero return as data already present, and it stops only when a call throws.
        /// </summary>
        [DllImport("issExIm.dll")]
        static extern int Populate_Cnfg_Reports_Mast_ET(StringBuilder path);
        [DllImport("issExIm.dll")]
        static extern int Populate_Cnfg_Reports_Group_Mast_ET(StringBuilder path);
        [DllImport("issExIm.dll")]
        static extern int Populate_Cnfg_RptGroup_SubGroup_Rel_ET(StringBuilder path);
        [DllImport("issExIm.dll")]
        static extern int Populate_Cnfg_Reports_Group_Rel_ET(StringBuilder path);
        [DllImport("issExIm.dll")]
        static extern int Populate_Cnfg_RptGroup_CatGroup_Rel_ET(StringBuilder path);
        [DllImport("issExIm.dll")]
        static extern int Populate_Cnfg_RptGroup_Catgories_Rel_ET(StringBuilder path);
        /// <summary>
        /// Receives a parent group id, a group or category name and a folder path. The two
        /// Insert...ToUserDefinedFolderInReportConsole methods call it with the fixed path "All
        /// Categories".
        /// </summary>
        [DllImport("issExIm.dll")]
        static extern int issManageCategoryValueToTable_ET(int parentId, StringBuilder groupName, StringBuilder path);


        /// <summary>
        /// Points at the ETReporterV1 DSN. Queries for tbl_RptQueue, tbl_Config, Favorites,
        /// tbl_Columns and tbl_RptSummary go through it.
        /// </summary>
        private DatabaseParams dbParams = new DatabaseParams();
        /// <summary>
        /// Points at the Issdb DSN. Queries for Evtrpt_Config, Evtrpt_Notes, tbl_elcRptQueue,
        /// System_Group, MP_Client_Detail and the Cnfg_* tables go through it.
        /// </summary>
        private DatabaseParams dbISSParams = new DatabaseParams();
        /// <summary>
        /// A single parameter block shared by ExportOldETReportFilesToNewETReports. The export and
        /// the following import both receive the same Name and file_path values.
        /// </summary>
        private ISS_EXIM_PARAMS param = new ISS_EXIM_PARAMS();
        /// <summary>
        /// Every method writes here, either by setting ErrorMessage and calling LogErrorInfo or by
        /// passing an exception. The log sits in a Logs folder under the executable's startup path.
        /// </summary>
        private ErrorLog logError = new ErrorLog(Application.StartupPath + "\\Logs\\MigrationOldToNewReport.txt");

        /// <summary>
        /// EditExcelFormat opens this key under the current user hive and writes REG_EXCELVALUE as
        /// a DWORD.
        /// </summary>
        public const string REG_EXCEL = "SOFTWARE\\MICROSOFT\\OFFICE\\12.0\\EXCEL\\SECURITY";
        public const string REG_EXCELVALUE = "EXTENSIONHARDENING";

        private const string DB_TBLCONFIG = "tbl_Config";
        /// <summary>
        /// StartMigration reads REG_SITENAME under this key to choose between the Local layout and
        /// the per-site layout for report files.
        /// </summary>
        public const string REG_ETMANAGERKEY = "SOFTWARE\\BrariNix\\EventTracker\\Manager";       
        public const string REG_APPINSTALLPATH = "INSTALLPATH";
        /// <summary>
        /// ETCreationDatabaseInIssdb reads the DBPath value under this key. UpgradeDB and the other
        /// schema steps build their .mdb paths from that value.
        /// </summary>
        public const string ETDBPATH = "SOFTWARE\\BrariNix\\iSMARTset";
        public const string REG_ELCMANAGERKERY = "SOFTWARE\\BrariNix\\CWG";
        public const string REG_ELCAPPINSTALLPATH = "PhysicalPath";
        private const string DB_FLD_APPID = "AppId";
        private const string DB_FLD_MODULEID = "ModuleId";
        private const string DB_FLD_CONFIGNAME = "ConfigName";
        private const string DB_FLD_CONFIGVALUE = "ConfigValue";
        /// <summary>
        /// The config name that StartMigration looks up in tbl_Config when the caller passes an
        /// empty report path.
        /// </summary>
        public const string CONFIG_WEBRPTPATH = "ReportsPath";
        public const string REG_SITENAME = "ETConsoleType";
        private const string DB_FLD_CLIENTNAME = "Client_Name";
        private const string DB_FLD_CLIENTID = "Client_Id";
        /// <summary>
        /// Maps Client_Id to Client_Name. GetSiteName turns a site id into a folder name through
        /// it, and GetSiteIdForSiteName does the reverse.
        /// </summary>
        private const string DB_SITECONFIG = "MP_Client_Detail";
        private const string DB_EVTRPTCONFIG = "Evtrpt_Config";  
        /// <summary>
        /// GetAddedDateTimefromDB looks up a queue row through this table by its AddDateTime value.
        /// </summary>
        private const string DB_TBLRPTCONFIG = "tbl_RptQueue";
        private const string DB_REPORTTITLE = "ReportTitle";
        private const string DB_QUEUEID = "ID";
        private const string DB_ADDEDDATETIME = "AddDateTime";
        private const string DB_TBLRPTNOTES = "Evtrpt_Notes";
        private const string DB_SCHID = "Sch_id";
        private const string DB_ADDEDTIMEDATE = "AddedDateTime";
        private const string DB_NOTESDESC= "NotesDesc";
        private const string DB_RPTFILENAME="RptFileName";
        /// <summary>
        /// The line prefix that callers pass to GetReportPathFromIniTextFile. The text after it on
        /// the first matching line is returned as the report path.
        /// </summary>
        public const string INI_TEXTFILEVALUE = "copypdf_path = ";
        /// <summary>
        /// A search pattern. Helpers cut it at the "*" to get the bare ".pdf" extension, so "*.pdf"
        /// becomes ".pdf".
        /// </summary>
        private const string PDF = "*.pdf";
        /// <summary>
        /// Set by StartMigration from its AppId argument. The folder-moving helpers read it later
        /// when they call SetPermission, so they rely on StartMigration having run first.
        /// </summary>
        public static int ReportAppId;
        /// <summary>
        /// Set by GetOldReportFileSiteName and FindSiteIdForELC when a site id has no row in
        /// MP_Client_Detail. ElcReportFolder later copies unresolved files into this folder.
        /// </summary>
        string siteIdNotPresent;

        /// <summary>
        /// constructor
        /// </summary>
        public Migration()
        {
            // Both DSNs are fixed here. Every query method in the class picks one of these two
            // parameter sets.
            dbParams.DSN = "ETReporterV1";
            dbISSParams.DSN = "Issdb";
        }   

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted Jet SQL literal; for
        /// example it's becomes it''s. A null value returns null, which string concatenation then
        /// turns into an empty literal.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// CheckForRecordsEvrtptConfigTable checks whether Evtrpt_Config holds any records
        /// </summary>
        /// <returns>true/false</returns>
        private bool CheckForRecordsEvrtptConfigTable()
        {
            DataTable dt = new DataTable();
            String selectCommandText = "SELECT * FROM " + DB_EVTRPTCONFIG;
            // The flag starts true, so a failed query counts as the table having records.
            // StartMigration therefore goes ahead when the Evtrpt_Config check itself fails.
            bool flag = true;
            try
            {
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
                if (dt.Rows.Count == 0)
                {
                    flag = false;
                }
            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }
            return flag;
        }

        /// <summary>
        /// Returns true when tbl_RptQueue holds any row other than the 14 built-in default report
        /// titles listed in the WHERE clause. The same 14 titles appear in
        /// UpdateVirtualPathForDefaultCategorits.
        /// </summary>
        private bool CheckForRecordsTblRptQueueTable()
        {
            DataTable dt = new DataTable();
            String selectCommandText = "SELECT * FROM tbl_RptQueue " +
                                       "WHERE ReportTitle Not In('Security Logon failure events'," +
                                                                 "'All error events'," +
                                                                  "'Disk Space Status'," +
                                                                 "'Service Downtime'," +
                                                                 "'Security User account locked'," +
                                                                 "'Log Volume'," +
                                                                "'USB or Other Device insert and remove'," +
                                                                 "'Security User added'," +
                                                                 "'Security User deleted'," +
                                                                 "'Security Computer added'," +
                                                                 "'Security Computer deleted'," +
                                                                 "'Software Install'," +
                                                                 "'Software UnInstall'," +
                                                                 "'Security Password reset')";
            // Starts true, so a query failure counts as the table holding user rows.
            // StartMigration then returns false and migrates nothing.
            bool flag = true;
            try
            {
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
                if (dt.Rows.Count == 0)
                {
                    flag = false;
                }
            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }
            return flag;
        }

        /// <summary>
        /// Copies each Evtrpt_Notes row's text into the document comment of the report file named
        /// in that row. Only appId 10 is accepted; any other value is logged, shown in a message
        /// box, and returns false.
        /// </summary>
        public bool ImportingReportNotes(int appId)
        {
            if (appId == 10)
            {
                DataTable dt = new DataTable();
                string notesDesc = null, reportFileName;
                String selectCommandText = "SELECT * FROM " + DB_TBLRPTNOTES;
                try
                {
                    dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
                    // A single try wraps the whole loop, so the first row that fails stops the
                    // remaining rows. The method still returns true after that logged failure.
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[DB_ADDEDTIMEDATE].ToString();
                        notesDesc = dr[DB_NOTESDESC].ToString();                       
                        reportFileName = dr[DB_RPTFILENAME].ToString();
                        WriteCommentsForReports(reportFileName, notesDesc);
                    }
                }
                catch (Exception e)
                {
                    logError.LogErrorInfo(e);
                }
            }
            else
            {
                LogErrorMessage("The user comments can only work for ELC");
                MessageBox.Show("The user comments can only work for ELC");
                return false;
            }
            return true;
        }


        /// <summary>
        /// notesDesc must be non-null, because IndexOf is called on it directly. fileName is the
        /// RptFileName value exactly as stored in the notes table.
        /// </summary>
        private void WriteCommentsForReports(string fileName, string notesDesc)
        {
            PmsDocumentProperties doc = null;
            doc = new PmsDocumentProperties(fileName);
            // The comment text is taken up to the first ":\n", and then "\nAdded by" is removed. A
            // note without ":\n" is taken whole.
            int end = notesDesc.IndexOf(":\n");
            doc.Comment = (end < 0 ? notesDesc : notesDesc.Substring(0, end)).Replace("\nAdded by", "");
            doc.Update();          
        }

        /// <summary>
        /// StartMigration is calling all the methods for Migration
        /// </summary>
        /// <param name="iniFileReportPath">Report path which is there in ini File</param>
        /// <param name="userDefaultReportPath">Using this ReportPath you are copying all reports to a new Folder </param>
        /// <param name="AppId">Its to Check if 10 then it is ELC  or 12 for Report Console and Device Analyzer</param>
        public bool StartMigration(String iniFileReportPath, String userDefaultReportPath, int AppId)
        {
            // Calls run in this order: both table checks, the output folder, the schedule export
            // and import, the tbl_elcRptQueue copy, then the report file moves chosen by the
            // console type.
            string ocFilePath = null, NewReportPath = null;
            String etConsoleType;
            bool checkForRecordsInEvrtptConfigTable, checkForRecordsInTblRptQueue;
            string generatedFullFolderPath=null;
            // Stored in the static field so the later SetPermission calls inside the file helpers
            // use this caller's AppId.
            ReportAppId = AppId;

            checkForRecordsInEvrtptConfigTable = CheckForRecordsEvrtptConfigTable();
            checkForRecordsInTblRptQueue = CheckForRecordsTblRptQueueTable();

            // Migration runs only when Evtrpt_Config has rows and tbl_RptQueue holds nothing but
            // the default titles. Otherwise the else branch below only logs.
            if (checkForRecordsInEvrtptConfigTable && !checkForRecordsInTblRptQueue)
            {
                // An empty argument falls back to the ReportsPath value in tbl_Config for this
                // AppId. If that lookup also finds nothing, NewReportPath is an empty string.
                if (userDefaultReportPath == "")
                {
                    NewReportPath = GetConfigValue(CONFIG_WEBRPTPATH, AppId);
                }
                else
                {
                    NewReportPath = userDefaultReportPath;
                }
                // The folder is created only when the target differs from the ini path, because
                // reports are copied from the ini path into the new one.
                if (iniFileReportPath != NewReportPath)
                {
                    Files.CreateDirectory(NewReportPath);
                }
                // A missing ETConsoleType value is treated as "", which takes the same Local
                // branch as "0" and "1".
                bool isKeyExists = LocalRegistry.RegistryValueExists(REG_ETMANAGERKEY, REG_SITENAME);

                if (isKeyExists)
                {
                    etConsoleType = LocalRegistry.GetRegistryValue(REG_ETMANAGERKEY, REG_SITENAME);
                }
                else
                {
                    etConsoleType = "";
                }
                // The schedule export and import run before MigrateELCAnalysisRecords. Both write
                // into tbl_RptQueue, and the export runs only while that table holds no user rows.
                LogErrorMessage("Migration started for ScheduleReports");
                ExportOldETReportFilesToNewETReports();
                 
                LogErrorMessage("Migration Completed for ScheduleReports");
                LogErrorMessage("Migration started for LogAnalysis");
                MigrateELCAnalysisRecords();
                LogErrorMessage("Migration Completed for LogAnalysis");

                // Console types "0", "1" and "" put every *_0.pdf report from the ini folder under
                // NewReportPath\Local\Enterprise. Type "2" sorts reports into per-site folders,
                // and any other value moves no files.
                if (etConsoleType == "0" || etConsoleType == "" || etConsoleType == "1")
                {
                    ocFilePath = NewReportPath + "\\Local";
                    Files.CreateDirectory(ocFilePath);
                    generatedFullFolderPath = CreateRootFolder(ocFilePath);
                    // AppId 10 and AppId 12 make the same call. Any other AppId moves no files in
                    // this branch.
                    if (AppId == 12)
                    {
                        GetOldReportFileSessionID(Migration.PDF, generatedFullFolderPath, iniFileReportPath, "0");
                    }
                    else if (AppId == 10)
                    {
                        GetOldReportFileSessionID(Migration.PDF, generatedFullFolderPath, iniFileReportPath, "0");
                    }
                }
                else if (etConsoleType == "2")
                {
                    // AppId 10 and AppId 12 make the same call here, which resolves each file's
                    // site id to a folder. Any other AppId moves no files.
                    if (AppId == 10)
                    {
                        generatedFullFolderPath = GetOldReportFileSiteName(Migration.PDF, NewReportPath, iniFileReportPath);
                    }
                    else if (AppId == 12)
                    {
                        generatedFullFolderPath = GetOldReportFileSiteName(Migration.PDF, NewReportPath, iniFileReportPath);
                    }
                }
            }
            else
            {
                // Returns false only when tbl_RptQueue holds user rows while Evtrpt_Config has
                // rows. An empty Evtrpt_Config is logged and still returns true, with nothing
                // migrated.
                if (checkForRecordsInEvrtptConfigTable == false)
                {
                    LogErrorMessage("No records present in Evtrpt_config table");
                }
                else if (checkForRecordsInTblRptQueue == true)
                {
                    LogErrorMessage("Records present in tbl_rptQueue");
                    return false;
                }
            }         
            return true;
        }

        /// <summary>
        /// Turns every tbl_elcRptQueue row in Issdb into one INSERT into tbl_RptQueue in
        /// ETReporterV1. Old codes are mapped to new fields row by row. The whole loop sits inside
        /// one try, so the first row that throws ends the migration of the remaining rows and shows
        /// a message box.
        /// </summary>
        public void MigrateELCAnalysisRecords()
        {
            DataTable dtRecords = new DataTable();
            string sqlText;
            try
            {
                string selectCommandText = "Select * from tbl_elcRptQueue";
                dtRecords = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
                // An empty source table is logged and the method returns before any insert.
                if (dtRecords.Rows.Count <= 0)
                {
                    logError.ErrorMessage = "No Records present in tbl_elcRptQueue";
                    logError.LogErrorInfo();
                    return;
                }
                foreach (DataRow dr in dtRecords.Rows)
                {
                    string reportFileName = dr[DB_RPTFILENAME].ToString();
                    try
                    {
                        if (reportFileName.Length > 0)
                        {
                            // Keeps the last path segment and cuts it at its last '_', or at its
                            // last '-' when there is no '_'. For example, C:\R\Daily Logs_1234.pdf
                            // gives "Daily Logs".
                            string[] reportFullFileNames = reportFileName.Split(new char[] { '\\' });
                            if (reportFullFileNames.Length > 0)
                            {
                                string fileName = reportFullFileNames[reportFullFileNames.Length - 1];
                                int index = fileName.LastIndexOf('_');
                                if (index == -1)
                                {
                                    // A name with neither '_' nor '-' makes LastIndexOf return -1,
                                    // so Substring throws and the catch below sets the title to
                                    // "default".
                                    fileName = fileName.Substring(0, fileName.LastIndexOf('-'));    
                                }
                                else
                                {
                                    fileName = fileName.Substring(0, fileName.LastIndexOf('_'));    
                                }
                                
                                // When the cut leaves nothing, as with "_1234.pdf", the title
                                // stays the full original RptFileName text.
                                if (fileName.Length > 0)
                                {
                                    reportFileName = fileName;
                                }
                            }
                        }
                        else
                        {
                            reportFileName = string.Empty;
                        }
                    }
                    catch
                    {
                        //Error: The report will be created with the default name if the report file name is not there in the old tbl_elcRptQueue. 
                        reportFileName = "default";
                    }

                    int appId = 10;  //ELC
                    int queueStatus = 100; //Not Queued
                    int priority = 2; //Normal
                    // Convert.ToInt32 throws on an empty or non-numeric QueueType. That exception
                    // reaches the outer catch and stops all remaining rows.
                    int queueType = Convert.ToInt32(dr["QueueType"].ToString());
                    int enterprise = 1; //Local
                    // The dates are stored as ticks here and turned back into date strings further
                    // down for the ReportStartTime and ReportEndTime literals.
                    double startDate = DateNTime.ConvertDateTimeToTicks(dr["StartDate"].ToString());
                    double endDate = DateNTime.ConvertDateTimeToTicks(dr["EndDate"].ToString());
                    string systemName = dr["Systems"].ToString();
                    string groupName = null;
                    // When Systems is set, GetGroupsForSystems rewrites systemName by reference
                    // into ':'-separated per-group lists and returns the groups. With no
                    // System_Group match it returns "DEFAULT" and leaves systemName empty.
                    if (systemName.Length > 0)
                    {
                        groupName = GetGroupsForSystems(ref systemName);
                        groupName = groupName.Replace(",", ":");
                    }
                    else
                    {
                        groupName = dr["System_Groups"].ToString();
                        groupName = groupName.Replace(",", ":");
                    }
                    string categories = dr["Categories"].ToString();
                    // Stays 0 when Sitename is blank or has no MP_Client_Detail row. For duplicate
                    // names, the last matching row wins.
                    int siteId = 0;
                    if (dr["Sitename"].ToString().Length > 0)
                    {
                       siteId = GetSiteIdForSiteName(dr["Sitename"].ToString());
                    }
                    string stdChapter = string.Empty;
                    string taskEntity = string.Empty;
                    // Only "1" and "2" are mapped. Any other ReportType leaves stdChapter and
                    // taskEntity empty, so they are inserted as empty literals.
                    if (dr["ReportType"].ToString().Length > 0)
                    {
                        if (dr["ReportType"].ToString().Equals("1")) //Detail Report
                        {
                            stdChapter = "0"; //Detail
                            taskEntity = "Logs~Detail";
                        }
                        else if (dr["ReportType"].ToString().Equals("2")) //Summary Report
                        {
                            stdChapter = "1"; //Summary
                            taskEntity = "Logs~Summary";
                        }
                    }
                    string sortBy = dr["SortBy"].ToString();
                    int chartType = 0;
                    if (dr["ChartType"].ToString().Length > 0)
                    {
                        chartType = Convert.ToInt32(dr["ChartType"]);
                    }
                    string exportType = "";
                    // CustomParams is split on '<'. A segment such as "DetailColumns>Log
                    // Time~Computer" then carries the detail column list separated by '~'.
                    String[] easyReportPredefinedParams = dr["CustomParams"].ToString().Split(new char[] { '<' });             
                    bool isGivenStandardColumnsList = false;
                    // isGivenStandardColumnsList ends true only if the first segment containing
                    // "DetailColumns" lists nothing but the six standard names. For example, "Log
                    // Time~Computer" gives true, and "Log Time~Custom" gives false.
                    for (int i = 0; i < easyReportPredefinedParams.Length; i++)
                    {
                        //get the columnS
                        if (easyReportPredefinedParams[i].Contains("DetailColumns"))
                        {
                            String[] columns = easyReportPredefinedParams[i].Replace("DetailColumns>", "").Split(new char[]{'~'});
                            for (int j = 0; j < columns.Length; j++)
                            {
                                if (columns[j].Equals("Log Time"))
                                {
                                    isGivenStandardColumnsList = true;
                                }
                                else if (columns[j].Equals("Event Id"))
                                {
                                    isGivenStandardColumnsList = true;
                                }
                                else if (columns[j].Equals("Event User"))
                                {
                                    isGivenStandardColumnsList = true;
                                }
                                else if (columns[j].Equals("Event Source"))
                                {
                                    isGivenStandardColumnsList = true;
                                }
                                else if (columns[j].Equals("Computer"))
                                {
                                    isGivenStandardColumnsList = true;
                                }
                                else if (columns[j].Equals("Event Description"))
                                {
                                    isGivenStandardColumnsList = true;
                                }
                                else
                                {
                                    isGivenStandardColumnsList = false;
                                    break;
                                }
                            }
                            // Only the first DetailColumns segment is examined. A row without one
                            // leaves the flag false.
                            break;
                        }
                    }
                    // A summary report (ReportType "2") whose columns are not all standard and
                    // whose ExportType is "0" gets export type "3". Every other row keeps its
                    // ExportType text unchanged.
                    if (dr["ReportType"].ToString().Equals("2") && !isGivenStandardColumnsList && dr["ExportType"].ToString().Equals("0"))
                    {
                        exportType = "3"; //Summary report with custom parameter and by default export type
                    }
                    else
                    {
                        exportType = dr["ExportType"].ToString();
                    }

                    // The frequency code "11" is rewritten to "86400". Other codes pass through
                    // unchanged.
                    string scheduleFrequency = dr["Frequency"].ToString();
                    if (scheduleFrequency == "11")
                    {
                        scheduleFrequency = "86400";
                    }
                    string scheduleTime = dr["ReportTime"].ToString();
                    // Escaped inline, because this value goes into a quoted literal below without
                    // going through EscapeSqlValue.
                    string filterParams = dr["CustomParams"].ToString().Replace("'", "''");
                    string category = dr["CustomParams"].ToString();
                    // The whole CustomParams text is compared to single letters. So reportCategory
                    // is nonzero only when CustomParams is exactly P, E, S, F or X.
                    int reportCategory = 0;
                    switch (category)
                    {
                        case "N":
                            reportCategory = 0; //None defined by Admin
                            break;
                        case "P":
                            reportCategory = 2;  //PCI-DSS
                            break;
                        case "E":
                            reportCategory = 3; //EventTracker
                            break;
                        case "S":
                            reportCategory = 4; //SOX
                            break;
                        case "F":
                            reportCategory = 5; //FISMA
                            break;
                        case "X":
                            reportCategory = 6; //NERC CIP
                            break;
                        default:
                            reportCategory = 0; //None defined by Admin
                            break;
                    }
                    int preventMultipleReportScheduled = 1;
                    string easyReportCustomQuery = dr["SearchOption"].ToString();
                    string header = dr["Header"].ToString();
                    string footer = dr["Footer"].ToString();
                    string addedBy = dr["AddedBy"].ToString();
                    string updatedBy = dr["UpdatedBy"].ToString();
                    double addedDateTime = 0;
                    if (dr[DB_ADDEDTIMEDATE].ToString().Length > 0)
                    {
                        addedDateTime = DateNTime.ConvertDateTimeToTicks(dr[DB_ADDEDTIMEDATE].ToString());
                    }
                    // An empty UpdatedDateTime falls back to AddedDateTime, so the update time is
                    // never earlier than the added time in the ticks columns.
                    double updateDateTime = 0;
                    if (dr["UpdatedDateTime"].ToString().Length > 0)
                    {
                        updateDateTime = DateNTime.ConvertDateTimeToTicks(dr["UpdatedDateTime"].ToString());
                    }
                    else
                    {
                        updateDateTime = DateNTime.ConvertDateTimeToTicks(dr[DB_ADDEDTIMEDATE].ToString());
                    }
                    int virtualFolderId = 0;
                    string reportStartTime = DateNTime.ConvertTicksToDateTime(startDate);
                    string reportEndTime = DateNTime.ConvertTicksToDateTime(endDate);
                    string reportScheduleTime = null;
                    // For queue types 131 and 132, the schedule time is the EndDate text as
                    // stored. Every other type converts ReportTime from ticks.
                    if (queueType == 132  || queueType == 131)
                    {
                        reportScheduleTime = dr["EndDate"].ToString();
                    }
                    else
                    {
                        reportScheduleTime = DateNTime.ConvertTicksToDateTime(Convert.ToDouble(dr["ReportTime"].ToString()));
                    }
                    string reportUpdateTime = dr["UpdatedDateTime"].ToString();
                    string reportDetailsDynamicQuery = null;
                    // SystemMode=0 only when both a group and a system list survived. With the
                    // "DEFAULT" fallback systemName is empty, so SystemMode=1.
                    if (groupName.Length > 0 && systemName.Length > 0)
                    {
                        reportDetailsDynamicQuery = "RssFeedName=;StandardColumns=;Threshold=-1;SystemMode=0";
                    }
                    else
                    {
                        reportDetailsDynamicQuery = "RssFeedName=;StandardColumns=;Threshold=-1;SystemMode=1";
                    }
                    // Values are positional. Each Append must stay in the same position as its
                    // column in the INSERT column list below, or values land in the wrong columns.
                    StringBuilder strQuery = new StringBuilder();
                    strQuery.Append("'" + EscapeSqlValue(reportFileName) + "',");
                    strQuery.Append(appId + ",");
                    strQuery.Append(queueStatus + ",");
                    strQuery.Append(priority + ",");
                    strQuery.Append(queueType + ",");
                    strQuery.Append(enterprise + ",");
                    strQuery.Append(startDate + ",");
                    strQuery.Append(endDate + ",");                    
                    strQuery.Append("'" + EscapeSqlValue(systemName) + "',");
                    strQuery.Append("'" + EscapeSqlValue(groupName) + "',");
                    strQuery.Append("'" + EscapeSqlValue(categories) + "',");
                    strQuery.Append(siteId + ",");
                    strQuery.Append("'" + stdChapter + "',");
                    strQuery.Append("'" + EscapeSqlValue(sortBy) + "',");
                    strQuery.Append(chartType + ",");
                    strQuery.Append(exportType + ",");
                    strQuery.Append("'" + reportDetailsDynamicQuery + "'" + ",");
                    strQuery.Append(scheduleFrequency + ",");
                    strQuery.Append(scheduleTime + ",");
                    strQuery.Append("'" + filterParams + "'" + ",");
                    strQuery.Append(reportCategory + ",");
                    strQuery.Append(preventMultipleReportScheduled + ",");
                    strQuery.Append("'" + EscapeSqlValue(easyReportCustomQuery) + "'" + ",");
                    strQuery.Append("'" + EscapeSqlValue(header) + "'" + ",");
                    strQuery.Append("'" + EscapeSqlValue(footer) + "'" + ",");
                    strQuery.Append("'" + EscapeSqlValue(addedBy) + "'" + ",");
                    strQuery.Append("'" + EscapeSqlValue(updatedBy) + "'" + ",");
                    strQuery.Append(addedDateTime + ",");
                    strQuery.Append(updateDateTime + ",");
                    strQuery.Append("'" + taskEntity + "'" + ",");
                    strQuery.Append(virtualFolderId + ",");
                    // Jet date literals are wrapped in '#'. The text is the string that
                    // ConvertTicksToDateTime produces.
                    strQuery.Append("#" + reportStartTime + "#,");
                    strQuery.Append("#" + reportEndTime + "#,");
                    strQuery.Append("#" + reportScheduleTime + "#,");
                    // An empty UpdatedDateTime is replaced by the local current time, formatted by
                    // DateTime's default ToString.
                    if (reportUpdateTime.Length > 0)
                    {
                        strQuery.Append("#" + reportUpdateTime + "#");
                    }
                    else
                    {
                        strQuery.Append("#" + DateTime.Now + "#");
                    }
                    sqlText = "INSERT into tbl_RptQueue (ReportTitle,AppId,ReportType,TaskEntity, QueueType,Enterprise,"
                                              + "StartDate,EndDate,Systems,System_Groups,Categories,SiteId,"
                                              + "StdChapter,SortBy,ChartType,ExportType,CustomData,"
                                              + "Frequency,ReportTime,FilterParams,Status,Priority,"
                                              + "SearchOption,Header,Footer,AddedBy,UpdatedBy,AddDateTime,"
                                              + "UpdateDateTime,VirtualReportPath,SuperGroupId,ReportStartTime,"
                                              + "ReportEndTime,ReportScheduleTime,ReportUpdateTime) values ("
                                              + strQuery.ToString() + ")";
                    Database.ExecuteNonQuery(sqlText, DatabaseType.MsJet, dbParams);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a failed INSERT, shows only the exception message. Rows
                // inserted before the failure stay in tbl_RptQueue.
                MessageBox.Show("Error :" + e.Message);
            }
        }

        /// <summary>
        /// Looks up the System_Group rows for a comma list of systems and returns their distinct
        /// groups joined by ':'. It also rewrites systems so that the systems of each group are
        /// joined by ',' and the groups by ':'. For example, "A,B" with rows (A,G1), (B,G1), (B,G2)
        /// returns "G1:G2" and sets systems to "A,B:B".
        /// </summary>
        private string GetGroupsForSystems(ref string systems)
        {
            string groups = "";
            string oldSystems = systems;
            DataTable systemGroupsDataTable = new DataTable();
            string selectCommandText = string.Empty;
            string delimitedSystems = string.Empty;
            // Each system name is escaped first, then the commas become "','" so the list fits the
            // IN clause. For example, A,B becomes 'A','B'.
            if (systems.Contains(","))
            {
                delimitedSystems = "'" + EscapeSqlValue(systems).Replace(",", "','") + "'";
            }
            else
            {
                delimitedSystems = "'" + EscapeSqlValue(systems) + "'";
            }
            selectCommandText = "SELECT DISTINCT Group_Name FROM System_Group WHERE System_Name IN (" + delimitedSystems + ") ORDER BY Group_Name ASC";
            DataTable systemDistinctGroups = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
            selectCommandText = "SELECT System_Name,Group_Name FROM System_Group WHERE System_Name IN (" + delimitedSystems + ") ORDER BY Group_Name ASC";
            systemGroupsDataTable = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);

            // systems is rebuilt from the query results. Names absent from System_Group drop out,
            // and with no rows at all it ends empty.
            systems = "";
            foreach (DataRow systemGroup in systemDistinctGroups.Rows)
            {
                groups = groups + systemGroup["Group_Name"].ToString() + ":";
                DataRow[] selectedRows = systemGroupsDataTable.Select("Group_Name='" + EscapeSqlValue(systemGroup["Group_Name"].ToString()) + "'");
                foreach (DataRow systemRow in selectedRows)
                {
                    systems = systems + systemRow["System_Name"].ToString() + ",";
                }
                if (systems.Length > 0)
                {
                    systems = systems.Substring(0, systems.Length - 1);
                }
                systems = systems + ":";
            }
            if (groups.Length > 0)
            {
                groups = groups.Substring(0, groups.Length - 1);
            }
            if (systems.Length > 0)
            {
                systems = systems.Substring(0, systems.Length - 1);
            }

            // With no mapping at all, every old system is filed under a new "DEFAULT" group. Each
            // insert has its own empty catch, so rows that already exist are skipped.
            if (systemDistinctGroups.Rows.Count == 0) //system_group table does not have the inforamtion of report system
            {
                groups = "DEFAULT";
                string[] oldSystemsArray = oldSystems.Split(new char[] { ',' });
                // A local variable that hides the field of the same name. It uses the Issdb DSN,
                // the same DSN that dbISSParams uses.
                DatabaseParams dbParams = new DatabaseParams();
                dbParams.DSN = "Issdb";
                string selectCommandTextTemp = "";
                for (int i = 0; i < oldSystemsArray.Length; i++)
                {
                    try
                    {
                        selectCommandTextTemp = "INSERT INTO System_Table (System_Name) VALUES('" + EscapeSqlValue(oldSystemsArray[i]) + "')";
                        Database.ExecuteNonQuery(selectCommandTextTemp, DatabaseType.MsJet, dbParams);
                    }
                    catch
                    {
                    }

                    try
                    {
                        selectCommandTextTemp = "INSERT INTO System_Group_Master (Group_Name) VALUES('" + groups + "')";
                        Database.ExecuteNonQuery(selectCommandTextTemp, DatabaseType.MsJet, dbParams);
                    }
                    catch
                    {
                    }

                    try
                    {
                        selectCommandTextTemp = "INSERT INTO System_Group (System_Name,Group_Name) VALUES('" + EscapeSqlValue(oldSystemsArray[i]) + "','" + groups + "')";
                        Database.ExecuteNonQuery(selectCommandTextTemp, DatabaseType.MsJet, dbParams);
                    }
                    catch
                    {
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Returns the Client_Id of the last MP_Client_Detail row whose Client_Name matches. Blank
        /// names and names with no row return 0.
        /// </summary>
        private int GetSiteIdForSiteName(string SiteName)
        {
            int siteId = 0;
            if (SiteName.Trim().Length > 0)
            {
                DataTable dt = new DataTable();
                string selectCommandText = "SELECT * FROM " + DB_SITECONFIG + " WHERE " + DB_FLD_CLIENTNAME + "='" + EscapeSqlValue(SiteName) + "'";
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
                foreach (DataRow dr in dt.Rows)
                {
                    siteId = Convert.ToInt32(dr[DB_FLD_CLIENTID]);
                }
            }
            return siteId;
        }

        /// <summary>
        /// Returns the Module_ID 1 systems for the given comma list of groups, joined by ','. The
        /// exact values "All Groups" and "Default" select every Module_ID 1 system instead.
        /// </summary>
        private string GetSystemsForGroups(string group)
        {
            StringBuilder systems = new StringBuilder();
            DataTable dt = new DataTable();
            string selectCommandText = string.Empty;
            if (group.Equals("All Groups") || group.Equals("Default"))
            {
                selectCommandText = "Select * from Module_Table where Module_ID=1";
                
            }
            else
            {
                string delimitedStrings = string.Empty;
                if (group.Contains(","))
                {
                    delimitedStrings = "'" + EscapeSqlValue(group).Replace(",", "','") + "'";
                }
                else
                {
                    delimitedStrings = "'" + EscapeSqlValue(group) + "'";
                }

                selectCommandText = "SELECT System_Group.System_Name, System_Group.Group_Name FROM System_Group INNER JOIN Module_Table ON System_Group.System_Name = Module_Table.System_Name WHERE (((Module_Table.Module_ID)=1) AND ((System_Group.Group_Name) IN (" + delimitedStrings + ")))";
            }

            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
            foreach (DataRow dr in dt.Rows)
            {
                if (systems.Length > 0)
                {
                    systems.Append(",");
                }
                systems.Append(dr["System_Name"]);
            }

            // When "Default" appears in a list with other groups, for example "G1,Default", the
            // systems with no System_Group row are appended after the group members.
            if (group.Contains("Default,") || group.Contains(",Default"))
            {
                selectCommandText = "SELECT System_Name from  Module_Table where  System_Name NOT IN(SELECT System_Group.System_Name  FROM System_Group INNER JOIN Module_Table ON System_Group.System_Name = Module_Table.System_Name WHERE Module_Table.Module_ID=1)";
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);                
                foreach (DataRow dr in dt.Rows)
                {
                    if (systems.Length > 0)
                    {
                        systems.Append(",");
                    }
                    systems.Append(dr["System_Name"]);
                }
            } 
            return systems.ToString();
        }

        /// <summary>
        /// Runs the schema and data upgrade in a fixed order and returns false when the DBPath
        /// registry value is empty or when any step throws. The boolean results of the individual
        /// steps are not checked. Only exceptions reach the catch and stop the later steps.
        /// </summary>
        public bool ETCreationDatabaseInIssdb(string installPath)
        {
            try
            {
                string ETCommonPath = LocalRegistry.GetRegistryValue(ETDBPATH, "DBPath");

                if (ETCommonPath == null || ETCommonPath.Length <= 0)
                {
                    MessageBox.Show("Could not find EventTracker, installation failed");
                    return false;
                }
                //Take backup of older file Issdb & ETReports before the ETCreationDatabaseInIssdb
                BackUpFile();
                // The Cnfg tables are dropped before UpgradeDB recreates them. A CREATE on a table
                // that still exists fails, and that failure makes UpgradeDB skip its remaining
                // tables.
                DropReportTable();
                UpgradeDB(ETCommonPath);
                UpgradeTblRptQueueDB(ETCommonPath);
                UpgradeTblColumn(ETCommonPath);

                // Runs after the Cnfg tables exist, because the native Populate_* calls fill those
                // tables.
                PopulateReports(installPath);
                //Insert these reports into favorites              
                PopulateFavorites();

                // PopulatingEasyReportsELC needs the Param column that UpgradeTblRptQueueDB adds.
                // CheckFavTypeEmpty must run before ChkDuplicateFavorites, which selects only rows
                // of type 0.
                PopulatingEasyReportsELC();
                CheckFavTypeEmpty();
                // PopulateTblColumns fills ColumnAlias, and UpdateStatusInTblColumns sets Status.
                // Both columns are added by UpgradeTblColumn earlier in this method.
                PopulateTblColumns();
    
                UpdateStatusInTblColumns();
                UpdateColumnType();
      
                ChkDuplicateFavorites();

                InsertCategoriesForPCI_DSSReport();
                DeletePCIFromFavoritesTable();
                // Copies ELC analysis report files on disk. A failing File.Copy there is not
                // caught locally, so it skips the three steps after it.
                ImportELCFilesELCAnalysisReport();
                UpgradeForDefinedAnalysis();
                EditExcelFormat();
                ReplaceTrendAnalysisToTrendReport();

            }
            catch (Exception ex)
            {             
                // Every exception, whatever its cause, is logged with the same fixed text. Only
                // the message box shows the real message.
                MessageBox.Show(ex.Message);
                logError.ErrorMessage = "Could not find EventTracker, installation failed";
                logError.LogErrorInfo();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets each type 0 favorite's FavName to its VirtualPath with '~' turned into ':'. For
        /// example, "Operations~Software Maintenance" becomes "Operations:Software Maintenance".
        /// Both branches issue the same UPDATE, so the result does not depend on the hashtable.
        /// </summary>
        public void ChkDuplicateFavorites()
        {
            string columnName = "";
            string oldVirtualPath = "";

            System.Collections.Hashtable hashTable = null;
            int i = 0;
            hashTable = new Hashtable();

            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM favorites where FavoriteType = 0 AND FavoriteType <> 3";

            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);

            for (i = 0; i < dt.Rows.Count; i++)
            {
                columnName = dt.Rows[i]["FavName"].ToString();
                oldVirtualPath = dt.Rows[i]["VirtualPath"].ToString();
                int ID = Convert.ToInt32(dt.Rows[i][DB_QUEUEID].ToString());
                if (!hashTable.Contains(dt.Rows[i]["FavName"].ToString().Trim()))
                {
                    columnName = oldVirtualPath.Replace("~", ":");
                    selectCommandText = "UPDATE Favorites SET FavName = '" + EscapeSqlValue(columnName) + "',VirtualPath = '" + EscapeSqlValue(oldVirtualPath) + "',FavoriteType = " + 0 + " WHERE ID = " + ID;
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                }
                else
                {  
                    columnName = oldVirtualPath.Replace("~", ":");
                    selectCommandText = "UPDATE Favorites SET FavName = '" + EscapeSqlValue(columnName) + "',VirtualPath = '" + EscapeSqlValue(oldVirtualPath) + "',FavoriteType = " + 0 + " WHERE ID = " + ID;
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams); 
                }
            }
        }

        /// <summary>
        /// Deletes, then reinserts, the eight type 3 favorites, so each run leaves one fresh copy
        /// of each. The SELECT after the DELETE finds rows only if the DELETE left some behind, and
        /// then nothing is inserted.
        /// </summary>
        private void PopulatingEasyReportsELC()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "DELETE  * FROM favorites WHERE ((FavName) In ('*Security: User account locked','*Security: Logon failure events','*Security: User added','SYSLOG: Root activities','SYSLOG: Login failures','Disk Space Utilization Trend','Software Maintenance: Software Install','Software Maintenance: Software Uninstall') And FavoriteType=3)";
            Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);

            selectCommandText = "SELECT * FROM favorites WHERE favname In('*Security: User account locked','*Security: Logon failure events','*Security: User added','SYSLOG: Root activities','SYSLOG: Login failures','Disk Space Utilization Trend','Software Maintenance: Software Install','Software Maintenance: Software Uninstall') And FavoriteType=3 ";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);

            // The three arrays are parallel by index. Entry i of each forms one favorite: a
            // display name, a '~' path and a Param value, which is empty for the first five.
            string[] reportMatchTitles = new string[] { "*Security: User account locked","*Security: Logon failure events","*Security: User added","SYSLOG: Root activities", "SYSLOG: Login failures", "Disk Space Utilization Trend", "Software Maintenance: Software Install", "Software Maintenance: Software Uninstall" };
            string[] rptQueueMatchTitles = new string[] { "Security~User Management~*Security: User account locked","Security~User Management~*Security: Logon failure events", "Compliance/Certification~Change Management~*Security: User added", "Security~Access Control~SYSLOG: Root activities", "Security~User Management~SYSLOG: Login failures", "Operations~Disk Space Forecasting~Disk Space Utilization Trend", "Operations~Software Maintenance~Software Install", "Operations~Software Maintenance~Software Uninstall" };
            string[] rptGroupId = new string[] { "", "", "", "", "", "R_22,2", "R_8,0", "R_8,1" };

            // One try covers all eight inserts, so the first failed insert skips the rest.
            if (dt.Rows.Count == 0)
            {
                try
                {
                    //UserName
                    string userName = Environment.UserName;
                    for (int i = 0; i < rptQueueMatchTitles.Length; i++)
                    {
                        selectCommandText = "INSERT INTO Favorites ( FavName,VirtualPath,FavoriteType,Param) " +
                                            " VALUES ('" + reportMatchTitles[i].Trim() + "','" + rptQueueMatchTitles[i].Trim() + "'," + 3 + ",'" + rptGroupId[i].Trim() + "')";
                        Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);

                    }
                }
                catch
                {
                    logError.ErrorMessage = "Could not Insert favorites - failed ";
                    logError.LogErrorInfo();
                }
            }
            dt.Dispose();
        }

        /// <summary>
        /// Rows that have a splitter or a terminator are rewritten with their own values and
        /// Status. Rows with neither get ':' as splitter, the two characters backslash and n as
        /// terminator, and Status 1.
        /// </summary>
        private void UpdateStatusInTblColumns()
        {

            DataTable dt = new DataTable();
            string selectCommandText = "SELECT *  FROM tbl_Columns ";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);

            if (dt.Rows.Count > 0)
            {
                try
                {
                    //Update the column in tbl_Columns
                    foreach (DataRow dr in dt.Rows)
                    {
                        string ID = dr[DB_QUEUEID].ToString();
                        string status = dr["Status"].ToString();
                        string keyValueSplitter = dr["KeyValueSplitter"].ToString();
                        string keyValueTerminator = dr["KeyValueTerminator"].ToString();
                        // An empty Status makes the UPDATE text invalid. The single try around the
                        // loop then ends the updates for all later rows.
                        if (keyValueSplitter.Length > 0 || keyValueTerminator.Length > 0)
                        {
                            selectCommandText = "UPDATE tbl_Columns SET KeyValueSplitter ='" + EscapeSqlValue(keyValueSplitter) + "',KeyValueTerminator='" + EscapeSqlValue(keyValueTerminator) + "',Status = " + status + " WHERE ID = " + ID;
                        }
                        else
                        {
                            selectCommandText = "UPDATE tbl_Columns SET KeyValueSplitter =':',KeyValueTerminator='\\n',Status = 1 WHERE ID = " + ID;
                        }
                        Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);

                    }
                }
                catch
                {
                    logError.ErrorMessage = "Failed updating tbl_columns";
                    logError.LogErrorInfo();
                }
                dt.Dispose();
            }
        }

        /// <summary>
        /// Fills an empty ColumnAlias with the row's ColumnName. Aliases that are already set are
        /// written back unchanged.
        /// </summary>
        private void PopulateTblColumns()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM tbl_Columns";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);

            if (dt.Rows.Count > 0)
            {
                try
                {
                    //Update the column in tbl_Columns
                    foreach (DataRow dr in dt.Rows)
                    {
                        string ID = dr[DB_QUEUEID].ToString();
                        string oldColumnName = dr["ColumnName"].ToString();
                        string columnAlias = dr["ColumnAlias"].ToString();
                        if (columnAlias.Length > 0)
                        {
                            selectCommandText = "UPDATE tbl_Columns SET ColumnAlias = '" + EscapeSqlValue(columnAlias) + "' WHERE ID = " + ID;
                        }
                        else
                        {
                            selectCommandText = "UPDATE tbl_Columns SET ColumnAlias = '" + EscapeSqlValue(oldColumnName) + "' WHERE ID = " + ID;
                        }
                        Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                    }
                }
                catch
                {
                    logError.ErrorMessage = "Failed updating tbl_columns";
                    logError.LogErrorInfo();
                }
                dt.Dispose();
            }
        }

        /// <summary>
        /// Every tbl_Columns row whose Default is not 1 ends with ColumnType 2. A row already at 2
        /// is rewritten with the same value.
        /// </summary>
        private void UpdateColumnType()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT  * FROM tbl_Columns WHERE tbl_Columns.Default Not In (1)";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
            if (dt.Rows.Count > 0)
            {
                try
                {
                    //Update the column in tbl_Columns
                    foreach (DataRow dr in dt.Rows)
                    {
                        string ID = dr[DB_QUEUEID].ToString();
                        // A blank ColumnType throws here. The catch ends the loop, so later rows
                        // keep their old type.
                        int oldColumnType = Convert.ToInt32(dr["ColumnType"].ToString());

                        if (oldColumnType == 2)
                        {
                            selectCommandText = "UPDATE tbl_Columns SET ColumnType = " + oldColumnType + " WHERE ID = " + ID;
                        }
                        else
                        {
                            selectCommandText = "UPDATE tbl_Columns SET ColumnType = 2 WHERE ID = " + ID;
                        }

                        Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                    }
                }
                catch
                {
                    logError.ErrorMessage = "Failed updating tbl_columns";
                    logError.LogErrorInfo();
                }
                dt.Dispose();
            }
        }

        /// <summary>
        /// Makes sure the three favorites Logs, Log Volume and Cost Savings exist as type 0.
        /// Existing ones are renamed to the canonical casing, with VirtualPath set to the same
        /// title.
        /// </summary>
        private void PopulateFavorites()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM favorites WHERE favname in('logs','log volume','cost savings')";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
            string[] reportMatchTitles = new string[] { "Logs", "Log Volume", "Cost Savings" };
            // Inserts happen only when none of the three exist. If even one exists, the missing
            // ones are not added.
            if (dt.Rows.Count == 0)
            {
                try
                {
                    //UserName
                    string userName = Environment.UserName;
                    for (int i = 0; i < reportMatchTitles.Length; i++)
                    {
                        selectCommandText = "INSERT INTO Favorites ( FavName,VirtualPath,FavoriteType) " +
                                             " VALUES ('" + reportMatchTitles[i] + "','" + reportMatchTitles[i] + "'," + 0 + ")";
                         Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                }
                }
                catch
                {
                    logError.ErrorMessage = "Could not Insert favorites - failed ";
                    logError.LogErrorInfo();
                }
            }
            else
            {
                // Each row is renamed to the title its own name matches, in that title's casing.
                foreach (DataRow dr in dt.Rows)
                {
                    int ID = Convert.ToInt32(dr[DB_QUEUEID].ToString());
                    string title = Array.Find(reportMatchTitles, match => match.Equals(dr["FavName"].ToString(), StringComparison.OrdinalIgnoreCase));
                    selectCommandText = "UPDATE Favorites SET FavName = '" + title + "',VirtualPath = '" + title + "',FavoriteType = " + 0 + " WHERE ID = " + ID;
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                }
            }
            dt.Dispose();
        }

        /// <summary>
        /// Sets FavoriteType 0 on rows where it is null. This has to happen before
        /// ChkDuplicateFavorites, which reads only type 0 rows.
        /// </summary>
        private void CheckFavTypeEmpty()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM Favorites WHERE (FavoriteType) Is Null";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
            if (dt.Rows.Count > 0)
            {
                int i = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    int ID = Convert.ToInt32(dr[DB_QUEUEID].ToString());
                    selectCommandText = "UPDATE Favorites SET FavoriteType = " + 0 + " WHERE ID = " + ID;
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                    i++;
                }
            }
            dt.Dispose();
        }

        /// <summary>
        /// Calls the six native Populate_* functions in a fixed order on the install path. A
        /// nonzero status is logged and the next call still runs. An exception logs, returns 1 and
        /// skips the calls after it. It returns 0 when no call threw.
        /// </summary>
        private int PopulateReports(string textInstallPath)
        {
            StringBuilder reportPath = new StringBuilder(textInstallPath);

            try
            {
                if (Populate_Cnfg_Reports_Mast_ET(reportPath) != 0)
                {
                    logError.ErrorMessage = "Data already present in Populate_Cnfg_Reports_Mast_ET ";
                    logError.LogErrorInfo();
                }
            }
            catch
            {
                logError.ErrorMessage = "File Processing failed in Populate_Cnfg_Reports_Mast_ET ";
                logError.LogErrorInfo();
                return 1;
            }
            try
            {
                if (Populate_Cnfg_Reports_Group_Mast_ET(reportPath) != 0)
                {
                    logError.ErrorMessage = "Data already present in Populate_Cnfg_Reports_Group_Mast_ET ";
                    logError.LogErrorInfo();
                }
            }
            catch
            {
                logError.ErrorMessage = "File Processing failed in Populate_Cnfg_Reports_Group_Mast_ET ";
                logError.LogErrorInfo();
                return 1;
            }
            try
            {
                if (Populate_Cnfg_RptGroup_SubGroup_Rel_ET(reportPath) != 0)
                {
                    logError.ErrorMessage = "Data already present in Populate_Cnfg_RptGroup_SubGroup_Rel_ET ";
                    logError.LogErrorInfo();
                }
            }
            catch
            {
                logError.ErrorMessage = "File Processing failed in Populate_Cnfg_RptGroup_SubGroup_Rel_ET ";
                logError.LogErrorInfo();
                return 1;
            }
            try
            {
                if (Populate_Cnfg_Reports_Group_Rel_ET(reportPath) != 0)
                {
                    logError.ErrorMessage = "Data already present in Populate_Cnfg_Reports_Group_Rel_ET ";
                    logError.LogErrorInfo();
                }
            }
            catch
            {
                logError.ErrorMessage = "File Processing failed in Populate_Cnfg_Reports_Group_Rel_ET ";
                logError.LogErrorInfo();
                return 1;
            }
            try
            {
                if (Populate_Cnfg_RptGroup_Catgories_Rel_ET(reportPath) != 0)
                {
                    logError.ErrorMessage = "Data already present in Populate_Cnfg_RptGroup_Catgories_Rel_ET ";
                    logError.LogErrorInfo();
                }
            }
            catch
            {
                logError.ErrorMessage = "File Processing failed in Populate_Cnfg_RptGroup_Catgories_Rel_ET ";
                logError.LogErrorInfo();
                return 1;
            }
            try
            {
                if (Populate_Cnfg_RptGroup_CatGroup_Rel_ET(reportPath) != 0)
                {
                    logError.ErrorMessage = "Data already present in Populate_Cnfg_RptGroup_CatGroup_Rel_ET ";
                    logError.LogErrorInfo();
                }
            }
            catch
            {
                logError.ErrorMessage = "File Processing failed in Populate_Cnfg_RptGroup_CatGroup_Rel_ET ";
                logError.LogErrorInfo();
                return 1;
            }

            return 0;
        }

        private bool UpgradeDB(string ETCommonPath)
        {
            // This connects straight to the issdbv3.mdb file in the DBPath folder through the Jet
            // OLE DB provider, not through the Issdb DSN.
            ETCommonPath = ETCommonPath + "\\issdbv3.mdb";

            string selectConnectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + ETCommonPath;
            OleDbConnection objAccessConn = new OleDbConnection(selectConnectionString);
            OleDbCommand objCommand = new OleDbCommand();
            objAccessConn.Open();
            objCommand.Connection = objAccessConn;
            objCommand.CommandType = CommandType.Text;
            // Each CREATE that fails logs and returns false at once, so the tables after it are
            // not created.
            try
            {
                objCommand.CommandText = "Create table Cnfg_Reports_Group_Mast(GroupId long,GroupName text(255),GroupDescription memo)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Data base creation failed in Cnfg_Reports_Group_Mast ";
                logError.LogErrorInfo();
                return false;
            }

            try
            {
                objCommand.CommandText = "Create table Cnfg_Reports_Group_Rel(RowId counter,GroupId long,ReportId long)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Data base creation failed in Cnfg_Reports_Group_Rel ";
                logError.LogErrorInfo();
                return false;
            }
            try
            {
                objCommand.CommandText = "Create table Cnfg_Reports_Mast(ReportId long,ReportName text(255),ReportDesc memo,Status YesNo)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Data base creation failed in Cnfg_Reports_Mast ";
                logError.LogErrorInfo();
                return false;
            }
            try
            {
                objCommand.CommandText = "Create table Cnfg_RptGroup_Catgories_Rel(RptGroupId long,CategoryId long)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Data base creation failed in Cnfg_RptGroup_Catgories_Rel ";
                logError.LogErrorInfo();
                return false;
            }

            try
            {
                objCommand.CommandText = "Create table Cnfg_RptGroup_CatGroup_Rel(CatGroupId long,RptGroupParentId long)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Data base creation failed in Cnfg_RptGroup_CatGroup_Rel ";
                logError.LogErrorInfo();
                return false;
            }

            try
            {
                objCommand.CommandText = "Create table Cnfg_RptGroup_SubGroup_Rel(GroupId long,ParentId long)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Data base creation failed in Cnfg_RptGroup_SubGroup_Rel ";
                logError.LogErrorInfo();
                return false;
            }
            objAccessConn.Close();
            objAccessConn.Dispose();
            return true;
        }

        /// <summary>
        /// Adds ColumnAlias, Status and CustomResolution to tbl_Columns and makes three text
        /// columns nullable. Each ALTER runs on its own, errors are ignored, and the result is
        /// always true, so a rerun on an upgraded file is harmless.
        /// </summary>
        private bool UpgradeTblColumn(string ETCommonPath)
        {
            ETCommonPath = ETCommonPath + "\\ETReports.mdb";

            string selectConnectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + ETCommonPath;

            OleDbConnection objAccessConn = new OleDbConnection(selectConnectionString);
            OleDbCommand objCommand = new OleDbCommand();
            objAccessConn.Open();

            objCommand.Connection = objAccessConn;
            objCommand.CommandType = CommandType.Text;
            try
            {
                objCommand.CommandText = "Alter table tbl_Columns Add Column ColumnAlias text(50)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "tbl_Columns is added - failed ";
                logError.LogErrorInfo();
            }

            try
            {
                objCommand.CommandText = "ALTER TABLE tbl_Columns ALTER ColumnName TEXT(50) NULL";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
            }

            try
            {
                objCommand.CommandText = "ALTER TABLE tbl_Columns ALTER KeyValueSplitter TEXT(255) NULL";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
            }
            try
            {
                objCommand.CommandText = "ALTER TABLE tbl_Columns ALTER KeyValueTerminator TEXT(255) NULL";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
            }
            try
            {
                objCommand.CommandText = "Alter table tbl_Columns Add Status number ";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
            }

            try
            {
                objCommand.CommandText = "ALTER TABLE tbl_Columns ADD CustomResolution TEXT(255) NULL";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
            }
            objAccessConn.Close();
            objAccessConn.Dispose();
            return true;
        }

        /// <summary>
        /// Creates Favorites when it is absent and adds the columns that later steps use, including
        /// Param. Failures on Favorites are only logged. Only a failure adding the tbl_Columns
        /// key/value columns returns false.
        /// </summary>
        private bool UpgradeTblRptQueueDB(string ETCommonPath)
        {
            ETCommonPath = ETCommonPath + "\\ETReports.mdb";

            string selectConnectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + ETCommonPath;

            OleDbConnection objAccessConn = new OleDbConnection(selectConnectionString);
            OleDbCommand objCommand = new OleDbCommand();
            objAccessConn.Open();

            objCommand.Connection = objAccessConn;
            objCommand.CommandType = CommandType.Text;

            try
            {
                objCommand.CommandText = "Create table Favorites(ID counter,FavName text(255),VirtualPath memo,AddedBy text(50),FavoriteType long)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Favorites table Name already present ";
                logError.LogErrorInfo();
            }

            try
            {
                objCommand.CommandText = "Alter table Favorites Add Column AddedBy text(50),FavoriteType long";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Favorites coloumns have been added - fail ";
                logError.LogErrorInfo();
            }

            try
            {
                objCommand.CommandText = "Alter table Favorites Add Column Param text(255)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "Favorites Add coloumns have been added - fail ";
                logError.LogErrorInfo();
            }

            try
            {
                objCommand.CommandText = "Alter table tbl_Columns Add Column KeyValueSplitter text(255),KeyValueTerminator text(255)";
                objCommand.ExecuteNonQuery();
            }
            catch
            {
                logError.ErrorMessage = "tbl_Columns table Name  already present ";
                logError.LogErrorInfo();
                objAccessConn.Close();
                objAccessConn.Dispose();
                return false;
            }
            objAccessConn.Close();
            objAccessConn.Dispose();
            return true;
        }

        /// <summary>
        /// Copies every file in OldPathName that matches the pattern into NewReportPath,
        /// overwriting files of the same name. The originals stay in place.
        /// </summary>
        private void MoveOldReportFilesToNewFolder(string DotExtension, string OldPathName, string NewReportPath)
        {
            ArrayList dirInfo = Collection.ConvertArrayToArrayList(Directory.GetFiles(OldPathName, DotExtension), true);
            foreach (object fileInfo in dirInfo)
            {
                FileInfo f = new FileInfo(fileInfo.ToString());
                string reportPath = NewReportPath + "\\" + Path.GetFileName(fileInfo.ToString());
                f.CopyTo(reportPath, true);
            }
        }

        /// <summary>
        /// For each PDF in IniPath, reads the site id after the last '_' and picks a target folder.
        /// A known site gets its named folder, an unknown id gets Local\SiteID_n, and 0 gets Local.
        /// It then moves every report of that site into the folder's Enterprise subfolder. It
        /// returns the folder of the last file handled, or null if none had a site id.
        /// </summary>
        private string GetOldReportFileSiteName(string DotExtension, string EtConsolePath, string IniPath)
        {
            ArrayList dirInfo;
            string clientfullpath = null;
            Int64 sessionId = 0;

            dirInfo = Collection.ConvertArrayToArrayList(Directory.GetFiles(IniPath, DotExtension), true);

            foreach (object fileInfo in dirInfo)
            {
                // Only the first pass changes the value ("*.pdf" becomes ".pdf"). Later passes
                // find no '*', so Substring(0) leaves it as it is.
                DotExtension = DotExtension.Substring(DotExtension.IndexOf("*") + 1);
                string compareStr = fileInfo.ToString();
                // Only the last 10 characters are searched. For "...^1234567890_5.pdf" that is
                // "7890_5.pdf", which gives site id 5. A site id longer than five digits pushes
                // the '_' out of this window, and the file is logged as having no site id.
                compareStr = compareStr.Substring(compareStr.Length - 10);
                //there is no site id present in the report, or a non-numeric one such as "abc" in "x_abc.pdf"
                if (compareStr.Contains("_") && Int64.TryParse(compareStr.Substring(compareStr.IndexOf("_") + 1).Replace(DotExtension, ""), out sessionId))
                {
                    //If client ID  not exists the default path for report ...EtConsolePath\Documents and Setting
                    if (sessionId != 0)
                    {
                        clientfullpath = GetSiteName(sessionId, EtConsolePath);
                        if (clientfullpath == null)
                        {
                            siteIdNotPresent = EtConsolePath + "\\Local\\SiteID_" + sessionId;
                            Files.CreateDirectory(siteIdNotPresent);
                            clientfullpath = siteIdNotPresent;
                        }
                    }
                    else//report contains 0 
                    {
                        clientfullpath = EtConsolePath + "\\Local";
                        Files.CreateDirectory(clientfullpath);
                    }
                }
                else
                {
                    // exception case: the file is left where it is
                    logError.ErrorMessage = "No site id present in the Report path";
                    logError.LogErrorInfo();
                    continue;
                }


                // GetOldReportFileSessionID handles every *_n.pdf file of this site. A site with
                // several files is therefore processed once per file, and each pass overwrites the
                // same copies.
                clientfullpath = CreateRootFolder(clientfullpath);
                GetOldReportFileSessionID(PDF, clientfullpath, IniPath, Convert.ToString(sessionId));

            }
            return clientfullpath;//returned for ELC
        }

        /// <summary>
        /// Does for one file what GetOldReportFileSiteName does for a folder, then passes that file
        /// to ElcReportFolder. When the site id has no MP_Client_Detail row, only the SiteID_n
        /// folder is created. siteName stays null, so the file is logged and not moved.
        /// </summary>
        private void FindSiteIdForELC(string DotExtension, string EtConsolePath, string IniPath, string fileInfo)
        {
            string compareStr, siteName = null;
            Int64 sessionId = 0;
            DotExtension = DotExtension.Substring(DotExtension.IndexOf("*") + 1);
            compareStr = fileInfo.ToString();
            compareStr = compareStr.Substring(compareStr.Length - 10);

            if (compareStr.Contains("_") && Int64.TryParse(compareStr.Substring(compareStr.IndexOf("_") + 1).Replace(DotExtension, ""), out sessionId))
            {
                if (sessionId != 0)
                {
                    siteName = GetSiteName(sessionId, EtConsolePath);
                    if (siteName == null)//if no client ID present create new one
                    {
                        siteIdNotPresent = EtConsolePath + "\\Local" + "\\SiteID_" + sessionId;
                        Files.CreateDirectory(siteIdNotPresent);
                    }
                }
                else //report contains _0
                {
                    siteName = EtConsolePath + "\\Local";
                    Files.CreateDirectory(siteName);
                }
            }
            else
            {
                // exception case...found the file name without site id
                logError.ErrorMessage = "No site id present in the Report path";
                logError.LogErrorInfo();
            }
            if (siteName != null)
            {
                siteName = CreateRootFolder(siteName);
                ElcReportFolder(DotExtension, siteName, fileInfo, Convert.ToString(sessionId));
            }
            else
            {
                logError.ErrorMessage = fileInfo.ToString() + "Site ID not present ";
                logError.LogErrorInfo();
            }
        }

        /// <summary>
        /// Finding the strSearchtag in evtrpt.ini
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="strSearchTag"></param>
        /// <returns>copypdf_path</returns>
        public string GetReportPathFromIniTextFile(string strFileName, string strSearchTag)
        {
            strFileName = strFileName + "\\evtrpt.ini"; //for getting report path from RPTCONSOLE.;
            if (File.Exists(strFileName))
            {
                using (StreamReader streamReader = File.OpenText(strFileName))
                {
                    string strFileData;
                    while ((strFileData = streamReader.ReadLine()) != null)
                    {
                        if (strFileData.StartsWith(strSearchTag))
                        {
                            // Replace removes every occurrence of the tag in the line, not only
                            // the leading one.
                            return strFileData.Replace(strSearchTag, "").Trim();
                        }
                    }
                }
            }
            return null;
        }

        private void ExportOldETReportFilesToNewETReports()
        {
            try
            {
                // The native export and import run only when tbl_RptQueue holds no rows but the
                // built-in default reports. The temporary .issch file in the startup folder carries
                // the old schedules into the new table and is deleted afterward.
                if (!CheckForRecordsTblRptQueueTable())
                {
                    // The same parameter block goes to the export and then to the import, so both
                    // use the name "ALL" and the same .issch file.
                    param.Name = "ALL";
                    string supportFolder = Application.StartupPath;
                    string upgradefile = supportFolder + "\\ScheduleReport.issch";//Path is constant can be parameterized.	
                    param.file_path = upgradefile;
                    issExImExportSchRpt(ref param);
                    issExImImportSchRptFromissch_ET6(ref param);
                    File.Delete(upgradefile);
                }
            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }
        }

        /// <summary>
        /// Looks up the Client_Name for SiteID and creates OldReportPath\Client_Name. It returns
        /// that folder, null when no row matches or the query fails, and the last row's folder when
        /// several match.
        /// </summary>
        private string GetSiteName(Int64 SiteID, string OldReportPath)
        {
            DataTable dt = new DataTable();
            string siteName = "";
            string path = null;
            string wcondition = " WHERE " + DB_FLD_CLIENTID + "=" + SiteID;
            string selectCommandText = "SELECT * FROM " + DB_SITECONFIG + wcondition;
            try
            {
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
                foreach (DataRow dr in dt.Rows)
                {
                    siteName = dr[DB_FLD_CLIENTNAME].ToString();
                    path = OldReportPath + "\\" + siteName;
                    Files.CreateDirectory(path);
                }
            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }
            return path;
        }

        /// <summary>
        /// Every target folder passes through here, so reports always end up under a subfolder
        /// named Enterprise.
        /// </summary>
        private string CreateRootFolder(string Path)
        {
            string supportFolder = null;
            supportFolder = Path + "\\Enterprise";
            Files.CreateDirectory(supportFolder);
            return supportFolder;
        }

        /// <summary>
        /// Finds files in WebReportPath named *_ClientId.pdf. Each name splits on '^' into at least
        /// four parts, and the first 10 characters of the fourth part are an AddDateTime value.
        /// That value finds the queue row, which supplies the new name. Files whose second part is
        /// not "0" go to Compliance\Scheduled, and the rest are copied to Operations\Scheduled
        /// under the new name.
        /// </summary>
        private void GetOldReportFileSessionID(string DotExtension, string EtConsoleTypePath, string WebReportPath, string ClientId)
        {
            string getReportName = null, NewComplianceFolder = null, NewReportFormat = null;
            ArrayList dirInfo = Collection.ConvertArrayToArrayList(Directory.GetFiles(WebReportPath, "*_" + ClientId + ".pdf"), true);
            string getFileName;
            foreach (object fileInfo in dirInfo)
            {
                DotExtension = DotExtension.Substring(DotExtension.IndexOf("*") + 1);
                getReportName = fileInfo.ToString();
                getFileName = Path.GetFileName(getReportName);
                string[] filePath = getFileName.Split(new char[] { '^' });
                string[] sessionId = getFileName.Split(new char[] { '_' });
                // Split always returns at least one element, so the '_' check always passes. Only
                // the caret count decides whether a file is handled.
                if (filePath.Length > 3 && sessionId.Length > 0)
                {
                    if (filePath[3].Contains("_"))//
                    {
                        // Substring needs at least 10 characters here. A shorter fourth part
                        // throws and is not caught in this method.
                        string sessionNumber = filePath[3].Substring(0, 10);
                        // For "Logs^0^x^1234567890_0.pdf" this gives sessionNumber "1234567890",
                        // and the new name is ReportTitle^ID^1234567890.pdf taken from the
                        // matching tbl_RptQueue row.
                        NewReportFormat = GetAddedDateTimefromDB(sessionNumber, DotExtension);
                        if (String.Compare(filePath[1], "0") != 0)
                        {
                            CreateFolderForCompliance(getReportName, EtConsoleTypePath, NewReportFormat, getFileName);
                        }
                        else
                        {
                            if (NewReportFormat != null)
                            {
                                // A file already carrying the new name is left as it is. Otherwise
                                // the copy is made under the new name, and the original stays in
                                // the old folder.
                                if (getFileName != NewReportFormat)
                                {
                                    NewComplianceFolder = EtConsoleTypePath + "\\Operations\\Scheduled";//folder name has been changed
                                    Files.CreateDirectory(NewComplianceFolder);
                                    SetPermission(NewComplianceFolder, ReportAppId);
                                    FileInfo f = new FileInfo(fileInfo.ToString());
                                    string reportPath = NewComplianceFolder + "\\" + NewReportFormat;
                                    f.CopyTo(reportPath, true);//folder name has been changed
                                }
                            }
                            else
                            {
                                logError.ErrorMessage = "No site id present in the database";
                                logError.LogErrorInfo();
                            }
                        }
                    }
                    else
                    {
                        logError.ErrorMessage = "Does not contain site Id";
                        logError.LogErrorInfo();
                    }
                }
            }
            
        }

        /// <summary>
        /// Handles one file the way GetOldReportFileSessionID handles each file in its list. When
        /// no queue row matches the session number, the file is copied into the shared
        /// siteIdNotPresent folder. That branch relies on an earlier call in this instance having
        /// already set that field.
        /// </summary>
        private void ElcReportFolder(string DotExtension, string EtConsoleTypePath, string fileInfo, string ClientId)
        {
            string getReportName = null, NewComplianceFolder = null, NewReportFormat = null;
            string getFileName;
            DotExtension = DotExtension.Substring(DotExtension.IndexOf("*") + 1);
            getReportName = fileInfo.ToString();
            getFileName = Path.GetFileName(getReportName);
            string[] filePath = getFileName.Split(new char[] { '^' });
            string[] sessionId = getFileName.Split(new char[] { '_' });
            if (filePath.Length > 3 && sessionId.Length > 0)
            {
                if (filePath[3].Contains("_"))//
                {
                    string sessionNumber = filePath[3].Substring(0, 10);
                    // NewReportFormat contains value for new report name
                    // 'returned <no file format>/+clientStrippedSessionId(emptyforzero)+<port>/ + (".htm,.pdf,.xls,.doc");
                    //updated using added date time
                    NewReportFormat = GetAddedDateTimefromDB(sessionNumber, DotExtension);
                    // check for compliance to set next time out period for compliance

                    if (String.Compare(filePath[1], "0") != 0)
                    {
                        CreateFolderForCompliance(getReportName, EtConsoleTypePath, NewReportFormat, getFileName);
                    }
                    else
                    {
                        if (NewReportFormat != null)
                        {
                            if (getFileName != NewReportFormat)//if the new file name is different from the old.
                            {
                                NewComplianceFolder = EtConsoleTypePath + "\\Operations\\Scheduled";//folder name has been changed
                                Files.CreateDirectory(NewComplianceFolder);
                                SetPermission(NewComplianceFolder, ReportAppId);
                                FileInfo f = new FileInfo(fileInfo.ToString());
                                string reportPath = NewComplianceFolder + "\\" + NewReportFormat;
                                f.CopyTo(reportPath, true);//folder name has been changed
                            }
                        }
                        else //no site id present in the data base
                        {
                            // The delete targets a file of the same name directly under
                            // EtConsoleTypePath, not the source file, which stays where it was.
                            File.Copy(getReportName, siteIdNotPresent + "\\" + getFileName, true);
                            File.Delete(EtConsoleTypePath + "\\" + getFileName);
                            logError.ErrorMessage = "No site id present in the database";
                            logError.LogErrorInfo();
                        }
                    }
                }
                else
                {
                    logError.ErrorMessage = "Does not contain site Id";
                    logError.LogErrorInfo();
                }
            }
        }

        /// <summary>
        /// Walks every subfolder of WebReportPath, with "Reports" removed from the path, and hands
        /// each matching file to a helper chosen by etReportType. Types "0" and "2" go to
        /// ElcReportFolder without a site lookup, "1" goes to FindSiteIdForELC, and other values
        /// skip the files but keep walking.
        /// </summary>
        private void DirFileSearch(string DotExtension, string EtConsoleTypePath, string WebReportPath, string etReportType)
        {
            string[] fileInfo;
            string[] dirInfo;
            try
            {
                // Replace removes every occurrence of "Reports" in the path, at each level of the
                // recursion, not only the final folder name.
                dirInfo = Directory.GetDirectories(WebReportPath.Replace("Reports", ""));
                foreach (string cSubDir in dirInfo)
                {
                    fileInfo = Directory.GetFiles(cSubDir, DotExtension);
                    foreach (string file in fileInfo)
                    {
                        if (etReportType == "0" || etReportType == "2")
                        {
                            ElcReportFolder(DotExtension, EtConsoleTypePath, file, Migration.PDF);
                        }
                        else if (etReportType == "1")
                        {
                            FindSiteIdForELC(DotExtension, EtConsoleTypePath, WebReportPath, file);
                        }
                    }
                    // Recursion goes depth first. An exception at any level is logged and ends the
                    // walk of that level's remaining folders.
                    DirFileSearch(DotExtension, EtConsoleTypePath, cSubDir, etReportType);
                }

            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }

        }

        private DirectoryInfo[] GetReportDirectories(string WebReportPath)
        {
            DirectoryInfo reportFolder = new DirectoryInfo(WebReportPath);
            DirectoryInfo[] reportDirectories = reportFolder.GetDirectories();
            return reportDirectories;
        }

        /// <summary>
        /// Creates Compliance\Scheduled under the given folder and sets its permissions. It then
        /// copies the report there under its new name when one exists. With a null new name, only
        /// the folder is created.
        /// </summary>
        private void CreateFolderForCompliance(string getReportName, string NewComplianceFolder, string NewReportFormat, string getFileName)
        {
            string supportFolder = NewComplianceFolder;
            supportFolder = supportFolder + "\\Compliance";
            supportFolder = supportFolder + "\\Scheduled";
            Files.CreateDirectory(supportFolder);
            SetPermission(supportFolder, ReportAppId);
            if (NewReportFormat != null)
            {
                File.Copy(getReportName, supportFolder + "\\" + NewReportFormat, true);
                // The delete targets a file of the old name directly under NewComplianceFolder,
                // not the source path getReportName.
                File.Delete(NewComplianceFolder + "\\" + getFileName);
            }
        }

        /// <summary>
        /// Walks back from the end until it reaches a '^' and returns the text after it; for
        /// example, "a^bc" gives "bc". A string ending in '^' returns null. A string with no '^'
        /// runs the index below zero, and Substring throws.
        /// </summary>
        private string GetTextAfterLastCaret(string param)
        {
            string textAfterCaret = null;
            for (int count = 1; param.Substring(param.Length - count, 1) != "^"; count++)
            {
                textAfterCaret = param.Substring(param.Length - count);//takes from the end
            }
            return textAfterCaret;
        }

        /// <summary>
        /// Finds tbl_RptQueue rows whose AddDateTime equals SessionId, compared as a number, and
        /// builds the new file name ReportTitle^ID^AddDateTime plus Extension. It returns null when
        /// nothing matches or the query fails, and the last row's name when several match.
        /// </summary>
        private string GetAddedDateTimefromDB(string SessionId, string Extension)
        {
            DataTable dt = new DataTable();
            string dateAdded = null, joinReportTitle = null, reportFileName = null,
                reportId;
            string wcondition = " WHERE " + DB_ADDEDDATETIME + "=" + SessionId;
            string selectCommandText = "SELECT * FROM " + DB_TBLRPTCONFIG + wcondition;
            try
            {
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
                foreach (DataRow dr in dt.Rows)
                {
                    dateAdded = dr[DB_ADDEDDATETIME].ToString();
                    joinReportTitle = dr[DB_REPORTTITLE].ToString();
                    reportId = dr[DB_QUEUEID].ToString();
                    reportFileName = joinReportTitle + "^" + reportId + "^" + dateAdded + Extension;
                }
            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }
            return reportFileName;
        }

        /// <summary>
        /// Returns the ConfigValue of the last tbl_Config row whose name matches strConfigName for
        /// this AppId. It returns an empty string when none matches or the query fails.
        /// </summary>
        private string GetConfigValue(string strConfigName, Int64 AppId)
        {
            DataTable dt = new DataTable();
            string strConfigValue = "";
            string wCondition = " WHERE " + DB_FLD_CONFIGNAME + " LIKE '" + EscapeSqlValue(strConfigName) + "' AND " + DB_FLD_APPID + "=" + AppId;
            string selectCommandText = "SELECT * FROM " + DB_TBLCONFIG + wCondition;
            try
            {
                dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
                foreach (DataRow dr in dt.Rows)
                {
                    strConfigValue = dr[DB_FLD_CONFIGVALUE].ToString();
                }
            }
            catch (Exception e)
            {
                logError.LogErrorInfo(e);
            }
            return strConfigValue;
        }

        /// <summary>
        /// For each category linked to group 1 in Issdb, passes the category name and its Group_ID
        /// to the native category function under "All Categories". One try covers the loop, so the
        /// first failure skips the remaining categories.
        /// </summary>
        public void InsertCategsToUserDefinedFolderInReportConsole()
        {
            StringBuilder currentGroupName = new StringBuilder(255);
            
            StringBuilder filePathGroups = new StringBuilder("All Categories");
            int groupId = 0;
            DataTable dt = new DataTable();          
            string selectCommandText = "SELECT * FROM Category_Group, Category_Group_Relation WHERE Category_Group.Category_ID = Category_Group_Relation.Category_ID AND Category_Group_Relation.Group_ID=1";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);

            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    currentGroupName.Append(dr["Category_Name"].ToString());

                    groupId = Convert.ToInt32(dr["Group_ID"].ToString());

                    issManageCategoryValueToTable_ET(groupId, currentGroupName, filePathGroups);
                    // The builder is cleared after each call, so the next category name does not
                    // append to the previous one.
                    currentGroupName.Remove(0, currentGroupName.Length);            
                }
            }
            catch
            {
                logError.ErrorMessage = "Failed:InsertCategsToUserDefinedFolderInReportConsole";
                logError.LogErrorInfo();
               
            }
        }

        /// <summary>
        /// For each Evtrpt_Config row with Email_rpt 1 or 2, decrypts smtp_Server, splits it on
        /// ':', and writes the server, the sender and the re-encrypted user and password fields
        /// into tbl_Config. Every row writes the same config names, so the last row's values win.
        /// </summary>
        public void EmailDecryption()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT  * FROM Evtrpt_Config where Email_rpt =2 or Email_rpt = 1";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
            try
            {
                Security oSecurity = new Security();
                foreach (DataRow dr in dt.Rows)
                {
                    string[] values = oSecurity.DecryptData(dr["smtp_Server"].ToString()).Split(new char[] { ':' });  
                    string fromEmail = dr["From_Email"].ToString();                  
                    // Fields 2 and 3 are written only when the decrypted text has at least four
                    // parts and the field is non-empty. A text with fewer than two parts throws at
                    // values[1], and the catch skips the remaining rows.
                    if (values.Length > 3)
                    {
                        if (values[2].Length > 0)
                        {
                            InsertConfigValue("UserName", oSecurity.EncryptData(values[2])); 
                        }
                        if (values[3].Length > 0)
                        {
                            InsertConfigValue("Pasword", oSecurity.EncryptData(values[3])); 
                        }
                    }
                    InsertConfigValue("SMTPServer", values[1]);
                    InsertConfigValue("FromEmail", fromEmail);
                }
            }
            catch
            {
                logError.ErrorMessage = "Failed:Email EmailDecryption";
                logError.LogErrorInfo();
            } 
        }

        /// <summary>
        /// Only updates existing tbl_Config rows whose ConfigName matches, so a name with no row is
        /// not created. A null value throws before either try and goes to the caller. The same
        /// UPDATE text is passed to GetDataTable and then to ExecuteNonQuery, each in its own try
        /// with its own logging.
        /// </summary>
        private void InsertConfigValue(string strConfigName, string strConfigValue)
        {
            string strUpdateConfig = string.Empty;
            DataTable dt = new DataTable();
            strConfigValue = strConfigValue.Replace("'", "''");

            strUpdateConfig = " WHERE " + DB_FLD_CONFIGNAME + " LIKE '" + strConfigName + "'";

            String sqlText = "UPDATE tbl_Config SET  " + DB_FLD_CONFIGVALUE + " ='" + strConfigValue + "'" + strUpdateConfig;
            try
            {
                Database.GetDataTable(sqlText, DatabaseType.MsJet, dbParams);
            }
            catch(Exception e)
            {
                LogErrorMessage(e.Message);
            }
            try
            {
                Database.ExecuteNonQuery(sqlText, DatabaseType.MsJet, dbParams);
            }
            catch
            {
                logError.ErrorMessage = "Update failed in InsertConfigValue";
                logError.LogErrorInfo();
            }
        }

        /// <summary>
        /// Sets the shared log's message and writes it. Other methods set the same ErrorMessage
        /// property directly, so the property holds whatever was logged last.
        /// </summary>
        public void LogErrorMessage(string logMsg)
        {
            logError.ErrorMessage = logMsg;
            logError.LogErrorInfo();
        }

        /// <summary>
        /// appId is cast to the Prism.Common.AppId enum to build the QueueParameter. The folder is
        /// then given permissions for the two service accounts named below. Any failure, including
        /// a failure for the second account, is swallowed.
        /// </summary>
        public static void SetPermission(string path, int appId) 
        {
            QueueParameter queParam = new QueueParameter((Prism.Common.AppId)appId);
            try
            {
                queParam.SetFolderPermission(path, "NETWORK SERVICE");
                queParam.SetFolderPermission(path, "ASPNET");
            }
            catch
            {
            } 
        }

        /// <summary>
        /// For each Group_Master row under parent 1, passes the group name and its Parent_ID, which
        /// the WHERE fixes at 1, to the native category function under "All Categories". One try
        /// covers the loop, so the first failure skips the remaining groups.
        /// </summary>
        public void InsertGroupsToUserDefinedFolderInReportConsole()
        {
            int iGroupID = 0;
            StringBuilder currentGroupName = new StringBuilder(255);
            
            StringBuilder filePathGroups = new StringBuilder("All Categories");
            int groupId = 0;
            DataTable dt = new DataTable();
         
            string selectCommandText = "SELECT * FROM Group_Master WHERE Parent_Id = 1";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);

            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    iGroupID = Convert.ToInt32(dr["Group_ID"].ToString());
                    currentGroupName.Append(dr["Group_Name"].ToString());

                    groupId = Convert.ToInt32(dr["Parent_ID"].ToString());
                    // A group is skipped when its Group_ID is 28 or its name is "SOX". Either
                    // condition alone is enough, because both inequalities must hold to make the
                    // call.
                    if (iGroupID != 28 && currentGroupName.ToString() != "SOX")
                    {
                        issManageCategoryValueToTable_ET(groupId, currentGroupName, filePathGroups);
                    }
                    currentGroupName.Remove(0, currentGroupName.Length);
                    
                }
            }
            catch
            {
                logError.ErrorMessage = "Failed : InsertGroupsToUserDefinedFolderInReportConsole";
                logError.LogErrorInfo();
            }
        }

        /// <summary>
        /// Sets VirtualReportPath on the 14 default tbl_RptQueue reports. Each title in the first
        /// column of the array maps to the '~'-separated path in the second column.
        /// </summary>
        public void UpdateVirtualPathForDefaultCategorits()
        {
            string[,] reportMatchTitles = new string[,] { {"Security Logon failure events","Compliance/Certification~PCI-DSS~Requirement12~Risk Management~*Security: Logon failure events"}
                ,{"All error events","Operations~*All error events"}
                ,{"Disk Space Status","Operations~Disk Space Forecasting~Disk Space Status"}
                ,{"Service Downtime","Operations~Service Downtime"}
                ,{"Security User account locked","Compliance/Certification~PCI-DSS~Requirement08~User Management~*Security: User account locked"}
                ,{"USB or Other Device insert and remove","Operations~EventTracker~EventTracker: USB or Other device monitoring"}
                ,{"Security User added","Compliance/Certification~PCI-DSS~Requirement07~Change Management~*Security: User added"}
                ,{"Security User deleted","Compliance/Certification~PCI-DSS~Requirement07~Change Management~*Security: User deleted"}
                ,{"Security Computer added","Compliance/Certification~PCI-DSS~Requirement07~Change Management~*Security: Computer added"}
                ,{"Security Computer deleted","Compliance/Certification~PCI-DSS~Requirement07~Change Management~*Security: Computer deleted"}
                ,{"Software Install","Operations~Software Maintenance~Software Install"}
                ,{"Software UnInstall","Operations~Software Maintenance~Software Uninstall"}
                ,{"Security Password reset","Compliance/Certification~PCI-DSS~Requirement08~User Management~*Security: Password reset"}
                ,{"Log Volume","Log Volume"}};
                
            

            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM tbl_RptQueue WHERE ReportTitle In('Security Logon failure events'," +
                                                                 "'All error events'," +
                                                                  "'Disk Space Status'," +
                                                                 "'Service Downtime'," +
                                                                 "'Security User account locked'," +
                                                                "'USB or Other Device insert and remove'," +
                                                                 "'Security User added'," +
                                                                 "'Security User deleted'," +
                                                                 "'Security Computer added'," +
                                                                 "'Security Computer deleted'," +
                                                                 "'Software Install'," +
                                                                 "'Software UnInstall'," +
                                                                 "'Security Password reset'," +
                                                                 "'Log Volume')";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);

            // Length counts all 28 cells. Dividing by Rank, which is 2, gives 14 passes, one per
            // pair. The count stays correct only while each row holds exactly two cells.
            for (int i = 0; i < reportMatchTitles.Length / reportMatchTitles.Rank; i++)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Matching is by substring. A row matched by more than one pair ends with the
                    // path of the later pair, because the updates run in array order.
                    if (dr[DB_REPORTTITLE].ToString().Contains(reportMatchTitles[i, 0]))
                    {
                        int ID = Convert.ToInt32(dr[DB_QUEUEID].ToString());
                        string reportName = dr[DB_REPORTTITLE].ToString();
                        selectCommandText = "UPDATE tbl_RptQueue SET VirtualReportPath = '" + reportMatchTitles[i, 1] + "' WHERE ID = " + ID;
                        try
                        {
                            Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                        }
                        catch
                        {
                            logError.ErrorMessage = "Virtual Path Query Failed";
                            logError.LogErrorInfo();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the Cnfg_Reports_Mast entry with ReportId 1004 and name PCI-DSS when it exists.
        /// A failed delete is ignored.
        /// </summary>
        private void InsertCategoriesForPCI_DSSReport()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM Cnfg_Reports_Mast WHERE ((ReportId) In (1004)) AND (ReportName) In ('PCI-DSS')";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
            if (dt.Rows.Count > 0)
            {
                try
                {
                    selectCommandText = "DELETE * from Cnfg_Reports_Mast where ReportId = 1004 AND  ReportName ='PCI-DSS'";
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbISSParams);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Finds AppId 10 summaries whose queue row has Enterprise 1, TaskEntity 2 and one of the
        /// listed ReportTypes. It then copies each report's folder from the user's directory to the
        /// matching Enterprise directory.
        /// </summary>
        private void ImportELCFilesELCAnalysisReport()
        {
            string destinationPath = "";
            string sourcePath = "";
            string addedBy = "";
            int logId = 0;
            int queueType = 0;
            int enterprise = 0;

            DataTable dt = new DataTable();
            String selectCommandText = "SELECT tbl_RptQueue.AppId, * FROM tbl_RptSummary, tbl_RptQueue WHERE (((tbl_RptQueue.AppId)=10) " +
                                       "AND ((tbl_RptQueue.ID)=[tbl_RptSummary].[QueId]) AND ((tbl_RptQueue.Enterprise)=1) AND " +
                                       "((tbl_RptQueue.TaskEntity)=2) AND ((tbl_RptQueue.ReportType) In (100,101,102,103,105,106)))";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);

            foreach (DataRow dr in dt.Rows)
            {
                logId = Convert.ToInt32(dr["LogId"]);
                sourcePath = dr["ReportFileName"].ToString();
                addedBy = dr["AddedBy"].ToString();
                queueType = Convert.ToInt32(dr["QueueType"]);
                enterprise = Convert.ToInt32(dr["Enterprise"]);
                // Drops the file name to keep its folder. For example, C:\R\admin\run1\a.pdf gives
                // C:\R\admin\run1.
                sourcePath = sourcePath.Remove(sourcePath.LastIndexOf("\\"));
                // Every "\AddedBy" in the path becomes "\Enterprise", so the example gives
                // C:\R\Enterprise\run1. The destination folder must already exist, because
                // File.Copy does not create it.
                destinationPath = sourcePath.Replace("\\" + addedBy, "\\Enterprise");
                ImportELCFiles(sourcePath, destinationPath, logId, enterprise);
                dt.Dispose();
            }
        }

        /// <summary>
        /// Copies every file of sourcePath into destinationPath, overwriting files of the same
        /// name. It does nothing when the two paths are equal, so a path without the AddedBy
        /// segment is skipped.
        /// </summary>
        private void ImportELCFiles(string sourcePath, string destinationPath, int logId, int enterprise)
        {
            DataTable dt = new DataTable();
            if (!sourcePath.Equals(destinationPath))
            {
                string destinationFilePath = destinationPath;
                string[] reportFileNames = Directory.GetFiles(sourcePath);
                string fileName = null;
                for (int i = 0; i < reportFileNames.Length; i++)
                {
                    fileName = Path.GetFileName(reportFileNames[i]);
                    File.Copy(reportFileNames[i], destinationFilePath + "\\" + fileName, true);
                    try
                    {
                        // Each report file found updates the same LogId row, so the summary ends
                        // pointing at the last one copied. A failed UPDATE is ignored, and the
                        // next file still runs.
                        if (fileName.Contains(".pdf") || fileName.Contains(".htm") || fileName.Contains(".doc") || fileName.Contains(".xls"))
                        {
                            string selectCommandText = "UPDATE tbl_RptSummary SET ReportFileName = '" + EscapeSqlValue(destinationPath + "\\" + fileName) + "'"
                                                       + "  WHERE  LogId = " + logId;
                            Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                            if (enterprise == 1)
                            {
                                // The summary row's QueId names the queue row whose Enterprise is
                                // reset to 0.
                                selectCommandText = "UPDATE tbl_RptQueue SET Enterprise = 0" + "  WHERE  ID IN (SELECT QueId FROM tbl_RptSummary WHERE LogId = " + logId + ")";
                                Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Sets FavoriteType 3 on the two listed PCI-DSS favorites and keeps the rows. Type 3 is
        /// the same type PopulatingEasyReportsELC gives its entries.
        /// </summary>
        private void DeletePCIFromFavoritesTable()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM Favorites WHERE FavName In ('Compliance/Certification:PCI-DSS:Tracking System Resource(s)'," +
            "'Compliance/Certification:PCI-DSS:Tracking User Activities')";

            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbParams);
            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    selectCommandText = "UPDATE Favorites set FavoriteType = 3 WHERE ID = " + Convert.ToInt64(dr[DB_QUEUEID].ToString());
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbParams);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Writes 0 as a DWORD to REG_EXCELVALUE under REG_EXCEL in the current user hive. It
        /// returns false only when the key cannot be opened for writing, and it returns true even
        /// when the write fails.
        /// </summary>
        private bool EditExcelFormat()
        {
            RegistryKey HKCU = Registry.CurrentUser;
            RegistryKey rkSubKey = HKCU.OpenSubKey(REG_EXCEL, true);
            //Check if "REG_EXCEL" exists, if not exist quit. Check if "REG_EXCEL" does not exisits then quit.
            if (rkSubKey == null)
            {
                return false;
            }
            try
            {
                rkSubKey.SetValue(REG_EXCELVALUE, "0", RegistryValueKind.DWord);
            }
            catch (Exception)
            {

                //Something went wrong writing the value.
            }
            return true;
        }

        /// <summary>
        /// Adds modules 83 to 88 to evtModule_Info and grants both admin roles the permission rows
        /// below, but only when module 83 is not yet present. That check makes reruns skip the
        /// whole insert.
        /// </summary>
        private void UpgradeForDefinedAnalysis()
        {

            //desc is lost since there is no column for description in evtModule_Info table, menu id is hardcore will fix when new menu id come in
            string[] reportList = new string[] { "(83,'Defined Analysis','',0,null,'Administrator','3,16')", 
            "(84,'Logs Defined','V;A;M;D;R;S;Q',0,null,'Administrator','3,16')",
            "(85,'Alerts Defined','V;A;M;D;R;S;Q',0,null,'Administrator','3,16')",
            "(86,'Cost Savings Defined','V;A;M;D;R;S;Q',0,null,'Administrator','3,16')",
            "(87,'Suspicious Traffic Defined','V;A;M;D;R;S;Q',0,null,'Administrator','3,16')",
            "(88,'Log Volume Defined','V;A;M;D;R;S;Q',0,null,'Administrator','3,16')" };

            // Each entry is one permission row, and "<>" is replaced by a role id. Module 83 has
            // one row and modules 84 to 88 have seven each, 36 rows in all. For role id 5,
            // "(<>,84,2,...)" becomes "(5,84,2,...)".
            string[] reportListPerm = new string[] { "(<>,83,1,null,'Administrator')", 
            "(<>,84,1,null,'Administrator')",
            "(<>,84,2,null,'Administrator')",
            "(<>,84,3,null,'Administrator')",
            "(<>,84,4,null,'Administrator')",
            "(<>,84,6,null,'Administrator')",
            "(<>,84,7,null,'Administrator')",
            "(<>,84,8,null,'Administrator')",
            "(<>,85,1,null,'Administrator')",
            "(<>,85,2,null,'Administrator')",
            "(<>,85,3,null,'Administrator')",
            "(<>,85,4,null,'Administrator')",
            "(<>,85,6,null,'Administrator')",
            "(<>,85,7,null,'Administrator')",
            "(<>,85,8,null,'Administrator')",
            "(<>,86,1,null,'Administrator')",
            "(<>,86,2,null,'Administrator')",
            "(<>,86,3,null,'Administrator')",
            "(<>,86,4,null,'Administrator')",
            "(<>,86,6,null,'Administrator')",
            "(<>,86,7,null,'Administrator')",
            "(<>,86,8,null,'Administrator')",
            "(<>,87,1,null,'Administrator')",
            "(<>,87,2,null,'Administrator')",
            "(<>,87,3,null,'Administrator')",
            "(<>,87,4,null,'Administrator')",
            "(<>,87,6,null,'Administrator')",
            "(<>,87,7,null,'Administrator')",
            "(<>,87,8,null,'Administrator')",
            "(<>,88,1,null,'Administrator')",
            "(<>,88,2,null,'Administrator')",
            "(<>,88,3,null,'Administrator')",
            "(<>,88,4,null,'Administrator')",
            "(<>,88,6,null,'Administrator')",
            "(<>,88,7,null,'Administrator')",
            "(<>,88,8,null,'Administrator')"};

            IDataReader myReader = null;
            // A local variable that hides the ISS_EXIM_PARAMS field of the same name. It uses the
            // Issdb DSN for every query in this method.
            DatabaseParams param = new DatabaseParams();
            param.DSN = "Issdb";
            //check value of records if module_id=83 not found then insert modules into evtmodulr_info, then set premission
            string Query = "select count(*) as val  from evtModule_Info where Module_Id=83";
            myReader = Database.ExecuteReader(Query, DatabaseType.MsJet, param, true);
            String moduleValue = "";
            while (myReader.Read())
            {
                moduleValue = myReader["val"] + "";
            }
            myReader.Close();

            // count(*) read through the + "" concatenation gives the text "0" when module 83 is
            // absent. Any other count skips both inserts.
            if (moduleValue == "0")
            {
                for (int reportCount = 0; reportCount < reportList.Length; reportCount++)
                {
                    string modString = "Insert into evtModule_Info (Module_Id,Module_Name,Module_Desc,Parent_Id,UpdatedDateTime,UpdatedBy,Menu_ID) values" + reportList[reportCount];
                    Database.ExecuteNonQuery(modString, DatabaseType.MsJet, param);
                }

                //insert his report for the role
                string roleQuery = "select Role_id, Role_Name from evtRole_Info where Role_Name='EventTracker Admin' OR Role_Name='EventTracker Admin Readonly'";
                myReader = Database.ExecuteReader(roleQuery, DatabaseType.MsJet, param, true);

                String roleId = "";
                // Every role row returned, so at most one per matching role name, receives the
                // full set of 36 permission rows.
                while (myReader.Read())
                {
                    roleId = myReader["Role_id"] + "";

                    for (int moduleCount = 0; moduleCount < reportListPerm.Length; moduleCount++)
                    {
                        string updatedRoleValues = reportListPerm[moduleCount].Replace("<>", roleId.ToString());
                        string permString = "Insert into evtGroupUser_Authe_Info (Role_Id,Module_id,Permission_Id,UpdatedDateTime,UpdatedBy) values" + updatedRoleValues;
                        Database.ExecuteNonQuery(permString, DatabaseType.MsJet, param);
                    }
                }
                myReader.Close();
            }
        }

        /// <summary>
        /// Renames every Cnfg_Reports_Mast entry named 'Trend Analysis' to 'Trend Report'. Each row
        /// is updated by its ReportId, and a failed update is ignored.
        /// </summary>
        private void ReplaceTrendAnalysisToTrendReport()
        {
            DataTable dt = new DataTable();
            string selectCommandText = "SELECT * FROM Cnfg_Reports_Mast WHERE ReportName='Trend Analysis'";
            dt = Database.GetDataTable(selectCommandText, DatabaseType.MsJet, dbISSParams);
            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    selectCommandText = "UPDATE Cnfg_Reports_Mast SET ReportName = 'Trend Report' WHERE ReportId = " + Convert.ToInt64(dr["ReportId"].ToString());
                    Database.ExecuteNonQuery(selectCommandText, DatabaseType.MsJet, dbISSParams);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Drops the six Cnfg report tables from Issdb so that UpgradeDB can recreate them empty. A
        /// failure, such as a table that does not exist, is ignored.
        /// </summary>
        private void DropReportTable()
        {
            //for proper functioning of the code tables in the given order are mandatory/imp for backup(due to their dependency)
            string tables = "Cnfg_Reports_Group_Mast,Cnfg_Reports_Group_Rel,Cnfg_Reports_Mast,Cnfg_RptGroup_Catgories_Rel,Cnfg_RptGroup_CatGroup_Rel,Cnfg_RptGroup_SubGroup_Rel";

            String[] aryMyDbTables = tables.Split(',');
            DataTable dtTableData = new DataTable();
            
            for (int i = 0; i < aryMyDbTables.Length; i++)
            {
                try
                {
                    string dropCmdText = "DROP TABLE " + aryMyDbTables[i];
                    Database.ExecuteNonQuery(dropCmdText, DatabaseType.MsJet, dbISSParams);  
                }
                catch
                {

                }
            }
            dtTableData.Dispose();
            // Pauses one second before returning, so UpgradeDB runs only after this delay.
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Copies the databases behind the ETReporterV1 and issdb DSNs, found through their DBQ
        /// registry values, into a DbBackUp folder beside each file. An earlier backup is
        /// overwritten. Each copy has its own try, so a failure in the first does not stop the
        /// second.
        /// </summary>
        private void BackUpFile()
        {

            try
            {
                string ETReportsPath = LocalRegistry.GetRegistryValue(@"SOFTWARE\ODBC\ODBC.INI\ETReporterV1", "DBQ");

                if (ETReportsPath.Length > 0)
                {
                    // For DBQ D:\Data\ETReports.mdb the backup goes to
                    // D:\Data\DbBackUp\ETReports.mdb. The backup name is fixed whatever the source
                    // file is called.
                    string DBBackup = ETReportsPath.Remove(ETReportsPath.LastIndexOf("\\")) + "\\DbBackUp";
                    if (!Directory.Exists(DBBackup))
                    {
                        Directory.CreateDirectory(DBBackup);
                    }
                    File.Copy(ETReportsPath, DBBackup + "\\ETReports.mdb", true);
                }
            }
            catch (Exception ex)
            {
                
                logError.ErrorMessage = ex.Message;
                logError.LogErrorInfo();
            }
            // This registry read sits outside the try below, so an exception from it leaves this
            // method and reaches ETCreationDatabaseInIssdb's catch.
            string issdbPath = LocalRegistry.GetRegistryValue(@"SOFTWARE\ODBC\ODBC.INI\issdb", "DBQ");

            try
            {
                if (issdbPath.Length > 0)
                {
                    string DBBackup = issdbPath.Remove(issdbPath.LastIndexOf("\\")) + "\\DbBackUp";
                    if (!Directory.Exists(DBBackup))
                    {
                        Directory.CreateDirectory(DBBackup);
                    }
                    File.Copy(issdbPath, DBBackup + "\\issdbv3.mdb", true);
                }
            }
            catch (Exception ex)
            {
                logError.ErrorMessage = ex.Message;
                logError.LogErrorInfo();
            }
        
        }
    }
}
