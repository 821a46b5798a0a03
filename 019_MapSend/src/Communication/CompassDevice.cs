/*
 * Finds a removable drive that holds the unit's identity file and turns that file's key=value
 * lines into an XML document. The constructor reads the root ID element of that document to accept
 * or reject the unit. The drive letter set here is used by every path the class builds, and each
 * path is rebuilt on every call. Capability properties mostly return fixed answers; map transfer
 * and the new-geocache file name depend on the firmware major version read from the XML. The
 * new-object and new-log members reach the device's Geocaches folder through GetSpecialFolderPath,
 * so they also depend on the identity file still being present.
 */
#region Using Directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;


#endregion

namespace MapSend.Communication
{

    /// <summary>
    /// The INewUserObjects members are implemented explicitly, so callers reach them only through a
    /// reference typed as that interface.
    /// </summary>
    class CompassDevice: MassStorageDevice, INewUserObjects
    {

        #region 'Constructors'

        /// <summary>
        /// Create() - finds a connected Compass on a removable drive, or returns null
        /// </summary>
        public static CompassDevice Create()
        {
            // Candidate letters are collected in one pass and the devices are built in a second,
            // so a drive that fails to probe is never handed to the constructor.
            List<string> drives = new List<string>();
            
            // Use .NET DriveInfo library to handle non-ready drives better
            foreach (ProbedDrive drive in ProbedDrive.GetDrives())
            {
                // Only removable drives are checked; fixed, network and optical drives are passed
                // over without touching the file system.
                if (drive.DriveType == DriveType.Removable)
                {
                    // An exception while reading the letter or probing the file skips just this
                    // drive, and the loop goes on to the next one.
                    try
                    {
                        string driveLetter = drive.Letter;

                        // Skip floppy drives:
                        if (driveLetter == "A" || driveLetter == "B") continue;
                        
                        // A drive counts as a candidate only when the identity file exists at this
                        // exact path; for letter "E" the path is E:\SYS\USBTRANS\UNIT_ID.DAT.
                        if (File.Exists(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT")) drives.Add(driveLetter);
                    }
                    catch { }
                }

            }

            // The first candidate whose constructor succeeds is returned. For example, if E and F
            // both hold the file and E's ID is "0200", E's constructor throws, the error is
            // swallowed, and F is returned.
            foreach (string drive in drives)
            {
                try { return new CompassDevice(drive); }
                catch { }
            }

            // If we can't find the Compass, then
            return null;
        }

        /// <summary>
        /// Parses the identity file and keeps the unit only if its root ID is a recognised model.
        /// Any exception raised here, including those from CreateGUIDFromFile, makes Create skip
        /// the drive.
        /// </summary>
        protected CompassDevice(string driveName)
        {
            // driveName is the drive's Letter as the probe gives it ("E", or a folder posing as one).
            driveLetter = driveName;

            // Open PC filesystem to read Compass GUID
            deviceGUID = CreateGUIDFromFile(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT");

            // The ID is read from the root-level ID element. If the file has no "ID=" line,
            // SelectSingleNode returns null and reading InnerText throws, which rejects the drive.
            if (deviceGUID != null)
            {
                // What model is this is?
                string modelId = deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;
                switch (modelId)
                {
                    // Both the zero-padded and the unpadded form are accepted, so "ID=0147" and
                    // "ID=147" select the same model.
                    case "0147":
                    case "147":
                        // Compass
                        model = DeviceProtocol.DeviceModel.Compass;
                        break;
                    // Any other ID throws so that Create moves on to the next candidate drive.
                    default:
                        throw new Exception();
                }
            }
            else throw new Exception();
        }

        #endregion

        #region 'Public interface'

        /// <summary>
        /// The SD card ID is not used for this device
        /// </summary>
        public override string SDCardID
        {
            get { return null; }
        }

        /// <summary>
        /// These capability flags are constants and do not look at the attached unit;
        /// CanTransferMaps below is the only one that reads the identity XML.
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
            get
            {
                // The FirmwarePackage path is tried first and the Application path is the
                // fallback. CreateGUIDFromFile writes the Major element under Application/Version.
                XmlNode swMajorVersionNode = GUID.SelectSingleNode("/ValnotixGPS/FirmwarePackage/Version/Major");
                if (swMajorVersionNode == null) swMajorVersionNode = GUID.SelectSingleNode("/ValnotixGPS/Application/Version/Major");
                try
                {
                    // A firmware line "Firmware version=2.10" gives Major "2", so the result is
                    // true; Major "1" gives false. A non-numeric Major makes int.Parse throw, the
                    // catch swallows it, and the result is false.
                    if (swMajorVersionNode != null && swMajorVersionNode.InnerText.Length > 0 && int.Parse(swMajorVersionNode.InnerText) >= 2)
                    {
                        return true;
                    }
                }
                catch { }

                return false;
            }
        }
        public override bool CanTransferMedia
        {
            get { return true; }
        }
        public override bool CanBackupData
        {
            get { return false; }
        }
        public override bool CanDeleteBaseMaps
        {
            get { return true; }
        }
        public override bool CanBackupBaseMaps
        {
            get { return false; }
        }
        public override bool CanDisplayRMP
        {
            get { return false; }
        }
        
        /// <summary>
        /// A new array is built on every call, so callers may change it freely. Tracks are exported
        /// but are absent from the import list below.
        /// </summary>
        public override DeviceSupportedType[] CanExportDataTypes
        {
            get
            {
                List<DeviceSupportedType> types = new List<DeviceSupportedType>();
                types.Add(DeviceSupportedType.Waypoint);
                types.Add(DeviceSupportedType.Geocache);
                types.Add(DeviceSupportedType.Track);
                types.Add(DeviceSupportedType.Media);
                return types.ToArray();
            }
        }
        public override DeviceSupportedType[] CanImportDataTypes
        {
            get
            {
                List<DeviceSupportedType> types = new List<DeviceSupportedType>();
                types.Add(DeviceSupportedType.Waypoint);
                types.Add(DeviceSupportedType.Geocache);
                types.Add(DeviceSupportedType.Media);
                return types.ToArray();
            }
        }

        /// <summary>
        /// Progress is always reported as 0 and any assigned value is discarded.
        /// </summary>
        public override uint ProgressValue
        {
            get
            {
                return 0;
            }
            set { }
        }

        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            // The identity file is checked on every call, so every folder resolves to null once
            // the unit is unplugged or its drive letter changes.
            if (!File.Exists(driveLetter + ":\\SYS\\USBTRANS\\UNIT_ID.DAT")) return null;

            switch (folder)
            {
                case SpecialFolder.RootFolder:
                    return driveLetter + ":\\";
                case SpecialFolder.USBUpdate:
                    return null;
                case SpecialFolder.Geocaches:
                    {
                        // Make sure the Geocaches directory exists
                        string geocacheDirectory = driveLetter + ":\\Geocaches";
                        // Folders are created on demand, so the first request for a folder can
                        // write to the device; CreateDirectory failures reach the caller.
                        if (!Directory.Exists(geocacheDirectory)) Directory.CreateDirectory(geocacheDirectory);
                        return geocacheDirectory;
                    }
                case SpecialFolder.Waypoints:
                    {
                        // Make sure the Waypoints directory exists
                        string waypointDirectory = driveLetter + ":\\Waypoints";
                        if (!Directory.Exists(waypointDirectory)) Directory.CreateDirectory(waypointDirectory);
                        return waypointDirectory;
                    }
                case SpecialFolder.Tracks:
                    {
                        // Make sure the Tracks directory exists
                        string tracksDirectory = driveLetter + ":\\Tracks";
                        if (!Directory.Exists(tracksDirectory)) Directory.CreateDirectory(tracksDirectory);
                        return tracksDirectory;
                    }
                case SpecialFolder.Trips:
                    {
                        // Make sure the Trips directory exists
                        string tripsDirectory = driveLetter + ":\\Trips";
                        if (!Directory.Exists(tripsDirectory)) Directory.CreateDirectory(tripsDirectory);
                        return tripsDirectory;
                    }
                case SpecialFolder.Multimedia:
                    {
                        // Make sure the Images directory exists
                        string directory = driveLetter + ":\\Images";
                        if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
                        return directory;
                    }
                // Base and detail maps share one MAP folder, which, unlike the data folders above,
                // is not created if it is missing.
                case SpecialFolder.BaseMaps:
                    return driveLetter + ":\\MAP";
                case SpecialFolder.DetailMaps:
                    return driveLetter + ":\\MAP";
            }
            // SpecialFolder values that no case handles fall through to here and yield null.
            return null;
        }

        #endregion

        #region INewUserObjects Members

        /// <summary>
        /// Returns the file that new geocaches are written to on the device.
        /// Firmware with major version 2 or later uses a different file name.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        string[] INewUserObjects.NewObjectsFiles(DeviceSupportedType dataType)
        {
            // Only geocaches have a new-objects file; every other data type yields null.
            switch (dataType)
            {
                case DeviceSupportedType.Geocache:
                    {
                        // If the identity file is gone this path is null, and string concatenation
                        // then produces the bare "\NewGeoCaches.gpx" on the fallback line below.
                        string geocachePath = this.GetSpecialFolderPath(SpecialFolder.Geocaches);
                        try
                        {
                            XmlNode swVersionNodeMajor = this.GUID.SelectSingleNode("/ValnotixGPS/Application/Version/Major");
                            // Major "2" or higher selects the versioned file name; for example
                            // "Firmware version=2.5" gives Major 2.
                            if (int.Parse(swVersionNodeMajor.InnerText) >= 2) return new string[] { geocachePath + "\\Valnotix_New_GeoCaches.gpx" };
                        }
                        catch { }
                        // This fallback name is also used when the Major element is missing, since
                        // the null node throws inside the try, or when Major is not numeric.
                        return new string[] { geocachePath + "\\NewGeoCaches.gpx" };
                    }
            }

            return null;
        }

        /// <summary>
        /// The log file name is fixed and, unlike NewObjectsFiles, does not depend on the firmware
        /// version.
        /// </summary>
        string[] INewUserObjects.NewLogFiles(DeviceSupportedType dataType)
        {
            switch (dataType)
            {
                case DeviceSupportedType.Geocache:
                    {
                        string geocachePath = this.GetSpecialFolderPath(SpecialFolder.Geocaches);
                        return new string[] { geocachePath + "\\newlogs.txt" };
                    }
            }
            return null;
        }

        /// <summary>
        /// Geocache is the only type listed here, which matches the single case handled by both
        /// file methods above.
        /// </summary>
        DeviceSupportedType[] INewUserObjects.SupportedNewObjects
        {
            get { return new DeviceSupportedType[] {DeviceSupportedType.Geocache}; }
        }

        DeviceSupportedType[] INewUserObjects.SupportedNewLogs
        {
            get { return new DeviceSupportedType[] {DeviceSupportedType.Geocache}; }
        }

        #endregion

        /// <summary>
        /// Builds an XmlDocument rooted at ValnotixGPS from the key=value lines of the unit's
        /// identity file. The file is reread once per key, so the order of child elements is fixed
        /// by the order of these passes, not by the order of lines in the file. A line without '='
        /// that still matches a key makes data[1] throw, and that exception reaches the
        /// constructor, where Create swallows it.
        /// </summary>
        protected XmlDocument CreateGUIDFromFile(string FileName)
        {
            XmlDocument doc = null;
            XmlElement elemRoot = null; //'Create some XML Elements that will be used later on a few times
            XmlElement elemA = null;
            XmlElement elemB = null;
            XmlElement elemC = null;
            XmlText elemTXT = null;
            StreamReader sr = null;
            String e = null;
            String[] data = null;

            doc = new XmlDocument();
            elemRoot = doc.CreateElement("", "ValnotixGPS", "");

            doc.AppendChild(elemRoot);

            // Each pass reopens the file with code page 1252 and reads it to the end, so a file
            // with N lines is read once per key, N lines each time.
            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();


            while ((e != null))
            {
                // Only the text before the first '=' is the key and only the text between the
                // first and second '=' is the value. "Model=A=B" yields "A", and "Model = A" has
                // key "Model ", which matches nothing.
                data = e.Split('=');

                // Both key spellings map to ModelName. Each matching line appends its own element,
                // so a duplicate key gives two ModelName nodes and SelectSingleNode returns the
                // first.
                if (data[0].CompareTo("Model") == 0 || data[0].CompareTo("Model name") == 0)
                {
                    elemA = doc.CreateElement("", "ModelName", "");
                    
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemA.AppendChild(elemTXT);
                    elemRoot.AppendChild(elemA);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;

            //Added to match Series II GUID format
            elemA = doc.CreateElement("", "ModelNumber", "");
            // The element is filled with an empty text node, so a reader that selects ModelNumber
            // gets an empty string rather than a null node.
            elemTXT = doc.CreateTextNode("");
            elemA.AppendChild(elemTXT);
            elemRoot.AppendChild(elemA);

            //Changed to match Series II GUID format
            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                // The same ID line is read again in the Application pass below and copied into
                // ApplicationID, so the ID value appears twice in the document.
                if (data[0].CompareTo("ID") == 0)
                {
                    elemA = doc.CreateElement("", "ID", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemA.AppendChild(elemTXT);
                    elemRoot.AppendChild(elemA);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;

            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                // This is the only case-insensitive key, so "Serial Number" and "SERIAL NUMBER"
                // both match.
                if (data[0].ToLower().CompareTo("serial number") == 0)
                {
                    elemA = doc.CreateElement("", "SerialNumber", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemA.AppendChild(elemTXT);
                    elemRoot.AppendChild(elemA);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;
            
            //Hardware section
            elemA = doc.CreateElement("", "Hardware", "");
            
            // The Hardware element is filled across several passes and attached to the root only
            // after the last one, so its children keep the order of these passes.
            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();
            
            while ((e != null))
            {
                data = e.Split('=');

                if (data[0].CompareTo("Code Flash") == 0)
                {
                    elemB = doc.CreateElement("", "CodeFlashSize", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemB.AppendChild(elemTXT);
                    elemA.AppendChild(elemB);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;

            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                if (data[0].CompareTo("NAND Flash") == 0)
                {
                    elemB = doc.CreateElement("", "NandFlashSize", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemB.AppendChild(elemTXT);
                    elemA.AppendChild(elemB);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;
            
            // ProgramRAMSize has no source key and stays empty, sitting between NandFlashSize and
            // HDDSize in the child order.
            elemB = doc.CreateElement("", "ProgramRAMSize", "");
            elemTXT = doc.CreateTextNode("");
            elemB.AppendChild(elemTXT);
            elemA.AppendChild(elemB);
            
            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                if (data[0].CompareTo("Disk") == 0)
                {
                    elemB = doc.CreateElement("", "HDDSize", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemB.AppendChild(elemTXT);
                    elemA.AppendChild(elemB);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;

            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                if (data[0].CompareTo("SD") == 0)
                {
                    elemB = doc.CreateElement("", "SDCardSize", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemB.AppendChild(elemTXT);
                    elemA.AppendChild(elemB);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;
            
            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                if (data[0].CompareTo("CF") == 0)
                {
                    elemB = doc.CreateElement("", "CFcardSize", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemB.AppendChild(elemTXT);
                    elemA.AppendChild(elemB);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;
            
            elemB = doc.CreateElement("", "PowerStatus", "");
            elemTXT = doc.CreateTextNode("");
            elemB.AppendChild(elemTXT);
            elemA.AppendChild(elemB);

            // Hardware is appended after SerialNumber, so the root children run ModelName,
            // ModelNumber, ID, SerialNumber, Hardware, Application.
            elemRoot.AppendChild(elemA);

            //Application information
            elemA = doc.CreateElement("", "Application", "");

            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {
                data = e.Split('=');

                // The value here is the same root ID value read earlier, stored again under
                // Application.
                if (data[0].CompareTo("ID") == 0)
                {
                    elemB = doc.CreateElement("", "ApplicationID", "");
                    elemTXT = doc.CreateTextNode(data[1]);
                    elemB.AppendChild(elemTXT);
                    elemA.AppendChild(elemB);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;
            
            // Executable and Path have no source key and are always empty.
            elemB = doc.CreateElement("", "Executable", "");
            elemTXT = doc.CreateTextNode("");
            elemB.AppendChild(elemTXT);
            elemA.AppendChild(elemB);

            elemB = doc.CreateElement("", "Path", "");
            elemTXT = doc.CreateTextNode("");
            elemB.AppendChild(elemTXT);
            elemA.AppendChild(elemB);
            
            sr = new StreamReader(FileName, Encoding.GetEncoding(1252));
            e = sr.ReadLine();

            while ((e != null))
            {

                data = e.Split('=');

                if (data[0].CompareTo("Firmware version") == 0)
                {
                    elemB = doc.CreateElement("", "Version", "");
                    elemA.AppendChild(elemB);

                    // "2.10.3" splits into Major "2", Minor "10", Internal "3" and an empty Build.
                    // A value with no '.' makes Version[1] throw, which rejects the drive.
                    String[] Version = data[1].Split('.');
                    
                    elemC = doc.CreateElement("", "Major", "");
                    elemTXT = doc.CreateTextNode(Version[0]);
                    elemC.AppendChild(elemTXT);
                    elemB.AppendChild(elemC);

                    elemC = doc.CreateElement("", "Minor", "");
                    elemTXT = doc.CreateTextNode(Version[1]);
                    elemC.AppendChild(elemTXT);
                    elemB.AppendChild(elemC);

                    elemC = doc.CreateElement("", "Internal", "");
                    elemTXT = doc.CreateTextNode("");
                    // Internal and Build are optional: they stay empty unless the version has a
                    // third or fourth dotted part.
                    if (Version.Length > 2) elemTXT.Value = Version[2];
                    elemC.AppendChild(elemTXT);
                    elemB.AppendChild(elemC);

                    elemC = doc.CreateElement("", "Build", "");
                    elemTXT = doc.CreateTextNode("");
                    if (Version.Length > 3) elemTXT.Value = Version[3];
                    elemC.AppendChild(elemTXT);
                    elemB.AppendChild(elemC);
                }

                e = sr.ReadLine();
            }

            data = null;
            e = null;
            sr.Close();
            sr.Dispose();
            sr = null;

            //Language
            elemB = doc.CreateElement("", "Language", "");
            // Language has no source key, so it is always empty; it follows Version inside
            // Application.
            elemTXT = doc.CreateTextNode("");
            elemB.AppendChild(elemTXT);
            elemA.AppendChild(elemB);

            // Application is attached last, and the finished document is returned to the
            // constructor, which stores it as the device identity.
            elemRoot.AppendChild(elemA);

            return doc;
        }

    }
}
