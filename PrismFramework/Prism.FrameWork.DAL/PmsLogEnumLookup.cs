using System;

namespace Prism.FrameWork.DAL
{
    /// <summary>
    /// Names of the log type (kind 1) and event type (kind 2) codes stored with the events.
    /// </summary>
    public static class PmsLogEnumLookup
    {
        private static readonly string[] LogTypes = { "System", "Security", "Application", "DNS Server", "File Replication Service", "Directory Service" };
        private static readonly string[] EventTypes = { "Error", "Warning", "Information", "Audit Success", "Audit Failure" };

        private static string[] Names(int kind)
        {
            return kind == 1 ? LogTypes : EventTypes;
        }

        private static string Name(string[] names, string code)
        {
            int index;
            return int.TryParse(code, out index) && index >= 1 && index <= names.Length ? names[index - 1] : "";
        }

        public static string GetLogType(string code)
        {
            return Name(LogTypes, code);
        }

        public static string GetEventType(string code)
        {
            return Name(EventTypes, code);
        }

        /// <summary>
        /// Code of the first name that starts with the text; "0" when none does.
        /// </summary>
        public static string GetTypeCode(string text, int kind)
        {
            string[] names = Names(kind);
            int index = text.Length == 0 ? -1 : Array.FindIndex(names, name => name.StartsWith(text, StringComparison.OrdinalIgnoreCase));
            return (index + 1).ToString();
        }

        /// <summary>
        /// Code of the name itself; "-1" for an unknown name.
        /// </summary>
        public static string GetExactTypeCode(string name, int kind)
        {
            int index = Array.FindIndex(Names(kind), known => string.Equals(known, name.Trim(), StringComparison.OrdinalIgnoreCase));
            return index < 0 ? "-1" : (index + 1).ToString();
        }
    }
}
