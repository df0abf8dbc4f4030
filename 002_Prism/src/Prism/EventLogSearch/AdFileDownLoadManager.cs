/*
 * Keeps a local ad page current. One shared instance downloads the page at a given URL into the
 * MainPageResource folder under the startup path, and it records the download day in a
 * machine-wide registry value. DownloadFile is the entry point: it downloads only if that value
 * does not match today, otherwise it reports defaultAd.html, and then it starts a timer that
 * downloads again on every tick. When an async download finishes, the completion handler records
 * the date, rewrites the file, copies it over defaultAd.html and raises DownloadCompleted. A setup
 * failure or a failed download reports defaultAd.html instead.
 */
using System;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;

namespace Prism.EventLogSearch
{
    internal class AdFileDownLoadManager : IDisposable
    {
        public delegate void DownloadStart();
        public delegate void DownloadComplete(string FileName);
        /// <summary>
        /// Fallback local name, used when the URL cannot be split; defaultAd.html is also the page
        /// every failure path reports.
        /// </summary>
        string _fileName = "defaultAd.html";
        string _url = string.Empty;
        /// <summary>
        /// Shared instance created by CreateInstance.
        /// </summary>
        private static AdFileDownLoadManager _singleton;

        public event DownloadStart DownloadStarted;
        public event DownloadComplete DownloadCompleted;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, and each tick downloads without
        /// checking the stored date.
        /// </summary>
        System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        private AdFileDownLoadManager(string url)
        {
            _url = url;
            try
            {
                _fileName = _url.Substring(_url.LastIndexOf("/") + 1);
            }
            catch
            {
                _fileName = "defaultAd.html";
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            downloadfile();
        }

        /// <summary>
        /// Only the first call's URL is used; later calls return that same instance and ignore
        /// their argument.
        /// </summary>
        public static AdFileDownLoadManager CreateInstance(string url)
        {
            if (_singleton == null)
            {
                _singleton = new AdFileDownLoadManager(url);
            }
            return _singleton;
        }

        public void DownloadFile()
        {
            // The registry holds the date of the last successful download, so a second start on
            // the same day reuses the cached page.
            if (!IsCurrentDate())
            {
                downloadfile();
            }
            else
            {
                if (DownloadCompleted != null)
                    DownloadCompleted("defaultAd.html");
            }
            try
            {
                // Parsed with the invariant culture, so "1.5" means one and a half hours. A
                // missing setting or unparseable value throws and falls back to 24 hours.
                double hours = System.Convert.ToDouble(ConfigurationManager.AppSettings["PulseAd Interval"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                MillisecondConvertor millisecondConvertorFromHours = MillisecondConvertor.GetMillisecondConvertorFromHours((float)hours);
                _timer.Interval = millisecondConvertorFromHours.Value;
            }
            catch (Exception)
            {
                MillisecondConvertor hour = MillisecondConvertor.GetMillisecondConvertorFromHours((float)24);
                _timer.Interval = hour.Value;
            }
            // The interval is set before the timer starts, so the first tick comes one full
            // interval after this call.
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
        }

        private void downloadfile()
        {
            try
            {
                if (DownloadStarted != null)
                    DownloadStarted();
                System.Net.WebClient client = new WebClient();
                // Any old copy is deleted so a failed download cannot leave stale content under
                // this name.
                string filePath = Application.StartupPath + @"\" + @"MainPageResource\" + _fileName;
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }

                client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                Uri url = new Uri(_url);
                // For addresses not bypassed, the client uses the system default proxy with the
                // logged-on user's credentials.
                bool isbypassed = client.Proxy.IsBypassed(url);
                if (isbypassed == false)
                {
                    client.Proxy = WebRequest.DefaultWebProxy;
                    client.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                // Returns at once; the result arrives in client_DownloadFileCompleted.
                client.DownloadFileAsync(url, filePath);
            }
            catch
            {
                // Any setup failure sends subscribers back to the default page; the next
                // download still goes to the ad page's own file.
                if (DownloadCompleted != null)
                    DownloadCompleted("defaultAd.html");
            }
        }

        private bool UpdateRegKey()
        {
            string downloadRegKey = "AdFileDownloadedDate";
            string path = @"SOFTWARE\BrariNix\";
            Microsoft.Win32.RegistryKey localkey = Microsoft.Win32.Registry.LocalMachine;
            string keybase = path + @"\EventTracker\Manager";
            // Opened writable; null when the key is absent, which makes the method return false.
            localkey = localkey.OpenSubKey(keybase, true);

            if (localkey == null)
            {
                return false;
            }
            else
            {
                try
                {
                    // Stored as a current-culture short date string, the same form IsCurrentDate
                    // compares as text.
                    string date = System.DateTime.Now.Date.ToShortDateString();
                    localkey.SetValue(downloadRegKey, date);
                    localkey.Close();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        private bool IsCurrentDate()
        {
            string downloadRegKey = "AdFileDownloadedDate";
            string path = @"SOFTWARE\BrariNix\";
            Microsoft.Win32.RegistryKey localkey = Microsoft.Win32.Registry.LocalMachine;
            string keybase = path + @"\EventTracker\Manager";
            localkey = localkey.OpenSubKey(keybase);

            if (localkey == null)
            {
                return false;
            }
            else
            {
                try
                {
                    string date = System.DateTime.Now.Date.ToShortDateString();
                    // A missing value gives null here, ToString throws, and the catch returns
                    // false, so a first run always downloads.
                    string downloadDate = localkey.GetValue(downloadRegKey).ToString();
                    return (date.ToLower() == downloadDate.ToLower()) ? true : false;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // Closes the key on every path, including the early return.
                    localkey.Close();
                }
            }
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Holds the name reported to subscribers; it switches to the default page only on a
            // download error.
            string completedFileName = _fileName;
            if (e.Error != null)
            {
                completedFileName = "defaultAd.html";
            }
            else
            {
                // The return value is ignored, so a key that cannot be written leads to a
                // redownload on the next start.
                UpdateRegKey();
                //Update the file by replacing \n with \r\n as the downloaded file is having \n as end of line
                string filePath = Application.StartupPath + @"\" + @"MainPageResource\" + _fileName;
                FileStream readfileStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);
                try
                {
                    StreamReader sr = new StreamReader(readfileStream);
                    string TextContent = sr.ReadToEnd();
                    string strNewLine = "\r\n";
                    TextContent = TextContent.Replace("\n", strNewLine);
                    sr.Close();
                    readfileStream.Close();

                    System.IO.File.Delete(filePath);
                    readfileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(readfileStream);
                    sw.WriteLine(TextContent);
                    sw.Close();
                    readfileStream.Close();
                }
                catch (Exception)
                {
                }

                //Update the required file to be diplayed in MainPageResource
                string MainPageResourcepath = Application.StartupPath + "\\" + @"MainPageResource\defaultAd.html";
                // The main page shows defaultAd.html, so the fresh download replaces it; copy
                // errors are swallowed and the stale or missing file stays.
                if (System.IO.File.Exists(MainPageResourcepath))
                {
                    System.IO.File.Delete(MainPageResourcepath);
                }
                try
                {
                    System.IO.File.Copy(filePath, MainPageResourcepath, true);
                }
                catch
                {
                }
            }
            if (DownloadCompleted != null)
                DownloadCompleted(completedFileName);
        }

        public void Dispose()
        {
            // Only the timer is released; a download already started still completes and raises
            // its event.
            _timer.Dispose();
        }
    }
}
