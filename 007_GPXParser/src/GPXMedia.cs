/*
 * Wraps one mgn media element whose inner text is the media path and whose type attribute holds
 * the media type. The public constructor picks a mediaPath or a media element according to its
 * toCompass flag.
 */
using System;
using System.Linq;
using System.Xml;

namespace GPXParser
{
    public class GPXMedia
    {
		internal XmlNode mediaNode;
		
        private XmlDocument xmlDocument;
                
        internal GPXMedia(XmlNode mediaNode)
        {
            this.mediaNode = mediaNode;
        }
        
        public GPXMedia(XmlDocument xmlDocument, bool toCompass)
        {
            this.xmlDocument = xmlDocument;

            if (toCompass)
                mediaNode = xmlDocument.CreateElement("mgn", "mediaPath", GPXDocument.mgnURI);
            else
                mediaNode = xmlDocument.CreateElement("mgn", "media", GPXDocument.mgnURI);
        }
        
        public string Path
        {
            get
            {
                return mediaNode.InnerText;
            }
            set
            {
                // Null is ignored, but an empty string is written and clears the existing text.
                if(value == null)
                    return;
                mediaNode.InnerText = value;
            }
        }
        
        public string Type
        {
            get
            {
                XmlAttribute typeAttribute = mediaNode.Attributes["type"];
                if(typeAttribute != null)
                    return typeAttribute.Value;
                else
                    return "";
            }
            set
            {
                // Null or empty leaves the attribute unchanged; otherwise Append replaces an
                // existing type attribute.
                if (value == null || value == "")
                    return;

                XmlAttribute typeAttribute = xmlDocument.CreateAttribute("type");
                typeAttribute.InnerText = value;
                mediaNode.Attributes.Append(typeAttribute);
            }
        }
    }
}
