namespace Prism.EventLogSearch
{
    /// <summary>
    /// SearchEngineState Enumerator use to discribe state of the Search Engine.
    /// </summary>
    public enum SearchEngineState
    {
        AutoNewSearch,
        AutoXMLSearch,
        NewSearch,
        Processing,
        ResultFound,
        Cancelling,        
        Stopped,
        Error
    }
}
