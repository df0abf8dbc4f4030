/*
 * Exercises the report migration classes against the shared ODBC databases, the local-machine
 * registry and a temp folder. The constructor empties the tables, seeds nine blank settings for
 * app id 12 and deletes both registry trees, so every test starts with no old installation;
 * Install then builds one. Pdf writes one-page files in the old naming scheme, the migration
 * copies them into a Reports tree, and Files turns that tree into sorted relative paths so one
 * assertion can compare all of it. Private Migration methods are reached through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Prism.Common.SecurityLibrary;
using Prism.Reports.MigrationUtility;
using Xunit;

namespace Prism.Tests
{
    public class MigrationTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, and TestDb.Folder deletes and recreates this
        /// folder, so every test begins with it empty.
        /// </summary>
        private readonly string folder = TestDb.Folder("migration");

        public MigrationTests()
        {
            TestDb.Reset();
            // The nine rows start blank, so a setting the migration leaves alone reads back as an
            // empty string; WithoutInstallPathNoSettingIsWritten relies on that.
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_Config (AppId, ConfigName, ConfigValue) VALUES " + string.Join(",",
                new[] { "ReportDataCachePath", "ReportDataPurgeFreq", "ReportsPath", "FromEmail", "ArchivePath", "ConsoleType", "SMTPServer", "UserName", "Pasword" }
                .Select(name => "(12,'" + name + "','')")));
            // Passing false lets DeleteSubKeyTree return quietly when a key is absent; with both
            // trees gone, a test that skips Install finds no install path or console type.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Prism Microsystems", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\BrariNix\EventTracker\Manager", false);
        }

        /// <summary>
        /// Matches on the setting name only, not on AppId; the name is pasted into the SQL between
        /// single quotes.
        /// </summary>
        private static string Config(string name)
        {
            return TestDb.Scalar(TestDb.Reports, "SELECT ConfigValue FROM tbl_Config WHERE ConfigName='" + name + "'");
        }

        /// <summary>
        /// The name is relative to the test folder and may include subfolders, which are created
        /// first; the full path is returned.
        /// </summary>
        private string Pdf(string name)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (PdfDocument document = new PdfDocument())
            {
                document.AddPage();
                document.Save(path);
            }
            return path;
        }

        /// <summary>
        /// Builds an old installation: an install folder whose evtrpt.ini gives copypdf_path as the
        /// old subfolder, registry values for the install and archive paths, the console type under
        /// the second key, and one Evtrpt_Config row. Tests expect migrated reports under the
        /// returned folder's Reports subfolder and derive the expected settings from these values.
        /// </summary>
        private string Install(string consoleType)
        {
            string install = Path.Combine(folder, "install");
            Directory.CreateDirectory(install);
            File.WriteAllText(Path.Combine(install, "evtrpt.ini"), "copypdf_path = " + Path.Combine(folder, "old") + "\r\n");
            RegistryKey manager = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Prism Microsystems\EventTracker\Manager");
            manager.SetValue("INSTALLPATH", install);
            manager.SetValue("ArchivePath", Path.Combine(folder, "archive"));
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BrariNix\EventTracker\Manager").SetValue("ETConsoleType", consoleType);
            // This is the old scheduled-report configuration row;
            // NothingIsMigratedWithoutOldConfigurationOrOverUserReports deletes it to run the
            // migration without it.
            TestDb.Exec(TestDb.Issdb, "INSERT INTO Evtrpt_Config (Sch_id, Report_Title) VALUES ('A^1','Alerts')");
            return install;
        }

        private static string[] Files(string path)
        {
            // Each full path loses the root and one separator character; Directory.GetFiles throws
            // if the folder does not exist, so call this only where a tree is expected.
            return Directory.GetFiles(path, "*", SearchOption.AllDirectories).Select(file => file.Substring(path.Length + 1)).OrderBy(file => file).ToArray();
        }

        [Fact]
        public void SettingsAndMigrationCopyOldReportsUnderTheirNewNames()
        {
            string install = Install("0");
            // Old names read title^n^x^time_suffix. Here n = 0 sends Log Volume to Operations and
            // n = 1 sends All error events to Compliance, and each new name becomes title^queue
            // ID^time, the ID coming from the tbl_RptQueue row whose title and AddDateTime match:
            // 7 and 8 below.
            Pdf("old/Log Volume^0^x^1700000000_0.pdf");
            Pdf("old/All error events^1^x^1700000100_0.pdf");
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_RptQueue (ID, ReportTitle, AddDateTime) VALUES (7,'Log Volume',1700000000),(8,'All error events',1700000100)");
            string log = Path.Combine(folder, "issexim.log");
            // The run writes its export call to the file named by ISSEXIM_LOG, which is read back
            // after the call.
            Environment.SetEnvironmentVariable("ISSEXIM_LOG", log);

            Assert.True(new MigrateReports().UpdateConfigNMigrateReports(12));
            // Cleared before any assertion, so a failing check cannot leave the variable set for
            // the tests that follow.
            Environment.SetEnvironmentVariable("ISSEXIM_LOG", null);
            Assert.Contains("issExImExportSchRpt ALL", File.ReadAllText(log));

            // Expected values follow from Install: the registry ArchivePath plus \ReportData,
            // INSTALLPATH plus \Reports, and console type 0 copied from the registry.
            Assert.Equal(Path.Combine(folder, "archive") + "\\ReportData", Config("ReportDataCachePath"));
            Assert.Equal("0", Config("ReportDataPurgeFreq"));
            Assert.Equal(install + "\\Reports", Config("ReportsPath"));
            // The old row has no From_Email, and FromEmail receives the fixed value asserted here.
            Assert.Equal("EventTracker@CHANGE-THIS.com", Config("FromEmail"));
            Assert.Equal("0", Config("ConsoleType"));
            // With console type 0 both reports land under Local.
            Assert.Equal(new[] { "Local/Enterprise/Compliance/Scheduled/All error events^8^1700000100.pdf", "Local/Enterprise/Operations/Scheduled/Log Volume^7^1700000000.pdf" },
                Files(Path.Combine(install, "Reports")));
        }

        [Fact]
        public void ConsoleTypeTwoSplitsReportsBySite()
        {
            string install = Install("2");
            // With console type 2 the number after the underscore picks the site: 3 is Branch in
            // MP_Client_Detail, so that report goes under Branch; 9 has no row and lands under
            // Local/SiteID_9; ab is not a number and its file is not migrated at all. The 0 in the
            // second field sends both titles to Operations.
            Pdf("old/Log Volume^0^x^1700000000_3.pdf");
            Pdf("old/All error events^0^x^1700000100_9.pdf");
            Pdf("old/Log Volume^0^x^1700000200_ab.pdf");
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_RptQueue (ID, ReportTitle, AddDateTime) VALUES (7,'Log Volume',1700000000),(8,'All error events',1700000100)");
            TestDb.Exec(TestDb.Issdb, "INSERT INTO MP_Client_Detail VALUES (3,'Branch',''),(4,'Other','')");
            // Called directly with the old folder, the new Reports folder and app id 12.
            Assert.True(new Migration().StartMigration(Path.Combine(folder, "old"), Path.Combine(install, "Reports"), 12));
            Assert.Equal(new[] { "Branch/Enterprise/Operations/Scheduled/Log Volume^7^1700000000.pdf", "Local/SiteID_9/Enterprise/Operations/Scheduled/All error events^8^1700000100.pdf" }, Files(Path.Combine(install, "Reports")));
        }

        [Fact]
        public void NothingIsMigratedWithoutOldConfigurationOrOverUserReports()
        {
            string install = Install("0");
            Pdf("old/Log Volume^0^x^1700000000_0.pdf");
            // The only queue row is titled My report, which matches no old file.
            TestDb.Exec(TestDb.Reports, "INSERT INTO tbl_RptQueue (ID, ReportTitle, AddDateTime) VALUES (7,'My report',1700000000)");
            // With the Evtrpt_Config row present the call returns false; once the row is deleted
            // it returns true yet creates no Reports folder, so nothing was copied.
            Assert.False(new Migration().StartMigration(Path.Combine(folder, "old"), Path.Combine(install, "Reports"), 12));
            TestDb.Exec(TestDb.Issdb, "DELETE FROM Evtrpt_Config");
            Assert.True(new Migration().StartMigration(Path.Combine(folder, "old"), Path.Combine(install, "Reports"), 12));
            Assert.False(Directory.Exists(Path.Combine(install, "Reports")));
        }

        [Fact]
        public void WithoutInstallPathNoSettingIsWritten()
        {
            // No Install, so no INSTALLPATH exists; the return value is ignored, and the path
            // settings keep their blank seed values.
            new MigrateReports().UpdateConfigNMigrateReports(12);
            Assert.Equal("", Config("ReportsPath"));
            Assert.Equal("", Config("ArchivePath"));
        }

        [Fact]
        public void MailSettingsAreDecryptedAndStored()
        {
            Security security = new Security();
            // smtp_Server holds one encrypted string of four colon-separated fields. After
            // decryption the second becomes SMTPServer, while the third and fourth are stored in
            // UserName and Pasword encrypted again, as the DecryptData round trips show;
            // From_Email is copied as it stands.
            TestDb.Exec(TestDb.Issdb, "INSERT INTO Evtrpt_Config (Sch_id, Email_rpt, smtp_Server, From_Email) VALUES ('A^1', 2, '"
                + security.EncryptData("x:smtp.example.test:mailer:secret") + "', 'reports@example.test')");
            new Migration().EmailDecryption();
            Assert.Equal("smtp.example.test", Config("SMTPServer"));
            Assert.Equal("reports@example.test", Config("FromEmail"));
            Assert.Equal("mailer", security.DecryptData(Config("UserName")));
            Assert.Equal("secret", security.DecryptData(Config("Pasword")));
        }

        [Fact]
        public void ReportNotesAreWrittenIntoTheReportsOfElcOnly()
        {
            string report = Pdf("notes/report.pdf");
            // Only part of the note reaches the PDF: its first line, plus the name between "Added
            // by " and the colon on the next line; the rest is dropped. With newlines turned into
            // spaces, the /Comments entry reads "Check logons" followed by that name.
            TestDb.Exec(TestDb.Issdb, "INSERT INTO Evtrpt_Notes VALUES ('2026-01-01', 'Check logons\nAdded by bob:\nlater text', '" + report + "')");
            // App id 10 writes the notes and returns true.
            Assert.True(new Migration().ImportingReportNotes(10));
            using (PdfDocument document = PdfReader.Open(report, PdfDocumentOpenMode.ReadOnly))
            {
                Assert.Equal("Check logons bob", document.Info.Elements.GetString("/Comments").Replace("\n", " "));
            }

            // With app id 12 the call shows a form and returns false. This WinForms timer ticks on
            // the test thread's message loop, so while the form is up it closes every open form
            // each 200 ms; ToArray copies OpenForms first because closing a form removes it from
            // that collection.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); };
            closer.Start();
            Assert.False(new Migration().ImportingReportNotes(12));
            closer.Stop();
        }

        [Fact]
        public void DefaultReportsGetTheirPathsAndFavouritesTheirNames()
        {
            // Three queue titles and two favourites: a type 0 favourite whose VirtualPath is
            // Operations~Disk Space, and a type 3 one named keep.
            TestDb.Exec(TestDb.Reports,
                "INSERT INTO tbl_RptQueue (ID, ReportTitle) VALUES (1,'Software Install'),(2,'Log Volume'),(3,'My report')",
                "INSERT INTO Favorites (ID, FavName, VirtualPath, FavoriteType) VALUES (1,'old','Operations~Disk Space',0),(2,'keep','Alerts~Detail',3)");
            Migration migration = new Migration();
            // Known titles get a category path (Software Install becomes Operations~Software
            // Maintenance~Software Install), Log Volume gets just its title, and My report stays
            // blank.
            migration.UpdateVirtualPathForDefaultCategorits();
            // The type 0 favourite is renamed to its VirtualPath with ~ turned into :, while the
            // type 3 one keeps its name.
            migration.ChkDuplicateFavorites();
            Assert.Equal("Operations~Software Maintenance~Software Install", TestDb.Scalar(TestDb.Reports, "SELECT VirtualReportPath FROM tbl_RptQueue WHERE ID=1"));
            Assert.Equal("Log Volume", TestDb.Scalar(TestDb.Reports, "SELECT VirtualReportPath FROM tbl_RptQueue WHERE ID=2"));
            Assert.Equal("", TestDb.Scalar(TestDb.Reports, "SELECT VirtualReportPath FROM tbl_RptQueue WHERE ID=3"));
            Assert.Equal("Operations:Disk Space", TestDb.Scalar(TestDb.Reports, "SELECT FavName FROM Favorites WHERE ID=1"));
            Assert.Equal("keep", TestDb.Scalar(TestDb.Reports, "SELECT FavName FROM Favorites WHERE ID=2"));

            TestDb.Exec(TestDb.Reports, "INSERT INTO Favorites (ID, FavName) VALUES (3,'log volume'),(4,'logs')");
            // PopulateFavorites is private. Afterwards log volume takes the casing of the Log
            // Volume queue title, and logs, which matches no title, becomes Logs.
            typeof(Migration).GetMethod("PopulateFavorites", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(migration, null);
            Assert.Equal("Log Volume", TestDb.Scalar(TestDb.Reports, "SELECT FavName FROM Favorites WHERE ID=3"));
            Assert.Equal("Logs", TestDb.Scalar(TestDb.Reports, "SELECT FavName FROM Favorites WHERE ID=4"));
        }

        [Fact]
        public void EnterpriseElcReportMovesAndOnlyItsQueueRowIsReset()
        {
            Pdf("bob/r.pdf");
            Directory.CreateDirectory(Path.Combine(folder, "Enterprise"));
            // Rows 5 and 9 share AppId 10, Enterprise 1, ReportType 100 and QueueType 1, and
            // differ in TaskEntity ('2' and '1') and AddedBy; the summary row holds the values 9
            // and 5 and the PDF's full path.
            TestDb.Exec(TestDb.Reports,
                "INSERT INTO tbl_RptQueue (ID, AppId, Enterprise, TaskEntity, ReportType, QueueType, AddedBy) VALUES (5,10,1,'2',100,1,'bob'),(9,10,1,'1',100,1,'ann')",
                "INSERT INTO tbl_RptSummary VALUES (9,5,'" + folder + "\\bob\\r.pdf')");
            // After this private method runs, r.pdf exists in the Enterprise folder beside the
            // PDF's own folder, and only row 5 has its Enterprise flag set to 0; row 9 keeps 1.
            typeof(Migration).GetMethod("ImportELCFilesELCAnalysisReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Migration(), null);
            Assert.True(File.Exists(Path.Combine(folder, "Enterprise", "r.pdf")));
            Assert.Equal("0", TestDb.Scalar(TestDb.Reports, "SELECT Enterprise FROM tbl_RptQueue WHERE ID=5"));
            Assert.Equal("1", TestDb.Scalar(TestDb.Reports, "SELECT Enterprise FROM tbl_RptQueue WHERE ID=9"));
        }

        [Fact]
        public void CategoriesAndGroupsAreHandedToTheNativeLibrary()
        {
            string log = Path.Combine(folder, "issexim.log");
            Environment.SetEnvironmentVariable("ISSEXIM_LOG", log);
            // Groups Security and SOX have parent 1 and Inner has parent 2; category Logon is
            // related to group 1 and Disk to group 2.
            TestDb.Exec(TestDb.Issdb,
                "INSERT INTO Category_Group VALUES (10,'Logon'),(11,'Disk')",
                "INSERT INTO Category_Group_Relation VALUES (10,1),(11,2)",
                "INSERT INTO Group_Master VALUES (2,'Security',1),(28,'SOX',1),(3,'Inner',2)");
            Migration migration = new Migration();
            migration.InsertCategsToUserDefinedFolderInReportConsole();
            migration.InsertGroupsToUserDefinedFolderInReportConsole();
            Environment.SetEnvironmentVariable("ISSEXIM_LOG", null);
            // Only entries tied to group 1 reach the library, and not all of them: Logon and
            // Security are passed, in that order, while Disk and Inner, tied to group 2, and SOX,
            // despite its parent 1, are not.
            Assert.Equal(new[] { "issManageCategoryValueToTable_ET 1 Logon", "issManageCategoryValueToTable_ET 1 Security" }, File.ReadAllLines(log));
        }
    }
}
