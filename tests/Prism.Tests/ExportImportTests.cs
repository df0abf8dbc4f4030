/*
 * Seeds the configuration database and the report queue table through TestDb, runs
 * VirutalPath.InsertVirtulPathReportDb once, then reads single columns back to check how each
 * queued row was rewritten. Queue and Queued are the only write and read paths to tbl_RptQueue
 * here. Each database test calls TestDb.Reset before seeding. A reflection theory checks the
 * private GetSuperGroupId mapping on its own. The last test also reads the log file behind the
 * class's static logError.
 */
using System.Linq;
using System.Reflection;
using EtExportImport;
using Xunit;

namespace Prism.Tests
{
    public class ExportImportTests
    {
        /// <summary>
        /// Already wrapped in single quotes because Queue splices customData into the SQL unquoted,
        /// which also lets a caller pass any other literal such as 'x'. The rows checked below come
        /// back with Threshold=-1 whatever threshold they were queued with.
        /// </summary>
        private const string Custom = "'RssFeedName=;StandardColumns=;Threshold=0;SystemMode=1'";

        /// <summary>
        /// categories and chapter are quoted here but customData is not, and System_Groups is
        /// always the fixed value 'Servers:Gone', so tests vary it only through the seeded
        /// System_Group table.
        /// </summary>
        private static void Queue(int id, int type, string categories, string chapter, string customData, int addDateTime)
        {
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_RptQueue (ID, ReportType, Categories, StdChapter, System_Groups, CustomData, AddDateTime) VALUES ("
                + id + "," + type + ",'" + categories + "','" + chapter + "','Servers:Gone'," + customData + "," + addDateTime + ")");
        }

        /// <summary>
        /// Reads one column of one queue row by ID, so each assertion names exactly the column it
        /// checks.
        /// </summary>
        private static string Queued(int id, string column)
        {
            return TestDb.Scalar(TestDb.Reports, "SELECT " + column + " FROM tbl_RptQueue WHERE ID=" + id);
        }

