namespace Prism.Common
{
    /// <summary>
    /// Applications of the suite, by the numbers the databases and callers use.
    /// </summary>
    public enum AppId
    {
        ELC = 10,
        ReportConsole = 12,
        EventLogSearch = 13
    }
}
