using System;
using System.Collections.Generic;
using mgnUds;
using UserObjectsBase;

namespace MapEngine
{
	// дополнительные данные для посещённого трека. --> изнач кеш не задумывался как самостоятельный объект, поэтому данные немного дублируются
	public class TrackCachedData: UDSCachedData
	{
		private UserDataOrigin origin;

		private uint udsTID;
		private UserObjectsBase.Track track;
		private int color;
		private List<TrackPointCachedData> points;
		private MWorldRect boundingBox;
		private string name;
		private string comment;

		/// <summary>
		/// From a track of a store (the unit's): the points of its segments that have coordinates
		/// make the geometry. As in Assign, the part decides what is read; origin and ID always
		/// are.
		/// </summary>
		public TrackCachedData(mgnCUdsTrack track, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.udsTID = track.TID;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.name = track.Name;
				this.color = track.Color;
				this.comment = track.Comment;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				this.points = new List<TrackPointCachedData>();
				foreach (mgnCUdsTrackSegment seg in track.TrackSegments())
					foreach (mgnCUdsTrackPoint pt in seg.TrackPoints())
						if (!pt.Latitude.IsNull() && !pt.Longitude.IsNull())
							this.points.Add(new TrackPointCachedData(pt));
			}
		}

		#region Overrides
		/// <summary>
		/// As with routes, the point list is shared by reference between both entries. The bounding
		/// box is never copied.
		/// </summary>
		public override void Assign(UDSCachedData another, UDSObjectPart part_to_assign)
		{
			if(another.UDSType == UserDataType.Track)
			{
				TrackCachedData another_track = ((TrackCachedData)another);
				if(part_to_assign == UDSObjectPart.WithoutGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.origin = another_track.origin;
					this.udsTID = another_track.udsTID;
					this.track = another_track.track;
					this.name = another_track.name;
					this.color = another_track.color;
					this.comment = another_track.comment;
				}
				if(part_to_assign == UDSObjectPart.OnlyGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.points = another_track.points;
				}
			}
		}

		public override UserDataOrigin Origin
		{
			get
			{
				return origin;
			}
		}

		/// <summary>
		/// The attached track's ID, when present, wins over the stored one, so ID may differ from
		/// the value copied by Assign.
		/// </summary>
		public override UInt32 ID
		{
			get
			{
				if(track != null)
					return track.ID;
				else
					return udsTID;
			}
		}

		public virtual UserObjectsBase.Track Track
		{
			get { return track; }
		}

		public override UserDataType UDSType
		{
			get { return MapEngine.UserDataType.Track; }
		}

		public override string Name
		{
			get { return name; }
		}

		public override string Comment
		{
			get { return comment; }
		}

		public override string SymbolName
		{
			get { return ""; }
		}
		#endregion

		public int Color
		{
			get { return color; }
		}

		/// <summary>
		/// Returns the stored box; only the constructor from a track of the user's data fills it,
		/// so it is default otherwise.
		/// </summary>
		public MWorldRect WorldRect
		{
			get { return boundingBox; }
		}

		public List<TrackPointCachedData> Points
		{
			get { return points; }
		}

		/// <summary>
		/// From a track of the user's data: the points of its segments that have coordinates make
		/// the geometry, and their extent the bounding box. As in Assign, the part decides what is
		/// read; origin, ID and the track itself always are.
		/// </summary>
		public TrackCachedData(UserObjectsBase.Track track, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.udsTID = track.ID;
			this.track = track;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.name = track.Name;
				this.color = track.Color;
				this.comment = track.Comment;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				this.points = new List<TrackPointCachedData>();
				this.boundingBox = new MWorldRect(180, 90, -180, -90);
				foreach (TrackSegment seg in track.TrackSegments)
				{
					foreach (TrackPoint pt in seg.trackPoints)
					{
						if (pt.longitude == double.MinValue || pt.latitude == double.MinValue)
							continue;
						this.points.Add(new TrackPointCachedData(pt));
						// y is the negated latitude, as in the route's WorldRect.
						boundingBox.x0 = Math.Min(boundingBox.x0, pt.longitude);
						boundingBox.x1 = Math.Max(boundingBox.x1, pt.longitude);
						boundingBox.y0 = Math.Min(boundingBox.y0, -pt.latitude);
						boundingBox.y1 = Math.Max(boundingBox.y1, -pt.latitude);
					}
				}
			}
		}

		#region Overrides
		public override bool IsGeometryLoaded
		{
			get { return points != null; }
		}
		#endregion
	}
}
