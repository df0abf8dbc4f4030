/*
 * Fills the report database's settings table from values under the manager's HKLM registry key,
 * then runs a report migration, all from a COM-visible class. UpdateConfigNMigrateReports calls
 * InsertConfigData first and then MigrationProcess with the manager install path. InsertConfigData
 * writes each setting through InsertDataintoConfig as an UPDATE of an existing tbl_Config row, so
 * a setting with no row is left unchanged. Every registry read goes through GetRegistryValue,
 * which gives an empty string when the key or value is missing. Every database call uses the
 * shared _DatabaseArgs with its DSN set to ETReporterV1.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Prism.Common.DatabaseLibrary;
using Prism.Common;
namespace Prism.Reports.MigrationUtility
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MigrateReports
    {
        #region Declarations

        const Int32 ERROR_FILE_NOT_FOUND = 2;
        const int APPID = 12;
        DatabaseParams _DatabaseArgs = new DatabaseParams();

        #endregion Declarations

        [DllImport("ODBCCP32.dll")]
        private static extern Boolean SQLConfigDataSource(IntPtr parent, Int32 request,
          String driver, String attributes);

        public MigrateReports()
        {
        }

        public bool UpdateConfigNMigrateReports(int appId)
        {
            // Writes the settings, then migrates the reports of the application appId from the
            // manager's install path; any exception is reported as false, with no detail.
            try
            {
                InsertConfigData();
                // An empty install path is still passed on, so the migration runs with an empty
                // base path.
                return MigrationProcess(GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "INSTALLPATH"), appId);

            }
            catch
            {
                return false;
            }
        }

        private bool MigrationProcess(string defAppPath, int AppId)
        {
            string reportPath = null;
            Prism.Reports.MigrationUtility.Migration mig = new Prism.Reports.MigrationUtility.Migration();

            reportPath = mig.GetReportPathFromIniTextFile(defAppPath, "copypdf_path = ");
            // When the INI lookup gives null, the report folder falls back to the install path
            // plus \webrpts, so C:\ET becomes C:\ET\webrpts.
            if (reportPath == null)
                reportPath = defAppPath + "\\webrpts";

            mig.EmailDecryption();

            bool result = mig.StartMigration(reportPath, "", AppId);

            return result;
        }

        private void InsertConfigData()
        {
            string ConfigValue = string.Empty;

            DataTable dt = new DataTable();
            _DatabaseArgs.DSN = "ETReporterV1";

            string EtManagerPath = GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "INSTALLPATH");
            // With no install path, the method returns before writing any setting.
            if (EtManagerPath.Length <= 0)
                return;

            // Get Cache location
            ConfigValue = GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "ReportDataCachePath");
            // A missing cache path is derived from ArchivePath; if that is missing too, the stored
            // value is just \ReportData.
            if (ConfigValue.Length <= 0)
            {
                ConfigValue = GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "ArchivePath");
                ConfigValue += "\\ReportData";
            }

            InsertDataintoConfig("ReportDataCachePath", ConfigValue);

            ConfigValue = string.Empty;
            ConfigValue = GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "ReportDataPurgeFreq");
            if (ConfigValue.Length <= 0)
            {
                ConfigValue = "0";
            }
            InsertDataintoConfig("ReportDataPurgeFreq", ConfigValue);

            ConfigValue = EtManagerPath + "\\Reports";
            InsertDataintoConfig("ReportsPath", ConfigValue);

            ConfigValue = EtManagerPath + "\\Suspicious_Ports.ini";
            InsertDataintoConfig("SuspiciousPortsIndexFile", ConfigValue);

            string strQuery = "SELECT ConfigValue FROM tbl_Config where ConfigName LIKE 'FromEmail'";

            try
            {
                dt = Database.GetDataTable(strQuery, DatabaseType.ReportDataBase, _DatabaseArgs);
                // With several matching rows, the last row's value is the one kept.
                foreach (DataRow row in dt.Rows)
                {
                    ConfigValue = row[0].ToString();
                }
                // An empty stored sender address is replaced by a placeholder address before it is
                // written back.
                if (ConfigValue.Length == 0)
                    ConfigValue = "EventTracker@CHANGE-THIS.com";
                InsertDataintoConfig("FromEmail", ConfigValue);
                dt.Dispose();
            }
            catch
            {
            }

            // MaxProcessTime is always written as 3600, whatever the registry holds.
            int maxtimeout = 3600;
            ConfigValue = maxtimeout.ToString();
            InsertDataintoConfig("MaxProcessTime", ConfigValue);

            ConfigValue = Environment.MachineName;
            InsertDataintoConfig("HostName", ConfigValue);

            ConfigValue = string.Empty;
            ConfigValue = GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "ArchivePath");
            // ArchivePath is copied from the registry when present; otherwise it is set to the
            // install path plus \Archives.
            if (ConfigValue.Length > 0)
            {
                InsertDataintoConfig("ArchivePath", ConfigValue);
            }
            else
            {
                ConfigValue = EtManagerPath + "\\Archives";
                InsertDataintoConfig("ArchivePath", ConfigValue);
            }

            ConfigValue = EtManagerPath + "\\Alerts";
            InsertDataintoConfig("AlertAnalysisPath", ConfigValue);

            ConfigValue = EtManagerPath + "\\Webrpts";
            InsertDataintoConfig("UserAnalysisPath", ConfigValue);

            ConfigValue = EtManagerPath + "\\ETCorrel\\ETCorrel.ini";
            InsertDataintoConfig("CorrelationIndexFile", ConfigValue);

            ConfigValue = GetRegistryValue("SOFTWARE\\Prism Microsystems\\EventTracker\\Manager", "ETConsoleType");
            if (ConfigValue.Length == 0)
            {
                ConfigValue = "0";
            }
            InsertDataintoConfig("ConsoleType", ConfigValue);
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal, turning
            // it's into it''s; a null value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        private void InsertDataintoConfig(string ConfigName, string ConfigValue)
        {
            // Because this is an UPDATE keyed by ConfigName, an existing row with that name gets
            // the new value and a missing name changes nothing.
            string updateQuery = "Update tbl_Config set ConfigValue= '" + EscapeSqlLiteral(ConfigValue) +
                                "' Where ConfigName='" + EscapeSqlLiteral(ConfigName) + "'";
            // The DSN is set again on every call, so each write goes to the same data source
            // whatever the caller set before.
            _DatabaseArgs.DSN = "ETReporterV1";
            Database.ExecuteNonQuery(updateQuery, DatabaseType.ReportDataBase, _DatabaseArgs);
        }

        #region GetRegistryValue
        private string GetRegistryValue(string keyname, string Valuename)
        {
            string path = "";
            RegistryKey key = Registry.LocalMachine;
            // OpenSubKey opens the key read-only and gives null when the key is absent, which
            // yields the empty string.
            RegistryKey ManagerSubKey = key.OpenSubKey(keyname);
            if (ManagerSubKey == null)
            {
                return path;
            }
            try
            {
                // A missing value makes GetValue return null, so ToString throws and the empty
                // catch leaves path as the empty string.
                path = ManagerSubKey.GetValue(Valuename).ToString();
                return path;
            }
            catch { }
            finally
            {
                // The finally block closes the subkey both after the early return and after a
                // caught exception.
                ManagerSubKey.Close();
            }
            if (key != null)
            {
                key.Close();
                key = null;
            }
            return path;
        }
        #endregion
    }


}
