using System;
using System.Collections.Generic;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.Geocaches
{
	/// <summary>
	/// Maps each "GC" geocache code to the waypoints whose names, without coordinates, end with the
	/// code minus its prefix. Names are stored reversed, so the suffix match becomes a prefix match
	/// in a sorted list.
	/// </summary>
	public class ChildWaypointsMan
	{
		MapSendContext mapsendContext;
		// reversed waypoint name without coordinates in the key
		// and waypoint ID in the value
		Dictionary<string, uint> wptsMap = new Dictionary<string, uint>();
		// ordered list of recomposed waypoints names
		List<string> specWptsList = new List<string>();
		// list of geocache codes
		List<string> geocachesCodes = new List<string>();
		// map where key contains geocache code and value list of wpt IDs 
		Dictionary<string, List<uint>> geocachesWithWptsMap = new Dictionary<string, List<uint>>();


		bool isDataProcessed;

		public ChildWaypointsMan(MapSendContext context)
		{
			mapsendContext = context;
			mapsendContext.UserDataChanged += OnUserDataChanged;
		}

		public static bool IsChildWaypoint(Waypoint wpt)
		{
			return (wpt.Url.ToLower().IndexOf("geocaching.com") != -1);
		}

		public bool IsInitialized
		{
			get { return isDataProcessed; }
		}

		public void Clear()
		{
			specWptsList.Clear();
			wptsMap.Clear();
			geocachesCodes.Clear();
			geocachesWithWptsMap.Clear();
		}

		public void FindChildWaypoints()
		{
			Clear();

			foreach (Waypoint wp in mapsendContext.UserObjectsManager.Waypoints)
			{
				string nameWithoutCoords = UDSAccess.GetWaypointNameWithoutCoords(wp.Name);
				string specName = GetReversedString(nameWithoutCoords);
				try
				{
					// When two reversed names are the same, the first waypoint's ID is kept.
					if (!wptsMap.ContainsKey(specName))
					{
						wptsMap.Add(specName, wp.ID);
						specWptsList.Add(specName);
					}
				}
				catch
				{
				}
			}

			foreach (Geocache geocache in mapsendContext.UserObjectsManager.Geocaches)
			{
				try
				{
					// Only geocaches whose CacheID parses as an Int32 are linked.
					Int32.Parse(geocache.CacheID);
				}
				catch
				{
					continue;
				}
				try
				{
					geocachesCodes.Add(geocache.WaypointName);
				}
				catch
				{
				}
			}

			specWptsList.Sort();

			foreach (string code in geocachesCodes)
			{
				if (geocachesWithWptsMap.ContainsKey(code))
				{
					continue;
				}
				if (code.Length <= 2 || !code.StartsWith("GC"))
				{
					continue;
				}

				List<uint> tmpList = new List<uint>();

				string codeWithoutPrefix = code.Substring(2);
				string reversedCode = GetReversedString(codeWithoutPrefix);

				SpecStringComparer spsc = new SpecStringComparer();
				// The comparer cuts each name to the length of reversedCode, so every name
				// starting with reversedCode compares equal (a shorter name, such as a waypoint
				// "1" or "B1", does not). BinarySearch lands on one of them, and both
				// neighbouring runs are then scanned. For example, GC12AB becomes "BA21" and
				// matches "BA21YX".
				int index = specWptsList.BinarySearch(reversedCode, spsc);
				if (index >= 0)
				{
					tmpList.Add(wptsMap[specWptsList[index]]);
					for (int i = index - 1; i >= 0; i--)
					{
						if (!specWptsList[i].StartsWith(reversedCode))
						{
							break;
						}
						tmpList.Add(wptsMap[specWptsList[i]]);
					}
					for (int i = index + 1; i < specWptsList.Count; i++)
					{
						if (!specWptsList[i].StartsWith(reversedCode))
						{
							break;
						}
						tmpList.Add(wptsMap[specWptsList[i]]);
					}
				}

				geocachesWithWptsMap.Add(code, tmpList);
			}
			isDataProcessed = true;
		}

		public List<uint> GetChildWaypoints(string GCCode)
		{
			// Returns null until FindChildWaypoints has run since the last user data change, and
			// also for unknown codes.
			if (!isDataProcessed)
			{
				return null;
			}
			if (geocachesWithWptsMap.ContainsKey(GCCode))
			{
				return geocachesWithWptsMap[GCCode];
			}
			return null;
		}

		private string GetReversedString(string str)
		{
			string returnStr = "";
			char[] chars = str.ToCharArray();
			int length = str.Length;
			for (int i = length - 1; i >= 0; i--)
			{
				returnStr += chars[i];
			}
			return returnStr;
		}

		private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
		{
			// Only marks the data as stale. The maps keep their old contents until the next
			// FindChildWaypoints.
			isDataProcessed = false;
		}

		private class SpecStringComparer : IComparer<string>
		{
			#region IComparer<string> Members

			// BinarySearch passes the list's name as x and the searched code as y.
			public int Compare(string x, string y)
			{
				int min = Math.Min(x.Length, y.Length);
				string xStr = x.Substring(0, min);
				return xStr.CompareTo(y);
			}

			#endregion
		}
	}
}
