// Stands in for the vendor's enumerator of mass-storage volumes (a WMI volume-device class). It
// lists this machine's removable drives that are ready, then the folder named by the environment
// variable GPS_DRIVE_FOLDER, which poses as a mass-storage GPS unit.
using System;
using System.Collections.Generic;
using System.IO;

namespace MassStorageLibrary
{
    public class MS_VolumeDeviceClass
    {
        /// <summary>
        /// The volumes: Key is the drive's name, Value its root folder (without a trailing
        /// separator).
        /// </summary>
        public List<KeyValuePair<string, string>> LogicalDrives
        {
            get
            {
                List<KeyValuePair<string, string>> drives = new List<KeyValuePair<string, string>>();
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType == DriveType.Removable && drive.IsReady)
                    {
                        drives.Add(new KeyValuePair<string, string>(drive.Name, drive.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar)));
                    }
                }
                string folder = Environment.GetEnvironmentVariable("GPS_DRIVE_FOLDER");
                if (!String.IsNullOrEmpty(folder) && Directory.Exists(folder))
                {
                    drives.Add(new KeyValuePair<string, string>(folder, Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)));
                }
                return drives;
            }
        }
    }
}
