/*
 * Wraps at most one user data item and exposes it through one set of properties: a waypoint,
 * geocache, route or track held as userObject, or a media or address item. Constructors fill it
 * from a UserObjectsManager lookup by descriptor, from a list of web geocaches, or from an
 * existing object, and set dataType to match. Most properties test the typed views in a fixed
 * order and answer from the first non-null one. Otherwise they fall back to null, zero, an empty
 * string or double.MinValue. Map coordinates use longitude as x and negated latitude as y, in both
 * Position and WorldRect.
 */
using System;
using System.Collections.Generic;
using UserObjectsBase;
using MapEngine;

namespace MapSend.Utils
{
	/// <summary>
	/// Class encapsulates UDS objects. Provides additional functionality. Holds any user object - waypoint, geocache, route or track.
	/// </summary>
	public class UserObjectHolder : IDisposable
	{
		/// <summary>
		/// Holds UDS user object.
		/// </summary>
		private UserObject userObject;

		/// <summary>
		/// Holds UDS media object.
		/// </summary>
		private Media media;

		/// <summary>
		/// Holds UDS address object.
		/// </summary>
		private Address address;

		/// <summary>
		/// Type of the data.
		/// </summary>
		private UserDataType dataType = 0;

		/// <summary>
		/// Complex Ctor.
		/// </summary>
		/// <param name="userObjectsManager">Instance of UDS User Objects Manager.</param>
		/// <param name="objectDesc"/>
		public UserObjectHolder(UserObjectsManager userObjectsManager, UserObjectDesc objectDesc)
		{
			// dataType is set before the lookup, so it keeps the requested type even when the
			// lookup finds nothing and Initialized stays false.
			dataType = objectDesc.type;

			switch (objectDesc.type)
			{
				case UserDataType.Waypoint:
					{
						userObject = UDSAccess.GetWaypointByID(userObjectsManager, objectDesc.id);
					}
					break;

				case UserDataType.Geocache:
					{
						// Geocaches of any other origin are not looked up here and leave this
						// holder uninitialized; WebData geocaches are resolved by the constructor
						// that takes the regional list.
						if (objectDesc.orig == UserDataOrigin.LocalUDSData || objectDesc.orig == UserDataOrigin.RemoteUDSData)
						{
							userObject = UDSAccess.GetGeocacheByID(userObjectsManager, objectDesc.id);
						}					
					}
					break;

				case UserDataType.Route:
					{
						userObject = UDSAccess.GetRouteByID(userObjectsManager, objectDesc.id);
					}
					break;

				case UserDataType.Track:
					{
						userObject = UDSAccess.GetTrackByID(userObjectsManager, objectDesc.id);
					}
					break;

				case UserDataType.Media:
					{
						media = UDSAccess.GetMediaByID(userObjectsManager, objectDesc.id);
					}
					break;
			}
		}

		/// <summary>
		/// Complex Ctor.
		/// </summary>
		/// <param name="regionalCaches">List of regional geocaches.</param>
		/// <param name="objectDesc"/>
		public UserObjectHolder(List<Geocache> regionalCaches, UserObjectDesc objectDesc)
		{
			// Only web-origin descriptors are searched; any other returns early with dataType
			// still zero and nothing held.
			if (objectDesc.orig != UserDataOrigin.WebData)
				return;

			dataType = objectDesc.type;
			// A web descriptor of a non-geocache type keeps its dataType but holds nothing.
			if (dataType != UserDataType.Geocache)
				return;

			// A linear search by ID: the first match wins, and no match leaves the holder
			// uninitialized.
			foreach (Geocache o in regionalCaches)
			{
				if (o.ID == objectDesc.id)
				{
					userObject = o;
					break;
				}
			}
		}

		/// <summary>
		/// Complex Ctor.
		/// </summary>
		/// <param name="obj"></param>
		public UserObjectHolder(object obj)
		{
			// Tries the known types in order: a UserObject goes through Initialize, then Address,
			// then Media, and a RouteHolder2 is unwrapped to its Route; any other object leaves
			// every field null and dataType zero.
			UserObject uo = obj as UserObject;
			if (uo != null)
			{
				Initialize(uo);
				return;
			}

			address = obj as Address;
			if (address != null)
			{
				dataType = UserDataType.AddressBookContact;
				return;
			}

			media = obj as Media;
			if (media != null)
			{
				dataType = UserDataType.Media;
				return;
			}

			MapSend.Planner.RouteHolder2 rh = obj as MapSend.Planner.RouteHolder2;
			if (rh != null)
				Initialize(rh.Route);

		}

