/*
 * Finds a removable drive that holds a SYS\USBTRANS\UNIT_ID.DAT key=value file, wraps it as a
 * mass-storage device, and answers capability, folder-path and free-space questions for it. Create
 * scans the drives and tries the constructor on each candidate. The constructor parses the file
 * into an XML tree with CreateGUIDFromFile, keeps it in deviceGUID, and rejects any ID outside a
 * fixed list. The capability and new-object members later read the ID from that tree, and ID 163
 * (or 0163) narrows them to Trip data. GetSDCardDrive finds a second removable drive whose root
 * USBTRANS file has the same serial number, and SDCardID, the DetailMaps path and the free-space
 * figures use that drive.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace MapSend.Communication
{
    /// <summary>
    /// A mass-storage device bound to one drive letter; deviceGUID is filled by the constructor and
    /// is read by later members, so they assume construction succeeded.
    /// </summary>
    internal class TouchDevice : MassStorageDevice, INewUserObjects
    {
        #region Static functions
        /// <summary>
        /// Returns the first candidate drive whose constructor does not throw, or null when there
        /// is none. A candidate is a removable drive, other than A or B, that has the unit-ID file
        /// under SYS\USBTRANS. Errors while probing a drive are swallowed, so that drive is just
        /// left out.
        /// </summary>
        public static TouchDevice Create()
        {
            List<string> driveLetters = new List<string>();
            foreach (ProbedDrive drive in ProbedDrive.GetDrives())
            {
                if (drive.DriveType == System.IO.DriveType.Removable)
                {
                    try
                    {
                        string driveLetter = drive.Letter;
                        if (driveLetter == "A" || driveLetter == "B")
                            continue;
                        if (File.Exists(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT"))
                        {
                            driveLetters.Add(driveLetter);
                        }
                    }
                    catch { }
                }
            }
            // The constructor throws for an unlisted ID or for a file without an ID line, and the
            // catch then moves on to the next candidate, so such a drive is skipped quietly.
            foreach (string driveLetter in driveLetters)
            {
                try
                {
                    return new TouchDevice(driveLetter);
                }
                catch { }
            }
            return null;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds deviceGUID from the drive's unit-ID file, checks the ID against the accepted
        /// list, and then sets the model; any other outcome throws.
        /// </summary>
        protected TouchDevice(string driveName)
            : base()
        {
            this.driveLetter = driveName;
            deviceGUID = CreateGUIDFromFile(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT");
            if (deviceGUID != null)
            {
                // If the file has no ID key, SelectSingleNode returns null and InnerText throws,
                // so Create skips the drive.
                string ID = deviceGUID.SelectSingleNode(@"/ValnotixGPS/ID").InnerText;
                // Each accepted ID is listed both as written and zero-padded to four digits,
                // because the text is compared exactly as read from the file.
                switch (ID)
                {
                    case "163":
                    case "0163":
                    case "148":
                    case "0148":
                    case "149":
                    case "0149":
                    case "150":
                    case "0150":
                    case "151":
                    case "0151":
                    case "153":
                    case "0153":
                    case "154":
                    case "0154":
                    case "155":
                    case "0155":
                    case "156":
                    case "0156":
                    case "157":
                    case "0157":
                    case "160":
                    case "0160":
                    case "161":
                    case "0161":
                        // ID and ModelNumber are overwritten with the first four characters of the
                        // serial number. For example, serial "0163A..." leaves ID "0163", which
                        // the later checks treat as the Trip-only variant. After this step the ID
                        // reflects the serial prefix and no longer the file's ID line. A serial
                        // that is missing or shorter than four characters throws here, the catch
                        // absorbs it, and the file's ID stays.
                        try
                        {
                            string serialNumber = deviceGUID.SelectSingleNode(@"/ValnotixGPS/SerialNumber").InnerText;
                            deviceGUID.SelectSingleNode(@"/ValnotixGPS/ID").InnerText = serialNumber.Substring(0, 4);
                            deviceGUID.SelectSingleNode(@"/ValnotixGPS/ModelNumber").InnerText = serialNumber.Substring(0, 4);
                        }
                        catch { }
                        break;
                    default:
                        // Any ID not in the list throws, which Create treats as a device it does
                        // not support.
                        throw new Exception();
                }

                this.model = DeviceModel.Touch;
                return;
            }
            throw new Exception();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads the paired card's root USBTRANS unit-ID file line by line. It returns the text
        /// after the first '=' on the first line whose key, in lower case, is "sd serial number".
        /// It returns null when no card matches, the file is absent or no such line exists.
        /// </summary>
        public override string SDCardID
        {
            get
            {
                // GetSDCardDrive rescans every drive and reparses the files on each call, so this
                // getter does real disk work each time.
                string SDDriveLetter = GetSDCardDrive();
                if (SDDriveLetter != null)
                {
                    string SDUnitIDFileName = SDDriveLetter + @":\USBTrans\Unit_ID.dat";
                    if (File.Exists(SDUnitIDFileName))
                    {
                        string[] trydata = null;
                        using (StreamReader reader = new StreamReader(SDUnitIDFileName, Encoding.GetEncoding(1252)))
                        {
                        string sTempString = reader.ReadLine();
                        while (sTempString != null)
                        {
                            trydata = sTempString.Split('=');
                            if (trydata.Length > 1)
                            {
                                // Only the second split part is returned, so a value that itself
                                // contains '=' is cut at that character.
                                if (trydata[0].ToLower().CompareTo("sd serial number") == 0)
                                    return trydata[1];
                            }
                            sTempString = reader.ReadLine();
                        }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Fixed flags: GPX loading and both kinds of backup are off; syncing, data, map and media
        /// transfer, base-map deletion and RMP display are on.
        /// </summary>
        public override bool CanLoadGPX
        {
            get { return false; }
        }

        public override bool CanSyncData
        {
            get { return true; }
        }

        public override bool CanTransferData
        {
            get { return true; }
        }

        public override bool CanTransferMaps
        {
            get { return true; }
        }

        public override bool CanDeleteBaseMaps
        {
            get { return true; }
        }

        public override bool CanBackupBaseMaps
        {
            get { return false; }
        }

        public override bool CanTransferMedia
        {
            get { return true; }
        }

        public override bool CanBackupData
        {
            get { return false; }
        }

        public override bool CanDisplayRMP
        {
            get { return true; }
        }

        /// <summary>
        /// The ID is read from deviceGUID on every call, so after construction it is the
        /// serial-number prefix when one was applied. ID 163/0163 exports only trips; every other
        /// accepted ID gets the full list.
        /// </summary>
        public override DeviceSupportedType[] CanExportDataTypes
        {
            get
            {
                string ID = deviceGUID.SelectSingleNode(@"/ValnotixGPS/ID").InnerText;
                if (ID == "163" || ID == "0163")
                    return new DeviceSupportedType[] { DeviceSupportedType.Trip };

                return new DeviceSupportedType[]{
                    DeviceSupportedType.Waypoint,
                    DeviceSupportedType.Geocache,
		            DeviceSupportedType.Route,
                    DeviceSupportedType.Track,
                    DeviceSupportedType.Contact,
                    DeviceSupportedType.Media };
            }
        }

        /// <summary>
        /// Same ID rule and same lists as the export set, so the two stay symmetric.
        /// </summary>
        public override DeviceSupportedType[] CanImportDataTypes
        {
            get
            {
                string ID = deviceGUID.SelectSingleNode(@"/ValnotixGPS/ID").InnerText;
                if (ID == "163" || ID == "0163")
                    return new DeviceSupportedType[] { DeviceSupportedType.Trip };

                return new DeviceSupportedType[]{
                    DeviceSupportedType.Waypoint,
                    DeviceSupportedType.Geocache,
		            DeviceSupportedType.Route,
                    DeviceSupportedType.Track,
                    DeviceSupportedType.Contact,
                    DeviceSupportedType.Media };
            }
        }

        /// <summary>
        /// No progress is tracked: the getter always returns 0 and assignments are discarded.
        /// </summary>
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
        #endregion

        #region Methods
        /// <summary>
        /// Maps a logical folder to a path on the unit's drive and creates most data folders on
        /// demand. Returns null once the unit-ID file is no longer there, for USBUpdate, and for
        /// any folder without a case, such as UDSData.
        /// </summary>
        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            string path;

            // Checked on every call, so a drive that was removed or replaced makes every lookup
            // return null and not a stale path.
            if (!File.Exists(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT"))
            {
                return null;
            }

            switch (folder)
            {
                case SpecialFolder.USBUpdate:
                    return null;

                // The root and both map folders are returned without being created, so the caller
                // may get a path that does not exist yet.
                case SpecialFolder.RootFolder:
                    path = driveLetter + ":\\";
                    return path;

                case SpecialFolder.Geocaches:
                    path = driveLetter + ":\\Geocaches";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;

                case SpecialFolder.Waypoints:
                    path = driveLetter + ":\\Waypoints";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;

                case SpecialFolder.Routes:
                    path = driveLetter + ":\\Routes";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;

                case SpecialFolder.Tracks:
                    path = driveLetter + ":\\Tracks";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;

                case SpecialFolder.Trips:
                    path = driveLetter + ":\\Trips";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;

                case SpecialFolder.Multimedia:
                    path = driveLetter + ":\\Media";
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                    return path;

                case SpecialFolder.AddressBook:
                    path = driveLetter + ":\\USR";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;

                case SpecialFolder.BaseMaps:
                    path = driveLetter + ":\\MAP";
                    return path;

                // Prefers the paired card: a card found as F gives "F:\MAP", and with no matching
                // card the unit's own MAP folder is used.
                case SpecialFolder.DetailMaps:
                    path = GetSDCardDrive();
                    if (path != null && path != "")
                    {
                        return path + ":\\MAP";
                    }
                    else
                    {
                        path = driveLetter + ":\\MAP";
                    }
                    return path;
            }
            return null;
        }

        /// <summary>
        /// Returns false with all sizes zero on an IOException or for USBUpdate. Detail maps report
        /// the card's space when a matching card is found, and every other folder (base maps too)
        /// reports the unit's own drive.
        /// </summary>
        public override bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            // init vars
            ulong FreeByte = 0, TotalByte = 0, TotalFreeByte = 0;
            // The card figures stay zero when no paired card is found.
            ulong SDFreeByte = 0, SDTotalByte = 0, SDTotalFreeByte = 0;

            // find drive letter of sd card
            string SDDriveLetter = GetSDCardDrive();

            // get partition sizes
            try
            {
                // DriveInfo is built from the bare letter, and the properties read below can throw
                // IOException when the drive is not ready.
                DriveInfo di = new DriveInfo(driveLetter);

                FreeByte = (ulong)di.AvailableFreeSpace;
                TotalByte = (ulong)di.TotalSize;
                TotalFreeByte = (ulong)di.TotalFreeSpace;

                if ((SDDriveLetter != null))
                {
                    // The card is queried inside the same try, so an IOException from the card
                    // alone also sends every folder to the zero/false result below.
                    DriveInfo sddi = new DriveInfo(SDDriveLetter);
                    SDFreeByte = (ulong)sddi.AvailableFreeSpace;
                    SDTotalByte = (ulong)sddi.TotalSize;
                    SDTotalFreeByte = (ulong)sddi.TotalFreeSpace;
                }
            }
            catch (System.IO.IOException)
            {
                // Only IOException is caught here; other exception types thrown by DriveInfo reach
                // the caller.
                freeSpace = 0;
                totalSpace = 0;
                totalFreeSpace = 0;
                return false;
            }
            switch (folder)
            {
                case SpecialFolder.UDSData:
                case SpecialFolder.BaseMaps:
                    freeSpace = FreeByte;
                    totalSpace = TotalByte;
                    totalFreeSpace = TotalFreeByte;
                    return true;

                case SpecialFolder.USBUpdate:
                    freeSpace = 0;
                    totalSpace = 0;
                    totalFreeSpace = 0;
                    return false;

                // The card's sizes are used only when GetSDCardDrive found a card, even if its
                // figures are zero.
                case SpecialFolder.DetailMaps:
                    if ((SDDriveLetter != null))
                    {
                        freeSpace = SDFreeByte;
                        totalSpace = SDTotalByte;
                        totalFreeSpace = SDTotalFreeByte;
                    }
                    else
                    {
                        freeSpace = FreeByte;
                        totalSpace = TotalByte;
                        totalFreeSpace = TotalFreeByte;
                    }
                    return true;

                default:
                    freeSpace = FreeByte;
                    totalSpace = TotalByte;
                    totalFreeSpace = TotalFreeByte;
                    return true;
            }
        }
        #endregion

        #region INewUserObjects Members

        /// <summary>
        /// Only geocaches have a file for newly created objects, a fixed GPX name in the Geocaches
        /// folder, which is created if it is missing. Every other type returns null.
        /// </summary>
        string[] INewUserObjects.NewObjectsFiles(DeviceSupportedType dataType)
        {
            switch (dataType)
            {
                case DeviceSupportedType.Geocache:
                    string folder = this.GetSpecialFolderPath(SpecialFolder.Geocaches);
                    return new string[]{
                        folder + "\\Valnotix_New_GeoCaches.gpx"
                    };
            }
            return null;
        }

        /// <summary>
        /// Geocache logs go to logs.txt in the same Geocaches folder; other types return null.
        /// </summary>
        string[] INewUserObjects.NewLogFiles(DeviceSupportedType dataType)
        {
            switch (dataType)
            {
                case DeviceSupportedType.Geocache:
                    string folder = this.GetSpecialFolderPath(SpecialFolder.Geocaches);
                    return new string[]{
                        folder + "\\logs.txt"
                    };
            }
            return null;
        }

        /// <summary>
        /// The Trip-only variant (ID 163/0163) returns an empty array and not null, so callers can
        /// loop over the result without a null check.
        /// </summary>
        DeviceSupportedType[] INewUserObjects.SupportedNewObjects
        {
            get
            {
                string ID = deviceGUID.SelectSingleNode(@"/ValnotixGPS/ID").InnerText;
                if (ID == "163" || ID == "0163")
                    return new DeviceSupportedType[0];

                return new DeviceSupportedType[] { DeviceSupportedType.Geocache };
            }
        }

        /// <summary>
        /// Follows the same ID rule as SupportedNewObjects, so logs and new objects are offered
        /// together or not at all.
        /// </summary>
        DeviceSupportedType[] INewUserObjects.SupportedNewLogs
        {
            get
            {
                string ID = deviceGUID.SelectSingleNode(@"/ValnotixGPS/ID").InnerText;
                if (ID == "163" || ID == "0163")
                    return new DeviceSupportedType[0];

                return new DeviceSupportedType[] { DeviceSupportedType.Geocache };
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Finds the card paired with this unit. It looks for removable drives, other than A or B,
        /// with USBTRANS\UNIT_ID.DAT directly at the root and not under SYS. It parses each one and
        /// returns the first whose SerialNumber text exactly equals deviceGUID's. Returns null when
        /// nothing matches.
        /// </summary>
        protected string GetSDCardDrive()
        {
            List<string> driveLetters = new List<string>();
            foreach (ProbedDrive drive in ProbedDrive.GetDrives())
            {
                if (drive.DriveType == System.IO.DriveType.Removable)
                {
                    try
                    {
                        string driveLetter = drive.Letter;
                        if (driveLetter == "A" || driveLetter == "B")
                            continue;
                        if (File.Exists(driveLetter + ":\\USBTRANS\\UNIT_ID.DAT"))
                        {
                            driveLetters.Add(driveLetter);
                        }
                    }
                    catch { }
                }
            }
            foreach (string driveLetter in driveLetters)
            {
                XmlDocument tempguid = null;
                string serialnumber;
                string devserialnumber;
                // Any failure on a candidate, such as an unreadable file or a missing SerialNumber
                // node, is swallowed and the next drive is tried.
                try
                {
                    tempguid = this.CreateGUIDFromFile(driveLetter + ":\\USBTRANS\\UNIT_ID.DAT");
                    serialnumber = tempguid.SelectSingleNode(@"/ValnotixGPS/SerialNumber").InnerText;
                    devserialnumber = this.deviceGUID.SelectSingleNode(@"/ValnotixGPS/SerialNumber").InnerText;
                    if (devserialnumber == serialnumber)
                    {
                        return driveLetter;
                    }
                }
                catch { }
            }

            return null;
        }

        /// <summary>
        /// Turns the file's Key=Value lines into a ValnotixGPS XML tree, rereading the file once
        /// per key. Keys are case-sensitive, except "serial number", which is compared in lower
        /// case. A line without '=' never matches because its only part is the whole line, and the
        /// value is the text before any second '='. A repeated key adds a repeated element, and
        /// SelectSingleNode then returns the first one. A missing key adds no element, apart from
        /// the placeholders that are always left empty.
        /// </summary>
        protected XmlDocument CreateGUIDFromFile(String FileName)
        {
            // working vars
            XmlDocument GUID = null;
            XmlElement XMLelem = null;
            XmlElement newelem = null;
            XmlElement subelem = null;
            XmlText xmltext = null;
            StreamReader reader = null;
            string trydata = null;

            string[] stringsplit = null;

            GUID = new XmlDocument();  // create the document

            // Creates the root element with an empty prefix and namespace. The XPath queries
            // elsewhere, such as /ValnotixGPS/ID, depend on that name and on no namespace.
            XMLelem = GUID.CreateElement("", "ValnotixGPS", "");
            GUID.AppendChild(XMLelem);   // top node set

            // modelname
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            // Each key gets its own full pass over the file, with a new reader each time, so every
            // block below reads the file from its first line again.
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                // Both spellings of the key produce a ModelName element, so a file that contains
                // both gets two.
                if (stringsplit[0].CompareTo("Model") == 0 || stringsplit[0].CompareTo("Model name") == 0)
                {
                    newelem = GUID.CreateElement("", "ModelName", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    newelem.AppendChild(xmltext);
                    XMLelem.AppendChild(newelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // modelnumber
            newelem = GUID.CreateElement("", "ModelNumber", "");
            // ModelNumber starts empty here; the constructor may later set it to the serial-number
            // prefix.
            xmltext = GUID.CreateTextNode("");
            newelem.AppendChild(xmltext);
            XMLelem.AppendChild(newelem);

            // ID
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                // The ID key is read twice: once here for the top-level ID and again later for
                // Application/ApplicationID, so the two start with the same value. Only the
                // top-level one is overwritten by the constructor.
                if (stringsplit[0].CompareTo("ID") == 0)
                {
                    newelem = GUID.CreateElement("", "ID", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    newelem.AppendChild(xmltext);
                    XMLelem.AppendChild(newelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                // This is the SerialNumber that GetSDCardDrive compares between the unit and a
                // card, and the constructor takes the four-character ID prefix from it.
                if (stringsplit[0].ToLower().CompareTo("serial number") == 0)
                {
                    newelem = GUID.CreateElement("", "SerialNumber", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    newelem.AppendChild(xmltext);
                    XMLelem.AppendChild(newelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // hardware
            newelem = GUID.CreateElement("", "Hardware", "");
            // code flash
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            // Hardware children are added to a detached element, which is attached to the root
            // only after the power-status placeholder. Its children keep this order: code flash,
            // NAND, program RAM, disk, SD, CF, power status.
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                if (stringsplit[0].CompareTo("Code Flash") == 0)
                {
                    subelem = GUID.CreateElement("", "CodeFlashSize", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    subelem.AppendChild(xmltext);
                    newelem.AppendChild(subelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // nand flash
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                if (stringsplit[0].CompareTo("NAND Flash") == 0)
                {
                    subelem = GUID.CreateElement("", "NandFlashSize", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    subelem.AppendChild(xmltext);
                    newelem.AppendChild(subelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // program ram
            subelem = GUID.CreateElement("", "ProgramRAMSize", "");
            // ProgramRAMSize has no file key and always stays empty.
            xmltext = GUID.CreateTextNode("");
            subelem.AppendChild(xmltext);
            newelem.AppendChild(subelem);

            // hdd size
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                if (stringsplit[0].CompareTo("Disk") == 0)
                {
                    subelem = GUID.CreateElement("", "HDDSize", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    subelem.AppendChild(xmltext);
                    newelem.AppendChild(subelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // SD card
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                // The whole key must equal "SD", so the "SD serial number" line used by SDCardID
                // does not match here.
                if (stringsplit[0].CompareTo("SD") == 0)
                {
                    subelem = GUID.CreateElement("", "SDCardSize", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    subelem.AppendChild(xmltext);
                    newelem.AppendChild(subelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // compact flash
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                if (stringsplit[0].CompareTo("CF") == 0)
                {
                    subelem = GUID.CreateElement("", "CFcardSize", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    subelem.AppendChild(xmltext);
                    newelem.AppendChild(subelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // power status
            subelem = GUID.CreateElement("", "PowerStatus", "");
            // PowerStatus is another empty placeholder that no line of the file fills.
            xmltext = GUID.CreateTextNode("");
            subelem.AppendChild(xmltext);
            newelem.AppendChild(subelem);

            XMLelem.AppendChild(newelem); // hardware appended

            // application
            newelem = GUID.CreateElement("", "Application", "");

            // app id
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            // ApplicationID is read from the same ID key as the top-level ID, as a separate pass
            // over the file.
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                if (stringsplit[0].CompareTo("ID") == 0)
                {
                    subelem = GUID.CreateElement("", "ApplicationID", "");
                    xmltext = GUID.CreateTextNode(stringsplit[1]);
                    subelem.AppendChild(xmltext);
                    newelem.AppendChild(subelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // executable
            subelem = GUID.CreateElement("", "Executable", "");
            // Executable and Path have no file keys and are always empty.
            xmltext = GUID.CreateTextNode("");
            subelem.AppendChild(xmltext);
            newelem.AppendChild(subelem);

            // path

            subelem = GUID.CreateElement("", "Path", "");
            xmltext = GUID.CreateTextNode("");
            subelem.AppendChild(xmltext);
            newelem.AppendChild(subelem);

            // version
            reader = new StreamReader(FileName, Encoding.GetEncoding(1252));
            trydata = reader.ReadLine();
            while (trydata != null)
            {
                stringsplit = trydata.Split('=');
                if (stringsplit[0].CompareTo("Firmware version") == 0)
                {
                    subelem = GUID.CreateElement("", "Version", "");
                    newelem.AppendChild(subelem);
                    // The version value is split on dots. For example, "2.10.3" gives Major 2,
                    // Minor 10, Internal 3 and an empty Build. Parts after the fourth are dropped,
                    // and the value needs at least one dot because Minor reads ss[1].
                    string[] ss = stringsplit[1].Split('.');
                    // major
                    XmlElement subsubelem;
                    subsubelem = GUID.CreateElement("", "Major", "");
                    xmltext = GUID.CreateTextNode(ss[0]);
                    subsubelem.AppendChild(xmltext);
                    subelem.AppendChild(subsubelem);
                    // minor
                    subsubelem = GUID.CreateElement("", "Minor", "");
                    xmltext = GUID.CreateTextNode(ss[1]);
                    subsubelem.AppendChild(xmltext);
                    subelem.AppendChild(subsubelem);
                    // internal
                    subsubelem = GUID.CreateElement("", "Internal", "");
                    xmltext = GUID.CreateTextNode("");
                    // Internal and Build start as empty text and are filled only when the version
                    // has a third or fourth part.
                    if (ss.Length > 2)
                        xmltext.Value = ss[2];
                    subsubelem.AppendChild(xmltext);
                    subelem.AppendChild(subsubelem);
                    // build
                    subsubelem = GUID.CreateElement("", "Build", "");
                    xmltext = GUID.CreateTextNode("");
                    if (ss.Length > 3)
                        xmltext.Value = ss[3];
                    subsubelem.AppendChild(xmltext);
                    subelem.AppendChild(subsubelem);
                }
                trydata = reader.ReadLine();
            }
            stringsplit = null;
            trydata = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // language

            subelem = GUID.CreateElement("", "Language", "");
            // Language is an empty placeholder that no line of the file fills.
            xmltext = GUID.CreateTextNode("");
            subelem.AppendChild(xmltext);
            newelem.AppendChild(subelem);

            // Application is appended last, so the root's children come in this order: ModelName,
            // ModelNumber, ID, SerialNumber, Hardware, Application.
            XMLelem.AppendChild(newelem); // application appended

            return GUID;
        }
        #endregion
    }
}
