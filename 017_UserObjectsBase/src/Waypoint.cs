/*
 * Models a named point with coordinates, symbol, comment, description, URL, source and type
 * strings, plus the list of RoutePoints that reference it. Each public setter calls Modified().
 * GPX import, .NET deserialization and Copy fill the same fields. Export through CreateGPXWaypoint
 * writes either a short route-point form or the full record. Delete unhooks every referencing
 * route point and leaves it standalone at the waypoint's position.
 */
using System;
using System.Xml;
using GPXParser;

namespace UserObjectsBase
{
	[Serializable]
	public class Waypoint: UserObject
	{
		private double latitude = Double.MinValue, longitude = Double.MinValue, elevation = Double.MinValue;
		private string symbolName = "", comment = "", description = "", url = "", urlName = "";
		internal string source = "";
		private string type = "Waypoint";
		/// <summary>
		/// Kept in step with RoutePoint.waypoint by AddRoutePoint and DeleteRoutePoint.
		/// </summary>
		internal System.Collections.Generic.List<RoutePoint> routePoints = new System.Collections.Generic.List<RoutePoint>();

		public Waypoint()
		{
		}

		public Waypoint(Waypoint other)
		{
			// Copy does not carry over routePoints, so a clone starts with no referencing route
			// points.
			Copy(other);
		}

		public bool IsChildWaypoint()
		{
			// Must contain geocaching.com.
			if (url.ToLower().IndexOf("geocaching.com") == -1) return false;

			return true;
		}

		public override bool Equals(UserObject other)
		{
			Waypoint waypoint = other as Waypoint;
			if (waypoint == null) return false;
			// Equal when the names match and both coordinates lie within 0.00001 degrees of each
			// other.
			if (Name == waypoint.Name && Math.Abs(latitude - waypoint.latitude) <= 0.00001 && Math.Abs(longitude - waypoint.longitude) <= 0.00001) return true;
			return false;
		}

		public override UserObject Clone()
		{
			return new Waypoint(this);
		}

		public double Latitude
		{
			get	{return latitude;}
			set {latitude = value; Modified();}
		}

		public double Longitude
		{
			get	{return longitude;}
			set {longitude = value; Modified();}
		}

		public double Elevation
		{
			get	{return elevation;}
			set {elevation = value; Modified();}
		}

		public string SymbolName
		{
			get	{return symbolName;}
			set {symbolName = value; Modified();}
		}

		public string Comment
		{
			get	{return comment;}
			set {comment = value; Modified();}
		}

		public string Description
		{
			get	{return description;}
			set {description = value; Modified();}
		}

		public string Url
		{
			get {return url;}
			set {url = value; Modified();}
		}

		public string UrlName
		{
			get {return urlName;}
			set {urlName = value; Modified();}
		}

		public string Source
		{
			get {return source;}
			set {source = value; Modified();}
		}

		public string WaypointType
		{
			get {return type;}
			set {type = value; Modified();}
		}

		public int RoutePointsCount() {return routePoints.Count;}

		public override uint RelativeWeight {get {return 1;}}

		internal Waypoint(GPXWaypoint gpxWaypoint, ImportDirection importDirection) : base(gpxWaypoint, false)
		{
			latitude = gpxWaypoint.Latitude;
			longitude = gpxWaypoint.Longitude;
			elevation = gpxWaypoint.Elevation;

			symbolName = gpxWaypoint.Sym;
			if (importDirection == ImportDirection.FromTouch)
			{
				// Symbol is of the form: WAYPOINT|SYMBOLNAME
				string[] stringArray = symbolName.Split('|');
				if (stringArray.Length > 1) symbolName = stringArray[1];
			}

			comment = gpxWaypoint.Cmt;
			description = gpxWaypoint.Desc;
			url = gpxWaypoint.URL;
			urlName = gpxWaypoint.URLName;

			type = gpxWaypoint.Type;
			source = gpxWaypoint.Source;
		}

