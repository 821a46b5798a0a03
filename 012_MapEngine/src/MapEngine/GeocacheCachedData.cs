using System;
using mgnUds;
using UserObjectsBase;

namespace MapEngine
{
	// дополнительные данные для геокэша.  --> изнач кеш не задумывался как самостоятельный объект, поэтому данные немного дублируются
	public class GeocacheCachedData: UDSCachedData
	{
		/// <summary>
		/// Copied only by Assign with WithoutGeometry or Full; geometry assignment leaves it
		/// untouched.
		/// </summary>
		private UserDataOrigin origin;

		private uint GCID;
		private UserObjectsBase.Geocache geocache; // используется в GarminWindow
		private string cacheType;
		private bool is_geometry_initialized;
		private double lat;
		private double lon;
		private string cacheID;
		private string name;
		private string comment;

		/// <summary>
		/// From a geocache of a store (the unit's), named by its waypoint and placed at it. As in
		/// Assign, the part decides what is read; origin and ID always are.
		/// </summary>
		public GeocacheCachedData(mgnCUdsGeoCache gc, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.GCID = gc.GCID;
			mgnCUdsWayPoint wp = gc.WayPoint;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.cacheID = gc.CacheID;
				this.name = wp.Name;
				this.cacheType = gc.CacheType;
				this.comment = wp.Comment;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				mgnCUdsGeoPoint point = wp.GeoPoint;
				this.lat = point.Latitude;
				this.lon = point.Longitude;
				this.is_geometry_initialized = true;
			}
		}


#region Overrides
		/// <summary>
		/// Does nothing unless the source reports itself as a geocache, so the cast below cannot
		/// fail on another cached type. The geocache object itself is never copied by either part.
		/// </summary>
		public override void Assign(UDSCachedData another, UDSObjectPart part_to_assign)
		{
			if(another.UDSType == UserDataType.Geocache)
			{
				GeocacheCachedData another_geocache = ((GeocacheCachedData)another);
				if(part_to_assign == UDSObjectPart.WithoutGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.origin = another_geocache.origin;
					this.GCID = another_geocache.GCID;
					this.cacheID = another_geocache.cacheID;
					this.name = another_geocache.name;
					this.cacheType = another_geocache.cacheType;
					this.comment = another_geocache.comment;
				}
				// Geometry copy marks the coordinates as loaded even when the source had not
				// loaded its own, so IsGeometryLoaded can become true with default coordinates.
				if(part_to_assign == UDSObjectPart.OnlyGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.lat = another_geocache.lat;
					this.lon = another_geocache.lon;
					this.is_geometry_initialized = true;
				}
			}
		}

		public override UserDataOrigin Origin 
		{
			get	{ return origin; }
		}

		public override UInt32 ID 
		{
			get	{ return GCID; }
		}

		public virtual UserObjectsBase.Geocache Geocache
		{
			get { return geocache; }
		}

		public override UserDataType UDSType
		{
			get { return MapEngine.UserDataType.Geocache; }
		}

		public override string Name 
		{
			get	{ return name; }
		}

		public override string Comment
		{
			get { return comment; }
		}

		public override string SymbolName
		{
			get	{ return cacheType; }
		}
		#endregion

		// дурнушечная штука. считается, что не обнаружить в кеше лог типа Found It - геокэш не найден :-)
		private bool IsFound(mgnCUdsGeoCache cache)
		{
			foreach(mgnCUdsGeoCacheLog log in cache.Log())
			{
				mgnUdsField<string> type;
				if((string)log.LogID == "VPID")
				{
					type = log.Type;
					if(!type.IsNull())
					{
						string _type = (string)log.Type;

						if(_type.ToLower() == "found it")
							return true;
						
						if(_type.ToLower() == "didn't find it")
							return false;
					}
				}
			}
			return false;
		}


		public string CacheID
		{
			get { return cacheID; }
		}

		/// <summary>
		/// From a geocache of the user's data, named and placed as it is. As in Assign, the part
		/// decides what is read; origin, ID and the geocache itself always are.
		/// </summary>
		public GeocacheCachedData(UserObjectsBase.Geocache gc, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.GCID = gc.ID;
			this.geocache = gc;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.cacheID = gc.CacheID;
				this.name = gc.Name;
				this.cacheType = gc.GeocacheType;
				this.comment = gc.ShortDescription;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				this.lat = gc.Latitude;
				this.lon = gc.Longitude;
				this.is_geometry_initialized = true;
			}
		}

		public double Latitude
		{
			get { return lat; }
		}

		public double Longitude
		{
			get { return lon; }
		}

		public override bool IsGeometryLoaded
		{
			get { return is_geometry_initialized; }
		}
	}
}
