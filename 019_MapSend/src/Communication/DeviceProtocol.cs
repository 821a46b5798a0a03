/*
 * Defines the abstract contract for talking to a connected device, along with the shared types its
 * users need: model, connection kind, file entries, copy result codes, an exception carrying those
 * codes, and named device folders. Subclasses supply every file, folder, disk-space and time
 * operation and all the capability flags. The base itself keeps only the state a copy shares with
 * its caller: the bytes copied so far, a cancel flag the caller can set, and a finished flag. It
 * also has a BlockCopied event that subclasses fire through RaiseBlockCopied. Model and GUID are
 * read-only here and stay Unknown and null until a subclass assigns the protected fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MapInfoAccess;
using System.Xml;
using System.Runtime.CompilerServices;
using RAPIWrapper;

namespace MapSend.Communication
{
    public abstract class DeviceProtocol: IDisposable
    {
        /// <summary>
        /// Values run 0 to 8 implicitly, then MiniULC is pinned to 10, so 9 has no member and
        /// Venus4, Compass and Touch become 11, 12 and 13. Unknown is 99 and is the default held by
        /// the model field.
        /// </summary>
        public enum DeviceModel
        {
            explorist_210,
            explorist_400,
            explorist_500,
            explorist_XL,
            Neptune_0,
            Neptune_1,
            LCH_0,
            LCH_1,
            LCH_2,
            MiniULC = 10,
            Venus4,
            Compass,
            Touch,
            Unknown = 99
        }

        public enum DeviceType
        {
            MassStorage,
            RAPI,
            MUT
        }
        public struct FileInfo
        {
            public string filePath;
            public bool isDirectory;
            public ulong fileSize;
        }

        /// <summary>
        /// Zero means success and every failure has its own negative value; DeviceException carries
        /// one of these so callers can tell which step failed.
        /// </summary>
        public enum CopyResult
        {
            CR_OK = 0,
            CR_CONNECTION_ERR = -1,
            CR_UNIT_FILE_OPEN_ERR = -2,
            CR_PC_FILE_OPEN_ERR = -3,
            CR_UNIT_FILE_WRITE_ERR = -4,
            CR_FILE_COPY_TERMINATED = -5,
            CR_REMOTE_DB_OPEN_ERR = -6,
            CR_REMOTE_DB_NOT_APPR_UNIT = -7
        }

        public class DeviceException : Exception
        {
            private CopyResult result;
            private string message;
            private uint error_code;

            /// <summary>
            /// Used for platform errors: the text is looked up from the numeric code only when the
            /// code is above zero. A zero code, as in the cancel path of the copy methods, leaves
            /// Message null.
            /// </summary>
            public DeviceException(CopyResult res, UInt32 error)
            {
                result = res;
                error_code = error;
                if (error_code > 0)
                    message = ImageManager.GetErrorMessage(error_code);
            }
            public DeviceException(CopyResult res, string msg)
            {
                result = res;
                message = msg;
                error_code = 0;
            }
            public CopyResult Result
            {
                get { return result; }
            }
            /// <summary>
            /// Returns this class's own field rather than the base exception text, so whatever the
            /// constructor stored, including null, is what callers see.
            /// </summary>
            public override string Message
            {
                get { return message; }
            }
            public UInt32 ErrorCode
            {
                get { return error_code; }
            }
        }

        public enum SpecialFolder
        {
            RootFolder = 0,
            DetailMaps,
            BaseMaps,
            USBUpdate,
            UDSData,
            AppData,
            Multimedia,
            POIs,
            SpeedTraps,
            Geocaches,
            Waypoints,
            Routes,
            Tracks,
            AddressBook,
            Trips,
        }
        /// <summary>
        /// Holds two full device paths; RAPIDevice.GetUDSLocation fills both by joining the UDSData
        /// folder path with values read from the device registry.
        /// </summary>
        public class UDSDBLocation
        {
            public string udsSchemeName;
            public string udsVolumeName;

            public UDSDBLocation()
            {
                udsSchemeName = null;
                udsVolumeName = null;
            }
        }

        public abstract DeviceType Type
        {
            get;
        }
        public abstract string SDCardID
        {
            get;
        }
        public DeviceModel Model
        {
            get { return model; }
        }

        // device capabilities
        public abstract bool CanTransferData
        {
            get;
        }
        public abstract bool CanSyncData
        {
            get;
        }
        public abstract bool CanLoadGPX
        {
            get;
        }
        public abstract bool CanTransferMedia
        {
            get;
        }
        public abstract bool CanTransferMaps
        {
            get;
        }
        public abstract bool CanBackupData
        {
            get;
        }
        public abstract bool CanDeleteBaseMaps
        {
            get;
        }
        public abstract bool CanBackupBaseMaps
        {
            get;
        }
        public abstract bool CanDisplayRMP
        {
            get;
        }

        public abstract DeviceSupportedType[] CanExportDataTypes { get;}
        public abstract DeviceSupportedType[] CanImportDataTypes { get; }

        public abstract void CopyFileToDevice(string srcFileName, string dstFileName);
        public abstract void CopyFileToPC(string srcFileName, string dstFileName);

        public abstract string GetSpecialFolderPath(SpecialFolder folder);
        public abstract bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace,
            out ulong totalSpace, out ulong totalFreeSpace);
        public abstract bool GetDiskFreeSpace(string pathToDir, out ulong freeSpace,
            out ulong totalSpace, out ulong totalFreeSpace);

        public abstract List<FileInfo> FindFiles(string directory, bool recursively);

        public abstract UDSDBLocation GetUDSLocation();

        public abstract void Disconnect();
        public abstract void Dispose();

        /// <summary>
        /// The XML document describing the connected unit; null until a subclass assigns
        /// deviceGUID, and RAPIDevice sets it back to null when its connection closes.
        /// </summary>
        public XmlDocument GUID
        {
            get { return deviceGUID; }
        }
        public abstract void DeleteFile(string fileName);
        public abstract void CreateDirectory(string folderName);
        public abstract void SetFileTime(string fileName, DateTime lastWrite);
        public abstract void GetFileTime(string fileName, ref DateTime lastWrite);
        public abstract long GetFileSize(string fileName);
        public abstract UInt32 ProgressValue { get; set; }

        public event EventHandler BlockCopied;
        /// <summary>
        /// Progress counter for the current copy: the copy methods reset it to zero at the start
        /// and add each block's byte count, so a caller can poll BytesCopied while a copy runs.
        /// </summary>
        protected long bytesCopied = 0;
        public long BytesCopied
        {
            get { return bytesCopied; }
        }
        protected bool copyingCancelled;
        /// <summary>
        /// Set to true by a caller to stop a running copy. The copy methods clear it at the start
        /// and check it only after a block is written, so one more block can be transferred before
        /// the copy ends with CR_FILE_COPY_TERMINATED.
        /// </summary>
        public bool CopyingCancelled
        {
            get { return copyingCancelled; }
            set { copyingCancelled = value; }
        }

        /// <summary>
        /// True while idle. The copy methods set it to false on entry and back to true in their
        /// finally blocks, so it is true again after both success and failure.
        /// </summary>
        protected bool transactionFinished = true;
        public bool TransactionFinished
        {
            get { return transactionFinished; }
        }

        public abstract RAPIWrapper.tnCRemoteAPIWrapper RAPI
        {
        	get;
        }
        
        protected DeviceModel model = DeviceModel.Unknown;
        protected XmlDocument deviceGUID = null;

        /// <summary>
        /// Fires BlockCopied with empty arguments only when a handler is attached; the null check
        /// avoids invoking an event with no handlers.
        /// </summary>
        protected void RaiseBlockCopied()
        {
            if (BlockCopied != null)
                BlockCopied(this, EventArgs.Empty);
        }
		/// <summary>
		/// The base reports no map GUIDs by returning null; only a subclass override supplies a
		/// list.
		/// </summary>
		public virtual List<XmlDocument> MapsGUIDs { get { return null; } }
    }


}
