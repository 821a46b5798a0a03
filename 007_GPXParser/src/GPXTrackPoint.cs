/*
 * Wraps a trkpt element. The lat and lon attributes are parsed and written with
 * GPXDocument.formatProvider, while ele, time and speed are child elements handled by the
 * GPXDocument helpers.
 */
using System;
using System.Linq;
using System.Xml;

namespace GPXParser
{
    public class GPXTrackPoint
    {
		/// <summary>
		/// Holds the element behind every property; each property reads and writes it directly.
		/// </summary>
		internal XmlNode trackPointNode;
		
        private XmlDocument xmlDocument;
        
		internal GPXTrackPoint(XmlNode trackPointNode)
		{
			this.trackPointNode = trackPointNode;
			this.xmlDocument = trackPointNode.OwnerDocument;
		}
		
		public GPXTrackPoint(XmlDocument xmlDocument)
		{
            this.xmlDocument = xmlDocument;
			trackPointNode = xmlDocument.CreateElement("trkpt");
		}

		public double Latitude
        {
			get
			{
				// double.MinValue stands for a missing attribute, and the setter skips it, so an
				// unset coordinate copied from one point to another writes nothing.
				XmlAttribute latAttribute = trackPointNode.Attributes["lat"];
				if(latAttribute != null)
					return double.Parse(latAttribute.Value, GPXDocument.formatProvider);
				else
					return double.MinValue;
			}
			set
			{
				if(value == double.MinValue)
					return;

                XmlAttribute latAttribute = xmlDocument.CreateAttribute("lat");
                // Using formatProvider for both writing and parsing keeps the number format the
                // same in both directions; Append replaces an earlier lat.
                latAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
                trackPointNode.Attributes.Append(latAttribute);
			}
		}
		
		public double Longitude
        {
			get
			{
				XmlAttribute lonAttribute = trackPointNode.Attributes["lon"];
				if(lonAttribute != null)
					return double.Parse(lonAttribute.Value, GPXDocument.formatProvider);
				else
					return double.MinValue;
			}
			set
			{
				if(value == double.MinValue)
					return;

                XmlAttribute lonAttribute = xmlDocument.CreateAttribute("lon");
                lonAttribute.InnerText = value.ToString(GPXDocument.formatProvider);
                trackPointNode.Attributes.Append(lonAttribute);
			}
		}
		
		public double Elevation
        {
			get
			{
                return GPXDocument.GetNodeValueDouble(trackPointNode, "ele");
            }
			set
			{
                GPXDocument.CreateNode(xmlDocument, trackPointNode, "ele", value);
			}
		}
		
		public DateTime Time
        {
			get
			{
				// DateTime.MinValue means no time element or empty text. The setter skips that
				// sentinel and converts other values to UTC before formatting.
				string strVal = GPXDocument.GetNodeValueString(trackPointNode, "time");
				if(strVal != null && strVal != "")
					return DateTime.Parse(strVal);
				else
					return DateTime.MinValue;
			}
			set
			{
				if(value == DateTime.MinValue)
					return;

				string strVal = value.ToUniversalTime().ToString(GPXDocument.GPXDateTimeFormatString);
				GPXDocument.CreateNode(xmlDocument, trackPointNode, "time", strVal);
			}
		}
		
		public double Speed
        {
			get
			{
                return GPXDocument.GetNodeValueDouble(trackPointNode, "speed");
            }
			set
			{
                GPXDocument.CreateNode(xmlDocument, trackPointNode, "speed", value);
			}
		}
    }
}
