/*
 * Static helpers over two stores of user data: the in-memory UserObjectsManager collections and a
 * unit's mgnUdsContext store, with most lookups coming in pairs, one for each store. Name and ID
 * lookups are linear scans, or a GetObject call that returns null when nothing matches, and the
 * GetDefault... helpers call them repeatedly, counting upward until a candidate name or ID is
 * free. Route and track summaries walk their points with Calculations.GetIntervalLength, while
 * Find builds a field list per object and ranks name-prefix hits ahead of other hits. A geocache's
 * found state lives in logs whose logID is "VPID": SetFoundDate writes one, GetFoundStatus,
 * GetFoundDate and IsCacheFound read them back, and LoadLogsFromFile adds such logs from
 * comma-separated lines. Waypoint names may carry a 14-digit coordinate suffix, which
 * AddCoordsToWaypointName builds and GetWaypointNameWithoutCoords strips.
 */
namespace MapSend.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.IO;
	using System.Text;

	using MapEngine;
	using mgnUds;
	using UserObjectsBase;

	/// <summary>
	/// Holds only static members, so the list and the random generator below are shared by every
	/// caller.
	/// </summary>
	class UDSAccess
	{
		/// <summary>
		/// Emptied by OnUserDataChanged whenever user data changes.
		/// </summary>
		static List<TrackInfo> trackInformations = new List<TrackInfo>();

		/// <summary>
		/// Shared generator for GetDefaultGeocacheIDInt(UserObjectsManager), which draws random
		/// candidate IDs until one is unused.
		/// </summary>
		static Random rand = new Random();

        /// <summary>
        /// Bundles a track ID with the figures that GetTrackInfo returns through its out
        /// parameters; the constructor copies each argument into the field of the same name.
        /// </summary>
        struct TrackInfo
        {
            public uint TID;
            public double length;
            public uint pointsQty;
            public DateTime timeCreated;
            public TimeSpan totalTime;
            public MWorldRect bndBox;

            public TrackInfo(uint TID, double length, uint pointsQty, DateTime timeCreated, 
                TimeSpan totalTime, MWorldRect bndBox)
            {
                this.TID = TID;
                this.length = length;
                this.pointsQty = pointsQty;
                this.timeCreated = timeCreated;
                this.totalTime = totalTime;
                this.bndBox = bndBox;
            }
        }

        /// <summary>
        /// Local copy of one UserObjectsBase.TrackPoint; GetTrackInfo converts each segment's
        /// points into these before measuring.
        /// </summary>
        class TrackPoint
        {
			public TrackPoint(UserObjectsBase.TrackPoint pt)
            {
				// The latitude is stored with its sign flipped, and every later use in
				// GetTrackInfo (interval lengths, nearest distance, bounding box) works on the
				// flipped value; GetRouteInfo flips route point latitudes the same way.
				lat = -pt.latitude;
				lon = pt.longitude;
				time = pt.timeStamp;
            }

			public double lat;
			public double lon;
			public DateTime time;
        }

		/// <summary>
		/// Event handler: any change to user data empties trackInformations.
		/// </summary>
		public static void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
		{
			trackInformations.Clear();
		}

		/// <summary>
		/// A single pass over every point of every segment fills all the outputs: point count,
		/// summed length, nearest distance to center, latest valid timestamp, bounding box and the
		/// span between the first and last points.
		/// </summary>
		public static void GetTrackInfo(Track track, MPoint center, out double distance, out double length, 
           out uint pointsQty, out DateTime timeCreated, out TimeSpan totalTime, out MWorldRect bndBox)
        {
			// These span all segments: firstTP is the first point of the first non-empty segment
			// and lastTP is the last point seen overall, and only these two set totalTime.
			TrackPoint firstTP = null;
			TrackPoint lastTP = null;
			length = 0;
			// Starting value for the nearest distance; each point closer to center lowers it, so a
			// track with no points returns this value unchanged.
			distance = 100000000;
			pointsQty = 0;
			timeCreated = DateTime.MinValue;
			totalTime = new TimeSpan();
			// The box starts inverted (x0 = 180, x1 = -180, y0 = 90, y1 = -90), so the first point
			// sets all four edges; for a track with no points the box stays inverted.
			bndBox = new MWorldRect(180, 90, -180, -90);

			foreach (TrackSegment ts in track.TrackSegments)
			{
				List<TrackPoint> tps = new List<TrackPoint>();

				foreach (UserObjectsBase.TrackPoint tp in ts.trackPoints)
				{
					tps.Add(new TrackPoint(tp));
				}

				// Reset for each segment, so the length sums intervals inside each segment only
				// and the gap from one segment's end to the next segment's start is not counted.
				TrackPoint prevTP = null;
				
				foreach (TrackPoint pt in tps)
				{
					++pointsQty;
					if (firstTP == null)
					{
						firstTP = pt;
					}

					if (prevTP != null)
					{
						// Arguments go longitude first, then the flipped latitude, for both
						// points.
						length += Calculations.GetIntervalLength(prevTP.lon, prevTP.lat, pt.lon, pt.lat);                        
					}

					// Timestamps in year 1601 or earlier are skipped; timeCreated ends as the
					// latest remaining timestamp, or DateTime.MinValue if none qualifies.
					if (pt.time.Year > 1601)
					{
						if (pt.time > timeCreated)
						{
							timeCreated = pt.time;
						}
					}

					// center.x is passed as longitude and center.y as latitude, matching the
					// argument order of the length call above.
					double curDist = Calculations.GetIntervalLength(center.x, center.y, pt.lon, pt.lat);

					if (curDist < distance)
					{
						distance = curDist;
					}

					if (pt.lon < bndBox.x0)
					{
						bndBox.x0 = pt.lon;
					}
					if (pt.lon > bndBox.x1)
                    {
						bndBox.x1 = pt.lon;
                    }
					if (pt.lat < bndBox.y0)
                    {
						bndBox.y0 = pt.lat;
                    }
					if (pt.lat > bndBox.y1)
                    {
						bndBox.y1 = pt.lat;
                    }
					
					prevTP = pt;
					lastTP = pt;
				}
			}
            
			// Example: a first point at 10:00 and a last point at 11:30 give 1:30. If either end
			// has a year of 1601 or earlier, or the track has no points, the result is zero.
			// Points in between are not consulted.
			if (firstTP != null && firstTP.time.Year > 1601 && lastTP != null && lastTP.time.Year > 1601)
			{
				totalTime = lastTP.time - firstTP.time;
			}
			else
			{
				totalTime = TimeSpan.FromSeconds(0);
			}
		}

		//
		// totalDistance in meters!
		//
		public static void GetRouteInfo(Route route, out int numOfStops, out string origin, out string destination,
			out double totalDistance, out DateTime timeCreated, out TimeSpan totalTime)
		{
			// Every out value is set first, so all exit paths leave them defined, including the
			// early return for an empty route.
			numOfStops = 0;
			origin = "";
			destination = "";
			totalDistance = 0;
			timeCreated = new DateTime();
			totalTime = new TimeSpan();

			totalDistance = 0;

			RoutePoint prevRP = null;

			foreach (RoutePoint rt in route.RoutePoints)
			{
				// A route point counts as a stop when its maneuverType is Int32.MinValue or -1;
				// other values are not counted.
				if (rt.maneuverType == Int32.MinValue || rt.maneuverType == -1)
				{
					++numOfStops;
				}
				
				if( prevRP != null )
				{ 
					// Latitudes are negated before measuring, the same flip TrackPoint applies;
					// the sum covers each consecutive pair, so n points give n - 1 intervals.
					totalDistance += Calculations.GetIntervalLength( prevRP.Longitude, -prevRP.Latitude,  rt.Longitude, -rt.Latitude);
				}
				prevRP = rt;
			}
			double totalTimeHour = (totalDistance/1000)/40; //Driving at 40 km/h
			// Worked example: 50,000 m gives 1.25 h, so hours 1, mins 15.0, secs 0 and 1:15:00;
			// 31,000 m gives 0.775 h, so 0 h, 46.5 min, 30 s and 0:46:30.
			int hours = (int)Math.Floor(totalTimeHour);
			double mins = (totalTimeHour - hours) * 60;
			double minsFloor = Math.Floor(mins);
			double secs = (mins - minsFloor) * 60;
			// TimeSpan's constructor throws when the total is out of its range; the catch then
			// leaves a zero time instead of failing the whole summary.
			try
			{
				totalTime = new TimeSpan(hours, (int)mins, (int)secs);
			}
			catch
			{
				totalTime = TimeSpan.Zero;
			}

			// Latest non-default timestamp among the route points; see GetRouteTime.
			timeCreated = GetRouteTime(route);

			int rpCount = route.RoutePoints.Count;
			if (rpCount == 0)
			{
				origin = "";
				destination = "";
				return;
			}

			// Origin and destination come from the first and last route points, checked in the
			// order waypoint, geocache, address; a route with a single point gets the same name
			// for both.
			if (route.RoutePoints[0].Waypoint != null)
			{
				origin = GetRoutePointName(route.RoutePoints[0].Waypoint);
			}
			else if (route.RoutePoints[0].Geocache != null)
			{
				origin = GetRoutePointName(route.RoutePoints[0].Geocache);
			}
			else if (route.RoutePoints[0].Address != null)
			{
				origin = GetRoutePointName(route.RoutePoints[0].Address);
			}
			else
			{
				// No linked object: the cast selects the UserObject overload of GetRoutePointName
				// and passes it null.
				origin = GetRoutePointName((UserObject)null);
			}

			if (route.RoutePoints[rpCount - 1].Waypoint != null)
			{
				destination = GetRoutePointName(route.RoutePoints[rpCount - 1].Waypoint);
			}
			else if (route.RoutePoints[rpCount - 1].Geocache != null)
			{
				destination = GetRoutePointName(route.RoutePoints[rpCount - 1].Geocache);
			}
			else if (route.RoutePoints[rpCount - 1].Address != null)
			{
				destination = GetRoutePointName(route.RoutePoints[rpCount - 1].Address);
			}
			else
			{
				destination = GetRoutePointName((UserObject)null);
			}
		}

        /// <summary>
        /// Returns true when cacheID is free for the geocache it. Every waypoint whose name equals
        /// cacheID must be its own waypoint (same WPID), and every geocache with that cache ID must
        /// be it (same GCID). With it null, any hit at all makes the ID taken; with no hits the ID
        /// is free.
        /// </summary>
        public static bool CheckCacheID(mgnUdsContext udsContext, string cacheID, mgnCUdsGeoCache it)
        {
			mgnCUdsWayPointList wpts = mgnCUdsWayPoint.FindByName(udsContext, IndexSeekType.U_IST_KEY_EQUAL, cacheID);
            
            foreach (mgnCUdsWayPoint wpt in wpts)
            {
                if (it == null)
                    return false;

                if (wpt.WPID != it.WayPoint.WPID)
                    return false;                
            }

			mgnCUdsGeoCacheList caches = mgnCUdsGeoCache.FindByCacheID(udsContext, IndexSeekType.U_IST_KEY_EQUAL, cacheID);
            foreach (mgnCUdsGeoCache cache in caches)
            {
                if (it == null)
                    return false;

                if (it.GCID != cache.GCID)
                    return false;                
            }

            return true;
        }

        /// <summary>
        /// True when no geocache in the manager uses cacheID; the comparison is exact and
        /// case-sensitive, and unlike CheckCacheID there is no object to exempt.
        /// </summary>
        public static bool CheckGeocacheID(UserObjectsManager userObjectsManager, string cacheID)
		{
			foreach (Geocache g in userObjectsManager.Geocaches)
			{
				if (g.CacheID == cacheID)
					return false;
			}
			return true;
		}

        /// <summary>
        /// True when no geocache other than it (matched by ID) has waypointName, compared exactly;
        /// passing null makes any geocache with that name a clash.
        /// </summary>
        public static bool CheckWaypointName(UserObjectsManager userObjectsManager, string waypointName, Geocache it)
		{
			foreach (Geocache g in userObjectsManager.Geocaches)
			{
				if (g.WaypointName == waypointName)
				{
					if (it == null)
						return false;

					if (it.ID != g.ID)
						return false;
				}
			}
			return true;
		}
        
		/// <summary>
		/// Matches company and name without regard to case and returns the first contact matching
		/// both, otherwise null; ToLower is called on both arguments, so neither may be null.
		/// </summary>
		public static Contact GetContactByNameAndCompany(UserObjectsManager userObjectsManager, string name, string company)
		{
			foreach (Contact c in userObjectsManager.Contacts)
			{
				if (company.ToLower() == c.Company.ToLower())
				{
					if( name.ToLower() == c.Name.ToLower() )
					{
						return c;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Case-insensitive, whole-name comparison: a stored name that carries a coordinate suffix
        /// does not match the plain name. Waypoints with empty names are skipped.
        /// </summary>
        public static Waypoint GetWaypointByName(UserObjectsManager userObjectsManager, string name)
        {
            foreach (Waypoint w in userObjectsManager.Waypoints)
            {
                if (w.Name != "")
                {
                    if (name.ToLower() == w.Name.ToLower())
                    {
                        return w;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The name must match without regard to case, and both latitude and longitude must be
        /// within 0.0001 of the given values; the first such waypoint wins.
        /// </summary>
        public static Waypoint GetWaypointByNameAndCoords(UserObjectsManager userObjectsManager, string name, double lat, double lon)
        {
            foreach (Waypoint w in userObjectsManager.Waypoints)
            {
                if (w.Name != "")
                {
                    if (name.ToLower() == w.Name.ToLower() && Math.Abs(w.Latitude - lat) < 0.0001 
                        && Math.Abs(w.Longitude - lon) < 0.0001)
                    {
                        return w;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// A waypoint of a store of a unit by name (strict: any case, else through the name index);
        /// the lookup of UDSAccessOld.
        /// </summary>
        public static mgnCUdsWayPoint GetWaypointByName(mgnUdsContext udsContext, string name, bool strict)
        {
            return UDSAccessOld.GetWaypointByName(udsContext, name, strict);
        }

        /// <summary>
        /// A route of a store of a unit by name; the lookup of UDSAccessOld.
        /// </summary>
        public static mgnCUdsRoute GetRouteByName(mgnUdsContext udsContext, string name)
        {
            return UDSAccessOld.GetRouteByName(udsContext, name);
        }

		/// <summary>
		/// Case-insensitive scan; GetDefaultRouteName calls this once for each candidate name.
		/// </summary>
		public static Route GetRouteByName(UserObjectsManager userObjectsManager, string name)
		{
			foreach (Route r in userObjectsManager.Routes)
			{
				if (r.Name.ToLower() == name.ToLower())
				{
					return r;
				}
			}
			return null;
		}

        /// <summary>
        /// Exact, case-sensitive comparison over every POI in the store, not limited to one
        /// category.
        /// </summary>
        public static mgnCUdsPOI GetPOIByName(mgnUdsContext udsContext, string name)
        {
            foreach (mgnCUdsPOI poi in udsContext.POI())
            {
                if ((string)poi.Name == name)
                {
                    return poi;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only POIs inside categories whose name equals catName exactly; if several
        /// categories share that name, each is searched in turn.
        /// </summary>
        public static mgnCUdsPOI GetPOIByName(mgnUdsContext udsContext, string catName, string poiName)
        {
            foreach (mgnCUdsCategory cat in udsContext.Category())
            {
                if ((string)cat.Name == catName)
                {
                    foreach (mgnCUdsPOI poi in cat.POI())
                    {
                        if ((string)poi.Name == poiName)
                        {
                            return poi;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Categories with a null name are skipped before the cast, so the case-insensitive
        /// comparison never sees null.
        /// </summary>
        public static mgnCUdsCategory GetCategoryByName(mgnUdsContext udsContext, string name)
        {
            foreach (mgnCUdsCategory cat in udsContext.Category())
            {
                if (!cat.Name.IsNull() && ((string)cat.Name).ToLower() == name.ToLower())
                {
                    return cat;
                }
            }
            return null;
        }

        /// <summary>
        /// Same rule as GetCategoryByName: null names are skipped and the comparison ignores case.
        /// </summary>
        public static mgnCUdsTrack GetTrackByName(mgnUdsContext udsContext, string name)
        {
            foreach (mgnCUdsTrack track in udsContext.Track())
            {
                if (!track.Name.IsNull() && ((string)track.Name).ToLower() == name.ToLower())
                {
                    return track;
                }
            }
            return null;
        }

		/// <summary>
		/// Case-insensitive; GetDefaultTrackName uses this to test each candidate.
		/// </summary>
		public static Track GetTrackByName(UserObjectsManager userObjectsManager, string name)
		{
			foreach (Track track in userObjectsManager.Tracks)
			{
				if (track.Name.ToLower() == name.ToLower())
				{
					return track;
				}
			}
			return null;
		}

        /// <summary>
        /// Exact, case-sensitive name match.
        /// </summary>
        public static mgnCUdsMultiMedia GetMediaByName(mgnUdsContext udsContext, string name)
        {
            foreach (mgnCUdsMultiMedia media in udsContext.MultiMedia())
            {
                if ((string)media.Name == name)
                {
                    return media;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Each ID lookup against the store follows one pattern: a fresh object is handed to
        /// GetObject by ref and is returned only when GetObject reports success, otherwise null.
        /// </summary>
        public static mgnCUdsWayPoint GetWaypointByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsWayPoint wpt = new mgnCUdsWayPoint();
            if (udsContext.GetObject(id, ref wpt))
            {
                return wpt;
            }
            return null;
        }

        /// <summary>
        /// Each ID lookup against the manager is a linear scan that returns the first object whose
        /// ID matches, or null.
        /// </summary>
        public static Waypoint GetWaypointByID(UserObjectsManager userObjectsManager, uint id)
        {
            foreach (Waypoint wp in userObjectsManager.Waypoints)
            {
                if (wp.ID == id)
                {
                    return wp;
                }
            }
            return null;
        }

        public static mgnCUdsGeoCache GetGeocacheByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsGeoCache gc = new mgnCUdsGeoCache();
            if (udsContext.GetObject(id, ref gc))
            {
                return gc;
            }
            return null;
        }

        public static Geocache GetGeocacheByID(UserObjectsManager userObjectsManager, uint id)
        {
            foreach (Geocache geocache in userObjectsManager.Geocaches)
            {
                if (geocache.ID == id)
                {
                    return geocache;
                }
            }
            return null;
        }

        public static mgnCUdsPOI GetPOIByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsPOI poi = new mgnCUdsPOI();
            if (udsContext.GetObject(id, ref poi))
            {
                return poi;
            }
            return null;
        }

        public static mgnCUdsRoute GetRouteByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsRoute route = new mgnCUdsRoute();
            if (udsContext.GetObject(id, ref route))
            {
                return route;
            }
            return null;
        }

        public static Route GetRouteByID(UserObjectsManager userObjectsManager, uint id)
        {
            foreach (Route route in userObjectsManager.Routes)
            {
                if (route.ID == id)
                {
                    return route;
                }
            }
            return null;
        }

        public static mgnCUdsTrack GetTrackByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsTrack track = new mgnCUdsTrack();
            if (udsContext.GetObject(id, ref track))
            {
                return track;
            }
            return null;
        }

        public static Track GetTrackByID(UserObjectsManager userObjectsManager, uint id)
        {
            foreach (Track track in userObjectsManager.Tracks)
            {
                if (track.ID == id)
                {
                    return track;
                }
            }
            return null;
        }
        
        public static mgnCUdsMultiMedia GetMediaByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsMultiMedia media = new mgnCUdsMultiMedia();
            if (udsContext.GetObject(id, ref media))
            {
                return media;
            }
            return null;
        }

        public static Media GetMediaByID(UserObjectsManager userObjectsManager, uint id)
        {
            foreach (Media media in userObjectsManager.MediaList)
            {
                if (media.ID == id)
                {
                    return media;
                }
            }
            return null;
        }

        public static mgnCUdsContact GetContactByID(mgnUdsContext udsContext, uint id)
		{
			mgnCUdsContact con = new mgnCUdsContact();
			if (udsContext.GetObject(id, ref con))
			{
				return con;
			}
			return null;
		}

        /// <summary>
        /// Fills two parallel lists, with headers[i] labelling values[i], in a fixed order:
        /// category, company, home and work address, home, work and mobile phone, then notes. Both
        /// ref arguments are replaced by new lists, so any lists the caller passed in are left
        /// unchanged.
        /// </summary>
        public static void ObtainObjectInfo(Contact contact, ref List<string> headers, ref List<string> values)
        {
			headers = new List<string>();
			values = new List<string>();

            // Category, company and notes are skipped only when exactly empty, while addresses and
            // phones are trimmed first, so a whitespace-only phone is left out but a
            // whitespace-only note is kept.
            if (contact.Category != "")
            {
                // Each header carries a trailing space.
                headers.Add( Properties.Resources.stringPOICategory + " " );
                values.Add(contact.Category);
            }                        
			
            if (contact.Company != "")
            {
                headers.Add( Properties.Resources.stringObjInfoCompany + " " );
                values.Add(contact.Company);
            }

			// AddressString may be null, so it is tested for null before trimming.
			string testStr = contact.HomeAddress.AddressString;
			
			if (testStr != null && testStr.Trim() != "") 
			{
				headers.Add(Properties.Resources.stringObjInfoHomeAddress + " ");
				values.Add(testStr);
			}

			testStr = contact.WorkAddress.AddressString;

			if (testStr != null && testStr.Trim() != "") 
			{
				headers.Add(Properties.Resources.stringObjInfoWorkAddress + " ");
				values.Add(testStr);
			}

            if (contact.HomePhone.Trim() != "")
            {
				headers.Add(Properties.Resources.stringObjInfoHomePhone + " ");
				values.Add(contact.HomePhone);
            }

            if (contact.WorkPhone.Trim() != "")
            {
				headers.Add(Properties.Resources.stringObjInfoWorkPhone + " ");
				values.Add(contact.WorkPhone);
            }

            if (contact.MobilePhone.Trim() != "")
            {
				headers.Add(Properties.Resources.stringObjInfoMobilePhone + " ");
				values.Add(contact.MobilePhone);
            }

            if (contact.Notes != "")
            {
				headers.Add(Properties.Resources.stringObjInfoNotes + " ");
				values.Add(contact.Notes);
            }            
        }

        /// <summary>
        /// The store searched here is an mgnCUdsGpxExchange; names must match exactly and
        /// case-sensitively, and addresses with null names are skipped.
        /// </summary>
        public static mgnCUdsAddress GetUdsAddressByName(mgnCUdsGpxExchange udsContext, string name)
        {
            mgnCUdsAddressList addrs = udsContext.Address();
            foreach (mgnCUdsAddress addr in addrs)
            {
                if (!addr.Name.IsNull())
                {
                    if ((string)addr.Name == name)
                    {
                        return addr;
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// Exact match on CacheID; the first hit wins.
		/// </summary>
		public static Geocache GetGeocacheByCacheID(UserObjectsManager userObjectsManager, string cacheID)
		{
			foreach (Geocache geocache in userObjectsManager.Geocaches)
			{
                if (geocache.CacheID == cacheID)
                {
                    return geocache;
                }
			}
			return null;
		}

        /// <summary>
        /// Exact match on WaypointName; CreateLog(UserObjectsManager, string) uses this to find the
        /// cache that a log line refers to.
        /// </summary>
        public static Geocache GetGeocacheByWaypointName(UserObjectsManager userObjectsManager, string waypointName)
        {
            foreach (Geocache geocache in userObjectsManager.Geocaches)
            {
                if (geocache.WaypointName == waypointName)
                {
                    return geocache;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks in the cache-ID index first. If nothing is found, it falls back to waypoints named
        /// cacheID and returns the first geocache linked to any of them. Each foreach returns on
        /// its first element, so only the first hit is used.
        /// </summary>
        public static mgnCUdsGeoCache GetGeocacheByCacheID(mgnUdsContext udsContext, string cacheID)
        {
            mgnCUdsGeoCacheList gcl =  mgnCUdsGeoCache.FindByCacheID(udsContext, IndexSeekType.U_IST_KEY_EQUAL, cacheID);

            foreach (mgnCUdsGeoCache gc in gcl)
            {
                return gc;
            }

            mgnCUdsWayPointList wptl = mgnCUdsWayPoint.FindByName(udsContext, IndexSeekType.U_IST_KEY_EQUAL, cacheID);

            foreach (mgnCUdsWayPoint wpt in wptl)
            {
                foreach (mgnCUdsGeoCache gc in wpt.GeoCache())
                {
                    return gc;
                }
            }
            return null;
        }

		/// <summary>
		/// An address counts as used when any of its linked geocaches, business, home or other
		/// contacts, or POIs exists; MoveNext on each enumerator only checks for a first element
		/// and does not walk the rest.
		/// </summary>
		public static bool IsAddressUsed(mgnCUdsAddress address)
		{
			if (address.GeoCache().MoveNext())
				return true;

			if (address.BusinessContacts().MoveNext())
				return true;

			if (address.HomeContacts().MoveNext())
				return true;

			if (address.OtherContacts().MoveNext())
				return true;

			if (address.POI().MoveNext())
				return true;

			return false;
		}
        
        /// <summary>
        /// True when name is null or empty, or when it is defName followed only by digits. Example
        /// with defName "X ": "X 12" and "X " give true, while "X 1a" and "Y 3" give false. Callers
        /// pass the resource word plus a space, so an existing numbered default is treated like no
        /// name and numbered afresh.
        /// </summary>
        private static bool UseDefaultName(string name, string defName)
        {
            if (name == null || name.Length == 0)
                return true;

            if (name.StartsWith(defName))
            {
                string nameDigits = name.Substring(defName.Length);

                foreach (char c in nameDigits)
                {
                    if (c < '0' || c > '9')
                        return false;
                }

                return true;
            }

            return false;
        }

        //
        // If name is null - use defName, else try to find defName+" #" (where # is 1,2,...)
        // which is not already used as the contact name.
        // Return default name.
        //
        public static string GetDefaultContactName(UserObjectsManager userObjectsManager, string defName)
		{
            // Names are lowercased and sorted so that BinarySearch, which uses the same default
            // comparer as Sort, can test each candidate. A non-empty defName other than the
            // resource word is returned as is when unused; the resource word itself is always
            // numbered, starting at 1.
            List<string> contactsNames = new List<string>();

            foreach (Contact contact in userObjectsManager.Contacts)
			{
                contactsNames.Add(contact.Name.ToLower());
			}
            contactsNames.Sort();

            if (defName == null || defName.Trim().Length == 0)
            {
                defName = Properties.Resources.stringContact;
            }

            if (defName != Properties.Resources.stringContact && contactsNames.BinarySearch(defName.ToLower()) < 0)
            {
                return defName;
            }

            // Example: existing names "home" and "home 1" with defName "Home" give "Home 2".
            for (int i = 1; ; i++)
            {
                string def = defName + " " + i.ToString();
                if (contactsNames.BinarySearch(def.ToLower()) < 0)
                {
                    return def;
                }
            }
		}

        //
        // If name is null - use defName, else try to find defName+" #" (where # is 1,2,...)
        // which is not already used as the waypoint name.
        // Return default name.
        //
        public static string GetDefaultWPTName(UserObjectsManager userObjectsManager, string defName)
        {
            // When defName is empty or already a numbered default, the base becomes the resource
            // word and the loop below supplies the number; a custom name is returned unchanged
            // when no waypoint has it, compared without regard to case.
            if (UseDefaultName(defName, Properties.Resources.stringUDSWaypoint + " "))
            {
                defName = Properties.Resources.stringUDSWaypoint;
            }
            else if (GetWaypointByName(userObjectsManager, defName) == null)
            {
                return defName;
            }            

            List<string> waypointNames = new List<string>();

            // Candidates are checked against lowercased names with any coordinate suffix removed,
            // so a stored "Depot 3_09000001800000" blocks "Depot 3".
            foreach (Waypoint wpt in userObjectsManager.Waypoints)
			{
                string st = wpt.Name.ToLower();
                waypointNames.Add(GetWaypointNameWithoutCoords(st));
			}
            waypointNames.Sort();

            for (int i = 1; ; i++)
            {
                string def = defName + " " + i.ToString();
                if (waypointNames.BinarySearch(def.ToLower()) < 0)
                {
                    return def;
                }
            }			
        }

        //
        // If name is null - use defName, else try to find defName+" #" (where # is 1,2,...)
        // which is not already used as the route name.
        // Return default name.
        //
        public static string GetDefaultRouteName(UserObjectsManager userObjectsManager, string defName)
        {
            // Same scheme as GetDefaultWPTName, except that each candidate is tested with
            // GetRouteByName, a case-insensitive scan, instead of a sorted list.
            if (UseDefaultName(defName, Properties.Resources.stringUDSRoute + " "))
            {
                defName = Properties.Resources.stringUDSRoute;
            }
            else if (GetRouteByName(userObjectsManager, defName) == null)
            {
                return defName;
            }

            for (int i = 1; ; i++)
            {
                string def = defName + " " + i.ToString();                
                if (GetRouteByName(userObjectsManager, def) == null)
                {
                    return def;
                }
            }
        }

        //
        // Find default name of the category which not exists.
        //
        public static string GetDefaultCategoryName(mgnUdsContext udsContext)
        {
            // Numbering starts at 0, with no space before the number, unlike the route, track and
            // waypoint helpers; the loop ends only when a name is free.
            int i = 0;
            while (true)
            {
                string def = Properties.Resources.stringUDSCategory + i.ToString();
                if (GetCategoryByName(udsContext, def) == null)
                {
                    return def;
                }
                i++;
            }
        }

        //
        // Find default name of the POI which not exists.
        //
        public static string GetDefaultPOIName(mgnUdsContext udsContext)
        {
            // Same scheme as GetDefaultCategoryName, checked against POI names across all
            // categories with an exact match.
            int i = 0;
            while (true)
            {
                string def = Properties.Resources.stringUDSUserPOI + i.ToString();
                if (GetPOIByName(udsContext, def) == null)
                {
                    return def;
                }
                i++;
            }
        }

        /// <summary>
        /// Looks for the first travel bug whose reference equals travelBugID exactly. The ID is
        /// acceptable when no bug uses it, or when that first bug is travelBug itself (same TBID);
        /// with travelBug null, any match makes it unacceptable.
        /// </summary>
        public static bool CheckTravelBugID(string travelBugID, mgnUdsContext udsContext, mgnCUdsTravelBug travelBug)
        {
            foreach (mgnCUdsTravelBug tb in udsContext.TravelBug())
            {
                if (!tb.TBReference.IsNull() && travelBugID == (string)tb.TBReference)
                {
                    if (travelBug != null && travelBug.TBID == tb.TBID)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Candidates are "TB" plus the counter in uppercase hexadecimal: 1 gives "TB1", 10 gives
        /// "TBA", 255 gives "TBFF"; the first one no travel bug uses is returned.
        /// </summary>
        public static string GetDefaultTBReference(mgnUdsContext udsContext)
        {
            for (int i = 1; true; i++)
            {
                string def = "TB" + System.String.Format("{0:X}", i);
                if (CheckTravelBugID(def, udsContext, null))
                {
                    return def;
                }
            }
        }

        /// <summary>
        /// Returns the smallest positive integer, as a string, that no travel bug of any geocache
        /// uses as tbSID; the inner break leaves only the inner loop, but used stays true for that
        /// candidate.
        /// </summary>
        public static string GetDefaultTBSID(UserObjectsManager userObjectsManager)
        {
            for (int i = 1; true; i++)
            {
                string def = i.ToString();
                bool used = false;
                foreach (Geocache gc in userObjectsManager.Geocaches)
                {
                    foreach (GeocacheTravelBug tb in gc.TravelBugs)
                    {
                        if (tb.tbSID == def)
                        {
                            used = true;
                            break;
                        }
                    }
                }
                if (!used)
                {
                    return def;
                }
            }
        }

        //
        // Return default name of the waypoint for the new geocache
        //
        public static string GetDefaultWaypointName(UserObjectsManager userObjectsManager)
        {
            // Tries "VP1", "VP2", ... until CheckWaypointName, called with no object to exempt,
            // finds no geocache using the name.
            for (int i = 1; true; i++)
            {
                string def = "VP" + i.ToString();
                if (CheckWaypointName(userObjectsManager, def, null))
                {
                    return def;
                }
            }
        }

        //
        // Return default integer geocache ID
        //
        public static string GetDefaultGeocacheIDInt(mgnUdsContext udsContext)
        {
            // Counts up from 10000000 and returns the first number that CheckCacheID accepts,
            // meaning no waypoint is named with it and no geocache has it as cache ID.
            for (int i = 10000000; true; i++)
            {
                string def = i.ToString();
                if (UDSAccess.CheckCacheID(udsContext, def, null))
                {
                    return def;
                }
            }
        }
        /// <summary>
        /// The first free "VP1", "VP2", ... for the waypoint name of a geocache: no geocache uses
        /// it as waypoint name or as cache id.
        /// </summary>
        public static string GetDefaultGeocacheID(UserObjectsManager userObjectsManager)
        {
            for (int i = 1; ; i++)
            {
                string def = "VP" + i.ToString();
                if (UDSAccess.CheckWaypointName(userObjectsManager, def, null) && UDSAccess.CheckGeocacheID(userObjectsManager, def))
                {
                    return def;
                }
            }
        }

        /// <summary>
        /// The same for a store of a unit (UDSAccessOld holds the store's lookups).
        /// </summary>
        public static string GetDefaultGeocacheID(mgnUdsContext udsContext)
        {
            return UDSAccessOld.GetDefaultGeocacheID(udsContext);
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so candidates lie in 10000000..19999998; drawing
        /// repeats until CheckGeocacheID finds no geocache with that cache ID.
        /// </summary>
        public static string GetDefaultGeocacheIDInt(UserObjectsManager userObjectsManager)
        {
            while (true)
            {
                int x = UDSAccess.rand.Next(10000000, 19999999);
                string def = x.ToString();
                if (UDSAccess.CheckGeocacheID(userObjectsManager, def))
                {
                    return def;
                }
            }
        }

		/// <summary>
		/// A null cache is never editable; otherwise the waypoint name must start with "VP", "CGC"
		/// or "MG".
		/// </summary>
		public static bool IsCacheEditable(Geocache cache)
		{
			if (null != cache)
			{
				if (cache.WaypointName.StartsWith("VP") ||
					cache.WaypointName.StartsWith("CGC") ||
					cache.WaypointName.StartsWith("MG"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Requires a waypoint name starting with "GC" and a cache ID that int.Parse accepts; a
		/// parse failure, or any null value, lands in the catch and yields false. Example: "GC1A2B"
		/// with ID "12345" gives true, and with ID "GC1A2B" gives false.
		/// </summary>
		public static bool CanPublishLog(Geocache cache)
		{
			try
			{
				string wptName = cache.WaypointName;
				string cacheID = cache.CacheID;
				if (!wptName.StartsWith("GC")) return false;
				int.Parse(cacheID);	//if failed to parse, throws exception
				return true;
			}
			catch
			{
				return false;
			}
		}

        //
        // If name is null - use defName, else try to find defName+" #" (where # is 1,2,...)
        // which is not already used as the track name.
        // Return default name.
        //
        public static string GetDefaultTrackName(UserObjectsManager userObjectsManager, string defName)
		{
            // Same scheme as GetDefaultRouteName, with candidates tested by GetTrackByName.
            if (UseDefaultName(defName, Properties.Resources.stringUDSTrack + " "))
            {
                defName = Properties.Resources.stringUDSTrack;
            }
            else if(GetTrackByName(userObjectsManager, defName) == null)
            {
                return defName;
            }

            for (int i = 1; ; i++)
            {
                string def = defName + " " + i.ToString();                
                if (GetTrackByName(userObjectsManager, def) == null)
                {
                    return def;
                }
            }
		}
        
        /// <summary>
        /// A null or empty display name from UserObjectHolder falls back to the default via-point
        /// name.
        /// </summary>
        public static string GetRoutePointName(UserObject obj)
        {
			UserObjectHolder uoh = new UserObjectHolder(obj);

			string result = uoh.NameUI;

			if (result == null || result.Length == 0)
			{
				result = Properties.Resources.DefaultViaPointName;
			}
			return result;
		}

        /// <summary>
        /// Address overload, with the same fallback as the UserObject overload.
        /// </summary>
        public static string GetRoutePointName(Address address)
        {
			UserObjectHolder uoh = new UserObjectHolder(address);

			string result = uoh.NameUI;

			if (result == null || result.Length == 0)
			{
				result = Properties.Resources.DefaultViaPointName;
			}
			return result;
		}


		/// <summary>
		/// Returns the latest route point timestamp, ignoring DateTime.MinValue; a route that is
		/// empty or has no timestamps returns DateTime.MinValue.
		/// </summary>
		public static DateTime GetRouteTime(Route route)
		{
			DateTime time = DateTime.MinValue;

			foreach (RoutePoint rt in route.RoutePoints)
			{
				if (rt.timeStamp != DateTime.MinValue)
				{
					if (rt.timeStamp > time)
					{
						time = rt.timeStamp;									
					}
				}
			}
			return time;
		}

		public static DateTime GetTrackTime(Track track)
		{
			return track.TimeStamp;
		}

		/// <summary>
		/// Returns null for an unsupported type. Matches whose first search word is a prefix of the
		/// object's first field come first, followed by the other matches, with each group sorted
		/// by display name.
		/// </summary>
		public static List<UserObjectHolder> Find(UserObjectsManager userObjectsManager, UserDataType type, string searchText)
		{
			List<UserObjectHolder> listFull = new List<UserObjectHolder>();
			List<UserObjectHolder> listName = new List<UserObjectHolder>();

			// Splits on both spaces and commas, so "old, mill" gives "old", "" and "mill"; every
			// field contains an empty word, so an empty word never excludes an object.
			string[] words = searchText.Split(new char[]{' ', ','});

			// Shared across iterations; each match helper overwrites it before it is read, so the
			// value checked always belongs to the current object.
			bool isFullNameMatch = false;

			switch (type)
			{
			case UserDataType.Waypoint:			
				foreach (Waypoint w in userObjectsManager.Waypoints)
				{
					if (IsWayPointMatch(w, words, ref isFullNameMatch))
					{
						if (isFullNameMatch)
						{
							listFull.Add(new UserObjectHolder(w));
						}
						else
						{
							listName.Add(new UserObjectHolder(w));
						}
					}
				}
				break;			

			case UserDataType.Geocache:			
				foreach (Geocache g in userObjectsManager.Geocaches)
				{
					if (IsGeoCacheMatch(g, words, ref isFullNameMatch ))
					{
						if( isFullNameMatch)
						{
							listFull.Add(new UserObjectHolder(g));
						}
						else
						{
							listName.Add(new UserObjectHolder(g));
						}
					}
				}
				break;

			case UserDataType.Route:
				foreach (Route r in userObjectsManager.Routes)
				{
					if (IsRouteMatch(r, words, ref isFullNameMatch ))
					{
						if( isFullNameMatch)
						{
							listFull.Add(new UserObjectHolder(r));
						}
						else
						{
							listName.Add(new UserObjectHolder(r));
						}
					}
				}
				break;

			case UserDataType.Track:
				foreach (Track t in userObjectsManager.Tracks)
				{
					if (IsTrackMatch(t, words, ref isFullNameMatch ))
					{
						if( isFullNameMatch)
						{
							listFull.Add(new UserObjectHolder(t));
						}
						else
						{
							listName.Add(new UserObjectHolder(t));
						}                       
					}
				}
				break;

			case UserDataType.Media:
				foreach (Media m in userObjectsManager.MediaList)
				{
					if (IsMediaMatch(m, words, ref isFullNameMatch ))
					{
						if( isFullNameMatch)
						{
							listFull.Add(new UserObjectHolder(m));
						}
						else
						{
							listName.Add(new UserObjectHolder(m));
						}
					}
				}
				break;

			default:
				return null;
			}

            // Sorting happens after collection, so the two groups are ordered separately and then
            // joined with the name-prefix hits first.
            UserObjectComparer comp = new UserObjectComparer();

            listFull.Sort(comp);
            listName.Sort(comp);

            listFull.AddRange(listName);

            return listFull;
        }

        class UserObjectComparer : IComparer<UserObjectHolder>
        {
            #region IComparer<UserObjectHolder> Members

            /// <summary>
            /// Culture-sensitive string.CompareTo on the display names.
            /// </summary>
            public int Compare(UserObjectHolder x, UserObjectHolder y)
            {
                return x.NameUI.CompareTo(y.NameUI);
            }

            #endregion
        }

		/// <summary>
		/// SetFoundDate writes each value as a log type: NotFound as "didn't find it", NotAttempted
		/// as "not attempted", NeedsMaintenance as "needs maintenance" and Found as "found it".
		/// </summary>
		public enum FoundStatus
		{
			NotAttempted = 0,
			NotFound = 1,
			NeedsMaintenance = 2,
			Found = 3
		}

		/// <summary>
		/// Considers only logs with logID "VPID", a non-empty type and a set date; the first one in
		/// log order whose type, ignoring case, is found it, needs maintenance or didn't find it
		/// supplies the date, otherwise DateTime.MinValue.
		/// </summary>
		public static DateTime GetFoundDate(Geocache cache)
		{
			foreach (GeocacheLog log in cache.Logs)
			{
				if (log.logID != "VPID")
					continue;

				if (log.Type == "")
					continue;

				if (log.foundDate == DateTime.MinValue)
					continue;

				switch (log.Type.ToLower())
				{
				case "found it":
				case "needs maintenance":
				case "didn't find it":
					return log.foundDate;
				}
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Reads the first "VPID" log whose type, ignoring case, is one of the three recognised
		/// ones. A "not attempted" type is not recognised, so such a log is skipped, and with no
		/// other match NotAttempted is returned.
		/// </summary>
		public static FoundStatus GetFoundStatus(Geocache cache)
		{
			foreach (GeocacheLog log in cache.Logs)
			{
				if (log.logID != "VPID")
					continue;

				if (log.Type == "")
					continue;

				switch (log.Type.ToLower())
				{
				case "found it":
					return FoundStatus.Found;
				case "needs maintenance":
					return FoundStatus.NeedsMaintenance;
				case "didn't find it":
					return FoundStatus.NotFound;
				}
			}

			return FoundStatus.NotAttempted;
		}

		/// <summary>
		/// Store variant: walks every "VPID" log, and the last found it or didn't find it wins;
		/// other types and null types leave the flag as it was.
		/// </summary>
		public static bool IsCacheFound(mgnCUdsGeoCache cache)
		{
			bool found = false;

			foreach (mgnCUdsGeoCacheLog log in cache.Log())
			{
				if ((string)log.LogID != "VPID")
					continue;

				if (log.Type.IsNull())
					continue;

				switch (((string)log.Type).ToLower())
				{
				case "found it":
					found = true;
					break;

				case "didn't find it":
					found = false;
					break;
				}
			}

			return found;
		}

		/// <summary>
		/// Manager variant: the first "VPID" log with found it or didn't find it decides, whereas
		/// in the store variant the last one does; needs maintenance does not count as found.
		/// </summary>
		public static bool IsCacheFound(Geocache cache)
		{
			foreach (GeocacheLog log in cache.Logs)
			{
				if (log.logID != "VPID")
					continue;

				if (log.Type == "")
					continue;

				switch (log.Type.ToLower())
				{
				case "found it":
					return true;

				case "didn't find it":
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes every sequence that starts with "&lt;" + tag, ignoring case, up to and including
		/// the next "&gt;". Example: RemoveTag("a&lt;FONT x=1&gt;b", "font") gives "ab". Longer tag
		/// names that begin with tag are removed too, and closing tags need their own call with "/"
		/// + tag. If a match has no later "&gt;", the loop stops and the rest is kept.
		/// </summary>
		private static string RemoveTag(string html, string tag)
		{
			while (true)
			{
				int startPos = html.IndexOf("<" + tag, StringComparison.InvariantCultureIgnoreCase);

				if (startPos < 0)
				{
					break;
				}

				// The search starts at startPos, so a found endPos always lies after it and the <=
				// test only fires for -1.
				int endPos = html.IndexOf(">", startPos);

				if (endPos <= startPos)
				{
					break;
				}

				html = html.Substring(0, startPos) + html.Substring(endPos + 1);
			}

			return html;
		}

		public static string GetCacheDescription(Geocache cache)
		{
			string shortDesc = "";
			string longDesc = "";

			// Opening body and font tags are stripped from the short description.
			shortDesc = cache.ShortDescription;
			shortDesc = RemoveTag(shortDesc, "body");
			shortDesc = RemoveTag(shortDesc, "\x08ody");
			shortDesc = RemoveTag(shortDesc, "font");
			shortDesc = RemoveTag(shortDesc, "\x0Cont");

			longDesc = cache.LongDescription;
			// Each pass cuts from "<iframe src=" through the first "/iframe>" after it, plus
			// the 8 characters of that marker.
			int iframeStartPos = longDesc.IndexOf("<iframe src=");
			while (iframeStartPos >= 0)
			{
				int iframeEndPos = longDesc.IndexOf("/iframe>", iframeStartPos);
				if (iframeEndPos < 0)
				{
					break;
				}
				string begin = longDesc.Substring(0, iframeStartPos);
				string end = longDesc.Substring(iframeEndPos + 8);
				longDesc = begin + end;

				iframeStartPos = longDesc.IndexOf("<iframe src=");
			}
			// Both opening and closing body and font tags are removed from the long description.
			longDesc = RemoveTag(longDesc, "body");
			longDesc = RemoveTag(longDesc, "/body");
			longDesc = RemoveTag(longDesc, "font");
			longDesc = RemoveTag(longDesc, "/font");

			// Text from "Additional Waypoints" onward is cut off; a match at index 0 is not cut,
			// because the test is > 0.
			int indAW = longDesc.IndexOf("Additional Waypoints");
			if (indAW > 0)
				longDesc = longDesc.Substring(0, indAW);

			// A lone line break counts as empty, so it is neither shown nor allowed to trigger the
			// separator below.
			if (shortDesc == "\r\n")
				shortDesc = "";

			if (longDesc == "\r\n")
				longDesc = "";

			// When both parts are present, they are joined with an HTML break and paragraph;
			// otherwise whichever is non-empty, or "", is returned.
			if (shortDesc.Length > 0 && longDesc.Length > 0)
			{
				return shortDesc + "<BR><P>" + longDesc;
			}

			return shortDesc + longDesc;
		}

		/// <summary>
		/// Nothing changes when the status and date already match, or when NotAttempted or NotFound
		/// is set over the same status, even with a new date. Otherwise the first "VPID" log is
		/// reused or created, its type and date are overwritten, and cache.Modified() is called.
		/// </summary>
		public static void SetFoundDate(Geocache cache, FoundStatus foundStatus, DateTime date)
		{
			FoundStatus oldStatus = GetFoundStatus(cache);

			if (oldStatus == foundStatus && date == GetFoundDate(cache))
				return;

			if ((oldStatus == FoundStatus.NotAttempted && foundStatus == FoundStatus.NotAttempted) ||
				(oldStatus == FoundStatus.NotFound && foundStatus == FoundStatus.NotFound))
				return;

			GeocacheLog VPLog = null;
			foreach (GeocacheLog log in cache.Logs)
			{
				if (log.logID == "VPID")
				{
					VPLog = log;
					break;
				}
			}

			if (VPLog == null)
			{
				// CreateLog adds the log to the cache with a fresh numeric logID; renaming it to
				// "VPID" lets the status readers find it.
				VPLog = CreateLog(cache);

				VPLog.logID = "VPID";
			}

			// Each status writes the lowercase type string that GetFoundStatus and GetFoundDate
			// read back, ignoring case.
			if (foundStatus == FoundStatus.NotFound)
				VPLog.Type = "didn't find it";

			if (foundStatus == FoundStatus.NotAttempted)
				VPLog.Type = "not attempted";

			if (foundStatus == FoundStatus.NeedsMaintenance)
				VPLog.Type = "needs maintenance";

			if (foundStatus == FoundStatus.Found)
				VPLog.Type = "found it";

			VPLog.foundDate = date;

			cache.Modified();
		}

		/// <summary>
		/// Archived takes precedence over availability.
		/// </summary>
		public static string GetCacheAdditionalInfo(Geocache cache)
		{
			if (cache.Archived)
			{
				return Properties.Resources.stringUDSGeocacheArchieved;
			}
			if (cache.Available)
			{
				return Properties.Resources.stringUDSGeocacheAvailbale;
			}
			return Properties.Resources.stringUDSGeocacheNotAvailbale;
		}

		/// <summary>
		/// Returns the smallest non-negative integer, as a string, not yet used as a logID on this
		/// cache, which is "0" for a cache without logs; each candidate rescans all logs.
		/// </summary>
		public static string GetDefaultLogID(Geocache cache)
		{
			int i = 0;
			while (true)
			{
				bool found = false;
				foreach (GeocacheLog log in cache.Logs)
				{
					if (log.logID == i.ToString())
					{
						found = true;
						break;
					}
				}

				if (!found)
					return i.ToString();

				i++;
			}
		}

		/// <summary>
		/// Parses one line made of waypoint name, date, status and text; the text may itself
		/// contain commas and is rebuilt from every field after the third. Returns false for fewer
		/// than four fields, an unknown waypoint name, a date that DateTime.Parse rejects, or a log
		/// already present with the same date, type and text.
		/// </summary>
		private static bool CreateLog(UserObjectsManager userObjectsManager, string logString)
		{
			try
			{
				string[] par = logString.Split(new char[] {','});
				if (par.Length < 4)
				{
					return false;
				}

				string wptName = par[0].Trim();

				Geocache cache = GetGeocacheByWaypointName(userObjectsManager, wptName);
				
				if (cache == null)
				{
					return false;
				}

				string foundDateStr = par[1].Trim();

				DateTime date = DateTime.Parse(foundDateStr);
				
				string status = par[2].Trim();

				string text = "";
				for (int i = 3; i < par.Length; i++)
				{
					if (i == par.Length - 1)
					{
						text += par[i];
					}
					else
					{
						text += par[i] + ",";
					}
				}

				// After trimming, the first and last characters of the text are dropped, so
				// '"nice, dry"' becomes 'nice, dry'; a text shorter than two characters makes
				// Substring throw, which the catch turns into false.
				text = text.Trim();
				text = text.Substring(1, text.Length - 2);

				foreach (GeocacheLog log in cache.Logs)
				{
					if (log.foundDate == date && log.Type == status && log.text == text)
					{
						return false;
					}
				}

				// The new log takes its type, date and text from the line, with logID "VPID" and
				// finder text "User" replacing CreateLog's defaults.
				GeocacheLog VPLog = CreateLog(cache);
				VPLog.foundDate = date;
				VPLog.Type = status;
				VPLog.text = text;
				VPLog.logID = "VPID";
				VPLog.finderText = "User";
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// A missing file is ignored. Each non-empty line goes to CreateLog, which swallows its own
		/// failures, so one bad line does not stop the rest.
		/// </summary>
		public static void LoadLogsFromFile(UserObjectsManager userObjectsManager, string fileName)
		{
			if (!File.Exists(fileName))
			{
				return;
			}

			StreamReader logsFileReader = new StreamReader(fileName);
			string logString;

			while ((logString = logsFileReader.ReadLine()) != null)
			{
				if (logString.Length == 0)
				{
					continue;
				}
			
				CreateLog(userObjectsManager, logString);
			}
		}

		/// <summary>
		/// Creates a log with a fresh logID, type "Found it" and the current local time as its
		/// date, and adds it to the cache before returning it; callers overwrite fields afterwards.
		/// </summary>
		public static GeocacheLog CreateLog(Geocache cache)
		{
			GeocacheLog l = new GeocacheLog();
			l.finderId = "-1";
			l.logID = UDSAccess.GetDefaultLogID(cache);
			l.Type = "Found it";
			l.foundDate = DateTime.Now;
			cache.AddLog(l);
			return l;
		}

		/// <summary>
		/// Rewrites a logs file as UTF-16 little-endian (Encoding.Unicode) unless it is missing,
		/// shorter than two bytes, or already starts with the FF FE byte order mark.
		/// </summary>
		public static void ConvertLogsFileToUnicode(string file)
		{
			if (!File.Exists(file))
			{
				return;
			}
			byte[] buffer;
			BinaryReader fileReader = new BinaryReader(File.Open(file, FileMode.Open));
			buffer = fileReader.ReadBytes(2);
			fileReader.Close();
			//check for Unicode
			if ((buffer.Length < 2) || (buffer[0] == 0xFF && buffer[1] == 0xFE))
			{
				//If the file is already Unicode, no need to convert
				return;
			}

			// Without an explicit encoding, StreamReader reads UTF-8 and detects a byte order mark
			// if one is present; the whole text is held in memory before the file is deleted and
			// written again.
			StreamReader sr = new StreamReader(file);
			string content = sr.ReadToEnd();
			sr.Close();

			File.Delete(file);

			// Encoding.Unicode writes the FF FE mark first, so a second call returns early at the
			// check above.
			StreamWriter sw = new StreamWriter(file, false, Encoding.Unicode);
			sw.Write(content);
			sw.Close();
		}

        /// <summary>
        /// Checks the request words against the fields and lowercases both lists in place. If the
        /// first word is a prefix of the first field, isNameMatch is set and each remaining word
        /// must occur in some field; otherwise every word, including the first, must occur.
        /// Example: fields "Old Mill" and "river" with words "old" and "river" match with
        /// isNameMatch true, while words "mill" and "river" match with isNameMatch false.
        /// </summary>
        private static bool IsMatchObject(List<string> fields, List<string> request, ref bool isNameMatch)
        {
            if (fields.Count == 0 || request.Count == 0)
            {
                return false;
            }

			isNameMatch = true;

			// A first field shorter than the first word cannot have it as a prefix, and this test
			// also keeps the Substring below in range.
			if (fields[0].Length < request[0].Length)
			{
				isNameMatch = false;
			}

            for (int i = 0; i < fields.Count; i++)
            {
                fields[i] = fields[i].ToLower();
            }

            for (int i = 0; i < request.Count; i++)
            {
                request[i] = request[i].ToLower();
            }

			if (isNameMatch)
			{
				string firstCutString = fields[0].Substring(0, request[0].Length);
				isNameMatch = ( firstCutString == request[0] );
			}

			int startWordIndex = isNameMatch ? 1 : 0;

            for (int j = startWordIndex; j < request.Count; j++)
            {
                bool foundWord = false;

                foreach (string field in fields)
                {
                    if (field.Contains(request[j]))
                    {
                        foundWord = true;
                        break;
                    }
                }

                if (!foundWord)
                    return false;
            }

            return true;
        }

        public static bool IsGeoCacheMatch(Geocache obj, string[] substrings, ref bool isNameMatch )
		{
			List<string> fields = new List<string>();
		
			bool waypointNameExists = false;

			if (obj.Name == "")
				return false;

			fields.Add(obj.Name);

			if (obj.WaypointName != "")
			{
				fields.Add(obj.WaypointName);
				waypointNameExists = true;
			}

			if (obj.GeocacheType != "")
			{
				fields.Add(obj.GeocacheType);
			}

			// The container name is always added, even when it is empty.
			fields.Add(UserObjectsBase.Utils.CorrectContainerName(obj));

			if (obj.Hint != "")
			{
				fields.Add(obj.Hint);
			}

			if (obj.ShortDescription != "")
			{
				fields.Add(obj.ShortDescription);
			}

			if (obj.Country != "")
			{
				fields.Add(obj.Country);
			}

			if (obj.State != "")
			{
				fields.Add(obj.State);
			}

			isNameMatch = false;
			// If the name does not start with the first word, the name and waypoint name are
			// swapped and the check is repeated, so a cache can rank by its waypoint name; the
			// fields are already lowercased from the first pass.
			bool isMatch = IsMatchObject(fields, new List<string>(substrings), ref isNameMatch );
			if (!isNameMatch )
			{
				if (waypointNameExists)
				{
					fields.Reverse(0, 2);
					isMatch = IsMatchObject(fields, new List<string>(substrings), ref isNameMatch );
				}
			}
			return isMatch;
		}

        /// <summary>
        /// Fields are the name, then comment, description and symbol name when non-empty; the name
        /// must come first because the prefix test reads fields[0].
        /// </summary>
        private static bool IsWayPointMatch(Waypoint obj, string[] substrings, ref bool isNameMatch )
        {
            List<string> fields = new List<string>();

            if (obj.Name == "")
                return false;

            fields.Add(obj.Name);
            if (obj.Comment != "")
            {
                fields.Add(obj.Comment);
            }
            if (obj.Description != "")
            {
                fields.Add(obj.Description);
            }
            if (obj.SymbolName != "")
            {
                fields.Add(obj.SymbolName);
            }
            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch );
        }		

        /// <summary>
        /// Media match on their path, with type as an extra field; media without a path never
        /// match.
        /// </summary>
        private static bool IsMediaMatch(Media obj, string[] substrings, ref bool isNameMatch )
        {
            List<string> fields = new List<string>();

            if (obj.path == "")
                return false;

            fields.Add(obj.path);

            if (obj.type != "")
            {
                fields.Add(obj.type);
            }

            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch );
        }		
		
        /// <summary>
        /// Routes match on name, comment and description, with the name first.
        /// </summary>
        private static bool IsRouteMatch(Route obj, string[] substrings, ref bool isNameMatch )
        {
            List<string> fields = new List<string>();

            if (obj.Name == "")
                return false;

            fields.Add(obj.Name);
            if (obj.Comment != "")
            {
                fields.Add(obj.Comment);
            }
            if (obj.Description != "")
            {
                fields.Add(obj.Description);
            }
            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch );
        }

		/// <summary>
		/// Tracks use the same fields and order as routes.
		/// </summary>
		private static bool IsTrackMatch(Track obj, string[] substrings, ref bool isNameMatch )
        {
            List<string> fields = new List<string>();

            if (obj.Name == "")
                return false;

            fields.Add(obj.Name);

            if (obj.Comment != "")
            {
                fields.Add(obj.Comment);
            }
            if (obj.Description != "")
            {
                fields.Add(obj.Description);
            }
            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch );
        }
                

        /// <summary>
        /// Fills in empty names. Waypoints, routes and tracks get the next free numbered default,
        /// computed against the names present at that moment, so successive fixes get successive
        /// numbers; every unnamed geocache gets the same plain resource word.
        /// </summary>
        public static void CorrectObjectNames(UserObjectsManager userObjectsManager)
        {
            foreach (Waypoint wpt in userObjectsManager.Waypoints)
            {
                if (wpt.Name == "")
                {
                    wpt.Name = UDSAccess.GetDefaultWPTName(userObjectsManager, null);
                }
            }

            foreach (Geocache gc in userObjectsManager.Geocaches)
            {
                if (gc.Name == "")
                {
                    gc.Name = Properties.Resources.stringUDSGeocache;
                }
            }

            foreach (Route rt in userObjectsManager.Routes)
            {
                if (rt.Name == "")
                {
                    rt.Name = UDSAccess.GetDefaultRouteName(userObjectsManager, null);
                }
            }
            
            foreach (Track tr in userObjectsManager.Tracks)
            {
                if (tr.Name == "")
                {
                    tr.Name = UDSAccess.GetDefaultTrackName(userObjectsManager, null);
                }
            }
        }

        /// <summary>
        /// Returns the display word for each listed type; any other type gives "".
        /// </summary>
        public static string GetUITypeName(UserDataType type)
        {
            switch (type)
            {
                    case UserDataType.Geocache:
                        return Properties.Resources.stringUDSGeocache;
                    case UserDataType.Route:
                        return Properties.Resources.stringUDSRoute;
                    case UserDataType.Media:
                        return Properties.Resources.stringUDSMultimedia;
                    case UserDataType.Track:
                        return Properties.Resources.stringUDSTrack;
                    case UserDataType.Waypoint:
                        return Properties.Resources.stringUDSWaypoint;
                    case UserDataType.UserPOI:
                        return Properties.Resources.stringUDSUserPOI;
            }

            return "";
        }

        /// <summary>
        /// Example: name "Old Mill" with waypoint name "GC1A2B" gives "Old Mill (&lt;ID label&gt; =
        /// GC1A2B)", where the label comes from resources.
        /// </summary>
        public static string GetCacheNameWithID(Geocache cache)
        {
            return cache.Name + " (" + Properties.Resources.stringUDSGeocacheID + " = " + cache.WaypointName + ")";
        }

		/// <summary>
		/// Encodes a position as 14 digits: latitude + 90 and longitude + 180, each scaled by
		/// 10000, rounded and zero-padded to 7 digits, latitude first. Example: lat 0, lon 0 give
		/// "0900000" + "1800000"; lat -33.5, lon 151.25 give 565000 and 3312500, so
		/// "05650003312500".
		/// </summary>
		private static string GetCoordStrForWaypointName(double lat, double lon)
		{
			int logInt = (int)Math.Round((180 + lon)*10000);
			int latInt = (int)Math.Round((90 + lat)*10000);

			string logStr = logInt.ToString();
			string latStr = latInt.ToString();

			string resStr = "";

			for (int i = 0; i < 7 - latStr.Length; i++)
			{
				resStr += "0";
			}

			resStr += latStr;

			for (int i = 0; i < 7 - logStr.Length; i++)
			{
				resStr += "0";
			}

			resStr += logStr;

			return resStr;
		}

		/// <summary>
		/// These overloads append "_" and the 14-digit string, forming the 15-character suffix that
		/// ContainsCoords and GetWaypointNameWithoutCoords recognise.
		/// </summary>
		public static string AddCoordsToWaypointName(mgnCUdsWayPoint wpt)
		{
			return (string)wpt.Name + "_" + GetCoordStrForWaypointName((double)wpt.GeoPoint.Latitude, (double)wpt.GeoPoint.Longitude);
		}

		public static string AddCoordsToWaypointName(Waypoint wpt)
		{
			return wpt.Name + "_" + GetCoordStrForWaypointName(wpt.Latitude, wpt.Longitude);
		}

        public static string AddCoordsToWaypointName(string wptName, double lat, double lon)
        {
            return wptName + "_" + GetCoordStrForWaypointName(lat, lon);
        }

		/// <summary>
		/// A name carries coordinates when its last underscore sits exactly 15 characters from the
		/// end and the 14 characters after it are all digits. Example: "Camp_09000001800000"
		/// qualifies, while "Camp_123" and "Camp_0900000180000x" do not.
		/// </summary>
		public static bool ContainsCoords(string name)
		{
			int index = name.LastIndexOf('_');

			if (index >= 0 && index == name.Length - 15)
			{
				string coordStr = name.Substring(index + 1);

				foreach (char ch in coordStr)
				{
					if (ch < '0' || ch > '9')
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the 14 digits after the underscore, or "" when the name has no such suffix.
		/// </summary>
		public static string GetCoordsFromWaypointName(string name)
		{
			if (!ContainsCoords(name))
			{
				return "";
			}

			return name.Substring(name.Length - 14);
		}

		/// <summary>
		/// Drops the underscore and digits, so "Camp_09000001800000" becomes "Camp"; names without
		/// the suffix come back unchanged.
		/// </summary>
		public static string GetWaypointNameWithoutCoords(string name)
		{
			if (!ContainsCoords(name))
			{
				return name;
			}
			return name.Substring(0, name.Length - 15);
		}

		public static string GetWaypointNameWithoutCoords(mgnCUdsWayPoint wpt)
		{
			return GetWaypointNameWithoutCoords( (string)wpt.Name);
		}

		public static string GetWaypointNameWithoutCoords(Waypoint wpt)
		{
			return GetWaypointNameWithoutCoords(wpt.Name);
		}

		/// <summary>
		/// Sorts newer logs first by returning -1 when logX is later than logY. Logs dated
		/// DateTime.MinValue count as undated and go after all dated logs, and two undated logs
		/// compare equal.
		/// </summary>
		public static int CompareLogs(GeocacheLog logX, GeocacheLog logY)
		{
			if (logY.foundDate == DateTime.MinValue && logX.foundDate == DateTime.MinValue)
			{
				return 0;
			}
			else if (logY.foundDate == DateTime.MinValue)
			{
				return -1;
			}
			else if (logX.foundDate == DateTime.MinValue)
			{
				return 1;
			}
			else if (logY.foundDate < logX.foundDate)
			{
				return -1;
			}
			else if (logY.foundDate > logX.foundDate)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Null or whitespace-only fields compare as "", so they sort before any non-blank text;
		/// other values use culture-sensitive string.CompareTo on the original text.
		/// </summary>
		public static int CompareUDSStrings(mgnUdsField<string> item1, mgnUdsField<string> item2)
		{
			string s1 = "";
			string s2 = "";

			if (!item1.IsNull() && ((string)item1).Trim().Length > 0)
			{
				s1 = (string)item1;
			}
			if (!item2.IsNull() && ((string)item2).Trim().Length > 0)
			{
				s2 = (string)item2;
			}

			return s1.CompareTo(s2);
		}

		/// <summary>
		/// Unlike ObtainObjectInfo, this appends to the lists the caller passes, so they must
		/// already exist; it returns false only for null cachedData.
		/// </summary>
		static public bool GetStringRepresentationOfCachedData(UDSCachedData cachedData, ref List<string> headers, ref List<string> values)
        {
            if (cachedData == null)
            {
                return false;
            }

			if (cachedData.SymbolName != "")
			{
				headers.Add(Properties.Resources.stringObjInfoType + " ");
				values.Add(cachedData.SymbolName);
			}

			if (cachedData.Comment != "")
			{
				headers.Add(Properties.Resources.stringObjInfoComment + " ");
				values.Add(cachedData.Comment);
			}

			return true;
		}

		/// <summary>
		/// Counts tags in the lowercased long description whose text contains "src" or
		/// "background". Each tag runs from a "&lt;" to the next "&gt;", and scanning resumes at
		/// that "&gt;". Example: "&lt;p&gt;&lt;img src=a.jpg&gt;&lt;td background=b.gif&gt;" gives
		/// 2. An unclosed "&lt;" ends the count.
		/// </summary>
		public static int GetImagesCount(Geocache geocache)
		{
			int res = 0;
			
			string des = geocache.LongDescription.ToLower();
			
			int tagBeginIndex = 0;
			int pos = 0;
			while (true)
			{
				tagBeginIndex = des.IndexOf('<', pos);
				if (tagBeginIndex < 0)
				{
					break;
				}
				
				int tagEndInd = des.IndexOf('>', tagBeginIndex);
				if (tagEndInd < 0)
				{
					break;
				}

				string tag = des.Substring(tagBeginIndex, 1 + tagEndInd - tagBeginIndex);

				pos = tagEndInd;

				if (tag.Contains( "src" ) || tag.Contains("background") )
				{
					++res;
				}
			}
			return res;
		}
	}
}
