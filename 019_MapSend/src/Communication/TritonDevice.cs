/*
 * Wraps a device connection held in rapiWrapper and reports what that device supports. The
 * constructor copies UNIT.xml from the device's app data folder to a temporary PC file, sets the
 * model from its ID and the base-map delete flag from its capabilities, and closes the connection
 * if any of that fails. The capability properties then answer from the model and that flag.
 * GetSpecialFolderPath turns a SpecialFolder into the wrapper's folder ID and path. MapsGUIDs
 * walks the base maps folder and collects each map's info document. Progress is kept in one static
 * field that every instance shares.
 */
using System;
using System.Collections.Generic;
using RAPIWrapper;
using System.Xml;

namespace MapSend.Communication
{
    internal class TritonDevice : RAPIDevice
    {
        /// <summary>
        /// Static, so the last progress value sent is shared by all instances; the ProgressValue
        /// setter compares new values against it to skip repeats.
        /// </summary>
        private static uint currentProgressValue = 0;

        /// <summary>
        /// Set only in the constructor, from the AllowDeleteBM capability node; it drives both
        /// CanDeleteBaseMaps and CanBackupBaseMaps.
        /// </summary>
        bool canDeleteBaseMaps = false;

        public TritonDevice(tnCRemoteAPIWrapper rapiWrapper)
        {
            this.rapiWrapper = rapiWrapper;

            // A null path means the wrapper call failed. The connection is then closed and the
            // constructor returns before any temp file is created, without setting model or the
            // capability flag.
            string appPath = GetSpecialFolderPath(SpecialFolder.AppData);
            if (appPath == null)
            {
                CloseConnection();
                return; // can't access device apps folder
            }
            string path = appPath + @"\UNIT.xml";

            // GetTempFileName creates an empty file on the PC that CopyFileToPC fills. The file is
            // deleted after parsing, whether or not parsing succeeded.
            string tempFile = System.IO.Path.GetTempFileName();
            try
            {
                CopyFileToPC(path, tempFile);

                deviceGUID = new XmlDocument();
                deviceGUID.Load(tempFile);
                if (deviceGUID != null)
                {
                    // determine model by ID
                    string ID = deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;
                    // IDs match with or without a leading zero, so 139 and 0139 both give LCH_0;
                    // any other ID leaves model unchanged.
                    switch (ID)
                    {
                        case "137":
                        case "0137":
                            model = DeviceModel.Neptune_0;
                            break;
                        case "138":
                        case "0138":
                            model = DeviceModel.Neptune_1;
                            break;
                        case "139":
                        case "0139":
                            model = DeviceModel.LCH_0;
                            break;
                        case "140":
                        case "0140":
                            model = DeviceModel.LCH_1;
                            break;
                        case "141":
                        case "0141":
                            model = DeviceModel.LCH_2;
                            break;
                    }

                    // determine capabilities
                    XmlNode capability = deviceGUID.SelectSingleNode("/ValnotixGPS/Capabilities/AllowDeleteBM");
                    // The capability counts only when the node exists and its text is true in any
                    // letter case, such as True or TRUE. A missing node leaves base-map deletion
                    // disabled.
                    if ((capability != null) && (capability.InnerText.ToLower() == "true"))
                    {
                        canDeleteBaseMaps = true;
                    }
                }
            }
            catch
            {
                // Any failure while copying, loading or reading the XML closes the connection.
                // This includes a missing ID node, whose InnerText access throws.
                CloseConnection();
            }


            try
            {
                // Deletion errors are ignored so that a leftover temp file cannot make the
                // constructor throw.
                System.IO.File.Delete(tempFile);
            }
            catch
            {
            }


        }

        public override string SDCardID
        {
            get
            {
                // The raw value must be exactly 32 characters long. The result drops the first 6
                // and the last 2, so a 32-character string yields the 24 characters at positions 6
                // through 29; any other length gives null.
                string GUIDString = QueryValue("SDCardID");
                if ((GUIDString == null) || (GUIDString.Length != 32))
                {
                    return null;
                }
                return GUIDString.Substring(6, 24);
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
                // Media transfer is reported unavailable only for LCH_0; every other model value
                // gets true.
                if (Model == DeviceModel.LCH_0)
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
                return canDeleteBaseMaps;
            }
        }

