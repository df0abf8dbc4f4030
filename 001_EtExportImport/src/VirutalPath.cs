/*
 * Migrates the report queue table tbl_RptQueue in the ETReporterV1 ODBC source and the RSS
 * configuration in Issdb. It gives each queue row a virtual report path and super-group id, turns
 * rows of types 101 to 103 into type 106 with XML filter parameters, and links RSS feed
 * configurations to queue rows. InsertVirtulPathReportDb is the only public method and runs every
 * pass in a fixed order. The reportIds and systemModes lists are filled by ReadQueueSystemModes
 * and then used by both RSS passes. The minGroupId and groupPath fields carry results from the
 * recursive GetGroupName back into GetVirtualPath4Category. Caught exceptions are written through
 * the shared static ErrorLog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prism.Common;
using Prism.Common.DatabaseLibrary;
using System.Data;
using System.Collections;
using Microsoft.Win32;
using Prism.Common.ErrorLogger;
using Prism.Common.DateTimeLibrary;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EtExportImport
{
    /// <summary>
    /// AutoDual makes COM generate a dual class interface over the public members, so COM clients
    /// can reach InsertVirtulPathReportDb; the fixed Guid keeps the class identity stable for those
    /// clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("0F4F6DAC-967C-45d3-922E-CFE127DD6C14")]
    public class VirutalPath
    {
        /// <summary>
        /// Joins the segments of every built virtual path; GetSuperGroupId splits on its first
        /// character, so it must stay a single character for the two to agree.
        /// </summary>
        private const string PATH_SEPARATOR = "~";
        /// <summary>
        /// A single static logger shared by every method; each catch sets ErrorMessage and then
        /// calls LogErrorInfo, so the message must be set right before the write that uses it.
        /// </summary>
        public static ErrorLog logError = new ErrorLog((Application.StartupPath + "\\Logs\\MigrationOldToNewReport.txt"));

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal, for example
        /// it's becomes it''s; every quoted value built into SQL text below goes through here.
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null stays null; string concatenation then treats it as empty.
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a table of (Category, VirtualPath) rows for a comma-separated list of categories
        /// from two sources: the report groups linked to each category, then the system group chain
        /// each category sits in. A category can yield rows from both passes, and the caller reads
        /// only the first row.
        /// </summary>
        private DataTable GetVirtualPath4Category(string category, string pathSeparator)
        {
            DataTable virtualPathTable = new DataTable();
            virtualPathTable.Columns.Add("Category");
            virtualPathTable.Columns.Add("VirtualPath");
            DataRow dataRow = null;
            IDataReader dr = null;
            string virtualPath = null;
            string sqlString = null;
            // A leading "Reports" segment is cut from every path built here, so that root never
            // shows up in a stored path.
            string reportsStr = "Reports" + pathSeparator;
            DatabaseParams dbArgs = new DatabaseParams();
            dbArgs.DSN = "Issdb";

            #region

            // Joins each category to its report group (RGM) and to that group's parent group
            // (Cnfg_RGM) through the sub-group relation, so each row carries the category, the
            // group and the parent group names.
            sqlString = "SELECT CG.Category_Name, RGM.GroupId, RGM.GroupName, RGSR.ParentId, Cnfg_RGM.GroupName ";
            sqlString += "FROM (((Category_Group AS CG INNER JOIN Cnfg_RptGroup_Catgories_Rel ON CG.Category_ID = Cnfg_RptGroup_Catgories_Rel.CategoryId) ";
            sqlString += "INNER JOIN Cnfg_Reports_Group_Mast AS RGM ON Cnfg_RptGroup_Catgories_Rel.RptGroupId = RGM.GroupId) ";
            sqlString += "INNER JOIN Cnfg_RptGroup_SubGroup_Rel AS RGSR ON RGM.GroupId = RGSR.GroupId) ";
            sqlString += "INNER JOIN Cnfg_Reports_Group_Mast AS Cnfg_RGM ON RGSR.ParentId = Cnfg_RGM.GroupId ";
            // EscapeSql runs before the comma replacement, so only quotes in names are doubled;
            // for example "Logon,Account" becomes IN ('Logon','Account').
            sqlString += "WHERE CG.Category_Name IN ('" + EscapeSql(category).Replace(",", "','") + "')";
            sqlString += "ORDER BY CG.Category_Name";

            dr = Database.ExecuteReader(sqlString, DatabaseType.Odbc, dbArgs, true);

            while (dr.Read())
            {
                dataRow = virtualPathTable.NewRow();
                // Ordinal 4 is the parent group name, the last column in the SELECT list; the path
                // runs parent~group~category, for example "Reports~Security~Logon".
                virtualPath = dr[4].ToString() + pathSeparator + dr["GroupName"].ToString() + pathSeparator + dr["Category_Name"].ToString();
                dataRow["Category"] = dr["Category_Name"].ToString();
                // Continuing the example, "Reports~Security~Logon" is stored as "Security~Logon";
                // paths under any other root are kept whole.
                dataRow["VirtualPath"] = virtualPath.StartsWith(reportsStr) ? virtualPath.Substring(reportsStr.Length) : virtualPath;
                virtualPathTable.Rows.Add(dataRow);
            }
            // The reader is closed before the second pass opens new readers on the same source.
            dr.Close();
            #endregion


            #region
            // Second pass, one category at a time, using the system group hierarchy in
            // Group_Master instead of report groups.
            string[] catArr = category.Split(',');
            for (int i = 0; i < catArr.Length; i++)
            {
                virtualPath = "";
                // GetGroupName prepends to the shared groupPath field, so the field must be
                // cleared here or the previous category's chain would leak into this one.
                this.groupPath = "";
                category = catArr[i];
                // Finds the system group that this single category belongs to; ExecuteScalar gives
                // the group id as a string.
                sqlString = "SELECT CGR.Group_ID FROM Group_Master AS GM RIGHT JOIN (Category_Group AS CG INNER JOIN Category_Group_Relation AS CGR ON CG.Category_ID = CGR.Category_ID) ON GM.Group_ID = CGR.Group_ID WHERE CG.Category_Name IN ('" + EscapeSql(category) + "')";
                string groupId = Database.ExecuteScalar(sqlString, DatabaseType.Odbc, dbArgs);
                // A null or empty group id leaves virtualPath empty, so no row is added for that
                // category.
                if (groupId != null)
                {
                    if (groupId.Length > 0)
                    {
                        // Gives the chain from the top ancestor down, with a trailing separator,
                        // and leaves minGroupId at the id of the last group it read.
                        virtualPath += GetGroupName(groupId, dbArgs, pathSeparator);
                    }
                }
                // With no group chain the category is skipped entirely in this pass.
                if (virtualPath.Trim().Length > 0)
                {
                    // For example "Servers~Web~" plus "Logon" gives "Servers~Web~Logon".
                    virtualPath += category;

                    sqlString = "SELECT RGCR.CatGroupId, RGCR.RptGroupParentId, RGM.GroupName, Cnfg_RGM.GroupName ";
                    sqlString += "FROM ((Cnfg_RptGroup_CatGroup_Rel AS RGCR INNER JOIN Cnfg_Reports_Group_Mast AS RGM ON RGCR.RptGroupParentId = RGM.GroupId) ";
                    sqlString += "INNER JOIN Cnfg_RptGroup_SubGroup_Rel AS RGSR ON RGM.GroupId = RGSR.GroupId) INNER JOIN Cnfg_Reports_Group_Mast AS Cnfg_RGM ON RGSR.ParentId = Cnfg_RGM.GroupId ";
                    // minGroupId was set by the GetGroupName call above, so the report groups
                    // looked up here belong to the top of the category's system group chain.
                    sqlString += "WHERE RGCR.CatGroupId=" + minGroupId;

                    dr = Database.ExecuteReader(sqlString, DatabaseType.Odbc, dbArgs, true);

                    while (dr.Read())
                    {
                        // Each row read puts parent~group in front, so with one row ("Reports",
                        // "Security") the path becomes "Reports~Security~Servers~Web~Logon".
                        virtualPath = dr[3].ToString() + pathSeparator + dr["GroupName"].ToString() + pathSeparator + virtualPath;
                    }
                    dr.Close();

                    dataRow = virtualPathTable.NewRow();
                    dataRow["Category"] = category;
                    // The same "Reports" trim as in the first pass, giving
                    // "Security~Servers~Web~Logon" in the example.
                    dataRow["VirtualPath"] = virtualPath.StartsWith(reportsStr) ? virtualPath.Substring(reportsStr.Length) : virtualPath;
                    virtualPathTable.Rows.Add(dataRow);
                }

            }
            #endregion
            // Rows from the first pass come first, so the caller, which reads only Rows[0],
            // prefers a report-group path over a system-group path.
            return virtualPathTable;
            
        }
        /// <summary>
        /// Group_ID of the last row read by GetGroupName; after a full climb this is the top group
        /// reached, and it is read right after in GetVirtualPath4Category.
        /// </summary>
        private int minGroupId;
        /// <summary>
        /// Accumulator for GetGroupName; the caller clears it before each category.
        /// </summary>
        private string groupPath = "";
        /// <summary>
        /// Walks up Group_Master from groupId, prepending each Group_Name to the shared groupPath
        /// field, so the result runs from the top ancestor down; for example a child "Web" under
        /// "Servers" gives "Servers~Web~". Recursion stops once Parent_ID is 1 or less.
        /// </summary>
        private string GetGroupName(string groupId, DatabaseParams dbArgs,string pathSeparator)
        {
            IDataReader idr = null;
            int parentId = 0;
            string groupNameString = "SELECT Group_Name, Group_ID, Parent_ID FROM Group_Master WHERE Group_ID=" + groupId;
            idr = Database.ExecuteReader(groupNameString, DatabaseType.Odbc, dbArgs, true);

            while (idr.Read())
            {
                // Parent_ID and Group_ID must parse as integers; otherwise int.Parse throws and
                // nothing here catches it.
                parentId = int.Parse(idr["Parent_ID"].ToString());
                minGroupId = int.Parse(idr["Group_ID"].ToString());
                groupPath = idr["Group_Name"].ToString() + pathSeparator + groupPath;

            }
            idr.Close();

            // A missing group leaves parentId at 0, which also ends the climb, and the path keeps
            // whatever was built so far.
            if (parentId > 1)
            {
                GetGroupName(parentId.ToString(), dbArgs, pathSeparator);
            }
            // Every recursive level returns the same shared field, so the outer call returns the
            // full chain even though the inner return value is discarded.
            return groupPath;
        }


        /// <summary>
        /// Builds a "~"-joined path for one report, and for one chapter of it when chapterId is
        /// zero or more. Only the first matching row is used. Ids under 1000 also look up the
        /// group's parent group, and ids of 1000 or more do not. Any database error is logged, and
        /// the text built so far, often empty, is returned.
        /// </summary>
        private string GetVirtualPath4ReportId(int reportId, int chapterId, string pathSeparator)
        {
            DataTable virtualPathTable = new DataTable();
            DatabaseParams dbArgs = new DatabaseParams();
            dbArgs.DSN = "Issdb";
            string sqlString = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {


                // Only reports below 1000 join through the sub-group relation to a parent group.
                if (reportId < 1000)
                {
                    if (chapterId >= 0)
                    {
                        // Each report is joined to its group, that group's parent and the chosen
                        // chapter, so a row exists only if the report has that ChapterId.
                        sqlString = "SELECT Cnfg_Reports_Mast.ReportName, Cnfg_Reports_Group_Mast.GroupName, Cnfg_Reports_Group_Mast_1.GroupName " +
           "AS ParentName, Cnfg_Reports_Chapters.ChapterName  FROM ((((Cnfg_Reports_Mast INNER JOIN Cnfg_Reports_Group_Rel ON " +
           "Cnfg_Reports_Mast.ReportId = Cnfg_Reports_Group_Rel.ReportId) INNER JOIN Cnfg_Reports_Group_Mast ON " +
           "Cnfg_Reports_Group_Rel.GroupId = Cnfg_Reports_Group_Mast.GroupId) INNER JOIN Cnfg_RptGroup_SubGroup_Rel ON " +
           "Cnfg_Reports_Group_Mast.GroupId = Cnfg_RptGroup_SubGroup_Rel.GroupId) INNER JOIN Cnfg_Reports_Group_Mast AS " +
           "Cnfg_Reports_Group_Mast_1 ON Cnfg_RptGroup_SubGroup_Rel.ParentId = Cnfg_Reports_Group_Mast_1.GroupId) INNER " +
           "JOIN Cnfg_Reports_Chapters ON Cnfg_Reports_Mast.ReportId = Cnfg_Reports_Chapters.ReportId  WHERE (((Cnfg_Reports_Mast.ReportId)="
           + reportId + ") AND ((Cnfg_Reports_Chapters.ChapterId)=" + chapterId + "))";
                        virtualPathTable = Database.GetDataTable(sqlString, DatabaseType.Odbc, dbArgs);
                        foreach (DataRow dr in virtualPathTable.Rows)
                        {
                            // A parent named exactly "Reports" is left out, so a report under
                            // Reports~Security gives "Security~Report~Chapter".
                            if (!dr["ParentName"].ToString().Equals("Reports"))
                            {
                                sb.Append(dr["ParentName"].ToString()); sb.Append(pathSeparator);
                            }
                            sb.Append(dr["GroupName"].ToString()); sb.Append(pathSeparator);
                            sb.Append(dr["ReportName"].ToString()); sb.Append(pathSeparator);
                            sb.Append(dr["ChapterName"].ToString());
                            // Only the first row counts; a report in several groups takes
                            // whichever group the query returns first.
                            break;
                        }


                    }
                    else
                    {
                        // Aliases give each GroupName column its own name, so the rows can be read
                        // by name without a clash.
                        sqlString = "SELECT Cnfg_Reports_Mast.ReportName as RptReportName, Cnfg_Reports_Group_Mast.GroupName as RptGroupName" +
        ", Cnfg_Reports_Group_Mast_1.GroupName as ParentName FROM (((Cnfg_Reports_Mast INNER JOIN Cnfg_Reports_Group_Rel ON " +
        "Cnfg_Reports_Mast.ReportId = Cnfg_Reports_Group_Rel.ReportId) INNER JOIN Cnfg_Reports_Group_Mast ON " +
        "Cnfg_Reports_Group_Rel.GroupId = Cnfg_Reports_Group_Mast.GroupId) INNER JOIN Cnfg_RptGroup_SubGroup_Rel ON " +
        "Cnfg_Reports_Group_Mast.GroupId = Cnfg_RptGroup_SubGroup_Rel.GroupId) INNER JOIN Cnfg_Reports_Group_Mast AS " +
        "Cnfg_Reports_Group_Mast_1 ON Cnfg_RptGroup_SubGroup_Rel.ParentId = Cnfg_Reports_Group_Mast_1.GroupId  WHERE (((Cnfg_Reports_Mast.ReportId)="
        + reportId + "))";
                        virtualPathTable = Database.GetDataTable(sqlString, DatabaseType.Odbc, dbArgs);
                        foreach (DataRow dr in virtualPathTable.Rows)
                        {
                            if (!dr["ParentName"].ToString().Equals("Reports"))
                            {
                                sb.Append(dr["ParentName"].ToString()); sb.Append(pathSeparator);
                            }
                            sb.Append(dr["RptGroupName"].ToString()); sb.Append(pathSeparator);
                            sb.Append(dr["RptReportName"].ToString());

                            // Result is [Parent~]Group~Report, with no chapter segment.
                            break;
                        }
                        
                    }
                   
                }
                else
                {

                    // For ids of 1000 or more there is no parent-group lookup; the path is
                    // Group~Report~Chapter.
                    sqlString = "SELECT Cnfg_Reports_Mast.ReportName, Cnfg_Reports_Group_Mast.GroupName, Cnfg_Reports_Chapters.ChapterName" +
        " FROM ((Cnfg_Reports_Mast INNER JOIN Cnfg_Reports_Group_Rel ON Cnfg_Reports_Mast.ReportId = Cnfg_Reports_Group_Rel.ReportId)" +
        " INNER JOIN Cnfg_Reports_Group_Mast ON Cnfg_Reports_Group_Rel.GroupId = Cnfg_Reports_Group_Mast.GroupId) INNER " +
        "JOIN Cnfg_Reports_Chapters ON Cnfg_Reports_Mast.ReportId = Cnfg_Reports_Chapters.ReportId WHERE (((Cnfg_Reports_Mast.ReportId)="
        + reportId + ") AND ((Cnfg_Reports_Chapters.ChapterId)=" + chapterId + "))";
                    virtualPathTable = Database.GetDataTable(sqlString, DatabaseType.Odbc, dbArgs);
                    foreach (DataRow dr in virtualPathTable.Rows)
                    {
                        sb.Append(dr["GroupName"].ToString()); sb.Append(pathSeparator);
                        sb.Append(dr["ReportName"].ToString()); sb.Append(pathSeparator);
                        sb.Append(dr["ChapterName"].ToString());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and processing does not stop; the caller gets whatever the
                // StringBuilder already holds.
                logError.ErrorMessage = ex.Message;
                logError.LogErrorInfo();

            }
            return sb.ToString();

        }
        
        /// <summary>
        /// Queue IDs as strings, index-aligned with systemModes; the RSS passes look IDs up here
        /// and use the same index in systemModes.
        /// </summary>
        private System.Collections.ArrayList reportIds = new System.Collections.ArrayList();
        private System.Collections.ArrayList systemModes = new System.Collections.ArrayList();
        /// <summary>
        /// Reads every queue row and records its ID and SystemMode value. For
        /// "RssFeedName=;StandardColumns=;Threshold=-1;SystemMode=1", splitting on '=' gives five
        /// parts and the last, "1", is the mode. Entries are appended, so a second call would
        /// duplicate every row.
        /// </summary>
        private void ReadQueueSystemModes()
        {
            DatabaseParams reporterDbArgs = new DatabaseParams();
            reporterDbArgs.DSN = "ETReporterV1";
            DataTable queueRows = new DataTable();

            try
            {
                string selectString = string.Empty;

                // The table is read without a filter, so every queue row gets an entry, whatever
                // its report type.
                selectString = "SELECT  * FROM tbl_RptQueue;";
                queueRows = Database.GetDataTable(selectString, DatabaseType.Odbc, reporterDbArgs);
                foreach (DataRow dr in queueRows.Rows)
                {
                    string[] customDataParts = dr["customdata"].ToString().Split('=');
                    // One entry per queue row, empty when CustomData has fewer than five '='
                    // parts, so systemModes stays aligned with reportIds by index.
                    systemModes.Add(customDataParts.Length > 4 ? customDataParts[4] : string.Empty);
                    
                    // Stored as text so that later Contains and IndexOf compare with
                    // rdr["ID"].ToString() values of the same form.
                    reportIds.Add(dr["ID"].ToString());
                }
            }
            catch (Exception ex)
            {
                // On an error the lists keep the rows added before it, still aligned because each
                // row adds to both lists together.
                logError.ErrorMessage = ex.Message;
                logError.LogErrorInfo();

            }
        }

        /// <summary>
        /// Turns queue rows of report types 101, 102 and 103 into type 106. It filters their system
        /// groups and, for 102 and 103, builds XML FilterParams from Categories. Rows whose
        /// threshold value contains "-1" are left as they are.
        /// </summary>
        private void InsertFilterParamsForLogVolumeAnalysis()
        {
            DatabaseParams dbArgs = new DatabaseParams();
            dbArgs.DSN = "ETReporterV1";
            DataTable selectStringData = new DataTable();
            string selectString = string.Empty;
            string selectGroupName = "";
            selectString = "SELECT * FROM tbl_RptQueue WHERE ReportType In (101,102,103)";
            // This read is outside the try below, so a failure here goes up to the caller.
            selectStringData = Database.GetDataTable(selectString, DatabaseType.Odbc, dbArgs);

            // One try wraps the whole loop, so an exception on any row ends processing for the
            // rows after it.
            try
            {
                


                foreach (DataRow row in selectStringData.Rows)
                {

                    int reportType = Convert.ToInt32(row["ReportType"].ToString());
                    int id = Convert.ToInt32(row["ID"].ToString());

                    // System_Groups holds ':'-separated names; only names found in System_Group
                    // joined with Module_Table are kept, so "A:B" with only B known becomes "B".
                    string[] systemGroups = row["System_Groups"].ToString().Split(':');
                    selectGroupName = "";

                    #region

                    for (int i = 0; i < systemGroups.Length; i++)
                    {
                        DatabaseParams issdbArgs = new DatabaseParams();
                        issdbArgs.DSN = "Issdb";
                        DataTable groupTable = new DataTable();
                        string groupQuery = "SELECT DISTINCT System_Group.Group_Name FROM System_Group INNER JOIN Module_Table ON " +
                      "System_Group.System_Name = Module_Table.System_Name WHERE System_Group.Group_Name ='" + EscapeSql(systemGroups[i]) + "'";

                        groupTable = Database.GetDataTable(groupQuery, DatabaseType.Odbc, issdbArgs);
                        if (groupTable.Rows.Count > 0)
                        {
                            DataRow groupRow = groupTable.Rows[0];

                            selectGroupName += groupRow["Group_Name"].ToString() + ":";
                        }
                        
                    }
                    // Trims the trailing ':'; if no group matched the string stays empty.
                    selectGroupName = selectGroupName.TrimEnd(':');
                    #endregion



                    #region

                    // CustomData is ';'-separated and its third field is taken as the threshold,
                    // for example "Threshold=0"; fewer than three fields throws and ends the loop
                    // through the catch.
                    string[] customDataFields = row["CustomData"].ToString().Split(';');
                    string thresholdField = customDataFields[2];
                    customDataFields = thresholdField.Split('=');

                    if (customDataFields.Length > 1)
                    {
                        // A threshold containing "-1" marks a row that is skipped here.
                        if (!customDataFields[1].Contains("-1"))
                        {
                            string filterParams = "";
                            string thresholdValue = "";

                            string[] eventID = null;
                            string[] logType = null;
                            string[] eventType = null;
                            string[] eventDescription = null;
                            string[] eventUser = null;
                            string[] eventSource = null;

                            switch (reportType)
                            {

                                case 101:
                                    #region

                                    // Type 101 keeps only the first category and gets no
                                    // FilterParams.
                                    string[] categories = row["Categories"].ToString().Split(',');
                                    string categoryUpdate = "UPDATE tbl_RptQueue SET ReportType = 106,System_Groups = '" + EscapeSql(selectGroupName) + "',Categories = '" + EscapeSql(categories[0]) + "' WHERE ID = " + id;
                                    Database.ExecuteNonQuery(categoryUpdate, DatabaseType.Odbc, dbArgs);

                                    break;
                                    #endregion

                                case 102:
                                    #region

                                    string[] eventIdCategories = row["Categories"].ToString().Split(',');
                                    // Every element except the last becomes an event id, so
                                    // "4624,4625,4634" gives "4624|4625|" before trimming, and a
                                    // single element gives nothing.
                                    for (int i = 0; i < eventIdCategories.Length - 1; i++)
                                    {
                                        thresholdValue += eventIdCategories[i] + "|";

                                    }
                                    if (thresholdValue.Length == 0)
                                    {
                                        // With no ids the EventID element carries the text null.
                                        thresholdValue = "null";
                                    }
                                    else
                                    {
                                        // Drops the trailing '|', giving "4624|4625".
                                        thresholdValue = thresholdValue.Remove(thresholdValue.Length - 1, 1);
                                    }
                                    // This string goes into the SQL literal as is, so the XML
                                    // declaration's quotes are written doubled; only the inserted
                                    // value passes through EscapeSql.
                                    filterParams = "<?xml version=''1.0'' standalone=''yes''?><FilterParams><FailureReason>null</FailureReason><Category>null</Category><SummaryColumns>Computer</SummaryColumns><Domain>null</Domain><LogType>*</LogType><MatchInEventDesc>null</MatchInEventDesc><MatchUser>null</MatchUser><EventSource>null</EventSource><EventID>" + EscapeSql(thresholdValue) + "</EventID><EventType>*</EventType><IPAddress>null</IPAddress><DetailColumns>Log Time~Event Id~Event User~Computer~Event Source~Event Description</DetailColumns></FilterParams>";
                                    // Categories is emptied because its content now lives in
                                    // FilterParams.
                                    string eventIdUpdate = "UPDATE tbl_RptQueue SET ReportType = 106,Categories = '',System_Groups = '" + EscapeSql(selectGroupName) + "',FilterParams = '" + filterParams + "'  WHERE ID = " + id;
                                    Database.ExecuteNonQuery(eventIdUpdate, DatabaseType.Odbc, dbArgs);
                                    break;
                                    #endregion

                                case 103:
                                    #region
                                    // Each field is a two-element array with a default at index 1,
                                    // because the tag parsing below splits "Name:value" and reads
                                    // the value from index 1.
                                    eventDescription = new string[2]; eventDescription[1] = "null";
                                    logType = new string[2]; logType[1] = "*";
                                    eventType = new string[2]; eventType[1] = "*";
                                    eventUser = new string[2]; eventUser[1] = "null";
                                    eventSource = new string[2]; eventSource[1] = "null";



                                    // Only this exact CustomData text has its threshold changed
                                    // from 0 to -1; any other CustomData is written back
                                    // unchanged.
                                    string customData = row["CustomData"].ToString().Replace("RssFeedName=;StandardColumns=;Threshold=0;SystemMode=1", "RssFeedName=;StandardColumns=;Threshold=-1;SystemMode=1");

                                    // Categories holds tags such as
                                    // "<Event_LogType:2><EventID:4624,4625>"; removing '_' and
                                    // splitting on '>' gives "<EventLogType:2",
                                    // "<EventID:4624,4625" and an empty last item. Underscores
                                    // inside values are removed too.
                                    string[] categoryTags = row["Categories"].ToString().Replace("_", "").Split('>');

                                    for (int i = 0; i < categoryTags.Length; i++)
                                    {
                                        #region

                                        if (categoryTags[i].Contains("<EventLogType"))
                                        {

                                            logType = categoryTags[i].Split(':');

                                            if (logType.Length > 0)
                                            {
                                                // Numeric log type codes become log names, so
                                                // "<EventLogType:2" becomes Security; any other code
                                                // becomes "*".
                                                switch (logType[1])
                                                {
                                                    case "1": logType[1] = "System"; break;
                                                    case "2": logType[1] = "Security"; break;
                                                    case "3": logType[1] = "Application"; break;
                                                    case "4": logType[1] = "DNS Server"; break;
                                                    case "5": logType[1] = "File Replication Service"; break;
                                                    case "6": logType[1] = "Directory Service"; break;
                                                    default: logType[1] = "*"; break;
                                                }
                                            }
                                        }

                                        #endregion

                                        if (categoryTags[i].Contains("<EventType"))
                                        {
                                             #region

                                            // The replacement only renames the tag; the value
                                            // stays at index 1 after the split on ':'.
                                            string pathInfo = categoryTags[i].Replace("<EventType", "EventType");
                                            eventType = pathInfo.Split(':');
                                            if (logType.Length > 0)
                                            {
                                                // Numeric event type codes become names, for example
                                                // 3 gives Information; unknown codes become "*".
                                                switch (eventType[1])
                                                {
                                                    case "1": eventType[1] = "Error"; break;
                                                    case "2": eventType[1] = "Warning"; break;
                                                    case "3": eventType[1] = "Information"; break;
                                                    case "4": eventType[1] = "Audit Success"; break;
                                                    case "5": eventType[1] = "Audit Failure"; break;
                                                    default: eventType[1] = "*"; break;
                                                }
                                            }
                                             #endregion
                                        }

                                        if (categoryTags[i].Contains("<EventDescription"))
                                        {
                                            string pathInfo = categoryTags[i].Replace("<EventDescription", "MatchInEventDesc");
                                            eventDescription = pathInfo.Split(':');
                                            // '&' becomes "&amp;" so the description stays valid
                                            // inside the XML.
                                            eventDescription[1] = eventDescription[1].Replace("&", "&amp;");
                                        }

                                        if (categoryTags[i].Contains("<EventID"))
                                        {

                                            // "<EventID:4624,4625" leaves "4624,4625", which
                                            // becomes "4624|4625|" below and then "4624|4625".
                                            string eventIdList = categoryTags[i].Replace("<EventID:", "");

                                            eventID = eventIdList.Split(',');
                                            for (int j = 0; j < eventID.Length; j++)
                                            {
                                                thresholdValue += eventID[j] + "|";
                                            }
                                            thresholdValue = thresholdValue.Remove(thresholdValue.Length - 1, 1);
                                        }


                                        if (categoryTags[i].Contains("<EventSource"))
                                        {

                                            string pathInfo = categoryTags[i].Replace("<EventSource", "EventSource");
                                            eventSource = pathInfo.Split(':');
                                        }

                                        if (categoryTags[i].Contains("<EventUser"))
                                        {

                                            string pathInfo = categoryTags[i].Replace("<EventUser", "MatchUser");
                                            eventUser = pathInfo.Split(':');
                                        }
                                    }

                                    // Without an EventID tag the element carries the text null.
                                    if (thresholdValue.Length == 0)
                                    {
                                        thresholdValue = "null";
                                    }

                                    // LogType and EventType come only from the mapped names or
                                    // "*", and are inserted without EscapeSql; the free-text
                                    // values are escaped.
                                    filterParams = "<?xml version=''1.0'' standalone=''yes''?><FilterParams><FailureReason>null</FailureReason><Category>null</Category><SummaryColumns>Computer</SummaryColumns><Domain>null</Domain><LogType>" + logType[1] + "</LogType><MatchInEventDesc>" + EscapeSql(eventDescription[1]) + "</MatchInEventDesc><MatchUser>" + EscapeSql(eventUser[1]) + "</MatchUser><EventSource>" + EscapeSql(eventSource[1]) + "</EventSource><EventID>" + EscapeSql(thresholdValue) + "</EventID><EventType>" + eventType[1] + "</EventType><IPAddress>null</IPAddress><DetailColumns>Log Time~Event Id~Event User~Computer~Event Source~Event Description</DetailColumns></FilterParams>";
                                    // Besides FilterParams, CustomData is written with the
                                    // adjusted threshold and Categories is cleared.
                                    string filterUpdate = "UPDATE tbl_RptQueue SET ReportType = 106,Categories = '',System_Groups = '" + EscapeSql(selectGroupName) + "',CustomData = '" + EscapeSql(customData) + "',FilterParams = '" + filterParams + "'  WHERE ID = " + id;
                                    Database.ExecuteNonQuery(filterUpdate, DatabaseType.Odbc, dbArgs);
                                    #endregion
                                    break;
                            }
                             #endregion
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                logError.ErrorMessage = ex.Message;
                logError.LogErrorInfo();


            }
        }

        /// <summary>
        /// Links RSS configurations in Issdb to queue rows in ETReporterV1. For each configuration
        /// whose Title matches an Evtrpt_Config Sch_id, it finds queue rows with the same
        /// adddatetime as the Title's date part. It then rewrites their CustomData with the feed
        /// name and stores the queue ID on the configuration. It relies on ReadQueueSystemModes
        /// having filled reportIds and systemModes first.
        /// </summary>
        private void InsertRssFeedValues()
        {

            DataTable rssRows = new DataTable();
            DatabaseParams dbArgs = new DatabaseParams();
            dbArgs.DSN = "Issdb";
            DatabaseParams reporterDbArgs = new DatabaseParams();
            reporterDbArgs.DSN = "ETReporterV1";
            DataTable queueRows = new DataTable();
            string selectString = string.Empty;

            // Title is both the join key to Evtrpt_Config.Sch_id and the source of the date value
            // used to find queue rows.
            selectString = "SELECT tbl_rss_Configuration.Rss_Config_Id, tbl_rss_Configuration.Title, tbl_rss_Configuration.Title, Evtrpt_Config.Sch_id," +
" tbl_rss_feeds.Rss_Feed_Name, Evtrpt_Config.Report_Title, tbl_rss_Configuration.Rss_Feed_Id FROM tbl_rss_feeds INNER JOIN (tbl_rss_Configuration " +
"INNER JOIN Evtrpt_Config ON tbl_rss_Configuration.Title = Evtrpt_Config.Sch_id) ON tbl_rss_feeds.Rss_Feed_Id = tbl_rss_Configuration.Rss_Feed_Id";
            rssRows = Database.GetDataTable(selectString, DatabaseType.Odbc, dbArgs);
            foreach (DataRow dr in rssRows.Rows)
            {
                string configTitle = dr["Title"].ToString();
                // For example Title "Weekly^634000_2" splits into "Weekly" and "634000_2", whose
                // part before '_' is "634000".
                string[] configTitleArr = configTitle.Split('^');
                // A Title without '^', or with a non-numeric date part, links no report.
                string[] titleDateParts = configTitleArr.Length > 1 ? configTitleArr[1].Split('_') : new string[0];
                string rssFeedsName = dr["Rss_Feed_Name"].ToString();
                int addDateTime;
                if (titleDateParts.Length > 0 && int.TryParse(titleDateParts[0], out addDateTime))
                {
                    // Every queue row whose adddatetime equals the parsed value is a candidate;
                    // only IDs still in reportIds are updated.
                    selectString = "SELECT * FROM tbl_RptQueue WHERE adddatetime =" + addDateTime;
                    queueRows = Database.GetDataTable(selectString, DatabaseType.Odbc, reporterDbArgs);
                    foreach (DataRow rdr in queueRows.Rows)
                    {
                        string queueUpdate = ""; string rssUpdate = "";
                        string logReportId = rdr["ID"].ToString();

                        #region

                        try
                        {
                            
                            if (reportIds.Contains(logReportId))
                            {
                                int reportIndex = reportIds.IndexOf(logReportId);
                                // The ID is cleared after its index is read, so a later RSS row
                                // pointing at the same report is skipped, and reportIds stays
                                // aligned with systemModes.
                                reportIds[reportIndex] = null;

                                // CustomData is replaced whole, keeping only the SystemMode read
                                // earlier by ReadQueueSystemModes and setting Threshold to -1.
                                queueUpdate = "UPDATE tbl_RptQueue SET CustomData = 'RssFeedName=" + EscapeSql(rssFeedsName) + ";StandardColumns=;Threshold=-1;SystemMode=" + EscapeSql(Convert.ToString(systemModes[reportIndex])) + "' WHERE ID = " + Convert.ToInt32(logReportId);
                                // The WHERE text is rebuilt from the first two '^' parts of the
                                // Title, joined with '^'.
                                rssUpdate = "UPDATE tbl_rss_Configuration set EvtAnalysis_id =" + Convert.ToInt32(logReportId) + " WHERE Title ='" + EscapeSql(configTitleArr[0]) + "^" + EscapeSql(configTitleArr[1]) + "'";

                                // The two updates go to different data sources, so if the second
                                // fails after the first succeeds, the queue row is changed without
                                // the RSS link.
                                Database.ExecuteNonQuery(queueUpdate, DatabaseType.Odbc, reporterDbArgs);
                                Database.ExecuteNonQuery(rssUpdate, DatabaseType.Odbc, dbArgs);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The try is per queue row, so a failure skips only that row and the
                            // loops go on.
                            logError.ErrorMessage = ex.Message;
                            logError.LogErrorInfo();

                        }


                        #endregion
                    }

                }
            }
        }


        /// <summary>
        /// Maps a path's first "~" segment, read up to any '/', to a super-group id: 3 for
        /// Operations, 4 for Compliance, 5 for Security, and 0 otherwise or for an empty path. For
        /// example "Security~Logon" gives 5 and "Logs~Detail" gives 0.
        /// </summary>
        private int GetSuperGroupId(string path)
        {
            string[] folders = path.Split(PATH_SEPARATOR[0]);
            string[] mainFolderParts = folders[0].Split('/');
            int superGroup = 0;
            if (mainFolderParts[0] != null)
            {
                if (mainFolderParts[0].Length > 0)
                {
                    if (mainFolderParts[0].Contains("Operations"))
                    {
                        superGroup = 3;
                    }
                    else if (mainFolderParts[0].Contains("Compliance"))
                    {
                        superGroup = 4;
                    }
                    // This is a separate if rather than an else-if, so "Security" wins over the
                    // others; "Compliance Security" gives 5.
                    if (mainFolderParts[0].Contains("Security"))
                    {
                        superGroup = 5;
                    }
                }
            }
            return superGroup;
        }

        /// <summary>
        /// Repeats the CustomData rewrite for RSS configurations already linked through
        /// EvtAnalysis_id to tbl_elcRptQueue. These are matched to queue rows by the
        /// configuration's AddedDate in ticks. The RSS configuration itself is not changed here.
        /// </summary>
        private void InsertRssFeedLogAnalysisValues()
        {

            DataTable rssRows = new DataTable();
            DatabaseParams dbArgs = new DatabaseParams();
            dbArgs.DSN = "Issdb";
            DatabaseParams reporterDbArgs = new DatabaseParams();
            reporterDbArgs.DSN = "ETReporterV1";
            DataTable queueRows = new DataTable();
            string selectString = string.Empty;

            // Only configurations whose EvtAnalysis_id has a row in tbl_elcRptQueue are returned.
            selectString = "SELECT tbl_rss_Configuration.Rss_Config_Id, tbl_rss_Configuration.AddedDate, tbl_rss_Configuration.Title, tbl_rss_feeds.Rss_Feed_Name, " +
" tbl_rss_Configuration.Rss_Feed_Id FROM tbl_rss_feeds INNER JOIN (tbl_rss_Configuration INNER JOIN tbl_elcRptQueue ON tbl_rss_Configuration." +
"EvtAnalysis_id = tbl_elcRptQueue.ID) ON tbl_rss_feeds.Rss_Feed_Id = tbl_rss_Configuration.Rss_Feed_Id";
            rssRows = Database.GetDataTable(selectString, DatabaseType.Odbc, dbArgs);
            foreach (DataRow dr in rssRows.Rows)
            {
                string configTitle = dr["Title"].ToString();
                string[] configTitleArr = configTitle.Split('^');

                // AddedDate goes through DateNTime into ticks; a value of zero or less skips the
                // configuration.
                double addedDateTicks = DateNTime.ConvertDateTimeToTicks(dr["AddedDate"].ToString());

                string rssFeedsName = dr["Rss_Feed_Name"].ToString();
                if (addedDateTicks > 0)
                {
                    selectString = "SELECT * FROM tbl_RptQueue WHERE adddatetime =" + addedDateTicks;
                    queueRows = Database.GetDataTable(selectString, DatabaseType.Odbc, reporterDbArgs);
                    foreach (DataRow rdr in queueRows.Rows)
                    {
                        string queueUpdate = ""; 
                        string logReportId = rdr["ID"].ToString();

                        #region

                        try
                        {
                            // IDs cleared by InsertRssFeedValues no longer match, so rows already
                            // linked there are skipped. IDs are not cleared here, so when several
                            // configurations match one row, each rewrites it and the last one
                            // wins.
                            if (reportIds.Contains(logReportId))
                            {
                                int reportIndex = reportIds.IndexOf(logReportId);

                                queueUpdate = "UPDATE tbl_RptQueue SET CustomData = 'RssFeedName=" + EscapeSql(rssFeedsName) + ";StandardColumns=;Threshold=-1;SystemMode=" + EscapeSql(Convert.ToString(systemModes[reportIndex])) + "' WHERE ID = " + Convert.ToInt32(logReportId);
                                Database.ExecuteNonQuery(queueUpdate, DatabaseType.Odbc, reporterDbArgs);
                            }
                        }
                        catch (Exception ex)
                        {
                            logError.ErrorMessage = ex.Message;
                            logError.LogErrorInfo();


                        }

                        #endregion
                    }

                }
            }
        }

        /// <summary>
        /// Walks every queue row, stores its virtual path and super-group id, and then runs the
        /// filter, system-mode and RSS passes in order. Category reports (types 0 to 3) take their
        /// path from GetVirtualPath4Category. Other types use GetVirtualPath4ReportId, and several
        /// types then get a fixed path.
        /// </summary>
        public void InsertVirtulPathReportDb()
        {
            string category = string.Empty;
            string stdChapter = "";
            int reportType = 0;

            DatabaseParams dbArgs = new DatabaseParams();
            dbArgs.DSN = "ETReporterV1";
            DataTable selectStringData = new DataTable();
            string selectString = "SELECT * FROM tbl_RptQueue";
            string virtualPath = "";
            // Reading the queue and parsing ReportType and ID happen outside any try, so a bad
            // value aborts the whole run before the follow-up passes.
            selectStringData = Database.GetDataTable(selectString, DatabaseType.Odbc, dbArgs);

            foreach (DataRow row in selectStringData.Rows)
            {
                category = row["Categories"].ToString();
                stdChapter = row["StdChapter"].ToString();
                reportType = Convert.ToInt32(row["ReportType"].ToString());
                int id = Convert.ToInt32(row["ID"].ToString());
                virtualPath = "";

                DataTable categoryPaths = null;
                // Types 0 to 3 are category reports; their path comes from the first category row.
                // If there is none, the path is empty.
                if (reportType >= 0 && reportType <= 3)
                {
                    categoryPaths = GetVirtualPath4Category(category, PATH_SEPARATOR);
                    if (categoryPaths.Rows.Count > 0)
                    {
                        virtualPath = categoryPaths.Rows[0]["VirtualPath"].ToString();
                    }
                    #region Update superGroupId
                    try
                    {
                        // For example "Security~Logon" gives 5, and an empty path gives 0.
                        int superGroupId = GetSuperGroupId(virtualPath);

                        string queueUpdate = "UPDATE tbl_RptQueue SET VirtualReportPath = '" + EscapeSql(virtualPath) + "', SuperGroupId = " + superGroupId + " WHERE ID = " + id;
                        Database.ExecuteNonQuery(queueUpdate, DatabaseType.Odbc, dbArgs);
                        // Both the success path and the catch reach a continue, so category
                        // reports never fall through to the report-id logic below.
                        continue;
                    }
                    catch (Exception ex)
                    {
                        logError.ErrorMessage = ex.Message;
                        logError.LogErrorInfo();


                    }

                    #endregion
                    continue;
                }

                // StdChapter is used only when it is one character, so "1" gives chapter 1, while
                // "" or "12" give -1 and the path has no chapter segment.
                int chapterId = -1;
                if (stdChapter.Length == 1)
                {
                    chapterId = Convert.ToInt32(stdChapter);
                }
                // The report type is passed as the report id, so types below 1000 also get a
                // parent-group segment.
                virtualPath = GetVirtualPath4ReportId(reportType, chapterId, PATH_SEPARATOR);


                // These fixed paths replace the lookup result; types 101, 102 and 100 with other
                // chapter ids keep the lookup result.
                if (reportType == 106)
                {
                    virtualPath = "Log Volume";
                }
                else if (reportType == 105)
                {
                    virtualPath = "Suspicious Traffic";
                }
                else if (reportType == 101 && chapterId == 1)
                {
                    virtualPath = "Alerts~Detail";
                }
                else if (reportType == 101 && chapterId == 0)
                {
                    virtualPath = "Alerts~Summary";
                }
                else if (reportType == 102 && chapterId == 1)
                {
                    virtualPath = "Cost Savings~Person Hour";
                }
                else if (reportType == 102 && chapterId == 0)
                {
                    virtualPath = "Cost Savings~Summary";
                }
                else if (reportType == 100 && chapterId == 1)
                {
                    virtualPath = "Logs~Detail";
                }
                else if(reportType == 100 && chapterId == 0)
                {
                    virtualPath = "Logs~Summary";
                }


                #region


                try
                {
                    // An empty path is logged and the row is left unchanged.
                    if (virtualPath.Length > 0)
                    {
                        // The super-group follows the final path, so fixed paths such as
                        // "Alerts~Detail" give 0.
                        int superGroupId = GetSuperGroupId(virtualPath);

                        string queueUpdate = "UPDATE tbl_RptQueue SET VirtualReportPath = '" + EscapeSql(virtualPath) + "', SuperGroupId = " + superGroupId + " WHERE ID = " + id;
                        Database.ExecuteNonQuery(queueUpdate, DatabaseType.Odbc, dbArgs);
                    }
                    else
                    {
                        logError.ErrorMessage = "Does not have appropriate path";
                        logError.LogErrorInfo();
                    }
                }
                catch (Exception ex)
                {
                    logError.ErrorMessage = ex.Message;
                    logError.LogErrorInfo();
                }
                #endregion

            }

            // Blocks the calling thread for one second after the path updates, before the passes
            // that rewrite and relink queue rows.
            System.Threading.Thread.Sleep(1000);
            InsertFilterParamsForLogVolumeAnalysis();
            ReadQueueSystemModes();
            InsertRssFeedValues();
            // Order matters: filter params are rewritten first, then ReadQueueSystemModes reads the
            // queue, so the reportIds and systemModes lists it builds already see the migrated
            // CustomData of former 103 reports.
            InsertRssFeedLogAnalysisValues();
        }

    }
}
