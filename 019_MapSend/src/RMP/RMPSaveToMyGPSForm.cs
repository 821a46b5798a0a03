/*
 * Copies a prepared RMP map file into the connected device's detail-maps folder while showing
 * progress. A worker thread, started on Load, runs the copy; a UI timer meanwhile polls the
 * device's BytesCopied to update the bar, speed, elapsed time and time left. The worker hands its
 * result back through Invoke to CopyCompleted, which reports it and closes the form. Closing
 * without an OK result sets the volatile cancel flag, so the worker drops its result, and raises
 * CopyingCancelled on the device.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MapSend.Communication;
using static MapSend.Communication.DeviceProtocol;
using DevComponents.DotNetBar;
using System.IO;
using FileInfo = System.IO.FileInfo;
using MapSend.Utils;
using MapSend.Properties;

namespace MapSend.RMP
{
    public partial class RMPSaveToMyGPSForm : Office2007Form
    {
        private volatile bool cancel = false;
        private DateTime copyStartTime = DateTime.MinValue;
        private ulong rmpFileSize = 0;
       

        private String labelTimeText;
        private String labelLeftText;

        private RMPDownloadManager.RMPMapInfo mapInfo;
        private String dstFullPath;

        public RMPSaveToMyGPSForm(RMPDownloadManager.RMPMapInfo mapInfo)
        {
            InitializeComponent();


            this.mapInfo = mapInfo;
            this.dstFullPath = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.DetailMaps) + "\\" + mapInfo.Name + ".rmp";

            // The designer texts are kept as prefixes so each update rebuilds the label instead of
            // appending to it again.
            labelTimeText = labelTime.Text;
            labelLeftText = labelLeft.Text;
            System.IO.FileInfo fi = new System.IO.FileInfo(mapInfo.RmpFileName);
            // Total size for the percentage and time-left math; FileInfo.Length throws if the
            // source file does not exist.
            rmpFileSize = (ulong) fi.Length;
            copyStartTime = DateTime.Now;
            timer.Start();
            Thread thrd = new Thread(new ThreadStart(CopyingThreadHandler));
            // Once the window is there: the end of the copy is reported through it (Invoke).
            Load += delegate { thrd.Start(); };
        }

        private String GetTimeString(double time)
        {
            // A negative estimate is shown as zero; 125.4 seconds rounds to 125 and prints as
            // 00:02:05.
            if (time < 0)
            {
                time = 0;
            }

            TimeSpan ts = TimeSpan.FromSeconds(Math.Round(time));
            return ts.ToString();
        }

        private String GetSpeedString(int downloadSize, double seconds)
        {
            // 2,048,000 bytes in 10 seconds give 204,800 bytes per second, shown as 200 with the
            // speed unit after integer division by 1024.
            int bytesPerSeconds = (int)(downloadSize / seconds);
            return (bytesPerSeconds / 1024).ToString("####") + " " + Resources.stringDownloaderSpeedUnits;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            UpdateCopyData();
        }

        private void UpdateCopyData()
        {
            // A zero size would divide by zero in the percentage below.
            if (rmpFileSize == 0)
            {
                return;
            }
            if (CurrentDevice.Device == null)
            {
                return;
            }

            progressBarCopy.Value = (int)(((double)CurrentDevice.Device.BytesCopied / (double)rmpFileSize) * 100);

            // With nothing copied yet the rate is zero and the time left would be infinite, so the
            // caption and labels keep their last text.
            if (CurrentDevice.Device.BytesCopied == 0)
            {
                return;
            }

            TimeSpan diffTime = DateTime.Now - copyStartTime;
            // Remaining bytes over the average rate so far: 25 MB of 100 MB in 10 seconds gives
            // 2.5 MB/s, and 75 / 2.5 = 30 seconds left.
            double secondsLeft = ((double)rmpFileSize - (double)CurrentDevice.Device.BytesCopied)
                / ((double)CurrentDevice.Device.BytesCopied / diffTime.TotalSeconds);

            String caption = String.Format(Resources.stringRMPCopyingProgress,
                Common.FormateFileSize(CurrentDevice.Device.BytesCopied),
                Common.FormateFileSize(rmpFileSize)) + " / " + GetSpeedString((int)CurrentDevice.Device.BytesCopied, diffTime.TotalSeconds);
            progressBarCopy.Caption = caption;

            double totalTime = (DateTime.Now - copyStartTime).TotalSeconds;
            labelTime.Text = labelTimeText + " " + GetTimeString(totalTime);
            labelLeft.Text = labelLeftText + " " + GetTimeString(secondsLeft);
        }

        private void CopyingThreadHandler()
        {
            CopyResult copyResult = CopyToDevice();
            if (cancel)
            {
                return;
            }
            
            if (!IsDisposed)
            {
                // The form can be disposed between the check and the call; Invoke then throws one
                // of these and the result is dropped.
                try
                {
                    Invoke(new CopyCompletedDelegate(CopyCompleted), copyResult);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
        
        private delegate void CopyCompletedDelegate(CopyResult copyResult);
        private void CopyCompleted(CopyResult copyResult)
        {
            // Runs on the UI thread; a last update shows the final byte count before the message
            // appears.
            timer.Stop();
            UpdateCopyData();

            String message = "";
            switch (copyResult)
            {                
                case CopyResult.CR_OK:
                    message = String.Format(Resources.stringRMPMapCreatedAndCopied,
                        mapInfo.Name.Replace("&", "&&"));
                    break;
                default:
                    message = Resources.stringRMPMapErrorWhileCopying;
                    break;
            }            

            if (copyResult == CopyResult.CR_OK)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, message, Resources.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // OK set before Close makes the closing handler skip the cancellation path; the
                // error branch sets Cancel and so goes through it.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBoxEx.Show(MainFrame2007.Instance, message, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }


        private CopyResult CopyToDevice()
        {
            // Folder part of the destination with one trailing backslash, for example
            // X\Maps\City.rmp gives X\Maps\.
            String destFolder = dstFullPath.Substring(
                0, dstFullPath.LastIndexOf('\\'));
            destFolder = destFolder.TrimEnd(new char[] { '\\' }) + "\\";

            try
            {
                CurrentDevice.Device.CreateDirectory(destFolder);                
                CurrentDevice.Device.CopyFileToDevice(
                    mapInfo.RmpFileName, dstFullPath);
            }
            catch (DeviceException ex)
            {
                // Device errors carry their own result code; any other exception is reported as a
                // connection error.
                return ex.Result;
            }
            catch
            {
                return CopyResult.CR_CONNECTION_ERR;
            }

            return CopyResult.CR_OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void RMPCreateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer.Stop();


            // Any close without OK, whether by the Cancel button, Escape, the close box or a
            // failed copy, marks the copy cancelled for both the worker and the device.
            if (DialogResult != DialogResult.OK)
            {
                cancel = true;
                DialogResult = DialogResult.Cancel;
                if (CurrentDevice.Device != null)
                {
                    CurrentDevice.Device.CopyingCancelled = true;
                }
            }
        }
    }
}
