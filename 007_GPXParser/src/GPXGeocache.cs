/*
 * Exposes one geocache waypoint element as typed properties over its XML. Plain waypoint fields
 * such as coordinates, sym and url live on the wpt element itself. Cache details sit in a prefixed
 * cache element found directly under the wpt or under its extensions child, with logs, attributes
 * and travel bugs in child containers of that cache element. Those containers are located lazily
 * and kept in fields; when the object has an XmlDocument, a missing one is created and attached on
 * first access, even from a getter. Getters fall back to empty strings, MinValue markers or 1, and
 * most element setters append a new element instead of replacing an old one.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace GPXParser
{
    public class GPXGeocache : GPXUserObject
    {
        /// <summary>
        /// Cached cache element. Once set it is returned without searching again, so cache elements
        /// that other code adds to the XML later are not noticed.
        /// </summary>
        private XmlNode groundspeakCacheNode;
        private XmlNode logsNode;
        private XmlNode attributesNode;
        private XmlNode travelbugsNode;

        #region Constructors

        /// <summary>
        /// Wraps an existing wpt element; the cache element and its containers are then looked up
        /// among its children.
        /// </summary>
        public GPXGeocache(XmlNode xmlNode) : base(xmlNode) { }
        /// <summary>
        /// Without a route point, a new wpt is appended to the document root, which must already
        /// exist, for example after FillGpxDocument. With a route point, its own node is reused, so
        /// the cache fields are written into the route point.
        /// </summary>
        public GPXGeocache(XmlDocument xmlDocument, GPXRoutePoint gpxRoutePoint)
        {
            this.xmlDocument = xmlDocument;
            if (gpxRoutePoint == null)
            {
                this.xmlNode = xmlDocument.CreateElement("wpt");
                xmlDocument.DocumentElement.AppendChild(this.xmlNode);
            }
            else
            {
                this.xmlNode = gpxRoutePoint.routePointNode;
            }
        }

        #endregion

        #region Properties

        public double Latitude
        {
            get
            {
                // A missing lat attribute reads as Double.MinValue; its text is parsed with
                // invariant formatting.
                XmlAttribute latAttr = xmlNode.Attributes["lat"];
                if (latAttr != null)
                    return Double.Parse(latAttr.Value, GPXDocument.formatProvider);
                else
                    return Double.MinValue;
            }
            set
            {
                // Double.MinValue is ignored, so a not-set value read from another object can be
                // copied without writing anything.
                if (value == Double.MinValue)
                    return;

                XmlAttribute latAttr = xmlDocument.CreateAttribute("lat");
                latAttr.InnerText = value.ToString(GPXDocument.formatProvider);
                // Append replaces an attribute of the same name, so unlike the element setters,
                // setting the coordinate again overwrites it.
                xmlNode.Attributes.Append(latAttr);
            }
        }

        public double Longitude
        {
            get
            {
                XmlAttribute lonAttr = xmlNode.Attributes["lon"];
                if (lonAttr != null)
                    return Double.Parse(lonAttr.Value, GPXDocument.formatProvider);
                else
                    return Double.MinValue;
            }
            set
            {
                if (value == Double.MinValue)
                    return;

                XmlAttribute lonAttr = xmlDocument.CreateAttribute("lon");
                lonAttr.InnerText = value.ToString(GPXDocument.formatProvider);
                xmlNode.Attributes.Append(lonAttr);
            }
        }

        public double Elevation
        {
            // Reads and writes the ele child with the Double.MinValue not-set marker shared by
            // GetNodeValueDouble and CreateNode.
            get { return GPXDocument.GetNodeValueDouble(xmlNode, "ele"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "ele", value); }
        }

        public string Sym
        {
            get { return GPXDocument.GetNodeValueString(xmlNode, "sym"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "sym", value); }
        }

        public string Type
        {
            get { return GPXDocument.GetNodeValueString(xmlNode, "type"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "type", value); }
        }

        public string CacheID
        {
            get
            {
                // Reading through GroundspeakCacheNode can create an empty cache element when the
                // object has a document; a missing id attribute reads as an empty string.
                if (GroundspeakCacheNode != null)
                {
                    XmlAttribute cacheIDAttr = GroundspeakCacheNode.Attributes["id"];
                    if (cacheIDAttr != null)
                        return cacheIDAttr.Value;
                }
                return "";
            }
            set
            {
                // Empty ids write nothing; otherwise the cache element is created if needed and
                // its id attribute is replaced.
                if (value == null || value == "")
                    return;

                XmlAttribute cacheIDAttr = xmlDocument.CreateAttribute("id");
                cacheIDAttr.Value = value;
                GroundspeakCacheNode.Attributes.Append(cacheIDAttr);
            }
        }

        public bool Available
        {
            get
            {
                // A missing cache element or a missing available attribute reads as false.
                if (GroundspeakCacheNode != null)
                {
                    XmlAttribute availableAttr = GroundspeakCacheNode.Attributes["available"];
                    if (availableAttr != null)
                        return Bool.Parse(availableAttr.Value).Value;
                }
                return false;
            }
            set
            {
                XmlAttribute availableAttr = xmlDocument.CreateAttribute("available");
                // bool.ToString writes True or False. The setter has no skip value, so every
                // assignment touches the cache element and creates it if needed.
                availableAttr.Value = value.ToString();
                GroundspeakCacheNode.Attributes.Append(availableAttr);
            }
        }

        public bool Archived
        {
            get
            {
                if (GroundspeakCacheNode != null)
                {
                    XmlAttribute archivedAttr = GroundspeakCacheNode.Attributes["archived"];
                    if (archivedAttr != null)
                        return Bool.Parse(archivedAttr.Value).Value;
                }
                return false;
            }
            set
            {
                // Same always-write rule as Available, using the archived attribute.
                XmlAttribute archivedAttr = xmlDocument.CreateAttribute("archived");
                archivedAttr.Value = value.ToString();
                GroundspeakCacheNode.Attributes.Append(archivedAttr);
            }
        }

        public string WaypointName
        {
            get { return GPXDocument.GetNodeValueString(xmlNode, "name"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "name", value); }
        }

        /// <summary>
        /// Name comes from the cache element's name child, not from the wpt's own name, which
        /// WaypointName reads.
        /// </summary>
        public override string Name
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "name"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "name", value); }
        }

        public string PlacedBy
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "placed_by"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "placed_by", value); }
        }

        public string OwnerID
        {
            get
            {
                // Uses the id attribute of the first owner child; the result is empty when either
                // the owner or the id is missing.
                XmlNode ownerNode = GPXDocument.FindNode(GroundspeakCacheNode, "owner", false);
                if (ownerNode == null)
                    return "";

                XmlAttribute ownerIdAttr = ownerNode.Attributes["id"];
                if (ownerIdAttr != null)
                    return ownerIdAttr.Value;
                else
                    return "";
            }
            set
            {
                if (value == null || value == "")
                    return;

                XmlAttribute OwnerIDAttr = xmlDocument.CreateAttribute("id");
                OwnerIDAttr.InnerText = value.ToString();
                XmlNode ownerNode = GPXDocument.FindNode(GroundspeakCacheNode, "owner", false);
                // With no owner element yet, a placeholder owner with the text - is created so the
                // id has an element to attach to, and it is then looked up again.
                if (ownerNode == null)
                {
                    OwnerText = "-";
                    ownerNode = GPXDocument.FindNode(GroundspeakCacheNode, "owner", false);
                }
                ownerNode.Attributes.Append(OwnerIDAttr);
            }
        }

        public string OwnerText
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "owner"); }
            // Appends a new owner element on each assignment; reads always see the first one.
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "owner", value); }
        }

        public string GroundspeakType
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "type"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "type", value); }
        }

        public int GroundspeakTypeId
        {
            get
            {
                // Returns Int32.MinValue when there is no type element or it has no id; a
                // non-numeric id makes Int32.Parse throw.
                XmlNode typeNode = GPXDocument.FindNode(GroundspeakCacheNode, "type", false);
                if (typeNode == null)
                    return Int32.MinValue;

                XmlAttribute idAttr = typeNode.Attributes["id"];
                if (idAttr != null)
                    return Int32.Parse(idAttr.Value);
                else
                    return Int32.MinValue;
            }
            set
            {
                // Negative values are skipped, which also covers Int32.MinValue, the marker the
                // getter returns for a missing id; 0 and above are written.
                if (value < 0)
                    return;

                XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                idAttr.InnerText = value.ToString();
                XmlNode typeNode = GPXDocument.FindNode(GroundspeakCacheNode, "type", false);
                // As with OwnerID, a placeholder type element with the text - is created when none
                // exists, and GroundspeakType then reads -.
                if (typeNode == null)
                {
                    GroundspeakType = "-";
                    typeNode = GPXDocument.FindNode(GroundspeakCacheNode, "type", false);
                }
                typeNode.Attributes.Append(idAttr);
            }
        }

        public string ContainerText
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "container"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "container", value); }
        }

        public int ContainerId
        {
            get
            {
                XmlNode containerNode = GPXDocument.FindNode(GroundspeakCacheNode, "container", false);
                if (containerNode == null)
                    return Int32.MinValue;

                XmlAttribute idAttr = containerNode.Attributes["id"];
                if (idAttr != null)
                    return Int32.Parse(idAttr.Value);
                else
                    return Int32.MinValue;
            }
            set
            {
                // Same rules as GroundspeakTypeId: negatives and the Int32.MinValue marker are
                // dropped, and a placeholder container with the text - is made when needed.
                if (value < 0)
                    return;

                XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                idAttr.InnerText = value.ToString();
                XmlNode containerNode = GPXDocument.FindNode(GroundspeakCacheNode, "container", false);
                if (containerNode == null)
                {
                    ContainerText = "-";
                    containerNode = GPXDocument.FindNode(GroundspeakCacheNode, "container", false);
                }
                containerNode.Attributes.Append(idAttr);
            }
        }

        public List<GPXAttribute> Attributes
        {
            get
            {
                List<GPXAttribute> gpxAttributeList = new List<GPXAttribute>();
                // Reading the list can create an empty attributes container. Each child node of it
                // becomes one GPXAttribute, in document order.
                if (AttributesNode != null)
                    foreach (XmlNode attrNode in AttributesNode.ChildNodes)
                        gpxAttributeList.Add(new GPXAttribute(attrNode));
                return gpxAttributeList;
            }
        }

        public double Difficulty
        {
            get
            {
                string s = GPXDocument.GetNodeValueString(GroundspeakCacheNode, "difficulty");
                if (s != "")
                {
                    return Double.Parse(s, GPXDocument.formatProvider);
                }
                // A missing difficulty reads as 1, not as a MinValue marker, so it cannot be told
                // apart from a stored 1.
                return 1;
            }
            set
            {
                // There is no skip value here: every assignment appends a difficulty element, for
                // example 1.5 written as the text 1.5.
                GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "difficulty", value.ToString(GPXDocument.formatProvider));
            }
        }

        public double Terrain
        {
            get
            {
                string s = GPXDocument.GetNodeValueString(GroundspeakCacheNode, "terrain");
                if (s != "")
                {
                    return Double.Parse(s, GPXDocument.formatProvider);
                }
                // Terrain has the same default of 1 and the same always-append setter as
                // Difficulty.
                return 1;
            }
            set
            {
                GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "terrain", value.ToString(GPXDocument.formatProvider));
            }
        }

        public string Country
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "country"); }
            // value.ToString() on a string returns the string itself; an empty string writes
            // nothing because CreateNodeInGroundSpeak skips it.
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "country", value.ToString()); }
        }

        public string State
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "state"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "state", value.ToString()); }
        }

        public string ShortDescription
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "short_description"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "short_description", value.ToString()); }
        }

        public string Long_description
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "long_description"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "long_description", value.ToString()); }
        }

        public string EncodedHints
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "encoded_hints"); }
            set { GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "encoded_hints", value.ToString()); }
        }

        public string PersonalNote
        {
            get { return GPXDocument.GetNodeValueString(GroundspeakCacheNode, "personal_note"); }
            set
            {
                if (value == null || value == "")
                    return;

                GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "personal_note", value);
            }
        }

        public int FavoritePoints
        {
            // A missing or empty favorite_points reads as Int32.MinValue; negative assignments,
            // that marker included, are ignored.
            get { return GPXDocument.GetNodeValueInt(GroundspeakCacheNode, "favorite_points"); }
            set
            {
                if (value < 0)
                    return;

                GPXDocument.CreateNodeInGroundSpeak(xmlDocument, GroundspeakCacheNode, "favorite_points", value.ToString());
            }
        }

        public string Source
        {
            // Source, URL and URLName live as unprefixed children of the wpt itself, not inside
            // the cache element.
            get { return GPXDocument.GetNodeValueString(xmlNode, "source"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "source", value); }
        }

        public string URL
        {
            get { return GPXDocument.GetNodeValueString(xmlNode, "url"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "url", value); }
        }

        public string URLName
        {
            get { return GPXDocument.GetNodeValueString(xmlNode, "urlname"); }
            set { GPXDocument.CreateNode(xmlDocument, xmlNode, "urlname", value); }
        }

        public List<GPXLog> Logs
        {
            get
            {
                List<GPXLog> gpxLogList = new List<GPXLog>();
                // The first read can create an empty logs container when a document is present;
                // each child of that container is wrapped as one GPXLog.
                if (LogsNode != null)
                    foreach (XmlNode logNode in LogsNode.ChildNodes)
                        gpxLogList.Add(new GPXLog(logNode));
                return gpxLogList;
            }
        }

        public List<GPXTravelBug> TravelBugs
        {
            get
            {
                List<GPXTravelBug> gpxTravelBugList = new List<GPXTravelBug>();
                // Follows the same find-or-create rule as Logs, wrapping each child of the
                // travelbugs container.
                if (TravelbugsNode != null)
                    foreach (XmlNode travelBugNode in TravelbugsNode.ChildNodes)
                        gpxTravelBugList.Add(new GPXTravelBug(travelBugNode));
                return gpxTravelBugList;
            }
        }

        #endregion

        #region Private Properties

        private XmlNode GroundspeakCacheNode
        {
            get
            {
                // Lookup order is a cache child of the wpt with any prefix, then a cache child of
                // its first extensions child, also with any prefix.
                if (groundspeakCacheNode != null)
                    return groundspeakCacheNode;

                // See if we can find '<cache ...' (the GroundspeakCacheNode)
                groundspeakCacheNode = GPXDocument.FindNode(xmlNode, "cache", false);
                XmlNode extensionsNode = GPXDocument.FindNode(xmlNode, "extensions", false);
                if (groundspeakCacheNode == null && extensionsNode != null)
                    groundspeakCacheNode = GPXDocument.FindNode(extensionsNode, "cache", false);

                // We found it!
                if (groundspeakCacheNode != null)
                    return groundspeakCacheNode;

                // We only get here if we didn't find it, and now we need to create it!

                if (xmlDocument == null)
                    return null;

                // Without an extensions child, the new cache element goes directly under the wpt.
                // The xmlDocument null check above keeps document-less objects from creating
                // anything.
                if (extensionsNode == null)
                    extensionsNode = xmlNode;

                // The element is created in groundspeakExtensionURI with its fixed prefix and kept
                // in the field, so later calls reuse it.
                groundspeakCacheNode = xmlDocument.CreateElement("groundspeak:cache", GPXDocument.groundspeakExtensionURI);
                extensionsNode.AppendChild(groundspeakCacheNode);

                return groundspeakCacheNode;
            }
        }

        private XmlNode LogsNode
        {
            get 
            {
                // Returns the cached logs container, or else finds it under the cache element or
                // creates it when a document is present. It stays null when there is no cache
                // element.
                if (logsNode != null)
                    return logsNode;

                if (GroundspeakCacheNode != null)
                {
                    logsNode = GPXDocument.FindNode(GroundspeakCacheNode, "logs", false);
                    if (logsNode == null && xmlDocument != null)
                    {
                        logsNode = xmlDocument.CreateElement("groundspeak:logs", GPXDocument.groundspeakExtensionURI);
                        GroundspeakCacheNode.AppendChild(logsNode);                    
                    }
                }

                return logsNode;
            }
        }

        private XmlNode AttributesNode
        {
            get
            {
                // Same find-or-create pattern as LogsNode, for the attributes container.
                if (attributesNode != null)
                    return attributesNode;

                if (GroundspeakCacheNode != null)
                {
                    attributesNode = GPXDocument.FindNode(GroundspeakCacheNode, "attributes", false);
                    if (attributesNode == null && xmlDocument != null)
                    {
                        attributesNode = xmlDocument.CreateElement("groundspeak:attributes", GPXDocument.groundspeakExtensionURI);
                        GroundspeakCacheNode.AppendChild(attributesNode);
                    }
                }

                return attributesNode;
            }
        }

        private XmlNode TravelbugsNode
        {
            get
            {
                // Same find-or-create pattern as LogsNode, for the travelbugs container.
                if (travelbugsNode != null)
                    return travelbugsNode;

                if (GroundspeakCacheNode != null)
                {
                    travelbugsNode = GPXDocument.FindNode(GroundspeakCacheNode, "travelbugs", false);
                    if (travelbugsNode == null && xmlDocument != null)
                    {
                        travelbugsNode = xmlDocument.CreateElement("groundspeak:travelbugs", GPXDocument.groundspeakExtensionURI);
                        GroundspeakCacheNode.AppendChild(travelbugsNode);
                    }
                }

                return travelbugsNode;
            }
        }

        #endregion

        #region Public Methods

        public void AddGPXLog(GPXLog gpxLog)
        {
            // LogsNode must be non-null, which needs a document when elements are missing. The
            // log's node has to belong to the same XmlDocument for AppendChild to accept it, and
            // it is moved if it already has a parent.
            LogsNode.AppendChild(gpxLog.logNode);
        }

        public void AddGPXTravelBug(GPXTravelBug gpxTravelBug)
        {
            // Same requirements as AddGPXLog, applied to the travelbugs container.
            TravelbugsNode.AppendChild(gpxTravelBug.travelBugNode);
        }

        public void AddGPXAttribute(GPXAttribute gpxAttribute)
        {
            // Same requirements as AddGPXLog, applied to the attributes container.
            AttributesNode.AppendChild(gpxAttribute.attributeNode);
        }

        #endregion

    }
}
