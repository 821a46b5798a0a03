using System;

using mgnUds;
using RAPIWrapper;

using MapSend.Communication;
using MapSend.Properties;

namespace MapSend.MyGPS
{
    /// <summary>
    /// The user-data store of the connected unit, opened over the device link where the unit
    /// keeps it (DeviceProtocol.GetUDSLocation: schema and volume in its store folder).
    /// </summary>
    public class RemoteUDS
    {
        private mgnCUdsGpxExchange remoteUds;

        /// <summary>
        /// The open store; null while none is open (no unit on the device link).
        /// </summary>
        public mgnCUdsGpxExchange RemoteUds
        {
            get { return remoteUds; }
        }

        /// <summary>
        /// Opens the store of the connected unit again, emptied first when clear is set. Without a
        /// link nothing is opened. Throws DeviceException when the unit keeps no store or it can't
        /// be opened.
        /// </summary>
        public void Init(bool clear, tnCRemoteAPIWrapper rapi)
        {
            CloseBase();

            if (rapi == null || CurrentDevice.Device == null)
                return;

            DeviceProtocol.UDSDBLocation location = CurrentDevice.Device.GetUDSLocation();
            if (location == null)
                throw new DeviceProtocol.DeviceException(DeviceProtocol.CopyResult.CR_REMOTE_DB_NOT_APPR_UNIT,
                    Resources.stringUDSSyncErrApprGPS);

            if (clear)
                rapi.DeleteFile(location.udsVolumeName);

            mgnCUdsGpxExchange uds = new mgnCUdsGpxExchange();
            try
            {
                uds.Open(location.udsVolumeName, location.udsSchemeName, 4096, 128, rapi, false, null, null);
            }
            catch (mgnUdsException)
            {
                uds.Dispose();
                throw new DeviceProtocol.DeviceException(DeviceProtocol.CopyResult.CR_REMOTE_DB_OPEN_ERR,
                    Resources.stringUDSSyncErrRemoteDB);
            }
            remoteUds = uds;
        }

        /// <summary>
        /// Closes the store (before the link goes); RemoteUds is null afterwards.
        /// </summary>
        public void CloseBase()
        {
            if (remoteUds != null)
            {
                remoteUds.Dispose();
                remoteUds = null;
            }
        }
    }
}
