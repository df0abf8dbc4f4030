/*
 * Writes one tab-separated line per call: local timestamp, Application, Module, ReportType, then
 * either ErrorMessage or the full exception text; properties left unset add empty fields.
 */
using System;
using System.IO;

namespace Prism.Common.ErrorLogger
{
    /// <summary>
    /// Appends timestamped lines to a log file, creating its folder when needed.
    /// </summary>
    public class ErrorLog
    {
        /// <summary>
        /// Static, so all instances in the process serialise their writes, even when they write to
        /// different files.
        /// </summary>
        private static readonly object fileLock = new object();

        public ErrorLog(string logFileName)
        {
            LogFileName = logFileName;
        }

        public string LogFileName { get; private set; }
        public string Application { get; set; }
        public string Module { get; set; }
        public string ReportType { get; set; }
        public string ErrorMessage { get; set; }

        public void LogErrorInfo()
        {
            WriteLine(ErrorMessage);
        }

        public void LogErrorInfo(Exception ex)
        {
            WriteLine(ex.ToString());
        }

        private void WriteLine(string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + Application + "\t" + Module + "\t" + ReportType + "\t" + message;
            lock (fileLock)
            {
                // GetFullPath keeps a bare file name from giving an empty folder name, and the
                // folder must exist because AppendAllText does not create it.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFileName)));
                File.AppendAllText(LogFileName, line + Environment.NewLine);
            }
        }
    }
}
