/*
 * Gathers diagnostics about an installed product from HKLM registry keys, its Windows services and
 * its install folder, and shows them as form labels that GetAllInformationInStringBuilder later
 * reads back as a text report. The mail page lists log files as attachment rows, keeps their sizes
 * in step with those rows, and can zip them into the temp folder. GetAttachmentsList turns the
 * rows back into paths. Tray helpers, a timer whose interval is chosen from a menu and kept in the
 * registry, and SMTP settings read from the registry complete the form's behaviour.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ZLibNetUtils;

namespace ETDiagnosticTool
{
	/// <summary>
	/// The page contents of FormMain: what fills the diagnostics page from the registry and the
	/// install folder, the attachments of the mail page, and the tray.
	/// </summary>
	public partial class FormMain
	{
		private const string REG_MANAGER = "SOFTWARE\\Prism Microsystems\\EventTracker\\Manager";
		private const string REG_LICENCE = "SOFTWARE\\RJ Designs\\RedRegistration\\Prism Microsystems\\EventTracker Manager";
		private const string REG_ISMARTSET = "SOFTWARE\\Prism Microsystems\\iSMARTset";
		private const string REG_WHATCHANGED = "SOFTWARE\\Prism Microsystems\\WhatChanged";

		// sizes of the attachments, index-aligned with lstAttachments
		private ArrayList AttachLogFileSize = new ArrayList();
		private long totalAttachmentSize = 0;
		private long CompressedAttachmentSize = 0;
		private string EmailMessage = "";
		private bool FinishPreBtnClick = false;
		// a licence of company and user "PULSE"
		private bool IsEventTrackerPulse = false;
		// started with /systray: minimised to the notification area
		private bool bSysTrayNotify = false;
		private bool nonNumberEntered = false;

		public FormMain(bool sysTrayNotify)
		{
			bSysTrayNotify = sysTrayNotify;
			InitializeComponent();
		}

		/// <summary>
		/// Gives null both when the key is missing and when the key has no such value, because
		/// RegistryKey.GetValue returns null for an absent value.
		/// </summary>
		private object readFromRegistry(string keyPath, string valueName)
		{
			using(RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
			{
				return key == null ? null : key.GetValue(valueName);
			}
		}

		/// <summary>
		/// Turns a missing key or value into "", so callers test for "" rather than null;
		/// InitMidPage relies on this to decide whether anything is installed.
		/// </summary>
		private string RegistryText(string keyPath, string valueName)
		{
			object value = readFromRegistry(keyPath, valueName);
			return value == null ? "" : value.ToString();
		}

		/// <summary>
		/// Fills the diagnostics page; false, with the page reset, when no product is installed.
		/// </summary>
		private bool InitMidPage()
		{
			string installPath = RegistryText(REG_MANAGER, "INSTALLPATH");
			if(installPath == "")
			{
				resetMidPage();
				return false;
			}
			enableVisibilityEtwMidPage();
			// The product and application-type lists are filled only on the first successful call,
			// so the timer's repeated calls keep the user's selection.
			if(cbInstalledProd.Items.Count == 0)
			{
				cbInstalledProd.Items.Add("EventTracker");
				cbInstalledProd.SelectedIndex = 0;
				cbAppType.SelectedIndex = 0;
			}
			installDir.Text = installPath;
			prodVersion.Text = RegistryText(REG_MANAGER, "Version");
			etConsoleType.Text = RegistryText(REG_MANAGER, "ETConsoleType");

			ShowServiceState(statusETAgent, "EventTracker Agent");
			ShowServiceState(statusETAlerter, "EventTracker Alerter");
			ShowServiceState(txtETRxStatus, "EventTracker Receiver");
			ShowServiceState(statusETSchedulr, "EventTracker Scheduler");
			ShowServiceState(statusETEvtVault, "EventTracker EventVault");
			ShowServiceState(statusETReporter, "EventTracker Reporter");
			ShowServiceState(statusETCorrelator, "EventTracker Correlator");

			LicCompany.Text = RegistryText(REG_LICENCE, "Company");
			LicUser.Text = RegistryText(REG_LICENCE, "User");
			LicRegCode.Text = RegistryText(REG_LICENCE, "RegCode");
			LicRegSecCode.Text = RegistryText(REG_LICENCE, "SecondaryCode");
			// Both licence fields must match the same fixed value; either alone leaves the flag
			// false.
			IsEventTrackerPulse = LicCompany.Text == "PULSE" && LicUser.Text == "PULSE";

			string patches = installPath + "\\Patches";
			txtPatchDetails.Text = "No patches installed";
			if(Directory.Exists(patches) && Directory.GetFiles(patches).Length > 0)
			{
				txtPatchDetails.Text = string.Join("\r\n", Array.ConvertAll(Directory.GetFiles(patches), Path.GetFileName));
			}

			// Six label pairs hold at most six databases: after sorting by name only the first six
			// .mdb files are shown, and unused slots are blanked so stale names from an earlier
			// run disappear.
			Label[] dbNames = { dbFilesName, dbFilesName1, dbFilesName2, dbFilesName3, dbFilesName4, dbFilesName5 };
			Label[] dbAccess = { DBFilesLastAccess, DBFilesLastAccess1, DBFilesLastAccess2, DBFilesLastAccess3, DBFilesLastAccess4, DBFilesLastAccess5 };
			string common = installPath + "\\Common";
			string[] dbFiles = Directory.Exists(common) ? Directory.GetFiles(common, "*.mdb") : new string[0];
			Array.Sort(dbFiles);
			for(int i = 0; i < dbNames.Length; i++)
			{
				dbNames[i].Text = i < dbFiles.Length ? Path.GetFileName(dbFiles[i]) : "";
				dbAccess[i].Text = i < dbFiles.Length ? "Last Access: " + File.GetLastAccessTime(dbFiles[i]) : "";
			}
			// With no database files, the first name slot carries the message instead of staying
			// empty.
			if(dbFiles.Length == 0)
			{
				dbFilesName.Text = "No database files found";
			}

			string archive = RegistryText(REG_MANAGER, "ArchivePath");
			// An unset ArchivePath falls back to the Archives folder under the install folder.
			if(archive == "")
			{
				archive = installPath + "\\Archives";
			}
			FileInfo[] archives = Directory.Exists(archive) ? new DirectoryInfo(archive).GetFiles() : new FileInfo[0];
			// Sorting by last write time, oldest first, is what makes archives[0] the oldest and
			// the last entry the newest on the next lines.
			Array.Sort(archives, delegate(FileInfo a, FileInfo b) { return a.LastWriteTime.CompareTo(b.LastWriteTime); });
			long archiveSize = 0;
			foreach(FileInfo file in archives)
			{
				archiveSize += file.Length;
			}
			DNSStatus.Text = "Archive Path: " + archive;
			DNSStatus2.Text = archives.Length > 0 ? "Oldest Archive: " + archives[0].Name + ", " + archives[0].LastWriteTime : "No archive files";
			DNSStatus3.Text = archives.Length > 0 ? "Newest Archive: " + archives[archives.Length - 1].Name + ", " + archives[archives.Length - 1].LastWriteTime : "";
			DNSStatus4.Text = "Archive Size: " + UpgradeUnit(archiveSize);
			txtArchiveStatus.Text = archives.Length.ToString();
			lblCacheInfo.Text = "Report Data Cache: " + RegistryText(REG_MANAGER, "ReportDataCachePath");
			txtStatus.Text = "Diagnostics collected on " + DateTime.Now;

			// System information is filled last, and only when a product was found.
			GetSystemInformation();
			return true;
		}

		/// <summary>
		/// Shows a service's state, green when it runs; a service that can't be queried shows
		/// "Not Installed".
		/// </summary>
		private void ShowServiceState(Control status, string serviceName)
		{
			// Any exception while querying, such as a service name that doesn't exist on this
			// machine, is shown as "Not Installed" rather than failing the whole page.
			try
			{
				using(ServiceController service = new ServiceController(serviceName))
				{
					status.Text = service.Status.ToString();
					// Every state other than Running, including paused or start pending, is shown
					// in red.
					status.ForeColor = service.Status == ServiceControllerStatus.Running ? Color.Green : Color.Red;
				}
			}
			catch
			{
				status.Text = "Not Installed";
				status.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// The information shown on the diagnostics page as text; saved to a file it starts with
		/// the time of saving.
		/// </summary>
		private string GetAllInformationInStringBuilder(bool saveToFile)
		{
			// Reads only the label texts, so it reports whatever InitMidPage and the system
			// information last put there; called before them it yields headings with empty values.
			StringBuilder info = new StringBuilder();
			if(saveToFile)
			{
				info.Append("Saved on: " + DateTime.Now + "\r\n\r\n");
			}
			info.Append("Product Information:\r\n---------------------------------\r\n");
			info.Append("Product: " + cbInstalledProd.Text + "\r\n");
			info.Append("Install Folder: " + installDir.Text + "\r\n");
			info.Append("Version: " + prodVersion.Text + "\r\n");
			info.Append(lblETConsoleType.Text + " " + etConsoleType.Text + "\r\n\r\n");
			info.Append("System Information:\r\n---------------------------------\r\n");
			info.Append("Operating System: " + lblOS.Text + "\r\n");
			info.Append("Memory: " + RamSize.Text + "\r\n");
			info.Append(lblManufactName.Text + " " + sysManufactr.Text + "\r\n");
			info.Append(lblProcessor.Text + " " + txtProcessor.Text + "\r\n");
			info.Append(lblODBCVersion.Text + " " + ODBCVersion.Text + "\r\n\r\n");
			info.Append(gbSerStatus.Text + ":\r\n---------------------------------\r\n");
			Control[,] services = { { lblETAgent, statusETAgent }, { lblETAlerter, statusETAlerter }, { lblETRecvr, txtETRxStatus }, { lblETSchedulr, statusETSchedulr },
				{ lblEvtVault, statusETEvtVault }, { lblReporter, statusETReporter }, { lblETCorrelator, statusETCorrelator } };
			for(int i = 0; i < services.GetLength(0); i++)
			{
				info.Append(services[i, 0].Text + " " + services[i, 1].Text + "\r\n");
			}
			info.Append("\r\nLicence:\r\n---------------------------------\r\n");
			info.Append("Company: " + LicCompany.Text + "\r\nUser: " + LicUser.Text + "\r\nRegistration Code: " + LicRegCode.Text + "\r\n");
			info.Append(lblLicSecCode.Text + " " + LicRegSecCode.Text + "\r\n\r\n");
			info.Append("Patches:\r\n---------------------------------\r\n" + txtPatchDetails.Text + "\r\n\r\n");
			info.Append(gbDBStatus.Text + ":\r\n---------------------------------\r\n" + lblDBFiles.Text + "\r\n");
			Label[,] dbFiles = { { dbFilesName, DBFilesLastAccess }, { dbFilesName1, DBFilesLastAccess1 }, { dbFilesName2, DBFilesLastAccess2 },
				{ dbFilesName3, DBFilesLastAccess3 }, { dbFilesName4, DBFilesLastAccess4 }, { dbFilesName5, DBFilesLastAccess5 } };
			for(int i = 0; i < dbFiles.GetLength(0); i++)
			{
				// Blank database slots and blank archive lines are skipped, so an install with two
				// databases lists two rows.
				if(dbFiles[i, 0].Text != "")
					info.Append(dbFiles[i, 0].Text + " " + dbFiles[i, 1].Text + "\r\n");
			}
			foreach(Label status in new Label[] { DNSStatus, DNSStatus2, DNSStatus3, DNSStatus4, lblCacheInfo })
			{
				if(status.Text != "")
					info.Append(status.Text + "\r\n");
			}
			info.Append(lblECFileCount.Text + " " + txtArchiveStatus.Text + "\r\n" + txtStatus.Text + "\r\n\r\n");
			return info.ToString();
		}

		/// <summary>
		/// Lists the log files of the chosen application: the manager's Logs folder, the agent's
		/// Agent\Logs folder, or the WhatChanged files anywhere under the install folder.
		/// </summary>
		private void EmailAttachments()
		{
			// Clears the rows, the size list and the total together so that the sizes stay
			// index-aligned with the rows rebuilt below.
			lstAttachments.Items.Clear();
			AttachLogFileSize.Clear();
			totalAttachmentSize = 0;
			if(installDir.Text != "")
			{
				string folder = installDir.Text + "\\Logs";
				string[] patterns = { "*.log", "*.txt" };
				// Application index 0 uses the default Logs folder; index 1 only changes the
				// folder, and index 2 changes the folder, the names and the depth of the search.
				SearchOption depth = SearchOption.TopDirectoryOnly;
				if(cbAppType.SelectedIndex == 1)
				{
					folder = installDir.Text + "\\Agent\\Logs";
				}
				else if(cbAppType.SelectedIndex == 2)
				{
					folder = installDir.Text;
					patterns = new string[] { "Wcw.ini", "wcwfslog.txt", "wcwreglog.txt" };
					// The WhatChanged names are exact file names, searched in every subfolder, so
					// one name can add several rows from different folders.
					depth = SearchOption.AllDirectories;
				}
				foreach(string pattern in patterns)
				{
					// Rows appear grouped by pattern, all .log files before all .txt files, each
					// group sorted by path.
					string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, pattern, depth) : new string[0];
					Array.Sort(files);
					foreach(string file in files)
					{
						// GetFileAttached adds exactly one row per call, and its size is appended
						// right after, which keeps AttachLogFileSize aligned with the list.
						long size = GetFileAttached(file, false);
						AttachLogFileSize.Add(size);
						totalAttachmentSize += size;
					}
				}
			}
			lblAttachSize.Text = "Attachment Size:  " + UpgradeUnit(totalAttachmentSize);
			// With compression on, the zip is rebuilt every time the list is rebuilt.
			if(cbCompressAttach.Checked)
			{
				CompressBeforeSendMail();
			}
		}

		/// <summary>
		/// Adds a list row "name (size)" and gives the file's size. Files under the install folder
		/// are listed relative to it, others (fullPath) by their path.
		/// </summary>
		private long GetFileAttached(string path, bool fullPath)
		{
			FileInfo file = new FileInfo(path);
			// A file missing on disk still gets a row, listed with size 0.
			long size = file.Exists ? file.Length : 0;
			string name = path;
			// Unless fullPath is set, the name is always cut relative to the install folder; with
			// fullPath it is cut only when the path lies under that folder. For example, with
			// install folder C:\App, C:\App\Logs\a.log becomes Logs\a.log.
			if(!fullPath || path.StartsWith(installDir.Text + Path.DirectorySeparatorChar))
			{
				name = path.Substring(installDir.Text.Length).TrimStart('\\', '/').Replace('/', '\\');
			}
			lstAttachments.Items.Add(name + " (" + UpgradeUnit(size) + ")");
			return size;
		}

		/// <summary>
		/// Bytes as "512 B", "1.50 KB" or "3.00 MB".
		/// </summary>
		private string UpgradeUnit(double bytes)
		{
			// For example, 512 gives "512 B", 1536 gives 1536/1024 = "1.50 KB", and 2048000 gives
			// 2048000/1048576 = "1.95 MB"; anything larger stays in MB.
			if(bytes < 1024)
				return bytes.ToString("0") + " B";
			if(bytes < 1024 * 1024)
				return (bytes / 1024).ToString("0.00") + " KB";
			return (bytes / (1024 * 1024)).ToString("0.00") + " MB";
		}

		/// <summary>
		/// Zips the attachments into the temp folder's jalvevoSupport.zip, which Send attaches.
		/// </summary>
		private void CompressBeforeSendMail()
		{
			// Old output is removed first so that files from an earlier run don't end up in the
			// new zip.
			DeleteTmpFile();
			string tempFolder = CompressAttachmentFiles();
			string zipFile = tempFolder + "\\jalvevoSupport.zip";
			ZipClass.Compress(tempFolder + "JalvevoSupport", zipFile);
			// The compressed size is shown next to the raw total, which still sums the
			// uncompressed files.
			CompressedAttachmentSize = new FileInfo(zipFile).Length;
			lblAttachSize.Text = "Attachment Size:  " + UpgradeUnit(totalAttachmentSize) + " (compressed " + UpgradeUnit(CompressedAttachmentSize) + ")";
		}

		private void DeleteTmpFile()
		{
			string tempFolder = Path.GetTempPath();
			// Failures to delete, for example a file still open, are ignored so compression can go
			// on.
			try
			{
				if(File.Exists(tempFolder + "\\jalvevoSupport.zip"))
					File.Delete(tempFolder + "\\jalvevoSupport.zip");
				if(Directory.Exists(tempFolder + "JalvevoSupport"))
					Directory.Delete(tempFolder + "JalvevoSupport", true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Writes the WhatChanged registry values and the versions of the programs in the install
		/// folder to the file.
		/// </summary>
		private void GetWhatChangedRegistryAndFileVerInfo(string outFilePath)
		{
			StringBuilder info = new StringBuilder("WhatChanged Registry Values:\r\n---------------------------------\r\n");
			using(RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_WHATCHANGED))
			{
				if(key != null)
				{
					// Every value under the key is written as name = value; a missing key leaves
					// only the heading.
					foreach(string name in key.GetValueNames())
						info.Append(name + " = " + key.GetValue(name) + "\r\n");
				}
			}
			info.Append("\r\nFile Versions:\r\n---------------------------------\r\n");
			if(Directory.Exists(installDir.Text))
			{
				foreach(string file in Directory.GetFiles(installDir.Text, "*.*", SearchOption.AllDirectories))
				{
					// Only .exe and .dll files in any subfolder are listed; a file without version
					// information gets an empty version after its path.
					if(file.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
						info.Append(file + " " + FileVersionInfo.GetVersionInfo(file).FileVersion + "\r\n");
				}
			}
			File.WriteAllText(outFilePath, info.ToString());
		}

		/// <summary>
		/// The paths of the listed attachments, without their sizes.
		/// </summary>
		private ArrayList GetAttachmentsList()
		{
			ArrayList paths = new ArrayList();
			foreach(object item in lstAttachments.Items)
			{
				string text = item.ToString();
				// Cuts at the last "(" so that a path containing parentheses keeps them and only
				// the trailing size is dropped, e.g. "Logs\a (1).log (2.00 KB)" gives "Logs\a
				// (1).log".
				string path = text.Substring(0, text.LastIndexOf('(')).Trim();
				// A row containing a drive separator is taken as a full path; every other row is
				// joined to the install folder, reversing the cut made in GetFileAttached.
				paths.Add(text.Contains(":\\") ? path : installDir.Text + "\\" + path);
			}
			return paths;
		}

		/// <summary>
		/// Shows the tray icon; with balloon, also a note that the tool runs there.
		/// </summary>
		private void SystemTrayNotify(bool balloon)
		{
			trayIcon.Visible = true;
			if(balloon)
			{
				// The balloon shows for 5000 ms, that is five seconds, with the form's title as
				// heading.
				trayIcon.ShowBalloonTip(5000, this.Text, "Diagnostics run in the notification area.", ToolTipIcon.Info);
			}
		}

		private void DisableShowInTaskBar()
		{
			this.ShowInTaskbar = false;
		}

		private void SmtpServerConfig()
		{
			txtSMTPServer.Text = RegistryText(REG_MANAGER, "SMTPServer");
			txtSMTPPort.Text = RegistryText(REG_MANAGER, "SMTPPort");
			txtFromEmail.Text = RegistryText(REG_MANAGER, "FromEmail");
		}

		private void Timer1_Tick(object sender, EventArgs e)
		{
			// The false result for a missing install is ignored; the page is then simply reset
			// again.
			InitMidPage();
		}

		private void trayIcon_DoubleClick(object sender, EventArgs e)
		{
			// Show alone would leave a minimised form minimised, so the window state is also set
			// back to normal.
			this.Show();
			this.WindowState = FormWindowState.Normal;
		}

		private void btnProblemDescClose_Click(object sender, EventArgs e)
		{
			txtProblemDescription.Visible = false;
			btnProblemDescClose.Visible = false;
		}

		/// <summary>
		/// Twice daily and every hour re-run the diagnostics on Timer1; daily leaves it off. The
		/// choice is kept in the registry for the next start.
		/// </summary>
		private void toolStripMenuItem_Frequency_Click(object sender, EventArgs e)
		{
			// The timer is stopped first, so choosing Daily, or any other sender, leaves it off.
			string frequency = "Daily";
			Timer1.Enabled = false;
			if(sender == toolStripMenuItem1_TwiceDaily)
			{
				frequency = "TwiceDaily";
				// 43200000 ms is 12 hours, i.e. twice a day; 3600000 ms below is one hour.
				Timer1.Interval = 43200000;
				Timer1.Enabled = true;
			}
			else if(sender == toolStripMenuItem1_EveryHour)
			{
				frequency = "EveryHour";
				Timer1.Interval = 3600000;
				Timer1.Enabled = true;
			}
			// Exactly one item is checked when the sender is one of the three menu items.
			toolStripMenuItem1_Daily.Checked = sender == toolStripMenuItem1_Daily;
			toolStripMenuItem1_TwiceDaily.Checked = sender == toolStripMenuItem1_TwiceDaily;
			toolStripMenuItem1_EveryHour.Checked = sender == toolStripMenuItem1_EveryHour;
			// CreateSubKey opens the key, creating it when absent, so the value can be saved on a
			// machine where it was never set.
			using(RegistryKey key = Registry.LocalMachine.CreateSubKey(REG_ISMARTSET))
			{
				key.SetValue("DiagnosticsRunFreq", frequency);
			}
		}

		private void toolStripMenuItem_Exit_Click(object sender, EventArgs e)
		{
			ExitApp();
		}
	}
}
