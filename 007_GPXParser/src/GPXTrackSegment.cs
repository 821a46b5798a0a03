/*
 * Wraps a trkseg element. It lists the trkpt children as GPXTrackPoint wrappers, appends new
 * points, and stores an onroute flag through the GPXDocument mgn string helpers.
 */
using System.Collections.Generic;
using System.Xml;

namespace GPXParser
{
    public class GPXTrackSegment
    {
		internal XmlNode trackSegmentNode;
		
        private XmlDocument xmlDocument;
                
		internal GPXTrackSegment(XmlNode trackSegmentNode)
		{
			this.trackSegmentNode = trackSegmentNode;
		}
		
		public GPXTrackSegment(XmlDocument xmlDocument)
		{
            this.xmlDocument = xmlDocument;
			trackSegmentNode = xmlDocument.CreateElement("trkseg");
		}

		public List<GPXTrackPoint> TrackPoints
        {
			get
			{
				List<GPXTrackPoint> trackPoints = new List<GPXTrackPoint>();

				foreach (XmlNode node in trackSegmentNode.ChildNodes)
				{
					// Only children named exactly trkpt are wrapped; any other child is skipped.
					if(node.Name == "trkpt")
                        trackPoints.Add(new GPXTrackPoint(node));
				}

				return trackPoints;
			}
		}

        public Bool OnRoute
        {
			get
			{
                string strVal = GPXDocument.GetMgnString("onroute", trackSegmentNode);

                return Bool.Parse(strVal);
			}
            set
            {
                // A null Bool leaves the stored value untouched; otherwise the text of its
                // underlying bool is written.
                if (value.IsNull)
                    return;

                GPXDocument.SetMgnString("onroute", value.Value.ToString(), trackSegmentNode, xmlDocument);
            }
        }

		public void AddGPXTrackPoint(GPXTrackPoint gpxTrackPoint)
		{
			trackSegmentNode.AppendChild(gpxTrackPoint.trackPointNode);	
		}
    }
}
