/*
 * Restores a backup file onto the connected unit's user data store. It looks for the unit's backup
 * by serial number in the context's backups folder or lets the user pick one, asks for
 * confirmation, then pauses UnitDataManager's updates, opens the backup and synchronizes its
 * waypoints, geocaches, routes, tracks and multimedia into the unit's store. Updates resume
 * afterwards, and the user is told whether the restore worked.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using mgnUds;

using MapSend.Communication;
using MapSend.Properties;
using MapSend.Utils;

namespace MapSend.MyGPS
{
    /// <summary>
    /// Puts a backup made by MapSendContext.BackupRemoteUDS back onto the unit's store, which is
    /// emptied first.
    /// </summary>
    public static class UDSRestore
    {
        /// <summary>
        /// Takes the unit's own backup in BackupsPath (named after its serial number), or one the
        /// user picks when there is none, and asks before the unit's data is replaced. Returns true
        /// when the data was restored.
        /// </summary>
        public static bool RestoreRemoteUDS(MapSendContext context)
        {
            string strGUID = GPSInfoReader.GetSerialNumber(CurrentDevice.DeviceGUID);
            // A null or empty serial number falls back to a fixed name, so the path built below
            // always has a file name before ".bck".
            if (strGUID == null || strGUID.Length == 0)
                strGUID = "0000000000000";
            string backupFile = context.BackupsPath + strGUID + ".bck";

            if (!File.Exists(backupFile))
            {
                // Only reached when the expected backup is missing; the dialog opens in the
                // backups folder with the serial-based name filled in, and cancelling ends the
                // restore with false.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = context.BackupsPath;
                dlg.RestoreDirectory = true;
                dlg.FileName = strGUID;
                dlg.AddExtension = true;
                dlg.Filter = Resources.stringFileFormatBackup + " (*.bck)|*.bck";
                if (dlg.ShowDialog(MainFrame2007.Instance) != DialogResult.OK)
                    return false;
                backupFile = dlg.FileName;
            }

            if (MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSRestoreWarning, Resources.ApplicationName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return false;

            bool result = false;
            RemoteUDS remoteUds = context.UnitDataManager.RemoteUds;
            // Updates stop before the store is touched and are resumed by UpdateData after the try
            // block.
            context.UnitDataManager.StopUpdate();
            mgnCUdsNetSynchronization sync = null;
            mgnCUdsGpxExchange backupUds = null;
            try
            {
                backupUds = new mgnCUdsGpxExchange();
                backupUds.Open(backupFile, Application.StartupPath + "\\Data\\UDS\\uds_base.bin",
                    4096, 128, null, false, null, null);

                // If Init leaves RemoteUds null, no synchronization runs and result stays false,
                // which leads to the error message.
                remoteUds.Init(true, CurrentDevice.Device.RAPI);
                if (remoteUds.RemoteUds != null)
                {
                    sync = new mgnCUdsNetSynchronization();
                    sync.Start(backupUds, remoteUds.RemoteUds);
                    sync.Synchronize(mgnNetSyncDirection.OnlyInput,
                        mgnCUdsNetSynchronization.UdsSynchWayPoint | mgnCUdsNetSynchronization.UdsSynchGeoCache |
                        mgnCUdsNetSynchronization.UdsSynchRoute | mgnCUdsNetSynchronization.UdsSynchTrack |
                        mgnCUdsNetSynchronization.UdsSynchMultimedia);
                    // result turns true only after Synchronize returns without throwing; each
                    // caught exception leaves it false.
                    result = true;
                }
            }
            catch (mgnUdsException)
            {
            }
            catch (IOException)
            {
            }
            catch (DeviceProtocol.DeviceException)
            {
            }
            finally
            {
                if (sync != null)
                {
                    // Complete is told whether synchronization succeeded before the sync object is
                    // disposed; the opened backup is disposed last.
                    sync.Complete(result);
                    sync.Dispose();
                }
                if (backupUds != null)
                    backupUds.Dispose();
            }
            // Runs on success and after each caught failure, so the unit's data is reloaded either
            // way.
            context.UnitDataManager.UpdateData(true);

            if (result)
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSRestoreSuccess, Resources.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringCommonErrorOccur, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            return result;
        }
    }
}
