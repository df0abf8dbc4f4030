/*
 * Drives the main window of a diagnostics wizard: the middle tab shows collected system and
 * product status, and the final tab builds a support e-mail from that data plus a list of log
 * attachments. Attachments live in lstAttachments as display strings, either full paths or names
 * relative to installDir, optionally followed by a "(size)" suffix. Their byte sizes sit at the
 * same index in AttachLogFileSize and are summed in totalAttachmentSize. Sending uses
 * System.Net.Mail and attaches either a temp-folder zip or the individual files, while Save copies
 * the files plus a text report into a folder beside a user-chosen zip, compresses it and removes
 * the folder. Cancel and send minimize to the tray, and Timer1 gets its interval from the
 * DiagnosticsRunFreq registry value.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;
using System.Text;
using System.IO;
using System.Security;
using System.Net;
using System.Collections;
using Microsoft.Win32;
using ZLibNetUtils;
using System.Runtime.CompilerServices;


namespace ETDiagnosticTool
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Resets the final page each time it is entered: a fresh size list replaces the old one,
		/// so earlier attachment sizes are dropped, all sender and SMTP fields are blanked, and the
		/// recipient is chosen by IsEventTrackerPulse.
		/// </summary>
		private void InitFinalPage()
		{
			// model variable to retain size of attachment files
			AttachLogFileSize = new ArrayList();

			txtFromEmail.Text = "";
			txtSMTPServer.Text = "";
			txtSMTPPort.Text = "";
			txtUserName.Text = "";
			txtPassword.Text = "";

			if(IsEventTrackerPulse)
			{
				txtToEmail.Text = "pulse@diagvendor.example";
			}
			else
			{
				txtToEmail.Text = "support@diagvendor.example";
				// Runs after the fields are blanked, so whatever it writes into them is what the
				// user sees; the Pulse branch leaves them all empty.
				SmtpServerConfig();
			}
		}

		/// <summary>
		/// Chooses by the page's TabIndex property rather than its position in the control.
		/// Entering the page with TabIndex 1 rebuilds it in this order: reset fields, clear message
		/// and list, regenerate the report into EmailMessage, then repopulate attachments;
		/// saveFileDlg_FileOk later writes this same EmailMessage.
		/// </summary>
		private void tabControl_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
			switch(e.TabPage.TabIndex)
			{
				case 0:
					break;
				case 1:
					// Initialize: view control for 2nd page
					InitFinalPage();

					txtMessage.Text = "";
					lstAttachments.Items.Clear();

					// Email Message text
					EmailMessage = GetAllInformationInStringBuilder(false);
					txtMessage.Text = EmailMessage;

					// Email doument attachments
					EmailAttachments();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Fills the hardware labels, then reads the Access ODBC driver's file path from HKLM and
		/// shows that file's version. An absent or empty registry value ends the method with a
		/// not-found message instead.
		/// </summary>
		private void GetSystemInformation()
		{
			lblOS.Text = ETDiagnosticTool.GetOSInformation();
			RamSize.Text = ETDiagnosticTool.GetMemoryPData();
			sysManufactr.Text = ETDiagnosticTool.QueryComputerSystem("manufacturer") + ", " + ETDiagnosticTool.QueryComputerSystem("model");
			txtProcessor.Text = ETDiagnosticTool.QueryEnvironment("%PROCESSOR_IDENTIFIER%");

			string filePath = (string)readFromRegistry("SOFTWARE\\ODBC\\ODBCINST.INI\\Microsoft Access Driver (*.mdb)", "Driver");
			if(string.IsNullOrEmpty(filePath))
			{
				ODBCVersion.Text = "MS Access Driver is not found!";
				return;
			}
			// GetVersionInfo raises FileNotFoundException when the registry value points to a file
			// that does not exist, and that exception reaches the caller.
			FileVersionInfo version = FileVersionInfo.GetVersionInfo(filePath);
			ODBCVersion.Text = "Microsoft Access Driver Version: " + version.FileVersion;
		}

		/// <summary>
		/// The splash is shown only for an interactive start (bSysTrayNotify false) and spans
		/// InitMidPage. The title changes only when the registry key exists, and timer and tray
		/// setup run only when InitMidPage returned true.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{		
			string regPath = "";

			if(!bSysTrayNotify)
			{
				//Show the splash form from the main thread.
				Splasher.Show(typeof(SplashForm));
			}
			bool bRet = InitMidPage();

			if(!bSysTrayNotify)
			{
				//Close the splash screen.
				Splasher.Close();
			}
			
			this.TopMost = true;

			regPath = "SOFTWARE\\RJ Designs\\RedRegistration\\Prism Microsystems\\EventTracker Manager";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(regPath); 
			if(key != null)
			{
				key.Close();
				// These labels are read after InitMidPage, so their text comes from that call;
				// both must be exactly PULSE for the Pulse title.
				if(this.LicCompany.Text == "PULSE" && this.LicUser.Text == "PULSE")
				{
					this.Text = "EventTracker Pulse Diagnostics";
				}
				else
				{
					this.Text = "EventTracker Diagnostics";
				}
			}

			if(bRet)
			{
				if(bSysTrayNotify)
				{
					this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
					trayIcon.Visible = true;
					DisableShowInTaskBar();
				}

				// Any value other than the two recognized strings, a missing value included, falls
				// to the Daily branch with the timer off.
				string DiagnosticsRunFreq = (string)readFromRegistry("SOFTWARE\\Prism Microsystems\\iSMARTset", "DiagnosticsRunFreq");
				if(DiagnosticsRunFreq == "TwiceDaily" || DiagnosticsRunFreq == "EveryHour")
				{
					if(DiagnosticsRunFreq == "TwiceDaily")
					{
						// 43200000 ms is 12 hours (12 × 3600 × 1000); the 3600000 ms below is 1
						// hour.
						Timer1.Interval = 43200000;
						toolStripMenuItem1_TwiceDaily.Checked = true;
					}
					else
					{
						Timer1.Interval = 3600000;
						toolStripMenuItem1_EveryHour.Checked = true;
					}
					Timer1.Enabled = true;
				}
				else
				{
					toolStripMenuItem1_Daily.Checked = true;
					Timer1.Enabled = false;
				}

				if(bSysTrayNotify)
				{
					SystemTrayNotify(true);
				}
				else
				{
					SystemTrayNotify(false);
				}
			}
		}

		/// <summary>
		/// Only opens the picker; the file is added in dlgOpenFile_FileOk, which the dialog raises
		/// when the user confirms a file.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			dlgOpenFile.ShowDialog();
		}

		/// <summary>
		/// Removes the selected attachment from three places that share one index: the size in
		/// AttachLogFileSize, the running totalAttachmentSize and the list item. The label is
		/// computed before the subtraction, e.g. a total of 5000 with a 2000-byte item shows 3000,
		/// matching the new total. With no selection (index -1) nothing happens.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if(lstAttachments.SelectedIndex >= 0)
			{
				long iFileLen;

				// The size must be read before RemoveAt shifts the later entries down.
				iFileLen = System.Convert.ToInt64(AttachLogFileSize[lstAttachments.SelectedIndex]);
				lblAttachSize.Text = "Attachment Size:  " + UpgradeUnit( System.Convert.ToDouble(totalAttachmentSize - iFileLen) );

				AttachLogFileSize.RemoveAt(lstAttachments.SelectedIndex);
				totalAttachmentSize = totalAttachmentSize - iFileLen;
				// Removed last because SelectedIndex keys both earlier steps, and removing the
				// selected item can change or clear the selection.
				lstAttachments.Items.RemoveAt(lstAttachments.SelectedIndex);

				// With compression on, CompressBeforeSendMail is rerun after every change to the
				// list.
				if(this.cbCompressAttach.Checked == true)
				{
					CompressBeforeSendMail();
				}
			}
		}

		/// <summary>
		/// GetFileAttached returns the file's length, which is shown, appended to AttachLogFileSize
		/// so it lines up with the list index btnRemove_Click uses, and added to the total.
		/// </summary>
		private void dlgOpenFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			long iFileLen;

			iFileLen = GetFileAttached(dlgOpenFile.FileName, true);
			lblAttachSize.Text = "Attachment Size:  " + UpgradeUnit( System.Convert.ToDouble(totalAttachmentSize + iFileLen) );

			AttachLogFileSize.Add(iFileLen);
			totalAttachmentSize = totalAttachmentSize + iFileLen;			
			if(this.cbCompressAttach.Checked == true)
			{
				CompressBeforeSendMail();
			}
		}

		/// <summary>
		/// Checks in order the SMTP server text, sender address, problem description and port; each
		/// failure shows a message and stops without sending. The finally block restores the cursor
		/// on every exit, early returns included.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current= System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				int iPort;
				MailMessage mailMsg = null;

				if(txtSMTPServer.Text.Trim().Length > 0)
				{
					if(ValidateEmail(txtFromEmail.Text) == true)
					{
						// Each address string doubles as its own display name; only the sender is
						// passed through ValidateEmail.
						MailAddress from = new MailAddress(txtFromEmail.Text, txtFromEmail.Text);
						MailAddress to = new MailAddress(txtToEmail.Text, txtToEmail.Text);
						mailMsg = new MailMessage(from, to);

						// append more detailed sytem information
						StringBuilder sbAttchFiles = new StringBuilder();

						if(txtDesc.Text == "")
						{
							MessageBox.Show("Please enter the problem description", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						// add CC e-mail address
						string[] strCCEmail;
						if( txtCCMail.Text != "" )
						{
							strCCEmail = txtCCMail.Text.Split(',');
							for(int count = 0; count < strCCEmail.Length; count++)
							{
								if(ValidateEmail(strCCEmail[count].Trim()) == true)
								{
									mailMsg.CC.Add(strCCEmail[count].Trim());
								}
							}
						}
						// The sender also receives the message as a BCC.
						mailMsg.Bcc.Add(txtFromEmail.Text);

						mailMsg.Subject = this.txtSubject.Text; 

						// Defaults to 25 when the port box is empty; text Convert.ToInt32 rejects,
						// such as a number beyond int range, shows the error and aborts the send.
						iPort = 25;
						if(txtSMTPPort.Text.Length > 0)
						{
							try
							{
								iPort = System.Convert.ToInt32(txtSMTPPort.Text);
							}
							catch(Exception ex)
							{
								MessageBox.Show(ex.Message, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
						SmtpClient Smtp = new SmtpClient(txtSMTPServer.Text, iPort);
						
						// Credentials are set only when both user name and password are non-blank
						// after trimming.
						if(txtUserName.Text.Trim().Length > 0 && txtPassword.Text.Trim().Length > 0)
						{
							Smtp.Credentials = new NetworkCredential(txtUserName.Text, txtPassword.Text);
						}

						// 3145728 bytes is 3 × 1024 × 1024, the 3MB named in the prompt. The
						// answer is written to the checkbox, so the branch below follows it and
						// the choice stays after sending.
						if(totalAttachmentSize >= 3145728 && this.cbCompressAttach.Checked == false)
						{
							DialogResult dlgResult;
							dlgResult = MessageBox.Show("Total attachment size is more than 3MB.\nRecommended to compress these files & then send.\n\nWant to compress these files?", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							if(dlgResult == DialogResult.Yes)
							{
								cbCompressAttach.CheckState =  CheckState.Checked;
							}
							else
							{
								cbCompressAttach.CheckState =  CheckState.Unchecked;
							}
						}

						if(this.cbCompressAttach.Checked == true)
						{
							// add compressed file to attachment
							try
							{
								string zipFilePath;

								zipFilePath = System.IO.Path.GetTempPath();
								// The zip is looked for under this fixed temp-folder name and
								// attached only if it already exists; this method does not create
								// it, and when it is missing the mail goes without it and without
								// the compressed-file summary.
								zipFilePath += "\\jalvevoSupport.zip";

								if(System.IO.File.Exists(zipFilePath))
								{
									mailMsg.Attachments.Add(new Attachment(zipFilePath));
									sbAttchFiles.Append("Attached Compressed File :\r\n---------------------------------\r\n");
									sbAttchFiles.Append("File Name: jalvevoSupport.zip" + "\r\n");
									sbAttchFiles.Append("File Size: ");
									sbAttchFiles.Append(UpgradeUnit( System.Convert.ToDouble(CompressedAttachmentSize)));
								}
							}
							catch(Exception ex)
							{
								MessageBox.Show("Error while compressing attachment files.\n" + ex.Message, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}						
						}
						else
						{
							// add selected attachments to the mail message
							sbAttchFiles.Append("Attached Log Files:\r\n---------------------------------\r\n");
							// An empty list still records "No log files." in the summary and the
							// mail is sent with no attachments.
							if(lstAttachments.Items.Count == 0)
							{
								sbAttchFiles.Append("No log files.\r\n");
							}

							int index;
							string attachPath, withSize;
							string[] items;
							// Each item becomes a real path: text containing ":\" is absolute, so
							// "C:\logs\a.txt (12 KB)" is cut at its last "(" to "C:\logs\a.txt";
							// other text is relative, so "wcwservlog.txt (3 KB)" becomes
							// installDir + "\wcwservlog.txt". The summary line keeps the size
							// suffix.
							for(index = 0; index < lstAttachments.Items.Count; index++)
							{
								attachPath = "";

								withSize = lstAttachments.Items[index].ToString();
								if(withSize.Contains(":\\"))
								{
									attachPath = lstAttachments.Items[index].ToString().Trim();
									sbAttchFiles.Append((index + 1).ToString() +  ". "  + attachPath + "\r\n");

									if(attachPath.Contains("("))
									{
										attachPath = attachPath.Substring(0, attachPath.LastIndexOf('(')).Trim();
									}
								}
								else
								{
									sbAttchFiles.Append((index + 1).ToString() +  ". "  + installDir.Text + "\\" + lstAttachments.Items[index].ToString() + "\r\n");
									items = lstAttachments.Items[index].ToString().Split('(');
									attachPath = installDir.Text + "\\" + items[0].Trim();
								}
								try
								{
									// A missing file asks whether to continue; answering No
									// abandons the whole send.
									if(System.IO.File.Exists(attachPath) == true)
									{
										mailMsg.Attachments.Add(new Attachment(attachPath));
									}
									else if(DialogResult.No == MessageBox.Show("File not found: " + attachPath + "\n" + "Log file has either been moved or deleted.\n\nWant to send mail without this attachment?", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
									{						
										return;
									}
								}catch(System.Exception)
								{
									// If building the attachment throws, only these two names get
									// a second try: any old temp copy is deleted, the file is
									// copied into the temp folder with a JalvevoSupport_ prefix
									// and the copy is attached. Any other file that throws is left
									// out without a message.
									if(withSize.Contains("wcwservlog.txt"))
									{
										string wcwservlogAttachPath;
										wcwservlogAttachPath = System.IO.Path.GetTempPath() + "JalvevoSupport_wcwservlog.txt";
										if(System.IO.File.Exists(wcwservlogAttachPath) == true)
										{
											System.IO.File.Delete(wcwservlogAttachPath);
										}
										System.IO.File.Copy(attachPath, wcwservlogAttachPath, true);
										mailMsg.Attachments.Add(new Attachment(wcwservlogAttachPath));
									}

									if(withSize.Contains("wcissdbv3.mdb"))
									{
										string wcissdbAttachPath;
										wcissdbAttachPath = System.IO.Path.GetTempPath();
										wcissdbAttachPath += "JalvevoSupport_wcissdbv3.mdb";
										if(System.IO.File.Exists(wcissdbAttachPath))
										{
											System.IO.File.Delete(wcissdbAttachPath);
										}
										System.IO.File.Copy(attachPath, wcissdbAttachPath, true);
										mailMsg.Attachments.Add(new Attachment(wcissdbAttachPath.Trim()));
									}
								}
							}

							// SelectedIndex 2 of cbAppType selects the WhatChanged handling, which
							// in all three copy paths of this class adds a generated version and
							// registry report.
							if(this.cbAppType.SelectedIndex == 2)
							{
								// "WhatChanged" details
								string fileDetailFilePath;
								fileDetailFilePath = System.IO.Path.GetTempPath() + "WcFilesVerAndRegInfo.txt";
								GetWhatChangedRegistryAndFileVerInfo(fileDetailFilePath);

								if(System.IO.File.Exists(fileDetailFilePath) == true)
								{
									// index has already run past the loop, so it equals the item
									// count and the report is numbered after the last log file,
									// e.g. "4." after three items.
									sbAttchFiles.Append((index + 1).ToString() +  ". "  + fileDetailFilePath + "\r\n");
									mailMsg.Attachments.Add(new Attachment(fileDetailFilePath));
								}
							}

							// totalAttachmentSize counts only the listed files, not the report
							// added above.
							sbAttchFiles.Append("Total Attachment Size:  " + UpgradeUnit( System.Convert.ToDouble(totalAttachmentSize)) + "\r\n");
						}						

						try
						{
							string	strMsgToUser = "";

							if(txtUsrNme.Text != "")
							{
								strMsgToUser += "User Name: " + txtUsrNme.Text + "\r\n";
							}
							if(txtUsrPhne.Text != "")
							{
								strMsgToUser += "Phone No: " + txtUsrPhne.Text + "\r\n";
							}
							if(strMsgToUser != "")
							{
								strMsgToUser += "\r\n";
							}

							// The body is HTML, so every CRLF becomes <br> after assembly; the
							// description sits inside <b> tags and any markup the user typed
							// passes through as-is.
							mailMsg.IsBodyHtml = true;
							mailMsg.Body = strMsgToUser + "\r\n<b>Problem Description\r\n----------------------------\r\n" + txtDesc.Text + "</b>\r\n\r\n" + txtMessage.Text + sbAttchFiles;
							mailMsg.Body = mailMsg.Body.Replace("\r\n", "<br>");
							// Only SmtpException is handled here; on success the message is
							// disposed, temporary files are removed, and the window returns to the
							// middle tab and minimizes to the tray.
							Smtp.Send(mailMsg);
							MessageBox.Show("Support mail request is sent successfully.", cbInstalledProd.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
							mailMsg.Dispose();
							// When compressing, DeleteTmpFile does the cleanup; otherwise only the
							// WhatChanged report written to the temp folder above is removed.
							if(this.cbCompressAttach.Checked == true)
							{
								DeleteTmpFile();
							}
							else if(this.cbAppType.SelectedIndex == 2)
							{
								string fileDetailFilePath;
								fileDetailFilePath = System.IO.Path.GetTempPath() + "WcFilesVerAndRegInfo.txt";
								if(System.IO.File.Exists(fileDetailFilePath) == true)
									System.IO.File.Delete(fileDetailFilePath);
							}

							tabControl.SelectedTab = tabPageMiddle;
							this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

							/* adding tray icon on close instead of exit */
							SystemTrayNotify(false);
						}
						catch(SmtpException ex)
						{
							// The inner exception's text is shown too when there is one.
							mailMsg.Dispose();
							if(ex.InnerException != null)
							{
								MessageBox.Show(ex.Message + "\n" + ex.InnerException.Message + "\n", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
								MessageBox.Show(ex.Message + "\n", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							return;
						}
					}
					else
					{
						MessageBox.Show("Please enter valid E-Mail Address\n", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show("Please enter SMTP Server name", cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			finally
			{
				System.Windows.Forms.Cursor.Current= System.Windows.Forms.Cursors.Default;
			}
		}

		private bool ValidateEmail(string strEmail)
		{
			bool bRetVal = false;

			try
			{
				string strRegex = @"\S+@\S+\.\S+";
				System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
				if (re.IsMatch(strEmail))
				{		
					bRetVal = true;
				}
				else
				{
					bRetVal = false;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return bRetVal;
		}

		/// <summary>
		/// Acts by page: on the middle page, when the caption is Save, it writes a diagnostic zip;
		/// on the finish page it sets FinishPreBtnClick and goes back. The flag is cleared first,
		/// so it is true only right after a back step.
		/// </summary>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// Save attachment files and system description in a 
			// compressed and save to path selected by end user.

			FinishPreBtnClick = false;

			if(tabControl.SelectedTab == tabPageMiddle)
			{
				if(btnBack.Text == "Save") 
				{
					try
					{					
						// check & clear prblem description
						if(txtProblemDescription.Text == "")
						{
							txtProblemDescription.Text = "Please provide the problem description and click Save again to continue...";
						}
						// Saving takes two clicks: the first reveals the description box holding
						// the prompt and returns, and the next proceeds only if the text differs
						// from that exact prompt. The prompt string serves as the marker for "no
						// description yet" and must match wherever it is written and compared.
						if(txtProblemDescription.Visible == false)
						{
							txtProblemDescription.Text = "Please provide the problem description and click Save again to continue...";
							btnProblemDescClose.Visible = true;
							txtProblemDescription.Visible = true;
							txtProblemDescription.Focus();
							return;
						}
						else
						{
							if(txtProblemDescription.Text != "Please provide the problem description and click Save again to continue...")
							{

								if(txtProblemDescription.Text == "")
								{
									txtProblemDescription.Text = "Please provide the problem description and click Save again to continue...";
									txtProblemDescription.Focus();
									return;
								}
								btnProblemDescClose.Visible = false;
								txtProblemDescription.Visible = false;
							}
							else
							{
								txtProblemDescription.Focus();
								return;
							}
						}

						string outputFilePath = "";
						string outputZipPath = "";

						saveFileDlg.FileName = "JalvevoProductInfo.zip";	

						saveFileDlg.AddExtension = true;
						saveFileDlg.Filter = "Zip files (*.zip)|*.zip";

						
						// Cancelling leaves outputZipPath empty, so nothing below runs and the
						// prompt is restored for the next attempt.
						if(saveFileDlg.ShowDialog() == DialogResult.OK)
							outputZipPath = saveFileDlg.FileName;
						else
							txtProblemDescription.Text = "Please provide the problem description and click Save again to continue...";

						if(outputZipPath != "")
						{
							// working folder beside the selected zip file
							outputFilePath = outputZipPath.Substring(0, outputZipPath.LastIndexOfAny(new char[] { '\\', '/' }));
							// The working folder sits beside the chosen zip, e.g.
							// "D:\out\info.zip" gives "D:\out\JalvevoSupport".
							outputFilePath += "\\JalvevoSupport";

							System.IO.Directory.CreateDirectory(outputFilePath);

							// save all information to a file
							string strSaveToFile;
							// The report with the typed description in front is written before
							// zipping so it ends up inside the archive; the prompt is put back
							// right after the description is read.
							strSaveToFile = GetAllInformationInStringBuilder(true);
							strSaveToFile = "Problem Description:\r\n---------------------------------\r\n" + txtProblemDescription.Text + "\r\n\r\n" + strSaveToFile;

							txtProblemDescription.Text = "Please provide the problem description and click Save again to continue...";

							System.IO.StreamWriter sw = new System.IO.StreamWriter(outputFilePath + "\\JalvevoProductInfo.txt", false, Encoding.Default, 10000);
							sw.Write(strSaveToFile);
							sw.Close();
							sw.Dispose();

							// remove the existing zipfile
							string temZipFilePath = "";
							// Keeps the chosen base name and forces a .zip extension:
							// "D:\out\info.zip" stays as is, "D:\out\info" becomes
							// "D:\out\info.zip".
							if(outputZipPath.LastIndexOf('.') > 0)
							{
								temZipFilePath = outputZipPath.Substring(0, outputZipPath.LastIndexOf('.'));
							}
							else
							{
								temZipFilePath = outputZipPath;
							}
							temZipFilePath += ".zip";

							// "WhatChanged" details to a txt file before copying attachment files to support folder
							if(this.cbAppType.SelectedIndex == 2)
							{
								string fileDetailFilePath;
								fileDetailFilePath = outputFilePath + "\\WcFilesVerAndRegInfo.txt";
								GetWhatChangedRegistryAndFileVerInfo(fileDetailFilePath);
							}

							ArrayList attachments =GetAttachmentsList();
							// A file that cannot be copied is left out and named in the message.
							string notCopied = "";
							for(int index = 0; index < attachments.Count; index++)
							{
								string srcPath, destPath;

								srcPath = attachments[index].ToString();
								try
								{
									// destPath keeps its leading "\" so it can be appended to the
									// folder path. For WhatChanged, the subfolder below installDir
									// is folded into the name so same-named files do not overwrite
									// each other: installDir + "\Agent1\Wcw.ini" gives
									// "\Agent1_Wcw.ini", and a file directly in installDir keeps
									// "\Wcw.ini".
									destPath = srcPath.Substring(srcPath.LastIndexOf("\\"));
									if(this.cbAppType.SelectedIndex == 2)
									{
										string tmpPath = srcPath;
										tmpPath = tmpPath.Replace(this.installDir.Text, "");
										if(destPath == "\\Wcw.ini")
										{
											tmpPath = tmpPath.Replace("\\Wcw.ini", "");
											if(tmpPath.Trim() != "")
												destPath = tmpPath.Trim() + "_Wcw.ini";
										}
										if(destPath == "\\wcwfslog.txt")
										{
											tmpPath = tmpPath.Replace("\\wcwfslog.txt", "");
											if(tmpPath.Trim() != "")
												destPath = tmpPath.Trim() + "_wcwfslog.txt";
										}
										if(destPath == "\\wcwreglog.txt")
										{
											tmpPath = tmpPath.Replace("\\wcwreglog.txt", "");
											if(tmpPath.Trim() != "")
												destPath = tmpPath.Trim() + "_wcwreglog.txt";
										}
									}
									// A source that no longer exists is skipped without an entry
									// in notCopied.
									if(System.IO.File.Exists(srcPath))
									{
										System.IO.File.Copy(srcPath, outputFilePath + destPath, true);
									}
								}
								catch(Exception ex)
								{
									notCopied += "\n" + srcPath + ": " + ex.Message;
								}
							}

							// added to avoid "accessdenied" exception
							if(System.IO.File.Exists(temZipFilePath) == true)
							{
								// A failure to delete the old zip is ignored, and the compression
								// step then writes to the same path.
								try
								{
									System.IO.File.Delete(temZipFilePath);
								}
								catch{}
							}

							// create zip file
							if( (System.Environment.OSVersion.Version.Major == 5) && (System.Environment.OSVersion.Version.Minor == 0) )
							{
								// "Microsoft Windows 2000" is not able to read zip files created using the zip compression
								// therefore, using "CABLib.Compression"
								CabLib.Compress cmp = new CabLib.Compress();
								cmp.CompressFolder(outputFilePath, temZipFilePath, "", 0);
							}
							else
							{
								ZipClass.Compress(outputFilePath, temZipFilePath);
							}

							// Waits 2 seconds (1000 × 2 ms) before the working folder is cleared.
							System.Threading.Thread.Sleep(1000 * 2);

							// delete all information file generated in above directory path
							try
							{
								// Deletes only top-level files, then the folder; Directory.Delete
								// without recursion fails if anything remains, and any such
								// failure is swallowed, leaving the folder behind.
								DirectoryInfo diTmp = new DirectoryInfo(outputFilePath);
								FileInfo[] fiTmp = diTmp.GetFiles("*.*");
								foreach (FileInfo fi in fiTmp)
								{
									if(System.IO.File.Exists(fi.FullName) == true)
									{
										System.IO.File.Delete(fi.FullName);
									}
								}
								System.IO.Directory.Delete(outputFilePath);
							}
							catch{}
	
							{
								string msg;
								// Names the zip path, the support address picked by
								// IsEventTrackerPulse, and each file that could not be copied.
								msg = "Saved diagnostic data to: " + temZipFilePath + "\nPlease e-mail this to ";
								if(IsEventTrackerPulse)
								{
									msg = msg + "pulse@diagvendor.example";
								}
								else
								{
									msg = msg + "support@diagvendor.example";
								}
								if(notCopied != "")
								{
									msg = msg + "\n\nNot included:" + notCopied;
								}
								MessageBox.Show(msg, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			else if(tabControl.SelectedTab == tabPageFinish)
			{
				FinishPreBtnClick = true;
				tabControl.SelectedTab = tabPageMiddle;
			}
		}

		/// <summary>
		/// Cancel does not close the application; it minimizes and hands over to the tray icon.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

			SystemTrayNotify(false);
		}

		/// <summary>
		/// Removes temporary files before tearing down the form; if any step throws,
		/// Application.Exit is still called.
		/// </summary>
		private void ExitApp()
		{
			try
			{
				DeleteTmpFile();
				this.Dispose();
				this.Close();
				Application.Exit();
			}
			catch
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Pairs with txtSMTPPort_KeyPress, which WinForms raises after KeyDown for character keys:
		/// this handler classifies the key and KeyPress discards the character when the flag is
		/// set. Top-row and numpad digits and Backspace are allowed; any key with Shift or Alt
		/// held, such as Shift+2, is blocked.
		/// </summary>
		private void txtSMTPPort_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			nonNumberEntered = false;
			if (e.Shift || e.Alt)
			{
				nonNumberEntered = true;
			}
			else
			{
				if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
				{
					if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
					{
						if (e.KeyCode != Keys.Back)
						{
							nonNumberEntered = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Setting Handled keeps the character out of the box; keys that raise no KeyPress, such as
		/// arrows, are unaffected by the flag.
		/// </summary>
		private void txtSMTPPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(nonNumberEntered == true)
				e.Handled = true;
		}

		/// <summary>
		/// Puts the middle page into a neutral state: EventTracker-specific labels are hidden, and
		/// status, license, patch and database-file fields are blanked with status colors reset to
		/// black. enableVisibilityEtwMidPage shows these labels again.
		/// </summary>
		private void resetMidPage()
		{
			this.lblETConsoleType.Visible = false;
			etConsoleType.Text = "";
			this.installDir.Text = "";
			this.prodVersion.Text = "";

			this.lblManufactName.Text = "Manufacturer Name:";
			this.lblODBCVersion.Text = "ODBC Version:";
			this.lblProcessor.Text = "Processor:";

			// ET Agent
			this.lblETAgent.Visible = false;
			statusETAgent.Text = "";
			this.statusETAgent.ForeColor =  System.Drawing.Color.Black;

			// ET Alerter
			this.lblETAlerter.Visible = false;
			statusETAlerter.Text = "";
			this.statusETAlerter.ForeColor =  System.Drawing.Color.Black;

			// ET Receiver
			this.lblETRecvr.Visible = false;
			this.txtETRxStatus.Text = "";
			this.txtETRxStatus.ForeColor =  System.Drawing.Color.Black;
			this.txtETRxStatus.Visible = false;

			// ET Scheduler
			this.statusETSchedulr.Text = "";
			this.lblETSchedulr.Visible = false;
			this.statusETSchedulr.Text = "";
			this.statusETSchedulr.ForeColor =  System.Drawing.Color.Black;

			// ET Eventvault
			this.lblEvtVault.Visible = false;
			statusETEvtVault.Text = "";
			this.statusETEvtVault.ForeColor =  System.Drawing.Color.Black;

			// ET Reporter
			this.lblReporter.Visible = false;
			statusETReporter.Text = "";
			this.statusETReporter.ForeColor =  System.Drawing.Color.Black;

			// Correlator
			this.lblETCorrelator.Visible = false;
			statusETCorrelator.Text = "";
			this.statusETCorrelator.ForeColor =  System.Drawing.Color.Black;

			// Patch details
			this.LicCompany.Text = "";	// Company
			this.LicRegCode.Text = "";		// RegCode
			this.LicRegSecCode.Text = "";	// RegSecCode
			this.LicUser.Text = "";		// User
			this.LicRegSecCode.Visible = false;		// RegSecCode
			this.lblLicSecCode.Visible = false;		// RegSecCode
																																	
			this.txtPatchDetails.Text = "";

			// ISMART Cache Utility...
			this.lblCacheInfo.Visible = false;

			// Archive Files Info
			lblDBFiles.Text = "DB Files:";
			DNSStatus.Text = "";
			DNSStatus2.Text = "";
			DNSStatus3.Text = "";
			DNSStatus4.Text = "";
			dbFilesName.Text = "";
			DBFilesLastAccess.Text = "";
			dbFilesName1.Text = "";
			DBFilesLastAccess1.Text = "";
			dbFilesName2.Text = "";
			DBFilesLastAccess2.Text = "";
			dbFilesName3.Text = "";
			DBFilesLastAccess3.Text = "";
			dbFilesName4.Text = "";
			DBFilesLastAccess4.Text = "";
			dbFilesName5.Text = "";
			DBFilesLastAccess5.Text = "";

			// Event2Archive Info
			this.lblECFileCount.Visible = false;
			this.txtArchiveStatus.Visible = false;

			this.gbDBStatus.Text = "Database Status";
			this.gbSerStatus.Text = "Service Status";

			// search stats
			this.txtStatus.Text = "";

			this.txtELCdbTablesStat.Visible = false;
		}

		/// <summary>
		/// Shows and captions the EventTracker labels and clears their values. It clears database
		/// file rows 0 through 4 and makes DNSStatus2 and DNSStatus3 visible without clearing them,
		/// whereas resetMidPage also clears row 5 and DNSStatus2 to DNSStatus4.
		/// </summary>
		private void enableVisibilityEtwMidPage()
		{
			this.lblETConsoleType.Visible = true;
			this.lblETConsoleType.Text = "Console Type:";
			etConsoleType.Text = "";
			this.installDir.Text = "";
			this.prodVersion.Text = "";
			// ET Agent
			this.lblETAgent.Visible = true;
			this.lblETAgent.Text = "EventTracker Agent:";
			statusETAgent.Text = "";

			// ET Alerter
			this.lblETAlerter.Visible = true;
			statusETAlerter.Text = "";

			// ET Receiver
			this.lblETRecvr.Visible = true;
			this.txtETRxStatus.Text = "";
			this.txtETRxStatus.Visible = true;

			// ET Scheduler
			this.lblETSchedulr.Visible = true;
			statusETSchedulr.Text = "";

			// ET Eventvault
			this.lblEvtVault.Visible = true;
			statusETEvtVault.Text = "";

			// ET Reporter
			this.lblReporter.Visible = true;
			statusETReporter.Text = "";

			// Correlator
			this.lblETCorrelator.Visible = true;
			statusETCorrelator.Text = "";

			// Patch details
			this.LicCompany.Text = "";	// Company
			this.LicRegCode.Text = "";		// RegCode
			this.LicRegSecCode.Text = "";	// RegSecCode
			this.LicUser.Text = "";		// User
			this.LicRegSecCode.Visible = true;		// RegSecCode
			this.lblLicSecCode.Visible = true;		// RegSecCode
			this.lblLicSecCode.Text = "Secondary Code:";
		
			this.txtPatchDetails.Text = "";

			// ISMART Cache Utility...
			this.lblCacheInfo.Visible = true;

			// Archive Files Info
			this.DNSStatus.Text = "";
			DNSStatus2.Visible = true;
			DNSStatus3.Visible = true;
			dbFilesName.Text = "";
			DBFilesLastAccess.Text = "";
			dbFilesName1.Text = "";
			DBFilesLastAccess1.Text = "";
			dbFilesName2.Text = "";
			DBFilesLastAccess2.Text = "";
			dbFilesName3.Text = "";
			DBFilesLastAccess3.Text = "";
			dbFilesName4.Text = "";
			DBFilesLastAccess4.Text = "";

			// Event2Archive Info
			this.lblECFileCount.Visible = true;
			this.txtArchiveStatus.Visible = true;

			/* group Box Text */
			lblDBFiles.Text = "DB Files:";														
			this.gbSerStatus.Text = "Service Status";
			this.gbDBStatus.Text = "Database and Archive Status";
			
			/* label Text */
			this.lblManufactName.Text = "Manufacturer Name:";
			this.lblProcessor.Text = "Processor:";
			this.lblODBCVersion.Text = "ODBC Version:";
			this.lblETAgent.Text = "EventTracker Agent:";			
			this.lblETAlerter.Text = "EventTracker Alerter:";
			this.lblEvtVault.Text = "EventTracker EventVault:";
			this.lblETSchedulr.Text = "EventTracker Scheduler:";
			this.lblReporter.Text = "EventTracker Reporter:";
			this.lblETCorrelator.Text = "Event Correlator:";		
			this.lblETRecvr.Text = "EventTracker Receiver:";
		}

		/// <summary>
		/// Sets a default name and three filters; the writing happens in saveFileDlg_FileOk.
		/// </summary>
		private void btnSaveMail_Click(object sender, System.EventArgs e)
		{
			saveFileDlg.FileName = "etwSystemInfo";	
			saveFileDlg.AddExtension = true;
			saveFileDlg.Filter = "Text files (*.txt)|*.txt|Rich Text Format (*.rtf)|*.rtf|All files (*.*)|*.*";
			saveFileDlg.ShowDialog();
		}

		/// <summary>
		/// Writes the EmailMessage built when the final page was entered, then one line per
		/// attachment with relative items prefixed by installDir, then the size label. Whatever
		/// filter is picked, the content is plain text in the system default encoding.
		/// </summary>
		private void saveFileDlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string sSaveFileContent, sSaveFilePath;
			sSaveFileContent = EmailMessage;
			sSaveFilePath = saveFileDlg.FileName;

			// Display active screen message/diagnot message...
			StreamWriter sw = new StreamWriter(sSaveFilePath, false, Encoding.Default, 10000);
			sw.Write(sSaveFileContent);

			// Display attachments...
			sw.Write("Attachments");
			sw.Write("\r\n---------------------------------\r\n");
			for(int index = 0; index < this.lstAttachments.Items.Count; index++)
			{
				string tmpAttach;
				tmpAttach = "";

				string atchItem = lstAttachments.Items[index].ToString();
				if(atchItem.Contains(":\\"))
				{
					tmpAttach = lstAttachments.Items[index].ToString();
				}
				else
				{
					tmpAttach = installDir.Text + "\\" + lstAttachments.Items[index].ToString();
				}
				sw.Write(tmpAttach + "\r\n");
			}

			sw.Write(lblAttachSize.Text);
			sw.Close();
			sw.Dispose();
		}

		/// <summary>
		/// Any change of attachment option rebuilds the list through EmailAttachments.
		/// </summary>
		private void ChangeAttachmentOption(object sender, System.EventArgs e)
		{
			this.EmailAttachments();
		}

		/// <summary>
		/// Copies each listed attachment into a JalvevoSupport folder under the temp path,
		/// flattened to file names, and for WhatChanged writes the generated report there too.
		/// </summary>
		private string CompressAttachmentFiles()
		{
			string outputFilePath = "";
			string outputZipPath = "";

			// temp file in OS tmp folder to save all information in a file
			try
			{
				outputFilePath = System.IO.Path.GetTempPath();
				outputZipPath = outputFilePath;
			}
			catch(System.Security.SecurityException ex)
			{
				// If the temp path cannot be read, both paths stay empty, so the folder is created
				// as JalvevoSupport under the current directory and an empty string is returned.
				MessageBox.Show("CompressAttachmentFiles: Error in retreiving Temp Folder path\n" + ex.Message, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// GetTempPath ends with a separator, so no "\" is needed before the folder name;
			// destPath supplies its own leading "\".
			outputFilePath += "JalvevoSupport";
			
			// output directory
			System.IO.Directory.CreateDirectory(outputFilePath);

			// Add selected attachments to the mail message
			try
			{
				for(int index = 0; index < lstAttachments.Items.Count; index++)
				{
					string attach;
					attach = "";

					string destPath;
					string atchItem = lstAttachments.Items[index].ToString();
					if(atchItem.Contains(":\\"))
					{
						attach = lstAttachments.Items[index].ToString().Trim();
						if(attach.Contains("("))
						{
							attach = attach.Substring(0, attach.LastIndexOf('(')).Trim();
						}
						// The destination name is relative to the working folder and starts with
						// "\". The name changes below follow the same WhatChanged renaming as the
						// Save path.
						destPath = attach.Substring(attach.LastIndexOf("\\"));
					}
					else
					{
						string[] items;
						items = lstAttachments.Items[index].ToString().Split('(');
						attach = installDir.Text + "\\" + items[0].Trim();
						destPath = attach.Substring(attach.LastIndexOf("\\"));
						if(this.cbAppType.SelectedIndex == 2)
						{
							string tmpPath = attach;
							tmpPath = tmpPath.Replace(this.installDir.Text, "");
							if(destPath == "\\Wcw.ini")
							{
								tmpPath = tmpPath.Replace("\\Wcw.ini", "");
								if(tmpPath.Trim() != "")
									destPath = tmpPath.Trim() + "_Wcw.ini";
							}
							if(destPath == "\\wcwfslog.txt")
							{
								tmpPath = tmpPath.Replace("\\wcwfslog.txt", "");
								if(tmpPath.Trim() != "")
									destPath = tmpPath.Trim() + "_wcwfslog.txt";
							}
							if(destPath == "\\wcwreglog.txt")
							{
								tmpPath = tmpPath.Replace("\\wcwreglog.txt", "");
								if(tmpPath.Trim() != "")
									destPath = tmpPath.Trim() + "_wcwreglog.txt";
							}
						}
					}
					try
					{
						// Missing sources and copy failures are both skipped without notice.
						if(System.IO.File.Exists(attach) == true)
						{
							System.IO.File.Copy(attach, outputFilePath + destPath, true);
						}
					}
					catch{}
				}

				if(this.cbAppType.SelectedIndex == 2)
				{
					// "WhatChanged" details
					string fileDetailFilePath;
					fileDetailFilePath = outputFilePath + "\\WcFilesVerAndRegInfo.txt";
					GetWhatChangedRegistryAndFileVerInfo(fileDetailFilePath);
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show("CompressAttachmentFiles: Error\n" + ex.Message, cbInstalledProd.Text + " Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// This returns the temp folder, not a zip file. The caller is expected to compress the
			// "JalvevoSupport" folder inside it.
			return outputZipPath;
		}
	}
}
