using System;
using System.Windows.Forms;

namespace ETDiagnosticTool
{
	static class Program
	{
		/// <summary>
		/// "/systray" starts the tool minimised to the notification area.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new FormMain(Array.IndexOf(args, "/systray") >= 0));
		}
	}
}
