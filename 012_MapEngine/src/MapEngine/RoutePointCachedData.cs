using mgnUds;
using UserObjectsBase;

namespace MapEngine
{
	public class RoutePointCachedData
	{
		public double lat;
		public double lon;

		public RoutePointCachedData(RoutePoint rtPoint) // вызывается из кэша объектов, когда нужно иметь потомка кэшированного объекта (для GarminWindow в основном)
		{
			lon = rtPoint.Longitude;
			lat = rtPoint.Latitude;
		}

		/// <summary>
		/// Casts the fields without a null check, so a via point with a null coordinate is not
		/// guarded here.
		/// </summary>
		public RoutePointCachedData(mgnCUdsViaPoint vpt) // вызывается из rebuildGpg, когда нужно создать объект в кэше
		{
			mgnUdsField<double> lon, lat;
			mgnCUdsGeoPoint point = vpt.GeoPoint;
			lon = point.Longitude;
			lat = point.Latitude;

			this.lon = (double)lon;
			this.lat = (double)lat;
		}

		public RoutePointCachedData()
		{
			
		}
	}
}
