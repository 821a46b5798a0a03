using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Communication;
using MapSend.Properties;

using FileInfo = MapSend.Communication.DeviceProtocol.FileInfo;

namespace MapSend.MyGPS
{
    /// <summary>
    /// The work behind the map transfer screen (TransferMaps2): the unit's maps and free space,
    /// copies of maps either way (FileCopyProgress2 does the copying) and deleting maps on the
    /// unit. Base maps go to the unit's base map folder, other maps to its detail map folder; on a
    /// unit on the device link (memory and card) the user picks where a base map goes, and its
    /// base maps copied to the PC are kept as backups in the maps folder's Backup.
    /// </summary>
    public class TransferMapsManager
    {
        private MapSendContext mapsendContext;
        private List<string> copiedMaps = new List<string>();

        public TransferMapsManager(MapSendContext context)
        {
            mapsendContext = context;
        }

        /// <summary>
        /// The unit is on the device link (base maps in its memory, detail maps on its card).
        /// </summary>
        public bool IsTriton
        {
            get { return CurrentDevice.Device != null && CurrentDevice.Device.Type == DeviceProtocol.DeviceType.RAPI; }
        }

        /// <summary>
        /// Where the files of the last CopyMaps went (full paths on the receiving side).
        /// </summary>
        public List<string> CopiedMaps
        {
            get { return copiedMaps; }
        }

        /// <summary>
        /// False (with a message) when no unit is connected; cancelled tells whether the user
        /// stopped it.
        /// </summary>
        public bool OpenConnection(out bool cancelled)
        {
            cancelled = false;
            if (CurrentDevice.Device == null)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringGPSErrNotConnected, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The files in the unit's base map folder (its memory) and, where it is another folder, in
        /// its detail map folder (its card); a list is null when its folder can't be read. False
        /// when the unit is gone.
        /// </summary>
        public bool GetMapsFromDevice(out List<FileInfo> mapsList, out List<FileInfo> mapsListOnSD)
        {
            mapsList = null;
            mapsListOnSD = null;

            DeviceProtocol device = CurrentDevice.Device;
            if (device == null)
                return false;

            try
            {
                string baseMapsFolder = device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.BaseMaps);
                string detailMapsFolder = device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.DetailMaps);

                if (baseMapsFolder != null)
                    mapsList = device.FindFiles(baseMapsFolder, true);
                if (detailMapsFolder != null && (baseMapsFolder == null ||
                    String.Compare(detailMapsFolder.TrimEnd('\\'), baseMapsFolder.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase) != 0))
                    mapsListOnSD = device.FindFiles(detailMapsFolder, true);
            }
            catch (DeviceProtocol.DeviceException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Size and free space of the unit's storage for detail maps (its card), and of its memory
        /// for base maps (units on the device link only, zero otherwise). False when the storage
        /// can't be read.
        /// </summary>
        public bool GetDeviceSpaceInfo(out ulong totalSpace, out ulong freeSpace, out ulong memoryTotalSpace, out ulong memoryFreeSpace)
        {
            totalSpace = freeSpace = memoryTotalSpace = memoryFreeSpace = 0;

            DeviceProtocol device = CurrentDevice.Device;
            if (device == null)
                return false;

            ulong totalFreeSpace;
            if (!device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.DetailMaps, out freeSpace, out totalSpace, out totalFreeSpace))
                return false;
            if (IsTriton)
                device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.BaseMaps, out memoryFreeSpace, out memoryTotalSpace, out totalFreeSpace);
            return true;
        }

