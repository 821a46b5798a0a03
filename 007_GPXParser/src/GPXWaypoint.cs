/*
 * Represents a waypoint element. It either creates a new wpt under the document root or reuses a
 * route point's rtept node, so waypoint fields are written directly into the route point. Latitude
 * and longitude are attributes on the element itself, and the other GPX fields are child elements.
 * Name, time and the other shared values come from GPXUserObject. Double.MinValue marks a missing
 * coordinate, and the setters ignore it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace GPXParser
{
  public class GPXWaypoint : GPXUserObject
  {
    internal GPXWaypoint(XmlNode xmlNode)
      : base(xmlNode)
    {
    }

    /// <summary>
    /// Does not chain to the base constructor that creates an element, because the route-point case
    /// must reuse the existing node; the protected parameterless base constructor runs instead, and
    /// the fields are set here.
    /// </summary>
    public GPXWaypoint(XmlDocument xmlDocument, GPXRoutePoint gpxRoutePoint)
    {
      this.xmlDocument = xmlDocument;
      if (gpxRoutePoint == null)
      {
        xmlNode = xmlDocument.CreateElement("wpt");
        xmlDocument.DocumentElement.AppendChild(xmlNode);
      }
      else
      {
        xmlNode = gpxRoutePoint.routePointNode;
      }
    }

    /// <summary>
    /// Here lat sits directly on the element, unlike GPXAddress, which keeps it on a pos child. A
    /// missing attribute returns Double.MinValue.
    /// </summary>
    public double Latitude
    {
      get
      {
        XmlAttribute latAttribute = xmlNode.Attributes["lat"];
        if (latAttribute != null)
        {
          return Double.Parse(latAttribute.Value, GPXDocument.formatProvider);
        }
        return Double.MinValue;
      }
      set
      {
        // Skipping Double.MinValue keeps the getter's "absent" value from being written out as a
        // real coordinate.
        if (value == Double.MinValue)
        {
          return;
        }
        XmlAttribute latAttribute = xmlDocument.CreateAttribute("lat");
        latAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
        xmlNode.Attributes.Append(latAttribute);
      }
    }

    public double Longitude
    {
      get
      {
        XmlAttribute lonAttribute = xmlNode.Attributes["lon"];
        if (lonAttribute != null)
        {
          return Double.Parse(lonAttribute.Value, GPXDocument.formatProvider);
        }
        return Double.MinValue;
      }
      set
      {
        // As with Latitude, Double.MinValue means no value, so any existing lon attribute is left
        // in place.
        if (value == Double.MinValue)
        {
          return;
        }
        XmlAttribute lonAttribute = xmlDocument.CreateAttribute("lon");
        lonAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
        xmlNode.Attributes.Append(lonAttribute);
      }
    }

    public double Elevation
    {
      get
      {
        return GPXDocument.GetNodeValueDouble(xmlNode, "ele");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "ele", value);
      }
    }

    /// <summary>
    /// Stored as a standard sym child element, separate from the Sym1 to Sym4 values that the base
    /// class stores through SetMgnString.
    /// </summary>
    public string Sym
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "sym");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "sym", value);
      }
    }

    public string Cmt
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "cmt");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "cmt", value);
      }
    }

    public string Desc
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "desc");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "desc", value);
      }
    }

    public string URL
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "url");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "url", value);
      }
    }

    public string URLName
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "urlname");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "urlname", value);
      }
    }

    /// <summary>
    /// This is the type child element. GPXRoutePoint searches its text for "geocache" or "waypoint"
    /// to classify a point.
    /// </summary>
    public string Type
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "type");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "type", value);
      }
    }

    /// <summary>
    /// Stored in an element named source, whereas GPXRoute stores its source in src.
    /// </summary>
    public string Source
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "source");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "source", value);
      }
    }
  }
}