        [Fact]
        public void InsertVirtulPathReportDb_SetsPathsRewritesFiltersAndLinksRss()
        {
            TestDb.Reset();
            // The group tables form a tree: Logons (2) sits under Security (3) and Custom (20)
            // under Operations (21). Report 103 is filed under Custom and has chapter 1 named
            // 'Detail'. Category 'Logon Failures' is tied into that tree, while 'Orphan' is not.
            TestDb.Exec(TestDb.Issdb,
                "INSERT INTO Category_Group VALUES (1,'Logon Failures'),(2,'Orphan')",
                "INSERT INTO Cnfg_Reports_Group_Mast VALUES (1,'Reports',0),(2,'Logons',3),(3,'Security',1),(20,'Custom',21),(21,'Operations',1)",
                "INSERT INTO Cnfg_RptGroup_Catgories_Rel VALUES (1,2)",
                "INSERT INTO Cnfg_RptGroup_SubGroup_Rel VALUES (2,3),(20,21)",
                "INSERT INTO Cnfg_Reports_Mast VALUES (103,'Custom Logs',1)",
                "INSERT INTO Cnfg_Reports_Group_Rel VALUES (103,20)",
                "INSERT INTO Cnfg_Reports_Chapters VALUES (103,1,'Detail')",
                "INSERT INTO System_Group VALUES ('Servers','WEB1')",
                "INSERT INTO Module_Table VALUES ('WEB1',1)",
                "INSERT INTO tbl_rss_feeds VALUES (7,'Feed')",
                "INSERT INTO Evtrpt_Config (Sch_id, Report_Title) VALUES ('A^1700000000_1','Alerts')",
                "INSERT INTO tbl_rss_Configuration (Rss_Config_Id, Title, Rss_Feed_Id) VALUES (1,'A^1700000000_1',7)");
            // Row 2 uses the unlinked 'Orphan' category and is expected to get no path at all.
            Queue(1, 1, "Logon Failures", "", Custom, 2);
            Queue(2, 0, "Orphan", "", Custom, 1);
            // Type 101 row with two categories, threshold 5 and an AddDateTime equal to the number
            // embedded in the seeded Sch_id 'A^1700000000_1'; that shared number is what ties the
            // row to the 'Alerts' schedule and RSS feed 7.
            Queue(3, 101, "Logon Failures,Orphan", "1", "'RssFeedName=;StandardColumns=;Threshold=5;SystemMode=2'", 1700000000);
            // Type 102 row whose event ID list holds a non-numeric entry 'x' that must not reach
            // the filter.
            Queue(4, 102, "4624,4625,x", "0", Custom, 4);
            // Type 103 row with the tagged filter form; the '&' in the description must come out
            // XML-escaped.
            Queue(5, 103, "<EventLogType:2><EventID:4624,4625><EventUser:bob><Event_Description:a & b>", "1", Custom, 5);

            new VirutalPath().InsertVirtulPathReportDb();

            // The category chain is walked upward and joined with '~', most general group first.
            Assert.Equal("Security~Logons~Logon Failures", Queued(1, "VirtualReportPath"));
            Assert.Equal("5", Queued(1, "SuperGroupId"));
            // An unlinked category gives an empty path rather than leaving the row untouched.
            Assert.Equal("", Queued(2, "VirtualReportPath"));
            Assert.Equal("Alerts~Detail", Queued(3, "VirtualReportPath"));
            // Type 101 is renumbered to 106. Its server group keeps only the group name, and only
            // the first category survives.
            Assert.Equal("106", Queued(3, "ReportType"));
            Assert.Equal("Servers", Queued(3, "System_Groups"));
            Assert.Equal("Logon Failures", Queued(3, "Categories"));
            // The feed name is filled in from the linked RSS feed, and the threshold is reset to
            // -1 while SystemMode is kept.
            Assert.Equal("RssFeedName=Feed;StandardColumns=;Threshold=-1;SystemMode=2", Queued(3, "CustomData"));
            // The RSS configuration is pointed back at queue row 3, the row whose AddDateTime
            // matched its title.
            Assert.Equal("3", TestDb.Scalar(TestDb.Issdb, "SELECT EvtAnalysis_id FROM tbl_rss_Configuration"));
            // Type 102 rows get a fixed path regardless of chapter; IDs are joined with '|' and
            // 'x' is dropped.
            Assert.Equal("Cost Savings~Summary", Queued(4, "VirtualReportPath"));
            Assert.Contains("<EventID>4624|4625</EventID>", Queued(4, "FilterParams"));
            Assert.Equal("Operations~Custom~Custom Logs~Detail", Queued(5, "VirtualReportPath"));
            // A path starting with Operations maps to super group 3, as the theory below also
            // checks.
            Assert.Equal("3", Queued(5, "SuperGroupId"));
            string filter = Queued(5, "FilterParams");
            // LogType 2 is written out by name, and an EventType missing from the tagged string
            // defaults to '*'.
            Assert.Contains("<LogType>Security</LogType>", filter);
            Assert.Contains("<EventID>4624|4625</EventID>", filter);
            Assert.Contains("<MatchUser>bob</MatchUser>", filter);
            Assert.Contains("<MatchInEventDesc>a &amp; b</MatchInEventDesc>", filter);
            Assert.Contains("<EventType>*</EventType>", filter);
            Assert.Contains("Threshold=-1", Queued(5, "CustomData"));
        }