        public override bool CanBackupBaseMaps
        {
            get
            {
                // Reads the same AllowDeleteBM flag as CanDeleteBaseMaps, so backing up base maps
                // is offered exactly when deleting them is.
                return canDeleteBaseMaps;
            }
        }

        public override bool CanDisplayRMP
        {
            get
            {
                return true;
            }
        }

        public override DeviceSupportedType[] CanExportDataTypes
        {
            get
            {
                // A new array is built on each read, so changes a caller makes to one result do
                // not affect later reads.
                return new DeviceSupportedType[] {DeviceSupportedType.Waypoint, DeviceSupportedType.Geocache, DeviceSupportedType.Route,
					                               DeviceSupportedType.Track, DeviceSupportedType.Media};
            }
        }

        public override DeviceSupportedType[] CanImportDataTypes
        {
            get
            {
                return new DeviceSupportedType[] { DeviceSupportedType.Waypoint, DeviceSupportedType.Geocache, DeviceSupportedType.Route,
					                               DeviceSupportedType.Track, DeviceSupportedType.Media};
            }
        }



        public override uint ProgressValue
        {
            set
            {
                // Values are clamped to 100, and a value equal to the stored one never reaches the
                // wrapper. For example, setting 150 sends 100 once, and setting 150 again sends
                // nothing.
                if (value > 100)
                    value = 100;
                
                if (value == TritonDevice.currentProgressValue)
                    return;

                TritonDevice.currentProgressValue = value;
                rapiWrapper.SetProgress(value);
            }

            get
            {
               return currentProgressValue;
            }
        }

        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            // Stays -1 for any SpecialFolder value not handled below, and that -1 is passed to the
            // wrapper unchanged.
            int folderID = -1;

            switch (folder)
            {
                case SpecialFolder.BaseMaps:
                    folderID = (int)eCommonFolder.QUERYANDCREATE_BASEMAPSDIR;
                    break;
                case SpecialFolder.DetailMaps:
                    // For LCH_0, detail map requests resolve to the base maps directory; every
                    // other model gets the detail maps directory. This reads model, so the result
                    // depends on the constructor having set it.
                    if (model == DeviceModel.LCH_0)
                    {
                        folderID = (int)eCommonFolder.QUERYANDCREATE_BASEMAPSDIR;
                    }
                    else
                    { 
                        folderID = (int)eCommonFolder.QUERYANDCREATE_DETAILMAPSDIR;
                    }
                    break;
                case SpecialFolder.UDSData:
                    folderID = (int)eCommonFolder.QUERYANDCREATE_UDSDATADIR;
                    break;
                case SpecialFolder.USBUpdate:
                    folderID = (int)eCommonFolder.QUERYANDCREATE_USBUPDATEDIR;
                    break;
                case SpecialFolder.AppData:
                    folderID = (int)eCommonFolder.QUERYANDCREATE_APPDATADIR;
                    break;
            }

            string ret = null;
            bool success = false;
            try
            {
                // A zero return code or an exception gives null.
                success = (rapiWrapper.GetSpecialFolderPath(folderID, ref ret) != 0);
            }
            catch
            {
            }
            if (!success)
            {
                return null;
            }
            return ret;
        }

        public override List<XmlDocument> MapsGUIDs
        {
            get
            {
                List<XmlDocument> list = new List<XmlDocument>();
                // A null folder path goes straight to FindFiles. A null file list gives an empty
                // list rather than null.
                string folderPath = GetSpecialFolderPath(SpecialFolder.BaseMaps);
                List<FileInfo> files = FindFiles(folderPath, true);
                if (files == null)
                    return list;
                
                foreach (FileInfo info in files)
                {
                    try
                    {
                        // Each map's info document is read through the image manager over the same
                        // wrapper connection.
                        XmlDocument doc = MapInfoAccess.ImageManager.GetImageInfo(info.filePath, rapiWrapper);
                        // The path is appended only when the root element is ValnotixGPS.
                        // Documents without that root are still added. Files whose info cannot be
                        // read are skipped.
                        XmlNode parent = doc.SelectSingleNode("ValnotixGPS"); 
                        if (parent != null)
                        {
                            XmlNode node = doc.CreateElement("MapPath");
                            node.InnerText = info.filePath;
                            parent.AppendChild(node);
                        }
                        list.Add(doc);
                    }
                    catch
                    {
                    }
                }
                return list;
            }
        }
    }
}
