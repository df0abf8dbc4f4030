using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using Prism.Common.DatabaseLibrary;
using Prism.FrameWork.DAL;
using Prism.Reports.ServiceProcess;

namespace Prism.SearchDAL.DAL
{
    /// <summary>
    /// Suggestions for the search box: each distinct value of the archived events' fields with how
    /// often it occurs. Log and event types hold their codes.
    /// </summary>
    public class AutosuggestData
    {
        private static readonly string[,] Fields =
        {
            { "log type", "LogType" }, { "event type", "EventType" }, { "event id", "EventId" }, { "computer", "Computer" },
            { "domain", "Domain" }, { "event source", "EventSource" }, { "user", "EventUser" }, { "category", "CategoryId" }
        };
        private readonly DataTable autoData = new DataTable();

        public AutosuggestData()
        {
            autoData.Columns.Add("Field");
            autoData.Columns.Add("Value");
            autoData.Columns.Add("Count", typeof(long));
            autoData.PrimaryKey = new[] { autoData.Columns[0], autoData.Columns[1] };
            foreach (string file in Directory.GetFiles(Database.LocalPath(ProcessService.Config("ArchivePath"))))
            {
                using (OdbcConnection archive = Database.OpenDatabaseFile(file))
                {
                    for (int i = 0; i < Fields.GetLength(0); i++)
                    {
                        OdbcDataReader reader = new OdbcCommand("SELECT " + Fields[i, 1] + ", COUNT(*) FROM Events GROUP BY " + Fields[i, 1], archive).ExecuteReader();
                        while (reader.Read())
                        {
                            Add(Fields[i, 0], reader[0].ToString(), Convert.ToInt64(reader[1]));
                        }
                        reader.Close();
                    }
                }
            }
        }

        private void Add(string field, string value, long count)
        {
            DataRow row = autoData.Rows.Find(new object[] { field, value });
            if (row == null)
            {
                autoData.Rows.Add(field, value, count);
            }
            else
            {
                row[2] = (long)row[2] + count;
            }
        }

        /// <summary>
        /// Rows of field name, value and count.
        /// </summary>
        public DataTable AutoData
        {
            get { return autoData; }
        }

        /// <summary>
        /// DataTable.Select filter for the rows whose value holds the text, and the log or event
        /// type rows when the text begins a type name; "" for empty text.
        /// </summary>
        public static string GetWhereClause(string searchText)
        {
            if (searchText.Trim().Length == 0)
            {
                return string.Empty;
            }
            string like = "";
            foreach (char c in searchText)
            {
                like += c == '*' || c == '%' || c == '[' || c == ']' ? "[" + c + "]" : c == '\'' ? "''" : c.ToString();
            }
            string clause = "(Field NOT IN ('log type','event type') AND Value LIKE '%" + like + "%')";
            if (PmsLogEnumLookup.GetTypeCode(searchText, 1) != "0")
            {
                clause += " OR Field = 'log type'";
            }
            if (PmsLogEnumLookup.GetTypeCode(searchText, 2) != "0")
            {
                clause += " OR Field = 'event type'";
            }
            return clause;
        }
    }
}
