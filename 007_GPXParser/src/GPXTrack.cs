/*
 * Wraps a trk element on top of GPXUserObject, using its xmlNode and xmlDocument. The plain cmt,
 * src and desc fields go through GPXDocument node helpers. The track legend lives under the mgn
 * extensions node, and color and flags are caldarel elements under extensions. Segments are read
 * by scanning trkseg children and added by appending the segment's node.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GPXParser
{
    public class GPXTrack : GPXUserObject
    {
		internal GPXTrack(XmlNode xmlNode) : base(xmlNode)
		{
		}

		public GPXTrack(XmlDocument xmlDocument) : base(xmlDocument, "trk")
		{
		}
		
		public GPXTrackLegend GPXTrackLegend
		{
			get
			{
				XmlNode mgnExtensionsNode = GPXDocument.GetMGNExtensionsNode(xmlNode, xmlDocument);
				
				// With no mgn extensions node, or no TrackLegend child under it, the getter
				// returns null.
				if (mgnExtensionsNode == null)
					return null;

				XmlNode mediaNode = GPXDocument.FindNode(mgnExtensionsNode, "TrackLegend", false);

				if (mediaNode == null)
					return null;

                GPXTrackLegend gpxTrackLegend = new GPXTrackLegend(mediaNode);

				return gpxTrackLegend;
			}
			set
			{
				// Null is ignored, so a legend cannot be removed through this setter. An existing
				// TrackLegend is removed before the new node is appended, keeping one legend under
				// the mgn extensions.
				if (value == null)
					return;
				
				XmlNode mgnExtensionsNode = GPXDocument.GetMGNExtensionsNode(xmlNode, xmlDocument);
				XmlNode oldLegendNode = GPXDocument.FindNode(mgnExtensionsNode, "TrackLegend", false);
				if (oldLegendNode != null)
					mgnExtensionsNode.RemoveChild(oldLegendNode);
				
				mgnExtensionsNode.AppendChild(value.trackLegendNode);
				
			}
		}
		
		public string Comment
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

		public string Source
        {
			get
			{
                return GPXDocument.GetNodeValueString(xmlNode, "src");
			}
			set
			{
				GPXDocument.CreateNode(xmlDocument, xmlNode, "src", value);
			}
		}
		
		public string Description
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
		
		public int Color
        {
			get
			{
                // The getter only looks for existing nodes and creates none. Three cases return
                // the default 8912896: a missing extensions node, a missing color child (reading
                // InnerText on null throws) and unparsable text.
                XmlNode extensionsNode = GPXDocument.FindNode(xmlNode, "extensions", false);

                if (extensionsNode == null)
                    return 8912896;

                XmlNode colorNode = GPXDocument.FindNode(extensionsNode, "color", false);
                try
                {
                    return int.Parse(colorNode.InnerText);
                }
                catch
                {
                    return 8912896;
                }
            }
			set
			{
                // A caldarel color child is created when FindNode finds none; then its text is
                // replaced with the decimal value.
                XmlNode extensionsNode = GPXDocument.GetExtensionsNode(xmlNode);
                XmlNode colorNode = GPXDocument.FindNode(extensionsNode, "color", false);

                if (colorNode == null)
                {
                    colorNode = xmlDocument.CreateElement("caldarel", "color", GPXDocument.caldarelURI);
                    extensionsNode.AppendChild(colorNode);
                }
                colorNode.InnerText = value.ToString();
            }
		}

		public int Flags
        {
			get
			{
                // Same lookup as Color, with int.MinValue returned for anything missing or
                // unparsable.
                XmlNode extensionsNode = GPXDocument.FindNode(xmlNode, "extensions", false);

                if (extensionsNode == null)
                    return int.MinValue;

                XmlNode flagsNode = GPXDocument.FindNode(extensionsNode, "flags", false);
				try
				{
					return int.Parse(flagsNode.InnerText);
				}
				catch
				{
					return int.MinValue;
				}
			}
			set
			{
                XmlNode extensionsNode = GPXDocument.GetExtensionsNode(xmlNode);
                XmlNode flagsNode = GPXDocument.FindNode(extensionsNode, "flags", false);

                if (flagsNode == null)
                {
                    flagsNode = xmlDocument.CreateElement("caldarel", "flags", GPXDocument.caldarelURI);
                    extensionsNode.AppendChild(flagsNode);
                }
                flagsNode.InnerText = value.ToString();
			}
		}

		public List<GPXTrackSegment> TrackSegments
        {
			get
			{
				List<GPXTrackSegment> trackSegments = new List<GPXTrackSegment>();

				foreach(XmlNode node in xmlNode.ChildNodes)
				{
					// Name is the qualified name, so only unprefixed trkseg children match.
					if(node.Name == "trkseg")
                        trackSegments.Add(new GPXTrackSegment(node));
				}

				return trackSegments;
			}
		}

		public void AddGPXTrackSegment(GPXTrackSegment gpxTrackSegment)
		{
			xmlNode.AppendChild(gpxTrackSegment.trackSegmentNode);	
		}
    }
}
