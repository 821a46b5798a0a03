/*
 * Builds and reads a track legend in the mgn namespace: a TrackLegend element holding DataInfo
 * entries, each with a Name, a DefaultColor and a series of Level children that pair a Color with
 * a numeric Value. Objects made from an XmlDocument create detached elements and can write.
 * Objects wrapping an existing node have no document, so their setters and AddColorAndValue need
 * the document constructor.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace GPXParser
{
    public class GPXTrackLegend
    {
        internal XmlNode trackLegendNode;
        private XmlDocument xmlDocument;

        #region Constructors

        internal GPXTrackLegend(XmlNode trackLegendNode)
        {
            this.trackLegendNode = trackLegendNode;
        }

        public GPXTrackLegend(XmlDocument xmlDocument)
        {
            this.xmlDocument = xmlDocument;
            // The new element is not attached anywhere; a caller has to append trackLegendNode to
            // a parent for it to be saved.
            trackLegendNode = xmlDocument.CreateElement("mgn", "TrackLegend", GPXDocument.mgnURI);
        }

        #endregion

        #region Properties

        public List<GPXDataInfo> GPXDataInfoList
        {
            get
            {
                List<GPXDataInfo> gpxDataInfoList = new List<GPXDataInfo>();
                // Exact, case-sensitive match on mgn:DataInfo, so entries with another prefix are
                // ignored.
                foreach (XmlNode dataInfoNode in trackLegendNode.ChildNodes)
                    if (dataInfoNode.Name == "mgn:DataInfo")
                        gpxDataInfoList.Add(new GPXDataInfo(dataInfoNode));

                return gpxDataInfoList;
            }
        }

        #endregion

        #region Public Methods

        public void AddGPXDataInfo(GPXDataInfo gpxDataInfo)
        {
            // The data info's node must come from the same XmlDocument; its prefixed name matches
            // what GPXDataInfoList looks for.
            trackLegendNode.AppendChild(gpxDataInfo.dataInfoNode);
        }

        #endregion

        #region GPXDataInfo Subclass

        public class GPXDataInfo
        {
            internal XmlNode dataInfoNode;
            private XmlDocument xmlDocument;

            #region Constructors

            internal GPXDataInfo(XmlNode dataInfoNode)
            {
                this.dataInfoNode = dataInfoNode;
            }

            public GPXDataInfo(XmlDocument xmlDocument)
            {
                this.xmlDocument = xmlDocument;
                dataInfoNode = xmlDocument.CreateElement("mgn", "DataInfo", GPXDocument.mgnURI);
            }

            #endregion

            #region Properties

            public string Name
            {
                // Reading ignores prefix and case and returns the first Name child. The setter
                // appends another Name on each call, so only the first assignment shows on reads.
                get { return GPXDocument.GetNodeValueString(dataInfoNode, "Name"); }
                set
                {
                    XmlNode nameNode = xmlDocument.CreateElement("mgn", "Name", GPXDocument.mgnURI);
                    nameNode.InnerText = value;
                    dataInfoNode.AppendChild(nameNode);
                }
            }

            public string DefaultColor
            {
                get { return GPXDocument.GetNodeValueString(dataInfoNode, "DefaultColor"); }
                set
                {
                    XmlNode defaultColorNode = xmlDocument.CreateElement("mgn", "DefaultColor", GPXDocument.mgnURI);
                    defaultColorNode.InnerText = value;
                    dataInfoNode.AppendChild(defaultColorNode);
                }
            }

            public List<string> Colors
            {
                get
                {
                    List<string> colorList = new List<string>();
                    // Colors and Values walk the same exact-named mgn:Level children in order, so
                    // index i of both lists describes the same level.
                    foreach (XmlNode levelNode in dataInfoNode.ChildNodes)
                        if (levelNode.Name == "mgn:Level")
                        {
                            string color = GPXDocument.GetNodeValueString(levelNode, "Color");
                            colorList.Add(color);
                        }
                    return colorList;
                }
            }

            public List<double> Values
            {
                get
                {
                    List<double> valueList = new List<double>();
                    foreach (XmlNode levelNode in dataInfoNode.ChildNodes)
                        if (levelNode.Name == "mgn:Level")
                        {
                            string value = GPXDocument.GetNodeValueString(levelNode, "Value");
                            // A level with no Value text gives Double.MinValue at its index, which
                            // keeps the two lists aligned.
                            double d = Double.MinValue;
                            if (value != null && value != "")
                                d = Double.Parse(value, GPXDocument.formatProvider);
                            valueList.Add(d);
                        }

                    return valueList;
                }
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Each call adds one Level holding Color then Value. For red and 2.5 it appends a
            /// level with Color red and Value text 2.5 at the end of the entry.
            /// </summary>
            public void AddColorAndValue(string color, double value)
            {
                XmlNode levelNode = xmlDocument.CreateElement("mgn", "Level", GPXDocument.mgnURI);

                XmlNode colorNode = xmlDocument.CreateElement("mgn", "Color", GPXDocument.mgnURI);
                colorNode.InnerText = color;
                levelNode.AppendChild(colorNode);

                XmlNode valueNode = xmlDocument.CreateElement("mgn", "Value", GPXDocument.mgnURI);
                valueNode.InnerText = value.ToString(GPXDocument.formatProvider);
                levelNode.AppendChild(valueNode);

                dataInfoNode.AppendChild(levelNode);
            }

            #endregion
        }

        #endregion
    }
}
