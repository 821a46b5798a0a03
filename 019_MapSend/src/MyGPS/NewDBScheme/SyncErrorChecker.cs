using System;

using MapSend.Communication;
using MapSend.Properties;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Turns the state of the unit into a SyncException after an operation on it has failed: the
    /// unit is gone, its card is missing or the card is full.
    /// </summary>
    public static class SyncErrorChecker
    {
        /// <summary>
        /// Below this many free bytes the unit counts as full (the same limit TouchSyncForm uses).
        /// </summary>
        private const ulong MinFreeSpace = 32768;

        /// <summary>
        /// Throws when no unit is connected or the connected one no longer answers.
        /// </summary>
        public static void CheckDeviceConnection()
        {
            if (CurrentDevice.Device == null || !CurrentDevice.CheckDeviceConnection())
                throw new SyncException(Resources.stringGPSErrNotConnected);
        }

        /// <summary>
        /// Throws when the unit of this model is not the one connected, or when the storage
        /// holding its user data cannot be reached (no card in place).
        /// </summary>
        public static void CheckDeviceConnection(DeviceProtocol.DeviceModel deviceModel)
        {
            CheckDeviceConnection();

            if (CurrentDevice.Device.Model != deviceModel)
                throw new SyncException(Resources.stringGPSErrNotConnected);

            ulong freeSpace, totalSpace, totalFreeSpace;
            if (!CurrentDevice.Device.GetDiskFreeSpace(UserDataFolder,
                    out freeSpace, out totalSpace, out totalFreeSpace) || totalSpace == 0)
                throw new SyncException(Resources.stringGPSSDCardIsNotInserted);
        }

        /// <summary>
        /// Throws when the storage of the folder (null: the unit's user data) is missing or has
        /// less than MinFreeSpace bytes free.
        /// </summary>
        public static void CheckFreeSpace(string folder)
        {
            CheckDeviceConnection();

            ulong freeSpace, totalSpace, totalFreeSpace;
            bool known = folder == null
                ? CurrentDevice.Device.GetDiskFreeSpace(UserDataFolder,
                    out freeSpace, out totalSpace, out totalFreeSpace)
                : CurrentDevice.Device.GetDiskFreeSpace(folder,
                    out freeSpace, out totalSpace, out totalFreeSpace);

            if (!known || totalSpace == 0)
                throw new SyncException(Resources.stringGPSSDCardIsNotInserted);

            if (freeSpace < MinFreeSpace)
                throw new SyncException(Resources.stringUDSSyncStatusNoFreeSpace);
        }

        /// <summary>
        /// Where the unit keeps user data: the store folder of a unit on the device link, the
        /// drive of a mass storage unit.
        /// </summary>
        private static DeviceProtocol.SpecialFolder UserDataFolder
        {
            get
            {
                return CurrentDevice.Device.Type == DeviceProtocol.DeviceType.RAPI
                    ? DeviceProtocol.SpecialFolder.UDSData : DeviceProtocol.SpecialFolder.RootFolder;
            }
        }
    }
}
