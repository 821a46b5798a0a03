/*
 * Represents a track as text fields, a color, flags, a legend and an ordered list of segments, and
 * every property setter calls Modified(). It is built from a GPXTrack on import and turned back
 * into a GPXTrack on export, and the Touch direction maps the GPX description to the comment in
 * both directions. Copying and cloning rebuild the segment list, and custom serialization stores
 * each field under a string key. Equality looks at the name, the segment and point counts, and
 * only the first few points of each segment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Xml;
using GPXParser;

namespace UserObjectsBase
{
    [Serializable]
    public class Track : UserObject
    {
        private string comment = "";
        private string source = "";
        private string description = "";
        private int color = 0x880000;
        /// <summary>
        /// The literal 0x80000000 is larger than int.MaxValue, so unchecked is needed; the stored
        /// value is int.MinValue, with only the top bit set.
        /// </summary>
        private int flags = unchecked((int) 0x80000000);

        private TrackLegend trackLegend = new TrackLegend();
        private List<TrackSegment> trackSegments = new List<TrackSegment>();

        public Track()
        {
        }
        public Track(Track other)
        {
            Copy(other);
        }

        /// <summary>
        /// Returns false for null or a non-Track. Names, segment counts and per-segment point
        /// counts must match exactly. Coordinates are then compared only for the first three points
        /// of each segment, so two segments of 100 points that differ only at point 50 count as
        /// equal.
        /// </summary>
        public override bool Equals(UserObject other)
        {
            Track otherTrack = other as Track;
            if (otherTrack == null) return false;

            if (this.Name != otherTrack.Name || this.trackSegments.Count != otherTrack.trackSegments.Count) return false;

            for (int i = 0; i < this.trackSegments.Count; i++)
            {
                if (this.trackSegments[i].trackPoints.Count != otherTrack.trackSegments[i].trackPoints.Count) return false;

                for (int j = 0; j < this.trackSegments[i].trackPoints.Count; j++)
                {
                    // Stops the coordinate check after points 0, 1 and 2.
                    if (j == 3) break;

                    TrackPoint thisTrackPoint = this.trackSegments[i].trackPoints[j];
                    TrackPoint thatTrackPoint = otherTrack.trackSegments[i].trackPoints[j];

                    // Latitude and longitude may each differ by up to 0.00001. For example,
                    // 52.000005 against 52.00001 differs by 0.000005 and still matches.
                    if (Math.Abs(thisTrackPoint.latitude - thatTrackPoint.latitude) > 0.00001d
                        || Math.Abs(thisTrackPoint.longitude - thatTrackPoint.longitude) > 0.00001d
                        ) return false;
                }
            }
            return true;
        }

        public override UserObject Clone()
        {
            return new Track(this);
        }

        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
                Modified();
            }
        }

        public string Source
        {
            get
            {
                return this.source;

            }
            set
            {
                this.source = value;
                Modified();
            }
        }

        public string Description
        {
            get
            {
                return this.description;

            }
            set
            {
                this.description = value;
                Modified();
            }
        }

        public int Color
        {
            get
            {
                return this.color;

            }
            set
            {
                this.color = value;
                Modified();
            }
        }
        public int Flags
        {
            get
            {
                return this.flags;

            }
            set
            {
                this.flags = value;
                Modified();
            }
        }
        /// <summary>
        /// Derived and not stored: the latest TimeStamp of any segment. With no segments it stays
        /// DateTime.MinValue, and there is no setter, so it never calls Modified.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                DateTime timeStamp = DateTime.MinValue;
                foreach (TrackSegment ts in trackSegments)
                {
                    if (ts.TimeStamp > timeStamp) timeStamp = ts.TimeStamp;
                }
                return timeStamp;
            }
        }
        public TrackLegend TrackLegend
        {
            get
            {
                return this.trackLegend;
            }
            set
            {
                this.trackLegend = value;
                Modified();
            }
        }
        /// <summary>
        /// The getter returns the live list. Segments added or removed through it do not call
        /// Modified; only assigning a new list does.
        /// </summary>
        public List<TrackSegment> TrackSegments
        {
            get
            {
                return this.trackSegments;
            }
            set
            {
                this.trackSegments = value;
                Modified();
            }
        }
        public override uint RelativeWeight
        {
            get
            {
                return 50;
            }

        }

        /// <summary>
        /// Assigns the fields directly, so Modified is not called. Segments go into a new list,
        /// each one passed to the TrackSegment copy constructor. base.Copy then handles the fields
        /// held by UserObject.
        /// </summary>
        internal void Copy(Track other)
        {
            this.comment = other.comment;
            this.source = other.source;
            this.description = other.description;
            this.color = other.color;
            this.flags = other.flags;
            this.trackLegend = other.trackLegend;

            this.trackSegments = new List<TrackSegment>();
            foreach (TrackSegment ts in other.trackSegments)
            {
                this.trackSegments.Add(new TrackSegment(ts));
            }
            base.Copy(other);
        }
        /// <summary>
        /// The base constructor gets true only for FromTouch. In that case the GPX Description
        /// becomes the comment and description stays empty. Any other direction maps Comment and
        /// Description one to one, which mirrors the ToTouch branch of CreateGPXObject.
        /// </summary>
        internal Track(GPXTrack gpxTrack, ImportDirection importDirection)
            : base(gpxTrack, importDirection == ImportDirection.FromTouch)
        {
            this.source = gpxTrack.Source;

            if (importDirection == ImportDirection.FromTouch)
            {
                this.comment = gpxTrack.Description;
            }
            else
            {
                this.comment = gpxTrack.Comment;
                this.description = gpxTrack.Description;
            }

            this.color = gpxTrack.Color;
            this.flags = gpxTrack.Flags;
            this.trackLegend = new TrackLegend(gpxTrack.GPXTrackLegend);
            foreach (GPXTrackSegment gpxTrackSegment in gpxTrack.TrackSegments)
            {
                this.trackSegments.Add(new TrackSegment(gpxTrackSegment));
            }
        }
        #region ISerializable support

        /// <summary>
        /// Reads back the keys that GetObjectData writes, so a renamed key must change in both
        /// methods.
        /// </summary>
        private Track(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.trackSegments = (List<TrackSegment>)info.GetValue("trackSegments", typeof(List<TrackSegment>));
            this.comment = info.GetString("comment");
            this.source = info.GetString("source");
            this.description = info.GetString("description");
            this.color = info.GetInt32("color");
            this.flags = info.GetInt32("flags");
            this.trackLegend = (TrackLegend)info.GetValue("trackLegend", typeof(TrackLegend));
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("trackSegments", trackSegments, typeof(List<TrackSegment>));
            info.AddValue("comment", this.comment);
            info.AddValue("source", this.source);
            info.AddValue("description", this.description);
            info.AddValue("color", this.color);
            info.AddValue("flags", this.flags);
            info.AddValue("trackLegend", this.trackLegend, typeof(TrackLegend));

        }
        #endregion
        /// <summary>
        /// Builds a GPXTrack in gpxUserObject before the base call and reads it back by cast
        /// afterwards. On export to Touch the comment becomes the GPX Description and description
        /// is left out. CreateGPXExtensions runs before Color and Flags are set, and that order is
        /// kept. Segments are added in list order.
        /// </summary>
        internal override void CreateGPXObject(XmlDocument xmlDocument, ExportDirection exportDirection)
        {
            this.gpxUserObject = new GPXTrack(xmlDocument);

            base.CreateGPXObject(xmlDocument, exportDirection);

            GPXTrack gpxTrack = this.gpxUserObject as GPXTrack;
            gpxTrack.Source = this.source;

            if (exportDirection == ExportDirection.ToTouch)
            {
                gpxTrack.Description = this.comment;
            }
            else
            {
                gpxTrack.Comment = this.comment;
                gpxTrack.Description = this.description;
            }

            base.CreateGPXExtensions();
            gpxTrack.Color = this.color;
            gpxTrack.Flags = this.flags;

            GPXTrackSegment gpxTrackSegment;
            foreach (TrackSegment ts in this.trackSegments)
            {
                gpxTrackSegment = ts.CreateGPXTrackSegment(xmlDocument);
                gpxTrack.AddGPXTrackSegment(gpxTrackSegment);
            }
            // The legend is written only for ToVPBase; every other direction leaves it out of the
            // GPX object.
            if (exportDirection == ExportDirection.ToVPBase)
            {
                gpxTrack.GPXTrackLegend = this.trackLegend.CreateGPXTrackLegend(xmlDocument);
            }
        }
    }
}
