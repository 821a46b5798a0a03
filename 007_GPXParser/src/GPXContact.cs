/*
 * Represents an address-book contact as an AbItem element, which the base constructor creates and
 * appends under the document root. Plain string fields are child elements, and addresses are
 * AbAddress children wrapped by GPXAddress. Addresses builds new wrappers on every call, so the
 * returned list is a snapshot: adding to or removing from it does not change the XML. New
 * addresses must go through AddGPXAddress.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GPXParser
{
  public class GPXContact : GPXUserObject
  {
    internal GPXContact(XmlNode xmlNode)
      : base(xmlNode)
    {
    }

    public GPXContact(XmlDocument xmlDocument)
      : base(xmlDocument, "AbItem")
    {
    }

    /// <summary>
    /// A missing type attribute reads as "Contact". The setter replaces an existing type attribute,
    /// because Append drops one with the same name.
    /// </summary>
    public string Type
    {
      get
      {
        XmlAttribute typeAttribute = xmlNode.Attributes["type"];
        if (typeAttribute != null)
        {
          return typeAttribute.Value;
        }
        return "Contact";
      }
      set
      {
        XmlAttribute typeAttribute = xmlDocument.CreateAttribute("type");
        typeAttribute.InnerText = value;
        xmlNode.Attributes.Append(typeAttribute);
      }
    }

    public string Category
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "category");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "category", value);
      }
    }

    public string Company
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "Company");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "Company", value);
      }
    }

    public string Icon
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "icon");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "icon", value);
      }
    }

    public string HomePhone
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "HomePhone");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "HomePhone", value);
      }
    }

    public string WorkPhone
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "WorkPhone");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "WorkPhone", value);
      }
    }

    public string MobilePhone
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "MobilePhone");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "MobilePhone", value);
      }
    }

    public string Notes
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "Notes");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "Notes", value);
      }
    }

    /// <summary>
    /// Collects only direct children whose name is exactly AbAddress, in document order; nested or
    /// differently named elements are skipped.
    /// </summary>
    public List<GPXAddress> Addresses
    {
      get
      {
        List<GPXAddress> gpxAddresses = new List<GPXAddress>();
        foreach (XmlNode xnode in xmlNode.ChildNodes)
        {
          if (xnode.Name == "AbAddress")
          {
            gpxAddresses.Add(new GPXAddress(xnode));
          }
        }
        return gpxAddresses;
      }
    }

    /// <summary>
    /// AppendChild moves a node that already has a parent. An address built on a route point's
    /// rtept node is therefore taken out of its route and placed under this contact.
    /// </summary>
    public void AddGPXAddress(GPXAddress gpxAddress)
    {
      xmlNode.AppendChild(gpxAddress.addressNode);
    }
  }
}
