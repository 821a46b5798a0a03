/*
 * Runs one map transfer to a connected device in a small progress window, driven by the arguments
 * passed to the constructor. When the form is first shown, UpdateMap connects through the remote
 * API wrapper, finds the device's base and detail map folders, and checks whether the target file
 * already exists there. If it exists, the user may first copy it to a local backup folder.
 * Completion of each FileCopyProgress job arrives through the static CopyingStateReport event, and
 * OnCopyingStateReport then starts the next step: either the device copy after a backup, or
 * closing the form. The sentinel "BACKUP_ONLY" stops the sequence after the backup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using RAPIWrapper;

using MapUpdate.Properties;
using MapUpdate.Communication;

namespace MapUpdate
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the sentinel "BACKUP_ONLY", the local map path chosen by FindMap, or null when
        /// FindMap found no map; PrepareToUpdate, BackupMap and the completion handler all branch
        /// on it.
        /// </summary>
        string srcPath = "";
        string dstPath = "";
        /// <summary>
        /// Filled by PrepareToUpdate from the device and passed to every FileCopyProgress this form
        /// creates.
        /// </summary>
        string deviceBaseMapsFolder = "";
        string deviceDetMapsFolder = "";

        tnCRemoteAPIWrapper rapiWrapper;

        DeviceProtocol device;
        /// <summary>
        /// The current copy job; CopyMapToDevice replaces the backup job with the device copy job.
        /// </summary>
        FileCopyProgress fileCopyingMan;

        /// <summary>
        /// Set only by CopyMapToBackupFolder; tells the completion handler whether the job that
        /// finished was the backup or the final copy.
        /// </summary>
        bool isBackuping;

        public MainForm(string srcFolderPath, string dstPath)
        {
            InitializeComponent();

            if (srcFolderPath == "BACKUP_ONLY")
            {
                srcPath = "BACKUP_ONLY";
            }
            else
            {
                srcPath = FindMap(srcFolderPath);
            }

            this.dstPath = dstPath;

            Icon = Resources.VantagePoint;

            label1.Text = Resources.stringInitializing;
            progressBar1.Value = 0;

            // The event is static, so this handler receives reports from every FileCopyProgress,
            // not only the jobs this form created.
            FileCopyProgress.CopyingStateReport += OnCopyingStateReport;
        }

        #region private methods

        /// <summary>
        /// When a backup job was started, this method returns without copying, because the device
        /// copy is started later by OnCopyingStateReport once the backup finishes.
        /// </summary>
        private void UpdateMap()
        {
            if (!PrepareToUpdate())
            {
                Close();
                CloseConnection();
                return;
            }

            if (!isBackuping)
            {
                // Backup-only mode with no existing target file leaves nothing to do, so the form
                // closes at once.
                if (srcPath == "BACKUP_ONLY")
                {
                    Close();
                    CloseConnection();
                    return;
                }

                CopyMapToDevice();
            }
        }

        private string FindMap(string folder)
        {
            // Returns the first match in the order Directory.GetFiles lists them, compared
            // case-insensitively; for example, "b.RMP" gives ".rmp" and is chosen, while "a.txt"
            // is skipped.
            string[] files = Directory.GetFiles(folder);
            foreach (string s in files)
            {
                string fileExt = Path.GetExtension(s).ToLower();
                if (fileExt == ".mgi" || fileExt == ".imi" || fileExt == ".poi" || fileExt == ".rmp" || fileExt == ".tpo" || fileExt == ".lgt")
                {
                    return s;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when the form should close: no map was found, the device is not connected,
        /// the target is outside both map folders, the backup was cancelled, or a device call
        /// threw.
        /// </summary>
        private bool PrepareToUpdate()
        {
            if (srcPath == null)
            {
                MessageBox.Show(Resources.stringMapNotFound, Resources.stringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            rapiWrapper = new tnCRemoteAPIWrapper();

            if (rapiWrapper.RapiInitEx() == 0)
            {
                device = new TritonDevice(rapiWrapper);
            }
            else
            {
                MessageBox.Show(Resources.stringGPSErrNotConnected, Resources.stringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                // These four models get a fixed detail folder instead of querying the device.
                if (device.Model == DeviceProtocol.DeviceModel.LCH_1 || device.Model == DeviceProtocol.DeviceModel.LCH_2 ||
                    device.Model == DeviceProtocol.DeviceModel.Neptune_0 || device.Model == DeviceProtocol.DeviceModel.Neptune_1)
                {
                    deviceDetMapsFolder = @"\SDMMC\";
                }
                else
                {
                    // Find installation path for detail maps
                    deviceDetMapsFolder = device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.DetailMaps);
                }

                // Find installation path for base maps
                deviceBaseMapsFolder = device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.BaseMaps);

                bool isBaseMap = false;
                DeviceProtocol.FileInfo existedFileInfo = new DeviceProtocol.FileInfo();
                bool isExisted = false;
                List<DeviceProtocol.FileInfo> fileList = null;


                // The base folder is tested first, with a case-insensitive prefix; for example, a
                // target "\storage\base\a.rmp" against a base folder "\Storage\Base\" counts as a
                // base map. A target outside both folders returns false with no message.
                if (dstPath.ToLower().StartsWith(deviceBaseMapsFolder.ToLower()))
                {
                    isBaseMap = true;
                    fileList = device.FindFiles(deviceBaseMapsFolder, true);
                }
                else if (dstPath.ToLower().StartsWith(deviceDetMapsFolder.ToLower()))
                {
                    isBaseMap = false;
                    fileList = device.FindFiles(deviceDetMapsFolder, true);
                }
                else
                {
                    return false;
                }

                // The loop does not stop at a match, so if several entries equal the target, the
                // last one is used.
                foreach (var info in fileList)
                {
                    if (info.filePath.ToLower() == dstPath.ToLower())
                    {
                        existedFileInfo = info;
                        isExisted = true;
                    }
                }

                if (isExisted && !BackupMap(isBaseMap, existedFileInfo))
                {
                    return false;
                }
            }
            catch
            {
                MessageBox.Show(Resources.stringGPSErr, Resources.stringError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                CloseConnection();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true to go on, either after starting a backup or after the user chose No, and
        /// false to close the form on Cancel. Backup-only mode skips the question and always backs
        /// up.
        /// </summary>
        private bool BackupMap(bool isBaseMap, DeviceProtocol.FileInfo existedFileInfo)
        {
            string offerText = Resources.stringBackupOffer;

            DialogResult res = DialogResult.Yes;

            if (srcPath == "BACKUP_ONLY")
            {
                res = DialogResult.Yes;
            }
            else
            {
                res = MessageBox.Show(this, offerText, Resources.stringWarning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }

            switch (res)
            {
                case DialogResult.Yes:
                    return CopyMapToBackupFolder(isBaseMap, existedFileInfo);

                case DialogResult.No:
                    return true;

                case DialogResult.Cancel:
                    return false;
            }

            // Reached only for a result other than the three handled above.
            return false;
        }

        /// <summary>
        /// Returns true as soon as the job is created; a failed copy is reported later by
        /// OnCopyingStateReport through CopyResult.
        /// </summary>
        private bool CopyMapToBackupFolder(bool isBaseMap, DeviceProtocol.FileInfo existedFileInfo)
        {
            isBackuping = true;
            label1.Text = Resources.stringBackuping;
            progressBar1.Value = 0;

            TransferMapInfo mapInfo = new TransferMapInfo();
            mapInfo.srcFullPath = dstPath;
            // The backup keeps the device file's name, for example
            // "<Personal>\VantagePoint\Maps\Backup\a.rmp" for a target ending in "a.rmp".
            mapInfo.dstFullPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\VantagePoint\\Maps\\Backup\\" +
                                  Path.GetFileName(dstPath);

            mapInfo.name = Path.GetFileNameWithoutExtension(dstPath);
            mapInfo.size = existedFileInfo.fileSize;

            fileCopyingMan = new FileCopyProgress(device, mapInfo, false, deviceBaseMapsFolder, deviceDetMapsFolder);

            return true;
        }

        private void CopyMapToDevice()
        {
            label1.Text = Resources.stringInitializing;
            progressBar1.Value = 0;

            TransferMapInfo mapInfo = new TransferMapInfo();

            mapInfo.srcFullPath = srcPath;

            mapInfo.dstFullPath = dstPath;
            mapInfo.name = Path.GetFileNameWithoutExtension(dstPath);

            FileInfo fileInfo = new FileInfo(srcPath);
            // The size comes from the local file's length, cast to ulong for TransferMapInfo.
            mapInfo.size = (ulong)fileInfo.Length;

            // This call passes true for the flag, where CopyMapToBackupFolder passes false.
            fileCopyingMan = new FileCopyProgress(device, mapInfo, true, deviceBaseMapsFolder, deviceDetMapsFolder);
        }

        /// <summary>
        /// Closes, uninitialises, terminates and disposes the wrapper in that order; any exception
        /// is swallowed, so a failed step skips the steps after it.
        /// </summary>
        private void CloseConnection()
        {
            if (rapiWrapper != null)
            {
                try
                {
                    rapiWrapper.CloseConnection();
                    rapiWrapper.RapiUninit();
                    rapiWrapper.Terminate();
                    rapiWrapper.Dispose();
                }
                catch
                {
                }
            }
        }

        #endregion

        #region protected methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region events handling

        /// <summary>
        /// On completion a failed result always closes the form. A finished backup either ends
        /// backup-only mode or is followed by the device copy. A finished device copy shows the
        /// success message.
        /// </summary>
        private void OnCopyingStateReport(object sender, CopyInfo e)
        {
            if (e.isCopyingFinished)
            {
                if (fileCopyingMan.CopyResult != FileCopyResult.Success)
                {
                    MessageBox.Show(Resources.stringMapCopyErr, Resources.stringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CloseConnection();
                    Close();
                    return;
                }

                if (isBackuping)
                {
                    if (srcPath == "BACKUP_ONLY")
                    {
                        CloseConnection();
                        Close();
                        return;
                    }

                    isBackuping = false;
                    // The existing target file is deleted on the device before the new map is
                    // copied to the same path.
                    device.DeleteFile(dstPath);
                    CopyMapToDevice();
                }
                else
                {
                    MessageBox.Show(Resources.stringSuccess, Resources.stringValnotixUpdates, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CloseConnection();

                    Close();
                }
            }
            else
            {
                // The label switches to the device-copy text only once, and not during a backup or
                // while the reported action is still the initializing text.
                if (isBackuping ||
                    e.currentAction == Resources.stringInitializing ||
                    label1.Text == Resources.stringMapCopyToDevice)
                {
                    // Do nothing
                }
                else
                {
                    label1.Text = Resources.stringMapCopyToDevice;
                }

                progressBar1.Value = e.percentage;
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            UpdateMap();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Stops the running job before closing the connection and the form.
            fileCopyingMan.StopCopying();

            CloseConnection();

            Close();
        }

        #endregion
    }
}
