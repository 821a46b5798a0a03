/*
 * Wraps a groundspeak travelbug element, mapping its id and ref attributes and its name child to
 * string properties.
 */
using System.Linq;
using System.Xml;

namespace GPXParser
{
    public class GPXTravelBug
    {
		internal XmlNode travelBugNode;
		
		private XmlDocument xmlDocument;
    
		/// <summary>
		/// Takes the document from the node, so setters on a parsed travel bug create their
		/// attributes in that same document.
		/// </summary>
		internal GPXTravelBug(XmlNode travelBugNode)
		{
			this.travelBugNode = travelBugNode;
			this.xmlDocument = travelBugNode.OwnerDocument;
		}
		
		public GPXTravelBug(XmlDocument xmlDocument)
		{
			this.xmlDocument = xmlDocument;
			this.travelBugNode = xmlDocument.CreateElement("groundspeak", "travelbug", GPXDocument.groundspeakExtensionURI);
		}
		
		public string TBSID
		{
			get
			{
				XmlAttribute travelBugIdAttribute = travelBugNode.Attributes["id"];
				if(travelBugIdAttribute != null)
					return travelBugIdAttribute.Value;
				else
					return "";
			}
			set
			{
                // Null or empty is ignored, so the id cannot be cleared here; Append replaces an
                // existing id attribute.
                if (value == null || value == "")
                    return;

                XmlAttribute travelBugIdAttribute = xmlDocument.CreateAttribute("id");
                travelBugIdAttribute.InnerText = value;
                travelBugNode.Attributes.Append(travelBugIdAttribute);
			}
		}
		
		public string Ref
		{
			get
			{
                XmlAttribute refAttribute = travelBugNode.Attributes["ref"];
                if (refAttribute != null)
                    return refAttribute.Value;
                else
                    return "";
			}
			set
			{
                // The ref attribute follows the same rule as TBSID, and a missing ref reads as "".
                if (value == null || value == "")
                    return;

                XmlAttribute refAttribute = xmlDocument.CreateAttribute("ref");
                refAttribute.InnerText = value;
                travelBugNode.Attributes.Append(refAttribute);
			}
		}

		public string Name
		{
			get
			{
				return GPXDocument.GetNodeValueString(travelBugNode, "name");
			}
			set
			{
				GPXDocument.CreateNodeInGroundSpeak(xmlDocument, travelBugNode, "name", value);
			}
		}
    }
}
