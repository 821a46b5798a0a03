/*
 * Finds a removable drive that has a key=value unit ID file under SYS\USBTRANS and exposes it as a
 * mass-storage device of the Touch model. Create scans the drives and passes each candidate to the
 * constructor. The constructor parses the file with CreateGUIDFromFile into the XML document held
 * in deviceGUID, and throws for any ID it does not accept. GetSDCardDrive then compares that
 * document's serial number with ID files at the root of other removable drives to find the unit's
 * own card. SDCardID, GetSpecialFolderPath and GetDiskFreeSpace use that card for detail maps, and
 * the stored drive letter for everything else.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Windows;

using MapSend.Common;
using MapSend.DeviceProtocol;

namespace MapSend.Communication
{
    /// <summary>
    /// Apart from the capability overrides, the class implements the new-user-objects interface for
    /// geocaches alone: both new objects and logs point into the Geocaches folder.
    /// </summary>
    class TouchDevice : MassStorageDevice, INewUserObjects
    {
        #region Construction
        /// <summary>
        /// Returns the first drive, in GetDrives order, whose constructor succeeds, or null when
        /// none does. A drive is a candidate only if it is removable, is not A or B, and holds the
        /// internal ID file. Errors while probing a drive, and exceptions from the constructor
        /// (missing file, missing or unknown ID), are swallowed so the next candidate is tried.
        /// </summary>
        public static new TouchDevice Create()
        {
            List<string> driveNames = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Any exception raised while checking one removable drive skips that drive, and
                // the scan goes on.
                if (drive.DriveType == DriveType.Removable)
                    try
                    {
                        // Drive names look like "E:\", so the first character is the letter that
                        // every later path is built from.
                        string driveLetter = drive.Name.Substring(0, 1);
                        // Letters A and B are skipped before any file check is made on them.
                        if (driveLetter == "A" || driveLetter == "B")
                            continue;
                        if (File.Exists(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT") == true)
                        {
                            driveNames.Add(driveLetter);
                        }
                    }
                    catch { };
            }
            foreach (string driveName in driveNames)
                try
                {
                    // Returning from inside the try means a rejected candidate falls into the
                    // empty catch and the loop moves to the next drive.
                    TouchDevice device = new TouchDevice(driveName);
                    return device;
                }
                catch { };
            return null;
        }
        /// <summary>
        /// Accepts the drive only if the parsed ID text is one of the listed values, written with
        /// or without a leading zero; any other ID throws, so Create rejects the drive.
        /// </summary>
        protected TouchDevice(string driveName)
        {
            driveLetter = driveName.Substring(0, 1);
            // The internal drive's ID file is always under SYS\USBTRANS; a missing file makes
            // CreateGUIDFromFile throw out of the constructor.
            deviceGUID = CreateGUIDFromFile(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT");
            if (deviceGUID != null)
            {
                // If the file has no ID line there is no ID element, SelectSingleNode yields null,
                // and this line throws; Create treats that as a rejected drive.
                string id = deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;
                switch (id)
                {
                    case "0148":
                    case "148":
                    case "0149":
                    case "149":
                    case "0150":
                    case "150":
                    case "0151":
                    case "151":
                    case "0153":
                    case "153":
                    case "0154":
                    case "154":
                    case "0155":
                    case "155":
                    case "0156":
                    case "156":
                    case "0157":
                    case "157":
                    case "160":
                    case "0160":
                    case "161":
                    case "0161":
                        // For an accepted ID, both ID and ModelNumber are replaced by the first
                        // four characters of the serial number; a serial "1234567" gives "1234" in
                        // both. If the serial is missing or shorter than four characters, the
                        // exception is swallowed before any assignment, so ID keeps the parsed
                        // text and ModelNumber stays empty.
                        try
                        {
                            string serialNumber = deviceGUID.SelectSingleNode("/ValnotixGPS/SerialNumber").InnerText;
                            deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText = serialNumber.Substring(0, 4);
                            deviceGUID.SelectSingleNode("/ValnotixGPS/ModelNumber").InnerText = serialNumber.Substring(0, 4);
                        }
                        catch { };
                        break;
                    default:
                        throw new Exception();
                }
                model = DeviceModel.Touch;
            }
            else
                throw new Exception();
        }
        #endregion Construction
        /// <summary>
        /// Returns the serial number recorded in the card's own ID file. The key is matched
        /// case-insensitively but without trimming. Returns null when GetSDCardDrive finds no
        /// matching card, when the file is absent, or when no line carries the key.
        /// </summary>
        public override string SDCardID
        {
            get
            {
                string sdDriveLetter = GetSDCardDrive();
                if (sdDriveLetter == null)
                    return null;
                // The card's ID file sits at the card root, not under SYS as on the internal
                // drive.
                string sdIDFile = sdDriveLetter + ":\\USBTrans\\Unit_ID.dat";
                if (File.Exists(sdIDFile) == true)
                {
                    string[] idParts = null;
                    // The file is read as code page 1252, the same encoding CreateGUIDFromFile
                    // uses.
                    using (StreamReader inputStream = new StreamReader(sdIDFile, Encoding.GetEncoding(1252)))
                    {
                    string currentLine = inputStream.ReadLine();
                    while (currentLine != null)
                    {
                        // The line is split on every '=', so only the text between the first and
                        // second '=' is returned; "SD Serial Number=AB=1" yields "AB".
                        idParts = currentLine.Split(new char[] { '=' });
                        if (idParts.Length > 1)
                            if (0 == idParts[0].ToLower().CompareTo("sd serial number"))
                                return idParts[1];
                        currentLine = inputStream.ReadLine();
                    }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// GPX loading and the backups of base maps and of data are off; every other flag here is
        /// on.
        /// </summary>
        public override bool CanLoadGPX { get { return false; } }
        public override bool CanSyncData { get { return true; } }
        public override bool CanTransferData { get { return true; } }
        public override bool CanTransferMaps { get { return true; } }
        public override bool CanDeleteBaseMaps { get { return true; } }
        public override bool CanBackupBaseMaps { get { return false; } }
        public override bool CanTransferMedia { get { return true; } }
        public override bool CanBackupData { get { return false; } }
        public override bool CanDisplayRMP { get { return true; } }
        /// <summary>
        /// Export and import lists are identical: the enum's default value followed by five named
        /// types. A new array is built on each read, so a caller may change it without affecting
        /// later reads.
        /// </summary>
        public override DeviceSupportedType[] CanExportDataTypes
        {
            get { return (new DeviceSupportedType[] { default(DeviceSupportedType), DeviceSupportedType.Geocache, DeviceSupportedType.Route, DeviceSupportedType.Track, DeviceSupportedType.Contact, DeviceSupportedType.Media }); }
        }
        public override DeviceSupportedType[] CanImportDataTypes
        {
            get { return (new DeviceSupportedType[] { default(DeviceSupportedType), DeviceSupportedType.Geocache, DeviceSupportedType.Route, DeviceSupportedType.Track, DeviceSupportedType.Contact, DeviceSupportedType.Media }); }
        }
        /// <summary>
        /// Progress is not tracked: reads give 0 and writes are discarded.
        /// </summary>
        public override uint ProgressValue { get { return 0; } set { } }
        /// <summary>
        /// Returns null for every folder whenever the internal ID file is gone, for example after
        /// the unit is unplugged. Data folders sit at the drive root and are created on demand, so
        /// callers get a directory that exists. The root, base maps and detail maps are returned
        /// without being created.
        /// </summary>
        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            if (File.Exists(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT") == false)
                return null;
            switch (folder)
            {
                // USB update has no folder on this device; GetDiskFreeSpace also reports no space
                // and false for it.
                case SpecialFolder.USBUpdate:
                    return null;
                case SpecialFolder.RootFolder:
                    return driveLetter + ":\\";
                case SpecialFolder.Geocaches:
                    {
                        string folderPath = driveLetter + ":\\Geocaches";
                        if (Directory.Exists(folderPath) == false)
                            Directory.CreateDirectory(folderPath);
                        return folderPath;
                    }
                case SpecialFolder.Waypoints:
                    {
                        string folderPath = driveLetter + ":\\Waypoints";
                        if (Directory.Exists(folderPath) == false)
                            Directory.CreateDirectory(folderPath);
                        return folderPath;
                    }
                case SpecialFolder.Routes:
                    {
                        string folderPath = driveLetter + ":\\Routes";
                        if (Directory.Exists(folderPath) == false)
                            Directory.CreateDirectory(folderPath);
                        return folderPath;
                    }
                case SpecialFolder.Tracks:
                    {
                        string folderPath = driveLetter + ":\\Tracks";
                        if (Directory.Exists(folderPath) == false)
                            Directory.CreateDirectory(folderPath);
                        return folderPath;
                    }
                case SpecialFolder.Multimedia:
                    {
                        string folderPath = driveLetter + ":\\Media";
                        if (Directory.Exists(folderPath) == false)
                            Directory.CreateDirectory(folderPath);
                        return folderPath;
                    }
                case SpecialFolder.AddressBook:
                    {
                        // The address book is kept in the USR folder at the drive root.
                        string folderPath = driveLetter + ":\\USR";
                        if (Directory.Exists(folderPath) == false)
                            Directory.CreateDirectory(folderPath);
                        return folderPath;
                    }
                // Base maps always resolve to MAP on the internal drive, whether or not a card is
                // present.
                case SpecialFolder.BaseMaps:
                    return driveLetter + ":\\MAP";
                // Detail maps go to MAP on this unit's card when GetSDCardDrive finds one,
                // otherwise to the internal MAP folder, the same path that BaseMaps returns.
                case SpecialFolder.DetailMaps:
                    {
                        string sdDriveLetter = GetSDCardDrive();
                        if (sdDriveLetter != null && sdDriveLetter != "")
                            return sdDriveLetter + ":\\MAP";
                        return driveLetter + ":\\MAP";
                    }
                default:
                    return null;
            }
        }
        /// <summary>
        /// Reads the figures for the internal drive and, if found, this unit's card up front, then
        /// picks one set by folder. An IOException from either query returns false with all three
        /// outputs zero; other exception types are not caught here.
        /// </summary>
        public override bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            UInt64 internalFreeSpace = 0;
            UInt64 internalTotalSpace = 0;
            UInt64 internalTotalFreeSpace = 0;
            UInt64 sdFreeSpace = 0;
            UInt64 sdTotalSpace = 0;
            UInt64 sdTotalFreeSpace = 0;
            // The card lookup runs outside the try, but GetSDCardDrive swallows its own errors and
            // returns null instead.
            string sdCardDriveLetter = GetSDCardDrive();
            try
            {
                // DriveInfo accepts the bare letter, such as "E", stored at construction.
                DriveInfo internalDriveInfo = new DriveInfo(driveLetter);
                internalFreeSpace = (UInt64)internalDriveInfo.AvailableFreeSpace;
                internalTotalSpace = (UInt64)internalDriveInfo.TotalSize;
                internalTotalFreeSpace = (UInt64)internalDriveInfo.TotalFreeSpace;

                if (sdCardDriveLetter != null)
                {
                    DriveInfo sdDriveInfo = new DriveInfo(sdCardDriveLetter);
                    sdFreeSpace = (UInt64)sdDriveInfo.AvailableFreeSpace;
                    sdTotalSpace = (UInt64)sdDriveInfo.TotalSize;
                    sdTotalFreeSpace = (UInt64)sdDriveInfo.TotalFreeSpace;
                }
            }
            catch (IOException)
            {
                freeSpace = 0;
                totalSpace = 0;
                totalFreeSpace = 0;
                return false;
            }

            switch (folder)
            {
                // UDS data and base maps always report the internal drive.
                case SpecialFolder.UDSData:
                case SpecialFolder.BaseMaps:
                    freeSpace = internalFreeSpace;
                    totalSpace = internalTotalSpace;
                    totalFreeSpace = internalTotalFreeSpace;
                    return true;
                case SpecialFolder.USBUpdate:
                    freeSpace = 0;
                    totalSpace = 0;
                    totalFreeSpace = 0;
                    return false;
                case SpecialFolder.DetailMaps:
                // Detail maps report card space when this unit's card is present, otherwise
                // internal space.
                    if (sdCardDriveLetter != null)
                    {
                        freeSpace = sdFreeSpace;
                        totalSpace = sdTotalSpace;
                        totalFreeSpace = sdTotalFreeSpace;
                    }
                    else
                    {
                        freeSpace = internalFreeSpace;
                        totalSpace = internalTotalSpace;
                        totalFreeSpace = internalTotalFreeSpace;
                    }
                    return true;
                // Every other folder, media and waypoints included, reports the internal drive
                // even when a card is present.
                default:
                    freeSpace = internalFreeSpace;
                    totalSpace = internalTotalSpace;
                    totalFreeSpace = internalTotalFreeSpace;
                    return true;
            }
        }

        #region Methods
        /// <summary>
        /// Only geocaches have a new-objects file, a fixed GPX name in the Geocaches folder; other
        /// types return null. Resolving the folder through GetSpecialFolderPath creates it if it is
        /// missing.
        /// </summary>
        string[] INewUserObjects.NewObjectsFiles(DeviceProtocol.DeviceSupportedType dataType)
        {
            switch (dataType)
            {
                case DeviceProtocol.DeviceSupportedType.Geocache:
                    {
                        string folderPath = GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches);
						return (new string[] { folderPath + "\\Valnotix_New_GeoCaches.gpx" });
                    }
                default:
                    return null;
            }
        }
        /// <summary>
        /// Follows the same pattern as NewObjectsFiles and points geocache logs at a text file in
        /// the same folder.
        /// </summary>
        string[] INewUserObjects.NewLogFiles(DeviceProtocol.DeviceSupportedType dataType)
        {
            switch (dataType)
            {
                case DeviceProtocol.DeviceSupportedType.Geocache:
					{
						string folderPath = GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches);
						return (new string[] { folderPath + "\\logs.txt" });
                    }
                default:
                    return null;
            }
        }

        // new user object properties
        DeviceProtocol.DeviceSupportedType[] INewUserObjects.SupportedNewObjects
        {
            // Both supported lists name only geocaches, matching the one case that NewObjectsFiles
            // and NewLogFiles handle.
            get { return (new DeviceProtocol.DeviceSupportedType[] { DeviceProtocol.DeviceSupportedType.Geocache }); }
        }

        DeviceProtocol.DeviceSupportedType[] INewUserObjects.SupportedNewLogs
        {
            get { return (new DeviceProtocol.DeviceSupportedType[] { DeviceProtocol.DeviceSupportedType.Geocache }); }
        }
        
        // misc
        protected string GetSDCardDrive()
        {
            // Finds this unit's card among removable drives other than A and B that hold
            // USBTRANS\UNIT_ID.DAT at their root. Each one is parsed, and the first whose serial
            // number equals the one in deviceGUID is returned; otherwise the result is null. Every
            // call rescans all drives and rereads the files, and parse errors or missing serials
            // just skip a drive.
            List<string> driveNames = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable)
                    try
                    {
                        string driveLetter = drive.Name.Substring(0, 1);
                        if (driveLetter == "A" || driveLetter == "B")
                            continue;
                        if (File.Exists(driveLetter + ":\\USBTRANS\\UNIT_ID.DAT") == true)
                        {
                            driveNames.Add(driveLetter);
                        }
                    }
                    catch { };
            }
            foreach (string driveName in driveNames)
                try
                {
                    XmlDocument drive_id = CreateGUIDFromFile(driveName + ":\\USBTRANS\\UNIT_ID.DAT");

                    string drive_serialNumber = drive_id.SelectSingleNode("/ValnotixGPS/SerialNumber").InnerText;
                    // The unit's own serial is read again for each candidate, and the comparison
                    // is exact and case-sensitive.
                    string serialNumber = deviceGUID.SelectSingleNode("/ValnotixGPS/SerialNumber").InnerText;

                    if (serialNumber == drive_serialNumber)
                    {
                        return driveName;
                    }
                }
                catch { };
            return null;
        }
        /// <summary>
        /// Builds the ValnotixGPS XML from a key=value file read as code page 1252. The file is
        /// re-read once per key, so elements always come out in this fixed order whatever the line
        /// order in the file. A missing file throws FileNotFoundException to the caller.
        /// </summary>
        protected XmlDocument CreateGUIDFromFile(string FileName)
        {
            //Create new document
            XmlDocument doc = null;
            XmlElement ValnotixGPSElement = null;
            XmlElement GPSElement = null;
            XmlElement subGPSElement = null;
            XmlElement subSubGPSElement = null;
            XmlText GPSText = null;
            StreamReader inputFile = null;
            string currentLine = null;
            string[] lineParts = null;

            doc = new XmlDocument();

            //Create the root node
            ValnotixGPSElement = doc.CreateElement("", "ValnotixGPS", "");
            doc.AppendChild(ValnotixGPSElement);

            // Each pass below reopens the file and scans every line for one key. A key that
            // appears several times yields that many elements, and an absent key yields none,
            // except where an empty element is added unconditionally.
            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                // Either "Model" or "Model name" feeds ModelName. Keys are matched exactly and
                // case-sensitively here, and a matching line must contain '=' because lineParts[1]
                // is read.
                if ((lineParts[0].CompareTo("Model") == 0) ||
                    (lineParts[0].CompareTo("Model name") == 0))
                {
                    //Create the first child
                    GPSElement = doc.CreateElement("", "ModelName", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    GPSElement.AppendChild(GPSText);
                    ValnotixGPSElement.AppendChild(GPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            //Create the second child.
            GPSElement = doc.CreateElement("", "ModelNumber", "");
            // ModelNumber is always present but empty; the constructor fills it from the serial
            // number for accepted IDs.
            GPSText = doc.CreateTextNode("");
            GPSElement.AppendChild(GPSText);
            ValnotixGPSElement.AppendChild(GPSElement);

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                // The "ID" key is read here for the ID element and again later for ApplicationID,
                // so both carry the same text.
                if (lineParts[0].CompareTo("ID") == 0)
                {
                    GPSElement = doc.CreateElement("", "ID", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    GPSElement.AppendChild(GPSText);
                    ValnotixGPSElement.AppendChild(GPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                // Only this key is lowered before comparing, so "Serial Number" and "serial
                // number" both match.
                if (0 == lineParts[0].ToLower().CompareTo("serial number"))
                {
                    GPSElement = doc.CreateElement("", "SerialNumber", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    GPSElement.AppendChild(GPSText);
                    ValnotixGPSElement.AppendChild(GPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            // Hardware is built first and attached to the root only after all its children, so it
            // follows SerialNumber in document order.
            GPSElement = doc.CreateElement("", "Hardware", "");

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                if (lineParts[0].CompareTo("Code Flash") == 0)
                {
                    subGPSElement = doc.CreateElement("", "CodeFlashSize", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    subGPSElement.AppendChild(GPSText);
                    GPSElement.AppendChild(subGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                if (lineParts[0].CompareTo("NAND Flash") == 0)
                {
                    subGPSElement = doc.CreateElement("", "NandFlashSize", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    subGPSElement.AppendChild(GPSText);
                    GPSElement.AppendChild(subGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            // ProgramRAMSize, and PowerStatus later, are always added empty, between the size
            // entries parsed from the file.
            subGPSElement = doc.CreateElement("", "ProgramRAMSize", "");
            GPSText = doc.CreateTextNode("");
            subGPSElement.AppendChild(GPSText);
            GPSElement.AppendChild(subGPSElement);

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                if (lineParts[0].CompareTo("Disk") == 0)
                {
                    subGPSElement = doc.CreateElement("", "HDDSize", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    subGPSElement.AppendChild(GPSText);
                    GPSElement.AppendChild(subGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                if (lineParts[0].CompareTo("SD") == 0)
                {
                    subGPSElement = doc.CreateElement("", "SDCardSize", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    subGPSElement.AppendChild(GPSText);
                    GPSElement.AppendChild(subGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                if (lineParts[0].CompareTo("CF") == 0)
                {
                    subGPSElement = doc.CreateElement("", "CFcardSize", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    subGPSElement.AppendChild(GPSText);
                    GPSElement.AppendChild(subGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            subGPSElement = doc.CreateElement("", "PowerStatus", "");
            GPSText = doc.CreateTextNode("");
            subGPSElement.AppendChild(GPSText);
            GPSElement.AppendChild(subGPSElement);
            ValnotixGPSElement.AppendChild(GPSElement);

            GPSElement = doc.CreateElement("", "Application", "");

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                if (lineParts[0].CompareTo("ID") == 0)
                {
                    subGPSElement = doc.CreateElement("", "ApplicationID", "");
                    GPSText = doc.CreateTextNode(lineParts[1]);
                    subGPSElement.AppendChild(GPSText);
                    GPSElement.AppendChild(subGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            subGPSElement = doc.CreateElement("", "Executable", "");
            GPSText = doc.CreateTextNode("");
            subGPSElement.AppendChild(GPSText);
            GPSElement.AppendChild(subGPSElement);
            subGPSElement = doc.CreateElement("", "Path", "");
            GPSText = doc.CreateTextNode("");
            subGPSElement.AppendChild(GPSText);
            GPSElement.AppendChild(subGPSElement);

            inputFile = new StreamReader(FileName, Encoding.GetEncoding(1252));
            currentLine = inputFile.ReadLine();
            while (currentLine != null)
            {
                lineParts = currentLine.Split(new char[] { '=' });
                // The firmware value is split on '.' and needs at least one dot, because
                // versionParts[1] is read. Internal and Build are filled only when present:
                // "2.1.5" gives Major 2, Minor 1, Internal 5 and an empty Build.
                if (lineParts[0].CompareTo("Firmware version") == 0)
                {
                    subGPSElement = doc.CreateElement("", "Version", "");
                    GPSElement.AppendChild(subGPSElement);

                    string[] versionParts = lineParts[1].Split(new char[] { '.' });

                    subSubGPSElement = doc.CreateElement("", "Major", "");
                    GPSText = doc.CreateTextNode(versionParts[0]);
                    subSubGPSElement.AppendChild(GPSText);
                    subGPSElement.AppendChild(subSubGPSElement);

                    subSubGPSElement = doc.CreateElement("", "Minor", "");
                    GPSText = doc.CreateTextNode(versionParts[1]);
                    subSubGPSElement.AppendChild(GPSText);
                    subGPSElement.AppendChild(subSubGPSElement);

                    subSubGPSElement = doc.CreateElement("", "Internal", "");
                    GPSText = doc.CreateTextNode("");
                    if (versionParts.Length > 2)
                        GPSText.Value = versionParts[2];
                    subSubGPSElement.AppendChild(GPSText);
                    subGPSElement.AppendChild(subSubGPSElement);

                    subSubGPSElement = doc.CreateElement("", "Build", "");
                    GPSText = doc.CreateTextNode("");
                    if (versionParts.Length > 3)
                        GPSText.Value = versionParts[3];
                    subSubGPSElement.AppendChild(GPSText);
                    subGPSElement.AppendChild(subSubGPSElement);
                }
                currentLine = inputFile.ReadLine();
            }
            lineParts = null;
            currentLine = null;
            inputFile.Close();
            inputFile.Dispose();
            inputFile = null;

            // Language is always added empty; attaching Application last makes the root order
            // ModelName, ModelNumber, ID, SerialNumber, Hardware, Application when every key is
            // present.
            subGPSElement = doc.CreateElement("", "Language", "");
            GPSText = doc.CreateTextNode("");
            subGPSElement.AppendChild(GPSText);
            GPSElement.AppendChild(subGPSElement);
            ValnotixGPSElement.AppendChild(GPSElement);

            return doc;
        }
        #endregion Methods
    }
}
