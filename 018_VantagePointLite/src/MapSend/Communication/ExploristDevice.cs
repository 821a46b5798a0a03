/*
 * Detects a removable drive whose USBTRANS\UNIT_ID.DAT file mentions "explorist" and wraps it as a
 * mass-storage device that supports only map transfer. Create scans the drives and builds the
 * device. The constructor turns the unit file into a ValnotixGPS XML document through
 * CreateGUIDFromFile, which also fills sdCardID as a side effect. It then picks the model from
 * that document's ID element and finally applies localized map folder names from LANGUAGE.DAT.
 * GetSpecialFolderPath later joins driveLetter with those folder names.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using DeviceProtocol;


namespace MapSend.Communication
{
    /// <summary>
    /// Every capability flag except CanTransferMaps reports false, and both data-type lists are
    /// null.
    /// </summary>
    class ExploristDevice : MassStorageDevice
    {
        /// <summary>
        /// SD card serial read from UNIT_ID.DAT; it stays null when the key is absent, fails the
        /// length check or cannot be read.
        /// </summary>
        string sdCardID;

        /// <summary>
        /// Returns a device for the first removable drive, other than A or B, whose unit file
        /// contains "explorist", or null when none matches or construction throws.
        /// </summary>
        public static ExploristDevice Create()
        {
            List<string> letters = new List<string>();

            foreach (DriveInfo drive in DriveInfo.GetDrives()) {
                if(drive.DriveType == DriveType.Removable) {
                    // Any failure on one drive, such as a drive that is not ready, skips that
                    // drive and the scan goes on.
                    try {
                        // Drive names look like "E:\", so the first character is the letter.
                        string letter = drive.Name.Substring(0, 1);
                        if(letter == "A" || letter == "B") {
                            continue;
                        }
                        if(File.Exists(letter + ":\\USBTRANS\\UNIT_ID.DAT")) {
                            string[] strs = File.ReadAllLines(letter + ":\\USBTRANS\\UNIT_ID.DAT");
                            foreach(string str in strs) {
                                // Lower-casing the line makes the match case-insensitive, and the
                                // first matching line ends the scan of this drive.
                                if(str.ToLower().Contains("explorist")) {
                                    letters.Add(letter);
                                    break;
                                }
                            }
                        }
                    }
                    catch {}
                }
            }

            try {
                // Only the first matching drive is used, in GetDrives order; an unrecognized ID
                // makes the constructor throw, which turns into null here.
                if(letters.Count > 0) {
                    return new ExploristDevice(letters[0]);
                }
                return null;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// These default names stay in effect unless LANGUAGE.DAT supplies a replacement during
        /// construction.
        /// </summary>
        string backgroundMapsFolder = "Background Maps";
        string detailMapsFolder = "Detail Maps";

        protected ExploristDevice(string driveName)
        {
            // Keeps only the first character, so both "E" and "E:\" give the letter E.
            driveLetter = driveName.Substring(0,1);

            deviceGUID = CreateGUIDFromFile(driveLetter + ":\\USBTRANS\\UNIT_ID.DAT");
            if(deviceGUID != null) {
                // CreateGUIDFromFile pads the ID with a leading 0, so a line ID=118 becomes "0118"
                // and selects explorist_500; with several ID lines the first ID element is the one
                // read.
                string id = deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;
                switch(id) {
                    case "112":
                    case "0112":
                    case "132":
                    case "0132":
                        model = DeviceProtocol.DeviceModel.explorist_210;
                        break;
                    case "118":
                    case "0118":
                    case "133":
                    case "0133":
                        model = DeviceProtocol.DeviceModel.explorist_500;
                        break;
                    case "119":
                    case "0119":
                    case "134":
                    case "0134":
                        model = DeviceProtocol.DeviceModel.explorist_400;
                        break;
                    case "121":
                    case "0121":
                        model = DeviceProtocol.DeviceModel.explorist_XL;
                        break;
                    default:
                        // An ID outside the listed values throws, and Create turns that into a
                        // null device.
                        throw new Exception();
                }
            }

            // Runs last, so any localized names replace the defaults before a path can be
            // requested.
            LoadLocalizedFolders();
        }

        public override string SDCardID {
            get { return sdCardID; }
        }

        public override bool CanLoadGPX {
            get { return false; }
        }
        public override bool CanSyncData {
            get { return false; }
        }
        public override bool CanTransferData {
            get { return false; }
        }
        public override bool CanTransferMaps {
            get { return true; }
        }
        public override bool CanDeleteBaseMaps {
            get { return false; }
        }
        public override bool CanBackupBaseMaps {
            get { return false; }
        }
        public override bool CanTransferMedia {
            get { return false; }
        }
        public override bool CanBackupData {
            get { return false; }
        }
        public override bool CanDisplayRMP {
            get { return false; }
        }

        public override List<DeviceSupportedType> CanExportDataTypes {
            get { return null; }
        }
        public override List<DeviceSupportedType> CanImportDataTypes {
            get { return null; }
        }

        /// <summary>
        /// Progress is not tracked: reads give 0 and writes are ignored.
        /// </summary>
        public override uint ProgressValue
        {
            get { return 0; }
            set { ; }
        }

        public override string GetSpecialFolderPath(DeviceProtocol.SpecialFolder folder)
        {
            // No path is returned while the unit file cannot be found on the drive, for example
            // once the card is removed.
            if(!File.Exists(driveLetter + ":\\USBTRANS\\Unit_id.dat")) {
                return null;
            }
            // With drive E and default names, BaseMaps gives "E:\Background Maps"; UDS data and
            // USB update folders have no path here.
            switch(folder) {
                case SpecialFolder.RootFolder:
                    return driveLetter + ":\\";
                case SpecialFolder.BaseMaps:
                    return driveLetter + ":\\" + backgroundMapsFolder;
                case SpecialFolder.DetailMaps:
                    return driveLetter + ":\\" + detailMapsFolder;
                case SpecialFolder.UDSData:
                    return null;
                case SpecialFolder.USBUpdate:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a ValnotixGPS XML document from lines of the form Key=Value. The file is reopened
        /// and scanned once for each key, so elements come out in a fixed order no matter how the
        /// file is laid out. A key that appears twice adds two elements. Elements left as empty
        /// text only keep the document's shape. As a side effect this also sets sdCardID.
        /// </summary>
        XmlDocument CreateGUIDFromFile(string FileName)
        {
            //The following describes the creation of the XML file
            XmlDocument doc = null;
            //rootElement contains all of the items in the GUID.DAT file
            XmlElement rootElement = null, parentElement = null; // <Root>
                                                                //childElements - New elements of the XML file are created here. The Primary Element is named based on
                                                                //the hierarchy inside the .dat file
            XmlElement childElement = null, childElement1 = null; // <Node1>...</Node1>
                                                                 //textElements contain any text that would be included inside the <node></node>
            XmlText textElements = null;
            //The Kine and FileInfo variables read lines from the file and are parsed through to create the XML file
            StreamReader Kine = null;
            string FileInfo = null;
            string[] StringRead = null;


            //Creates the XML document
            doc = new XmlDocument();
            // Every element built below hangs under this ValnotixGPS root, in the fixed order of
            // the passes that follow.
            rootElement = doc.CreateElement("", "ValnotixGPS", "");
            doc.AppendChild(rootElement);

            /*
            This section is for creating the Model Element, and sub elements
            */

            FileInfo = null;
            //Opens the Dat file to parse for Information
            Kine = new StreamReader(FileName);

            //reads the first line of the file, does parsing on this line if not null
            FileInfo = Kine.ReadLine();
            // Each Model line adds one ModelName element; Split('=') keeps the text between the
            // first and second '=', so anything after a second '=' is dropped.
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                //Model number is handled seperatly
                if (StringRead[0].CompareTo("Model") == 0) {
                    childElement = doc.CreateElement("", "ModelName", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement.AppendChild(textElements);
                    rootElement.AppendChild(childElement);
                }
                //reads the next line to be parsed
                FileInfo = Kine.ReadLine();
            }
            //Done with variable as well as object so they are set to null
            StringRead = null;
            FileInfo = null;
            //Closes the file
            Kine.Close();
            Kine.Dispose();
            Kine = null;
            //This creates the element for ModelNumber in the dataprotocol
            childElement = doc.CreateElement("", "ModelNumber", "");
            // ModelNumber has no source key and is left empty.
            textElements = doc.CreateTextNode("");
            childElement.AppendChild(textElements);
            rootElement.AppendChild(childElement);
            /*
            This section opens the .dat file to look for the specific tags. Tried to only open the file once
            but that produced results that were not accurate enough, so there will be some extra openings of
            the file. It is unlikely that there will be any massive files that will be parsed through.
            */
            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("ID") == 0) {
                    childElement = doc.CreateElement("", "ID", "");
                    // A line ID=118 is stored as "0118", while ID=0118 is kept as it is.
                    if (StringRead[1].StartsWith("0"))
                        textElements = doc.CreateTextNode(StringRead[1]);
                    else
                        textElements = doc.CreateTextNode("0" + StringRead[1]);
                    childElement.AppendChild(textElements);
                    rootElement.AppendChild(childElement);

                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;
            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                // The key must match "Serial Number" exactly, including case and spacing, since
                // CompareTo is an exact ordinal-style comparison here.
                if (StringRead[0].CompareTo("Serial Number") == 0) {
                    childElement = doc.CreateElement("", "SerialNumber", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement.AppendChild(textElements);
                    rootElement.AppendChild(childElement);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;
            // Hardware gathers the size keys read in the next passes as children, and it is
            // attached to the root only after PowerStatus is added.
            childElement = doc.CreateElement("", "Hardware", "");
            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("Code Flash") == 0) {
                    childElement1 = doc.CreateElement("", "CodeFlashSize", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement1.AppendChild(textElements);
                    childElement.AppendChild(childElement1);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("NAND Flash") == 0) {
                    childElement1 = doc.CreateElement("", "NandFlashSize", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement1.AppendChild(textElements);
                    childElement.AppendChild(childElement1);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            // ProgramRAMSize and PowerStatus have no source keys and only hold empty text.
            childElement1 = doc.CreateElement("", "ProgramRAMSize", "");
            textElements = doc.CreateTextNode("");
            childElement1.AppendChild(textElements);
            childElement.AppendChild(childElement1);

            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("Disk") == 0) {
                    childElement1 = doc.CreateElement("", "HDDSize", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement1.AppendChild(textElements);
                    childElement.AppendChild(childElement1);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("SD") == 0) {
                    childElement1 = doc.CreateElement("", "SDCardSize", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement1.AppendChild(textElements);
                    childElement.AppendChild(childElement1);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("CF") == 0) {
                    childElement1 = doc.CreateElement("", "CFcardSize", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement1.AppendChild(textElements);
                    childElement.AppendChild(childElement1);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            childElement1 = doc.CreateElement("", "PowerStatus", "");
            textElements = doc.CreateTextNode("");
            childElement1.AppendChild(textElements);
            childElement.AppendChild(childElement1);

            rootElement.AppendChild(childElement);

            childElement = doc.CreateElement("", "Application", "");
            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                // The same ID key is read again here without padding, so Application/ApplicationID
                // holds the raw value, for example "118" rather than "0118".
                if (StringRead[0].CompareTo("ID") == 0) {
                    childElement1 = doc.CreateElement("", "ApplicationID", "");
                    textElements = doc.CreateTextNode(StringRead[1]);
                    childElement1.AppendChild(textElements);
                    childElement.AppendChild(childElement1);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            // Executable and Path are empty placeholders inside Application.
            childElement1 = doc.CreateElement("", "Executable", "");
            textElements = doc.CreateTextNode("");
            childElement1.AppendChild(textElements);
            childElement.AppendChild(childElement1);

            childElement1 = doc.CreateElement("", "Path", "");
            textElements = doc.CreateTextNode("");
            childElement1.AppendChild(textElements);
            childElement.AppendChild(childElement1);


            Kine = new StreamReader(FileName);
            FileInfo = Kine.ReadLine();
            while (FileInfo != null) {
                StringRead = FileInfo.Split('=');

                if (StringRead[0].CompareTo("SW Version") == 0) {
                    childElement1 = doc.CreateElement("", "Version", "");
                    childElement.AppendChild(childElement1);


                    // SW Version=2.15 gives Major 2 and Minor 15, Internal and Build stay empty,
                    // and any parts after the second dot are ignored.
                    string[] Version = StringRead[1].Split('.');

                    parentElement = doc.CreateElement("", "Major", "");
                    textElements = doc.CreateTextNode(Version[0]);
                    parentElement.AppendChild(textElements);
                    childElement1.AppendChild(parentElement);

                    parentElement = doc.CreateElement("", "Minor", "");
                    textElements = doc.CreateTextNode(Version[1]);
                    parentElement.AppendChild(textElements);

                    childElement1.AppendChild(parentElement);
                    parentElement = doc.CreateElement("", "Internal", "");
                    textElements = doc.CreateTextNode("");
                    parentElement.AppendChild(textElements);

                    childElement1.AppendChild(parentElement);

                    parentElement = doc.CreateElement("", "Build", "");
                    textElements = doc.CreateTextNode("");
                    parentElement.AppendChild(textElements);
                    childElement1.AppendChild(parentElement);
                }
                FileInfo = Kine.ReadLine();
            }
            StringRead = null;
            FileInfo = null;
            Kine.Close();
            Kine.Dispose();
            Kine = null;

            childElement1 = doc.CreateElement("", "Language", "");
            textElements = doc.CreateTextNode("");
            childElement1.AppendChild(textElements);
            childElement.AppendChild(childElement1);

            rootElement.AppendChild(childElement);

            // вставка Data
            childElement = doc.CreateElement("", "Data", "");
            // Data is added as an empty element and closes the document's shape.
            rootElement.AppendChild(childElement);

            // SD Serial Number
            
            try {
                // This pass fills only sdCardID and adds nothing to the document.
                Kine = new StreamReader(FileName);
                FileInfo = Kine.ReadLine();
                while (FileInfo != null) {
                    StringRead = FileInfo.Split('=');

                    if (StringRead[0].CompareTo("SD Serial Number") == 0) {
                        sdCardID = StringRead[1];

                        // The serial must be exactly 24 characters and must not be the all-zero
                        // string; otherwise the card ID is cleared to null.
                        if((sdCardID.Length != 24)||(sdCardID == "000000000000000000000000")) {
                            sdCardID = null;
                        }
                        // Only the first SD Serial Number line counts.
                        break;
                    }
                    FileInfo = Kine.ReadLine();
                }
                StringRead = null;
                FileInfo = null;
                Kine.Close();
                Kine.Dispose();
                Kine = null;

            } catch {
                // A read failure here leaves the card ID null instead of failing construction; it
                // is the only pass wrapped this way.
                sdCardID = null;
            }

            return doc;
        }

        /// <summary>
        /// Load localized Backgroud and Details maps folder names
        /// </summary>
        void LoadLocalizedFolders()
        {
            // Parse lines
            StreamReader reader = null;
            // A missing or unreadable LANGUAGE.DAT leaves both default folder names unchanged.
            try {
                reader = new StreamReader(driveLetter + ":\\USBTRANS\\LANGUAGE.DAT");
            }
            catch {
                return;
            }
            while (true) {
                string line = reader.ReadLine();
                if (line == null) {
                    reader.Close();
                    return;
                }
                // Check '='
                int equalIndex = line.IndexOf('=');
                // Lines with no '=' or with '=' as the first character are skipped.
                if(equalIndex <= 0) {
                    continue;
                }

                // Keys are trimmed and lower-cased, so " BackgroundMaps = Karten" sets the
                // background folder to "Karten"; a later duplicate key overrides an earlier one.
                string sWhat = line.Substring(0, equalIndex).Trim().ToLower();
                string sValue = line.Substring(equalIndex+1).Trim();
                // Keys other than the two map folder names are ignored.
                switch (sWhat) {
                    case "backgroundmaps":
                        backgroundMapsFolder = sValue;
                        break;
                    case "detailmaps":
                        detailMapsFolder = sValue;
                        break;
                }
            }
        }
    }
}