        [Fact]
        public void EveryRowIsMigratedAndRssLinksKeepEachReportsSystemMode()
        {
            TestDb.Reset();
            TestDb.Exec(TestDb.Issdb,
                "INSERT INTO Cnfg_Reports_Group_Mast VALUES (20,'Custom',21),(21,'Operations',1)",
                "INSERT INTO Cnfg_RptGroup_SubGroup_Rel VALUES (20,21)",
                "INSERT INTO Cnfg_Reports_Mast VALUES (104,'Usage',1)",
                "INSERT INTO Cnfg_Reports_Group_Rel VALUES (104,20)",
                "INSERT INTO tbl_rss_feeds VALUES (7,'Feed'),(8,'Elc')",
                "INSERT INTO Evtrpt_Config (Sch_id, Report_Title) VALUES ('Plain','Old'),('A^1700000001_1','One'),('B^1700000002_1','Two')",
                "INSERT INTO tbl_elcRptQueue (ID) VALUES (9)",
                "INSERT INTO tbl_rss_Configuration (Rss_Config_Id, Title, Rss_Feed_Id, EvtAnalysis_id, AddedDate) VALUES (1,'Plain',7,NULL,NULL),(2,'A^1700000001_1',7,NULL,NULL),(3,'B^1700000002_1',7,NULL,NULL),(4,'Elc',8,9,'2023-11-14 22:15:00')");
            // Row 1's CustomData is not in key=value form, yet the row still gets its path from
            // report 104's group chain.
            Queue(1, 104, "", "", "'x'", 1);
            // No System_Group rows are seeded in this test, so row 2's System_Groups comes back
            // empty where the first test kept 'Servers'.
            Queue(2, 101, "", "1", Custom, 2);
            Queue(3, 102, "4624,x", "0", Custom, 3);
            // Rows 4 and 5 match schedules 'A^…' and 'B^…' by AddDateTime. Row 6 matches no
            // schedule title. The 'Plain' schedule has no '^' part, and the 'Elc' configuration
            // already points at elc queue row 9.
            Queue(4, 104, "", "", "'RssFeedName=;StandardColumns=;Threshold=5;SystemMode=2'", 1700000001);
            Queue(5, 104, "", "", "'RssFeedName=;StandardColumns=;Threshold=5;SystemMode=3'", 1700000002);
            Queue(6, 104, "", "", "'RssFeedName=;StandardColumns=;Threshold=5;SystemMode=4'", 1700000100);

            new VirutalPath().InsertVirtulPathReportDb();

            Assert.Equal("Operations~Custom~Usage", Queued(1, "VirtualReportPath"));
            Assert.Equal("106", Queued(2, "ReportType"));
            Assert.Equal("", Queued(2, "System_Groups"));
            Assert.Contains("<EventID>4624</EventID>", Queued(3, "FilterParams"));
            // EndsWith checks only the tail of CustomData. Each row keeps its own SystemMode (2,
            // 3, 4) even though the feeds are linked in one pass.
            Assert.EndsWith("RssFeedName=Feed;StandardColumns=;Threshold=-1;SystemMode=2", Queued(4, "CustomData"));
            Assert.EndsWith("RssFeedName=Feed;StandardColumns=;Threshold=-1;SystemMode=3", Queued(5, "CustomData"));
            // Row 6 ends up with the 'Elc' feed name.
            Assert.EndsWith("RssFeedName=Elc;StandardColumns=;Threshold=-1;SystemMode=4", Queued(6, "CustomData"));
        }

        [Theory]
        [InlineData("Operations~Logs", 3)]
        [InlineData("Compliance~PCI", 4)]
        [InlineData("Compliance Security~PCI", 5)]
        [InlineData("Alerts~Detail", 0)]
        public void SuperGroupComesFromTheFirstFolder(string path, int superGroup)
        {
            // GetSuperGroupId is private, so it is found by reflection. Invoke returns a boxed int
            // that Assert.Equal compares with the expected int.
            MethodInfo update = typeof(VirutalPath).GetMethod("GetSuperGroupId", BindingFlags.NonPublic | BindingFlags.Instance);
            // Only the first '~' folder decides the result, and an unknown first folder such as
            // 'Alerts' gives 0.
            Assert.Equal(superGroup, update.Invoke(new VirutalPath(), new object[] { path }));
        }

        [Fact]
        public void EventIdListWithOneEntryIsNullAndARowWithoutPathIsLogged()
        {
            TestDb.Reset();
            TestDb.Exec(TestDb.Issdb, "INSERT INTO System_Group VALUES ('Servers','WEB1')", "INSERT INTO Module_Table VALUES ('WEB1',1)");
            // A type 102 row with a single event ID is expected to produce the literal 'null'
            // rather than one ID.
            Queue(1, 102, "4624", "0", Custom, 1);
            // With no report tables seeded, type 104 has no path. The row is left with an empty
            // path and a log line is written.
            Queue(2, 104, "", "", Custom, 2);
            new VirutalPath().InsertVirtulPathReportDb();
            Assert.Contains("<EventID>null</EventID>", Queued(1, "FilterParams"));
            Assert.Equal("", Queued(2, "VirtualReportPath"));
            // The log file name uses backslashes, so they are turned into forward slashes before
            // reading. Only the last line is checked.
            Assert.EndsWith("Does not have appropriate path", System.IO.File.ReadAllLines(VirutalPath.logError.LogFileName.Replace('\\', '/')).Last());
        }
    }
}
