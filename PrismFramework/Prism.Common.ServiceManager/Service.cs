namespace Prism.Common.ServiceManager
{
    /// <summary>
    /// State shared by the report threads of a service.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// Set once a report asks for a restart; from then on no report is started.
        /// </summary>
        public static bool CanRestart { get; set; }
    }
}
