/*
 * Exposes one address element as properties: named child elements hold the text fields, and
 * lat/lon attributes on a pos child hold the position. The public constructor either creates a new
 * AbAddress element that is not yet attached anywhere, or reuses a route point's rtept element so
 * address fields are written straight onto the route point. Reads go through the GPXDocument node
 * helpers and writes through the held XmlDocument. Double.MinValue stands for an absent coordinate
 * in both directions, and a missing type attribute reads as "Home".
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace GPXParser
{
  public class GPXAddress
  {
    /// <summary>
    /// Internal so that GPXContact.AddGPXAddress can append this element and GPXRoutePoint can wrap
    /// its own node.
    /// </summary>
    internal XmlNode addressNode;
    XmlDocument xmlDocument;

    internal GPXAddress(XmlNode addressNode)
    {
      this.addressNode = addressNode;
    }

    /// <summary>
    /// With a null route point the new AbAddress element has no parent; it enters the tree only
    /// when a contact appends it through AddGPXAddress. With a route point, this object and the
    /// route point share one node.
    /// </summary>
    public GPXAddress(XmlDocument xmlDocument, GPXRoutePoint gpxRoutePoint)
    {
      this.xmlDocument = xmlDocument;
      if (gpxRoutePoint == null)
      {
        addressNode = xmlDocument.CreateElement("AbAddress");
      }
      else
      {
        addressNode = gpxRoutePoint.routePointNode;
      }
    }

    public string ContactCompany
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "contactCompany");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "contactCompany", value);
      }
    }

    public string ContactName
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "contactName");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "contactName", value);
      }
    }

    /// <summary>
    /// A missing type attribute reads as "Home". XmlAttributeCollection.Append removes an existing
    /// attribute of the same name, so setting again replaces the value rather than adding a second
    /// one.
    /// </summary>
    public string Type
    {
      get
      {
        XmlAttribute typeAttribute = addressNode.Attributes["type"];

        if (typeAttribute != null)
        {
          return typeAttribute.Value;
        }
        return "Home";
      }
      set
      {
        XmlAttribute typeAttribute = xmlDocument.CreateAttribute("type");
        typeAttribute.InnerText = value;
        addressNode.Attributes.Append(typeAttribute);
      }
    }

    public string Country
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "Country");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "Country", value);
      }
    }

    public string State
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "State");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "State", value);
      }
    }

    public string City
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "City");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "City", value);
      }
    }

    public string Settlement
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "Settlement");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "Settlement", value);
      }
    }

    public string Street
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "Street");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "Street", value);
      }
    }

    /// <summary>
    /// An empty street number is stored as "0" and "0" reads back as "", so an empty value
    /// round-trips: setting "" writes "0", and the getter turns it back into "". A stored number
    /// that really is 0 therefore also reads as empty.
    /// </summary>
    public string StreetNumber
    {
      get
      {
        string result = GPXDocument.GetNodeValueString(addressNode, "StreetNumber");
        if (result == "0")
        {
          return "";
        }
        return result;
      }
      set
      {
        if (value == "")
        {
          value = "0";
        }
        GPXDocument.CreateNode(xmlDocument, addressNode, "StreetNumber", value);
      }
    }

    public string ZipCode
    {
      get
      {
        return GPXDocument.GetNodeValueString(addressNode, "ZipCode");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "ZipCode", value);
      }
    }

    /// <summary>
    /// Reads lat from the pos child and returns Double.MinValue when either is missing. Parsing
    /// with GPXDocument.formatProvider matches the setter's formatting, so the decimal separator
    /// agrees both ways.
    /// </summary>
    public double Latitude
    {
      get
      {
        XmlNode pointNode = GPXDocument.FindNode(addressNode, "pos", false);
        if (pointNode != null)
        {
          XmlAttribute latAttribute = pointNode.Attributes["lat"];
          if (latAttribute != null)
          {
            return Double.Parse(latAttribute.Value, GPXDocument.formatProvider);
          }
        }
        return Double.MinValue;
      }
      set
      {
        // Double.MinValue is the "absent" value the getter returns, so assigning it writes nothing
        // and leaves any stored latitude as it is.
        if (value == Double.MinValue)
        {
          return;
        }

        XmlNode pointNode = GPXDocument.FindNode(addressNode, "pos", false);
        // pos is created on first use; Longitude looks up the same element, so lat and lon end up
        // on one pos node whichever is set first.
        if (pointNode == null)
        {
          pointNode = xmlDocument.CreateElement("pos");
          addressNode.AppendChild(pointNode);
        }

        XmlAttribute latAttribute = xmlDocument.CreateAttribute("lat");
        latAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
        pointNode.Attributes.Append(latAttribute);

      }
    }

    public double Longitude
    {
      get
      {
        XmlNode pointNode = GPXDocument.FindNode(addressNode, "pos", false);
        if (pointNode != null)
        {
          XmlAttribute lonAttribute = pointNode.Attributes["lon"];
          if (lonAttribute != null)
          {
            return Double.Parse(lonAttribute.Value, GPXDocument.formatProvider);
          }
        }
        return Double.MinValue;
      }
      set
      {
        if (value == Double.MinValue)
        {
          return;
        }
        XmlNode pointNode = GPXDocument.FindNode(addressNode, "pos", false);
        if (pointNode == null)
        {
          pointNode = xmlDocument.CreateElement("pos");
          addressNode.AppendChild(pointNode);
        }
        XmlAttribute lonAttribute = xmlDocument.CreateAttribute("lon");
        lonAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
        pointNode.Attributes.Append(lonAttribute);
      }
    }

    /// <summary>
    /// Unlike the coordinates, elevation is an ele child of the address element itself, not an
    /// attribute on pos.
    /// </summary>
    public double Elevation
    {
      get
      {
        return GPXDocument.GetNodeValueDouble(addressNode, "ele");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, addressNode, "ele", value);
      }
    }
  }
}
