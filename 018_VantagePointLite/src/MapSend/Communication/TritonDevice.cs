/*
 * Adapts a device reached through the RAPI wrapper to the RAPIDevice contract. The constructor
 * copies the unit's UNIT.xml description file from the device's AppData folder and reads it to
 * pick a DeviceModel and a flag for deleting base maps. The capability properties then answer from
 * that stored state. Special folders are found by turning a SpecialFolder value into a numeric
 * code that is handed to the wrapper, and both the constructor and MapsGUIDs rely on that lookup.
 * Progress is held in a static field and forwarded to the wrapper only when it changes. Read
 * failures are swallowed; when the description can't be read, the constructor closes the
 * connection instead of throwing.
 */
namespace MapSend.Communication
{
    #region

    using DeviceProtocol;

    using MapInfoAccess;

    using RAPIWrapper;

    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    #endregion

    internal class TritonDevice : RAPIDevice
    {
        #region Static Fields

        /// <summary>
        /// Static, so one progress value is shared by every TritonDevice instance; a new device
        /// starts from the last value any instance set.
        /// </summary>
        private static uint currentProgressValue;

        #endregion

        #region Fields

        /// <summary>
        /// Set only in the constructor from the AllowDeleteBM node; it stays false when the file
        /// can't be read or the node is absent, and it also backs CanBackupBaseMaps.
        /// </summary>
        private bool canDeleteBaseMaps;

        #endregion

        #region Constructors and Destructors

        public TritonDevice(tnCRemoteAPIWrapper rapiWrapper)
        {
            // Assigned first because GetSpecialFolderPath and CopyFileToPC below both go through
            // the wrapper.
            this.rapiWrapper = rapiWrapper;

            string appData = this.GetSpecialFolderPath(SpecialFolder.AppData);
            // With no AppData path there is no description file to read, so the connection is
            // closed and the model and deviceGUID are left as they were.
            if (appData == null)
            {
                this.CloseConnection();
                return;
            }

            string GUIDFileName = appData + "\\UNIT.xml";
            // The device file is copied to a local temp file so XmlDocument.Load can read it from
            // a local path; the temp file is deleted further down whether or not parsing
            // succeeded.
            string tempFilePath = Path.GetTempFileName();

            try
            {
                this.CopyFileToPC(GUIDFileName, tempFilePath);
                this.deviceGUID = new XmlDocument();
                this.deviceGUID.Load(tempFilePath);

                if (this.deviceGUID != null)
                {
                    // If the ID node is missing, SelectSingleNode returns null and InnerText
                    // throws, which lands in the catch below and closes the connection.
                    string productID = this.deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;

                    // Plain and zero-padded IDs map to the same model, e.g. "139" and "0139" both
                    // give LCH_0; any other ID leaves the model unchanged.
                    switch (productID)
                    {
                        case "137":
                        case "0137":
                            this.model = DeviceModel.Neptune_0;
                            break;
                        case "138":
                        case "0138":
                            this.model = DeviceModel.Neptune_1;
                            break;
                        case "139":
                        case "0139":
                            this.model = DeviceModel.LCH_0;
                            break;
                        case "140":
                        case "0140":
                            this.model = DeviceModel.LCH_1;
                            break;
                        case "141":
                        case "0141":
                            this.model = DeviceModel.LCH_2;
                            break;
                    }

                    XmlNode capNode = this.deviceGUID.SelectSingleNode("/ValnotixGPS/Capabilities/AllowDeleteBM");
                    // Compared after lowering case, so "True" or "TRUE" enable deletion; any other
                    // text, or a missing node, leaves it false.
                    this.canDeleteBaseMaps = capNode != null && (capNode.InnerText.ToLower() == "true");
                }
            }
            catch
            {
                // Any failure while copying, parsing or reading the ID closes the connection
                // instead of letting an exception leave the constructor.
                this.CloseConnection();
            }

            try
            {
                // Errors while deleting the temp file are ignored so that cleanup can't make
                // construction fail.
                File.Delete(tempFilePath);
            }
            catch
            {
            }
        }

        #endregion

        #region Public Properties

        public override string SDCardID
        {
            get
            {
                string guid = this.QueryValue("SDCardID");
                // Only a 32-character value is accepted. The first 6 and the last 2 characters are
                // dropped, so the 24 characters at positions 6 through 29 are returned.
                if (guid == null || guid.Length != 32)
                {
                    return null;
                }

                return guid.Substring(6, 24);
            }
        }

        public override bool CanLoadGPX
        {
            get
            {
                return true;
            }
        }

        public override bool CanSyncData
        {
            get
            {
                return true;
            }
        }

        public override bool CanTransferData
        {
            get
            {
                return true;
            }
        }

        public override bool CanTransferMaps
        {
            get
            {
                return true;
            }
        }

