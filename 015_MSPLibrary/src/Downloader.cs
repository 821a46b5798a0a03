using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ExtendedDotNET.Controls;

namespace MSPLibrary
{
    /// <summary>
    /// Downloader fetches one file (http, ftp or file address) in the background, shows the
    /// progress on a progress bar and, when done, unpacks the file and/or runs it.
    /// </summary>
    public class Downloader : IDisposable
    {
        private string m_timeRemainText;
        private string m_speedText;
        private string m_speedUnitsText;
        private string m_percentText;

        private string m_url;
        private string m_fileName;
        private ProgressBarEx m_progressBar;
        private WebBrowser m_webBrowser;
        private bool m_autoExecute;
        private bool m_autoUncompress;
        private bool m_autoDeleteFile;
        private bool m_autoCloseProgressBar;

        private WebClient m_client;
        private DateTime m_startTime;
        private volatile bool m_inProgress;
        private bool m_uncompressSuccesfully;
        private string m_uncompressDir;

        /// <summary>
        /// Creator : Downloader
        /// </summary>
        /// <param name="TimeRemain">caption text before the time remaining</param>
        /// <param name="Speed">caption text before the speed</param>
        /// <param name="SpeedUnits">unit of the speed (kilobytes a second)</param>
        /// <param name="Percent">caption text after the percentage</param>
        public Downloader(string TimeRemain, string Speed, string SpeedUnits, string Percent)
        {
            m_timeRemainText = TimeRemain;
            m_speedText = Speed;
            m_speedUnitsText = SpeedUnits;
            m_percentText = Percent;
        }

        #region IDisposable Members

        /// <summary>
        /// cancel a download in progress and release the connection.
        /// </summary>
        public void Dispose()
        {
            if (m_client != null)
            {
                if (m_inProgress)
                {
                    m_client.CancelAsync();
                }
                m_client.Dispose();
                m_client = null;
            }
        }
        #endregion

        /// <summary>
        /// set the address of the file and the folder it is saved in (under its own name).
        /// </summary>
        public void setFile(string Url, string DestinationDirectory)
        {
            m_url = Url;
            m_fileName = Path.Combine(DestinationDirectory, Path.GetFileName(new Uri(Url).LocalPath));
        }

        public void setProgressBar(ProgressBarEx ProgressBar)
        {
            m_progressBar = ProgressBar;
        }

        /// <summary>
        /// run the file when it is downloaded (through the web browser when one is set).
        /// </summary>
        public void setAutoExecute(bool AutoExecute)
        {
            m_autoExecute = AutoExecute;
        }

        /// <summary>
        /// unpack the file (a zip archive) when it is downloaded, into a folder beside it named
        /// after it.
        /// </summary>
        public void setAutoUncompress(bool AutoUncompress)
        {
            m_autoUncompress = AutoUncompress;
        }

        /// <summary>
        /// delete the downloaded file once it is unpacked (a file that is run is kept).
        /// </summary>
        public void setAutoDeleteFile(bool AutoDeleteFile)
        {
            m_autoDeleteFile = AutoDeleteFile;
        }

        /// <summary>
        /// hide the progress bar when the download ends.
        /// </summary>
        public void setAutoCloseProgressBar(bool AutoCloseProgressBar)
        {
            m_autoCloseProgressBar = AutoCloseProgressBar;
        }

        public void setWebBrowser(WebBrowser Browser)
        {
            m_webBrowser = Browser;
        }

        public bool isAutoExecute()
        {
            return m_autoExecute;
        }

        /// <summary>
        /// true once the downloaded file has been unpacked.
        /// </summary>
        public bool UncompressSuccesfully
        {
            get { return m_uncompressSuccesfully; }
        }

        /// <summary>
        /// the folder the file was unpacked into; null when it was not unpacked.
        /// </summary>
        public string UncompressDir
        {
            get { return m_uncompressDir; }
        }

        /// <summary>
        /// true from start until the download has ended (finished, failed or cancelled) and the
        /// file has been unpacked or run.
        /// </summary>
        public bool IsInProgress()
        {
            return m_inProgress;
        }

        /// <summary>
        /// start downloading; progress and the end arrive on the calling thread's message loop
        /// when it has one.
        /// </summary>
        public void start()
        {
            m_uncompressSuccesfully = false;
            m_uncompressDir = null;
            m_inProgress = true;
            m_startTime = DateTime.Now;
            m_client = new WebClient();
            m_client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
            m_client.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadFileCompleted);
            m_client.DownloadFileAsync(new Uri(m_url), m_fileName);
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (m_progressBar == null)
            {
                return;
            }
            double seconds = (DateTime.Now - m_startTime).TotalSeconds;
            double bytesPerSecond = (seconds > 0) ? e.BytesReceived / seconds : 0;
            string caption = e.ProgressPercentage.ToString() + m_percentText;
            if (bytesPerSecond > 0)
            {
                caption += "  " + m_speedText + " " + (bytesPerSecond / 1024).ToString("F1") + " " + m_speedUnitsText;
                if (e.TotalBytesToReceive > 0)
                {
                    TimeSpan remain = TimeSpan.FromSeconds(Math.Ceiling((e.TotalBytesToReceive - e.BytesReceived) / bytesPerSecond));
                    caption += "  " + m_timeRemainText + " " + remain.ToString();
                }
            }
            m_progressBar.Value = e.ProgressPercentage;
            m_progressBar.Caption = caption;
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                if (e.Cancelled || e.Error != null)
                {
                    if (e.Error != null)
                    {
                        Console.Error.WriteLine(e.Error.Message);
                    }
                    return;
                }
                if (m_progressBar != null)
                {
                    m_progressBar.Value = m_progressBar.Maximum;
                }
                if (m_autoUncompress)
                {
                    string dir = Path.Combine(Path.GetDirectoryName(m_fileName), Path.GetFileNameWithoutExtension(m_fileName));
                    // An earlier download of the same file is replaced.
                    if (Directory.Exists(dir))
                    {
                        Directory.Delete(dir, true);
                    }
                    Compress compress = new Compress();
                    compress.SetSourceFileName(m_fileName);
                    compress.SetDestinationDirectoryName(dir);
                    m_uncompressSuccesfully = compress.Uncompress();
                    if (m_uncompressSuccesfully)
                    {
                        m_uncompressDir = dir;
                    }
                }
                if (m_autoExecute)
                {
                    if (m_webBrowser != null)
                    {
                        m_webBrowser.Navigate(m_fileName);
                    }
                    else
                    {
                        Process.Start(m_fileName);
                    }
                }
                else if (m_autoDeleteFile)
                {
                    File.Delete(m_fileName);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
            finally
            {
                if (m_autoCloseProgressBar && m_progressBar != null)
                {
                    m_progressBar.Visible = false;
                }
                m_inProgress = false;
            }
        }
    }
}
