/*
 * Runs a queue of chosen updates one product at a time: each is downloaded in a modal DownloadForm
 * and then handed to an external installer process. ProcessUpdates stores the list and the
 * caller's SynchronizationContext and starts UpdateNext; OnDownloadFinished either installs the
 * product or, after an error prompt, moves on. A started installer advances the queue only when
 * its process exits, through UpdateProcess_Exited, which posts back to the captured context.
 * UpdatesProcessed is raised when the queue ends, stops on an error or is cancelled; the
 * VantagePointLite path instead exits the application after its dialog closes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using VantagePointLite.Communication;

using Microsoft.Win32;

using System.Windows.Forms;

namespace VantagePointLite
{
    /// <summary>
    /// Signature of UpdatesProcessed; this class always passes null as the event arguments.
    /// </summary>
    public delegate void UpdatesProcessedEventHandler(object sender, EventArgs e);
    /// <summary>
    /// Downloads the chosen updates one after another and starts the matching
    /// installer for the firmware, the software or the maps.
    /// </summary>
    public class Installer
    {
       

        /// <summary>
        /// Used here only to save settings before the VantagePointLite updater starts.
        /// </summary>
        UpdateManager manager;
        /// <summary>
        /// Queue supplied by ProcessUpdates and walked in order through currentProductNo.
        /// </summary>
        List<ProductVersionInfo> toInstall;
        /// <summary>
        /// Dialog for the current product; replaced on each UpdateNext, and repainted by
        /// PromptBasemapBackup while it waits.
        /// </summary>
        DownloadForm downloadForm;
        public event UpdatesProcessedEventHandler UpdatesProcessed;

        /// <summary>
        /// Starts at -1 so the first UpdateNext moves to index 0; with two products the third call
        /// reaches 2 and reports the queue empty.
        /// </summary>
        int currentProductNo = -1;
        /// <summary>
        /// Captured on the thread that calls ProcessUpdates so process-exit callbacks, which arrive
        /// on another thread, resume the queue there.
        /// </summary>
        SynchronizationContext uiContext;
        /// <summary>
        /// Set only after the VantagePointLite updater has been started; UpdateNext then exits the
        /// application once the dialog closes.
        /// </summary>
        bool exitAfterDownload;

        public Installer(UpdateManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Returns false, after raising UpdatesProcessed, only when the list is empty; otherwise
        /// the first download dialog is shown modally before this returns.
        /// </summary>
        public bool ProcessUpdates(List<ProductVersionInfo> toInstall)
        {
            this.toInstall = toInstall;
            uiContext = SynchronizationContext.Current;
            bool result = UpdateNext();
            if (!result)
            {
                if (UpdatesProcessed != null)
                {
                    UpdatesProcessed(this, null);
                }
                return false;
            }
            return true;
        }

        bool UpdateNext()
        {
            // Advances before the bounds check, so once past the end the index stays past it and
            // later calls keep returning false.
            currentProductNo++;
            if (currentProductNo >= toInstall.Count)
                return false;

            downloadForm = new DownloadForm(toInstall[currentProductNo]);
            downloadForm.DownloadFinished += OnDownloadFinished;
            downloadForm.ShowDialog();
            // Checked after ShowDialog so the exit happens only once the dialog is gone; see the
            // note in UpdateSoftware.
            if (exitAfterDownload)
                Application.Exit();
            return true;
        }

        /// <summary>
        /// Show error message if a product wasn't downloaded/installed.
        /// </summary>
        /// <param name="isLastUpdate">True if this was the last update in updates list</param>
        bool ShowErrorMessage(string message,bool isLastUpdate)
        {
            if (isLastUpdate)
            {
                MessageBox.Show(message,
                    Properties.Resources.stringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            DialogResult result = MessageBox.Show(message+"\r\n"
                + Properties.Resources.stringContinueQuestion, Properties.Resources.stringError, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Hand);
            if (result == DialogResult.Yes)
            {
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Dispatches by product type and returns false for any unlisted type; a true result means
        /// an installer was started, not that it finished.
        /// </summary>
        bool Install(ProductVersionInfo product,string updatePath)
        {
            switch (product.type)
            {
                case ProductType.Firmware:
                    return UpdateFirmware(updatePath);
                case ProductType.VantagePoint:
                    return UpdateSoftware(updatePath,false);
                case ProductType.VantagePointLite:
                    return UpdateSoftware(updatePath, true);
                case ProductType.Map:
                    
                    // Maps also pass the path of the file on the device that the update replaces.
                    return UpdateMap(updatePath,product.pathOfFileToBeUpdated);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Makes sure the device is reachable, then, if the basemap file can be opened on it,
        /// offers to back it up with MapUpdate.exe. Returns false only when the user cancels the
        /// connection retry; an unopenable file, a No answer and a finished backup all return true.
        /// </summary>
        bool PromptBasemapBackup()
        {
            RAPIWrapper.tnCRemoteAPIWrapper rapiWrapper = null;
            const string noBasemap = "\\HDD\\MAP_DATA\\BM_NA_MX.mgi";
            string message;
            DialogResult result;
            // Loops until RapiInitEx returns 0, building a new wrapper on each try and shutting
            // the failed one down before a retry.
            while (true)
            {
                rapiWrapper = new RAPIWrapper.tnCRemoteAPIWrapper();
                if (rapiWrapper.RapiInitEx() == 0) break;
                message = "";
                if (rapiWrapper.GetLastError() == MapSend.Communication.ActiveSyncError.PortBusy)
                {
                    message = Properties.Resources.stringGPSErrPortBusyRetry;
                }
                else
                {
                    message = Properties.Resources.stringGPSErrNotConnected;
                }
                result = MessageBox.Show(message, Properties.Resources.stringError, MessageBoxButtons.RetryCancel,
                    MessageBoxIcon.Error);
                if (result != DialogResult.Retry)
                {
                    return false;
                }
                rapiWrapper.CloseConnection();
                rapiWrapper.Terminate();
                rapiWrapper.RapiUninit();
                rapiWrapper.Dispose();
            }

            uint handle = rapiWrapper.CreateFileA(noBasemap, FileAccess.Read, FileShare.ReadWrite, FileMode.Open, FileOptions.None);
            // uint.MaxValue is treated as the open having failed, so there is nothing to back up.
            if (handle == uint.MaxValue)
            {
                ConnectHelper.Disconnect(rapiWrapper);
                return true;
            }
            rapiWrapper.CloseHandle(handle);

            DialogResult res = MessageBox.Show(Properties.Resources.stringBackupBMforFW,
                Properties.Resources.stringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The connection is closed before the answer is acted on, so MapUpdate.exe starts with
            // no wrapper held here.
            ConnectHelper.Disconnect(rapiWrapper);
            if (res != DialogResult.Yes)
            {
                return true;
            }

            string executablePath = Application.StartupPath + "\\MapUpdate.exe";
            // Arguments are the UI culture name, the BACKUP_ONLY word and the device path of the
            // basemap.
            string executableArgs = Thread.CurrentThread.CurrentUICulture + " BACKUP_ONLY " + noBasemap;

            Process p= Process.Start(executablePath, executableArgs);
            // Polls every 200 ms instead of waiting in one call so the download dialog can still
            // repaint while this thread is busy.
            while (!p.HasExited)
            {
                Thread.Sleep(200);
                if (downloadForm != null && !downloadForm.IsDisposed)
                {
                    downloadForm.Update();
                }
            }
            // With a null wrapper this only refreshes the disconnect time, which keeps device
            // arrivals from triggering ConnectHelper for the next 15 seconds.
            ConnectHelper.Disconnect(null);
            return true;
        }

        /// <summary>
        /// The update path may be the installer itself or a package folder searched by
        /// GetUpdateExecutable; the queue resumes when the started process exits.
        /// </summary>
        bool UpdateFirmware(string updatePath)
        {
            string firmwareFile = null;
            if (File.Exists(updatePath))
            {
                firmwareFile = updatePath;
            }
            else if (Directory.Exists(updatePath))
            {
                firmwareFile = GetUpdateExecutable(updatePath);
            }

            if (firmwareFile == null)
            {
                MessageBox.Show(Properties.Resources.stringUpdateIncorrect,
                    Properties.Resources.stringError, MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
                return false;
            }
            Process p = Process.Start(firmwareFile);
            // Exited is only raised when EnableRaisingEvents is true, so without this the queue
            // would not resume after this product.
            p.EnableRaisingEvents = true;
            p.Exited += UpdateProcess_Exited;
            return true;
        }

        bool UpdateSoftware(string updateDir,bool isVPLite)
        {
            // The full product is updated only after every process named VantagePoint has closed:
            // Retry checks again, Cancel aborts with false.
            if (!isVPLite)
            {
                while (true)
                {
                    Process[] vpProcesses = Process.GetProcessesByName("VantagePoint");
                    if (vpProcesses.Length > 0)
                    {
                        DialogResult shutDown = MessageBox.Show(Properties.Resources.stringVPShutDown, Properties.Resources.stringWarning,
                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
                        if (shutDown != DialogResult.Cancel) continue; else return false;
                    }
                    else
                    {
                        break;
                    }
                }

            }
            // Arguments are the language resource string, the quoted update folder, then the
            // quoted executable of the program being updated.
            string upArgs = Properties.Resources.stringUpdateLanguage;
            upArgs += " " + "\"" + updateDir + "\""; //update path is the first argument
            string symlink = ""; 
             if (isVPLite)
            {
                upArgs += " " + "\"" + Application.ExecutablePath + "\"";
            }
            else
            {
                //getting launch path of main app from registry
                string installDir = "";
                // The install folder comes from the InstallLocation value of this uninstall key; a
                // missing key or value aborts without a message.
                RegistryKey installLocation = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{1D21ED4F-3C5E-45C3-9795-8C8CB2AB31DC}");    

                if (installLocation != null)
                {
                     // defVal is the default returned when the value is absent.
                     installDir = (string) installLocation.GetValue("InstallLocation","defVal");
                     if (installDir == "defVal")
                     {
                         return false;
                     }
                     // No separator is inserted, so InstallLocation must already end with one.
                     upArgs += " " + "\"" + installDir + "VantagePoint.exe" + "\"";
                }
                else {
                    return false;
                }
            }
            // Defaults to Update.exe beside this program; a matching updater inside the package,
            // Update.exe for the lite edition or VPUpdate.exe for the full one, takes precedence.
            symlink =  Path.Combine(Application.StartupPath, "Update.exe");

            if (isVPLite) {
                if (File.Exists(updateDir + "\\Update.exe")){

                  symlink = updateDir + "\\Update.exe";
                }
            } else {

                if (File.Exists(updateDir + "\\VPUpdate.exe")){

                  symlink = updateDir + "\\VPUpdate.exe";
                }

            }
            ProcessStartInfo startInfo = new ProcessStartInfo(
                symlink, upArgs);
            try
            {
                if (isVPLite)
                {
                    manager.SaveSettings(true);
                    Process.Start(startInfo);
                    // This runs inside the download dialog's modal loop, where Mono's Application.Exit
                    // ends only that loop, not Application.Run: UpdateNext exits once the dialog has
                    // closed.
                    exitAfterDownload = true;
                }
                else
                {
                    // Only the full-product updater advances the queue on exit; the lite path
                    // never subscribes, so its queue ends with the application exit.
                    Process updateProcess = Process.Start(startInfo);
                    updateProcess.EnableRaisingEvents = true;
                    updateProcess.Exited += UpdateProcess_Exited;
                }
            }
            catch
            {
                // A failure to start is reported with the edition name and counts as a failed
                // install in OnDownloadFinished.
                string whatToUpdate = isVPLite ? Properties.Resources.stringVPLite : Properties.Resources.stringVantagePoint;
                string err = String.Format(Properties.Resources.stringUpdateError,whatToUpdate);
                MessageBox.Show( err, Properties.Resources.stringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same argument layout as UpdateSoftware, with the device path of the map file as the
        /// third argument; SpecMapUpdate.exe in the package replaces the bundled MapUpdate.exe.
        /// </summary>
        bool UpdateMap(string updateDir,string pathOnDevice)
        {
            string upArgs = Properties.Resources.stringUpdateLanguage;
            upArgs += " " + "\"" + updateDir + "\""; //update path is the first argument
            upArgs += " " + "\"" + pathOnDevice + "\"";
            ProcessStartInfo startInfo ;
            
            string symlink = Path.Combine(Application.StartupPath, "MapUpdate.exe");
            if (File.Exists(updateDir + "\\SpecMapUpdate.exe")) {

                symlink = updateDir + "\\SpecMapUpdate.exe";
            }
            startInfo = new ProcessStartInfo(symlink, upArgs);
            try
            {
                Process updateProcess = Process.Start(startInfo);
                updateProcess.EnableRaisingEvents = true;
                updateProcess.Exited += UpdateProcess_Exited;
                
            }
            catch
            {
                // The error names the map by its device file name without extension.
                string file = Path.GetFileNameWithoutExtension(pathOnDevice);
                string err = String.Format(Properties.Resources.stringUpdateError,
                    Properties.Resources.stringMap+file);
                MessageBox.Show(err, Properties.Resources.stringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches the folder and all subfolders for .exe files: a single hit is returned as is,
        /// several prefer the first named mgnfwupd in any letter case and fall back to the first
        /// found, and none gives null. E.g. setup.exe and MgnFwUpd.exe yields MgnFwUpd.exe.
        /// </summary>
        string GetUpdateExecutable(string updatePackageFolder)
        {
            string[] executables = Directory.GetFiles(updatePackageFolder, "*.exe", SearchOption.AllDirectories);
            if (executables.Length > 0)
            {
                int chosenExecutableIndex = 0;
                if (executables.Length > 1)
                {
                    for (int i = 0; i < executables.Length; i++)
                    {
                        string current = executables[i];
                        if (Path.GetFileNameWithoutExtension(current).ToLower() == "mgnfwupd")
                        {
                            chosenExecutableIndex = i;
                            break;
                        }
                    }
                }
                return executables[chosenExecutableIndex];
            }
            return null;
        }

        /// <summary>
        /// Raised on another thread when an installer exits; posting to uiContext runs the next
        /// download dialog on the original UI thread, and without a context it runs on the calling
        /// thread instead.
        /// </summary>
        void UpdateProcess_Exited(object sender, EventArgs e)
        {
            SendOrPostCallback next = delegate
            {
                bool hasNext = UpdateNext();
                // When the queue is exhausted after an installer exits, this is where
                // UpdatesProcessed is raised.
                if (!hasNext&&UpdatesProcessed!=null)
                {
                    UpdatesProcessed(this, null);
                }
            };
            if (uiContext != null)
                uiContext.Post(next, null);
            else
                next(null);
        }


        /// <summary>
        /// Decides what follows a finished download: errors ask whether to continue, a successful
        /// download starts the installer and waits for its exit, and Cancel ends the queue.
        /// </summary>
        void OnDownloadFinished(object sender, EventArgs e)
        {
            bool stopProcessing = false;
            switch (downloadForm.Result)
            {
                case DownloadResult.DownloadFail:
                    // Continuing is offered only if this was not the last product; a false from
                    // UpdateNext also ends processing.
                    stopProcessing = !ShowErrorMessage(Properties.Resources.stringDownloadFail,
                        currentProductNo == (toInstall.Count - 1));
                    if (!stopProcessing)
                    {
                        stopProcessing = !UpdateNext();
                    }
                    break;
                case DownloadResult.UncompressFail:
                    stopProcessing = !ShowErrorMessage(Properties.Resources.stringUncompressFail,
                        currentProductNo == (toInstall.Count - 1));
                    if (!stopProcessing)
                    {
                        stopProcessing = !UpdateNext();
                    }
                    break;
                case DownloadResult.OK:
                    // A failed install moves on without asking unless it was the last product; a
                    // successful one leaves advancing to UpdateProcess_Exited.
                    if (!Install(toInstall[currentProductNo], downloadForm.UpdatePath))
                    {
                        stopProcessing = currentProductNo == toInstall.Count - 1;
                        if (!stopProcessing)
                        {
                            stopProcessing = !UpdateNext();
                        }
                    }
                    break;
                case DownloadResult.Cancel:
                    stopProcessing = true;
                    break;
            }
            downloadForm.DownloadFinished -= OnDownloadFinished;
            // stopProcessing is true only for a cancel, a declined or last-item error, or an
            // exhausted queue.
            if (stopProcessing && UpdatesProcessed != null)
            {
                UpdatesProcessed(this, null);
            }
        }
    }
}
