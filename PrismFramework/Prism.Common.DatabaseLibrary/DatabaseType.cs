namespace Prism.Common.DatabaseLibrary
{
    /// <summary>
    /// Kind of database a call is meant for; every kind is reached through its ODBC DSN.
    /// </summary>
    public enum DatabaseType
    {
        Odbc,
        AccessDb,
        MsJet,
        ReportDataBase,
        SqlServer
    }
}
