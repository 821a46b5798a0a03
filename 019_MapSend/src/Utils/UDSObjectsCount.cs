/*
 * Counts the user objects of each kind by enumerating the manager's collections. In check mode
 * each count stops at 1, so the counts only show whether any object of that kind exists. The
 * static helpers build a check-mode count and test the relevant counts. Full counting enumerates
 * every collection to the end.
 */
namespace MapSend.Utils
{
    public struct UDSObjectsCount
    {
        /// <summary>
        /// Check mode is enough here, because only whether each count is above zero matters.
        /// </summary>
        public static bool AreAnyObjectsExist(UserObjectsBase.UserObjectsManager userObjectsManager)
        {
            UDSObjectsCount objCount = new UDSObjectsCount(userObjectsManager, true);
            return objCount.CountOfGeocaches > 0 ||
                objCount.CountOfRoutes > 0 ||
                objCount.CountOfTracks > 0 ||
                objCount.CountOfWaypoints > 0 ||
                objCount.CountOfPOIs > 0;
        }

        /// <summary>
        /// Geocaches, routes, tracks and waypoints are the kinds tested.
        /// </summary>
        public static bool AreOutdoorObjectsExist(UserObjectsBase.UserObjectsManager userObjectsManager, mgnUds.mgnUdsContext udsContext)
        {
            UDSObjectsCount objCount = new UDSObjectsCount(userObjectsManager, true);
            return objCount.CountOfGeocaches > 0 ||
                objCount.CountOfRoutes > 0 ||
                objCount.CountOfTracks > 0 ||
                objCount.CountOfWaypoints > 0;
        }

        public static bool ArePOIObjectsExist(UserObjectsBase.UserObjectsManager userObjectsManager, mgnUds.mgnUdsContext udsContext)
        {
            UDSObjectsCount objCount = new UDSObjectsCount(userObjectsManager, true);
                return objCount.CountOfPOIs > 0;
        }

        private int waypoints;
        private int geocaches;
        private int tracks;
        private int routes;
        private int POIs;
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

        public bool IsEmpty
        {
            // True only when every counter is zero.
            get { return waypoints == 0 && geocaches == 0 && routes == 0 && tracks == 0 && POIs == 0; }
        }

        /// <summary>
        /// When onlyCheck is true, each loop stops after the first item, so every count is 0 or 1.
        /// When it is false, every item in each collection is counted.
        /// </summary>
        public UDSObjectsCount(UserObjectsBase.UserObjectsManager userObjectsManager, bool onlyCheck)
        {
          waypoints = 0;
          foreach (var i in userObjectsManager.Waypoints)
          {
            waypoints++;
            if (onlyCheck)
              break;
          }
          geocaches = 0;
          foreach (var i in userObjectsManager.Geocaches)
          {
            geocaches++;
            if (onlyCheck)
              break;
          }
          tracks = 0;
          foreach (var i in userObjectsManager.Tracks)
          {
            tracks++;
            if (onlyCheck)
              break;
          }
          routes = 0;
          foreach (var i in userObjectsManager.Routes)
          {
            routes++;
            if (onlyCheck)
              break;
          }
          POIs = 0;
        }
    }
}
