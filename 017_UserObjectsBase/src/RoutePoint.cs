/*
 * Models a route point that either stands alone with its own latitude, longitude and elevation, or
 * is tied to an Address, Geocache or Waypoint whose route-point list includes it. When tied, the
 * coordinate getters read the linked object in the order address, geocache, waypoint. The setters
 * write to every linked object and to the local fields. Links are kept two-way: constructors and
 * the Assign methods call the other side's AddRoutePoint, and unlinking goes through
 * DeleteRoutePoint. Points convert to and from GPXRoutePoint and .NET serialization, with ids from
 * a static counter.
 */
using System;
using System.Xml;
using GPXParser;

namespace UserObjectsBase
{
	[Serializable]
	public class RoutePoint : System.Runtime.Serialization.ISerializable
	{
		public uint id;
		/// <summary>
		/// The MinValue initial values mark a field as never set.
		/// </summary>
		public DateTime timeStamp = DateTime.MinValue;
		public int maneuverType = Int32.MinValue;
		private double latitude = Double.MinValue, longitude = Double.MinValue, elevation = Double.MinValue;

		internal Address address;
		internal Geocache geocache;
		internal Waypoint waypoint;

		/// <summary>
		/// Shared id counter; deserialization moves it past any stored id.
		/// </summary>
		private static uint newId;

		// Must have lat/lon.
		public RoutePoint(double latitude, double longitude)
		{
			this.id = newId++;
			this.latitude = latitude;
			this.longitude = longitude;
		}

		/// <summary>
		/// Each linked object is cloned rather than shared, and the new point adds itself directly
		/// to the clone's routePoints list.
		/// </summary>
		public RoutePoint(RoutePoint other)
		{
			this.id = newId++;
			this.longitude = other.longitude;
			this.latitude = other.latitude;
			this.elevation = other.elevation;
			this.timeStamp = other.timeStamp;
			this.maneuverType = other.maneuverType;
			if (other.address != null)
			{
				address = new Address(other.address);
				address.routePoints.Add(this);
			}
			if (other.geocache != null)
			{
				geocache = new Geocache(other.geocache);
				geocache.routePoints.Add(this);
			}
			if (other.waypoint != null)
			{
				waypoint = new Waypoint(other.waypoint);
				waypoint.routePoints.Add(this);
			}
		}

		// Must have an object association.
		public RoutePoint(Address address)
		{
			this.id = newId++;
			this.address = address;
			// Linking goes through the other side's AddRoutePoint so that its list includes this
			// point; for a Waypoint that call also sets the back reference.
			address.AddRoutePoint(this);
		}

		public RoutePoint(Geocache geocache)
		{
			this.id = newId++;
			this.geocache = geocache;
			geocache.AddRoutePoint(this);
		}

		public RoutePoint(Waypoint waypoint)
		{
			this.id = newId++;
			this.waypoint = waypoint;
			waypoint.AddRoutePoint(this);
		}

		/// <summary>
		/// Each link must be present on both points or absent on both, and equal when present.
		/// After that, coordinates must agree within 0.00001 degrees. For example, latitudes
		/// 10.000004 and 10.000012 differ by 0.000008 and still match.
		/// </summary>
		public bool Equals(RoutePoint other)
		{
			if ((waypoint != null && other.waypoint == null)
				|| (waypoint == null && other.waypoint != null)
				|| (waypoint != null && other.waypoint != null && waypoint.Equals(other.waypoint) == false)) return false;
			if ((geocache != null && other.geocache == null)
				|| (geocache == null && other.geocache != null)
				|| (geocache != null && other.geocache != null && geocache.Equals(other.geocache) == false)) return false;
			if ((address != null && other.address == null)
				|| (address == null && other.address != null)
				|| (address != null && other.address != null && address.Equals(other.address) == false)) return false;
			// Assumes the same association object.
			if (Math.Abs(Latitude - other.Latitude) > 0.00001 || Math.Abs(Longitude - other.Longitude) > 0.00001) return false;
			return true;
		}

		public double Latitude
		{
			get
			{
				// An address takes priority over a geocache, and a geocache over a waypoint; the
				// local field is used only for standalone points.
				if (address != null) return address.Latitude;
				if (geocache != null) return geocache.Latitude;
				if (waypoint != null) return waypoint.Latitude;
				return latitude;
			}
			set
			{
				// Writes to every linked object as well as the local field, so the local value
				// stays current if a link is later removed.
				if (address != null) address.Latitude = value;
				if (geocache != null) geocache.Latitude = value;
				if (waypoint != null) waypoint.Latitude = value;
				latitude = value;
			}
		}

		public double Longitude
		{
			get
			{
				if (address != null) return address.Longitude;
				if (geocache != null) return geocache.Longitude;
				if (waypoint != null) return waypoint.Longitude;
				return longitude;
			}
			set
			{
				if (address != null) address.Longitude = value;
				if (geocache != null) geocache.Longitude = value;
				if (waypoint != null) waypoint.Longitude = value;
				longitude = value;
			}
		}

		public double Elevation
		{
			get
			{
				if (address != null) return address.Elevation;
				if (geocache != null) return geocache.Elevation;
				if (waypoint != null) return waypoint.Elevation;
				return elevation;
			}
			set
			{
				if (address != null) address.Elevation = value;
				if (geocache != null) geocache.Elevation = value;
				if (waypoint != null) waypoint.Elevation = value;
				elevation = value;
			}
		}

