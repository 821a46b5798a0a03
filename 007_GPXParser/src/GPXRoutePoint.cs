/*
 * Wraps an rtept element. When built from existing XML, the point is classified by probing its
 * child elements and exposed through one of three public fields, each wrapping the same node.
 * Checks run in a fixed order: address, then geocache, then waypoint. The first match wins, and a
 * point that matches none leaves all three fields null. Latitude and longitude are attributes on
 * rtept. Time is converted to UTC before it is written, and sentinel MinValue inputs are skipped.
 */
using System;
using System.Xml;

namespace GPXParser
{
  public class GPXRoutePoint
  {
    /// <summary>
    /// The internal constructor sets at most one of these three; the public constructor sets none
    /// of them.
    /// </summary>
    public GPXAddress gpxAddress;
    public GPXGeocache gpxGeocache;
    public GPXWaypoint gpxWaypoint;
    internal XmlNode routePointNode;
    XmlDocument xmlDocument;

    ///this constructor is made internal so it can't be visible from an external assembly
    internal GPXRoutePoint(XmlNode routePointNode)
    {
      this.routePointNode = routePointNode;
      this.xmlDocument = routePointNode.OwnerDocument;

      // Is it an Address node?
      if (GPXDocument.FindNode(routePointNode, "contactName", false) != null)
      {
        gpxAddress = new GPXAddress(routePointNode);
        return;
      }

      XmlNode nameNode = GPXDocument.FindNode(routePointNode, "name", false);
      // Without a name child no further checks run, so the geocache and waypoint fields both stay
      // null.
      if (nameNode == null)
      {
        return;
      }
      // Check if it is a Geocache

      XmlNode typeNode = GPXDocument.FindNode(routePointNode, "type", false);

      // Any one of three things marks a geocache: a cache child, type text that contains
      // "geocache" in any case (e.g. "Geocache|Traditional" lowercases to a match), or a cache
      // inside extensions.
      if (GPXDocument.FindNode(routePointNode, "cache", false) != null
        || (typeNode != null && typeNode.InnerText.ToLower().Contains("geocache"))
        || (GPXDocument.FindNode(routePointNode, "extensions", false) != null
        && GPXDocument.FindNode(GPXDocument.FindNode(routePointNode, "extensions", false), "cache", false) != null))
      {
        gpxGeocache = new GPXGeocache(routePointNode);
        return;
      }

      // Check if it is a Waypoint

      if ((typeNode != null && typeNode.InnerText.ToLower().Contains("waypoint"))
        || GPXDocument.FindNode(routePointNode, "ele", false) != null
        || GPXDocument.FindNode(routePointNode, "cmt", false) != null
        || GPXDocument.FindNode(routePointNode, "sym", false) != null
        || GPXDocument.FindNode(routePointNode, "extensions", false) != null)
      {
        gpxWaypoint = new GPXWaypoint(routePointNode);
      }
    }

    /// <summary>
    /// The new rtept is not attached; GPXRoute.AddGPXRoutePoint puts it into a route.
    /// </summary>
    public GPXRoutePoint(XmlDocument xmlDocument)
    {
      this.xmlDocument = xmlDocument;
      routePointNode = xmlDocument.CreateElement("rtept");
    }

    public double Latitude
    {
      get
      {
        XmlAttribute latAttribute = routePointNode.Attributes["lat"];
        if (latAttribute != null)
        {
          return Double.Parse(latAttribute.Value, GPXDocument.formatProvider);
        }
        return Double.MinValue;
      }
      set
      {
        // Double.MinValue is the getter's "absent" value, so assigning it leaves the lat attribute
        // unchanged.
        if (value == Double.MinValue)
        {
          return;
        }
        XmlAttribute latAttribute = xmlDocument.CreateAttribute("lat");
        latAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
        routePointNode.Attributes.Append(latAttribute);
      }
    }

    public double Longitude
    {
      get
      {
        XmlAttribute lonAttribute = routePointNode.Attributes["lon"];
        if (lonAttribute != null)
        {
          return Double.Parse(lonAttribute.Value, GPXDocument.formatProvider);
        }
        return Double.MinValue;
      }
      set
      {
        if (value == Double.MinValue)
        {
          return;
        }
        XmlAttribute lonAttribute = xmlDocument.CreateAttribute("lon");
        lonAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
        routePointNode.Attributes.Append(lonAttribute);
      }
    }

    public double Elevation
    {
      get
      {
        return GPXDocument.GetNodeValueDouble(routePointNode, "ele");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, routePointNode, "ele", value);
      }
    }

    /// <summary>
    /// A missing or empty time reads as DateTime.MinValue. The setter converts local times to UTC
    /// before formatting with GPXDocument.GPXDateTimeFormatString and skips DateTime.MinValue.
    /// </summary>
    public DateTime Time
    {
      get
      {
        string s = GPXDocument.GetNodeValueString(routePointNode, "time");
        if (s != null && s != "")
        {
          return DateTime.Parse(s);
        }
        else
        {
          return DateTime.MinValue;
        }
      }
      set
      {
        if (value == DateTime.MinValue)
        {
          return;
        }
        string utc = value.ToUniversalTime().ToString(GPXDocument.GPXDateTimeFormatString);
        GPXDocument.CreateNode(xmlDocument, routePointNode, "time", utc);
      }
    }

    public int ManeuverType
    {
      get
      {
        return GPXDocument.GetNodeValueInt(routePointNode, "maneuverType");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, routePointNode, "maneuverType", value);
      }
    }
  }
}
