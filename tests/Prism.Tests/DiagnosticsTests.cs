/*
 * Tests the diagnostics form by calling its private handlers and reading its private fields
 * through reflection. Each test gets a fresh instance, whose constructor builds a fake install
 * folder and rewrites the product's registry keys. It also starts a timer that answers message
 * boxes and file dialogs and records their text, so that handlers which open modal dialogs return.
 * Tests then check labels, saved files, registry values and the transcript of a one-message SMTP
 * server. Dispose stops the timer and disposes the form if the test has not already done so.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ETDiagnosticTool;
using Microsoft.Win32;
using Xunit;

namespace Prism.Tests
{
    public class DiagnosticsTests : IDisposable
    {
        /// <summary>
        /// Selects non-public instance members, which is how every private field and handler here
        /// is reached.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly string install = TestDb.Folder("diagnostics");
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread even inside a modal dialog's message loop. This
        /// lets Answer close dialogs that would otherwise block the test.
        /// </summary>
        private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// Set just before a click that opens the save dialog. Answer types fileName into the
        /// dialog and then clears this field, so the dialog is answered only once.
        /// </summary>
        private FileDialog fileDialog;
        private string fileName;
        private readonly FormMain form;

        public DiagnosticsTests()
        {
            Directory.CreateDirectory(Path.Combine(install, "Logs"));
            Directory.CreateDirectory(Path.Combine(install, "Common"));
            // 1536 one-byte characters, which the form shows as 1.50 KB; trace.txt holds 5 bytes.
            File.WriteAllText(Path.Combine(install, "Logs", "manager.log"), new string('x', 1536));
            File.WriteAllText(Path.Combine(install, "Logs", "trace.txt"), "trace");
            File.WriteAllText(Path.Combine(install, "Common", "issdbv3.mdb"), "");
            // Clears keys left by an earlier test; false means no error when the key is missing.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Prism Microsystems", false);
            RegistryKey manager = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Prism Microsystems\EventTracker\Manager");
            // The install folder and version labels are checked against these values.
            manager.SetValue("INSTALLPATH", install);
            manager.SetValue("Version", "7.2");
            RegistryKey licence = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RJ Designs\RedRegistration\Prism Microsystems\EventTracker Manager");
            // The licence label and the saved system information are checked against this company
            // value.
            licence.SetValue("Company", "Acme");
            licence.SetValue("User", "ops");
            answerer.Tick += Answer;
            // Started before the form exists, so dialogs opened while it is built are also
            // answered.
            answerer.Start();
            form = new FormMain(false);
        }

        public void Dispose()
        {
            answerer.Stop();
            // TrayFrequencyAndExit disposes the form itself through its Exit handler.
            if (!form.IsDisposed)
                form.Dispose();
        }

        /// <summary>
        /// Answers message boxes (recording their text) and the file dialog with fileName.
        /// </summary>
        private void Answer(object sender, EventArgs e)
        {
            // Copied first, since closing a dialog changes OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                // The message box and file dialog are found by the private type, field and method
                // names of the WinForms implementation in use.
                if (open.GetType().Name == "MessageBoxForm")
                {
                    messages.Add((string)open.GetType().GetField("msgbox_text", Private).GetValue(open));
                    // Setting DialogResult closes the modal box as if Yes had been pressed.
                    open.DialogResult = DialogResult.Yes;
                }
                else if (open.GetType().Name == "DialogForm" && fileDialog != null)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(fileDialog)).Text = fileName;
                    // Runs the dialog's own Save button handler, which accepts the typed name and
                    // closes the dialog.
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Private).Invoke(fileDialog, new object[] { null, EventArgs.Empty });
                    fileDialog = null;
                }
            }
        }

        private T Get<T>(string field)
        {
            // GetField returns null for a name FormMain lacks, which ends in a
            // NullReferenceException. Renaming a form field therefore breaks every test that reads
            // it.
            return (T)typeof(FormMain).GetField(field, Private).GetValue(form);
        }

        private object Call(string method, params object[] args)
        {
            // Exceptions thrown by the handler arrive wrapped in TargetInvocationException.
            return typeof(FormMain).GetMethod(method, Private).Invoke(form, args);
        }

        private void Click(string handler)
        {
            Call(handler, form, EventArgs.Empty);
        }

        private void OpenMailPage()
        {
            form.Show();
            // The finish page holds the mail fields, the attachment list and the save dialog.
            Get<TabControl>("tabControl").SelectedTab = Get<TabPage>("tabPageFinish");
        }

        [Fact]
        public void DiagnosticsPageIsFilledFromTheRegistryAndTheInstallFolder()
        {
            // Showing the form runs Load, which fills the labels from the registry and the install
            // folder. The test expects no agent and no Access driver on the test machine.
            form.Show();
            Assert.Equal(install, Get<Label>("installDir").Text);
            Assert.Equal("7.2", Get<Label>("prodVersion").Text);
            Assert.Equal("Acme", Get<Label>("LicCompany").Text);
            Assert.Equal("issdbv3.mdb", Get<Label>("dbFilesName").Text);
            Assert.Equal("Not Installed", Get<Label>("statusETAgent").Text);
            Assert.Equal("MS Access Driver is not found!", Get<Label>("ODBCVersion").Text);
            Assert.False(Get<bool>("IsEventTrackerPulse"));

            // With the product keys gone, InitMidPage is expected to return false and hide the
            // agent label.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Prism Microsystems", false);
            Assert.False((bool)Call("InitMidPage"));
            Assert.False(Get<Label>("lblETAgent").Visible);
        }

        [Fact]
        public void SaveAsksForADescriptionThenWritesTheZip()
        {
            OpenMailPage();
            // From the finish page the back handler returns to the middle page. Clicked there, it
            // keeps the description box shown, puts a prompt into the box when it is empty, and
            // saves through the dialog once there is text.
            Click("btnBack_Click");
            Assert.Same(Get<TabPage>("tabPageMiddle"), Get<TabControl>("tabControl").SelectedTab);
            TextBox description = Get<TextBox>("txtProblemDescription");
            Click("btnBack_Click");
            Assert.True(description.Visible);
            Click("btnBack_Click");
            Assert.True(description.Visible);
            description.Text = "";
            Click("btnBack_Click");
            Assert.StartsWith("Please provide", description.Text);

            description.Text = "Reports stopped";
            string zip = Path.Combine(install, "out", "JalvevoProductInfo.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            fileDialog = Get<SaveFileDialog>("saveFileDlg");
            fileName = zip;
            Click("btnBack_Click");
            // A successful save shows exactly one message.
            Assert.StartsWith("Saved diagnostic data to: ", messages.Single());
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                // The zip holds the product information text and every file in Logs.
                Assert.Equal(new[] { "JalvevoProductInfo.txt", "manager.log", "trace.txt" }, archive.Entries.Select(entry => entry.Name).OrderBy(name => name));
                string info = new StreamReader(archive.GetEntry("JalvevoProductInfo.txt").Open()).ReadToEnd();
                Assert.StartsWith("Problem Description:\r\n---------------------------------\r\nReports stopped", info);
                Assert.Contains("Install Folder: " + install, info);
            }

            Click("btnBack_Click");
            description.Text = "Locked log";
            fileDialog = Get<SaveFileDialog>("saveFileDlg");
            fileName = zip = Path.Combine(install, "out", "locked.zip");
            // Holding manager.log open with no sharing makes it unreadable. The file must then be
            // left out of the zip and named under "Not included" in the latest message.
            using (File.Open(Path.Combine(install, "Logs", "manager.log"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Click("btnBack_Click");
            Assert.Contains("Not included:\n" + install + "\\Logs\\manager.log", messages.Last());
            using (ZipArchive archive = ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "JalvevoProductInfo.txt", "trace.txt" }, archive.Entries.Select(entry => entry.Name).OrderBy(name => name));
        }

        [Fact]
        public void SystemInformationIsSavedAsText()
        {
            OpenMailPage();
            string saved = Path.Combine(install, "info.txt");
            // FileName is preset and FileOk is called directly, so no dialog opens.
            Get<SaveFileDialog>("saveFileDlg").FileName = saved;
            Call("saveFileDlg_FileOk", form, new System.ComponentModel.CancelEventArgs());
            string text = File.ReadAllText(saved);
            Assert.Contains("Company: Acme", text);
            // Each attachment is listed with its full path and size; 1536 / 1024 gives 1.50 KB.
            Assert.Contains(install + "\\Logs\\manager.log (1.50 KB)\r\n", text);
            Assert.EndsWith("Attachment Size:  1.50 KB", text);
        }

        [Fact]
        public void AttachmentsKeepTheSizeTotalAndCompress()
        {
            OpenMailPage();
            ListBox attachments = Get<ListBox>("lstAttachments");
            // The list shows paths relative to the install folder. 1536 B reads as 1.50 KB, and 5
            // B stays in bytes.
            Assert.Equal(new object[] { "Logs\\manager.log (1.50 KB)", "Logs\\trace.txt (5 B)" }, attachments.Items.Cast<object>());
            string extra = Path.Combine(install, "extra.txt");
            File.WriteAllText(extra, new string('y', 100));
            Get<OpenFileDialog>("dlgOpenFile").FileName = extra;
            Call("dlgOpenFile_FileOk", form, new System.ComponentModel.CancelEventArgs());
            Assert.Equal("extra.txt (100 B)", attachments.Items[2]);
            // 1536 + 5 + 100 = 1641 bytes, and 1641 / 1024 is about 1.60 KB.
            Assert.Equal("Attachment Size:  1.60 KB", Get<Label>("lblAttachSize").Text);

            attachments.SelectedIndex = 0;
            Click("btnRemove_Click");
            // Removing manager.log leaves 5 + 100 = 105 bytes, shown in bytes since the total is
            // under 1 KB.
            Assert.Equal(105L, Get<long>("totalAttachmentSize"));
            Assert.Equal("Attachment Size:  105 B", Get<Label>("lblAttachSize").Text);

            CheckBox compress = Get<CheckBox>("cbCompressAttach");
            // Checking the box is expected to zip the two files in Logs into the temp folder. The
            // label then shows their 1541 bytes as 1.50 KB together with the zip's own size.
            compress.Checked = true;
            string zip = Path.GetTempPath() + "jalvevoSupport.zip";
            long zipped = new FileInfo(zip).Length;
            Assert.Equal("Attachment Size:  1.50 KB (compressed " + zipped + " B)", Get<Label>("lblAttachSize").Text);
            using (ZipArchive archive = ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "manager.log", "trace.txt" }, archive.Entries.Select(entry => entry.Name).OrderBy(name => name));
            StringBuilder transcript = new StringBuilder();
            // Sent while compressed, the mail must name the zip as its attachment and state its
            // size.
            FillMail("127.0.0.1", SmtpServer(transcript).ToString());
            Click("btnSend_Click");
            Assert.Contains("name=jalvevoSupport.zip", transcript.ToString());
            Assert.Contains("File Size: " + zipped + " B", transcript.ToString());
            compress.Checked = false;
            Assert.Equal("Attachment Size:  1.50 KB", Get<Label>("lblAttachSize").Text);
        }

        /// <summary>
        /// A one-message SMTP server on 127.0.0.1; the transcript is complete when Send returns.
        /// </summary>
        private static int SmtpServer(StringBuilder transcript)
        {
            // Port 0 lets the system choose a free port, which is returned to the caller.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread, so a test that never connects cannot keep the process alive.
            new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 localhost");
                    bool data = false;
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        // Locked because the transcript is written on this thread and read on the
                        // test thread.
                        lock (transcript) transcript.AppendLine(line);
                        // Inside DATA, lines are only recorded until the lone "." that ends the
                        // message.
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } continue; }
                        if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                        else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 OK");
                    }
                }
                // Serves a single connection and then stops listening.
                listener.Stop();
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private void FillMail(string server, string port)
        {
            Get<TextBox>("txtSMTPServer").Text = server;
            Get<TextBox>("txtSMTPPort").Text = port;
            Get<TextBox>("txtFromEmail").Text = "admin@site.example";
            // One valid and one malformed CC entry; the test expects the malformed one to be left
            // out.
            Get<TextBox>("txtCCMail").Text = "ops@site.example, not-an-address";
            Get<TextBox>("txtSubject").Text = "Diagnostics";
            Get<TextBox>("txtDesc").Text = "Reports stopped";
        }

        [Fact]
        public void SupportMailGoesThroughTheServer()
        {
            OpenMailPage();
            StringBuilder transcript = new StringBuilder();
            FillMail("127.0.0.1", SmtpServer(transcript).ToString());
            Click("btnSend_Click");
            Assert.Equal("Support mail request is sent successfully.", messages.Single());
            string mail = transcript.ToString();
            // The fixed support recipient, the valid CC entry and the sender are all expected as
            // recipients.
            Assert.Contains("RCPT TO:<support@diagvendor.example>", mail);
            Assert.Contains("RCPT TO:<ops@site.example>", mail);
            Assert.Contains("RCPT TO:<admin@site.example>", mail);
            Assert.DoesNotContain("not-an-address", mail);
            Assert.Contains("manager.log", mail);
            Assert.Contains("text/html", mail);
            Assert.True(Get<NotifyIcon>("trayIcon").Visible);
        }

        [Fact]
        public void SendingShowsWhatIsMissingOrWrong()
        {
            OpenMailPage();
            FillMail("", "");
            Click("btnSend_Click");
            // Each FillMail resets every field, so each click carries one fault: a missing server,
            // a bad sender or a missing description.
            FillMail("127.0.0.1", "1");
            Get<TextBox>("txtFromEmail").Text = "admin";
            Click("btnSend_Click");
            FillMail("127.0.0.1", "1");
            Get<TextBox>("txtDesc").Text = "";
            Click("btnSend_Click");
            // This last click has every field filled; the test checks only that it shows a fourth
            // message.
            FillMail("127.0.0.1", "1");
            Click("btnSend_Click");
            Assert.Equal("Please enter SMTP Server name", messages[0]);
            Assert.Equal("Please enter valid E-Mail Address\n", messages[1]);
            Assert.Equal("Please enter the problem description", messages[2]);
            Assert.Equal(4, messages.Count);
        }

        [Theory]
        [InlineData(Keys.D7, false)]
        [InlineData(Keys.NumPad3, false)]
        [InlineData(Keys.Back, false)]
        [InlineData(Keys.A, true)]
        [InlineData(Keys.D7 | Keys.Shift, true)]
        public void PortBoxTakesDigitsOnly(Keys key, bool refused)
        {
            // The character is always 'x', so the decision must come from the key seen by KeyDown,
            // which runs first, as in real typing.
            KeyPressEventArgs press = new KeyPressEventArgs('x');
            Call("txtSMTPPort_KeyDown", form, new KeyEventArgs(key));
            Call("txtSMTPPort_KeyPress", form, press);
            Assert.Equal(refused, press.Handled);
        }

        [Fact]
        public void TrayFrequencyAndExit()
        {
            form.Show();
            // Cancel is expected to leave the tray icon showing.
            Click("btnCancel_Click");
            Assert.True(Get<NotifyIcon>("trayIcon").Visible);
            System.Windows.Forms.Timer timer = Get<System.Windows.Forms.Timer>("Timer1");
            // The handler is expected to pick the frequency from its sender, so each menu item is
            // passed as the sender; an hourly run is 3 600 000 ms.
            Call("toolStripMenuItem_Frequency_Click", Get<ToolStripMenuItem>("toolStripMenuItem1_EveryHour"), EventArgs.Empty);
            Assert.True(timer.Enabled);
            Assert.Equal(3600000, timer.Interval);
            Call("toolStripMenuItem_Frequency_Click", Get<ToolStripMenuItem>("toolStripMenuItem1_TwiceDaily"), EventArgs.Empty);
            // Twice daily is every 12 hours, or 43 200 000 ms, and the choice is stored in the
            // registry.
            Assert.Equal(43200000, timer.Interval);
            Assert.Equal("TwiceDaily", Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Prism Microsystems\iSMARTset").GetValue("DiagnosticsRunFreq"));
            Call("toolStripMenuItem_Frequency_Click", Get<ToolStripMenuItem>("toolStripMenuItem1_Daily"), EventArgs.Empty);
            // Daily turns the timer off and checks the Daily menu item.
            Assert.False(timer.Enabled);
            Assert.True(Get<ToolStripMenuItem>("toolStripMenuItem1_Daily").Checked);
            Call("toolStripMenuItem_Exit_Click", form, EventArgs.Empty);
            Assert.True(form.IsDisposed);
        }
    }
}