		/// <summary>
		/// Destructor
		/// </summary>
		~UserObjectHolder()
		{
			Dispose();
		}

		/// <summary>
		/// Only drops the references, after which Initialized is false; nothing is removed from the
		/// manager, which Delete does.
		/// </summary>
		public void Dispose()
		{
			userObject = null;
			media = null;
			address = null;
		}

		/// <summary>
		/// Initializes UserObjectHolder.
		/// </summary>
		/// <param name="obj"></param>
		private void Initialize(UserObject obj)
		{
			// The first matching type test decides dataType; a UserObject of none of these four
			// types is still held but leaves dataType unchanged.
			this.userObject = obj;
			
			if (this.userObject is Waypoint)
			{
				dataType = UserDataType.Waypoint;
			}
			else if (this.userObject is Geocache)
			{
				dataType = UserDataType.Geocache;
			}
			else if (this.userObject is Track)
			{
				dataType = UserDataType.Track;
			}
			else if (this.userObject is Route)
			{
				dataType = UserDataType.Route;
			}

		}

		/// <summary>
		/// Returns initialized or not.
		/// </summary>
		public bool Initialized
		{
			get
			{
				// True when any of the three references is set; a failed lookup or a Dispose call
				// makes it false.
				if (userObject != null)
					return true;

				if (media != null)
					return true;

				if (address != null)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Removes the held user object through the manager, then any media through the manager and
		/// any address through its own Delete; the return value is false on every path.
		/// </summary>
		public bool Delete(UserObjectsManager userObjectsManager)
		{
			userObjectsManager.DeleteUserObject(userObject);
			if (media != null)
				userObjectsManager.DeleteMedia(media);
			if (address != null)
				address.Delete();

			return false;
		}

		/// <summary>
		/// Gets UDS waypoint.
		/// </summary>
		public Waypoint Waypoint
		{
			get { return userObject as Waypoint; }
		}

		/// <summary>
		/// Gets UDS geocache.
		/// </summary>
		public Geocache Geocache
		{
			get { return userObject as Geocache; }
		}

		/// <summary>
		/// Gets UDS address.
		/// </summary>
		public Address Address
		{
			get { return address; }
		}

		/// <summary>
		/// Gets UDS route.
		/// </summary>
		public Route Route
		{
			get { return userObject as Route; }
		}

		/// <summary>
		/// Gets UDS track.
		/// </summary>
		public Track Track
		{
			get { return userObject as Track; }
		}

		/// <summary>
		/// Gets UDS media.
		/// </summary>
		public Media Media
		{
			get { return media; }
		}

		/// <summary>
		/// Gets UDS user object.
		/// </summary>
		public UserObject UserObject
		{
			get { return userObject; }
		}

		public UserObjectDesc ObjectDesc
		{
			get
			{
				// Builds a fresh descriptor from the first non-null view in this order, or null
				// when nothing is held.
				if (Waypoint != null)
					return new UserObjectDesc(Waypoint);
				else if (Geocache != null)
					return new UserObjectDesc(Geocache);
				else if (Route != null)
					return new UserObjectDesc(Route);
				else if (Track != null)
					return new UserObjectDesc(Track);
				else if (Media != null)
					return new UserObjectDesc(Media);
				else if (Address != null)
					return new UserObjectDesc(Address);

				return null;
			}
		}

		/// <summary>
		/// Gets media.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<Media> MediaList
		{
			get
			{
				// Media attached to a waypoint, geocache, route or track; null when the holder
				// wraps only a media item or address.
				if (userObject != null)
					return userObject.MediaList;
				
				return null;
			}
		}

		/// <summary>
		/// Gets or sets UDS key field.
		/// </summary>
		public string UDSKeyField
		{
			get
			{
				// The key is CacheID for geocaches and Name for the other three kinds; media and
				// addresses have none and yield null.
				if (Waypoint != null)
					return Waypoint.Name;
				else if (Geocache != null)
					return Geocache.CacheID;
				else if (Route != null)
					return Route.Name;
				else if (Track != null)
					return Track.Name;

				return null;
			}
			
			set
			{
				// Unlike the getter, which stops at the first match, every non-null view is
				// written.
				if (Waypoint != null)
					Waypoint.Name = value;
				
				if (Geocache != null)
					Geocache.CacheID = value;
				
				if (Route != null)
					Route.Name = value;
				
				if (Track != null)
					Track.Name = value;
			}
		}

		/// <summary>
		/// Gets UDS item name.
		/// </summary>
		public string Name
		{
			get
			{
				// Media are named by their path, and addresses by the contact name followed by the
				// address type in parentheses.
				if (userObject != null)
					return userObject.Name;
				else if (media != null)
					return media.path;
				else if (address != null)
					return address.ContactName + " (" + address.Type + ")";
				else
					return null;
			}
		}

		/// <summary>
		/// Gets UI item name.
		/// </summary>
		public string NameUI
		{
			get
			{
				// A waypoint shows its name without the coordinates part, followed by UrlName in
				// parentheses when UrlName is set and differs. For example, name A with UrlName B
				// gives "A (B)".
				if (Waypoint != null)
				{
					string name = UDSAccess.GetWaypointNameWithoutCoords(Waypoint);
					if (Waypoint.UrlName == "" || name == Waypoint.UrlName)
						return name;
					else
						return name + " (" + Waypoint.UrlName + ")";
				}
				else
					return Name;
			}
		}

		/// <summary>
		/// Gets UDS description field.
		/// </summary>
		public string Comment
		{
			get
			{
				if (Waypoint != null)
					return Waypoint.Comment;
				else if (Geocache != null)
					return Geocache.ShortDescription;
				else if (Route != null)
					return Route.Comment;
				else if (Track != null)
					return Track.Comment;
				else
					return null;
			}
		}

		/// <summary>
		/// Gets UDS symbol name.
		/// </summary>
		public string SymbolName(UserObjectsManager userObjectsManager)
		{
			// Found geocaches get a Found_ prefix, so type T yields Found_T. Media use their type
			// derived from the MIME type, and addresses use their contact's icon. Routes, tracks,
			// addresses without a contact and an empty holder give an empty string.
			if (Waypoint != null)
				return Waypoint.SymbolName;
			else if (Geocache != null)
			{
				if (UDSAccess.IsCacheFound(Geocache))
					return "Found_" + Geocache.GeocacheType;
				else
					return Geocache.GeocacheType;
			}
			else if (media != null)
			{
				return Multimedia.MediaUtils.GetMediaTypeByMime(media.type).ToString();
			}
			else if (address != null)
			{
				UserObjectsBase.Contact contact = userObjectsManager.GetContactByAddressID(address.ID);
				if (contact != null)
					return contact.Icon;
			}

			return "";
		}

		/// <summary>
		/// Gets UDS longitude.
		/// </summary>
		public double Longitude
		{
			get
			{
				// Only point-like objects have a longitude; routes, tracks, media and an empty
				// holder return double.MinValue.
				if (Waypoint != null)
					return Waypoint.Longitude;
				else if (Geocache != null)
					return Geocache.Longitude;
				else if (address != null)
					return address.Longitude;
				else
					return double.MinValue;
			}
		}

		/// <summary>
		/// Gets UDS latitude.
		/// </summary>
		public double Latitude
		{
			get
			{
				// Same fallback order and double.MinValue marker as Longitude.
				if (Waypoint != null)
					return Waypoint.Latitude;
				else if (Geocache != null)
					return Geocache.Latitude;
				else if (address != null)
					return address.Latitude;
				else
					return double.MinValue;
			}
		}

		/// <summary>
		/// Gets UDS elevation.
		/// </summary>
		public double Elevation
		{
			get
			{
				// Addresses are not consulted here, so they also return double.MinValue.
				if (Waypoint != null)
					return Waypoint.Elevation;
				else if (Geocache != null)
					return Geocache.Elevation;
				else
					return double.MinValue;
			}
		}

		/// <summary>
		/// Type of the data.
		/// </summary>
		public UserDataType Type
		{
			get { return dataType; }
		}

		/// <summary>
		/// Type name
		/// </summary>
		public string TypeName
		{
			get
			{
				// The lowercase enum name, so UserDataType.Track gives track.
				return dataType.ToString().ToLower();
			}
		}

		/// <summary>
		/// Gets position.
		/// </summary>
		public MPoint Position
		{
			get
			{
				// y is the negated latitude, matching the sign convention used by WorldRect.
				if (Waypoint != null)
					return new MPoint(Waypoint.Longitude, -Waypoint.Latitude);
				else if (Geocache != null)
					return new MPoint(Geocache.Longitude, -Geocache.Latitude);
				else if (Route != null)
				{
					// A route's position is the route point with the smallest
					// Calculations.GetIntervalLength to the centre of its bounding box. For
					// example, a box spanning x from 0 to 10 and y from -10 to 0 has centre
					// (5,-5). A route with no points keeps (-1000,-1000).
					MPoint pos = new MPoint(-1000, -1000);
					double min_distance = Double.MaxValue;

					MWorldRect wr = WorldRect;

					MPoint center = new MPoint((wr.x0 + wr.x1) / 2, (wr.y0 + wr.y1) / 2);
					foreach (RoutePoint rp in Route.RoutePoints)
					{
						double d = Calculations.GetIntervalLength(rp.Longitude, -rp.Latitude, center.x, center.y);
						if (d < min_distance)
						{
							min_distance = d;

							pos.x = rp.Longitude;
							pos.y = -rp.Latitude;
						}
					}
					return pos;
				}
				else if (Track != null)
				{
					// The same nearest-to-centre search as for routes, run over every point of
					// every segment.
					MPoint pos = new MPoint(-1000, -1000);
					double min_distance = Double.MaxValue;
				
					MWorldRect wr = WorldRect;
					
					MPoint center = new MPoint((wr.x0 + wr.x1) / 2, (wr.y0 + wr.y1) / 2);
					foreach (TrackSegment ts in Track.TrackSegments)
					{
						foreach (TrackPoint tp in ts.trackPoints)
						{
							double d = Calculations.GetIntervalLength(tp.longitude, -tp.latitude, center.x, center.y);
							if (d < min_distance)
							{
								min_distance = d;

								pos.x = tp.longitude;
								pos.y = -tp.latitude;
							}
						}
					}
					return pos;
				}
				else if (address != null)
					return new MPoint(address.Longitude, -address.Latitude);

				// (-1000,-1000) lies outside every longitude and latitude range, so it marks a
				// holder without a position.
				return new MPoint(-1000, -1000);
			}
		}

		/// <summary>
		/// Gets world rect.
		/// </summary>
		public MWorldRect WorldRect
		{
			get
			{
				// Starts inverted (x0 180, x1 -180, y0 90, y1 -90) so the first point overwrites
				// all four bounds; with no points, or for non-route, non-track items, this
				// inverted rectangle is returned.
				MWorldRect wr = new MWorldRect(180, 90, -180, -90);

				if (Route != null)
				{
					foreach (RoutePoint rp in Route.RoutePoints)
					{
						if (rp.Longitude < wr.x0)
							wr.x0 = rp.Longitude;
							
						if (rp.Longitude > wr.x1)
							wr.x1 = rp.Longitude;

						if (-rp.Latitude < wr.y0)
							wr.y0 = -rp.Latitude;

						if (-rp.Latitude > wr.y1)
							wr.y1 = -rp.Latitude;
					}
				}
				if (Track != null)
				{
					foreach (TrackSegment ts in Track.TrackSegments)
					{
						foreach (TrackPoint tp in ts.trackPoints)
						{
							if (tp.longitude < wr.x0)
								wr.x0 = tp.longitude;
							
							if (tp.longitude > wr.x1)
								wr.x1 = tp.longitude;

							if (-tp.latitude < wr.y0)
								wr.y0 = -tp.latitude;

							if (-tp.latitude > wr.y1)
								wr.y1 = -tp.latitude;
						}
					}
				}
				return wr;
			}
		}

		/// <summary>
		/// Gets UDS timestamp.
		/// </summary>
		public DateTime TimeStamp
		{
			get 
			{
				// Geocaches without a time get a fixed substitute date instead of
				// DateTime.MinValue; route time comes from UDSAccess, and media and addresses
				// return DateTime.MinValue.
				if (Waypoint != null)
					return Waypoint.time;
				else if (Geocache != null)
				{
					if (Geocache.time == DateTime.MinValue)
						return new DateTime(2000, 1, 1);

					return Geocache.time;
				}
				else if (Route != null)
					return UDSAccess.GetRouteTime(Route);
				else if (Track != null)
					return Track.TimeStamp;
				else
					return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Gets external URL.
		/// </summary>
		public string URL
		{
			get 
			{
				if (Waypoint != null)
					return Waypoint.Url;
				else if (Geocache != null)
					return Geocache.Url;

				return null;
			}
		}

		/// <summary>
		/// Obtains object info.
		/// </summary>
		/// <param name="headers"></param>
		/// <param name="values"></param>
		public void ObtainObjectInfo(ref List<string> headers, ref List<string> values)
		{
			// Both lists are replaced rather than appended to. The same index in headers and
			// values forms one row, and each header ends in a space so ToolTipText can join the
			// pairs directly.
			headers = new List<string>();
			values = new List<string>();
			
			if (Waypoint != null)
			{
				// Optional rows are added only when their text is non-empty or their time is not
				// DateTime.MinValue, so the number of rows varies by object.
				if (Waypoint.Comment != "")
				{
					headers.Add(Properties.Resources.stringObjInfoComment + " ");
					values.Add(Waypoint.Comment);
				}

				headers.Add(Properties.Resources.stringObjInfoType + " ");
				values.Add(Waypoint.SymbolName);
				if (Waypoint.time != DateTime.MinValue)
				{
					headers.Add(Properties.Resources.stringObjInfoCreated + " ");
					values.Add(Waypoint.time.ToString());
				}
			}
			else if (Geocache != null)
			{
				if (Geocache.WaypointName != "")
				{
					headers.Add(Properties.Resources.stringObjInfoCacheID + " ");
					values.Add(Geocache.WaypointName);
				}

				if (Geocache.GeocacheType != "")
				{
					headers.Add(Properties.Resources.stringObjInfoType + " ");
					values.Add(Geocache.GeocacheType);
				}

				if (Geocache.PlacedBy != "")
				{
					headers.Add(Properties.Resources.stringObjInfoPlacedBy + " ");
					values.Add(Geocache.PlacedBy);
				}

				if (Geocache.time != DateTime.MinValue)
				{
					headers.Add(Properties.Resources.stringObjInfoDatePlaced + " ");
					values.Add(Geocache.time.ToShortDateString());
				}
				
				headers.Add(Properties.Resources.stringObjInfoDifficulty + " ");
				values.Add(Geocache.Difficulty.ToString());
				
				headers.Add(Properties.Resources.stringObjInfoTerrain + " ");
				values.Add(Geocache.Terrain.ToString());
			}
			else if (Route != null)
			{
				if (Route.Comment != "")
				{
					headers.Add(Properties.Resources.stringObjInfoComment + " ");
					values.Add(Route.Comment);
				}

				int numStops;

				string fastestRouteType;
				
				string tourType;
				
				double TotalDist;

				DateTime time;
				
				TimeSpan TotalTime;

				// Fills stop count, route kinds, total distance, creation time and total time in
				// one call; only some of these are shown.
				UDSAccess.GetRouteInfo(Route, out numStops, out fastestRouteType, out tourType, out TotalDist, out time, out TotalTime);
				
				string time_string = "";
				// Whole days move into a localized prefix so the TimeSpan text shows only the
				// remainder. For example, 1 day 2:30:00 becomes the day count, the days word, then
				// 02:30:00.
				if (TotalTime.Days > 0)
				{
					time_string = TotalTime.Days + " " + Properties.Resources.stringTimeDays + " ";
					TotalTime = TotalTime.Subtract(new TimeSpan(TotalTime.Days, 0, 0, 0));
				}
				time_string += TotalTime.ToString();

				if (time != DateTime.MinValue)
				{
					headers.Add(Properties.Resources.stringObjInfoCreated + " ");
					values.Add(time.ToString());
				}
				
				headers.Add(Properties.Resources.stringObjInfoNumStops + " ");
				values.Add(numStops.ToString());

				headers.Add(Properties.Resources.stringObjInfoTotalDist + " ");
				values.Add(MapEngine.MeasureSystem.GetDistanceString(TotalDist));

				headers.Add(Properties.Resources.stringObjInfoTotalTime + " ");
				values.Add(time_string);
			}
			else if (Track != null)
			{
				if (Track.Comment != "")
				{
					headers.Add(Properties.Resources.stringObjInfoComment + " ");
					values.Add(Track.Comment);
				}

				MPoint stop_time_point;
				stop_time_point.x = stop_time_point.y = 0;

				double min_elev, max_elev;
				uint num_pauses;
				DateTime track_time;
				TimeSpan track_duration;
				MWorldRect world_rect;
				UDSAccess.GetTrackInfo(Track, stop_time_point, out min_elev, out max_elev, out num_pauses, out track_time, out track_duration, out world_rect);
				if (track_time != DateTime.MinValue)
				{
					headers.Add(Properties.Resources.stringObjInfoCreated + " ");
					values.Add(track_time.ToString());
				}

				headers.Add(Properties.Resources.stringObjInfoTotalLength + " ");
				values.Add(MapEngine.MeasureSystem.GetDistanceString(max_elev));
				
				string time_string = "";
				if (track_duration.Days > 0)
				{
					time_string = track_duration.Days + " " + Properties.Resources.stringTimeDays + " ";
					track_duration = track_duration.Subtract(new TimeSpan(track_duration.Days, 0, 0, 0));
				}
				// Milliseconds are subtracted so the duration prints without a fractional part.
				track_duration = track_duration.Subtract(new TimeSpan(0, 0, 0, 0, track_duration.Milliseconds));
				time_string += track_duration.ToString();
				
				headers.Add(Properties.Resources.stringObjInfoTotalTime + " ");
				values.Add(time_string);
			}
		}

		/// <summary>
		/// Gets tooltip text.
		/// </summary>
		public string ToolTipText
		{
			get
			{
				List<string> headers = null, values = null;
				string text = "";
				
				ObtainObjectInfo(ref headers, ref values);
				
				// Rows are joined as the header plus the tag-stripped, trimmed value, with a
				// newline between rows but none after the last.
				for (int i = 0; i < headers.Count; i++)
				{
					text += headers[i] + Common.RemoveTags(values[i]).Trim();
						

					if(headers.Count > i + 1)
						text += "\n";
				}

				return text;
			}
		}

		/// <summary>
		/// Gets UDS item ID.
		/// </summary>
		public uint ID
		{
			get
			{
				// Media, addresses and an empty holder yield 0.
				if (Waypoint != null)
					return Waypoint.ID;
				else if (Geocache != null)
					return Geocache.ID;
				else if (Route != null)
					return Route.ID;
				else if (Track != null)
					return Track.ID;

				return 0;
			}
		}

		/// <summary>
		/// Renames
		/// </summary>
		/// <param name="name"></param>
		public bool Rename(UserObjectsManager userObjectsManager, string name)
		{
			if (Waypoint != null)
			{
				// Any coordinates part of the current name is kept: a non-empty result is
				// re-attached after an underscore, so new name N with coordinates C becomes N_C.
				string coords = UDSAccess.GetCoordsFromWaypointName(Waypoint.Name);
				string new_name = name;

				if (coords != null && coords.Length > 0)
					new_name = name + "_" + coords;

				// The rename is refused with false when a waypoint with the resulting name already
				// exists.
				Waypoint obj = UDSAccess.GetWaypointByName(userObjectsManager, new_name);

				if (obj == null)
				{
					//Correct URL name.
					string wpt_name = UDSAccess.GetWaypointNameWithoutCoords(Waypoint);
					// UrlName follows the rename only when it was set and equalled the displayed
					// name, so a distinct UrlName is kept.
					if(Waypoint.UrlName != "" && Waypoint.Name != "" && wpt_name == Waypoint.UrlName)
						Waypoint.UrlName = name;

					Waypoint.Name = new_name;
					return true;
				}
			}
			else if (Geocache != null)
			{
				// Geocaches are renamed without a uniqueness check.
				Geocache.Name = name;
				return true;
			}
			else if (Route != null)
			{
				// Routes and tracks need unique names; an existing one with the new name makes
				// this return false.
				Route route = UDSAccess.GetRouteByName(userObjectsManager, name);
				if (route == null)
				{
					Route.Name = name;
					return true;
				}
			}
			else if (Track != null)
			{
				Track track = UDSAccess.GetTrackByName(userObjectsManager, name);
				if (track == null)
				{
					Track.Name = name;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks whether the object is valid or not.
		/// </summary>
		public bool IsValid(UserObjectsManager userObjectsManager)
		{
			// A held user object is valid only if it belongs to this exact manager instance, and
			// an address only if the manager still finds it by ID; a holder with only media is
			// never valid.
			if (userObject != null)
				return ReferenceEquals(userObject.UserObjectsManager, userObjectsManager);

			if (address != null && userObjectsManager.GetAddress(address.ID) != null)
				return true;

			return false;
		}

		public bool SetFolder(string folder)
		{
			// Writes Source on the first non-null view; media, addresses and an empty holder
			// return false.
			if (Waypoint != null)
			{
				Waypoint.Source = folder;
				return true;
			}
			else if (Geocache != null)
			{
				Geocache.Source = folder;
				return true;
			}
			else if (Route != null)
			{
				Route.Source = folder;
				return true;
			}
			else if (Track != null)
			{
				Track.Source = folder;
				return true;
			}

			return false;
		}

	}
}
