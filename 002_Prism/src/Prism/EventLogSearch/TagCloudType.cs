namespace Prism.EventLogSearch
{
    /// <summary>
    /// Type of Tag in Search Result   
    /// </summary>
    public enum TagCloudType
    {
        LogType,
        EventType,
        Category,
        EventID,
        Source,
        Domain,
        System,
        UserName
    }
}
