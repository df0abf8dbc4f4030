namespace ETDiagnosticTool
{
	partial class FormMain
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageMiddle = new System.Windows.Forms.TabPage();
			this.tabPageFinish = new System.Windows.Forms.TabPage();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.trayMenu = new System.Windows.Forms.ContextMenuStrip();
			this.toolStripMenuItem1_Daily = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_TwiceDaily = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_EveryHour = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.cbInstalledProd = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbAppType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.installDir = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.prodVersion = new System.Windows.Forms.Label();
			this.lblETConsoleType = new System.Windows.Forms.Label();
			this.etConsoleType = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblOS = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.RamSize = new System.Windows.Forms.Label();
			this.lblManufactName = new System.Windows.Forms.Label();
			this.sysManufactr = new System.Windows.Forms.Label();
			this.lblProcessor = new System.Windows.Forms.Label();
			this.txtProcessor = new System.Windows.Forms.TextBox();
			this.lblODBCVersion = new System.Windows.Forms.Label();
			this.ODBCVersion = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.LicCompany = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.LicUser = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.LicRegCode = new System.Windows.Forms.Label();
			this.lblLicSecCode = new System.Windows.Forms.Label();
			this.LicRegSecCode = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.txtPatchDetails = new System.Windows.Forms.TextBox();
			this.txtProblemDescription = new System.Windows.Forms.TextBox();
			this.btnProblemDescClose = new System.Windows.Forms.Button();
			this.gbSerStatus = new System.Windows.Forms.GroupBox();
			this.lblETAgent = new System.Windows.Forms.Label();
			this.statusETAgent = new System.Windows.Forms.Label();
			this.lblETAlerter = new System.Windows.Forms.Label();
			this.statusETAlerter = new System.Windows.Forms.Label();
			this.lblETRecvr = new System.Windows.Forms.Label();
			this.txtETRxStatus = new System.Windows.Forms.TextBox();
			this.lblETSchedulr = new System.Windows.Forms.Label();
			this.statusETSchedulr = new System.Windows.Forms.Label();
			this.lblEvtVault = new System.Windows.Forms.Label();
			this.statusETEvtVault = new System.Windows.Forms.Label();
			this.lblReporter = new System.Windows.Forms.Label();
			this.statusETReporter = new System.Windows.Forms.Label();
			this.lblETCorrelator = new System.Windows.Forms.Label();
			this.statusETCorrelator = new System.Windows.Forms.Label();
			this.gbDBStatus = new System.Windows.Forms.GroupBox();
			this.lblDBFiles = new System.Windows.Forms.Label();
			this.dbFilesName = new System.Windows.Forms.Label();
			this.DBFilesLastAccess = new System.Windows.Forms.Label();
			this.dbFilesName1 = new System.Windows.Forms.Label();
			this.DBFilesLastAccess1 = new System.Windows.Forms.Label();
			this.dbFilesName2 = new System.Windows.Forms.Label();
			this.DBFilesLastAccess2 = new System.Windows.Forms.Label();
			this.dbFilesName3 = new System.Windows.Forms.Label();
			this.DBFilesLastAccess3 = new System.Windows.Forms.Label();
			this.dbFilesName4 = new System.Windows.Forms.Label();
			this.DBFilesLastAccess4 = new System.Windows.Forms.Label();
			this.dbFilesName5 = new System.Windows.Forms.Label();
			this.DBFilesLastAccess5 = new System.Windows.Forms.Label();
			this.lblCacheInfo = new System.Windows.Forms.Label();
			this.DNSStatus = new System.Windows.Forms.Label();
			this.DNSStatus2 = new System.Windows.Forms.Label();
			this.DNSStatus3 = new System.Windows.Forms.Label();
			this.DNSStatus4 = new System.Windows.Forms.Label();
			this.lblECFileCount = new System.Windows.Forms.Label();
			this.txtArchiveStatus = new System.Windows.Forms.TextBox();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.txtELCdbTablesStat = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtFromEmail = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.txtToEmail = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtCCMail = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.txtSMTPServer = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtSMTPPort = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.txtUsrNme = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.txtUsrPhne = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.lstAttachments = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.lblAttachSize = new System.Windows.Forms.Label();
			this.cbCompressAttach = new System.Windows.Forms.CheckBox();
			this.btnSend = new System.Windows.Forms.Button();
			this.btnSaveMail = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.tabControl.SuspendLayout();
			this.tabPageMiddle.SuspendLayout();
			this.tabPageFinish.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.gbSerStatus.SuspendLayout();
			this.gbDBStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageMiddle);
			this.tabControl.Controls.Add(this.tabPageFinish);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
			// 
			// tabPageMiddle
			// 
			this.tabPageMiddle.Name = "tabPageMiddle";
			this.tabPageMiddle.TabIndex = 0;
			this.tabPageMiddle.Text = "Diagnostics";
			this.tabPageMiddle.Controls.Add(this.label1);
			this.tabPageMiddle.Controls.Add(this.cbInstalledProd);
			this.tabPageMiddle.Controls.Add(this.label2);
			this.tabPageMiddle.Controls.Add(this.cbAppType);
			this.tabPageMiddle.Controls.Add(this.label3);
			this.tabPageMiddle.Controls.Add(this.installDir);
			this.tabPageMiddle.Controls.Add(this.label4);
			this.tabPageMiddle.Controls.Add(this.prodVersion);
			this.tabPageMiddle.Controls.Add(this.lblETConsoleType);
			this.tabPageMiddle.Controls.Add(this.etConsoleType);
			this.tabPageMiddle.Controls.Add(this.label5);
			this.tabPageMiddle.Controls.Add(this.lblOS);
			this.tabPageMiddle.Controls.Add(this.label6);
			this.tabPageMiddle.Controls.Add(this.RamSize);
			this.tabPageMiddle.Controls.Add(this.lblManufactName);
			this.tabPageMiddle.Controls.Add(this.sysManufactr);
			this.tabPageMiddle.Controls.Add(this.lblProcessor);
			this.tabPageMiddle.Controls.Add(this.txtProcessor);
			this.tabPageMiddle.Controls.Add(this.lblODBCVersion);
			this.tabPageMiddle.Controls.Add(this.ODBCVersion);
			this.tabPageMiddle.Controls.Add(this.label7);
			this.tabPageMiddle.Controls.Add(this.LicCompany);
			this.tabPageMiddle.Controls.Add(this.label8);
			this.tabPageMiddle.Controls.Add(this.LicUser);
			this.tabPageMiddle.Controls.Add(this.label9);
			this.tabPageMiddle.Controls.Add(this.LicRegCode);
			this.tabPageMiddle.Controls.Add(this.lblLicSecCode);
			this.tabPageMiddle.Controls.Add(this.LicRegSecCode);
			this.tabPageMiddle.Controls.Add(this.label10);
			this.tabPageMiddle.Controls.Add(this.txtPatchDetails);
			this.tabPageMiddle.Controls.Add(this.txtProblemDescription);
			this.tabPageMiddle.Controls.Add(this.btnProblemDescClose);
			this.tabPageMiddle.Controls.Add(this.gbSerStatus);
			this.tabPageMiddle.Controls.Add(this.gbDBStatus);
			// 
			// tabPageFinish
			// 
			this.tabPageFinish.Name = "tabPageFinish";
			this.tabPageFinish.TabIndex = 1;
			this.tabPageFinish.Text = "Support Mail";
			this.tabPageFinish.Controls.Add(this.label11);
			this.tabPageFinish.Controls.Add(this.txtFromEmail);
			this.tabPageFinish.Controls.Add(this.label12);
			this.tabPageFinish.Controls.Add(this.txtToEmail);
			this.tabPageFinish.Controls.Add(this.label13);
			this.tabPageFinish.Controls.Add(this.txtCCMail);
			this.tabPageFinish.Controls.Add(this.label14);
			this.tabPageFinish.Controls.Add(this.txtSubject);
			this.tabPageFinish.Controls.Add(this.label15);
			this.tabPageFinish.Controls.Add(this.txtSMTPServer);
			this.tabPageFinish.Controls.Add(this.label16);
			this.tabPageFinish.Controls.Add(this.txtSMTPPort);
			this.tabPageFinish.Controls.Add(this.label17);
			this.tabPageFinish.Controls.Add(this.txtUserName);
			this.tabPageFinish.Controls.Add(this.label18);
			this.tabPageFinish.Controls.Add(this.txtPassword);
			this.tabPageFinish.Controls.Add(this.label19);
			this.tabPageFinish.Controls.Add(this.txtUsrNme);
			this.tabPageFinish.Controls.Add(this.label20);
			this.tabPageFinish.Controls.Add(this.txtUsrPhne);
			this.tabPageFinish.Controls.Add(this.label21);
			this.tabPageFinish.Controls.Add(this.txtDesc);
			this.tabPageFinish.Controls.Add(this.label22);
			this.tabPageFinish.Controls.Add(this.txtMessage);
			this.tabPageFinish.Controls.Add(this.label23);
			this.tabPageFinish.Controls.Add(this.lstAttachments);
			this.tabPageFinish.Controls.Add(this.btnAdd);
			this.tabPageFinish.Controls.Add(this.btnRemove);
			this.tabPageFinish.Controls.Add(this.lblAttachSize);
			this.tabPageFinish.Controls.Add(this.cbCompressAttach);
			this.tabPageFinish.Controls.Add(this.btnSend);
			this.tabPageFinish.Controls.Add(this.btnSaveMail);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(880, 40);
			this.pnlButtons.Controls.Add(this.btnBack);
			this.pnlButtons.Controls.Add(this.btnCancel);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 18);
			this.label1.Text = "Product:";
			// 
			// cbInstalledProd
			// 
			this.cbInstalledProd.Location = new System.Drawing.Point(160, 10);
			this.cbInstalledProd.Name = "cbInstalledProd";
			this.cbInstalledProd.Size = new System.Drawing.Size(260, 20);
			this.cbInstalledProd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInstalledProd.SelectedIndexChanged += new System.EventHandler(this.ChangeAttachmentOption);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(150, 18);
			this.label2.Text = "Application:";
			// 
			// cbAppType
			// 
			this.cbAppType.Location = new System.Drawing.Point(160, 32);
			this.cbAppType.Name = "cbAppType";
			this.cbAppType.Size = new System.Drawing.Size(260, 20);
			this.cbAppType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAppType.Items.AddRange(new object[] { "Manager", "Agent", "WhatChanged" });
			this.cbAppType.SelectedIndexChanged += new System.EventHandler(this.ChangeAttachmentOption);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(150, 18);
			this.label3.Text = "Install Folder:";
			// 
			// installDir
			// 
			this.installDir.Location = new System.Drawing.Point(160, 54);
			this.installDir.Name = "installDir";
			this.installDir.Size = new System.Drawing.Size(260, 18);
			this.installDir.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(150, 18);
			this.label4.Text = "Version:";
			// 
			// prodVersion
			// 
			this.prodVersion.Location = new System.Drawing.Point(160, 76);
			this.prodVersion.Name = "prodVersion";
			this.prodVersion.Size = new System.Drawing.Size(260, 18);
			this.prodVersion.Text = "";
			// 
			// lblETConsoleType
			// 
			this.lblETConsoleType.Location = new System.Drawing.Point(8, 98);
			this.lblETConsoleType.Name = "lblETConsoleType";
			this.lblETConsoleType.Size = new System.Drawing.Size(150, 18);
			this.lblETConsoleType.Text = "Console Type:";
			// 
			// etConsoleType
			// 
			this.etConsoleType.Location = new System.Drawing.Point(160, 98);
			this.etConsoleType.Name = "etConsoleType";
			this.etConsoleType.Size = new System.Drawing.Size(260, 18);
			this.etConsoleType.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(150, 18);
			this.label5.Text = "Operating System:";
			// 
			// lblOS
			// 
			this.lblOS.Location = new System.Drawing.Point(160, 120);
			this.lblOS.Name = "lblOS";
			this.lblOS.Size = new System.Drawing.Size(260, 18);
			this.lblOS.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 142);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(150, 18);
			this.label6.Text = "Memory:";
			// 
			// RamSize
			// 
			this.RamSize.Location = new System.Drawing.Point(160, 142);
			this.RamSize.Name = "RamSize";
			this.RamSize.Size = new System.Drawing.Size(260, 18);
			this.RamSize.Text = "";
			// 
			// lblManufactName
			// 
			this.lblManufactName.Location = new System.Drawing.Point(8, 164);
			this.lblManufactName.Name = "lblManufactName";
			this.lblManufactName.Size = new System.Drawing.Size(150, 18);
			this.lblManufactName.Text = "Manufacturer Name:";
			// 
			// sysManufactr
			// 
			this.sysManufactr.Location = new System.Drawing.Point(160, 164);
			this.sysManufactr.Name = "sysManufactr";
			this.sysManufactr.Size = new System.Drawing.Size(260, 18);
			this.sysManufactr.Text = "";
			// 
			// lblProcessor
			// 
			this.lblProcessor.Location = new System.Drawing.Point(8, 186);
			this.lblProcessor.Name = "lblProcessor";
			this.lblProcessor.Size = new System.Drawing.Size(150, 18);
			this.lblProcessor.Text = "Processor:";
			// 
			// txtProcessor
			// 
			this.txtProcessor.Location = new System.Drawing.Point(160, 186);
			this.txtProcessor.Name = "txtProcessor";
			this.txtProcessor.Size = new System.Drawing.Size(260, 20);
			this.txtProcessor.ReadOnly = true;
			// 
			// lblODBCVersion
			// 
			this.lblODBCVersion.Location = new System.Drawing.Point(8, 208);
			this.lblODBCVersion.Name = "lblODBCVersion";
			this.lblODBCVersion.Size = new System.Drawing.Size(150, 18);
			this.lblODBCVersion.Text = "ODBC Version:";
			// 
			// ODBCVersion
			// 
			this.ODBCVersion.Location = new System.Drawing.Point(160, 208);
			this.ODBCVersion.Name = "ODBCVersion";
			this.ODBCVersion.Size = new System.Drawing.Size(260, 18);
			this.ODBCVersion.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 230);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(150, 18);
			this.label7.Text = "Company:";
			// 
			// LicCompany
			// 
			this.LicCompany.Location = new System.Drawing.Point(160, 230);
			this.LicCompany.Name = "LicCompany";
			this.LicCompany.Size = new System.Drawing.Size(260, 18);
			this.LicCompany.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 252);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(150, 18);
			this.label8.Text = "User:";
			// 
			// LicUser
			// 
			this.LicUser.Location = new System.Drawing.Point(160, 252);
			this.LicUser.Name = "LicUser";
			this.LicUser.Size = new System.Drawing.Size(260, 18);
			this.LicUser.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 274);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(150, 18);
			this.label9.Text = "Registration Code:";
			// 
			// LicRegCode
			// 
			this.LicRegCode.Location = new System.Drawing.Point(160, 274);
			this.LicRegCode.Name = "LicRegCode";
			this.LicRegCode.Size = new System.Drawing.Size(260, 18);
			this.LicRegCode.Text = "";
			// 
			// lblLicSecCode
			// 
			this.lblLicSecCode.Location = new System.Drawing.Point(8, 296);
			this.lblLicSecCode.Name = "lblLicSecCode";
			this.lblLicSecCode.Size = new System.Drawing.Size(150, 18);
			this.lblLicSecCode.Text = "Secondary Code:";
			// 
			// LicRegSecCode
			// 
			this.LicRegSecCode.Location = new System.Drawing.Point(160, 296);
			this.LicRegSecCode.Name = "LicRegSecCode";
			this.LicRegSecCode.Size = new System.Drawing.Size(260, 18);
			this.LicRegSecCode.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 318);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(150, 18);
			this.label10.Text = "Patches:";
			// 
			// txtPatchDetails
			// 
			this.txtPatchDetails.Location = new System.Drawing.Point(160, 318);
			this.txtPatchDetails.Name = "txtPatchDetails";
			this.txtPatchDetails.Size = new System.Drawing.Size(260, 60);
			this.txtPatchDetails.Multiline = true;
			this.txtPatchDetails.ReadOnly = true;
			this.txtPatchDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// txtProblemDescription
			// 
			this.txtProblemDescription.Location = new System.Drawing.Point(8, 384);
			this.txtProblemDescription.Name = "txtProblemDescription";
			this.txtProblemDescription.Size = new System.Drawing.Size(390, 60);
			this.txtProblemDescription.Multiline = true;
			this.txtProblemDescription.Visible = false;
			// 
			// btnProblemDescClose
			// 
			this.btnProblemDescClose.Location = new System.Drawing.Point(400, 384);
			this.btnProblemDescClose.Name = "btnProblemDescClose";
			this.btnProblemDescClose.Size = new System.Drawing.Size(20, 20);
			this.btnProblemDescClose.Text = "X";
			this.btnProblemDescClose.Visible = false;
			this.btnProblemDescClose.Click += new System.EventHandler(this.btnProblemDescClose_Click);
			// 
			// gbSerStatus
			// 
			this.gbSerStatus.Location = new System.Drawing.Point(440, 6);
			this.gbSerStatus.Name = "gbSerStatus";
			this.gbSerStatus.Size = new System.Drawing.Size(420, 180);
			this.gbSerStatus.Text = "Service Status";
			this.gbSerStatus.Controls.Add(this.lblETAgent);
			this.gbSerStatus.Controls.Add(this.statusETAgent);
			this.gbSerStatus.Controls.Add(this.lblETAlerter);
			this.gbSerStatus.Controls.Add(this.statusETAlerter);
			this.gbSerStatus.Controls.Add(this.lblETRecvr);
			this.gbSerStatus.Controls.Add(this.txtETRxStatus);
			this.gbSerStatus.Controls.Add(this.lblETSchedulr);
			this.gbSerStatus.Controls.Add(this.statusETSchedulr);
			this.gbSerStatus.Controls.Add(this.lblEvtVault);
			this.gbSerStatus.Controls.Add(this.statusETEvtVault);
			this.gbSerStatus.Controls.Add(this.lblReporter);
			this.gbSerStatus.Controls.Add(this.statusETReporter);
			this.gbSerStatus.Controls.Add(this.lblETCorrelator);
			this.gbSerStatus.Controls.Add(this.statusETCorrelator);
			// 
			// lblETAgent
			// 
			this.lblETAgent.Location = new System.Drawing.Point(8, 20);
			this.lblETAgent.Name = "lblETAgent";
			this.lblETAgent.Size = new System.Drawing.Size(175, 18);
			this.lblETAgent.Text = "";
			// 
			// statusETAgent
			// 
			this.statusETAgent.Location = new System.Drawing.Point(190, 20);
			this.statusETAgent.Name = "statusETAgent";
			this.statusETAgent.Size = new System.Drawing.Size(220, 18);
			this.statusETAgent.Text = "";
			// 
			// lblETAlerter
			// 
			this.lblETAlerter.Location = new System.Drawing.Point(8, 42);
			this.lblETAlerter.Name = "lblETAlerter";
			this.lblETAlerter.Size = new System.Drawing.Size(175, 18);
			this.lblETAlerter.Text = "";
			// 
			// statusETAlerter
			// 
			this.statusETAlerter.Location = new System.Drawing.Point(190, 42);
			this.statusETAlerter.Name = "statusETAlerter";
			this.statusETAlerter.Size = new System.Drawing.Size(220, 18);
			this.statusETAlerter.Text = "";
			// 
			// lblETRecvr
			// 
			this.lblETRecvr.Location = new System.Drawing.Point(8, 64);
			this.lblETRecvr.Name = "lblETRecvr";
			this.lblETRecvr.Size = new System.Drawing.Size(175, 18);
			this.lblETRecvr.Text = "";
			// 
			// txtETRxStatus
			// 
			this.txtETRxStatus.Location = new System.Drawing.Point(190, 64);
			this.txtETRxStatus.Name = "txtETRxStatus";
			this.txtETRxStatus.Size = new System.Drawing.Size(220, 20);
			this.txtETRxStatus.ReadOnly = true;
			// 
			// lblETSchedulr
			// 
			this.lblETSchedulr.Location = new System.Drawing.Point(8, 86);
			this.lblETSchedulr.Name = "lblETSchedulr";
			this.lblETSchedulr.Size = new System.Drawing.Size(175, 18);
			this.lblETSchedulr.Text = "";
			// 
			// statusETSchedulr
			// 
			this.statusETSchedulr.Location = new System.Drawing.Point(190, 86);
			this.statusETSchedulr.Name = "statusETSchedulr";
			this.statusETSchedulr.Size = new System.Drawing.Size(220, 18);
			this.statusETSchedulr.Text = "";
			// 
			// lblEvtVault
			// 
			this.lblEvtVault.Location = new System.Drawing.Point(8, 108);
			this.lblEvtVault.Name = "lblEvtVault";
			this.lblEvtVault.Size = new System.Drawing.Size(175, 18);
			this.lblEvtVault.Text = "";
			// 
			// statusETEvtVault
			// 
			this.statusETEvtVault.Location = new System.Drawing.Point(190, 108);
			this.statusETEvtVault.Name = "statusETEvtVault";
			this.statusETEvtVault.Size = new System.Drawing.Size(220, 18);
			this.statusETEvtVault.Text = "";
			// 
			// lblReporter
			// 
			this.lblReporter.Location = new System.Drawing.Point(8, 130);
			this.lblReporter.Name = "lblReporter";
			this.lblReporter.Size = new System.Drawing.Size(175, 18);
			this.lblReporter.Text = "";
			// 
			// statusETReporter
			// 
			this.statusETReporter.Location = new System.Drawing.Point(190, 130);
			this.statusETReporter.Name = "statusETReporter";
			this.statusETReporter.Size = new System.Drawing.Size(220, 18);
			this.statusETReporter.Text = "";
			// 
			// lblETCorrelator
			// 
			this.lblETCorrelator.Location = new System.Drawing.Point(8, 152);
			this.lblETCorrelator.Name = "lblETCorrelator";
			this.lblETCorrelator.Size = new System.Drawing.Size(175, 18);
			this.lblETCorrelator.Text = "";
			// 
			// statusETCorrelator
			// 
			this.statusETCorrelator.Location = new System.Drawing.Point(190, 152);
			this.statusETCorrelator.Name = "statusETCorrelator";
			this.statusETCorrelator.Size = new System.Drawing.Size(220, 18);
			this.statusETCorrelator.Text = "";
			// 
			// gbDBStatus
			// 
			this.gbDBStatus.Location = new System.Drawing.Point(440, 192);
			this.gbDBStatus.Name = "gbDBStatus";
			this.gbDBStatus.Size = new System.Drawing.Size(420, 300);
			this.gbDBStatus.Text = "Database Status";
			this.gbDBStatus.Controls.Add(this.lblDBFiles);
			this.gbDBStatus.Controls.Add(this.dbFilesName);
			this.gbDBStatus.Controls.Add(this.DBFilesLastAccess);
			this.gbDBStatus.Controls.Add(this.dbFilesName1);
			this.gbDBStatus.Controls.Add(this.DBFilesLastAccess1);
			this.gbDBStatus.Controls.Add(this.dbFilesName2);
			this.gbDBStatus.Controls.Add(this.DBFilesLastAccess2);
			this.gbDBStatus.Controls.Add(this.dbFilesName3);
			this.gbDBStatus.Controls.Add(this.DBFilesLastAccess3);
			this.gbDBStatus.Controls.Add(this.dbFilesName4);
			this.gbDBStatus.Controls.Add(this.DBFilesLastAccess4);
			this.gbDBStatus.Controls.Add(this.dbFilesName5);
			this.gbDBStatus.Controls.Add(this.DBFilesLastAccess5);
			this.gbDBStatus.Controls.Add(this.lblCacheInfo);
			this.gbDBStatus.Controls.Add(this.DNSStatus);
			this.gbDBStatus.Controls.Add(this.DNSStatus2);
			this.gbDBStatus.Controls.Add(this.DNSStatus3);
			this.gbDBStatus.Controls.Add(this.DNSStatus4);
			this.gbDBStatus.Controls.Add(this.lblECFileCount);
			this.gbDBStatus.Controls.Add(this.txtArchiveStatus);
			this.gbDBStatus.Controls.Add(this.txtStatus);
			this.gbDBStatus.Controls.Add(this.txtELCdbTablesStat);
			// 
			// lblDBFiles
			// 
			this.lblDBFiles.Location = new System.Drawing.Point(8, 20);
			this.lblDBFiles.Name = "lblDBFiles";
			this.lblDBFiles.Size = new System.Drawing.Size(400, 18);
			this.lblDBFiles.Text = "DB Files:";
			// 
			// dbFilesName
			// 
			this.dbFilesName.Location = new System.Drawing.Point(8, 40);
			this.dbFilesName.Name = "dbFilesName";
			this.dbFilesName.Size = new System.Drawing.Size(200, 18);
			this.dbFilesName.Text = "";
			// 
			// DBFilesLastAccess
			// 
			this.DBFilesLastAccess.Location = new System.Drawing.Point(210, 40);
			this.DBFilesLastAccess.Name = "DBFilesLastAccess";
			this.DBFilesLastAccess.Size = new System.Drawing.Size(200, 18);
			this.DBFilesLastAccess.Text = "";
			// 
			// dbFilesName1
			// 
			this.dbFilesName1.Location = new System.Drawing.Point(8, 60);
			this.dbFilesName1.Name = "dbFilesName1";
			this.dbFilesName1.Size = new System.Drawing.Size(200, 18);
			this.dbFilesName1.Text = "";
			// 
			// DBFilesLastAccess1
			// 
			this.DBFilesLastAccess1.Location = new System.Drawing.Point(210, 60);
			this.DBFilesLastAccess1.Name = "DBFilesLastAccess1";
			this.DBFilesLastAccess1.Size = new System.Drawing.Size(200, 18);
			this.DBFilesLastAccess1.Text = "";
			// 
			// dbFilesName2
			// 
			this.dbFilesName2.Location = new System.Drawing.Point(8, 80);
			this.dbFilesName2.Name = "dbFilesName2";
			this.dbFilesName2.Size = new System.Drawing.Size(200, 18);
			this.dbFilesName2.Text = "";
			// 
			// DBFilesLastAccess2
			// 
			this.DBFilesLastAccess2.Location = new System.Drawing.Point(210, 80);
			this.DBFilesLastAccess2.Name = "DBFilesLastAccess2";
			this.DBFilesLastAccess2.Size = new System.Drawing.Size(200, 18);
			this.DBFilesLastAccess2.Text = "";
			// 
			// dbFilesName3
			// 
			this.dbFilesName3.Location = new System.Drawing.Point(8, 100);
			this.dbFilesName3.Name = "dbFilesName3";
			this.dbFilesName3.Size = new System.Drawing.Size(200, 18);
			this.dbFilesName3.Text = "";
			// 
			// DBFilesLastAccess3
			// 
			this.DBFilesLastAccess3.Location = new System.Drawing.Point(210, 100);
			this.DBFilesLastAccess3.Name = "DBFilesLastAccess3";
			this.DBFilesLastAccess3.Size = new System.Drawing.Size(200, 18);
			this.DBFilesLastAccess3.Text = "";
			// 
			// dbFilesName4
			// 
			this.dbFilesName4.Location = new System.Drawing.Point(8, 120);
			this.dbFilesName4.Name = "dbFilesName4";
			this.dbFilesName4.Size = new System.Drawing.Size(200, 18);
			this.dbFilesName4.Text = "";
			// 
			// DBFilesLastAccess4
			// 
			this.DBFilesLastAccess4.Location = new System.Drawing.Point(210, 120);
			this.DBFilesLastAccess4.Name = "DBFilesLastAccess4";
			this.DBFilesLastAccess4.Size = new System.Drawing.Size(200, 18);
			this.DBFilesLastAccess4.Text = "";
			// 
			// dbFilesName5
			// 
			this.dbFilesName5.Location = new System.Drawing.Point(8, 140);
			this.dbFilesName5.Name = "dbFilesName5";
			this.dbFilesName5.Size = new System.Drawing.Size(200, 18);
			this.dbFilesName5.Text = "";
			// 
			// DBFilesLastAccess5
			// 
			this.DBFilesLastAccess5.Location = new System.Drawing.Point(210, 140);
			this.DBFilesLastAccess5.Name = "DBFilesLastAccess5";
			this.DBFilesLastAccess5.Size = new System.Drawing.Size(200, 18);
			this.DBFilesLastAccess5.Text = "";
			// 
			// lblCacheInfo
			// 
			this.lblCacheInfo.Location = new System.Drawing.Point(8, 160);
			this.lblCacheInfo.Name = "lblCacheInfo";
			this.lblCacheInfo.Size = new System.Drawing.Size(400, 18);
			this.lblCacheInfo.Text = "Report data cache:";
			// 
			// DNSStatus
			// 
			this.DNSStatus.Location = new System.Drawing.Point(8, 180);
			this.DNSStatus.Name = "DNSStatus";
			this.DNSStatus.Size = new System.Drawing.Size(400, 18);
			this.DNSStatus.Text = "";
			// 
			// DNSStatus2
			// 
			this.DNSStatus2.Location = new System.Drawing.Point(8, 200);
			this.DNSStatus2.Name = "DNSStatus2";
			this.DNSStatus2.Size = new System.Drawing.Size(400, 18);
			this.DNSStatus2.Text = "";
			// 
			// DNSStatus3
			// 
			this.DNSStatus3.Location = new System.Drawing.Point(8, 220);
			this.DNSStatus3.Name = "DNSStatus3";
			this.DNSStatus3.Size = new System.Drawing.Size(400, 18);
			this.DNSStatus3.Text = "";
			// 
			// DNSStatus4
			// 
			this.DNSStatus4.Location = new System.Drawing.Point(8, 240);
			this.DNSStatus4.Name = "DNSStatus4";
			this.DNSStatus4.Size = new System.Drawing.Size(400, 18);
			this.DNSStatus4.Text = "";
			// 
			// lblECFileCount
			// 
			this.lblECFileCount.Location = new System.Drawing.Point(8, 260);
			this.lblECFileCount.Name = "lblECFileCount";
			this.lblECFileCount.Size = new System.Drawing.Size(150, 18);
			this.lblECFileCount.Text = "Archive Files:";
			// 
			// txtArchiveStatus
			// 
			this.txtArchiveStatus.Location = new System.Drawing.Point(160, 260);
			this.txtArchiveStatus.Name = "txtArchiveStatus";
			this.txtArchiveStatus.Size = new System.Drawing.Size(250, 20);
			this.txtArchiveStatus.ReadOnly = true;
			// 
			// txtStatus
			// 
			this.txtStatus.Location = new System.Drawing.Point(8, 284);
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.Size = new System.Drawing.Size(400, 20);
			this.txtStatus.ReadOnly = true;
			// 
			// txtELCdbTablesStat
			// 
			this.txtELCdbTablesStat.Location = new System.Drawing.Point(8, 308);
			this.txtELCdbTablesStat.Name = "txtELCdbTablesStat";
			this.txtELCdbTablesStat.Size = new System.Drawing.Size(400, 20);
			this.txtELCdbTablesStat.ReadOnly = true;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 10);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(120, 18);
			this.label11.Text = "From:";
			// 
			// txtFromEmail
			// 
			this.txtFromEmail.Location = new System.Drawing.Point(130, 10);
			this.txtFromEmail.Name = "txtFromEmail";
			this.txtFromEmail.Size = new System.Drawing.Size(300, 20);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 32);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(120, 18);
			this.label12.Text = "To:";
			// 
			// txtToEmail
			// 
			this.txtToEmail.Location = new System.Drawing.Point(130, 32);
			this.txtToEmail.Name = "txtToEmail";
			this.txtToEmail.Size = new System.Drawing.Size(300, 20);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 54);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 18);
			this.label13.Text = "CC:";
			// 
			// txtCCMail
			// 
			this.txtCCMail.Location = new System.Drawing.Point(130, 54);
			this.txtCCMail.Name = "txtCCMail";
			this.txtCCMail.Size = new System.Drawing.Size(300, 20);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 76);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(120, 18);
			this.label14.Text = "Subject:";
			// 
			// txtSubject
			// 
			this.txtSubject.Location = new System.Drawing.Point(130, 76);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.Size = new System.Drawing.Size(300, 20);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 98);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(120, 18);
			this.label15.Text = "SMTP Server:";
			// 
			// txtSMTPServer
			// 
			this.txtSMTPServer.Location = new System.Drawing.Point(130, 98);
			this.txtSMTPServer.Name = "txtSMTPServer";
			this.txtSMTPServer.Size = new System.Drawing.Size(300, 20);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 120);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(120, 18);
			this.label16.Text = "SMTP Port:";
			// 
			// txtSMTPPort
			// 
			this.txtSMTPPort.Location = new System.Drawing.Point(130, 120);
			this.txtSMTPPort.Name = "txtSMTPPort";
			this.txtSMTPPort.Size = new System.Drawing.Size(80, 20);
			this.txtSMTPPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSMTPPort_KeyDown);
			this.txtSMTPPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSMTPPort_KeyPress);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 142);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(120, 18);
			this.label17.Text = "User Name:";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(130, 142);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(300, 20);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 164);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(120, 18);
			this.label18.Text = "Password:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(130, 164);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(300, 20);
			this.txtPassword.PasswordChar = '*';
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 186);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(120, 18);
			this.label19.Text = "Your Name:";
			// 
			// txtUsrNme
			// 
			this.txtUsrNme.Location = new System.Drawing.Point(130, 186);
			this.txtUsrNme.Name = "txtUsrNme";
			this.txtUsrNme.Size = new System.Drawing.Size(300, 20);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 208);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(120, 18);
			this.label20.Text = "Phone No:";
			// 
			// txtUsrPhne
			// 
			this.txtUsrPhne.Location = new System.Drawing.Point(130, 208);
			this.txtUsrPhne.Name = "txtUsrPhne";
			this.txtUsrPhne.Size = new System.Drawing.Size(300, 20);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 230);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(120, 18);
			this.label21.Text = "Problem:";
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(130, 230);
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.Size = new System.Drawing.Size(300, 60);
			this.txtDesc.Multiline = true;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 296);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(120, 18);
			this.label22.Text = "Message:";
			// 
			// txtMessage
			// 
			this.txtMessage.Location = new System.Drawing.Point(130, 296);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(300, 120);
			this.txtMessage.Multiline = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(450, 10);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(200, 18);
			this.label23.Text = "Attachments:";
			// 
			// lstAttachments
			// 
			this.lstAttachments.Location = new System.Drawing.Point(450, 30);
			this.lstAttachments.Name = "lstAttachments";
			this.lstAttachments.Size = new System.Drawing.Size(400, 200);
			this.lstAttachments.HorizontalScrollbar = true;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(450, 236);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 24);
			this.btnAdd.Text = "&Add...";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(536, 236);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 24);
			this.btnRemove.Text = "&Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// lblAttachSize
			// 
			this.lblAttachSize.Location = new System.Drawing.Point(450, 326);
			this.lblAttachSize.Name = "lblAttachSize";
			this.lblAttachSize.Size = new System.Drawing.Size(400, 18);
			this.lblAttachSize.Text = "Attachment Size:  0 B";
			// 
			// cbCompressAttach
			// 
			this.cbCompressAttach.Location = new System.Drawing.Point(450, 266);
			this.cbCompressAttach.Name = "cbCompressAttach";
			this.cbCompressAttach.Size = new System.Drawing.Size(300, 20);
			this.cbCompressAttach.Text = "Compress attachments before sending";
			this.cbCompressAttach.CheckedChanged += new System.EventHandler(this.ChangeAttachmentOption);
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(450, 296);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(100, 24);
			this.btnSend.Text = "Se&nd";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnSaveMail
			// 
			this.btnSaveMail.Location = new System.Drawing.Point(556, 296);
			this.btnSaveMail.Name = "btnSaveMail";
			this.btnSaveMail.Size = new System.Drawing.Size(100, 24);
			this.btnSaveMail.Text = "Save &Mail";
			this.btnSaveMail.Click += new System.EventHandler(this.btnSaveMail_Click);
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point(680, 8);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(90, 24);
			this.btnBack.Text = "Save";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(776, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 24);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dlgOpenFile
			// 
			this.dlgOpenFile.Title = "Attach a file";
			this.dlgOpenFile.FileOk += new System.ComponentModel.CancelEventHandler(this.dlgOpenFile_FileOk);
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDlg_FileOk);
			// 
			// trayMenu
			// 
			this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripMenuItem1_Daily, this.toolStripMenuItem1_TwiceDaily, this.toolStripMenuItem1_EveryHour, this.toolStripMenuItemExit });
			this.trayMenu.Name = "trayMenu";
			// 
			// toolStripMenuItem1_Daily
			// 
			this.toolStripMenuItem1_Daily.Name = "toolStripMenuItem1_Daily";
			this.toolStripMenuItem1_Daily.Text = "Run &Daily";
			this.toolStripMenuItem1_Daily.Click += new System.EventHandler(this.toolStripMenuItem_Frequency_Click);
			// 
			// toolStripMenuItem1_TwiceDaily
			// 
			this.toolStripMenuItem1_TwiceDaily.Name = "toolStripMenuItem1_TwiceDaily";
			this.toolStripMenuItem1_TwiceDaily.Text = "Run &Twice Daily";
			this.toolStripMenuItem1_TwiceDaily.Click += new System.EventHandler(this.toolStripMenuItem_Frequency_Click);
			// 
			// toolStripMenuItem1_EveryHour
			// 
			this.toolStripMenuItem1_EveryHour.Name = "toolStripMenuItem1_EveryHour";
			this.toolStripMenuItem1_EveryHour.Text = "Run Every &Hour";
			this.toolStripMenuItem1_EveryHour.Click += new System.EventHandler(this.toolStripMenuItem_Frequency_Click);
			// 
			// toolStripMenuItemExit
			// 
			this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
			this.toolStripMenuItemExit.Text = "E&xit";
			this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItem_Exit_Click);
			// 
			// Timer1
			// 
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenuStrip = this.trayMenu;
			this.trayIcon.Icon = System.Drawing.SystemIcons.Information;
			this.trayIcon.Text = "EventTracker Diagnostics";
			this.trayIcon.DoubleClick += new System.EventHandler(this.trayIcon_DoubleClick);
			// 
			// FormMain
			// 
			this.ClientSize = new System.Drawing.Size(880, 600);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.pnlButtons);
			this.Name = "FormMain";
			this.Text = "EventTracker Diagnostics";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.gbDBStatus.ResumeLayout(false);
			this.gbSerStatus.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.tabPageFinish.ResumeLayout(false);
			this.tabPageMiddle.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageMiddle;
		private System.Windows.Forms.TabPage tabPageFinish;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.OpenFileDialog dlgOpenFile;
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
		private System.Windows.Forms.ContextMenuStrip trayMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_Daily;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_TwiceDaily;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_EveryHour;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbInstalledProd;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbAppType;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label installDir;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label prodVersion;
		private System.Windows.Forms.Label lblETConsoleType;
		private System.Windows.Forms.Label etConsoleType;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblOS;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label RamSize;
		private System.Windows.Forms.Label lblManufactName;
		private System.Windows.Forms.Label sysManufactr;
		private System.Windows.Forms.Label lblProcessor;
		private System.Windows.Forms.TextBox txtProcessor;
		private System.Windows.Forms.Label lblODBCVersion;
		private System.Windows.Forms.Label ODBCVersion;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label LicCompany;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label LicUser;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label LicRegCode;
		private System.Windows.Forms.Label lblLicSecCode;
		private System.Windows.Forms.Label LicRegSecCode;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtPatchDetails;
		private System.Windows.Forms.TextBox txtProblemDescription;
		private System.Windows.Forms.Button btnProblemDescClose;
		private System.Windows.Forms.GroupBox gbSerStatus;
		private System.Windows.Forms.Label lblETAgent;
		private System.Windows.Forms.Label statusETAgent;
		private System.Windows.Forms.Label lblETAlerter;
		private System.Windows.Forms.Label statusETAlerter;
		private System.Windows.Forms.Label lblETRecvr;
		private System.Windows.Forms.TextBox txtETRxStatus;
		private System.Windows.Forms.Label lblETSchedulr;
		private System.Windows.Forms.Label statusETSchedulr;
		private System.Windows.Forms.Label lblEvtVault;
		private System.Windows.Forms.Label statusETEvtVault;
		private System.Windows.Forms.Label lblReporter;
		private System.Windows.Forms.Label statusETReporter;
		private System.Windows.Forms.Label lblETCorrelator;
		private System.Windows.Forms.Label statusETCorrelator;
		private System.Windows.Forms.GroupBox gbDBStatus;
		private System.Windows.Forms.Label lblDBFiles;
		private System.Windows.Forms.Label dbFilesName;
		private System.Windows.Forms.Label DBFilesLastAccess;
		private System.Windows.Forms.Label dbFilesName1;
		private System.Windows.Forms.Label DBFilesLastAccess1;
		private System.Windows.Forms.Label dbFilesName2;
		private System.Windows.Forms.Label DBFilesLastAccess2;
		private System.Windows.Forms.Label dbFilesName3;
		private System.Windows.Forms.Label DBFilesLastAccess3;
		private System.Windows.Forms.Label dbFilesName4;
		private System.Windows.Forms.Label DBFilesLastAccess4;
		private System.Windows.Forms.Label dbFilesName5;
		private System.Windows.Forms.Label DBFilesLastAccess5;
		private System.Windows.Forms.Label lblCacheInfo;
		private System.Windows.Forms.Label DNSStatus;
		private System.Windows.Forms.Label DNSStatus2;
		private System.Windows.Forms.Label DNSStatus3;
		private System.Windows.Forms.Label DNSStatus4;
		private System.Windows.Forms.Label lblECFileCount;
		private System.Windows.Forms.TextBox txtArchiveStatus;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.TextBox txtELCdbTablesStat;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtFromEmail;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtToEmail;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtCCMail;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtSMTPServer;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtSMTPPort;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox txtUsrNme;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox txtUsrPhne;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.ListBox lstAttachments;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Label lblAttachSize;
		private System.Windows.Forms.CheckBox cbCompressAttach;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.Button btnSaveMail;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Timer Timer1;
		private System.Windows.Forms.NotifyIcon trayIcon;
	}
}
