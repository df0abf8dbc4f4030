using System;
using System.Windows.Forms;

namespace Prism.EventLogSearch
{
    static class Program
    {
        /// <summary>
        /// Opens the search window only when the licence is activated.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            if (!LogSearchLicenseActivation.IsLicenseActivated())
            {
                MessageBox.Show("Event Log Search is not licensed on this computer.", "Event Log Search", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            Application.Run(new MainForm());
        }
    }
}
