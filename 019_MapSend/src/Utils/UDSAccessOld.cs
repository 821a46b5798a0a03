/*
 * Static helpers over the mgnUds user-data store. They look up waypoints, routes, tracks, POIs,
 * categories, media, contacts and geocaches by name or ID, and they find unused default names and
 * IDs by probing those lookups with a rising counter. Summary routines walk track segments and
 * route via points and compute length, bounds, times and stop counts through
 * Calculations.GetIntervalLength. Search routines collect each object's text fields, put
 * name-prefix matches ahead of the other matches, and sort both groups by display name. Geocache
 * helpers keep the user's own found status in logs tagged "VPID" and import more logs from a
 * comma-separated text file, while waypoint names may carry a 15-character coordinate suffix that
 * is added, detected and stripped here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using DevComponents.DotNetBar;
using mgnUds;
using MapSend.Properties;
using System.IO;

namespace MapSend.Utils
{
    /// <summary>
    /// Every member is static and the only shared state is trackInformations, so callers pass the
    /// store context into each call that needs it.
    /// </summary>
    public static class UDSAccessOld
    {
        /// <summary>
        /// Holds TrackInfo records; OnUserDataChanged empties it.
        /// </summary>
        private static List<TrackInfo> trackInformations = new List<TrackInfo>();

        /// <summary>
        /// Holds the same six per-track values that GetTrackInfo returns through its out
        /// parameters: ID, length, point count, newest time, duration and bounding box.
        /// </summary>
        private struct TrackInfo
        {
            public uint TID;
            public double length;
            public uint pointsQty;
            public DateTime timeCreated;
            public TimeSpan totalTime;
            public MapEngine.MWorldRect bndBox;
            public TrackInfo(uint TID, double length, uint pointsQty, DateTime timeCreated, TimeSpan totalTime, MapEngine.MWorldRect bndBox)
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
        /// Copies one store track point into plain doubles and a DateTime, so GetTrackInfo can list
        /// a segment's points first and then walk that list.
        /// </summary>
        private class TrackPoint
        {
            public double lat;
            public double lon;
            public DateTime time;
            public TrackPoint(mgnCUdsTrackPoint pt)
            {
                // Latitude is stored negated. GetRouteInfo and FindUserPOIs negate latitude the
                // same way, so every position passed to Calculations.GetIntervalLength follows one
                // sign rule, and the y values of GetTrackInfo's bounding box are negated
                // latitudes.
                lat = -(double)pt.Latitude;
                lon = (double)pt.Longitude;
                // A null timestamp becomes DateTime.MinValue (year 1), which fails the year tests
                // in GetTrackInfo and so is ignored there.
                time = pt.TimeStamp.IsNull() ? DateTime.MinValue : (DateTime)pt.TimeStamp;
            }
        }

        /// <summary>
        /// Orders holders by NameUI using string.CompareTo, which depends on the current culture;
        /// Find and FindUserPOIs sort each result group with it.
        /// </summary>
        private class UserObjectComparer : IComparer<UserObjectHolder>
        {
            public int Compare(UserObjectHolder x, UserObjectHolder y)
            {
                return x.NameUI.CompareTo(y.NameUI);
            }
        }

        /// <summary>
        /// Event handler for changes to user data; it drops every stored TrackInfo.
        /// </summary>
        public static void OnUserDataChanged(Object sender, UserDataChangedEventArgs e)
        {
            trackInformations.Clear();
        }

        /// <summary>
        /// Walks every segment of the track once and returns a summary through the out parameters.
        /// distance is the smallest interval from center to any point. timeCreated is the newest
        /// valid point time, and totalTime runs from the first point of the whole track to its last
        /// point.
        /// </summary>
        public static void GetTrackInfo(mgnUds.mgnCUdsTrack track, MapEngine.MPoint center, out double distance, out double length, out uint pointsQty, out DateTime timeCreated, out TimeSpan totalTime, out MapEngine.MWorldRect bndBox)
        {
            TrackPoint prevPt = null;
            
            // minPt is fixed at the first point of the whole track and maxPt follows the last
            // point seen, so they mark the ends in walk order, not in timestamp order.
            TrackPoint minPt = null, maxPt = null;
            length = 0;
            // Starts large so that the first point's interval replaces it; a track with no points
            // returns this value unchanged.
            distance = 100000000;
            pointsQty = 0;
                
            timeCreated = DateTime.MinValue;
            totalTime = new TimeSpan();
            // The box starts inverted, with the minimum corner at 180/90 and the maximum at
            // -180/-90, so the first point sets both corners; a track with no points returns it
            // still inverted.
            bndBox = new MapEngine.MWorldRect(180, 90, -180, -90);

            foreach (mgnCUdsTrackSegment seg in track.TrackSegments())
            {
                List<TrackPoint> pointList = new List<TrackPoint>();
                foreach (mgnCUdsTrackPoint pt in seg.TrackPoints())
                {
                    pointList.Add(new TrackPoint(pt));
                }
                
                // prevPt is cleared for each segment, so length adds intervals only between
                // consecutive points of the same segment and never the gap from one segment's end
                // to the next segment's start.
                prevPt = null;
                foreach (TrackPoint pt in pointList)
                {
                    pointsQty++;
                    
                    if (minPt == null)
                    {
                        minPt = pt;
                    }

                    if (prevPt != null)
                    {
                        length += Calculations.GetIntervalLength(prevPt.lon, prevPt.lat, pt.lon, pt.lat);
                    }

                    // Times still at DateTime.MinValue fail the year test, so null timestamps
                    // never become timeCreated; if no point has a valid time, timeCreated stays
                    // MinValue.
                    if (pt.time.Year > 1601 && pt.time > timeCreated)
                    {
                        timeCreated = pt.time;
                    }

                    // center.x and center.y go in the same longitude-then-latitude order as the
                    // point, which uses its negated latitude.
                    double d = Calculations.GetIntervalLength(center.x, center.y, pt.lon, pt.lat);
                    if(d < distance)
                    {
                        distance = d;
                    }

                    if (pt.lon < bndBox.x0) bndBox.x0 = pt.lon;
                    if (pt.lon > bndBox.x1) bndBox.x1 = pt.lon;
                    if (pt.lat < bndBox.y0) bndBox.y0 = pt.lat;
                    if (pt.lat > bndBox.y1) bndBox.y1 = pt.lat;

                    prevPt = pt;
                    maxPt = pt;
                }
            }

            // Both end points need a valid year, or the duration is zero. Example: a first point
            // at 10:00 and a last point at 11:30 give 1 h 30 min, even when points in between have
            // no time.
            if (minPt != null && minPt.time.Year > 1601 && maxPt != null && maxPt.time.Year > 1601)
            {
                totalTime = maxPt.time - minPt.time;
            }
            else
            {
                totalTime = TimeSpan.FromSeconds(0);
            }
        }

        /// <summary>
        /// Summarises only the first route segment: numOfStops counts its via points, totalDistance
        /// adds the intervals between consecutive via points, and totalTime is derived from that
        /// distance. timeCreated comes from GetRouteTime, which scans every segment.
        /// </summary>
        public static void GetRouteInfo(mgnCUdsRoute route, out int numOfStops, out string origin, out string destination, out double totalDistance, out DateTime timeCreated, out TimeSpan totalTime)
        {
            numOfStops = 0;
            origin = "";
            destination = "";
            totalDistance = 0;
            timeCreated = new DateTime();
            totalTime = new TimeSpan();

            // Reset followed by one MoveNext places the list on its first segment. If Get then
            // returns a null segment, the route has no segments and every out value keeps the
            // default set above.
            mgnCUdsRouteSegmentList segList = route.RouteSegments();
            segList.Reset();
            segList.MoveNext();
            mgnCUdsRouteSegment routeSeg = segList.Get();
            if (routeSeg.IsNull()) return;
            totalDistance = 0;


            mgnCUdsViaPoint prevVp = null;
            foreach (mgnCUdsViaPoint vp in routeSeg.ViaPointList)
            {
                // The three alternatives cover every combination of Directions and DirectionType
                // being null or not, so each via point is counted as a stop.
                if ((!vp.Directions.IsNull() && !vp.Directions.DirectionType.IsNull())
                    || (!vp.Directions.IsNull() && vp.Directions.DirectionType.IsNull()) || vp.Directions.IsNull())
                {
                    numOfStops++;
                }

                if (prevVp != null)
                {
                    // Latitudes are negated, as in TrackPoint, before the interval is measured.
                    totalDistance += Calculations.GetIntervalLength
                         ((double)prevVp.GeoPoint.Longitude, -(double)prevVp.GeoPoint.Latitude,
                         (double)vp.GeoPoint.Longitude, -(double)vp.GeoPoint.Latitude);
                }
                prevVp = vp;
            }

            // Example: a totalDistance of 60000 gives hours = 60 / 40 = 1.5, so h = 1, f = 30.0
            // and f2 = 0, which makes 1:30:00. The fraction of the minutes becomes seconds, and
            // the int casts truncate both minutes and seconds.
            double hours = (totalDistance / 1000.0) / 40.0;
            int h = (int)Math.Floor(hours);
            double f = (hours - h) * 60;
            double f2 = (f - Math.Floor(f)) * 60;
            totalTime = new TimeSpan(h, (int)f, (int)f2);
            timeCreated = GetRouteTime(route);
            // Origin and destination name the objects that the first segment's start and end via
            // points were derived from; GetViaPointName supplies a fallback when the object has no
            // name.
            origin = routeSeg.Start.IsNull() ? "" : GetViaPointName(routeSeg.Start.DerivedFrom);
            destination = routeSeg.End.IsNull() ? "" : GetViaPointName(routeSeg.End.DerivedFrom);
        }


        /// <summary>
        /// Returns true when cacheID is unused, or used only by the given cache: any waypoint named
        /// cacheID must be that cache's waypoint, and any geocache with that cache ID must have the
        /// same GCID. A null cache makes any existing use return false, which is how
        /// GetDefaultGeocacheID and GetDefaultGeocacheIDInt test their candidates.
        /// </summary>
        public static bool CheckCacheID(mgnUdsContext udsContext, string cacheID, mgnCUdsGeoCache cache)
        {
            mgnCUdsWayPointList wptList = mgnCUdsWayPoint.FindByName(udsContext, mgnUds.IndexSeekType.Equal, cacheID);
            foreach (mgnCUdsWayPoint wpt in wptList)
            {
                if (cache == null) return false;
                if (wpt.WPID != cache.WayPoint.WPID) return false;

            }

            mgnCUdsGeoCacheList cache_list = mgnCUdsGeoCache.FindByCacheID(udsContext, mgnUds.IndexSeekType.Equal, cacheID);
            foreach (mgnCUdsGeoCache cc in cache_list)
            {
                if (cache == null) return false;
                if (cache.GCID != cc.GCID) return false;
            }

            return true;
        }

        /// <summary>
        /// search waypoint by name
        /// </summary>
        /// <param name="name">name to search</param>
        /// <param name="strict">search strict match</param>
        /// <returns>watpoint or null</returns>
        public static mgnCUdsWayPoint GetWaypointByName(mgnUdsContext udsContext, string name, bool strict)
        {
            // Strict mode scans every waypoint, compares lowercased names and skips unnamed
            // waypoints. The other branch asks the store's name index for an Equal seek and
            // returns its first hit.
            if (strict)
            {
                foreach (mgnCUdsWayPoint w in udsContext.WayPoint())
                {
                    if (!w.Name.IsNull() && name.ToLower() == ((string)w.Name).ToLower())
                        return w;
                }
            }
            else
            {
                mgnCUdsWayPointList wayPointList = mgnCUdsWayPoint.FindByName(udsContext, mgnUds.IndexSeekType.Equal, name);
                if (wayPointList.MoveNext())
                {
                    return wayPointList.Get();
                }
            }
            return null;
        }

        /// <summary>
        /// search route by Name
        /// </summary>
        /// <param name="name">Name to search</param>
        /// <returns>route or null</returns>
        public static mgnCUdsRoute GetRouteByName(mgnUdsContext udsContext, string name)
        {
            // Case-insensitive: the first route whose lowercased name equals the lowercased
            // argument is returned, and unnamed routes are skipped.
            foreach (mgnCUdsRoute rOle in udsContext.Route())
            {
                if (!rOle.Name.IsNull() && ((string)rOle.Name).ToLower() == name.ToLower())
                    return rOle;
            }
            return null;
        }

        /// <summary>
        /// search POI by Name
        /// </summary>
        /// <param name="name">name to search</param>
        /// <returns>POI or null</returns>
        public static mgnCUdsPOI GetPOIByName(mgnUdsContext udsContext, string name)
        {
            // Unlike the waypoint and route lookups, this compares the raw names with ==, so the
            // match is case-sensitive.
            foreach (mgnCUdsPOI pOle in udsContext.POI())
            {
                if ((string)pOle.Name == name)
                    return pOle;
            }
            return null;
        }

        /// <summary>
        /// search POI by Category and Name
        /// </summary>
        /// <param name="name">name to search</param>
        /// <returns>POI or null</returns>
        public static mgnCUdsPOI GetPOIByName(mgnUdsContext udsContext, string catName, string poiName)
        {
            // Each category whose name matches catName exactly is searched in turn, and the first
            // exact POI name match among its POIs is returned.
            foreach (mgnCUdsCategory cat in udsContext.Category())
            {
                if ((string)cat.Name == catName)
                {
                    foreach (mgnCUdsPOI pOle in cat.POI())
                    {
                        if ((string)pOle.Name == poiName)
                            return pOle;

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// find category by Name
        /// </summary>
        /// <param name="name">name to search</param>
        /// <returns>category or null</returns>
        public static mgnCUdsCategory GetCategoryByName(mgnUdsContext udsContext, string name)
        {
            // Case-insensitive, like GetRouteByName; GetDefaultCategoryName uses it to test each
            // candidate.
            foreach (mgnCUdsCategory cat in udsContext.Category())
            {
                // A category with a null name is skipped, like in the other lookups.
                if (!cat.Name.IsNull() && ((string)cat.Name).ToLower() == name.ToLower())
                    return cat;
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive and skips unnamed tracks; GetDefaultTrackName tests its candidates with
        /// it.
        /// </summary>
        public static mgnCUdsTrack GetTrackByName(mgnUdsContext udsContext, string name)
        {
            foreach (mgnCUdsTrack track in udsContext.Track())
            {
                if (!track.Name.IsNull() && ((string)track.Name).ToLower() == name.ToLower())
                    return track;
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive name comparison.
        /// </summary>
        public static mgnCUdsMultiMedia GetMediaByName(mgnUdsContext udsContext, string name)
        {
            foreach (mgnCUdsMultiMedia m in udsContext.MultiMedia())
            {
                if ((string)m.Name == name)
                    return m;
            }
            return null;
        }

        /// <summary>
        /// GetObject fills the new wrapper through ref and reports whether the ID was found; false
        /// gives null. The other ID lookups below follow the same pattern, each with its own type.
        /// </summary>
        public static mgnCUdsWayPoint GetWaypointByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsWayPoint wpt = new mgnCUdsWayPoint();
            if (udsContext.GetObject(id, ref wpt))
                return wpt;
            return null;
        }

        public static mgnCUdsGeoCache GetGeocacheByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsGeoCache gc = new mgnCUdsGeoCache();
            if (udsContext.GetObject(id, ref gc))
                return gc;
            return null;
        }

        public static mgnCUdsPOI GetPOIByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsPOI poi = new mgnCUdsPOI();
            if (udsContext.GetObject(id, ref poi))
                return poi;
            return null;
        }

        public static mgnCUdsRoute GetRouteByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsRoute route = new mgnCUdsRoute();
            if (udsContext.GetObject(id, ref route))
                return route;
            return null;
        }

        public static mgnCUdsTrack GetTrackByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsTrack track = new mgnCUdsTrack();
            if (udsContext.GetObject(id, ref track))
                return track;
            return null;
        }

        public static mgnCUdsMultiMedia GetMediaByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsMultiMedia media = new mgnCUdsMultiMedia();
            if (udsContext.GetObject(id, ref media))
                return media;
            return null;
        }

        public static mgnCUdsContact GetContactByID(mgnUdsContext udsContext, uint id)
        {
            mgnCUdsContact contact = new mgnCUdsContact();
            if (udsContext.GetObject(id, ref contact))
                return contact;
            return null;
        }

        /// <summary>
        /// Searches the address list of a GPX exchange object rather than a store context, using an
        /// exact, case-sensitive match; unnamed addresses are skipped.
        /// </summary>
        public static mgnCUdsAddress GetUdsAddressByName(mgnCUdsGpxExchange udsContext, string name)
        {
            mgnCUdsAddressList addrList = udsContext.Address();
            foreach (mgnCUdsAddress addr in addrList)
            {
                if (!addr.Name.IsNull() && (string)addr.Name == name)
                    return addr;
            }
            return null;
        }

        /// <summary>
        /// Tries the cache-ID index first and returns its first hit. Otherwise it treats cacheID as
        /// a waypoint name and returns the first geocache attached to the first such waypoint that
        /// has one, or null.
        /// </summary>
        public static mgnCUdsGeoCache GetGeocacheByCacheID(mgnUdsContext udsContext, string cacheID)
        {
            mgnCUdsGeoCacheList cache_list = mgnCUdsGeoCache.FindByCacheID(udsContext, mgnUds.IndexSeekType.Equal, cacheID);
            foreach (mgnCUdsGeoCache cache in cache_list)
            {
                return cache;
            }
            mgnCUdsWayPointList omList = mgnCUdsWayPoint.FindByName(udsContext, mgnUds.IndexSeekType.Equal, cacheID);
            foreach (mgnCUdsWayPoint wpt in omList)
            {
                foreach (mgnCUdsGeoCache cc in wpt.GeoCache())
                {
                    return cc;
                }
            }
            return null;
        }


        /// <summary>
        /// check if address is used by a one POI or geocache or contact
        /// </summary>
        /// <param name="address">address to check</param>
        /// <returns></returns>
        public static bool IsAddressUsed(mgnCUdsAddress address)
        {
            // Each MoveNext reports whether its related list has at least one entry, so the checks
            // stop at the first kind of user found.
            if (address.GeoCache().MoveNext()) return true;
            if (address.BusinessContacts().MoveNext()) return true;
            if (address.HomeContacts().MoveNext()) return true;
            if (address.OtherContacts().MoveNext()) return true;
            if (address.POI().MoveNext()) return true;
            return false;
        }

        /// <summary>
        /// determine if we should use a default name
        /// </summary>
        /// <param name="name">source name</param>
        /// <param name="defName">default name</param>
        /// <returns>true if name is matched to default name</returns>
        private static bool UseDefaultName(string name, string defName)
        {
            // Returns true for a null or empty name, and for defName followed only by digits,
            // including defName alone. Example with defName "X ": "X 12" and "X " give true, while
            // "X 1a" and "Y 3" give false.
            if (name == null || name.Length == 0) return true;
            if (name.StartsWith(defName))
            {
                string s = name.Substring(defName.Length);
                foreach (char c in s)
                {
                    if (!(c >= '0' && c <= '9'))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// get default waypoint name
        /// </summary>
        /// <param name="defName">default name (if not null, use it)</param>
        /// <param name="strict">true to search in all waypoints, otherwise search in Default World Waypoints</param>
        /// <returns>name</returns>
        public static string GetDefaultWPTName(mgnUdsContext udsContext, string defName, bool strict)
        {
            //if string contain automatic name
            if (UseDefaultName(defName, Resources.stringUDSWaypoint + " "))
                defName = Resources.stringUDSWaypoint;
            else
                if (GetWaypointByName(udsContext, defName, true) == null)
                    return defName;

            // Reaching this point means defName is either the automatic base name or a name
            // already taken. Candidates "defName 1", "defName 2" and so on are tried in order, and
            // the first free one is returned. Example: if "Home" and "Home 1" are taken, the
            // result is "Home 2".
            if (strict)
            {
                // Strict mode collects every waypoint name lowercased and with any coordinate
                // suffix removed, so a stored "home 2" followed by the 15-character suffix also
                // blocks "Home 2".
                List<string> waypointNameList = new List<string>();
                foreach (mgnCUdsWayPoint way in udsContext.WayPoint())
                {
                    if (!way.Name.IsNull())
                    {
                        string lowerName = ((string)way.Name).ToLower();
                        waypointNameList.Add(GetWaypointNameWithoutCoords(lowerName));
                    }
                }
                // BinarySearch needs the list sorted with the same default comparer it uses;
                // candidates are lowercased to match the stored names.
                waypointNameList.Sort();
                for (int i = 1; ; i++)
                {
                    string name = defName + " " + i.ToString();
                    if (waypointNameList.BinarySearch(name.ToLower()) < 0)
                        return name;
                }
            }
            else
            {
                // Non-strict mode asks the name index about each candidate and does not strip
                // coordinate suffixes.
                for (int i = 1; ; i++)
                {
                    string name = defName + " " + i.ToString();
                    mgnCUdsWayPointList omList = mgnCUdsWayPoint.FindByName(udsContext, mgnUds.IndexSeekType.Equal, name);
                    if (!omList.MoveNext())
                        return name;
                }
            }
        }

        /// <summary>
        /// Same scheme as GetDefaultWPTName. A null or automatic-looking name restarts from the
        /// route resource name, and an unused custom name is returned as it is. Otherwise " 1", "
        /// 2" and so on are appended until GetRouteByName finds nothing.
        /// </summary>
        public static string GetDefaultRouteName(mgnUdsContext udsContext, string defName)
        {
            //if string contain automatic name
            if (UseDefaultName(defName, Resources.stringUDSRoute + " "))
                defName = Resources.stringUDSRoute;
            else
                if (GetRouteByName(udsContext, defName) == null)
                    return defName;
            for (int i = 1; ; i++)
            {
                string name = defName + " " + i.ToString();
                if (GetRouteByName(udsContext, name) == null)
                    return name;
            }
        }

        /// <summary>
        /// Counts from 0 and appends the number with no space, so the first candidate is the
        /// category resource string followed directly by 0.
        /// </summary>
        public static string GetDefaultCategoryName(mgnUdsContext udsContext)
        {
            for (int i = 0; ; i++)
            {
                string name = Resources.stringUDSCategory + i.ToString();
                if (GetCategoryByName(udsContext, name) == null)
                    return name;
            }
        }

        /// <summary>
        /// Same as GetDefaultCategoryName but for POIs, whose lookup is case-sensitive, so a POI
        /// whose name differs only in case does not block a candidate.
        /// </summary>
        public static string GetDefaultPOIName(mgnUdsContext udsContext)
        {
            for (int i = 0; ; i++)
            {
                string name = Resources.stringUDSUserPOI + i.ToString();
                if (GetPOIByName(udsContext, name) == null)
                    return name; ;
            }
        }

        /// <summary>
        /// Only the first travel bug holding travelBugID decides. If it is travelBug itself (same
        /// TBID) the result is true, otherwise false. When no travel bug holds the reference the
        /// result is true, and a null travelBug rejects any holder.
        /// </summary>
        public static bool CheckTravelBugID(string travelBugID, mgnUdsContext udsContext, mgnCUdsTravelBug travelBug)
        {
            foreach (mgnCUdsTravelBug tb in udsContext.TravelBug())
            {
				if (!tb.TBReference.IsNull() && travelBugID == (string)tb.TBReference)
				{
                    if (travelBug != null && travelBug.TBID == tb.TBID)
                        return true;
                    return false;
				}
            }
            return true;
        }

        /// <summary>
        /// Candidates are "TB" plus i in uppercase hexadecimal: i = 10 gives "TBA" and i = 26 gives
        /// "TB1A". The first one that no travel bug holds is returned.
        /// </summary>
        public static string GetDefaultTBReference(mgnUdsContext udsContext)
        {
            for (int i = 1; ; i++)
            {
                string name = "TB" + string.Format("{0:X}", i);
                if (CheckTravelBugID(name, udsContext, null))
                    return name;
            }
        }

        /// <summary>
        /// Returns the smallest positive decimal string that no travel bug uses as its TBSID,
        /// scanning every travel bug again for each candidate.
        /// </summary>
        public static string GetDefaultTBSID(mgnUdsContext udsContext)
        {
            for (int i = 1; ; i++)
            {
                string name = i.ToString();
                bool found = false;
                udsContext.TravelBug();
                foreach (mgnCUdsTravelBug tb in udsContext.TravelBug())
                {
                    if (!tb.TBSID.IsNull() && name == (string)tb.TBSID)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return name;
            }
        }

        /// <summary>
        /// Returns the first of "VP1", "VP2" and so on that CheckCacheID reports unused, both as a
        /// waypoint name and as a cache ID.
        /// </summary>
        public static string GetDefaultGeocacheID(mgnUdsContext udsContext)
        {
            for (int i = 1; ; i++)
            {
                string name = "VP" + i.ToString();
                if (CheckCacheID(udsContext, name, null))
                    return name;
            }
        }

        /// <summary>
        /// Same search over plain decimal strings starting at 10000000.
        /// </summary>
        public static string GetDefaultGeocacheIDInt(mgnUdsContext udsContext)
        {
            for (int i = 10000000; ; i++)
            {
                string name = i.ToString();
                if (CheckCacheID(udsContext, name, null))
                    return name;
            }
        }


        /// <summary>
        /// True only for a non-null cache whose waypoint name starts with one of the three
        /// prefixes. The comparison is case-sensitive and uses the current culture, since it is the
        /// single-argument StartsWith.
        /// </summary>
        public static bool IsCacheEditable(mgnCUdsGeoCache cache)
        {
            if (cache != null)
            {
                if (((string)cache.WayPoint.Name).StartsWith("VP")
                    || ((string)cache.WayPoint.Name).StartsWith("CGC")
                    || ((string)cache.WayPoint.Name).StartsWith("MG")
                    )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Requires a waypoint name that begins with "GC" and a CacheID that int.Parse accepts,
        /// such as "12345". Any exception along the way, including a failed parse, is caught and
        /// gives false.
        /// </summary>
        public static bool CanPublishLog(mgnCUdsGeoCache cache)
        {
            try
            {
                string name = (string)cache.WayPoint.Name;
                string cacheId = (string)cache.CacheID;
                if (!name.StartsWith("GC")) return false;
                int.Parse(cacheId);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same scheme as GetDefaultRouteName, using the track resource name and GetTrackByName.
        /// </summary>
        public static string GetDefaultTrackName(mgnUdsContext udsContext, string defName)
        {
            //if string contain automatic name
            if (UseDefaultName(defName, Resources.stringUDSTrack + " "))
                defName = Resources.stringUDSTrack;
            else
                if (GetTrackByName(udsContext, defName) == null)
                    return defName;
            for (int i = 1; ; i++)
            {
                string name = defName + " " + i.ToString();
                if (GetTrackByName(udsContext, name) == null)
                    return name;
            }
        }

        /// <summary>
        /// Takes the display name that UserObjectHolder builds for the object, and uses the default
        /// via-point resource name when that name is null or empty.
        /// </summary>
        public static string GetViaPointName(mgnUdsObjectBaseRoot obj)
        {
            UserObjectHolder holder = new UserObjectHolder(obj);
            string name = holder.NameUI;
            if (name == null || name.Length == 0)
                name = Resources.DefaultViaPointName;
            return name;
        }

        #region Time functions
        /// <summary>
        /// Returns the newest non-null via point timestamp, or DateTime.MinValue when no via point
        /// has one.
        /// </summary>
        public static DateTime GetPointsListTime(mgnCUdsViaPointList viaPointsList)
        {
            DateTime time = DateTime.MinValue;
            foreach (mgnCUdsViaPoint vp in viaPointsList)
            {
                if (!vp.TimeStamp.IsNull() && vp.TimeStamp > time)
                {
                    time = vp.TimeStamp;
                }
            }
            return time;
        }

        /// <summary>
        /// Newest via point time across all segments, using GetPointsListTime for each; MinValue
        /// when the route has no timed via points.
        /// </summary>
        public static DateTime GetRouteTime(mgnCUdsRoute route)
        {
            DateTime time = DateTime.MinValue;
            foreach (mgnCUdsRouteSegment seg in route.RouteSegments())
            {
                DateTime segTime = GetPointsListTime(seg.ViaPoints());
                if (segTime > time) time = segTime;
            }
            return time;
        }

        /// <summary>
        /// Looks only at each segment's end point, so the result is the newest segment end time, or
        /// MinValue.
        /// </summary>
        public static DateTime GetTrackTime(mgnCUdsTrack track)
        {
            DateTime time = DateTime.MinValue;
            foreach (mgnCUdsTrackSegment trk in track.TrackSegments())
            {
                if (!trk.End.IsNull())
                {
                    if (!trk.End.TimeStamp.IsNull() && trk.End.TimeStamp > time)
                    {
                        time = trk.End.TimeStamp;
                    }
                }
            }
            return time;
        }
        #endregion

        #region Find functions
        /// <summary>
        /// find user data by name and/or some text
        /// </summary>
        /// <param name="searchText">source string</param>
        /// <param name="objectType">object type(WPT/POI/...) or MapEngine.UserDataType.Unknown</param>
        /// <returns>filtered and sorted objects list</returns>
        public static List<UserObjectHolder> Find(mgnUdsContext udsContext, MapEngine.UserDataType type,
            string searchText)
        {
            // lResult1 collects objects whose name starts with the first search term and lResult2
            // collects the other matches. Both are sorted by display name and lResult2 is
            // appended, so name hits lead the list.
            List<UserObjectHolder> lResult1 = new List<UserObjectHolder>();
            List<UserObjectHolder> lResult2 = new List<UserObjectHolder>();
            // Split keeps empty entries, and an empty term is contained in every field. An empty
            // searchText therefore gives a single empty term, and every named object matches it as
            // a name match.
            string[] subStrings = searchText.Split(new char[] { ' ', ',' });
            bool isNameMatch = false;

            mgnCUdsGeoCacheList gcList;
            mgnCUdsWayPointList wayPointList;
            mgnCUdsMultiMediaList mediaList;
            mgnCUdsRouteList routeList;
            mgnCUdsTrackList trackList;
            mgnCUdsPOIList poiList;
            
            // Each case walks one kind of object and runs its matcher. The matcher also sets
            // isNameMatch, which chooses the list the holder goes into.
            switch (type)
            {
                case MapEngine.UserDataType.Geocache://geocache
                    gcList = udsContext.GeoCache();
                    foreach (mgnCUdsGeoCache obj in gcList)
                    {
                        if (IsGeoCacheMatch(obj, subStrings, ref isNameMatch))
                            if (isNameMatch)
                                lResult1.Add(new UserObjectHolder(obj));
                            else
                                lResult2.Add(new UserObjectHolder(obj));
                    }
                    break;
                case MapEngine.UserDataType.Waypoint://waypoint
                    wayPointList = udsContext.WayPoint();
                    foreach (mgnCUdsWayPoint obj in wayPointList)
                    {
                        if (IsWayPointMatch(obj, subStrings, ref isNameMatch))
                            if (isNameMatch)
                                lResult1.Add(new UserObjectHolder(obj));
                            else
                                lResult2.Add(new UserObjectHolder(obj));
                    }
                    break;
                case MapEngine.UserDataType.Media://mediafile
                    mediaList = udsContext.MultiMedia();
                    foreach (mgnCUdsMultiMedia obj in mediaList)
                    {
                        if (IsMediaMatch(obj, subStrings, ref isNameMatch))
                            if (isNameMatch)
                                lResult1.Add(new UserObjectHolder(obj));
                            else
                                lResult2.Add(new UserObjectHolder(obj));
                    }
                    break;
                case MapEngine.UserDataType.Route://routes
                    routeList = udsContext.Route();
                    foreach (mgnCUdsRoute route in routeList)
                    {
                        if (IsRouteMatch(route, subStrings, ref isNameMatch))
                            if (isNameMatch)
                                lResult1.Add(new UserObjectHolder(route));
                            else
                                lResult2.Add(new UserObjectHolder(route));

                    }
                    break;
                case MapEngine.UserDataType.Track://tracks
                    trackList = udsContext.Track();
                    foreach (mgnCUdsTrack track in trackList)
                    {
                        if (IsTrackMatch(track, subStrings, ref isNameMatch))
                            if (isNameMatch)
                                lResult1.Add(new UserObjectHolder(track));
                            else
                                lResult2.Add(new UserObjectHolder(track));

                    }
                    break;
                case MapEngine.UserDataType.UserPOI://UserPOI
                    poiList = udsContext.POI();
                    foreach (mgnCUdsPOI poi in poiList)
                    {
                        if (IsPOIMatch(poi, subStrings, ref isNameMatch))
                            if (isNameMatch)
                                lResult1.Add(new UserObjectHolder(poi));
                            else
                                lResult2.Add(new UserObjectHolder(poi));

                    }
                    break;
                // Kinds without a case here return null, not an empty list.
                default:
                    return null;
            }
            
            UserObjectComparer comparer = new UserObjectComparer();
            
            lResult1.Sort(comparer);
            lResult2.Sort(comparer);

            lResult1.AddRange(lResult2);

            return lResult1;
        }

        /// <summary>
        /// find users POI by name and/or some text
        /// </summary>
        /// <param name="searchText">string to search</param>
        /// <param name="category">string category, .Length = 0, if search in all categories</param>
        /// <param name="maxQty">max count of displayed data</param>
        /// <param name="maxQtyReached">get true, if you can see only maxQty of data in result</param>
        /// <returns></returns>
        public static List<UserObjectHolder> FindUserPOIs(mgnUdsContext udsContext, string searchText, string category,
            MapEngine.MPoint center, double radius, int maxQty, ref bool maxQtyReached)
        {
            // Starts with all POIs. A category name, matched case-insensitively, narrows the
            // search to that category's POIs; an unknown category keeps the full list.
            mgnCUdsPOIList poiList = udsContext.POI(); ;
            string[] subStrings = searchText.Split(new char[] { ' ', ',' });
            List<UserObjectHolder> lResult1 = new List<UserObjectHolder>();
            List<UserObjectHolder> lResult2 = new List<UserObjectHolder>();
            maxQtyReached = false;

            if (category != null && category != "")
            {
                foreach (mgnCUdsCategory c in udsContext.Category())
                {
                    if (!c.Name.IsNull() && category.ToLower() == ((string)c.Name).ToLower())
                    {
                        poiList = c.POI();
                        break;
                    }
                }
            }

            if (poiList != null)
            {
                foreach (mgnCUdsPOI obj in poiList)
                {
                    // A positive radius keeps only POIs within radius of center, measured with the
                    // same negated latitude as the track code; zero or a negative radius turns the
                    // filter off.
                    if (radius > 0)
                    {
                        mgnCUdsGeoPoint gp = obj.GeoPoint;
                        double d = Calculations.GetIntervalLength(center.x, center.y, (double)gp.Longitude, -(double)gp.Latitude);
                        if (d > radius)
                            continue;
                    }

                    bool isNameMatch = false;
                    if (IsPOIMatch(obj, subStrings, ref isNameMatch))
                    {
                        // The limit is checked before adding, so maxQtyReached means at least one
                        // more match existed beyond maxQty. Example: maxQty 2 with three matches
                        // returns two and sets the flag; maxQty 0 returns nothing and flags the
                        // first match; a negative maxQty never equals the count, so there is no
                        // limit.
                        if ((lResult1.Count + lResult2.Count) == maxQty)
                        {
                            maxQtyReached = true;
                            break;
                        }

                        if (isNameMatch)
                            lResult1.Add(new UserObjectHolder(obj));
                        else
                            lResult2.Add(new UserObjectHolder(obj));
                    }
                }
            }

            // Sorting happens after the limit, so the POIs kept are the first matches in store
            // order, and only then ordered by name.
            UserObjectComparer comparer = new UserObjectComparer();
            lResult1.Sort(comparer);
            lResult2.Sort(comparer);
            lResult1.AddRange(lResult2);
            return lResult1;
        }
        #endregion

        #region Geocaches specific functions
        /// <summary>
        /// Only logs tagged "VPID" that have a type and a found date count. The date of the last
        /// one whose lowercased type is found it, needs maintenance or didn't find it wins, so
        /// store order decides; MinValue when none applies.
        /// </summary>
        public static DateTime GetFoundDate(mgnCUdsGeoCache cache)
        {
            DateTime date = DateTime.MinValue;
            foreach (mgnCUdsGeoCacheLog log in cache.Log())
            {
                if ((string)log.LogID != "VPID") continue;
                if (log.Type.IsNull()) continue;
                if (!log.FoundDate.IsNull())
                    switch (((string)log.Type).ToLower())
                    {
                        case "found it":
                        case "needs maintenance":
                        case "didn't find it":
                            date = log.FoundDate;
                            break;
                    }
            }
            return date;
        }

        /// <summary>
        /// User-level outcome, stored as the type string of the "VPID" log that SetFoundDate writes
        /// and GetFoundStatus reads back.
        /// </summary>
        public enum FoundStatus
        {
            NotAttempted,
            NotFound,
            NeedsMaintenance,
            Found
        }

        /// <summary>
        /// The last "VPID" log with a recognised type sets the status. Other types, such as "not
        /// attempted", leave the value from earlier logs, so a cache whose only such log says "not
        /// attempted" reads as NotAttempted.
        /// </summary>
        public static FoundStatus GetFoundStatus(mgnCUdsGeoCache cache)
        {
            FoundStatus found = FoundStatus.NotAttempted;

            foreach (mgnCUdsGeoCacheLog log in cache.Log())
            {
                if ((string)log.LogID != "VPID") continue;
                if (log.Type.IsNull()) continue;
                switch (((string)log.Type).ToLower())
                {
                    case "found it":
                        found = FoundStatus.Found;
                        break;
                    case "needs maintenance":
                        found = FoundStatus.NeedsMaintenance;
                        break;
                    case "didn't find it":
                        found = FoundStatus.NotFound;
                        break;
                }
            }

            return found;
        }

		/// <summary>
		/// Boolean form of GetFoundStatus: "found it" sets true and "didn't find it" resets it to
		/// false. Other types, needs maintenance included, leave the previous value.
		/// </summary>
		public static bool IsCacheFound(mgnCUdsGeoCache cache)
		{
			bool found = false;
			foreach (mgnCUdsGeoCacheLog log in cache.Log())
			{
				if ((string)log.LogID != "VPID") continue;
				if (log.Type.IsNull()) continue;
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

        #region cache description getter
        /// <summary>
        /// Repeatedly deletes the first case-insensitive "&lt;tag" together with everything up to
        /// the next "&gt;", and stops when none is left or the tag has no closing "&gt;". Matching
        /// is by prefix, so the tag "font" also removes "&lt;fonts...&gt;". Example: "&lt;FONT
        /// color=red&gt;Hi&lt;/font&gt;" with "font" and then "/font" becomes "Hi".
        /// </summary>
        private static string RemoveTag(string html, string tag)
        {
            while (true)
            {
                int start = html.IndexOf("<" + tag, StringComparison.InvariantCultureIgnoreCase);
                if (start < 0) break;
                int end = html.IndexOf(">", start);
                if (end <= start) break;
                html = html.Substring(0, start) + html.Substring(end + 1);
            }
            return html;
        }

        /// <summary>
        /// Builds display HTML from both descriptions: body and font tags are stripped from each,
        /// iframes are cut out of the long one, and the long one is cut off at its "Additional
        /// Waypoints" text.
        /// </summary>
        public static string GetCacheDescription(mgnCUdsGeoCache cache)
        {
            string sSD = "";
            string sLD = "";

            if (!cache.ShortDescription.IsNull())
            {
                sSD = cache.ShortDescription;
                sSD = RemoveTag(sSD, "body");
                sSD = RemoveTag(sSD, "/body");
                sSD = RemoveTag(sSD, "font");
                sSD = RemoveTag(sSD, "/font");
            }

            if (!cache.LongDescription.IsNull())
            {
                sLD = cache.LongDescription;
                int start = sLD.IndexOf("<iframe src=");
                while (start >= 0)
                {
                    // Each pass cuts from the first "<iframe src=" to just past the next
                    // "/iframe>" (8 characters) after it; an unclosed iframe ends the loop.
                    int end = sLD.IndexOf("/iframe>", start);
                    if (end < 0) break;
                    string str1 = sLD.Substring(0, start);
                    string str2 = sLD.Substring(end + 8);
                    sLD = str1 + str2;
                    start = sLD.IndexOf("<iframe src=");
                }

                sLD = RemoveTag(sLD, "body");
                sLD = RemoveTag(sLD, "/body");
                sLD = RemoveTag(sLD, "font");
                sLD = RemoveTag(sLD, "/font");
            }

            //need to remove the waypoints section if present
            int i = sLD.IndexOf("Additional Waypoints");
            // A match at index 0 leaves the text whole; only a heading found later truncates it.
            if (i > 0)
                sLD = sLD.Substring(0, i);

            // A description that is only a line break counts as empty, so it neither shows nor
            // triggers the separator.
            if (sSD == "\r\n")
                sSD = "";

            if (sLD == "\r\n")
                sLD = "";

            // The "<BR><P>" separator is added only when both parts contain text.
            if (sSD.Length > 0 && sLD.Length > 0)
                return sSD + "<BR><P>" + sLD;
            else
                return sSD + sLD;
        }
        #endregion

        /// <summary>
        /// set the found status and date of the cache in its own log
        /// </summary>
        public static void SetFoundDate(mgnCUdsGeoCache cache, mgnUdsContext udsContext, FoundStatus foundStatus, DateTime date)
        {
            // Nothing is written when both the status and the date equal what the existing logs
            // already give.
            FoundStatus cachedFoundStatus = GetFoundStatus(cache);

            if (cachedFoundStatus == foundStatus && date == GetFoundDate(cache))
                return; //unchanged

            // Also skips writing when the status stays NotAttempted or stays NotFound, even if the
            // date differs.
            if (cachedFoundStatus == FoundStatus.NotAttempted && foundStatus == FoundStatus.NotAttempted)
                return;
            if (cachedFoundStatus == FoundStatus.NotFound && foundStatus == FoundStatus.NotFound)
                return;

            mgnCUdsGeoCacheLog targetLog = null;

            // Reuses the last VPID log, the one the status is read from, so each cache keeps one
            // user status log instead of growing a new one on every change.
            foreach (mgnCUdsGeoCacheLog log in cache.Log()) //search for existing VP. log
            {
                if ((string)log.LogID != "VPID") continue;
                targetLog = log;
            }

            // When there is no "VPID" log yet, CreateLog(context, cache) builds one with the next
            // SeqNo, and its LogID is then replaced by "VPID".
            if (targetLog == null)
            {
                targetLog = CreateLog(udsContext, cache);
                targetLog.LogID = "VPID";
            }

            // GetFoundStatus and GetFoundDate compare these type strings in lowercase; "not
            // attempted" is written but neither of them recognises it.
            if (foundStatus == FoundStatus.NotFound)
                targetLog.Type = "didn't find it";
            if (foundStatus == FoundStatus.NotAttempted)
                targetLog.Type = "not attempted";
            if (foundStatus == FoundStatus.NeedsMaintenance)
                targetLog.Type = "needs maintenance";
            if (foundStatus == FoundStatus.Found)
                targetLog.Type = "found it";

            targetLog.FoundDate = date;
            // Write stores the new or changed log; CreateLog does not write.
            targetLog.Write();
        }

        /// <summary>
        /// Archived takes priority. A null Available flag counts as available, and only an explicit
        /// false gives the not-available text.
        /// </summary>
        public static string GetCacheAdditionalInfo(mgnCUdsGeoCache cache)
        {
            if (!cache.Archived.IsNull() && cache.Archived)
                return Resources.stringUDSGeocacheArchieved;
            if (cache.Available.IsNull() || cache.Available)
                return Resources.stringUDSGeocacheAvailbale;
            return Resources.stringUDSGeocacheNotAvailbale;
        }
        #endregion

        #region Logs file load functions
        /// <summary>
        /// Returns the smallest non-negative integer, as a string, that no log of the cache uses as
        /// its LogID. Example: LogIDs "0", "1" and "VPID" give "2".
        /// </summary>
        public static string GetDefaultLogID(mgnUdsContext context, mgnCUdsGeoCache cache)
        {
            for (int i = 0; ; i++)
            {
                bool found = false;
                foreach (mgnCUdsGeoCacheLog log in cache.Log())
                {
                    if ((string)log.LogID == i.ToString())
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return i.ToString();
            }
        }

        /// <summary>
        /// create log in geocache by log string
        /// </summary>
        /// <param name="logString">string
        /// CacheName,DateTime,LogType,Log
        /// </param>
        private static bool CreateLog(mgnUdsContext context, string logString)
        {
            try
            {
                // The line is split at every comma and needs at least four parts. The first part
                // goes to GetGeocacheByCacheID, so it may be a cache ID or a waypoint name.
                string[] sparts = logString.Split(new char[] { ',' });
                if (sparts.Length < 4) return false;
                string cacheName = sparts[0].Trim();

                mgnCUdsGeoCache cache = GetGeocacheByCacheID(context, cacheName);
                if (cache == null) return false;

                string sDate = sparts[1].Trim();
                // DateTime.Parse uses the current culture; a date it cannot parse throws, and the
                // catch returns false.
                DateTime date = DateTime.Parse(sDate);

                string logType = sparts[2].Trim();

                string log = "";
                // Parts from index 3 on are joined back with commas, so the log text may itself
                // contain commas.
                for (int i = 3; i < sparts.Length; i++)
                {
                    if (i == sparts.Length - 1)
                        log += sparts[i];
                    else
                        log += sparts[i] + ",";
                }
                log = log.Trim();
                // Drops the first and last character of the trimmed text, so the text field is
                // expected to be wrapped in one character at each end. A text shorter than two
                // characters throws, and the method returns false.
                log = log.Substring(1, log.Length - 2);

                // A log with the same found date, type and text already on the cache counts as a
                // duplicate and nothing is added, so loading the same file again adds no copies.
                foreach (mgnCUdsGeoCacheLog old_log in cache.Log())
                {
                    if (old_log.FoundDate == date &&
                        (string)old_log.Type == logType &&
                        (string)old_log.Text == log)
                        return false;
                }

                // CreateLog(context, cache) sets the sequence number and defaults; the fields set
                // here override them, and LogID "VPID" makes imported logs count in
                // GetFoundStatus.
                mgnCUdsGeoCacheLog newLog = CreateLog(context, cache);
                newLog.FoundDate = date;
                newLog.Type = logType;
                newLog.Text = log;
                newLog.LogID = "VPID";
                newLog.FinderText = "User";
                newLog.Write();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes each non-empty line of the file to CreateLog(context, string); lines it rejects
        /// are skipped without notice, and a missing file does nothing.
        /// </summary>
        public static void LoadLogsFromFile(mgnUdsContext context, string fileName)
        {
            if (!File.Exists(fileName)) return;
            StreamReader sr = new StreamReader(fileName);
            while (true)
            {
                string s = sr.ReadLine();
                if (s == null) return;

                if (s.Length == 0)
                    continue;

                CreateLog(context, s);
            }
        }

        /// <summary>
        /// Builds an unsaved log attached to cache. SeqNo is one above the largest existing SeqNo,
        /// LogID is the first free number from GetDefaultLogID, the type is "Found it", the date is
        /// now and FinderID is "-1". With no numbered logs, seqNo stays int.MinValue, so the new
        /// log gets int.MinValue + 1. The caller must call Write.
        /// </summary>
        public static mgnCUdsGeoCacheLog CreateLog(mgnUdsContext context, mgnCUdsGeoCache cache)
        {
            mgnCUdsGeoCacheLog newLog = new mgnCUdsGeoCacheLog(context);
            int seqNo = int.MinValue;
            foreach (mgnCUdsGeoCacheLog log in cache.Log())
            {
                if (!log.SeqNo.IsNull() && (int)log.SeqNo > seqNo)
                {
                    seqNo = (int)log.SeqNo;
                }
            }

            newLog.SeqNo = seqNo + 1;
            newLog.FinderID = "-1";
            newLog.LogID = GetDefaultLogID(context, cache);
            newLog.Type = "Found it";
            newLog.FoundDate = DateTime.Now;
            newLog.GeoCache = cache;
            return newLog;
        }

        public static void ConvertLogsFileToUnicode(string file)
        {
            if (!File.Exists(file)) return;

            // a file that already starts with a Unicode byte order mark is left as it is
            byte[] data;
            {
                // Only the first two bytes are read; files shorter than that are left as they are.
                BinaryReader br = new BinaryReader(File.Open(file, FileMode.Open));
                data = br.ReadBytes(2);
                br.Close();
            }
            if (data.Length < 2) return;

            // FF FE is the little-endian UTF-16 mark that Encoding.Unicode writes, so a file
            // converted here is recognised and skipped on later calls.
            if (data[0] == 0xFF && data[1] == 0xFE) return;

            // StreamReader uses a byte order mark when there is one and otherwise reads UTF-8. The
            // old file is then deleted, and the whole text is written back as UTF-16 with that
            // mark.
            StreamReader sr = new StreamReader(file);
            string items = sr.ReadToEnd();
            sr.Close();

            File.Delete(file);

            StreamWriter sw = new StreamWriter(file, false, System.Text.Encoding.Unicode);
            sw.Write(items);
            sw.Close();
        }
        #endregion

        #region Find by substrings
        /// <summary>
        /// check object to find substrings
        /// </summary>
        /// <param name="fields">object fields</param>
        /// <param name="request">substrings</param>
        /// <param name="isNameMatch">true, if name match the first substring</param>
        /// <returns>true, if all substrings have been found in all fields</returns>
        private static bool IsMatchObject(List<string> fields, List<string> request, ref bool isNameMatch)
        {
            // Field 0 is always the object's name. With no fields or no terms the result is false
            // and isNameMatch is left unchanged.
            if (fields.Count == 0 || request.Count == 0) return false;
            // isNameMatch ends true only when the lowercased name starts with the first term. A
            // name shorter than the term cannot match, which also keeps the Substring below in
            // range.
            isNameMatch = true;
            if (fields[0].Length < request[0].Length)
                isNameMatch = false;

            // Both lists are lowercased in place, which is why every caller passes a new copy of
            // the terms.
            for (int i = 0; i < fields.Count; i++)
                fields[i] = fields[i].ToLower();
            for (int i = 0; i < request.Count; i++)
                request[i] = request[i].ToLower();

            if (isNameMatch)
            {
                string CommonName = fields[0].Substring(0, request[0].Length);
                isNameMatch = (CommonName == request[0]);
            }

            // When the first term matched the name it is used up, and every remaining term must
            // appear in at least one field. Example: fields "Oak Hill" and "tree" with terms "oak"
            // and "tree" give true with isNameMatch. The single term "hill" also gives true,
            // without isNameMatch, because it occurs inside the name.
            int i0 = isNameMatch ? 1 : 0;

            //check all substrings
            for (int i = i0; i < request.Count; i++)
            {
                //find substring in all fields
                bool isFound = false;
                foreach (string t in fields)
                {
                    if (t.Contains(request[i]))
                    {
                        isFound = true;
                        break;
                    }
                }

                //if no
                if (!isFound)
                    return false;

                //if yes to all other searched substrings
            }
            return true;
        }

        /// <summary>
        /// The fields are the cache name first, then the waypoint name when there is one, the type,
        /// the container name from GeocacheLangHelper, the hint, the short description and the
        /// address parts. Any field can satisfy a term, but only the first can give a name match.
        /// </summary>
        public static bool IsGeoCacheMatch(mgnCUdsGeoCache obj, string[] substrings, ref bool isNameMatch)
        {
            List<string> fields = new List<string>();
            bool cachewaypoint = false;

            //name
            if (obj.CacheName.IsNull()) return false;
            fields.Add(obj.CacheName);

            //cachewaypoint
            if (!obj.WayPoint.Name.IsNull())//empty string currently becomes null, shouldn't happen
            {
                fields.Add(obj.WayPoint.Name);
                cachewaypoint = true;
            }

            //cachetype
            if (!obj.CacheType.IsNull())
            {
                fields.Add(obj.CacheType);
            }

            //database
            fields.Add(Geocaches.GeocacheLangHelper.Instance.CorrectContainerName(obj));

            //hint
            if (!obj.Hint.IsNull())
            {
                fields.Add(obj.Hint);
            }

            //short description
            if (!obj.ShortDescription.IsNull())
            {
                fields.Add(obj.ShortDescription);
            }

            //address
            if (!obj.Addresses.IsNull())
            {
                //country
                if (!obj.Addresses.Country.IsNull())
                {
                    fields.Add(obj.Addresses.Country);
                }

                //state
                if (!obj.Addresses.State.IsNull())
                {
                    fields.Add(obj.Addresses.State);
                }

                //city
                if (!obj.Addresses.City.IsNull())
                {
                    fields.Add(obj.Addresses.City);
                }

                //adress
                if (!obj.Addresses.Address.IsNull())
                {
                    fields.Add(obj.Addresses.Address);
                }

                //zipcode
                if (!obj.Addresses.ZipCode.IsNull())
                {
                    fields.Add(obj.Addresses.ZipCode);
                }

                //email
                if (!obj.Addresses.EMail.IsNull())
                {
                    fields.Add(obj.Addresses.EMail);
                }

                //address name
                if (!obj.Addresses.Name.IsNull())
                {
                    fields.Add(obj.Addresses.Name);
                }
            }

            //check everything out
            bool isMatch;
            isNameMatch = false;
            isMatch = IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);

            //if it has a waypoint, check again with first two fields reversed
            if (!isNameMatch)//otherwise we get duplicates
            {
                if (cachewaypoint)
                {
                    // Swapping the first two fields lets the waypoint name act as the name on the
                    // second try. Its result replaces the first one, and isNameMatch then refers
                    // to the waypoint name.
                    fields.Reverse(0, 2);
                    isMatch = IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);
                }
            }

            return isMatch;
        }

        /// <summary>
        /// Unnamed waypoints never match; the name, comment, description and symbol name are
        /// searched.
        /// </summary>
        private static bool IsWayPointMatch(mgnCUdsWayPoint obj, string[] substrings, ref bool isNameMatch)
        {
            List<string> fields;
            if (obj.Name.IsNull()) return false;

            fields = new List<string>();
            fields.Add(obj.Name);

            if (!obj.Comment.IsNull())
            {
                fields.Add(obj.Comment);
            }

            if (!obj.Description.IsNull())
            {
                fields.Add(obj.Description);
            }

            if (!obj.SymbolName.IsNull())
            {
                fields.Add(obj.SymbolName);
            }

            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);
        }

        /// <summary>
        /// Unnamed media never match; the name and MIME type are searched.
        /// </summary>
        private static bool IsMediaMatch(mgnCUdsMultiMedia obj, string[] substrings, ref bool isNameMatch)
        {
            List<string> fields;
            if (obj.Name.IsNull()) return false;

            fields = new List<string>();
            fields.Add(obj.Name);

            if (!obj.MimeType.IsNull())
            {
                fields.Add(obj.MimeType);
            }

            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);
        }

        /// <summary>
        /// Unnamed routes never match; the name, comment and description are searched.
        /// </summary>
        private static bool IsRouteMatch(mgnCUdsRoute obj, string[] substrings, ref bool isNameMatch)
        {
            List<string> fields;
            if (obj.Name.IsNull()) return false;

            fields = new List<string>();
            fields.Add(obj.Name);

            if (!obj.Comment.IsNull())
            {
                fields.Add(obj.Comment);
            }

            if (!obj.Description.IsNull())
            {
                fields.Add(obj.Description);
            }

            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);
        }

        /// <summary>
        /// Unnamed tracks never match; the name, comment and description are searched.
        /// </summary>
        private static bool IsTrackMatch(mgnCUdsTrack obj, string[] substrings, ref bool isNameMatch)
        {
            List<string> fields;
            if (obj.Name.IsNull()) return false;

            fields = new List<string>();
            fields.Add(obj.Name);

            if (!obj.Comment.IsNull())
            {
                fields.Add(obj.Comment);
            }

            if (!obj.Description.IsNull())
            {
                fields.Add(obj.Description);
            }

            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);
        }

        /// <summary>
        /// Unnamed POIs never match; the name, comment, description, URL and URL name are searched.
        /// </summary>
        private static bool IsPOIMatch(mgnCUdsPOI obj, string[] substrings, ref bool isNameMatch)
        {
            List<string> fields;
            if (obj.Name.IsNull()) return false;

            fields = new List<string>();
            fields.Add(obj.Name);

            if (!obj.Comment.IsNull())
            {
                fields.Add(obj.Comment);
            }

            if (!obj.Description.IsNull())
            {
                fields.Add(obj.Description);
            }

            if (!obj.URL.IsNull())
            {
                fields.Add(obj.URL);
            }

            if (!obj.UrlName.IsNull())
            {
                fields.Add(obj.UrlName);
            }

            return IsMatchObject(fields, new List<string>(substrings), ref isNameMatch);
        }
        #endregion

        #region Find in Contact's elements
        /// <summary>
        /// Joins the first, middle and last names with single spaces and skips null parts; if all
        /// are null the result is an empty string.
        /// </summary>
        public static string GetContactName(mgnCUdsContact contact)
        {
            string result = "";
            if (!contact.FirstName.IsNull())
                result += contact.FirstName;
            if (!contact.MiddleName.IsNull())
            {
                if (result.Length > 0) result += " ";
                result += contact.MiddleName;
            }

            if (!contact.LastName.IsNull())
            {
                if (result.Length > 0) result += " ";
                result += contact.LastName;
            }


            return result;
        }

        /// <summary>
        /// Joins the non-null, non-empty parts with ", " in the order address, street, city, state,
        /// zip code, country. Example: a city "A" and a country "B" alone give "A, B".
        /// </summary>
        public static string GetAddressString(mgnCUdsAddress address)
        {
            string result = "";
            if (!address.Address.IsNull() && (string)address.Address != "")
                result += (string)address.Address;
            if (!address.Street.IsNull() && (string)address.Street != "")
            {
                if (result.Length > 0) result += ", ";
                result += (string)address.Street;
            }
            if (!address.City.IsNull() && (string)address.City != "")
            {
                if (result.Length > 0) result += ", ";
                result += (string)address.City;
            }
            if (!address.State.IsNull() && (string)address.State != "")
            {
                if (result.Length > 0) result += ", ";
                result += (string)address.State;
            }
            if (!address.ZipCode.IsNull() && (string)address.ZipCode != "")
            {
                if (result.Length > 0) result += ", ";
                result += (string)address.ZipCode;
            }
            if (!address.Country.IsNull() && (string)address.Country != "")
            {
                if (result.Length > 0) result += ", ";
                result += (string)address.Country;
            }

            return result;
        }

        /// <summary>
        /// Returns the first non-empty formatted address among business, home and other, in that
        /// order.
        /// </summary>
        public static string GetContactAddress(mgnCUdsContact contact)
        {
            string result = "";
            if (!contact.BusinessAddress.IsNull())
                result = GetAddressString(contact.BusinessAddress);
            if (result.Length == 0 && !contact.HomeAddress.IsNull())
                result = GetAddressString(contact.HomeAddress);
            if (result.Length == 0 && !contact.OtherAddress.IsNull())
                result = GetAddressString(contact.OtherAddress);
            return result;
        }

        /// <summary>
        /// Same business, home, other order for the phone number; a null or empty value moves on to
        /// the next address.
        /// </summary>
        public static string GetContactPhone(mgnCUdsContact contact)
        {
            string result = "";
            if (!contact.BusinessAddress.IsNull())
                if (!contact.BusinessAddress.Phone.IsNull())
                    result = contact.BusinessAddress.Phone;
            if (result.Length == 0 && !contact.HomeAddress.IsNull())
                if (!contact.HomeAddress.Phone.IsNull())
                    result = contact.HomeAddress.Phone;
            if (result.Length == 0 && !contact.OtherAddress.IsNull())
                if (!contact.OtherAddress.Phone.IsNull())
                    result = contact.OtherAddress.Phone;

            return result;
        }

        /// <summary>
        /// As GetContactPhone, for the e-mail address.
        /// </summary>
        public static string GetContactEMail(mgnCUdsContact contact)
        {
            string result = "";
            if (!contact.BusinessAddress.IsNull())
                if (!contact.BusinessAddress.EMail.IsNull())
                    result = contact.BusinessAddress.EMail;
            if (result.Length == 0 && !contact.HomeAddress.IsNull())
                if (!contact.HomeAddress.EMail.IsNull())
                    result = contact.HomeAddress.EMail;
            if (result.Length == 0 && !contact.OtherAddress.IsNull())
                if (!contact.OtherAddress.EMail.IsNull())
                    result = contact.OtherAddress.EMail;

            return result;
        }

        /// <summary>
        /// As GetContactPhone, for the fax number.
        /// </summary>
        public static string GetContactFax(mgnCUdsContact contact)
        {
            string result = "";
            if (!contact.BusinessAddress.IsNull())
                if (!contact.BusinessAddress.Fax.IsNull())
                    result = contact.BusinessAddress.Fax;
            if (result.Length == 0 && !contact.HomeAddress.IsNull())
                if (!contact.HomeAddress.Fax.IsNull())
                    result = contact.HomeAddress.Fax;
            if (result.Length == 0 && !contact.OtherAddress.IsNull())
                if (!contact.OtherAddress.Fax.IsNull())
                    result = contact.OtherAddress.Fax;

            return result;
        }
        #endregion

        #region Misc functions

        /// <summary>
        /// Names every unnamed object and writes it at once. Waypoints not attached to a geocache,
        /// routes and tracks get numbered defaults, while every unnamed geocache gets the plain
        /// geocache resource string with no number.
        /// </summary>
        public static void CorrectObjectNames(mgnUdsContext context)
        {
            foreach (mgnCUdsWayPoint wpt in context.WayPoint())
            {
                if (!wpt.GeoCache().MoveNext())
                {
                    if (wpt.Name.IsNull())
                    {
                        // Passing null makes GetDefaultWPTName start from the waypoint resource
                        // name, and strict mode compares candidates against every waypoint name.
                        wpt.Name = GetDefaultWPTName(context, null, true);
                        wpt.Write();
                    }
                }
            }

            foreach (mgnCUdsGeoCache geoc in context.GeoCache())
            {
                if (geoc.CacheName.IsNull())
                {
                    geoc.CacheName = Resources.stringUDSGeocache;
                    geoc.Write();
                }
            }

            foreach (mgnCUdsRoute route in context.Route())
            {
                if (route.Name.IsNull())
                {
                    route.Name = GetDefaultRouteName(context, null);
                    route.Write();
                }
            }

            foreach (mgnCUdsTrack track in context.Track())
            {
                if (track.Name.IsNull())
                {
                    track.Name = GetDefaultTrackName(context, null);
                    track.Write();
                }
            }
        }

        /// <summary>
        /// Types without a case give an empty string.
        /// </summary>
        public static string GetUITypeName(MapEngine.UserDataType type)
        {
            switch (type)
            {
                case MapEngine.UserDataType.Geocache: return Resources.stringUDSGeocache;
                case MapEngine.UserDataType.Route: return Resources.stringUDSRoute;
                case MapEngine.UserDataType.Media: return Resources.stringUDSMultimedia;
                case MapEngine.UserDataType.Track: return Resources.stringUDSTrack;
                case MapEngine.UserDataType.Waypoint: return Resources.stringUDSWaypoint;
                case MapEngine.UserDataType.UserPOI: return Resources.stringUDSUserPOI;
                default: return "";
            }
        }

        /// <summary>
        /// Result: the cache name (empty if null), then " (", the ID label, " = ", the waypoint
        /// name and ")".
        /// </summary>
        public static string GetCacheNameWithID(mgnCUdsGeoCache cache)
        {
            string s = cache.CacheName.IsNull() ? "" : ((string)cache.CacheName);
            s += " (" + Resources.stringUDSGeocacheID + " = " + (string)cache.WayPoint.Name + ")";
            return s;
        }

        /// <summary>
        /// Encodes a position as 14 digits: latitude plus 90 and longitude plus 180, each
        /// multiplied by 10000, rounded and padded with leading zeros to 7 digits, latitude first.
        /// Example: lat 45.5 and lon -73.25 give 1355000 and 1067500, so "13550001067500"; lat 0
        /// gives 900000, padded to "0900000".
        /// </summary>
        private static string GetCoordStrForWaypointName(double lat, double lon)
        {
            int nLon = (int)Math.Round((180 + lon) * 10000);
            int nLat = (int)Math.Round((90 + lat) * 10000);

            string strLon = nLon.ToString();
            string strLat = nLat.ToString();

            string res = "";
            for (int i = 0; i < 7 - strLat.Length; i++)//wpt.Latitude < 0 cases covered because of '-'
            {
                res += "0";
            }
            res += strLat;

            for (int i = 0; i < 7 - strLon.Length; i++)
            {
                res += "0";
            }
            res += strLon;
            return res;
        }

        public static string AddCoordsToWaypointName(mgnCUdsWayPoint wpt)
        {
            // Appends "_" and the 14-digit code, a 15-character suffix that ContainsCoords
            // recognises.
            return (string)wpt.Name + "_" +
                   GetCoordStrForWaypointName((double)wpt.GeoPoint.Latitude, (double)wpt.GeoPoint.Longitude);
        }

        public static string AddCoordsToWaypointName(string wptName, double lat, double lon)
        {
            return wptName + "_" + GetCoordStrForWaypointName(lat, lon);
        }

        /// <summary>
        /// True only when the last underscore is exactly 15 characters from the end and the 14
        /// characters after it are all ASCII digits. A name shorter than 15 characters, or with its
        /// last underscore anywhere else, gives false.
        /// </summary>
        public static bool ContainsCoords(string name)
        {
            int indx = name.LastIndexOf('_');
            if (indx >= 0)
            {
                if (indx == name.Length - 15)
                {
                    string coords = name.Substring(indx + 1);
                    foreach (char c in coords)
                    {
                        if (c < '0' || c > '9')
                            return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the 14 digits after the underscore, or an empty string when the name has no
        /// valid suffix.
        /// </summary>
        public static string GetCoordsFromWaypointName(string name)
        {
            if (!ContainsCoords(name)) return "";
            return name.Substring(name.Length - 14);
        }

        /// <summary>
        /// Removes the underscore and the 14 digits; a name without a valid suffix is returned
        /// unchanged.
        /// </summary>
        public static string GetWaypointNameWithoutCoords(string name)
        {
            if (!ContainsCoords(name))
                return name;
            return name.Substring(0, name.Length - 15);
        }

        public static string GetWaypointNameWithoutCoords(mgnCUdsWayPoint wpt)
        {
            return GetWaypointNameWithoutCoords((string)wpt.Name);
        }
        #endregion

        #region Copy object functions

        /// <summary>
        /// Sort comparison that puts newer found dates first and logs without a found date last.
        /// Example: if X is newer than Y the result is -1, so X sorts first; if only X has no date
        /// the result is 1.
        /// </summary>
        public static int CompareLogs(mgnCUdsGeoCacheLog logX, mgnCUdsGeoCacheLog logY)
        {
            // Found-date of log entries
            if (logY.FoundDate.IsNull() && logX.FoundDate.IsNull())
            {
                return 0;
            }
            else if (logY.FoundDate.IsNull())
            {
                return -1;
            }
            else if (logX.FoundDate.IsNull())
            {
                return 1;
            }
            else if (logY.FoundDate < logX.FoundDate)
            {
                return -1;
            }
            else if (logY.FoundDate > logX.FoundDate)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Null or whitespace-only values compare as the empty string and so sort before any text.
        /// Other values are compared untrimmed with string.CompareTo, which depends on the current
        /// culture.
        /// </summary>
        public static int CompareUDSStrings(mgnUdsField<string> item1, mgnUdsField<string> item2)
        {
            string itemToCompare1 = "";
            string itemToCompare2 = "";
            if (!item1.IsNull())
            {
                if (((string)item1).Trim().Length > 0)
                    itemToCompare1 = (string)item1;
            }
            if (!item2.IsNull())
            {
                if (((string)item2).Trim().Length > 0)
                    itemToCompare2 = (string)item2;
            }

            return itemToCompare1.CompareTo(itemToCompare2);
        }

        #region GetStringRepresentationOfCachedData
        /// <summary>
        /// Adds a header/value pair for the symbol name and one for the comment when each is
        /// non-empty, so both lists must already exist; returns false only for null data.
        /// </summary>
        public static bool GetStringRepresentationOfCachedData(MapEngine.UDSCachedData cachedData, ref List<string> headers, ref List<string> values)
        {
            if (cachedData == null)
                return false;

            if (cachedData.SymbolName != "")
            {
                headers.Add(Resources.stringObjInfoType + " ");
                values.Add(cachedData.SymbolName);
            }

            if (cachedData.Comment != "")
            {
                headers.Add(Resources.stringObjInfoComment + " ");
                values.Add(cachedData.Comment);
            }

            return true;
        }
        #endregion

        /// <summary>
        /// create copy of route
        /// </summary>
        /// <param name="orig">original route</param>
        /// <returns>his copy</returns>
        public static mgnCUdsRoute CopyRoute(mgnUdsContext context, mgnCUdsRoute orig)
        {
            // Header fields are copied only when set, and the route is written before any segment
            // is built; each segment is then tied to it through copySeg.Route.
            mgnCUdsRoute copy = new mgnCUdsRoute(context);
            if (!orig.Name.IsNull())
                copy.Name = orig.Name;
            if (!orig.Comment.IsNull())
                copy.Comment = orig.Comment;
            if (!orig.Description.IsNull())
                copy.Description = orig.Description;
            if (!orig.Source.IsNull())
                copy.Source = orig.Source;

            copy.Write();

            mgnCUdsRouteSegmentList origRouteSegs = orig.RouteSegments();
            foreach (mgnCUdsRouteSegment origSeg in origRouteSegs)
            {
                mgnCUdsRouteSegment copySeg = new mgnCUdsRouteSegment(context);
                // Via points are copied one at a time into the new segment's sequence with
                // PushBack, which keeps their order.
                mgnCUdsViaPointSequence origList = origSeg.ViaPointList;
                mgnCUdsViaPointSequence copyList = copySeg.ViaPointList;

                foreach (mgnCUdsViaPoint origVia in origList)
                {
                    mgnCUdsViaPoint copyVia = new mgnCUdsViaPoint(context);
                    if (!origVia.TimeStamp.IsNull())
                        copyVia.TimeStamp = origVia.TimeStamp;
                    // A free via point, or one derived from a kind not handled below, gets a new
                    // geo point in the target context with the same coordinates.
                    if (origVia.DerivedFrom == null)
                    {
                        mgnCUdsGeoPoint origGp = origVia.GeoPoint;
                        mgnCUdsGeoPoint copyGp = new mgnCUdsGeoPoint(context);
                        copyGp.Latitude = origGp.Latitude;
                        copyGp.Longitude = origGp.Longitude;
                        copyVia.GeoPoint = copyGp;
                        origGp.Dispose();
                        copyGp.Dispose();
                    }
                    else if (origVia.DerivedFrom is mgnCUdsWayPoint)
                    {
                        mgnCUdsWayPoint origWpt = origVia.DerivedFrom as mgnCUdsWayPoint;
                        // Looks for an existing waypoint in the target context by name, most
                        // specific first: the name with the coordinate suffix, the name as stored,
                        // then the name with any suffix removed, all case-insensitive. Only when
                        // none exists is the waypoint copied, and the copy is named without the
                        // suffix.
                        string wptLowerName1 = GetWaypointNameWithoutCoords(origWpt);
                        string wptLowerName2 = (string)origWpt.Name;
                        string wptLowerName3 = AddCoordsToWaypointName(origWpt);
                        mgnCUdsWayPoint copyWpt = GetWaypointByName(context, wptLowerName3, true);
                        if (copyWpt == null)
                            copyWpt = GetWaypointByName(context, wptLowerName2, true);
                        if (copyWpt == null)
                            copyWpt = GetWaypointByName(context, wptLowerName1, true);
                        if (copyWpt == null)
                        {
                            copyWpt = UdsObjectCopy.Copy(context, origWpt);
                            copyWpt.Name = wptLowerName1;
                            copyWpt.Write();
                        }

                        copyVia.DerivedFrom = copyWpt;
                        copyVia.GeoPoint = copyWpt.GeoPoint;
                        copyWpt.Dispose();
                    }
                    else if (origVia.DerivedFrom is mgnCUdsGeoCache)
                    {
                        mgnCUdsGeoCache origCache = origVia.DerivedFrom as mgnCUdsGeoCache;
                        // A geocache is reused when GetGeocacheByCacheID finds one for the
                        // original's waypoint name, by cache ID or by waypoint name; otherwise it
                        // is copied and written.
                        mgnCUdsGeoCache copyCache = GetGeocacheByCacheID(context, (string)origCache.WayPoint.Name);
                        if (copyCache == null)
                        {
                            copyCache = UdsObjectCopy.Copy(context, origCache);
                            copyCache.Write();
                        }
                        copyVia.DerivedFrom = copyCache;
                        copyVia.GeoPoint = copyCache.WayPoint.GeoPoint;
                        copyCache.Dispose();
                    }
                    else
                    {
                        mgnCUdsGeoPoint origGp = origVia.GeoPoint;
                        mgnCUdsGeoPoint copyGp = new mgnCUdsGeoPoint(context);
                        copyGp.Latitude = origGp.Latitude;
                        copyGp.Longitude = origGp.Longitude;
                        copyVia.GeoPoint = copyGp;
                        origGp.Dispose();
                        copyGp.Dispose();
                    }

                    // Each wrapper is disposed once it has been pushed or linked; the segment is
                    // written only after all of its via points are in place.
                    copyList.PushBack(copyVia);
                    copyVia.Dispose();
                    origVia.Dispose();
                }
                copySeg.Route = copy;
                copySeg.Write();
                origList.Dispose();
                copyList.Dispose();
                origSeg.Dispose();
                copySeg.Dispose();
            }

            // Only the segment list wrapper is disposed here; the returned route object is left
            // undisposed for the caller.
            origRouteSegs.Dispose();
            return copy;
        }
        #endregion
    }
}
