/*
 * Serves as the base for objects backed by a single XML element (contacts, routes, waypoints),
 * sharing that element and its document with subclasses. The public constructor creates the
 * element and appends it to DocumentElement, so the document must already have a root. Standard
 * fields are read and written as child elements through the GPXDocument node helpers, and other
 * values go through GetMgnString/SetMgnString keyed by name. DateTime.MinValue, Int32.MinValue and
 * an IsNull Bool mean "not set": getters return them when data is absent, and setters skip them.
 */
using System;
using System.Xml;

namespace GPXParser
{
  public class GPXUserObject
  {
    protected XmlNode xmlNode;
    protected XmlDocument xmlDocument;

    /// <summary>
    /// Lets a subclass such as GPXWaypoint choose its own node and document instead of always
    /// creating a new element under the root.
    /// </summary>
    protected GPXUserObject()
    {
    }

    internal GPXUserObject(XmlNode xmlNode)
    {
      this.xmlNode = xmlNode;
    }

    /// <summary>
    /// Accessing DocumentElement on a document with no root element throws, because that property
    /// returns null.
    /// </summary>
    public GPXUserObject(XmlDocument xmlDocument, string name)
    {
      this.xmlDocument = xmlDocument;
      xmlNode = xmlDocument.CreateElement(name);
      xmlDocument.DocumentElement.AppendChild(xmlNode);
    }

    /// <summary>
    /// When fromGpxNode is true, the media list is read from this element's parent instead of the
    /// element itself; for an object made by the public constructor, that parent is the document
    /// root.
    /// </summary>
    public GPXMediaList GetGPXMediaList(bool fromGpxNode)
    {
      if (fromGpxNode)
      {
        return GPXDocument.GetGPXMediaList(xmlDocument, xmlNode.ParentNode);
      }

      return GPXDocument.GetGPXMediaList(xmlDocument, xmlNode);
    }

    public void SetGPXMediaList(GPXMediaList gpxMediaList, bool toGpxNode)
    {
      if (toGpxNode)
      {
        GPXDocument.SetGPXMediaList(xmlDocument, xmlNode.ParentNode, gpxMediaList);
        return;
      }

      GPXDocument.SetGPXMediaList(xmlDocument, xmlNode, gpxMediaList);
    }

    /// <summary>
    /// A missing or unparseable value reads as true. The setter writes bool.ToString
    /// ("True"/"False"), which Bool.Parse reads back through Boolean.Parse.
    /// </summary>
    public bool Visible
    {
      get
      {
        string s = GPXDocument.GetNodeValueString(xmlNode, "visible");
        Bool b = Bool.Parse(s);
        if (b.IsNull)
        {
          return true;
        }
        return b.Value;
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "visible", value.ToString());
      }
    }

    /// <summary>
    /// Like Visible, it defaults to true when the element is missing or unreadable.
    /// </summary>
    public bool IsModified
    {
      get
      {
        string s = GPXDocument.GetNodeValueString(xmlNode, "isModified");
        Bool b = Bool.Parse(s);
        if (b.IsNull)
        {
          return true;
        }
        return b.Value;
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "isModified", value.ToString());
      }
    }

    public virtual string Name
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "name");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "name", value);
      }
    }

    public DateTime Time
    {
      get
      {
        string s = GPXDocument.GetNodeValueString(xmlNode, "time");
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
        GPXDocument.CreateNode(xmlDocument, xmlNode, "time", utc);
      }
    }

    /// <summary>
    /// Returns a Bool so that an absent value (IsNull) differs from an explicit false. Assigning an
    /// IsNull Bool writes nothing and leaves the stored value unchanged.
    /// </summary>
    public Bool Favorite
    {
      get
      {
        string s = GPXDocument.GetMgnString("favorite", xmlNode);
        return Bool.Parse(s);
      }
      set
      {
        if (value.IsNull)
        {
          return;
        }
        GPXDocument.SetMgnString("favorite", value.Value.ToString(), xmlNode, xmlDocument);
      }
    }

    /// <summary>
    /// An empty stored string reads as DateTime.MinValue. The setter converts to UTC before
    /// formatting, just as Time does, but stores the result through SetMgnString instead of in a
    /// time element.
    /// </summary>
    public DateTime MgnTime
    {
      get
      {
        string s = GPXDocument.GetMgnString("time", xmlNode);
        if (s != "")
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
        GPXDocument.SetMgnString("time", utc, xmlNode, xmlDocument);
      }
    }

    /// <summary>
    /// Follows the same pattern as Favorite: an unset Bool is skipped on write.
    /// </summary>
    public Bool OnRoute
    {
      get
      {
        string s = GPXDocument.GetMgnString("onroute", xmlNode);
        return Bool.Parse(s);
      }
      set
      {
        if (value.IsNull)
        {
          return;
        }
        GPXDocument.SetMgnString("onroute", value.Value.ToString(), xmlNode, xmlDocument);
      }
    }

    public Bool Reverse
    {
      get
      {
        string s = GPXDocument.GetMgnString("reverse", xmlNode);
        return Bool.Parse(s);
      }
      set
      {
        if (value.IsNull)
        {
          return;
        }
        GPXDocument.SetMgnString("reverse", value.Value.ToString(), xmlNode, xmlDocument);
      }
    }

    public Bool Visibility
    {
      get
      {
        string s = GPXDocument.GetMgnString("visibility", xmlNode);
        return Bool.Parse(s);
      }
      set
      {
        if (value.IsNull)
        {
          return;
        }
        GPXDocument.SetMgnString("visibility", value.Value.ToString(), xmlNode, xmlDocument);
      }
    }

    /// <summary>
    /// An empty value reads as Int32.MinValue, and a non-numeric one makes Int32.Parse throw.
    /// Setting Int32.MinValue is ignored.
    /// </summary>
    public int Time2find
    {
      get
      {
        string s = GPXDocument.GetMgnString("time2find", xmlNode);
        if (s != "")
        {
          return Int32.Parse(s);
        }
        return Int32.MinValue;
      }
      set
      {
        if (value == Int32.MinValue)
        {
          return;
        }
        GPXDocument.SetMgnString("time2find", value.ToString(), xmlNode, xmlDocument);
      }
    }

    /// <summary>
    /// Sym1 to Sym4 are passed through unchanged as strings, with no parsing or sentinel handling.
    /// </summary>
    public string Sym1
    {
      get
      {
        return GPXDocument.GetMgnString("sym1", xmlNode);
      }
      set
      {
        GPXDocument.SetMgnString("sym1", value, xmlNode, xmlDocument);
      }
    }

    public string Sym2
    {
      get
      {
        return GPXDocument.GetMgnString("sym2", xmlNode);
      }
      set
      {
        GPXDocument.SetMgnString("sym2", value, xmlNode, xmlDocument);
      }
    }

    public string Sym3
    {
      get
      {
        return GPXDocument.GetMgnString("sym3", xmlNode);
      }
      set
      {
        GPXDocument.SetMgnString("sym3", value, xmlNode, xmlDocument);
      }
    }

    public string Sym4
    {
      get
      {
        return GPXDocument.GetMgnString("sym4", xmlNode);
      }
      set
      {
        GPXDocument.SetMgnString("sym4", value, xmlNode, xmlDocument);
      }
    }
  }

}
