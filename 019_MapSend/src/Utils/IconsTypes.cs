/*
 * Static helpers that bring type strings on stored user data to the canonical names the icon
 * lookups use. Waypoint symbols are checked against a loaded waypoint icon list, and geocache
 * types and log types are normalised. The waypoint and geocache repairs run once per application
 * version through CorrectObjectsTypesForAutoUpdate. The remaining methods test whether a name is a
 * supported waypoint or geocache type or appears in the tritonIcons list.
 */
using System;
using System.Windows.Forms;

using UserObjectsBase;


namespace MapSend.Utils
{
	class IconsTypes
	{
		/// <summary>
		/// Lowercase names compared exactly by IsIconSupportedInTriton, so "Airport" does not
		/// match.
		/// </summary>
		private static string[] tritonIcons = {
			"aerial", "airport", "amusement park", "atm", "auto repair", "boating", "box", "buoy", "camping", 
			"crossed square", "exit ramp", "first aid", "fuel", "garden", "golf", "hotel", "house", "hunting/fishing",
			"large city", "lighthouse", "major city", "marina", "medium city", "museum", "nav aid", "obstruction", "park", 
			"resort", "restaurant", "rock", "rv service", "scuba", "shooting", "sight seeing", "small city", "sounding", 
			"sports arena", "tourist info", "truck service", "winery", "wreck", "zoo"
		};

		public static void CorrectWaypointsTypes(UserObjectsManager userObjectsManager, IconsImageList wptIcons)
		{
			foreach(Waypoint wpt in userObjectsManager.Waypoints)
			{
				if(wpt.SymbolName == "")
				{
					wpt.SymbolName = "Flag Orange";
				}
				else
				{
					string oldType = wpt.SymbolName;
					// An unknown symbol, like an empty one, becomes "Flag Orange"; a known one is
					// replaced by the key stored at its index, which may differ in spelling from
					// the old name.
					int index = wptIcons.GetImageIndex(oldType);
					if(index == -1)
					{
						wpt.SymbolName = "Flag Orange";
					}
					else
					{
						string newType = wptIcons.ImageList.Images.Keys[index];

						if(oldType != newType)
						{
							wpt.SymbolName = newType;
						}
					}
				}
			}
		}

		public static void CorrectObjectsTypesForAutoUpdate(UserObjectsManager userObjectsManager, MapSend.Discover.MyProfile myProfile,
			IconsImageList wptIcons)
		{
			// The version is recorded before repairing, so the repair runs once per version
			// change; later starts with the same version touch nothing.
			if(myProfile.LastVersion != MapSend.Utils.Common.ApplicationVersion)
			{
				myProfile.LastVersion = MapSend.Utils.Common.ApplicationVersion;
				CorrectCachesType(userObjectsManager);
				CorrectWaypointsTypes(userObjectsManager, wptIcons);
			}
		}

		public static void CorrectCachesType(UserObjectsManager userObjectsManager)
		{
			foreach(Geocache cache in userObjectsManager.Geocaches)
			{
				// Empty cache types become "Unknown Cache"; others are written back only when
				// normalisation changes them.
				if(cache.GeocacheType == "")
				{
					cache.GeocacheType = "Unknown Cache";
				}
				else
				{
					string oldType = cache.GeocacheType;
					string newType = UserObjectsBase.Utils.GetGeocacheType(oldType);
					if(oldType != newType)
					{
						cache.GeocacheType = newType;
					}
				}
			}
		}

		public static void CorrectLogType(GeocacheLog gcLog)
		{
			string type = gcLog.Type;
			// Matching ignores case and rewrites to one fixed spelling; "not found" and "note" are
			// aliases, and any unlisted type becomes "Write note".
			switch (type.ToLower())
			{
				case "archive (show)":
					gcLog.Type = "Archive (show)";
					break;
				case "attended":
					gcLog.Type = "Attended";
					break;
				case "didn't find it":
				case "not found":
					gcLog.Type = "Didn't find it";
					break;
				case "enable listing":
					gcLog.Type = "Enable Listing";
					break;
				case "found it":
					gcLog.Type = "Found it";
					break;
				case "needs archived":
					gcLog.Type = "Needs Archived";
					break;
				case "needs maintenance":
					gcLog.Type = "Needs Maintenance";
					break;
				case "owner maintenance":
					gcLog.Type = "Owner Maintenance";
					break;
				case "post reviewer note":
					gcLog.Type = "Post Reviewer Note";
					break;
				case "publish":
					gcLog.Type = "Publish";
					break;
				case "retract":
					gcLog.Type = "Retract";
					break;
				case "tb grabbed":
					gcLog.Type = "TB grabbed";
					break;
				case "tb placed":
					gcLog.Type = "TB placed";
					break;
				case "tb retrieved":
					gcLog.Type = "TB retrieved";
					break;
				case "temporarily disable listing":
					gcLog.Type = "Temporarily Disable Listing";
					break;
				case "update coordinates":
					gcLog.Type = "Update Coordinates";
					break;
				case "webcam photo taken":
					gcLog.Type = "Webcam Photo Taken";
					break;
				case "will attend":
					gcLog.Type = "Will attend";
					break;
				case "write note":
				case "note":
					gcLog.Type = "Write note";
					break;
				default:
					gcLog.Type = "Write note";
					break;
			}
		}


		#region corelation between triton and our icons

		public static bool IsIconSupportedInTriton(string icon)
		{
			foreach(string tritonIcon in tritonIcons)
			{
				if(tritonIcon == icon)
				{
					return true;
				}
			}
			return false;
		}


		#endregion corelation between triton and our icons

		public static bool IsWaypointTypeSupported(string type)
		{
			return (UserObjectsBase.Utils.GetWaypointType(type, false) != null);
		}

		public static bool IsGeocacheTypeSupported(string type)
		{
			string newType = UserObjectsBase.Utils.GetGeocacheType(type);

			// A type counts as supported when normalising it changes nothing but letter case.
			if(type.ToLower() == newType.ToLower())
			{
				return true;
			}

			return false;
		}

	}
}
