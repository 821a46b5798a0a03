/*
 * Maps one groundspeak log element to typed properties: its id attribute, the date, type, finder
 * and text children, and the id or encoded attributes on those children. Every property reads or
 * writes the XML node directly, so nothing is cached and wrappers over the same node see each
 * other's changes. When something is absent, getters return a sentinel: "", DateTime.MinValue,
 * int.MinValue or false. Most setters ignore that same sentinel. Setters for attributes on a child
 * element look for that child first, and append an empty groundspeak child when it is missing.
 */
using System;
using System.Linq;
using System.Xml;

namespace GPXParser
{
    public class GPXLog
    {
		internal XmlNode logNode;
		
        /// <summary>
        /// Used to create new attributes and elements; the node constructor takes OwnerDocument, so
        /// the items it creates belong to the node's own document.
        /// </summary>
        private XmlDocument xmlDocument;
        
		internal GPXLog(XmlNode logNode)
		{
			this.logNode = logNode;
			this.xmlDocument = logNode.OwnerDocument;
		}
		
		/// <summary>
		/// Creates a detached log element; it appears in output only after the caller appends
		/// logNode somewhere.
		/// </summary>
		public GPXLog(XmlDocument xmlDocument)
		{   
		    this.xmlDocument = xmlDocument;
			logNode = xmlDocument.CreateElement("groundspeak", "log", GPXDocument.groundspeakExtensionURI);
		}

		public string LogID
        {
            get
            {
                XmlAttribute logIdAttribute = logNode.Attributes["id"];
                if (logIdAttribute != null)
                    return logIdAttribute.Value;
                else
                    return "";
            }
		    // Null or empty is ignored, so the id cannot be cleared here; Append replaces any id
		    // attribute already present.
		    set
		    {
                if (value == null || value == "")
                    return;

                XmlAttribute logIdAttribute = xmlDocument.CreateAttribute("id");
                logIdAttribute.InnerText = value;
                logNode.Attributes.Append(logIdAttribute);
		    }
		}

		public DateTime Date
        {
			get
			{
				string strVal = GPXDocument.GetNodeValueString(logNode, "date");
				if(strVal != null && strVal != "")
					return DateTime.Parse(strVal);
				else
					return DateTime.MinValue;
			}
			// The getter returns DateTime.MinValue for a missing date, and this setter skips it,
			// so copying an unset date writes nothing; other times are converted to UTC before
			// formatting.
			set
			{
				if(value == DateTime.MinValue)
					return;

				string strVal = value.ToUniversalTime().ToString(GPXDocument.GPXDateTimeFormatString);
				GPXDocument.CreateNodeInGroundSpeak(xmlDocument, logNode, "date", strVal);
			}
		}

		public string Type
        {
			get
			{
				return GPXDocument.GetNodeValueString(logNode, "type");
			}
			set
			{
				GPXDocument.CreateNodeInGroundSpeak(xmlDocument, logNode, "type", value);
			}
		}

		/// <summary>
		/// int.MinValue marks a missing type element or id attribute; an id that is not an integer
		/// makes int.Parse throw.
		/// </summary>
		public int TypeID
        {
			get
			{
                XmlNode logTypeNode = GPXDocument.FindNode(logNode, "type", false);
                if (logTypeNode == null)
                    return int.MinValue;

				XmlAttribute logTypeIdAttribute = logTypeNode.Attributes["id"];
				if(logTypeIdAttribute != null)
					return int.Parse(logTypeIdAttribute.Value);
				else
					return int.MinValue;
			}
			// Negative values, including the int.MinValue sentinel, are ignored. For 2, the type
			// child is found or appended at the end of the log and gets id="2", replacing any
			// earlier id.
			set
			{
                if (value < 0)
                    return;

                XmlAttribute logTypeIdAttribute = xmlDocument.CreateAttribute("id");
                logTypeIdAttribute.InnerText = value.ToString();

                XmlNode logTypeNode = GPXDocument.FindNode(logNode, "type", false);

                if (logTypeNode == null)
                {
                    logTypeNode = xmlDocument.CreateElement("groundspeak", "type", GPXDocument.groundspeakExtensionURI);
                    logNode.AppendChild(logTypeNode);
                }

                logTypeNode.Attributes.Append(logTypeIdAttribute);
			}
		}

		public string FinderText
        {
			get
			{
                return GPXDocument.GetNodeValueString(logNode, "finder");
            }
			set
			{
				GPXDocument.CreateNodeInGroundSpeak(xmlDocument, logNode, "finder", value);
			}
		}
		
		public string FinderID
        {
			get
			{
                XmlNode finderNode = GPXDocument.FindNode(logNode, "finder", false);
                if (finderNode == null)
                    return "";

                XmlAttribute finderIdAttribute = finderNode.Attributes["id"];
				if(finderIdAttribute != null)
					return finderIdAttribute.Value;
				else
					return "";
			}
		    set
		    {
                if (value == null || value == "")
                    return;

                XmlAttribute finderIdAttribute = xmlDocument.CreateAttribute("id");
                finderIdAttribute.InnerText = value;

                XmlNode finderNode = GPXDocument.FindNode(logNode, "finder", false);

                if (finderNode == null)
                {
                    finderNode = xmlDocument.CreateElement("groundspeak", "finder", GPXDocument.groundspeakExtensionURI);
                    logNode.AppendChild(finderNode);
                }

                finderNode.Attributes.Append(finderIdAttribute);
		    }
		}

		public string Text
        {
			get
			{
                return GPXDocument.GetNodeValueString(logNode, "text");
            }
			set
			{
				GPXDocument.CreateNodeInGroundSpeak(xmlDocument, logNode, "text", value);
			}
		}
		
		/// <summary>
		/// A missing text child and a missing encoded attribute both read as false.
		/// </summary>
		public bool TextEncoded
        {
			get
			{
                XmlNode textNode = GPXDocument.FindNode(logNode, "text", false);
                if (textNode == null)
                    return false;

				XmlAttribute textEncodedAttribute = textNode.Attributes["encoded"];
				if(textEncodedAttribute != null)
					return (Bool.Parse(textEncodedAttribute.Value)).Value;
				else
					return false;
			}
			// false is written as well as true (as "False" or "True"), so after any set the text
			// child exists and carries the attribute.
			set
			{
                XmlAttribute textEncodedAttribute = xmlDocument.CreateAttribute("encoded");
                textEncodedAttribute.InnerText = value.ToString();

                XmlNode textNode = GPXDocument.FindNode(logNode, "text", false);

                if (textNode == null)
                {
                    textNode = xmlDocument.CreateElement("groundspeak", "text", GPXDocument.groundspeakExtensionURI);
                    logNode.AppendChild(textNode);
                }

                textNode.Attributes.Append(textEncodedAttribute);
			}
		}
    }
}
