using System;
using System.IO;
using System.Security.AccessControl;
using Prism.Common.DatabaseLibrary;
using Prism.Common;

namespace Prism.Reports.QueueParameters
{
    /// <summary>
    /// Kind of queued report, by the tbl_RptQueue.QueueType codes.
    /// </summary>
    public enum QueueType
    {
    }

    /// <summary>
    /// What the report engine needs to run one report: its queue row, the search text and the
    /// time range of the events to search.
    /// </summary>
    public class QueueParameter
    {
        public QueueParameter(AppId appId)
        {
            AppId = appId;
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MaxValue;
        }

        public AppId AppId { get; private set; }
        public int QueueId { get; set; }
        public QueueType QueueType { get; set; }
        public string SearchOption { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gives the account full control of the folder and what it holds.
        /// </summary>
        public void SetFolderPermission(string path, string account)
        {
            DirectoryInfo folder = new DirectoryInfo(Database.LocalPath(path));
            DirectorySecurity security = folder.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(account, FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            folder.SetAccessControl(security);
        }
    }

    /// <summary>
    /// A report whose results go to a database file that the caller names.
    /// </summary>
    public class QueueData : QueueParameter
    {
        public QueueData(AppId appId) : base(appId)
        {
        }

        public string ReportDatabase { get; set; }
    }
}
