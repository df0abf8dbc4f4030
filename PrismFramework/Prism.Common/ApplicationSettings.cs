using System.Configuration;

namespace Prism.Common
{
    /// <summary>
    /// Settings of the running program, from its configuration file.
    /// </summary>
    public static class ApplicationSettings
    {
        /// <summary>
        /// Full path of the installed product's program (appSettings "EtPath").
        /// </summary>
        public static string EtPath
        {
            get { return ConfigurationManager.AppSettings["EtPath"]; }
        }
    }
}
