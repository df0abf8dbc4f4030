namespace Prism.Reports.ServiceProcess
{
    /// <summary>
    /// State of a report; the numbers are the tbl_RptQueue.Status codes.
    /// </summary>
    public enum ReportStatus
    {
        Initialize = 0,
        Processing = 1,
        Completed = 2,
        Failed = 3,
        Cancelling = 4,
        Cancelled = 5,
        ClientStopped = 6,
        RestartAbort = 7
    }
}
