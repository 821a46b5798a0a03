/*
 * Holds one track segment as a list of track points plus an optional onroute flag. It converts to
 * and from the parser's GPXTrackSegment, copies point by point, and serializes itself. The derived
 * properties give the timestamp of the last point and the segment's bounding box, and they rescan
 * every point each time they are read.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GPXParser;

namespace UserObjectsBase
{
    [Serializable]
    public class TrackSegment : ISerializable
    {
        /// <summary>
        /// This parser Bool can be null, so serialization writes an "onrouteExists" flag that lets
        /// a null value survive a round trip.
        /// </summary>
        public Bool onroute = new GPXParser.Bool();
        public List<TrackPoint> trackPoints = new List<TrackPoint>();

        public TrackSegment()
        {
        }

        public TrackSegment(TrackSegment other)
        {
            Copy(other);
        }

        internal TrackSegment(GPXTrackSegment gpxTrackSegment)
        {
            foreach (GPXTrackPoint gpxTrkpt in gpxTrackSegment.TrackPoints)
            {
                trackPoints.Add(new TrackPoint(gpxTrkpt));
            }
            onroute = gpxTrackSegment.OnRoute;
        }

        private TrackSegment(SerializationInfo info, StreamingContext context)
        {
            // The point list must be present when loading. The onroute entries are read inside a
            // try, so data lacking them leaves onroute at its default.
            trackPoints = (List<TrackPoint>)info.GetValue("trackPoints", typeof(List<TrackPoint>));
            try
            {
                if (info.GetBoolean("onrouteExists") == true)
                {
                    onroute.Value = info.GetBoolean("onroute");
                }
            }
            catch { }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("trackPoints", trackPoints, typeof(List<TrackPoint>));
            info.AddValue("onrouteExists", !onroute.IsNull);
            if (!onroute.IsNull)
            {
                info.AddValue("onroute", onroute.Value);
            }
        }

        internal GPXTrackSegment CreateGPXTrackSegment(XmlDocument xmlDocument)
        {
            GPXTrackSegment gpxTrackSegment = new GPXTrackSegment(xmlDocument);

            GPXTrackPoint gpxTrkpt;
            foreach (TrackPoint trkpt in trackPoints)
            {
                gpxTrkpt = trkpt.CreateGPXTrackPoint(xmlDocument);
                gpxTrackSegment.AddGPXTrackPoint(gpxTrkpt);
            }

            gpxTrackSegment.OnRoute = onroute;
            return gpxTrackSegment;
        }

        /// <summary>
        /// Appends copies of the other segment's points to the existing list instead of replacing
        /// it, so Copy on a non-empty segment keeps its old points as well.
        /// </summary>
        internal void Copy(TrackSegment other)
        {
            foreach (TrackPoint trackPoint in other.trackPoints)
            {
                trackPoints.Add(new TrackPoint(trackPoint));
            }
            onroute = other.onroute;
        }

        /// <summary>
        /// Takes the timestamp of the last point in list order; an empty segment gives
        /// DateTime.MinValue.
        /// </summary>
        public DateTime TimeStamp
        {
            get 
            { 
                int trkptsNum = trackPoints.Count;
                if (trkptsNum > 0)
                {
                    return trackPoints[trkptsNum - 1].timeStamp;
                }
                return DateTime.MinValue;
            }
        }

        public double MinLongitude
        {
	        get
	        {
                // Starts at the opposite extreme so that any real point replaces it; for example,
                // longitudes 12.5 and 13.1 give 12.5. An empty segment returns 180 here and -180
                // from MaxLongitude, which is an inverted box; the latitude pair behaves the same
                // way with 90 and -90.
                double minLong = 180;
                foreach (TrackPoint trkpt in trackPoints)
                {
                    if (trkpt.longitude < minLong) { minLong = trkpt.longitude; } 
                }
                return minLong;
            }
        }

        public double MaxLongitude
        {
	        get
	        {
                double maxLong = -180;
                foreach (TrackPoint trkpt in trackPoints)
                {
                    if (trkpt.longitude > maxLong) { maxLong = trkpt.longitude; } 
                }
                return maxLong;
            }
        }

        public double MinLatitude
        {
            get
            {
                double minLat = 90;
                foreach (TrackPoint trkpt in trackPoints)
                {
                    if (trkpt.latitude < minLat) { minLat = trkpt.latitude; }
                }
                return minLat; 
            }
        }

        public double MaxLatitude
        {
            get
            {
                double maxLat = -90;
                foreach (TrackPoint trkpt in trackPoints)
                {
                    if (trkpt.latitude > maxLat) { maxLat = trkpt.latitude; }
                }
                return maxLat;
            }
        }
    }
}
