// Stands in for the engine's geodesy and elevation routines: the great-circle length between two
// points, and the elevation lookup of the topographic (DEM) data, which this machine lacks.
using System;

internal partial class Module1
{
	/// <summary>
	/// Great-circle (haversine) length in metres between (lat0, lon0) and (lat1, lon1), in degrees,
	/// on a sphere of MapEngine.Calculations.earthAverRadius.
	/// </summary>
	internal static double IntervalLength(double lat0, double lon0, double lat1, double lon1)
	{
		double rad = Math.PI / 180.0;
		double dLat = (lat1 - lat0) * rad;
		double dLon = (lon1 - lon0) * rad;
		double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
			Math.Cos(lat0 * rad) * Math.Cos(lat1 * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
		return 2.0 * MapEngine.Calculations.earthAverRadius * Math.Asin(Math.Min(1.0, Math.Sqrt(a)));
	}

	/// <summary>No topographic data is available here: 0 reports the lookup as failed.</summary>
	internal static unsafe int GetElevations(tag_GPOINT* points, int count, double* records)
	{
		return 0;
	}
}
