/*
 * Detects a removable drive holding a map device and exposes it as a mass-storage device limited
 * to map transfer. Create scans drives for USBTRANS\UNIT_ID.DAT with a line containing
 * "explorist". It builds the device for the first match and returns null if none matches or
 * construction throws. The constructor parses the identity file into an XML tree with
 * CreateGUIDFromFile, which also sets sdCardID along the way. It then maps the zero-padded ID to a
 * model and reads localized map folder names, which GetSpecialFolderPath uses to build paths on
 * the drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using MapSend.Properties;
using System.Windows.Forms;


namespace MapSend.Communication
{
    internal class ExploristDevice : MassStorageDevice
    {
        /// <summary>
        /// Set only by CreateGUIDFromFile; stays null unless the file has a 24-character SD serial
        /// that passes its check.
        /// </summary>
        private string sdCardID = null;

        /// <summary>
        /// Create a new ExploristDevice
        /// </summary>
        public static ExploristDevice Create()
        {
            List<string> DriveNames = new List<string>();
            foreach (ProbedDrive drive in ProbedDrive.GetDrives())
            {
                // Only removable drives are probed; all other drive types are skipped.
                if (drive.DriveType != DriveType.Removable)
                    continue;

                // A failure while probing one drive is swallowed so the scan moves on to the next.
                try
                {
                    string driveLetter = drive.Letter;
                    if (driveLetter == "A"||driveLetter == "B")
                        continue;       // Skip floppy drives.

                    if (File.Exists(driveLetter + ":" + @"\USBTRANS\UNIT_ID.DAT"))
                    {
                        string[] unitIdLines = File.ReadAllLines(driveLetter + ":" + @"\USBTRANS\UNIT_ID.DAT");

                        // Check the Explorist appliction name; if it "Explorist", then it is a valid Explorist device!
                        foreach (string appName in unitIdLines)
                        {
                            // The match ignores case and position, so the word anywhere in any
                            // line qualifies the drive.
                            if (appName.ToLower().Contains("explorist"))
                            {
                                DriveNames.Add(driveLetter);
                                break;
                            }
                        }
                    }
                }
                catch { }
            }

            // Only the first matching drive letter is used. Constructor failures, including an
            // unrecognised ID, are swallowed here and yield null.
            try
            {
                if (DriveNames.Count > 0)
                    return new ExploristDevice(DriveNames[0]);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Defaults used when LANGUAGE.DAT is missing or lacks the key.
        /// </summary>
        private string backgroundMapsFolder = "Background Maps";
        private string detailMapsFolder = "Detail Maps";

        protected ExploristDevice(string driveName)
        {
            this.driveLetter = driveName;

            // Parses the identity file; exceptions from reading it propagate to Create.
            deviceGUID = this.CreateGUIDFromFile(this.driveLetter + ":" + @"\USBTRANS\UNIT_ID.DAT");
            if (deviceGUID != null)
            {
                // A file with no ID line leaves no node here, so this lookup throws and Create
                // returns null.
                string id = deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;
                switch (id)
                {
                    // Explorist 210
                    case "112":
                    case "0112":
                    case "132":
                    case "0132":
                        this.model = DeviceModel.explorist_210;
                        break;
                    // Explorist 500/610
                    case "118":
                    case "0118":
                    case "133":
                    case "0133":
                        this.model = DeviceModel.explorist_500;
                        break;
                    // Explorist 400
                    case "119":
                    case "0119":
                    case "134":
                    case "0134":
                        this.model = DeviceModel.explorist_400;
                        break;
                    // Explorist XL
                    case "121":
                    case "0121":
                        this.model = DeviceModel.explorist_XL;
                        break;

                    // Any other ID aborts construction; Create catches the exception and reports
                    // no device.
                    default:
                        throw new Exception();
                }
            }

            // Runs last so localized names replace the defaults set at field initialisation.
            LoadLocalizedFolders();
        }

        public override string SDCardID
        {
            get
            {
                return this.sdCardID;
            }
        }
        /// <summary>
        /// Of the capability flags only CanTransferMaps is true; the others are false and both type
        /// lists are null, so map transfer is the only advertised capability.
        /// </summary>
        public override bool CanLoadGPX
        {
            get
            {
                return false;
            }
        }

        public override bool CanSyncData
        {
            get
            {
                return false;
            }
        }

        public override bool CanTransferData
        {
            get
            {
                return false;
            }
        }

        public override bool CanTransferMaps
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
                return false;
            }
        }

        public override bool CanBackupBaseMaps
        {
            get
            {
                return false;
            }
        }

        public override bool CanTransferMedia
        {
            get
            {
                return false;
            }
        }

        public override bool CanBackupData
        {
            get
            {
                return false;
            }
        }

        public override bool CanDisplayRMP
        {
            get
            {
                return false;
            }
        }

        public override DeviceSupportedType[] CanExportDataTypes
        {
            get
            {
                return null;
            }
        }

        public override DeviceSupportedType[] CanImportDataTypes
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Progress is not tracked: reads give 0 and writes are ignored.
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

        /// <summary>
        /// Returns null once the identity file is gone, for example after the device is unplugged.
        /// </summary>
        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            if (!System.IO.File.Exists(this.driveLetter + ":" + @"\USBTRANS\UNIT_ID.DAT"))
                return null;
            // Root, base maps and detail maps resolve under the drive root, for example
            // "E:\Background Maps" with the default names; every other folder yields null.
            switch (folder)
            {
                case SpecialFolder.RootFolder:
                    return this.driveLetter + ":" + @"\";
                case SpecialFolder.BaseMaps:
                    return this.driveLetter + ":" + @"\" + backgroundMapsFolder;
                case SpecialFolder.DetailMaps:
                    return this.driveLetter + ":" + @"\" + detailMapsFolder;

                case SpecialFolder.UDSData:
                    return null;

                case SpecialFolder.USBUpdate:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the key=value lines of UNIT_ID.DAT as an XML tree under the ValnotixGPS root.
        /// The file is reread once for each key. Keys must match exactly, including case. Each
        /// matching line appends an element, so a duplicate key gives duplicate nodes, and
        /// SelectSingleNode sees the first. A value is cut at a second "=". Fields the file lacks
        /// are added as empty elements, so the tree shape stays fixed.
        /// </summary>
        private XmlDocument CreateGUIDFromFile(string FileName)
        {
            XmlDocument XDoc = null;
            XmlElement xExplorist = null;
            XmlElement xTemp = null;
            XmlElement xChild = null;
            XmlText xValue = null;
            StreamReader sFile = null; ;
            string sLine = null;
            string[] sItem = null;

            XDoc = new XmlDocument();
            xExplorist = XDoc.CreateElement("", "ValnotixGPS", "");
            XDoc.AppendChild(xExplorist);

            // Insert the Model Name
            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("Model") == 0)
                {
                    xChild = XDoc.CreateElement("", "ModelName", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xExplorist.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            // Placeholder with no source key, kept empty so the tree always has this element.
            xChild = XDoc.CreateElement("", "ModelNumber", "");
            xValue = XDoc.CreateTextNode("");
            xChild.AppendChild(xValue);
            xExplorist.AppendChild(xChild);

            // Insert the unit ID. (It may have a zero padding at the front and need to add it.)
            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("ID") == 0)
                {
                    xChild = XDoc.CreateElement("", "ID", "");
                    // Adds one leading zero unless one is present: "112" becomes "0112" and "0112"
                    // stays. This is the padded form the constructor's switch receives.
                    if (sItem[1].StartsWith("0"))
                        xValue = XDoc.CreateTextNode(sItem[1]);
                    else
                        xValue = XDoc.CreateTextNode("0" + sItem[1]);
                    xChild.AppendChild(xValue);
                    xExplorist.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            // Insert the serial number.
            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("Serial Number") == 0)
                {
                    xChild = XDoc.CreateElement("", "SerialNumber", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xExplorist.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;


            // Insert the hardware items.
            xTemp = XDoc.CreateElement("", "Hardware", "");
            // Hardware children collect in xTemp, which joins the root only after PowerStatus is
            // added. Their order therefore follows the order of the passes, not the order of lines
            // in the file.
            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("Code Flash") == 0)
                {
                    xChild = XDoc.CreateElement("", "CodeFlashSize", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xTemp.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;
            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("NAND Flash") == 0)
                {
                    xChild = XDoc.CreateElement("", "NandFlashSize", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xTemp.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;
            // Empty placeholder placed between the NAND flash and disk entries.
            xChild = XDoc.CreateElement("", "ProgramRAMSize", "");
            xValue = XDoc.CreateTextNode("");
            xChild.AppendChild(xValue);
            xTemp.AppendChild(xChild);


            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("Disk") == 0)
                {
                    xChild = XDoc.CreateElement("", "HDDSize", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xTemp.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("SD") == 0)
                {
                    xChild = XDoc.CreateElement("", "SDCardSize", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xTemp.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("CF") == 0)
                {
                    xChild = XDoc.CreateElement("", "CFcardSize", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xTemp.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            xChild = XDoc.CreateElement("", "PowerStatus", "");
            xValue = XDoc.CreateTextNode("");
            xChild.AppendChild(xValue);
            xTemp.AppendChild(xChild);
            xExplorist.AppendChild(xTemp);

            // Insert the application data.
            xTemp = XDoc.CreateElement("", "Application", "");
            // Second pass over the ID key: ApplicationID keeps the raw value, unlike the padded
            // top-level ID.
            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();
            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("ID") == 0)
                {
                    xChild = XDoc.CreateElement("", "ApplicationID", "");
                    xValue = XDoc.CreateTextNode(sItem[1]);
                    xChild.AppendChild(xValue);
                    xTemp.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            xChild = XDoc.CreateElement("", "Executable", "");
            xValue = XDoc.CreateTextNode("");
            xChild.AppendChild(xValue);
            xTemp.AppendChild(xChild);
            xChild = XDoc.CreateElement("", "Path", "");
            xValue = XDoc.CreateTextNode("");
            xChild.AppendChild(xValue);
            xTemp.AppendChild(xChild);

            sFile = new StreamReader(FileName);
            sLine = sFile.ReadLine();

            while (sLine != null)
            {
                sItem = sLine.Split('=');
                if (sItem[0].CompareTo("SW Version") == 0)
                {
                    XmlElement Version = XDoc.CreateElement("", "Version", "");
                    xTemp.AppendChild(Version);
                    // Splits on '.': "SW Version=2.10" gives Major "2" and Minor "10". Internal
                    // and Build stay empty, and parts beyond the second are dropped.
                    string[] Ver = sItem[1].Split('.');
                    xChild = XDoc.CreateElement("", "Major", "");
                    xValue = XDoc.CreateTextNode(Ver[0]);
                    xChild.AppendChild(xValue);
                    Version.AppendChild(xChild);
                    xChild = XDoc.CreateElement("", "Minor", "");
                    xValue = XDoc.CreateTextNode(Ver[1]);
                    xChild.AppendChild(xValue);
                    Version.AppendChild(xChild);
                    xChild = XDoc.CreateElement("", "Internal", "");
                    xValue = XDoc.CreateTextNode("");
                    xChild.AppendChild(xValue);
                    Version.AppendChild(xChild);
                    xChild = XDoc.CreateElement("", "Build", "");
                    xValue = XDoc.CreateTextNode("");
                    xChild.AppendChild(xValue);
                    Version.AppendChild(xChild);
                }
                sLine = sFile.ReadLine();
            }
            sItem = null;
            sLine = null;
            sFile.Close();
            sFile.Dispose();
            sFile = null;

            // The empty Language element closes Application, which joins the root right after.
            xChild = XDoc.CreateElement("", "Language", "");
            xValue = XDoc.CreateTextNode("");
            xChild.AppendChild(xValue);
            xTemp.AppendChild(xChild);
            xExplorist.AppendChild(xTemp);



            // *************************************************
            // Pull the SD Card from unit_id.dat if possible.
            // *************************************************
            xTemp = XDoc.CreateElement("", "Data", "");
            // Data is attached empty; the pass below only sets sdCardID.
            xExplorist.AppendChild(xTemp);

            try
            {
                sFile = new StreamReader(FileName);
                sLine = sFile.ReadLine();
                while (sLine != null)
                {
                    sItem = sLine.Split('=');
                    if (sItem[0].CompareTo("SD Serial Number") == 0)
                    {
                        this.sdCardID = sItem[1];
                        // Accepted only at exactly 24 characters and not all zeros; otherwise
                        // cleared to null. Either way the first matching line ends the scan.
                        if (this.sdCardID.Length == 24 && this.sdCardID != "000000000000000000000000")
                            break;
                        else
                            this.sdCardID = null;
                        break;
                    }
                    sLine = sFile.ReadLine();
                }
                sFile.Close();
                sFile.Dispose();
                sFile = null;
            }
            catch
            {
                // Any read failure in this pass clears the ID but still returns the tree built so
                // far.
                this.sdCardID = null;
            }

            return XDoc;
        }
        // Load the localized folder names.
        private void LoadLocalizedFolders()
        {
            StreamReader sFile = null;
            // If the file cannot be opened, the default folder names stay.
            try
            {
                sFile = new StreamReader(driveLetter + ":" + @"\USBTRANS\LANGUAGE.DAT");
            }
            catch
            {
                // Default to the factory installed folder names.
                return;
            }

            while (true)
            {
                string line = sFile.ReadLine();
                if (line == null)
                {
                    sFile.Close();
                    return;
                }

                // equalIndex > 0 skips lines without '=' and lines starting with '=', which would
                // give an empty key.
                int equalIndex = line.IndexOf('=');
                if (equalIndex > 0)
                {
                    // The key is trimmed and lower-cased; the value is only trimmed and may
                    // contain further '='. For example, " DetailMaps = Karten " gives key
                    // "detailmaps" and value "Karten". A later duplicate key overwrites an earlier
                    // one.
                    string keyName = line.Substring(0, equalIndex).Trim().ToLower();
                    string value = line.Substring(equalIndex+1).Trim();

                    switch (keyName)
                    {
                        case "backgroundmaps":
                            this.backgroundMapsFolder = value;
                            continue;
                        case "detailmaps":
                            // Breaks out of the switch to the assignment below; the other cases
                            // continue the loop and skip it.
                            break;
                        default:
                            continue;
                    }

                    this.detailMapsFolder = value;
                }
            }
        }
    }
}
