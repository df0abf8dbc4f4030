/*
 * Shows one borderless splash form while the caller works on the UI thread, and closes it on
 * request; Show and Close share one static reference, so each Show should be paired with a Close.
 */
using System;
using System.Windows.Forms;

namespace ETDiagnosticTool
{
	/// <summary>
	/// Shows a splash form while the diagnostics are collected on the main thread.
	/// </summary>
	public static class Splasher
	{
		private static Form splash;

		public static void Show(Type formType)
		{
			splash = (Form)Activator.CreateInstance(formType);
			splash.Show();
			// Pumps pending messages so the splash paints before the caller blocks the thread.
			Application.DoEvents();
		}

		public static void Close()
		{
			if(splash != null)
			{
				splash.Close();
				// Clearing the field makes a second Close do nothing.
				splash = null;
			}
		}
	}

	public class SplashForm : Form
	{
		public SplashForm()
		{
			Label message = new Label();
			message.Text = "Collecting diagnostic information...";
			message.Dock = DockStyle.Fill;
			message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Controls.Add(message);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Size = new System.Drawing.Size(320, 80);
			this.ShowInTaskbar = false;
		}
	}
}
