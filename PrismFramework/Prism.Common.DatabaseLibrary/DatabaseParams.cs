namespace Prism.Common.DatabaseLibrary
{
    /// <summary>
    /// Connection and query arguments of a Database call.
    /// </summary>
    public class DatabaseParams
    {
        public string DSN { get; set; }
        public DatabaseType DatabaseType { get; set; }
        public string SqlQry { get; set; }
    }
}
