/*
 * Wraps one groundspeak:attribute element in the Groundspeak extension namespace. The id and inc
 * values are integer XML attributes, and the element's text holds the description. Int32.MinValue
 * means "missing": the getters return it when an attribute is absent, and the setters ignore it.
 * The public constructor creates the element without attaching it to the tree.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace GPXParser
{
  public class GPXAttribute
  {
    internal XmlNode attributeNode;
    XmlDocument xmlDocument;

    /// <summary>
    /// Wraps an existing node, taking the document reference from the node's owner document so
    /// the setters can create attributes.
    /// </summary>
    internal GPXAttribute(XmlNode attributeNode)
    {
      this.attributeNode = attributeNode;
      this.xmlDocument = attributeNode.OwnerDocument;
    }

    public GPXAttribute(XmlDocument xmlDocument)
    {
      this.xmlDocument = xmlDocument;
      attributeNode = xmlDocument.CreateElement("groundspeak", "attribute", GPXDocument.groundspeakExtensionURI);
    }

    /// <summary>
    /// A missing id returns Int32.MinValue; a present but non-numeric id makes Int32.Parse throw.
    /// Setting replaces any earlier id, because Append drops an attribute with the same name.
    /// </summary>
    public int AttributeID
    {
      get
      {
        XmlAttribute attributeIDAttribute = attributeNode.Attributes["id"];
        if (attributeIDAttribute != null)
        {
          return Int32.Parse(attributeIDAttribute.Value);
        }
        return Int32.MinValue;
      }
      set
      {
        if (value == Int32.MinValue)
        {
          return;
        }
        XmlAttribute attributeIDAttribute = xmlDocument.CreateAttribute("id");
        attributeIDAttribute.InnerText = value.ToString();
        attributeNode.Attributes.Append(attributeIDAttribute);
      }
    }

    /// <summary>
    /// Works the same way as AttributeID: it is absent when it reads Int32.MinValue, and the setter
    /// skips that value.
    /// </summary>
    public int Inc
    {
      get
      {
        XmlAttribute incAttribute = attributeNode.Attributes["inc"];
        if (incAttribute == null)
        {
          return Int32.MinValue;
        }
        return Int32.Parse(incAttribute.Value);
      }
      set
      {
        if (value == Int32.MinValue)
        {
          return;
        }
        XmlAttribute inc = xmlDocument.CreateAttribute("inc");
        inc.InnerText = value.ToString();
        attributeNode.Attributes.Append(inc);
      }
    }

    /// <summary>
    /// Setting InnerText replaces all children of the element with a single text node.
    /// </summary>
    public string Text
    {
      get
      {
        return attributeNode.InnerText;
      }
      set
      {
        attributeNode.InnerText = value;
      }
    }
  }
}
