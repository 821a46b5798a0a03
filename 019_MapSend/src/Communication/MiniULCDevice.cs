/*
 * Finds a device mounted as a drive that carries APP\Unit.xml and wraps it as a mass-storage
 * device. Create scans the drives and builds the device on the first match. The constructor loads
 * Unit.xml into deviceGUID and reads SYS\USBTRANS\Unit_id.dat through ProcessUnitID. It then
 * patches the model name in memory and, if no FirmwarePackage element exists, builds one from that
 * file's firmware version. FindSdCard then looks for a second removable drive holding
 * USBTRANS\Unit_id.dat. GetSpecialFolderPath and SDCardID use that drive letter to route folders
 * and to read the card's ID, falling back to the main drive when there is no card.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;



namespace MapSend.Communication
{
    class MiniULCDevice : MassStorageDevice
    {
        private string sdCardDriveLetter;

        /// <summary>
        /// Collects every non-network drive other than A and B that has APP\Unit.xml, then builds
        /// the device on the first one only, in the order GetDrives returns. For example, if both E
        /// and G match, only E is used. A constructor exception, such as malformed XML, is
        /// swallowed and gives null, exactly as when no drive matches.
        /// </summary>
        public static MiniULCDevice Create()
        {
            stringMapCopyResolvConflict = Properties.Resources.stringMapCopyResolvConflict;

            List<string> foundDevices = new List<string>();

            List<ProbedDrive> drivesInfo = ProbedDrive.GetDrives();

            foreach (ProbedDrive item in drivesInfo)
            {
                // Network drives are skipped before any file-system probe is made on them.
                if (item.DriveType == DriveType.Network)
                {
                    continue;
                }

                // A failure while probing one drive only skips that drive, so the scan continues
                // with the rest.
                try
                {
                    string letter = item.Letter;

                    if (letter == "A" || letter == "B")
                    {
                        continue;
                    }

                    // The path is built as the letter plus ":\\APP\\Unit.xml", so Letter must be a
                    // bare drive letter such as "E".
                    if (File.Exists(letter + ":\\APP\\Unit.xml"))
                    {
                        foundDevices.Add(letter);
                    }
                }
                catch
                {
                }
            }

            try
            {
                if (foundDevices.Count > 0)
                {
                    return new MiniULCDevice(foundDevices[0]);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Throws if Unit.xml is missing or malformed, or if it has no ValnotixGPS root; Create
        /// swallows that and returns null.
        /// </summary>
        protected MiniULCDevice(string driveName)
        {
            // This must be set first because ProcessUnitID, FindSdCard and every folder path build
            // their paths from driveLetter.
            this.driveLetter = driveName;

            deviceGUID = new XmlDocument();
            deviceGUID.Load(this.driveLetter + ":\\APP\\Unit.xml");

            XmlNode root = deviceGUID.SelectSingleNode("/ValnotixGPS");

            // Read before the FirmwarePackage block below, so that its firmware version can fill
            // Major and Minor when that block is missing; a null result makes both "0".
            UnitIDInfo unitID = ProcessUnitID();

            try
            {
                XmlNode modelNameNode = root.SelectSingleNode("ModelName");
                XmlNode modelNumberNode = root.SelectSingleNode("ModelNumber");
                
                // A model name with no digit gets the model number appended after a space, so
                // "Alpha" with number "300" becomes "Alpha 300"; a name that already holds a digit
                // is left alone. A missing node throws and is ignored, leaving the name unchanged.
                if (modelNameNode.InnerText.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' }) == -1)
                {
                    modelNameNode.InnerText = modelNameNode.InnerText + " " + modelNumberNode.InnerText;
                }
            }
            catch
            {
                
            }

            XmlNode versionNode = root.SelectSingleNode("FirmwarePackage");

            // Synthesizes FirmwarePackage/Version with Major, Minor, Internal and Build. For
            // example, "firmware version=2.15" in Unit_id.dat gives Major 2 and Minor 15, while
            // Internal and Build are always "0".
            if (versionNode == null)
            {
                versionNode = deviceGUID.CreateElement("FirmwarePackage");
                XmlNode hardwareNode = root.SelectSingleNode("Hardware"); 
                // When there is no Hardware element, hardwareNode is null, and XmlNode.InsertAfter
                // then places the new element first among the root's children.
                root.InsertAfter(versionNode, hardwareNode);

                XmlNode versionTag = deviceGUID.CreateElement("Version");
                versionNode.AppendChild(versionTag);

                XmlNode major = deviceGUID.CreateElement("Major");

                if (unitID != null)
                {
                    major.AppendChild(deviceGUID.CreateTextNode(unitID.versionHigh.ToString()));
                }
                else
                {
                    major.AppendChild(deviceGUID.CreateTextNode("0"));
                }

                versionTag.AppendChild(major);

                // The variable major is reused in turn for the Minor, Internal and Build elements.
                major = deviceGUID.CreateElement("Minor");

                if (unitID != null)
                {
                    major.AppendChild(deviceGUID.CreateTextNode(unitID.versionLow.ToString()));
                }
                else
                {
                    major.AppendChild(deviceGUID.CreateTextNode("0"));
                }

                versionTag.AppendChild(major);

                major = deviceGUID.CreateElement("Internal");
                major.AppendChild(deviceGUID.CreateTextNode("0"));

                versionTag.AppendChild(major);

                major = deviceGUID.CreateElement("Build");
                major.AppendChild(deviceGUID.CreateTextNode("0"));

                versionTag.AppendChild(major);
            }

            // Runs after driveLetter is set, because the SD-card search must skip the main drive
            // itself.
            FindSdCard();

            model = DeviceProtocol.DeviceModel.MiniULC;
        }

        /// <summary>
        /// Holds the values parsed from Unit_id.dat; the version fields stay 0 when no firmware
        /// line is present.
        /// </summary>
        class UnitIDInfo
        {
            public int versionHigh;
            public int versionLow;
            public string modelName;
            public string modelNumber;
        }

        /// <summary>
        /// Reads the main drive's Unit_id.dat as key=value lines, returning null when the file is
        /// absent. Keys are trimmed and lower-cased before they are matched, but the model values
        /// are kept untrimmed.
        /// </summary>
        UnitIDInfo ProcessUnitID()
        {
            string unitIDPath = driveLetter + ":\\SYS\\USBTRANS\\Unit_id.dat";

            if ( !File.Exists( unitIDPath ) )
            {
                return null;
            }

            UnitIDInfo unitID = new UnitIDInfo();

            try
            {
                string[] lines = File.ReadAllLines(unitIDPath);

                foreach (string line in lines)
                {
                    string[] parts = line.Split('=');

                    // Lines without exactly one '=' are ignored, for example blank lines or values
                    // that themselves contain '='.
                    if (parts.Length != 2)
                    {
                        continue;
                    }

                    if (parts[0].Trim().ToLower() == "firmware version")
                    {
                        // A version without a dot, such as "3", or a non-numeric part throws. The
                        // catch below then discards every parsed field, not only the version.
                        string[] version = parts[1].Split('.');
                        unitID.versionHigh = int.Parse(version[0]);
                        unitID.versionLow = int.Parse(version[1]);
                    }
                    else if (parts[0].Trim().ToLower() == "model name")
                    {
                        unitID.modelName = parts[1];
                    }
                    else if (parts[0].Trim().ToLower() == "model number")
                    {
                        unitID.modelNumber = parts[1];
                    }
                }
            }
            catch
            {
                // Any read or parse error makes the caller fall back to "0" for Major and Minor.
                return null;
            }

            return unitID;
        }

        /// <summary>
        /// Picks the first removable drive, other than A, B and the main drive, that has
        /// USBTRANS\Unit_id.dat at its root, unlike the SYS\USBTRANS path on the main drive. If
        /// none is found, sdCardDriveLetter stays null.
        /// </summary>
        private void FindSdCard()
        {
            List<ProbedDrive> drivesInfo = ProbedDrive.GetDrives();

            foreach (ProbedDrive item in drivesInfo)
            {
                try
                {
                    // Only removable drives can be the card; a drive that throws while being
                    // probed is skipped.
                    if (item.DriveType != DriveType.Removable)
                    {
                        continue;
                    }

                    string letter = item.Letter;

                    if (letter == "A" || letter == "B")
                    {
                        continue;
                    }

                    if (letter == this.driveLetter)
                    {
                        continue;
                    }

                    if (File.Exists(letter + ":\\USBTRANS\\Unit_id.dat"))
                    {
                        sdCardDriveLetter = letter;
                        break;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns null once Unit.xml can no longer be found on the main drive.
        /// </summary>
        public override string GetSpecialFolderPath(DeviceProtocol.SpecialFolder folder)
        {
            if (!File.Exists(driveLetter + ":\\APP\\Unit.xml"))
            {
                return null;
            }

            // This defaults to true. It becomes false only when the ID text is exactly "754". A
            // missing ID node throws, the throw is ignored, and the value stays true.
            bool dontautosave = true;

            try
            {
                string id = deviceGUID.SelectSingleNode("ValnotixGPS/ID").InnerText;
                if (id == "754")
                {
                    dontautosave = false;
                }
            }
            catch
            {
            }

            string folderPath = null;
            // Routing, for example with main drive E and card F: BaseMaps always gives "E:\MAP\",
            // and DetailMaps gives "F:\" whenever a card exists. POIs gives "F:\CPOI\", unless the
            // ID is "754" or there is no card; then it gives "E:\USR\CPOI\". Any other folder
            // value leaves the path null.
            switch (folder)
            {
                case DeviceProtocol.SpecialFolder.BaseMaps:
                    folderPath = this.driveLetter + ":\\MAP\\";
                    break;
                case DeviceProtocol.SpecialFolder.DetailMaps:
                    if (sdCardDriveLetter != null)
                    {
                        folderPath = sdCardDriveLetter + ":\\";
                    }
                    else
                    {
                        folderPath = driveLetter + ":\\MAP\\";
                    }
                    break;
                case DeviceProtocol.SpecialFolder.POIs:
                    // SpeedTraps follows the same card-or-main rule as POIs, one level deeper.
                    if (dontautosave && sdCardDriveLetter != null)
                    {
                        folderPath = sdCardDriveLetter + ":\\CPOI\\";
                    }
                    else
                    {
                        folderPath = driveLetter + ":\\USR\\CPOI\\";
                    }
                    break;
                case DeviceProtocol.SpecialFolder.SpeedTraps:
                    if (dontautosave && sdCardDriveLetter != null)
                    {
                        folderPath = sdCardDriveLetter + ":\\CPOI\\SPEEDTRAPS\\";
                    }
                    else
                    {
                        folderPath = driveLetter + ":\\USR\\CPOI\\SPEEDTRAPS\\";
                    }
                    break;
            }

            // The directory is created if it is missing. A creation failure is ignored, so the
            // path is still returned even if it does not exist.
            if (folderPath != null)
            {
                if (!Directory.Exists(folderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    catch
                    {
                    }
                }
            }

            return folderPath;
        }

        /// <summary>
        /// Static, so it is shared by all instances; it is reloaded from resources on every Create
        /// call.
        /// </summary>
        static string stringMapCopyResolvConflict;

        public override string SDCardID
        {
            get
            {
                if (sdCardDriveLetter != null)
                {
                    string unitIDPath = sdCardDriveLetter + ":\\USBTRANS\\unit_id.dat";

                    if ( File.Exists( unitIDPath ) )
                    {
                        try
                        {
                            string[] lines = File.ReadAllLines(unitIDPath);

                            foreach (string line in lines)
                            {
                                // The whole line is trimmed and lower-cased before it is split, so
                                // the key match ignores case and the returned ID is always lower
                                // case.
                                string[] parts = line.Trim().ToLower().Split('=');

                                if (parts.Length != 2)
                                {
                                    continue;
                                }

                                if (parts[0].Trim() == "sdcard id")
                                {
                                    string sdcardID = parts[1].Trim();

                                    // Pads two characters at a time until the length reaches at
                                    // least 24. A 20-character ID becomes 24 long, but a
                                    // 3-character ID becomes 25, and IDs of 24 or more are
                                    // returned unchanged.
                                    while (sdcardID.Length < 24)
                                    {
                                        sdcardID += "00";
                                    }

                                    return sdcardID;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // This fallback has the same 24-character length as a padded even-length ID.
                return "000000000000000000000000";
            }
        }

        public string SDCardDriveLetter
        {
            get
            {
                return sdCardDriveLetter;
            }
        }

        public string NandDriveLetter
        {
            get
            {
                return driveLetter;
            }
        }

        /// <summary>
        /// These capability answers are constants for this device type and do not depend on what
        /// was found on the drives.
        /// </summary>
        public override bool CanLoadGPX
        {
            get { return false; }
        }

        public override bool CanSyncData
        {
            get { return false; }
        }

        public override bool CanTransferData
        {
            get { return true; }
        }

        public override bool CanTransferMaps
        {
            get { return true; }
        }

        public override bool CanTransferMedia
        {
            get { return false; }
        }

        public override bool CanBackupData
        {
            get { return true; }
        }

        public override bool CanDisplayRMP
        {
            get { return false; }
        }

        public override DeviceSupportedType[] CanExportDataTypes
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public override DeviceSupportedType[] CanImportDataTypes
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override uint ProgressValue
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
    }
}
