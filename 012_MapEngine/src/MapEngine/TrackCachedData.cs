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
		/// Returns the stored box; nothing shown fills it, so it is default unless set elsewhere.
		/// </summary>
		public MWorldRect WorldRect
		{
			get { return boundingBox; }
		}

		public List<TrackPointCachedData> Points
		{
			get { return points; }
		}

		#region Overrides
		public override bool IsGeometryLoaded
		{
			get { return points != null; }
		}
		#endregion
	}
}
