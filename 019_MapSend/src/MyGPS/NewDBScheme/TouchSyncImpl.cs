/*
 * Specializes mass-storage syncing for Touch devices by giving the base class a TouchMediaSync and
 * the Touch model. After the remote base loads, media paths are rebased onto the drive part of the
 * multimedia folder. Export always targets the device. Each user-data file property builds a fresh
 * timestamped GPX name in the matching special folder, lengthened until no existing file has that
 * name.
 */
using System;

using MapSend.Communication;
using UserObjectsBase;
using static MapSend.Communication.DeviceProtocol;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Touch units sync as mass storage and always receive exported data (ExportDirection.ToTouch).
    /// </summary>
    public class TouchSyncImpl : MassStorageSyncImpl
    {
        public TouchSyncImpl(UserObjectsManager localBase)
            : base(localBase, new TouchMediaSync(), DeviceModel.Touch)
        {
        }

        /// <summary>
        /// Example: with a multimedia folder of E:\Multimedia the prefix is E:, so X:\Images\a.jpg
        /// becomes E:\Images\a.jpg. If the folder path has no backslash, IndexOf gives -1 and
        /// Substring throws.
        /// </summary>
        protected override void CorrectRemoteBaseAfterLoad()
        {
            string multimediaPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia);
            int fileExtentionPosition = multimediaPath.IndexOf("\\");
            string shortPath = multimediaPath.Substring(0, fileExtentionPosition);
            // Replaces the first three characters of each media path with the part of the
            // multimedia folder up to and including its first backslash. Every path must be at least three
            // characters long.
            foreach (UserObjectsBase.Media media in remoteBase.MediaList)
            {
                media.path = media.path.Substring(3);
                media.path = shortPath + "\\" + media.path;
            }
        }


        protected override ExportDirection ExportDirection
        {
            get
            {
                return ExportDirection.ToTouch;
            }
        }

        /// <summary>
        /// Each read calls DefineFileName again, so two reads can return different names once the
        /// clock moves on.
        /// </summary>
        protected override string WaypointsFileName
        {
            get
            {
                return DefineFileName(MapEngine.UserDataType.Waypoint);
            }
        }

        protected override string GeocachesFileName
        {
            get
            {
                return DefineFileName(MapEngine.UserDataType.Geocache);
            }
        }

        protected override string RoutesFileName
        {
            get
            {
                return DefineFileName(MapEngine.UserDataType.Route);
            }
        }

        protected override string TracksFileName
        {
            get
            {
                return DefineFileName(MapEngine.UserDataType.Track);
            }
        }

        protected override string GeocacheDescriptionsImagesFolder
        {
            get 
            {
                // The trailing backslash lets callers append a file name directly.
                return CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia) + "\\Images\\Geocaches\\";
            }
        }

        /// <summary>
        /// Any type other than the four cases leaves folder empty and the tag as _, giving a name
        /// that begins \Import_.
        /// </summary>
        private string DefineFileName(MapEngine.UserDataType type)
        {
            string folder = "";
            string fileType = "_";
            switch (type)
            {
                case MapEngine.UserDataType.Waypoint:
                    folder = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints);
                    fileType = "_WPT_";
                    break;

                case MapEngine.UserDataType.Geocache:
                    folder = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches);
                    fileType = "_GC_";
                    break;

                case MapEngine.UserDataType.Route:
                    folder = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Routes);
                    fileType = "_RTE_";
                    break;

                case MapEngine.UserDataType.Track:
                    folder = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Tracks);
                    fileType = "_TRK_";
                    break;
            }
            // Trailing backslashes are trimmed before one is added. Date and time parts are
            // appended without zero padding.
            string fileName = folder.TrimEnd(new char[] { '\\' }) + "\\Import" + fileType + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
            int i = 0;
            // The counter stays 0, so each clash appends another 0: if name.gpx exists, name0.gpx
            // is tried next, then name00.gpx.
            while (System.IO.File.Exists(fileName + ".gpx"))
            {
                fileName += i.ToString();
            }
            return (fileName + ".gpx");
        }
    }
}
