using System;
using System.Collections.Generic;
using MapSend.Utils;

namespace MapSend.Planner
{
	// Route virtual point
	// Andle Waypoints modifications application changes
	// Used ONLY for VANTAGE.WW embedded routes navigating and mantaining
	// id should be temporary unique (unique INSIDE route only)
	// It is NOT UDS id
	public class RouteVpt
	{
		public uint id; // for sorting

		public RouteGeoPoint geoPoint; //data

		public UserObjectHolder userObj; // everything else

		public int maneuverType = -1; // iff at buildPath implicitTurn segment flag set then maneuver type

		// time stamp
		public DateTime timeStamp = DateTime.Now;

		public RouteVpt()
		{
		}

		public RouteVpt(List<RouteVpt> segment)
		{
			id = ObtainTempID(segment);
		}

		/// <summary>
		/// Returns the smallest id that no point in the segment uses, so ids are unique only within
		/// that segment. Each call scans the whole segment once per candidate id.
		/// </summary>
		private uint ObtainTempID(List<RouteVpt> segment)
		{
			for(uint id = 0; id < UInt32.MaxValue; id++)
			{
				bool fFound = false;
				foreach(RouteVpt r in segment)
				{
					if(r.id == id)
					{
						fFound = true;
						break;
					}
				}
				if(fFound == false)
				{
					return id;
				}
			}
			// Reached only if every id below UInt32.MaxValue is taken, and then 0 is returned even
			// though it is already in use.
			return 0;
		}
	}
}
