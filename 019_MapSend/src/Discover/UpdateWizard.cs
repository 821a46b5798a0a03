/*
 * Offers a software, firmware or map update described by an update response XML, downloads the
 * package when the user accepts, and hands it to an external updater. SetUpdateScript reads the
 * XML, fills the labels and sets updateType. buttonYes_Click may first offer a device backup, then
 * configures and starts the downloader and enables timer1. timer1_Tick waits until the download is
 * no longer in progress and calls PerformUpdate, which picks the updater by updateType and
 * launches it. Exit cancels any download, saves the auto-check choice to the registry and closes
 * the form; SetUpdateScript must run before Yes is pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Threading;


using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;

using static MapSend.Communication.DeviceProtocol;
using MapSend.Communication;
using MapSend.Properties;

using DevComponents.DotNetBar;

namespace MapSend.Discover
{
    /// <summary>
    /// Summary description for UpdateWizard.
    /// </summary>
    public class UpdateWizard : Office2007Form
    {
        /// <summary>
        /// Update response kept by SetUpdateScript; buttonYes_Click reads its FilePath again and
        /// buttonDetails_Click hands it to the details dialog.
        /// </summary>
        private XmlDocument               m_xmldocument;

        /// <summary>
        /// Non-null only between starting a download and cancelling or exiting; buttonNo_Click uses
        /// null to choose between cancelling the download and closing the wizard.
        /// </summary>
        private MSPLibrary.Downloader       m_downloader = null;
        private MSPLibrary.Log              log = null;

        /// <summary>
        /// Set from SoftwareType; for any other value it stays Unknown, and then PerformUpdate
        /// launches nothing and just exits.
        /// </summary>
        private UpdateType                  updateType = UpdateType.Unknown;
        private MapSendContext              mapsendContext;

        /// <summary>
        /// Only the Map path of PerformUpdate reads it, taking /ValnotixGPS/MapPath from it.
        /// </summary>
        private XmlDocument intermediateXML = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.LabelX labelNotificationDescription;
        private DevComponents.DotNetBar.ButtonX buttonYes;
        private DevComponents.DotNetBar.ButtonX buttonNo;
        private DevComponents.DotNetBar.ButtonX buttonDetails;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxAutoCheck;
        /// <summary>
        /// Polls the downloader; it is enabled only once a download has started.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private DevComponents.DotNetBar.LabelX labelNotificationTitle;
        private System.Windows.Forms.OpenFileDialog openFileDialogScript;
        private ExtendedDotNET.Controls.ProgressBarEx progressBarDownloadUpdate;

        public UpdateWizard(MapSendContext context)
        {
            InitializeComponent();
            mapsendContext = context;


            MSPLibrary.Register register = new MSPLibrary.Register();
            // Exit writes this value as the text of a Boolean, so it reads back as "True" or
            // "False".
            string str = register.GetRegistery(@"Valnotix\VantagePoint\Settings", "AutoCheckUpdate");

            // Only an explicit false unchecks the box; a missing value leaves it checked. Text
            // that is not a Boolean makes Boolean.Parse throw.
            if (str != null && !Boolean.Parse(str))
            {
                checkBoxAutoCheck.Checked = false;
            }
            else
            {
                checkBoxAutoCheck.Checked = true;
            }
            return;
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Brings the wizard to the front once it is shown, since it can open without user
            // action.
            this.Activate();
        }

        /// <summary>
        /// Labels are cleared first and filled only when Response is "VersionInfos"; otherwise they
        /// stay empty. Example: SoftwareType "FW", ProductName "X", FileVersionNumber "2.1" gives
        /// the firmware title and the description "&lt;UpdateVer&gt; X v2.1 &lt;Offer&gt;".
        /// </summary>
        public void SetUpdateScript(XmlDocument xmldocument, XmlDocument intermediateXML)
        {
            this.intermediateXML = intermediateXML;
            XmlNode filepath = null;

            labelNotificationTitle.Text = "";

            labelNotificationDescription.Text = "";
            m_xmldocument = xmldocument;
            if (m_xmldocument != null)
            {
                // The XPath is absolute, so the root element must be ValnotixUpdate for any field
                // to be found.
                filepath = m_xmldocument.DocumentElement.SelectSingleNode("/ValnotixUpdate/Response");
                if (filepath != null && 0 == filepath.InnerText.CompareTo("VersionInfos"))
                {
                    filepath = m_xmldocument.DocumentElement.SelectSingleNode("/ValnotixUpdate/FilePath");
                    // Yes is disabled when FilePath is missing or empty, because buttonYes_Click
                    // needs it as the download URL.
                    if (filepath != null)
                    {
                        if (0 == filepath.InnerText.CompareTo(""))
                        {
                            buttonYes.Enabled = false;
                        }
                    }
                    else
                    {
                        buttonYes.Enabled = false;
                    }

                    filepath = m_xmldocument.DocumentElement.SelectSingleNode("/ValnotixUpdate/SoftwareType");
                    if (filepath != null)
                    {
                        // Matching is exact and case-sensitive; "sw" or any other text leaves
                        // updateType Unknown and the title empty.
                        if (0 == filepath.InnerText.CompareTo("SW"))
                        {
                            updateType = UpdateType.MS;
                            labelNotificationTitle.Text += Resources.stringUpdateWizNewSoft;
                        }
                        else if (0 == filepath.InnerText.CompareTo("FW"))
                        {
                            updateType = UpdateType.GPS;
                            labelNotificationTitle.Text += Resources.stringUpdateWizNewFirm; ;
                        }
                        else if (0 == filepath.InnerText.CompareTo("MP"))
                        {
                            updateType = UpdateType.Map;
                            labelNotificationTitle.Text += Resources.stringUpdateWizNewMap;
                        }
                    }

                    labelNotificationDescription.Text = Resources.stringUpdateWizUpdateVer + " ";

                    filepath = m_xmldocument.DocumentElement.SelectSingleNode("/ValnotixUpdate/ProductName");
                    if (filepath != null)
                    {
                        labelNotificationDescription.Text += filepath.InnerText;
                    }
                    else
                    {
                        //GPS receiver
                        labelNotificationDescription.Text += Resources.stringGPSReceiver;
                    }

                    filepath = m_xmldocument.DocumentElement.SelectSingleNode("/ValnotixUpdate/FileVersionNumber");
                    if (filepath != null)
                    {
                        // The version is appended only when present, giving for example "... X
                        // v2.1".
                        labelNotificationDescription.Text = labelNotificationDescription.Text + " v" + filepath.InnerText;
                    }

                    labelNotificationDescription.Text = labelNotificationDescription.Text + " " + Resources.stringUpdateWizUpdateOffer;
                }
            }
            filepath = null;
        }
        /// <summary>
        /// Returns false only when the user cancels or the backup call reports failure;
        /// buttonYes_Click then closes the wizard. Non-GPS updates, and devices that cannot back up
        /// data, pass without asking. Yes backs up through BackupRemoteUDS when the device can
        /// sync, and through BackupCALDARELFiles otherwise. No continues without a backup.
        /// </summary>
        private bool PromptUDSBackup()
        {
            if (UpdateType.GPS != updateType)
            {
                return true;
            }

            if (!CurrentDevice.CanBackupData)
            {
                return true;
            }

            DialogResult dlgRes = MessageBoxEx.Show(this,
                    Resources.stringUDSBackupPrompt,
                    Resources.ApplicationName, 
                    MessageBoxButtons.YesNoCancel, 
                    MessageBoxIcon.Question);
            if (dlgRes == DialogResult.Cancel)
            {
                return false;
            }
            if (dlgRes == DialogResult.Yes)
            {
                if (CurrentDevice.CanSyncData)
                {
                    return mapsendContext.BackupRemoteUDS(true);
                }
                else
                {
                    return MyGPS.CALDARELBackupRestore.BackupCALDARELFiles(mapsendContext, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Asked only for GPS updates on a RAPI device that holds the basemap file. Declining
        /// returns true. False is returned when local free space is too small or the copy dialog
        /// records an error.
        /// </summary>
        private bool PromptBasemapBackup()
        {
            if (UpdateType.GPS != updateType)
            {
                return true;
            }

            if (CurrentDevice.Device.Type != DeviceType.RAPI)
            {
                return true;
            }

            DateTime bmDate = DateTime.MinValue;
            // The date stays DateTime.MinValue when no time is obtained, which is taken to mean
            // the file is absent.
            CurrentDevice.Device.GetFileTime(@"\HDD\MAP_DATA\BM_NA_MX.mgi", ref bmDate);
            if (DateTime.MinValue == bmDate)
            {
                return true;
            }

            DialogResult dlgRes = MessageBoxEx.Show(this,
                Resources.stringBackupBMforFW,
                Resources.StringWarning,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (dlgRes != DialogResult.Yes)
            {
                return true;
            }

            // Any earlier local backup is removed first, so the copy always writes a fresh file.
            if (File.Exists(UserProfile.CurrentProfile.MapsFolder + "Backup\\BM_NA_MX.mgi"))
            {
                File.Delete(UserProfile.CurrentProfile.MapsFolder + "Backup\\BM_NA_MX.mgi");
            }

            // Stays 0 when the file is not found in the listing, in which case the space check
            // always passes.
            ulong BM_NA_MX_Size = 0;

            List<MapSend.Communication.DeviceProtocol.FileInfo> fileList = CurrentDevice.Device.FindFiles(@"\HDD\MAP_DATA\", false);
            foreach (MapSend.Communication.DeviceProtocol.FileInfo fInfo in fileList)
            {
                // Device paths are compared lower-cased, so differences in case in the listing
                // still match.
                if (fInfo.filePath.ToLower() == @"\hdd\map_data\bm_na_mx.mgi")
                {
                    BM_NA_MX_Size = fInfo.fileSize;
                    break;
                }
            }

            string rootdirectory = Path.GetPathRoot(UserProfile.CurrentProfile.MapsFolder);
            // Uses the first character of the root as the drive letter, for example "C:\" gives
            // "C".
            DriveInfo drive = new DriveInfo(rootdirectory.Substring(0, 1));

            if ((ulong)(drive.AvailableFreeSpace) < BM_NA_MX_Size)
            {
                string noSpaceOnMemoryCard = string.Format(Resources.stringMapCopyErrNoSpaceForMap, "BM_NA_MX.mgi");
                MessageBoxEx.Show(this,
                                  noSpaceOnMemoryCard,
                                  Resources.StringError,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                return false;
            }

            // One-entry copy list for the progress dialog, which runs the copy modally and reports
            // failure through ErrorInfo.
            var CopyList = new List<MyGPS.FileCopyProgress2.CopyInfo>(1);
            var copyInfo = new MyGPS.FileCopyProgress2.CopyInfo();
            copyInfo.srcFullPath = @"\HDD\MAP_DATA\BM_NA_MX.mgi";
            copyInfo.dstFullPath = UserProfile.CurrentProfile.MapsFolder + "Backup\\BM_NA_MX.mgi";
            copyInfo.fileSize = BM_NA_MX_Size;
            CopyList.Add(copyInfo);
            MyGPS.FileCopyProgress2 dlg = new MyGPS.FileCopyProgress2(CopyList, false);
            if (null == dlg)
            {
                return false;
            }
            dlg.ShowDialog(this);
            if (null != dlg.ErrorInfo)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A cancelled backup prompt closes the whole wizard. If FilePath is absent, the downloader
        /// is created but never started and the UI is left unchanged.
        /// </summary>
        private void buttonYes_Click(object sender, System.EventArgs e)
        {
            if (!PromptUDSBackup())
            {
                this.Exit();
                return;
            }

            XmlNode filepath = null;

            // Instantiate a MSPLibrary.Downloader
            m_downloader = new MSPLibrary.Downloader(Resources.stringDownloaderTimeRemain, Resources.stringDownloaderSpeed, Resources.stringDownloaderSpeedUnits, Resources.stringDownloaderPercent);

            filepath = m_xmldocument.DocumentElement.SelectSingleNode("/ValnotixUpdate/FilePath");
            if (filepath != null)
            {
                // Enable the user interface
                buttonNo.Enabled = true;
                // Yes and the auto-check box are locked during the download; No now cancels it.
                buttonDetails.Enabled = true;
                buttonYes.Enabled = false;
                checkBoxAutoCheck.Enabled = false;

                // Packages are downloaded into an MVP_Downloads folder under the user's temp path,
                // created on demand.
                string strDownload_Dir = System.IO.Path.GetTempPath() + "\\MVP_Downloads\\";
                if (!System.IO.Directory.Exists(strDownload_Dir))
                {
                    System.IO.Directory.CreateDirectory(strDownload_Dir);
                }

                string strDownloadUrl = filepath.InnerText;
                // make sure the url starts with the http:, ftp, or file: prefix
                if (!strDownloadUrl.StartsWith(@"http") &&
                    !strDownloadUrl.StartsWith(@"file") &&
                    !strDownloadUrl.StartsWith(@"ftp"))
                {
                    strDownloadUrl = @"http://" + strDownloadUrl;
                }

                // By default the package is unpacked after download, kept on disk, and not run
                // automatically.
                m_downloader.setFile(strDownloadUrl, strDownload_Dir);
                m_downloader.setProgressBar(this.progressBarDownloadUpdate);
                m_downloader.setAutoExecute(false);
                m_downloader.setAutoUncompress(true);
                m_downloader.setAutoDeleteFile(false);
                m_downloader.setAutoCloseProgressBar(false);
                m_downloader.setWebBrowser(null);

                // An .exe package is run by the downloader instead of being unpacked;
                // PerformUpdate then sees isAutoExecute and only exits.
                if (strDownloadUrl.ToLower().EndsWith(@".exe"))
                {
                    m_downloader.setAutoExecute(true);
                    m_downloader.setAutoUncompress(false);
                }

                // start downloading the update file
                m_downloader.start();
                // timer1_Tick notices completion; the download itself runs inside the downloader.
                timer1.Enabled = true;
            }
            filepath = null;
        }

        /// <summary>
        /// During a download this cancels it and re-enables Yes so the user can retry; with no
        /// download running it closes the wizard.
        /// </summary>
        private void buttonNo_Click(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;

            if (m_downloader != null)
            {
                //Cancel downloading......
                m_downloader.Dispose();
                m_downloader = null;

                // Enable the user interface
                buttonNo.Enabled = true;
                buttonDetails.Enabled = true;
                buttonYes.Enabled = true;
                checkBoxAutoCheck.Enabled = true;

                return;
            }

            this.Exit();
        }

        private void buttonDetails_Click(object sender, System.EventArgs e)
        {
            UpdateDetailsForm updatedetailsform_dialog = new UpdateDetailsForm(m_xmldocument);
            updatedetailsform_dialog.ShowDialog(this);
        }

        private void Exit()
        {
            // The timer is stopped before the downloader is disposed, so a pending Tick cannot
            // start PerformUpdate on a cancelled download.
            timer1.Enabled = false;
            // cancel the download
            if (m_downloader != null)
            {
                //Cancel downloading......
                m_downloader.Dispose();
                m_downloader = null;
            }

            MSPLibrary.Register register = new MSPLibrary.Register();

            // The checkbox state is saved as "True" or "False", which the constructor reads back
            // with Boolean.Parse.
            register.SetRegistery(@"Valnotix\VantagePoint\Settings", "AutoCheckUpdate", checkBoxAutoCheck.Checked.ToString());

            if (log != null)
            {
                log.Close();
            }

            if (register != null)
            {
                register.Dispose();
            }

            this.Close();
            return;
        }

        /// <summary>
        /// Searches the unpacked folder and all subfolders for .exe files and returns null if none
        /// exist. With one match it is returned; with several, one named mgnfwupd (any case) wins,
        /// otherwise the first listed. Example: [a.exe, sub\MgnFwUpd.exe] gives index 1.
        /// </summary>
        private string GetUpdateExecutable(string updatePackageFolder)
        {
            string updateExecutablePath = null;
            string[] exefiles = Directory.GetFiles(updatePackageFolder, "*.exe", SearchOption.AllDirectories);
            if (exefiles.Length > 0)
            {
                int index = 0;
                if (exefiles.Length > 1)
                {
                    for (int i = 0; i < exefiles.Length; ++i)
                    {
                        string tmpFile = exefiles[i];
                        if (Path.GetFileNameWithoutExtension(tmpFile).ToLower() == "mgnfwupd")
                        {
                            index = i;
                            break;
                        }
                    }
                }
                updateExecutablePath = exefiles[index];
            }

            return updateExecutablePath;
        }

        /// <summary>
        /// Called once by timer1_Tick after the download stops. Every path ends in Exit, whether or
        /// not an updater was started.
        /// </summary>
        private void PerformUpdate()
        {
            // execute from browser
            if (m_downloader.isAutoExecute())
            {
                this.Exit();
                return;
            }

            // uncompress had failed
            if (!m_downloader.UncompressSuccesfully)
            {
                MessageBoxEx.Show(this,
                      Resources.stringAutoUpdateDownloadFail,
                      Resources.StringError,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                this.Exit();
                return;
            }

            string updatetDir = m_downloader.UncompressDir;
            if (updatetDir == null)
            {
                this.Exit();
                return;
            }

            string args = null;
            switch (updateType)
            {
                case UpdateType.MS:
                    {

                        // Arguments: the language string, the quoted unpack folder and the quoted
                        // path of the running program, so the updater knows what to replace.
                        args = Resources.stringAutoUpdateLanguage;
                        args = args + " \"" + updatetDir + "\"";
                        args = args + " \"" + System.Windows.Forms.Application.ExecutablePath + "\"";

                        string executablePath = Path.Combine(Application.StartupPath, "Update.exe");

                        // An updater shipped in the package, VPUpdate.exe, is used instead of the
                        // bundled Update.exe.
                        if (File.Exists(updatetDir + "\\VPUpdate.exe"))
                        {
                            executablePath = updatetDir + "\\VPUpdate.exe";
                        }

                        ProcessStartInfo psi = new ProcessStartInfo(executablePath, args);
                        try
                        {
                            Process pr = Process.Start(psi);
                            MainFrame2007 mainForm = MainFrame2007.Instance;
                            if (mainForm != null)
                            {
                                // The main window is closed right after launch so the updater can
                                // replace the running program's files.
                                mainForm.CloseForAutoUpdate();
                            }
                        }
                        catch
                        {
                        }

                        break;
                    }

                case UpdateType.GPS:
                    {
                        DialogResult dlgRes;
                        // Repeats the prompt until a device is connected; Cancel abandons the
                        // update.
                        while (null == CurrentDevice.Device)
                        {
                            dlgRes = MessageBoxEx.Show(this,
                                           Resources.stringGPSErrNotConnected, Resources.StringError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                            if (DialogResult.Cancel == dlgRes)
                            {
                                this.Exit();
                                return;
                            }

                        }

                        // Here args holds the updater's executable path, not its arguments; with
                        // no .exe found nothing is launched.
                        args = this.GetUpdateExecutable(updatetDir);
                        if (args == null)
                        {
                            break;
                        }
                        switch (CurrentDevice.Device.Model)
                        {
                            case DeviceModel.MiniULC:
                            case DeviceModel.Compass:
                            case DeviceModel.Touch:
                                {
                                    // The device is disconnected before the updater starts, and
                                    // the process is passed to CurrentDevice with
                                    // EnableRaisingEvents set so its exit raises an event. Models
                                    // not listed launch nothing.
                                    CurrentDevice.DisconnectDevice();

                                    Process ps = System.Diagnostics.Process.Start(args);
                                    ps.EnableRaisingEvents = true;
                                    CurrentDevice.MassStorageUpdateStarted(ps);
                                }
                                break;
                            case DeviceModel.Neptune_0:
                            case DeviceModel.Neptune_1:
                            case DeviceModel.LCH_0:
                            case DeviceModel.LCH_1:
                            case DeviceModel.LCH_2:
                                {
                                    // display messagebox to backup base map
                                    PromptBasemapBackup();
                                    CurrentDevice.DisconnectDevice();

                                    Process ps = System.Diagnostics.Process.Start(args);
                                    ps.EnableRaisingEvents = true;
                                    CurrentDevice.JCPFWUpdateStarted(ps);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    }

                case UpdateType.Map:
                    {
                        DialogResult dlgRes;
                        while (null == CurrentDevice.Device)
                        {
                            dlgRes = MessageBoxEx.Show(this,
                                           Resources.stringGPSErrNotConnected, Resources.StringError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                            if (DialogResult.Cancel == dlgRes)
                            {
                                this.Exit();
                                return;
                            }
                        }

                        try
                        {
                            string mapUpdateAppPath = Path.Combine(Application.StartupPath, "MapUpdate.exe");
                            // A MapUpdate.exe shipped in the package is used instead of the one
                            // next to the program.
                            if (File.Exists(updatetDir+"\\MapUpdate.exe"))
                            {
                                mapUpdateAppPath = updatetDir + "\\MapUpdate.exe";
                            }

                            // Arguments: the UI culture name (for example "en-US"), the quoted
                            // unpack folder and the quoted MapPath. If intermediateXML or that
                            // node is null, the exception is caught and the wizard exits.
                            string mapUpdateArgs = System.Threading.Thread.CurrentThread.CurrentUICulture + " \"" + updatetDir + "\" \"" + intermediateXML.SelectSingleNode("/ValnotixGPS/MapPath").InnerText + "\"";

                            Process ps = Process.Start(mapUpdateAppPath, mapUpdateArgs);
                            ps.EnableRaisingEvents = true;
                            // Only RAPI devices are disconnected and handed the process; other
                            // devices stay connected during the map update.
                            if (CurrentDevice.Device.Type == DeviceType.RAPI)
                            {
                                CurrentDevice.DisconnectDevice();
                                CurrentDevice.JCPFWUpdateStarted(ps);
                            }
                        }
                        catch { }
                        break;
                    }
            }
            this.Exit();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before PerformUpdate runs, so the update is started only once
            // even though message boxes in it keep messages flowing.
            if( m_downloader != null && ! m_downloader.IsInProgress() )
            {
                timer1.Stop();
                PerformUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		/// <summary>
		/// Creates the controls; their texts, sizes and positions come from the form's resources
		/// through ApplyResources. timer1 is added to components, so Dispose releases it.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateWizard));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelNotificationDescription = new DevComponents.DotNetBar.LabelX();
            this.buttonYes = new DevComponents.DotNetBar.ButtonX();
            this.buttonNo = new DevComponents.DotNetBar.ButtonX();
            this.buttonDetails = new DevComponents.DotNetBar.ButtonX();
            this.checkBoxAutoCheck = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelNotificationTitle = new DevComponents.DotNetBar.LabelX();
            this.openFileDialogScript = new System.Windows.Forms.OpenFileDialog();
            this.progressBarDownloadUpdate = new ExtendedDotNET.Controls.ProgressBarEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MapSend.Properties.Resources.imageUpdateWizard;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelNotificationDescription
            // 
            resources.ApplyResources(this.labelNotificationDescription, "labelNotificationDescription");
            this.labelNotificationDescription.Name = "labelNotificationDescription";
            this.labelNotificationDescription.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelNotificationDescription.WordWrap = true;
            // 
            // buttonYes
            // 
            this.buttonYes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonYes, "buttonYes");
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonNo, "buttonNo");
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // buttonDetails
            // 
            this.buttonDetails.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDetails, "buttonDetails");
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // checkBoxAutoCheck
            // 
            resources.ApplyResources(this.checkBoxAutoCheck, "checkBoxAutoCheck");
            this.checkBoxAutoCheck.Name = "checkBoxAutoCheck";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelNotificationTitle
            // 
            resources.ApplyResources(this.labelNotificationTitle, "labelNotificationTitle");
            this.labelNotificationTitle.Name = "labelNotificationTitle";
            // 
            // openFileDialogScript
            // 
            this.openFileDialogScript.FileName = "Script";
            resources.ApplyResources(this.openFileDialogScript, "openFileDialogScript");
            // 
            // progressBarDownloadUpdate
            // 
            this.progressBarDownloadUpdate.BarOffset = 1;
            this.progressBarDownloadUpdate.Caption = "";
            this.progressBarDownloadUpdate.CaptionColor = System.Drawing.Color.Black;
            this.progressBarDownloadUpdate.CaptionMode = ExtendedDotNET.Controls.ProgressCaptionMode.Percentage;
            this.progressBarDownloadUpdate.CaptionShadowColor = System.Drawing.Color.White;
            this.progressBarDownloadUpdate.ChangeByMouse = false;
            this.progressBarDownloadUpdate.DashSpace = 2;
            this.progressBarDownloadUpdate.DashWidth = 5;
            this.progressBarDownloadUpdate.Edge = ExtendedDotNET.Controls.ProgressBarEdge.Diffused;
            this.progressBarDownloadUpdate.EdgeColor = System.Drawing.Color.Gray;
            this.progressBarDownloadUpdate.EdgeLightColor = System.Drawing.Color.LightGray;
            this.progressBarDownloadUpdate.EdgeWidth = 1;
            this.progressBarDownloadUpdate.FloodPercentage = 0.2F;
            this.progressBarDownloadUpdate.FloodStyle = ExtendedDotNET.Controls.ProgressFloodStyle.TwoSide;
            this.progressBarDownloadUpdate.Invert = false;
            resources.ApplyResources(this.progressBarDownloadUpdate, "progressBarDownloadUpdate");
            this.progressBarDownloadUpdate.MainColor = System.Drawing.Color.LimeGreen;
            this.progressBarDownloadUpdate.Maximum = 100;
            this.progressBarDownloadUpdate.Minimum = 0;
            this.progressBarDownloadUpdate.Name = "progressBarDownloadUpdate";
            this.progressBarDownloadUpdate.Orientation = ExtendedDotNET.Controls.ProgressBarDirection.RightToLeft;
            this.progressBarDownloadUpdate.ProgressBackColor = System.Drawing.Color.White;
            this.progressBarDownloadUpdate.ProgressBarStyle = ExtendedDotNET.Controls.ProgressStyle.Raise;
            this.progressBarDownloadUpdate.SecondColor = System.Drawing.Color.White;
            this.progressBarDownloadUpdate.Shadow = true;
            this.progressBarDownloadUpdate.ShadowOffset = 1;
            this.progressBarDownloadUpdate.Step = 1;
            this.progressBarDownloadUpdate.TextAntialias = true;
            this.progressBarDownloadUpdate.Value = 33;
            // 
            // UpdateWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBarDownloadUpdate);
            this.Controls.Add(this.labelNotificationTitle);
            this.Controls.Add(this.checkBoxAutoCheck);
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.labelNotificationDescription);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UpdateWizard_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #region Private section
        /// <summary>
        /// Unknown is the starting value; SetUpdateScript replaces it only for the SW, FW and MP
        /// software types.
        /// </summary>
        private enum UpdateType
        {
            GPS = 0,
            Map = 1,
            MS = 2,
            Unknown = 3
        }
        #endregion

        /// <summary>
        /// Closing the window by any means also goes through Exit, so the auto-check setting is
        /// saved and any download is cancelled.
        /// </summary>
        private void UpdateWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            Exit();
        }
    }
}