        /// <summary>
        /// Copies the maps' files to the unit or to the PC, asking before a file is copied over
        /// another; maps copied to the PC join the user's maps. Returns true when files were
        /// copied. Throws TransferMapException when a map's file is missing or the unit has no
        /// card; other failures are shown.
        /// </summary>
        public bool CopyMaps(List<TransferMapInfo> maps, bool toDevice)
        {
            copiedMaps.Clear();

            DeviceProtocol device = CurrentDevice.Device;
            if (device == null)
                throw new TransferMapException(TransferMapResult.DeviceIsNotConnected, null, toDevice);

            List<FileCopyProgress2.CopyInfo> filesToCopy = new List<FileCopyProgress2.CopyInfo>();
            foreach (TransferMapInfo map in maps)
            {
                string dstFolder = GetDestinationFolder(map, toDevice);
                if (dstFolder == null)
                    continue;

                foreach (TransferMapInfo.FileInfo file in map.files)
                {
                    bool exists = toDevice ? File.Exists(file.path) : device.GetFileSize(file.path) >= 0;
                    if (!exists)
                        throw new TransferMapException(TransferMapResult.MapIsNotExist, file.path, !toDevice);

                    FileCopyProgress2.CopyInfo copyInfo = new FileCopyProgress2.CopyInfo();
                    copyInfo.srcFullPath = file.path;
                    copyInfo.dstFullPath = dstFolder + Path.GetFileName(file.path);
                    copyInfo.fileSize = file.size;
                    filesToCopy.Add(copyInfo);
                }
            }
            if (filesToCopy.Count == 0)
                return false;

            FileCopyProgress2 dlg = new FileCopyProgress2(filesToCopy, toDevice);
            FileCopyProgress2.FileCopyEvent += OnFileCopyEvent;
            try
            {
                dlg.ShowDialog(MainFrame2007.Instance);
            }
            finally
            {
                FileCopyProgress2.FileCopyEvent -= OnFileCopyEvent;
            }

            List<string> newPCMaps = new List<string>();
            string backupFolder = UserProfile.CurrentProfile.MapsFolder + "Backup\\";
            foreach (FileCopyProgress2.CopyInfo copied in dlg.CopiedFiles)
            {
                copiedMaps.Add(copied.dstFullPath);
                if (!toDevice && !copied.dstFullPath.StartsWith(backupFolder, StringComparison.OrdinalIgnoreCase))
                    newPCMaps.Add(copied.dstFullPath);
            }
            if (newPCMaps.Count > 0 && mapsendContext.AddMaps(newPCMaps, false))
                mapsendContext.RaiseMapsContainerChanged(this);

            FileCopyProgress2.FileCopyError error = dlg.ErrorInfo;
            if (error != null)
            {
                string message;
                switch (error.status)
                {
                    case FileCopyProgress2.FileCopyResult.NoSDCard:
                        throw new TransferMapException(TransferMapResult.NoSDCard, error.mapPath, toDevice);
                    case FileCopyProgress2.FileCopyResult.NotEnoughSpace:
                        message = String.Format(Resources.stringMapCopyErrNoSpaceForMap, Path.GetFileName(error.mapPath));
                        break;
                    default:
                        message = Resources.stringMapCopyErr;
                        if (error.devException != null && !String.IsNullOrEmpty(error.devException.Message))
                            message += "\n\n" + error.devException.Message;
                        break;
                }
                MessageBoxEx.Show(MainFrame2007.Instance, message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (copiedMaps.Count > 0)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringTransferMapsCopied, Resources.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return copiedMaps.Count > 0;
        }

        /// <summary>
        /// Deletes the maps' files on the unit after the user agrees; base maps only where the unit
        /// allows it, and after one more question. listUpdated tells whether the unit's list
        /// changed; pcListUpdated whether the PC's did. Throws TransferMapException when a file is
        /// no longer on the unit.
        /// </summary>
        public void DeleteMapsOnDevice(List<TransferMapInfo> maps, out bool listUpdated, out bool pcListUpdated)
        {
            listUpdated = false;
            pcListUpdated = false;

            DeviceProtocol device = CurrentDevice.Device;
            if (device == null || maps.Count == 0)
                return;

            if (MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringTransferMapsDeleteQuestion, Resources.ApplicationName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            foreach (TransferMapInfo map in maps)
            {
                if (map.type == MapType.Base)
                {
                    if (!device.CanDeleteBaseMaps)
                    {
                        MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringMapsErrDefBaseMapDelete, Resources.StringError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    if (MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringTransferMapsBMDeleteOnUnit, Resources.ApplicationName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        continue;
                }

                foreach (TransferMapInfo.FileInfo file in map.files)
                {
                    if (device.GetFileSize(file.path) < 0)
                        throw new TransferMapException(TransferMapResult.MapIsNotExist, file.path, true);
                    try
                    {
                        device.DeleteFile(file.path);
                    }
                    catch (DeviceProtocol.DeviceException)
                    {
                        MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringTransferMapsDeleteFail + "\n\n" + file.path,
                            Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    listUpdated = true;
                }
            }
        }

        /// <summary>
        /// The folder (ending with a backslash) a map goes to; null when the unit gives none or the
        /// user cancels.
        /// </summary>
        private string GetDestinationFolder(TransferMapInfo map, bool toDevice)
        {
            if (!toDevice)
                return UserProfile.CurrentProfile.MapsFolder + (IsTriton && map.type == MapType.Base ? "Backup\\" : "");

            DeviceProtocol.SpecialFolder folder = map.type == MapType.Base ?
                DeviceProtocol.SpecialFolder.BaseMaps : DeviceProtocol.SpecialFolder.DetailMaps;
            if (IsTriton && map.type == MapType.Base)
            {
                using (MapCopyDirection dlg = new MapCopyDirection(map.name))
                {
                    dlg.ShowDialog(MainFrame2007.Instance);
                    switch (dlg.CopyDirectionResult)
                    {
                        case MapCopyDirection.CopyDirection.ToMemory:
                            folder = DeviceProtocol.SpecialFolder.BaseMaps;
                            break;
                        case MapCopyDirection.CopyDirection.ToSDCard:
                            folder = DeviceProtocol.SpecialFolder.DetailMaps;
                            break;
                        default:
                            return null;
                    }
                }
            }

            string path = CurrentDevice.Device.GetSpecialFolderPath(folder);
            return path == null ? null : path.TrimEnd('\\') + "\\";
        }

        /// <summary>
        /// Before a file is copied over another the user is asked; No skips the file.
        /// </summary>
        private void OnFileCopyEvent(object sender, FileCopyProgress2.FileCopyEventArgs e)
        {
            if (e.eventType != FileCopyProgress2.EventType.FileAlreadyExist)
                return;

            FileCopyProgress2 dlg = (FileCopyProgress2)sender;
            if (MessageBoxEx.Show(dlg, Resources.stringMapCopyResolvConflict + "\n\n" + Path.GetFileName(e.fileInfo.dstFullPath),
                    Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                dlg.ResumeCopying(true);
        }
    }
}