		/// <summary>
		/// Read-only here; linking an address goes through AssignAddress.
		/// </summary>
		public Address Address {get {return address;}}

		public Geocache Geocache
		{
			get {return geocache;}
			set {AssignGeocache(value);}
		}

		public Waypoint Waypoint
		{
			get {return waypoint;}
			set {AssignWaypoint(value);}
		}

		/// <summary>
		/// Every GPX association present is imported and linked, so one point can end up tied to a
		/// geocache, a waypoint and an address at once.
		/// </summary>
		internal RoutePoint(GPXRoutePoint gpxRoutePoint, ImportDirection importDirection)
		{
			// This happens only for import.

			this.id = newId++;
			latitude = gpxRoutePoint.Latitude;
			longitude = gpxRoutePoint.Longitude;
			elevation = gpxRoutePoint.Elevation;
			timeStamp = gpxRoutePoint.Time;
			maneuverType = gpxRoutePoint.ManeuverType;

			GPXGeocache gpxGeocache = gpxRoutePoint.gpxGeocache;
			GPXWaypoint gpxWaypoint = gpxRoutePoint.gpxWaypoint;
			GPXAddress gpxAddress = gpxRoutePoint.gpxAddress;

			if (gpxGeocache != null)
			{
				geocache = new Geocache(gpxGeocache, importDirection);
				geocache.AddRoutePoint(this);
			}
			if (gpxWaypoint != null)
			{
				waypoint = new Waypoint(gpxWaypoint, importDirection);
				waypoint.AddRoutePoint(this);
			}
			if (gpxAddress != null)
			{
				address = new Address(gpxAddress);
				address.AddRoutePoint(this);
			}
		}

		// You need both GetObjectData and SetObjectData definitions to serialize objects with .NET's serializer.
		private RoutePoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Only coordinates, time, maneuver type and id are restored; links to other objects
			// are not part of this data.
			this.id = newId++;
			timeStamp = info.GetDateTime("timeStamp");
			maneuverType = info.GetInt32("maneuverType");
			latitude = info.GetDouble("latitude");
			longitude = info.GetDouble("longitude");
			elevation = info.GetDouble("elevation");

			try
			{
				this.id = info.GetUInt32("id");
				if (newId <= id) newId = id + 1;
			}
			catch
			{
			}
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("timeStamp", timeStamp);
			info.AddValue("maneuverType", maneuverType);
			// Writes the property values, so a linked point stores its linked object's coordinates
			// and comes back as a standalone point at the same position.
			info.AddValue("latitude", Latitude);
			info.AddValue("longitude", Longitude);
			info.AddValue("elevation", Elevation);
			info.AddValue("id", id);
		}

		internal void Delete()
		{
			// We don't RemoveRoutePoint because we will be deleting this routepoint from the list.
			if (address != null) address.DeleteRoutePoint(this);
			// Each linked object's DeleteRoutePoint also clears the matching back reference.
			if (geocache != null) geocache.DeleteRoutePoint(this);
			if (waypoint != null) waypoint.DeleteRoutePoint(this);
		}

		internal GPXRoutePoint CreateGPXRoutePoint(XmlDocument xmlDocument, ExportDirection exportDirection)
		{
			// The coordinates come from the properties, so they follow the linked object.
			GPXRoutePoint gpxRoutePoint = new GPXRoutePoint(xmlDocument);
			gpxRoutePoint.Latitude = Latitude;
			gpxRoutePoint.Longitude = Longitude;
			gpxRoutePoint.Elevation = Elevation;

			// A geocache takes precedence over a waypoint for the GPX details; the point's own
			// timestamp is written only when neither is linked.
			if (geocache != null)
			{
				geocache.CreateGPXGeocache(xmlDocument, gpxRoutePoint, exportDirection);
			}
			else
			if (waypoint != null)
			{
				waypoint.CreateGPXWaypoint(xmlDocument, gpxRoutePoint, exportDirection);
			}
			else
				gpxRoutePoint.Time = timeStamp;

			// Maneuver type and address data are exported only toward Garmin.
			if (exportDirection == ExportDirection.ToGarmin)
			{
				gpxRoutePoint.ManeuverType = maneuverType;
				if (address != null)
				{
					address.CreateGPXAddress(xmlDocument, gpxRoutePoint);
				}
			}

			return gpxRoutePoint;
		}

		/// <summary>
		/// The value must not be null, because AddRoutePoint is called on it; a previously linked
		/// address is not detached here.
		/// </summary>
		internal void AssignAddress(Address value)
		{
			address = value;
			value.AddRoutePoint(this);
		}

		internal void AssignWaypoint(Waypoint value)
		{
			// Unlinks from the previous waypoint first; passing null leaves the point unlinked
			// from any waypoint.
			if (waypoint != null) waypoint.DeleteRoutePoint(this);
			waypoint = value;
			if (value != null) value.AddRoutePoint(this);
		}

		internal void AssignGeocache(Geocache value)
		{
			if (geocache != null) geocache.DeleteRoutePoint(this);
			geocache = value;
			if (value != null) value.AddRoutePoint(this);
		}
	}
}
