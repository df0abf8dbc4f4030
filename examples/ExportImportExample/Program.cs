using System;
using EtExportImport;

namespace ExportImportExample
{
    /// <summary>
    /// Does the installer's part: migrates the queued reports of ETReporterV1 and Issdb.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            new VirutalPath().InsertVirtulPathReportDb();
            Console.WriteLine("Virtual paths written; errors, if any, are in Logs/MigrationOldToNewReport.txt.");
        }
    }
}
