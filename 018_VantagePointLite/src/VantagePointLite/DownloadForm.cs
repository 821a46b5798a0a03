/*
 * Downloads one update package in the background into a VPLite_Downloads folder under the
 * temporary path, moving the progress bar as bytes arrive. When the file's extension is .zip, it
 * is unpacked into a folder named after it and the archive is deleted. Every end goes through
 * Finish, which records the DownloadResult, raises DownloadFinished and then closes the form.
 * Closing the form while the WebClient is busy cancels the download and keeps the form open; the
 * completion handler then finishes with Cancel.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;

namespace VantagePointLite
{
    /// <summary>
    /// Outcome of a DownloadForm.
    /// </summary>
    public enum DownloadResult
    {
        OK,
        DownloadFail,
        UncompressFail,
        Cancel
    }

    /// <summary>
    /// Downloads one update package into the temporary folder, showing the progress, and unpacks
    /// it when it is a zip archive. DownloadFinished is raised while the form is still open; the
    /// form closes itself afterwards.
    /// </summary>
    public partial class DownloadForm : Form
    {
        public event EventHandler DownloadFinished;

        private ProductVersionInfo product;
        private WebClient webClient;
        /// <summary>
        /// Stays Cancel when the form closes before Finish runs.
        /// </summary>
        private DownloadResult result = DownloadResult.Cancel;
        private string updatePath;

        public DownloadForm(ProductVersionInfo product)
        {
            InitializeComponent();
            Icon = Properties.Resources.VantagePoint;
            this.product = product;
            labelProduct.Text = product.name + " v." + product.version;
        }

        public DownloadResult Result
        {
            get { return result; }
        }

        /// <summary>
        /// The downloaded file, or the folder it was unpacked into when it was a zip archive.
        /// </summary>
        public string UpdatePath
        {
            get { return updatePath; }
        }

        private void DownloadForm_Shown(object sender, EventArgs e)
        {
            try
            {
                Uri address = new Uri(product.filePath);
                string folder = Path.Combine(Path.GetTempPath(), "VPLite_Downloads");
                Directory.CreateDirectory(folder);
                updatePath = Path.Combine(folder, Path.GetFileName(address.LocalPath));

                webClient = new WebClient();
                webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
                webClient.DownloadFileCompleted += webClient_DownloadFileCompleted;
                webClient.DownloadFileAsync(address, updatePath);
            }
            catch
            {
                // An address that Uri can't parse, or a folder that can't be created, ends at once
                // with DownloadFail.
                Finish(DownloadResult.DownloadFail);
            }
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // When the server sends no length, the service's fileSize is used; with neither, the
            // bar stays put. E.g. 512000 of 1024000 bytes gives 50; Min keeps the value at 100
            // when fileSize is smaller than the real file.
            long total = e.TotalBytesToReceive > 0 ? e.TotalBytesToReceive : product.fileSize;
            if (total > 0)
                progressBar.Value = (int)Math.Min(100, e.BytesReceived * 100 / total);
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                Finish(DownloadResult.Cancel);
                return;
            }
            if (e.Error != null)
            {
                Finish(DownloadResult.DownloadFail);
                return;
            }
            progressBar.Value = 100;
            if (Path.GetExtension(updatePath).ToLower() == ".zip")
            {
                // unpack into a folder named after the archive
                string archive = updatePath;
                // From here UpdatePath names the folder, e.g. ...\map for map.zip, even when
                // unpacking fails.
                updatePath = Path.Combine(Path.GetDirectoryName(archive), Path.GetFileNameWithoutExtension(archive));
                try
                {
                    // ExtractToDirectory throws when a file it writes already exists, so an
                    // earlier folder is removed first.
                    if (Directory.Exists(updatePath))
                        Directory.Delete(updatePath, true);
                    ZipFile.ExtractToDirectory(archive, updatePath);
                    File.Delete(archive);
                }
                catch
                {
                    Finish(DownloadResult.UncompressFail);
                    return;
                }
            }
            Finish(DownloadResult.OK);
        }

        private void Finish(DownloadResult downloadResult)
        {
            result = downloadResult;
            // Raised before Close, so handlers can read Result and UpdatePath while the form is
            // still open.
            if (DownloadFinished != null)
                DownloadFinished(this, EventArgs.Empty);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while the download runs cancels it; the form closes when it has stopped.
            if (webClient != null && webClient.IsBusy)
            {
                webClient.CancelAsync();
                // Keeps the form open; the cancelled completion calls Finish, which closes it
                // again.
                e.Cancel = true;
            }
        }
    }
}
