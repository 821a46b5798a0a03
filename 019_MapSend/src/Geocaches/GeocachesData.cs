/*
 * Copies one geocache record into plain fields, turning null-marked text into null and missing
 * difficulty or terrain into -1, so callers never handle the record's null markers.
 */
using System;
using mgnUds;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    public class GeocachesData
    {
        public string cacheType;
        public string cacheName;
        public string shortDescription;
        public string longDescription;
        public string hint;
        public string containerName;
        
        public double latitude;
        public double longitude;

        /// <summary>
        /// -1 means the record had no rating; the constructor overwrites both defaults in every
        /// case.
        /// </summary>
        public double difficulty = -1;
        public double terrain = -1;        

        public DateTime datePlaced;

        
        public GeocachesData(mgnCUdsGeoCache geoCache)
        {
            cacheType = (string)(geoCache.CacheType.IsNull() ? (string)null : geoCache.CacheType);
            cacheName = (string)(geoCache.CacheName.IsNull() ? (string)null : geoCache.CacheName);
            shortDescription = (string)(geoCache.ShortDescription.IsNull() ? (string)null : geoCache.ShortDescription);
            longDescription = (string)(geoCache.LongDescription.IsNull() ? (string)null : geoCache.LongDescription);
            hint = (string)(geoCache.Hint.IsNull() ? (string)null : geoCache.Hint);
            // The container name is taken from the language helper, not read straight from the
            // record.
            containerName = Geocaches.GeocacheLangHelper.Instance.CorrectContainerName(geoCache);

            // Coordinates are read with no null check, so the record must carry a waypoint with a
            // point.
            latitude = (double)geoCache.WayPoint.GeoPoint.Latitude;
            longitude = (double)geoCache.WayPoint.GeoPoint.Longitude;

            difficulty = (double)(geoCache.Difficulty.IsNull() ? -1 : geoCache.Difficulty);
            terrain = (double)(geoCache.Terrain.IsNull() ? -1 : geoCache.Terrain);

            // Without a waypoint timestamp the current local time is used, so datePlaced is always
            // set.
            datePlaced = geoCache.WayPoint.TimeStamp.IsNull() ? DateTime.Now :  (DateTime)geoCache.WayPoint.TimeStamp;
        }
    }
}
