using System;
using System.Linq;
using System.Reflection;
using Prism.Reports.MigrationUtility;

namespace MigrationExample
{
    /// <summary>
    /// Does the installer's part: "MigrationExample 12" writes the settings and migrates the
    /// reports of app 12; "MigrationExample ImportingReportNotes 10" calls that public method of
    /// Migration with the arguments given.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int appId;
            if (int.TryParse(args[0], out appId))
            {
                Console.WriteLine("UpdateConfigNMigrateReports: " + new MigrateReports().UpdateConfigNMigrateReports(appId));
                return;
            }
            MethodInfo method = typeof(Migration).GetMethods().First(m => m.Name == args[0] && m.GetParameters().Length == args.Length - 1);
            object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i + 1], p.ParameterType)).ToArray();
            Console.WriteLine(args[0] + ": " + method.Invoke(method.IsStatic ? null : new Migration(), values));
        }
    }
}
