using System.Collections.Generic;

using GPXParser;
using MapEngine;

namespace MapSend.Utils
{
    /// <summary>
    /// Quick look into a GPX file of a unit. Its name hides the GPXParser namespace inside
    /// MapSend.Utils only; other namespaces reach it as MapSend.Utils.GPXParser.
    /// </summary>
    public static class GPXParser
    {
        /// <summary>
        /// The waypoints, geocaches, routes and tracks of a GPX file, each with its name and the
        /// media linked to it. A geocache is known on the unit by its waypoint code. A file that
        /// can't be read gives an empty list.
        /// </summary>
        public static List<GPXObjectInfo> GetBriefContent(string gpxFile)
        {
            List<GPXObjectInfo> result = new List<GPXObjectInfo>();
            GPXDocument document = new GPXDocument();
            if (!document.LoadDataFromFile(gpxFile))
                return result;

            foreach (GPXWaypoint waypoint in document.Waypoints)
                result.Add(CreateInfo(gpxFile, UserDataType.Waypoint, waypoint.Name, waypoint.Name, waypoint));
            foreach (GPXGeocache geocache in document.Geocaches)
                result.Add(CreateInfo(gpxFile, UserDataType.Geocache, geocache.WaypointName, geocache.Name, geocache));
            foreach (GPXRoute route in document.Routes)
                result.Add(CreateInfo(gpxFile, UserDataType.Route, route.Name, route.Name, route));
            foreach (GPXTrack track in document.Tracks)
                result.Add(CreateInfo(gpxFile, UserDataType.Track, track.Name, track.Name, track));
            return result;
        }

        private static GPXObjectInfo CreateInfo(string gpxFile, UserDataType type, string uniqID, string name, GPXUserObject gpxObject)
        {
            GPXObjectInfo info = new GPXObjectInfo();
            info.udsObject = new GPXObjectInfo.GPXUserObjectInfo();
            info.udsObject.type = type;
            info.udsObject.uniqID = uniqID;
            info.udsObject.name = name;
            info.udsObject.gpxFileName = gpxFile;

            GPXMediaList mediaList = gpxObject.GetGPXMediaList(false);
            if (mediaList != null)
            {
                foreach (GPXMedia media in mediaList.MediaList)
                {
                    if (info.udsObject.attachedMedia == null)
                        info.udsObject.attachedMedia = new List<string>();
                    info.udsObject.attachedMedia.Add(media.Path);
                }
            }
            return info;
        }
    }
}
