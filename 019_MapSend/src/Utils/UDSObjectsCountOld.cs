/*
 * Counts waypoints, geocaches, tracks, routes and POIs in a UDS context in one constructor pass,
 * with one loop per kind. With onlyCheck, each loop stops at its first hit, so every count is 0 or
 * 1 and only says whether that kind is present. The static helpers use this mode to answer
 * presence questions without walking whole collections. Results are read through the count
 * properties and IsEmpty.
 */
namespace MapSend.Utils
{
    public struct UDSObjectsCountOld
    {
        public UDSObjectsCountOld(mgnUds.mgnUdsContext udsContext, bool onlyCheck)
        {
            waypoints = 0;
            foreach (mgnUds.mgnCUdsWayPoint waypoint in udsContext.WayPoint())
            {
                // A waypoint is counted only if its geocache enumeration yields nothing, so
                // waypoints tied to a geocache are not counted as waypoints.
                var waypointGeocaches = waypoint.GeoCache();
                if (!waypointGeocaches.MoveNext())
                {
                    ++waypoints;
                    // In check mode, the first plain waypoint is enough; a context whose waypoints
                    // all belong to geocaches still gives 0 here.
                    if (onlyCheck)
                    {
                        break;
                    }
                }
            }

            geocaches = 0;
            foreach (mgnUds.mgnCUdsGeoCache geocache in udsContext.GeoCache())
            {
                ++geocaches;
                if (onlyCheck)
                {
                    break;
                }
            }

            tracks = 0;
            foreach (mgnUds.mgnCUdsTrack track in udsContext.Track())
            {
                ++tracks;
                if (onlyCheck)
                {
                    break;
                }
            }

            routes = 0;
            foreach (mgnUds.mgnCUdsRoute route in udsContext.Route())
            {
                ++routes;
                if (onlyCheck)
                {
                    break;
                }
            }

            POIs = 0;
            foreach (mgnUds.mgnCUdsPOI poi in udsContext.POI())
            {
                ++POIs;
                if (onlyCheck)
                {
                    break;
                }
            }
        }

        public int CountOfWaypoints
        {
            get { return waypoints; }
        }

        public int CountOfGeocaches
        {
            get { return geocaches; }
        }

        public int CountOfTracks
        {
            get { return tracks; }
        }

        public int CountOfRoutes
        {
            get { return routes; }
        }

        public int CountOfPOIs
        {
            get { return POIs; }
        }

        /// <summary>
        /// True only when all five counts are zero.
        /// </summary>
        public bool IsEmpty
        {
            get { return waypoints == 0 && geocaches == 0 && routes == 0 && 
                         tracks == 0 && POIs == 0; }
        }

        public static bool AreAnyObjectsExist(mgnUds.mgnUdsContext udsContext)
        {
            // Check mode, so at most one object of each kind is visited.
            UDSObjectsCountOld countOld = new UDSObjectsCountOld(udsContext, true);
            return countOld.CountOfGeocaches > 0 || countOld.CountOfRoutes > 0 || countOld.CountOfTracks > 0 ||
                countOld.CountOfWaypoints > 0 || countOld.CountOfPOIs > 0;
        }

        /// <summary>
        /// Same check as AreAnyObjectsExist, but POIs are left out.
        /// </summary>
        public static bool AreOutdoorObjectsExist(mgnUds.mgnUdsContext udsContext)
        {
            UDSObjectsCountOld countOld = new UDSObjectsCountOld(udsContext, true);
            return countOld.CountOfGeocaches > 0 || countOld.CountOfRoutes > 0 || countOld.CountOfTracks > 0 ||
                countOld.CountOfWaypoints > 0;
        }

        public static bool ArePOIObjectsExist(mgnUds.mgnUdsContext udsContext)
        {
            UDSObjectsCountOld countOld = new UDSObjectsCountOld(udsContext, true);
            return countOld.CountOfPOIs > 0;
        }

        private int waypoints;
        private int geocaches;
        private int tracks;
        private int routes;
        private int POIs;
    }
}
