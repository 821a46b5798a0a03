// Stands in for the engine's magnetic variation routine (a model of the earth's magnetic field):
// here the dipole part of the field (the IGRF 2020 coefficients of degree 1), whose horizontal
// direction runs along the great circle to the geomagnetic north pole. The finer terms of the
// field, worth a few degrees and more in places, are left out.
using System;

namespace MapEngine
{
	public static class MagVar
	{
		/// <summary>IGRF-13 Gauss coefficients of degree 1 for 2020, in nT.</summary>
		private const double g10 = -29404.8, g11 = -1450.9, h11 = 4652.5;

		/// <summary>
		/// What is added to a true bearing to give the magnetic one, in degrees, at a map point
		/// (x longitude, y minus latitude): minus the declination, so positive where the compass
		/// points west of true north.
		/// </summary>
		public static double GetMagVar(MPoint point)
		{
			double rad = Math.PI / 180;
			double b0 = Math.Sqrt(g10 * g10 + g11 * g11 + h11 * h11);
			double poleLat = Math.Asin(-g10 / b0);
			double poleLon = Math.Atan2(-h11, -g11);
			double lat = -point.y * rad;
			double dLon = poleLon - point.x * rad;
			double declination = Math.Atan2(Math.Sin(dLon) * Math.Cos(poleLat),
				Math.Cos(lat) * Math.Sin(poleLat) - Math.Sin(lat) * Math.Cos(poleLat) * Math.Cos(dLon));
			return -declination / rad;
		}
	}
}