		// You need both GetObjectData and SetObjectData definitions to serialize objects with .NET's serializer.
		private Waypoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			latitude = info.GetDouble("latitude");
			longitude = info.GetDouble("longitude");
			elevation = info.GetDouble("elevation");
			symbolName = info.GetString("symbolName");
			comment = info.GetString("comment");
			description = info.GetString("description");
			url = info.GetString("url");
			urlName = info.GetString("urlName");
			// Data without a "type" entry keeps the default "Waypoint"; every other key must be
			// present.
			try
			{
				type = info.GetString("type");
			}
			catch
			{
			}
			source = info.GetString("source");
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("latitude", latitude);
			info.AddValue("longitude", longitude);
			info.AddValue("elevation", elevation);
			info.AddValue("symbolName", symbolName);
			info.AddValue("comment", comment);
			info.AddValue("description", description);
			info.AddValue("url", url);
			info.AddValue("urlName", urlName);
			info.AddValue("type", type);
			info.AddValue("source", source);
		}

		internal void Copy(Waypoint other)
		{
			latitude = other.latitude;
			longitude = other.longitude;
			elevation = other.elevation;
			symbolName = other.symbolName;
			comment = other.comment;
			description = other.description;
			url = other.url;
			urlName = other.urlName;
			type = other.type;
			source = other.source;

			// Own fields are copied before the base part.
			base.Copy(other);
		}

		internal override void Delete()
		{
			// We don't RemoveRoutePoint because we will be deleting this routepoint from the list.
			foreach(RoutePoint routePoint in routePoints)
			{
				// The link is cleared before the coordinates are written, so the RoutePoint
				// setters store them in the point's own fields instead of writing back into this
				// waypoint.
				routePoint.waypoint = null;
				routePoint.Latitude = latitude;
				routePoint.Longitude = longitude;
			}
			// Cleared after the loop because the list cannot change during the foreach.
			routePoints.Clear();

			base.Delete();
		}
	
		internal override void CreateGPXObject(XmlDocument xmlDocument, ExportDirection exportDirection)
		{
			CreateGPXWaypoint(xmlDocument, null, exportDirection);
		}

		internal void CreateGPXWaypoint(XmlDocument xmlDocument, GPXRoutePoint gpxRoutePoint, ExportDirection exportDirection)
		{
			gpxUserObject = new GPXWaypoint(xmlDocument, gpxRoutePoint);
			GPXWaypoint gpxWaypoint = gpxUserObject as GPXWaypoint;

			// Inside a route exported to Touch, only the name, a symbol such as "Flag" as
			// "WAYPOINT|FLAG" (the form import splits) and the type are written; the coordinates
			// come from the route point itself.
			if (exportDirection == ExportDirection.ToTouch && gpxRoutePoint != null)
			{
				gpxWaypoint.Name = Name;
				gpxWaypoint.Sym = "WAYPOINT|" + symbolName.ToUpper();
				gpxWaypoint.Type = "Waypoint";
			}
			else
			{
				base.CreateGPXObject(xmlDocument, exportDirection);

				gpxWaypoint.Latitude = latitude;
				gpxWaypoint.Longitude = longitude;
				gpxWaypoint.Elevation = elevation;
				gpxWaypoint.Sym = symbolName;
				gpxWaypoint.Cmt = comment;
				gpxWaypoint.Desc = description;
				gpxWaypoint.URL = url;
				gpxWaypoint.URLName = urlName;
				gpxWaypoint.Type = type;
				gpxWaypoint.Source = source;

				CreateGPXExtensions();
			}
		}

		internal void AddRoutePoint(RoutePoint routePoint)
		{
			// Adding the same point twice lists it twice; Remove in DeleteRoutePoint takes out one
			// entry at a time.
			routePoints.Add(routePoint);
			routePoint.waypoint = this;
		}

		internal void DeleteRoutePoint(RoutePoint routePoint)
		{
			routePoints.Remove(routePoint);
			routePoint.waypoint = null;
		}
	}
}
