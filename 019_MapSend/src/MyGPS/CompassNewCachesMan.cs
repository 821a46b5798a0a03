/*
 * Moves new geocaches from a connected device's geocache folder into the VP store and reports
 * progress. The static checks look for a GPX file with at least one object and for a logs file
 * larger than two bytes, using different file names for the Touch model. Start hands the objects
 * to a synchronizer and, if it starts, polls it on a 200 ms timer while a modal wait dialog blocks
 * Start. The timer updates progress and closes the dialog on finish, disconnection or a failed
 * status check. Start then refreshes user data and, on success, deletes the device file and opens
 * the publishing dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO;
using MapSend.Utils;
using MapSend.Communication;
using MapSend.CommonControls;

namespace MapSend.MyGPS
{
    /// <summary>
	/// Manager for moving new geocaches from 'New Geocaches' special folder to the VP
	/// </summary>
    public class CompassNewCachesMan
    {
        /// <summary>
        /// Returns false when there is no device, no file, or a file in which GPXParser finds no
        /// object.
        /// </summary>
        public static bool IsNewGeocachesExist()
        {
            if (CurrentDevice.Device == null)
            {
                return false;
            }

            string geocachesFolder = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches);
            string geocachesFile = geocachesFolder + "\\NewGeoCaches.gpx";
            // The Touch model keeps the same data under another file name; ProcessCopyResult picks
            // the name the same way.
            if (CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Touch)
            {
                geocachesFile = geocachesFolder + "\\Valnotix_New_GeoCaches.gpx";
            }

            if (File.Exists(geocachesFile))
            {
                if (GPXParser.IsAnyObject(geocachesFile))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsNewLogsExist()
        {
            if (CurrentDevice.Device == null)
            {
                return false;
            }

            string geocachesFolder = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches);
            string logsFile = geocachesFolder + "\\newlogs.txt";
            if (CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Touch)
            {
                logsFile = geocachesFolder + "\\logs.txt";
            }

            try
            {
                // newlogs.txt usually contains BOM + line separator; limit to > 2 byte to make sure
                // that file contains some logs
                if (File.Exists(logsFile))
                {
                    // The file is opened only to read its length; any error, such as a locked
                    // file, makes the method return false.
                    FileStream fs = new FileStream(logsFile, FileMode.Open);
                    long logsSize = fs.Length;
                    fs.Close();
                    fs.Dispose();

                    if (logsSize > 2)
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        private MapSendContext mapsendContext;
        GPXObjectsList newCachesList;
        CompassSynchronizationObsolete syncMan;

        /// <summary>
        /// Windows Forms timer, so its ticks run on the UI thread while the modal dialog is shown.
        /// </summary>
        Timer timer = new Timer();
        /// <summary>
        /// Created once per instance; FinishMoving sets it to null, so a later Start on the same
        /// instance shows no dialog.
        /// </summary>
        WaitDialog waitDialog = new WaitDialog();

        public CompassNewCachesMan(MapSendContext context)
        {
            mapsendContext = context;
            syncMan = new CompassSynchronizationObsolete(mapsendContext, CompassSynchronizationObsolete.Direction.ToVP);

            waitDialog.Title = Properties.Resources.stringSyncMoveToVP;
            waitDialog.LabelText = null;
            waitDialog.ProgressType = eProgressItemType.Standard;
            waitDialog.ProgressValue = 0;

            timer.Interval = 200;
            timer.Tick += new EventHandler(OnTimerTick);
        }

        public void Start(List<GPXObjectInfo> remoteObjects)
        {
            // Copies the objects into a new list, which also gives ShowCurrentStateOfMoving its
            // object count and total weight.
            newCachesList = new GPXObjectsList();
            foreach (GPXObjectInfo remoteObject in remoteObjects)
            {
                newCachesList.Add(remoteObject);
            }

            // If Synchronize returns false, a not-connected error is shown and nothing else runs.
            if (syncMan.Synchronize(null, newCachesList))
            {
                timer.Start();
                if (waitDialog != null && waitDialog.IsDisposed == false)
                {
                    // ShowDialog blocks until FinishMoving closes it, so ProcessCopyResult runs
                    // after the move has ended or been aborted; when no dialog is shown, it runs
                    // straight away.
                    waitDialog.ShowDialog(MainFrame2007.Instance);
                }
                ProcessCopyResult();
            }
            else
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(Properties.Resources.stringGPSErrNotConnected, Properties.Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Used on disconnection or a failed status check: it stops polling, aborts the
        /// synchronizer and closes the dialog.
        /// </summary>
        private void AbortMoving()
        {
            timer.Stop();

            syncMan.Abort();

            FinishMoving();
        }

        private void FinishMoving()
        {
            timer.Stop();

            if (CurrentDevice.Device != null)
            {
                // Resets the device's own progress value.
                CurrentDevice.Device.ProgressValue = 0;
            }

            waitDialog.CloseDialog();
            waitDialog = null;
        }

        private void ProcessCopyResult()
        {
            // User data is refreshed before the result is checked, whatever that result is.
            mapsendContext.UpdateUserDataDisplayContainer(true);
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
        
            switch (syncMan.Result)
            {
                case CompassSynchronizationObsolete.SynchResult.OK:
                    {
                        try
                        {
                            string geocachesFolder = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches);
                            string geocachesFile = geocachesFolder + "\\NewGeoCaches.gpx";
                            if (CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Touch)
                            {
                                geocachesFile = geocachesFolder + "\\Valnotix_New_GeoCaches.gpx";
                            }

                            // The source file is deleted only after an OK result; an exception
                            // while deleting or in the publishing dialog shows the generic error
                            // message.
                            File.Delete(geocachesFile);
                            ShowGeocachesForPublish();
                        }
                        catch
                        {
                            DevComponents.DotNetBar.MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringUDSErrUnhandledEx, Properties.Resources.StringError,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                    }
                // Result values other than the three listed here show nothing.
                case CompassSynchronizationObsolete.SynchResult.NotEnoughSpace:
                case CompassSynchronizationObsolete.SynchResult.UnknownError:
                    {
                        DevComponents.DotNetBar.MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringUDSErrUnhandledEx, Properties.Resources.StringError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
            }
        }

        void ShowCurrentStateOfMoving()
        {
            if (CurrentDevice.Device == null)
            {
                return;
            }

            int numberOfObjects = newCachesList.Items.Count;
            int totalWeight = newCachesList.TotalWeight;

            int numberOfGpsObjectsCopiedToPC = 0;
            int weightOfGpsObjectsCopiedToPC = 0;
            int numberOfGpsObjectsCopiedToVP = 0;
            int weightOfGpsObjectsCopiedToVP = 0;

            syncMan.GetCurrentStatistics(out numberOfGpsObjectsCopiedToPC, out weightOfGpsObjectsCopiedToPC,
                out numberOfGpsObjectsCopiedToVP, out weightOfGpsObjectsCopiedToVP);

            // Objects copied to the PC and objects copied to the VP are counted together.
            int numberOfProcessedObjects = numberOfGpsObjectsCopiedToPC + numberOfGpsObjectsCopiedToVP;
            int totalWeightOfProcessedObjects = weightOfGpsObjectsCopiedToPC + weightOfGpsObjectsCopiedToVP;

            // Integer percentage of processed weight, with one added to the processed weight and
            // the result capped at 100. For a total of 200, processed 99 gives 100*100/200 = 50
            // and processed 200 gives 100. For a total of 50, processed 50 gives 102, which is
            // capped to 100. A zero total gives 0.
            int progress = (totalWeight > 0) ? (100 * (totalWeightOfProcessedObjects + 1) / totalWeight) : 0;
            if (progress > 100)
            {
                progress = 100;
            }

            string text = string.Format(Properties.Resources.stringUDSTransferProgress, numberOfProcessedObjects.ToString(), numberOfObjects.ToString());

            // After FinishMoving the dialog is null, so nothing is updated.
            if (waitDialog != null)
            {
                waitDialog.ProgressValue = progress;
                waitDialog.LabelText = text;
                if (CurrentDevice.Device != null)
                {
                    CurrentDevice.Device.ProgressValue = (uint)progress;
                }
            }
        }

        private void ShowGeocachesForPublish()
        {
            // The dialog receives the IDs of the geocaches the synchronizer copied to the VP.
            CompassNewGeocaches ncf = new CompassNewGeocaches(mapsendContext, syncMan.CopiedToVPGeocachesID);
            ncf.ShowDialog(MainFrame2007.Instance);
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            if (CurrentDevice.Device == null) // GPS is disconnected
            {
                AbortMoving();
                return;
            }

            // Any other status leads only to the status check below.
            switch (syncMan.CurrentStatus)
            {
                case CompassSyncStatus.SyncStarted:        
                {
                    ShowCurrentStateOfMoving(); 
                    break;
                }
                case CompassSyncStatus.SyncFinished:
                {
                    // The timer is stopped before the final update so no further tick runs;
                    // FinishMoving then closes the dialog and lets Start continue.
                    timer.Stop();
                    ShowCurrentStateOfMoving();
                    FinishMoving();
                    break;
                }
            }

            try
            {
                // Check if wait dialog login is still running. Close if the moving is completed
                // or if user click the Cancel button.
                if (waitDialog != null)
                {
                    waitDialog.CheckStatus();
                }
            }
            catch
            {
                // Any exception from the status check aborts the move.
                AbortMoving();
            }
        }
    }
}
