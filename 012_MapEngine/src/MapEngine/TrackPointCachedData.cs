/*
 * Holds one track point's coordinates, time and altitude, filled from either a user-data point or
 * a store point; both constructors refuse a point without coordinates.
 */
using System;
using mgnUds;
using UserObjectsBase;

namespace MapEngine
{
	public class TrackPointCachedData
	{
		public double lat;
		public double lon;
		public double altitude;
		public DateTime timeStamp;

		public TrackPointCachedData(TrackPoint point) // вызывается из кэша объектов, когда нужно иметь потомка кэшированного объекта (для GarminWindow в основном)
		{
			// double.MinValue marks a missing coordinate; such a point throws rather than being
			// stored.
			if(point.longitude != double.MinValue && point.latitude != double.MinValue)
			{
				lat = point.latitude;
				lon = point.longitude;
				timeStamp = point.timeStamp;
				altitude = point.elevation;
			}
			else
				throw new Exception();
		}

		public TrackPointCachedData(mgnCUdsTrackPoint point) // вызывается из rebuildGpg, когда нужно создать объект в кэше
		{
			mgnUdsField<double> lat, lon, ele;
			mgnUdsField<DateTime> timestamp;

			// A null coordinate throws, so TrackCachedData checks both before it constructs a
			// point.
			if(point.Longitude.IsNull() || point.Latitude.IsNull())
				throw new Exception();

			lat = point.Latitude;
			this.lat = (double)lat;
			lon = point.Longitude;
			this.lon = (double)lon;

			timestamp = point.TimeStamp;
			// A missing time becomes DateTime.MinValue.
			if(!timestamp.IsNull())
				this.timeStamp = (DateTime)point.TimeStamp;
			else
				this.timeStamp = DateTime.MinValue;
			// A missing altitude becomes int.MinValue, kept as a double.
			ele = point.Altitude;
			if(!ele.IsNull())
				this.altitude = (double)point.Altitude;
			else
				this.altitude = int.MinValue;
		}


		public TrackPointCachedData()
		{

		}
	}
}
