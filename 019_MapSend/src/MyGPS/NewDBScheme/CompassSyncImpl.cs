/*
 * Adapts the mass-storage synchronisation base to the compass device by passing CompassMediaSync
 * and the Compass model to the base. It also overrides the hooks that give file locations and
 * adjust objects in each direction. Waypoints are written to a file whose name depends on the
 * device software version, geocaches to a new time-stamped file, and geocache images to the
 * Geocaches folder under the multimedia folder.
 */
using System;
using System.Collections.Generic;
using MapSend.MyGPS.NewDBScheme;
using System.IO;
using UserObjectsBase;
using MapSend.Communication;
using static MapSend.Communication.DeviceProtocol;
using MapSend.Utils;

namespace MapSend.MyGPS.NewDBScheme
{
    public class CompassSyncImpl : MassStorageSyncImpl
    {
        public CompassSyncImpl(UserObjectsManager localBase)
            : base(localBase, new CompassMediaSync(), MapSend.Communication.DeviceProtocol.DeviceModel.Compass)
        {
        }

        protected override void CorrectRemoteBaseAfterLoad()
        {
            foreach (UserObjectsBase.Media media in remoteBase.MediaList)
            {
                // Each loaded media path is prefixed with the device's multimedia folder and its
                // Waypoints subfolder.
                media.path = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia) + "\\Waypoints\\" + media.path;
            }
        }

        protected override UserObjectsBase.ExportDirection ExportDirection
        {
            get
            {
                return UserObjectsBase.ExportDirection.ToCompass;
            }
        }

        protected override string WaypointsFileName
        {
            get
            {
                string result = "newwaypoints.gpx";
                try
                {
                    string gpsSoftwareVersion = GPSInfoReader.GetSoftVersion(CurrentDevice.Device.GUID);
                    // The version is split at its first dot: "1.0" gives 1 and 0 and selects
                    // VPWaypoints.gpx, while "2.1" keeps newwaypoints.gpx. Any parse failure, such
                    // as a string with no dot or a third part as in "1.0.3", is swallowed and the
                    // default name stays.
                    int majorVersion = int.Parse(gpsSoftwareVersion.Substring(0, gpsSoftwareVersion.IndexOf('.')));
                    int minorVersion = int.Parse(gpsSoftwareVersion.Substring(gpsSoftwareVersion.IndexOf('.') + 1));
                    if (majorVersion == 1 &&
                        minorVersion == 0)
                    {
                        result = "VPWaypoints.gpx";
                    }
                }
                catch { }
                return CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints) + "\\" + result;
            }
        }
        protected override string GeocachesFileName
        {
            get
            {
                return DefineFileName(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches));
            }
        }
        protected override string GeocacheDescriptionsImagesFolder
        {
            get
            {
                return CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia) + "\\Geocaches\\";
            }
        }

        protected override void CorrectObjectBeforeWriteToVP(UserObject obj)
        {
            if (obj is Waypoint)
            {
                //Переносим из дескрипшена в комментарии
                CorrectObjectBeforeWriteToVPInner(obj as Waypoint);
            }
            // The two checks are independent, so an object that is both a Waypoint and a Geocache
            // gets both corrections.
            if (obj is Geocache)
            {
                CorrectObjectBeforeWriteToVPInner(obj as Geocache);
            }
        }

        protected override void CorrectObjectBeforeWriteToRemoteBase(UserObject obj)
        {
            if (obj is Waypoint)
            {
                // The cast selects the Waypoint overload. Every other object goes to the
                // UserObject overload, which changes nothing.
                CorrectObjectBeforeWriteToDeviceInner(obj as Waypoint);
            }
            else
            {
                CorrectObjectBeforeWriteToDeviceInner(obj);
            }
        }

        protected override void SaveObjectOntoDevice(UserObject obj)
        {
            // Media paths are cut to bare file names for the base save and restored afterwards.
            // dict maps each file name to the first full path seen, so two media that share a file
            // name both get that first path back.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            string fileName;
            foreach (UserObjectsBase.Media media in obj.MediaList)
            {
                fileName = Path.GetFileName(media.path);
                if (!dict.ContainsKey(fileName))
                {
                    dict.Add(fileName, media.path);
                }
                media.path = fileName;
            }
            base.SaveObjectOntoDevice(obj);
            foreach (UserObjectsBase.Media media in obj.MediaList)
            {
                if (dict.ContainsKey(media.path))
                {
                    media.path = dict[media.path];
                }
            }
        }

        #region getting data

        /// <summary>
        /// Преобразуем поля компасного вейпоинта к формату vp
        /// </summary>
        private void CorrectObjectBeforeWriteToVPInner(Waypoint wpt)
        {
            // A description of only "\r\n" counts as empty. For example, Description " Lake\r\n"
            // with an empty Comment leaves both Comment and Description as "Lake" after the trims.
            if (wpt.Description != "" &&
                wpt.Description != "\r\n" &&
                wpt.Comment == "")
            {
                wpt.Comment = wpt.Description;
            }

            if (wpt.UrlName == "\r\n")
            {
                wpt.UrlName = "";
            }

            wpt.Comment = wpt.Comment.Trim();
            wpt.Description = wpt.Description.Trim();
            wpt.Url = wpt.Url.Trim();
            wpt.UrlName = wpt.UrlName.Trim();
        }

        private void CorrectObjectBeforeWriteToVPInner(Geocache gc)
        {
            // A geocache whose ID is the placeholder "TBD" gets a default ID from UDSAccess for
            // the local base.
            if (gc.CacheID == "TBD")
            {
                gc.CacheID = UDSAccess.GetDefaultGeocacheIDInt(localBase);
            }
        }
        #endregion

        #region sending data

        private void CorrectObjectBeforeWriteToDeviceInner(UserObject obj)
        {
        }

        /// <summary>
        /// Преобразуем поля vp Waypoint к формату компаса
        /// </summary>
        private void CorrectObjectBeforeWriteToDeviceInner(Waypoint wpt)
        {
            // The device-side form of the same rule, without the "\r\n" check or the trimming.
            if (wpt.Description != "" &&
                wpt.Comment == "")
            {
                wpt.Comment = wpt.Description;
            }
        }
        #endregion

        private string DefineFileName(string dir)
        {
            // Builds Import_ followed by year, month, day, an underscore, then hour, minute and
            // second, none zero-padded, so 9:05:07 contributes "957". While a .gpx of that name
            // exists, i is appended; i stays 0, so each pass adds one more "0".
            string fileName = dir.TrimEnd('\\') + "\\Import_" +
                                        DateTime.Now.Year.ToString() +
                                        DateTime.Now.Month.ToString() +
                                        DateTime.Now.Day.ToString() + "_" +
                                        DateTime.Now.Hour.ToString() +
                                        DateTime.Now.Minute.ToString() +
                                        DateTime.Now.Second.ToString();
            int i = 0;
            while (File.Exists(fileName + ".gpx"))
            {
                fileName += i.ToString();
            }
            return fileName + ".gpx";
        }

    }
}
