/*
 * One recorded track sample with position, elevation, time and speed. It is converted to and from
 * a GPXTrackPoint and serialized under five fixed entry names, and the copy constructor duplicates
 * the same five fields.
 */
using System;
using System.Runtime.Serialization;
using GPXParser;
using System.Xml;

namespace UserObjectsBase
{
    [Serializable()]
    public class TrackPoint : ISerializable
    {
        /// <summary>
        /// The MinValue defaults stand in until each field is assigned, and they are exported
        /// unchanged if never set.
        /// </summary>
        public double latitude = double.MinValue;
        public double longitude = double.MinValue;
        public double elevation = double.MinValue;
        public DateTime timeStamp = DateTime.MinValue;
        public double speed = double.MinValue;

        public TrackPoint()
        {
        }

        public TrackPoint(TrackPoint other)
        {
            this.latitude = other.latitude;
            this.longitude = other.longitude;
            this.elevation = other.elevation;
            this.timeStamp = other.timeStamp;
            this.speed = other.speed;
        }

        internal TrackPoint(GPXTrackPoint gpxTrackPoint)
        {
            latitude = gpxTrackPoint.Latitude;
            longitude = gpxTrackPoint.Longitude;
            elevation = gpxTrackPoint.Elevation;
            timeStamp = gpxTrackPoint.Time;
            speed = gpxTrackPoint.Speed;
        }

        /// <summary>
        /// Every entry is required. Unlike Address and UserObject, there is no try block, so
        /// GetDouble or GetDateTime throws when a key is missing.
        /// </summary>
        private TrackPoint(SerializationInfo info, StreamingContext context)
		{
			latitude = info.GetDouble("latitude");
			longitude = info.GetDouble("longitude");
			elevation = info.GetDouble("elevation");
            timeStamp = info.GetDateTime("timeStamp");
            speed = info.GetDouble("speed");
        }
	
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("latitude",latitude);
			info.AddValue("longitude",longitude);
			info.AddValue("elevation",elevation);
            info.AddValue("timeStamp", timeStamp);
            info.AddValue("speed", speed);
        }

        /// <summary>
        /// Creates a new GPXTrackPoint in the given document on each call.
        /// </summary>
        internal GPXTrackPoint CreateGPXTrackPoint(XmlDocument xmlDocument)
        {
            GPXTrackPoint gpxTrackPoint = new GPXTrackPoint(xmlDocument);
            gpxTrackPoint.Latitude = latitude;
            gpxTrackPoint.Longitude = longitude;
            gpxTrackPoint.Elevation = elevation;
            gpxTrackPoint.Time = timeStamp;
            gpxTrackPoint.Speed = speed;

            return gpxTrackPoint;
        }
    }
}
