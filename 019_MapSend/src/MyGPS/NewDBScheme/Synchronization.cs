using System;
using System.Threading;

using MapEngine;
using MapSend.Communication;
using MapSend.Properties;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Synchronization of the PC's user data with the connected unit, for the units that
    /// SyncForm serves (Compass, Touch and the units on the device link). It picks the unit's
    /// SyncImplBase, lists the objects of both sides and moves the chosen ones on a worker
    /// thread; the UI polls CurrentStatus and GetCurrentStateDescription from a timer.
    /// </summary>
    public class Synchronization
    {
        /// <summary>
        /// Unknown is the two-way synchronization; Both is its other name.
        /// </summary>
        public enum Direction
        {
            Unknown,
            ToDevice,
            ToVP,
            Both = Unknown
        }

        public enum SyncStatus
        {
            EnumerationStarted,
            EnumerationFinished,
            SynchronizationStarted,
            SynchronizationFinished,
            Error
        }

        #region Variables

        private SyncImplBase syncImpl;
        private volatile SyncStatus status = SyncStatus.EnumerationFinished;
        private string errorMessage = "";

        private UserObjectsList enumeratedLocalObjects;
        private UserObjectsList enumeratedDeviceObjects;

        #endregion

        #region Constructors

        /// <summary>
        /// Throws SyncException when no unit is given or the unit can't be synchronized.
        /// </summary>
        public Synchronization(MapSendContext context, DeviceProtocol device)
        {
            if (device == null)
                throw new SyncException(Resources.stringGPSErrNotConnected);

            UserObjectsManager localBase = context.UserObjectsManager;
            switch (device.Model)
            {
                case DeviceProtocol.DeviceModel.Compass:
                    syncImpl = new CompassSyncImpl(localBase);
                    break;
                case DeviceProtocol.DeviceModel.Touch:
                    syncImpl = new TouchSyncImpl(localBase);
                    break;
                case DeviceProtocol.DeviceModel.Neptune_0:
                case DeviceProtocol.DeviceModel.Neptune_1:
                case DeviceProtocol.DeviceModel.LCH_0:
                case DeviceProtocol.DeviceModel.LCH_1:
                case DeviceProtocol.DeviceModel.LCH_2:
                    if (context.UnitDataManager.RemoteUds.RemoteUds == null)
                        throw new SyncException(Resources.stringUDSSyncErrRemoteDB);
                    syncImpl = new TritonSyncImpl(localBase, device.Model, context.UnitDataManager);
                    break;
                default:
                    throw new SyncException(Resources.stringUDSSyncErrApprGPS);
            }
        }

        #endregion

        #region Properties

        public SyncStatus CurrentStatus
        {
            get { return status; }
        }

        /// <summary>
        /// The text of the error that ended the last step (status Error).
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public UserObjectsList EnumeratedLocalObjects
        {
            get { return enumeratedLocalObjects; }
        }

        public UserObjectsList EnumeratedDeviceObjects
        {
            get { return enumeratedDeviceObjects; }
        }

        /// <summary>
        /// The PC's copies of the objects that the synchronization brought from the unit.
        /// </summary>
        public UserObjectsList ObjectsCopiedToVP
        {
            get { return syncImpl.ObjectsCopiedToVP; }
        }

        /// <summary>
        /// Asks, before geocache description images are downloaded for the unit, whether to do it
        /// (units that keep GPX files only).
        /// </summary>
        public event MassStorageSyncImpl.BeforeDownloadingImagesHandler BeforeDownloadingImages
        {
            add
            {
                MassStorageSyncImpl massStorageSync = syncImpl as MassStorageSyncImpl;
                if (massStorageSync != null)
                    massStorageSync.BeforeDownloadingImages += value;
            }
            remove
            {
                MassStorageSyncImpl massStorageSync = syncImpl as MassStorageSyncImpl;
                if (massStorageSync != null)
                    massStorageSync.BeforeDownloadingImages -= value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lists the objects of the PC (local) and of the unit (remote; only those in onlyFiles
        /// when given), with media files when asked. Returns when done: the status is then
        /// EnumerationFinished, or Error with ErrorMessage set.
        /// </summary>
        public void EnumerateUserObjects(bool local, bool remote, string[] onlyFiles, bool media)
        {
            status = SyncStatus.EnumerationStarted;
            enumeratedLocalObjects = null;
            enumeratedDeviceObjects = null;
            try
            {
                if (local)
                    enumeratedLocalObjects = syncImpl.EnumerateLocalObjects(media);
                if (remote)
                    enumeratedDeviceObjects = syncImpl.EnumerateDeviceObjects(onlyFiles, media);
                status = SyncStatus.EnumerationFinished;
            }
            catch (Exception e)
            {
                SetError(e);
            }
        }

        /// <summary>
        /// Starts moving remoteObjects to the PC and localObjects to the unit (either may be null)
        /// on a worker thread; the status goes from SynchronizationStarted to
        /// SynchronizationFinished or Error.
        /// </summary>
        public void SynchronizeAsync(UserObjectsList localObjects, UserObjectsList remoteObjects, OperationsForEqualObjects operation)
        {
            status = SyncStatus.SynchronizationStarted;
            Thread thread = new Thread(delegate()
            {
                try
                {
                    syncImpl.Synchronize(localObjects, remoteObjects, operation);
                    status = SyncStatus.SynchronizationFinished;
                }
                catch (Exception e)
                {
                    SetError(e);
                }
            });
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thread.IsBackground = true;
            thread.Start();
        }

        public void Abort()
        {
            syncImpl.Abort();
        }

        /// <summary>
        /// What the running step does, for the wait dialog: text (null while nothing is to be
        /// shown), whether a percentage is known, and the percentage.
        /// </summary>
        public void GetCurrentStateDescription(out string text, out bool showProgress, out uint progress)
        {
            text = null;
            showProgress = false;
            progress = 0;

            switch (syncImpl.CurrentAction)
            {
                case CurrentAction.Enumeration:
                    text = Resources.stringUpdateInitializing;
                    break;

                case CurrentAction.Transfering:
                    uint totalQty, transferedQty, totalWeight, transferedWeight;
                    syncImpl.GetCurrentStatistics(out totalQty, out transferedQty, out totalWeight, out transferedWeight);
                    text = string.Format(Resources.stringUDSTransferProgress, transferedQty, totalQty);
                    showProgress = true;
                    progress = Percent(transferedWeight, totalWeight);
                    break;

                case CurrentAction.SavingToFile:
                    text = Resources.stringUpdateCopyingFile;
                    break;

                case CurrentAction.PostProcessingFile:
                    ECopyingImagesState imagesState;
                    uint imagesProcessed, imagesTotal;
                    syncImpl.GetPostprocessingStat(out imagesState, out imagesProcessed, out imagesTotal);
                    if (imagesState == ECopyingImagesState.Downloading_Images && imagesTotal > 0)
                    {
                        text = string.Format(Resources.stringGPSLoadingImagesProgress, imagesProcessed, imagesTotal);
                        showProgress = true;
                        progress = Percent(imagesProcessed, imagesTotal);
                    }
                    else if (imagesState == ECopyingImagesState.Searching_Links)
                        text = Resources.stringGPSSearchImagesLinks;
                    else
                        text = Resources.stringGPSLoadingImages;
                    break;
            }
        }

        private static uint Percent(uint done, uint total)
        {
            if (total == 0)
                return 0;
            return Math.Min(100, (uint)(100UL * done / total));
        }

        /// <summary>
        /// A SyncException carries the text for the user; any other error is first put down to a
        /// unit that has gone, where that is so.
        /// </summary>
        private void SetError(Exception e)
        {
            if (e is SyncException)
            {
                errorMessage = e.Message;
            }
            else
            {
                errorMessage = Resources.stringUDSErrUnhandledEx;
                try
                {
                    SyncErrorChecker.CheckDeviceConnection();
                }
                catch (SyncException connectionError)
                {
                    errorMessage = connectionError.Message;
                }
            }
            status = SyncStatus.Error;
        }

        #endregion
    }
}