        public override bool CanTransferMedia
        {
            get
            {
                // LCH_0 is the one model that reports no media transfer.
                if (this.Model == DeviceModel.LCH_0)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool CanBackupData
        {
            get
            {
                return true;
            }
        }

        public override bool CanDeleteBaseMaps
        {
            get
            {
                return this.canDeleteBaseMaps;
            }
        }

        public override bool CanBackupBaseMaps
        {
            get
            {
                return this.canDeleteBaseMaps;
            }
        }

        public override bool CanDisplayRMP
        {
            get
            {
                return true;
            }
        }

        public override List<DeviceSupportedType> CanExportDataTypes
        {
            get
            {
                // A new list is built on every read, so a caller can change it without affecting
                // later reads.
                List<DeviceSupportedType> supportedTypes = new List<DeviceSupportedType>();
                supportedTypes.Add(DeviceSupportedType.Waypoint);
                supportedTypes.Add(DeviceSupportedType.Geocache);
                supportedTypes.Add(DeviceSupportedType.Route);
                supportedTypes.Add(DeviceSupportedType.Track);
                supportedTypes.Add(DeviceSupportedType.Media);
                return supportedTypes;
            }
        }

        public override List<DeviceSupportedType> CanImportDataTypes
        {
            get
            {
                List<DeviceSupportedType> supportedTypes = new List<DeviceSupportedType>();
                supportedTypes.Add(DeviceSupportedType.Waypoint);
                supportedTypes.Add(DeviceSupportedType.Geocache);
                supportedTypes.Add(DeviceSupportedType.Route);
                supportedTypes.Add(DeviceSupportedType.Track);
                supportedTypes.Add(DeviceSupportedType.Media);
                return supportedTypes;
            }
        }

        public override uint ProgressValue
        {
            get
            {
                return currentProgressValue;
            }

            set
            {
                // Values above 100 are clamped, e.g. 150 becomes 100. A value equal to the current
                // one returns early, so the wrapper is called only when the value changes.
                if (value > 100)
                {
                    value = 100;
                }

                if (value == currentProgressValue)
                {
                    return;
                }

                currentProgressValue = value;
                this.rapiWrapper.SetProgress(value);
            }
        }

        #endregion

        #region Public Methods

        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            // Stays -1 for any SpecialFolder not listed below, and that -1 is still passed to the
            // wrapper.
            int rapiFolder = -1;

            switch (folder)
            {
                case SpecialFolder.BaseMaps:
                    rapiFolder = 28672;
                    break;
                case SpecialFolder.DetailMaps:
                    // On LCH_0, detail maps use the same code as base maps, so both resolve to the
                    // same folder.
                    if (this.model == DeviceModel.LCH_0)
                    {
                        rapiFolder = 28672;
                    }
                    else
                    {
                        rapiFolder = 28677;
                    }

                    break;
                case SpecialFolder.UDSData:
                    rapiFolder = 28673;
                    break;
                case SpecialFolder.USBUpdate:
                    rapiFolder = 28674;
                    break;
                case SpecialFolder.AppData:
                    rapiFolder = 28676;
                    break;
            }

            string folderPath = null;
            bool found = false;

            try
            {
                // A nonzero return from the wrapper counts as found. An exception from the wrapper
                // is treated as not found, so callers get null in either case.
                found = (this.rapiWrapper.GetSpecialFolderPath(rapiFolder, ref folderPath) != 0);
            }
            catch
            {
            }

            if (!found)
            {
                return null;
            }

            return folderPath;
        }

        #endregion

        #region Properties

        public override List<XmlDocument> MapsGUIDs
        {
            get
            {
                List<XmlDocument> guidDocuments = new List<XmlDocument>();
                // This is null when the lookup fails; it is passed to FindFiles as it is, and a
                // null file list produces an empty result.
                string baseMapFolder = this.GetSpecialFolderPath(SpecialFolder.BaseMaps);

                List<DeviceProtocol.FileInfo> fileList = this.FindFiles(baseMapFolder, true);

                if (fileList == null)
                {
                    return guidDocuments;
                }

                // Each map file is read on its own, and one that throws is skipped, so the result
                // can hold fewer documents than there are files.
                foreach (DeviceProtocol.FileInfo info in fileList)
                {
                    try
                    {
                        XmlDocument infoDoc = ImageManager.GetImageInfo(info.filePath, this.rapiWrapper);
                        XmlNode GUIDNode = infoDoc.SelectSingleNode("ValnotixGPS");
                        // The map's device path is added as MapPath only when the document has a
                        // ValnotixGPS node. Documents without that node are still returned,
                        // without a path.
                        if (GUIDNode != null)
                        {
                            XmlNode pathNode = infoDoc.CreateElement("MapPath");
                            pathNode.InnerText = info.filePath;
                            GUIDNode.AppendChild(pathNode);
                        }

                        guidDocuments.Add(infoDoc);
                    }
                    catch
                    {
                    }
                }

                return guidDocuments;
            }
        }

        #endregion
    }
}
