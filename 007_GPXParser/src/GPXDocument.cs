/*
 * Wraps a single XmlDocument that holds GPX data or an address book, and supplies the static XML
 * helpers that the wrapper classes in this namespace use to read and write their fields. A
 * document is either loaded from disk with LoadDataFromFile or started empty with FillGpxDocument.
 * The list properties then walk the root's direct children and wrap the matching elements,
 * skipping any that throw while being wrapped, and Save writes the tree back out. The static
 * helpers share one convention: a missing or empty value reads as an empty string, Int32.MinValue
 * or Double.MinValue, and the matching CreateNode overloads skip those same values so nothing is
 * written for them. Child lookups go through FindNode, which can ignore namespace prefixes and
 * letter case.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace GPXParser
{
    public class GPXDocument
    {
        #region Private Data Members

        /// <summary>
        /// Holds the loaded or built tree. It is null until LoadDataFromFile or FillGpxDocument
        /// runs, and again after ResetXmlDocument, and the list properties dereference it without a
        /// check.
        /// </summary>
        private XmlDocument doc = null;

        #endregion

        /// <summary>
        /// Shared by every parse and format of doubles across the namespace, so numbers use the
        /// invariant '.' decimal separator whatever the current culture is.
        /// </summary>
        internal static FormatProvider formatProvider = new FormatProvider();
        internal static string mgnURI = "http://www.valnotixgps.com/mgnext/0/2";
        internal static string caldarelURI = "http://www.valnotixgps.com/caldarel/1/0";
        internal static string groundspeakExtensionURI = "http://www.groundspeak.com/cache/1/0";

        /// <summary>
        /// Answers date requests with the invariant date format and every other request, numbers
        /// included, with the invariant number format.
        /// </summary>
        internal class FormatProvider : IFormatProvider
        {
            public object GetFormat(Type formatType)
            {
                if (typeof(DateTimeFormatInfo) == formatType)
                    return DateTimeFormatInfo.InvariantInfo;
                else
                    return NumberFormatInfo.InvariantInfo;
            }
        }

        public GPXDocument()
        {
        }

        /// <summary>
        /// Returns null when the node has no mgn extensions block or that block has no medialist
        /// child. Because a document is passed on, the mgn extensions block is created and attached
        /// as a side effect even when no medialist is then found.
        /// </summary>
        internal static GPXMediaList GetGPXMediaList(XmlDocument xmlDocument, XmlNode xmlNode)
        {
            XmlNode extensionsNode = GetMGNExtensionsNode(xmlNode, xmlDocument);
            if (extensionsNode == null)
                return null;

            XmlNode mediaListNode = GPXDocument.FindNode(extensionsNode, "medialist", false);
            if (mediaListNode == null)
                return null;

            GPXMediaList gpxMediaList = new GPXMediaList(mediaListNode);
            return gpxMediaList;
        }

        /// <summary>
        /// Looks only for a child named exactly extensions, with no prefix. When there is none it
        /// returns the node itself, and callers compare the result against the input to tell
        /// whether a real extensions element was found.
        /// </summary>
        internal static XmlNode GetExtensionsNode(XmlNode xmlNode)
        {
            XmlNode extensionsNode = GPXDocument.FindNode(xmlNode, "extensions", true);
            if (extensionsNode == null)
                return xmlNode;
            return extensionsNode;
        }

        /// <summary>
        /// Finds the prefixed extensions block (any prefix, for example mgn:extensions) inside the
        /// plain extensions child, or directly inside the node when that child is missing. Without
        /// a document it only reads: it falls back to the plain extensions element if one exists
        /// and otherwise returns null. With a document it creates an mgn:extensions element and
        /// appends it there, so a later call finds that element instead of creating another.
        /// </summary>
        internal static XmlNode GetMGNExtensionsNode(XmlNode xmlNode, XmlDocument xmlDocument)
        {
            XmlNode extensionsNode = GetExtensionsNode(xmlNode);

            XmlNode mgnExtensionsNode = GPXDocument.FindNode(extensionsNode, "extensions", false);
            if (mgnExtensionsNode == null)
            {
                if (xmlDocument == null)
                {
                    if (extensionsNode != xmlNode)  // Found it
                        return extensionsNode;
                    else
                        return null;  // couldn't find it, and no xmlDocument to create it
                }

                mgnExtensionsNode = xmlDocument.CreateElement("mgn:extensions", mgnURI);
                extensionsNode.AppendChild(mgnExtensionsNode);
            }

            return mgnExtensionsNode;
        }

        internal static string GetMgnString(string nodeName, XmlNode xmlNode)
        {
            // Passing no document keeps this read path from adding elements to the tree; a missing
            // block reads as an empty string.
            XmlNode extensionsNode = GetMGNExtensionsNode(xmlNode, null);
            if (extensionsNode == null)
                return "";

            return GetNodeValueString(extensionsNode, nodeName);
        }

        internal static void SetMgnString(string nodeName, string value, XmlNode xmlNode, XmlDocument xmlDocument)
        {
            // Empty strings write nothing, matching the empty string that GetMgnString returns for
            // a missing value.
            if (value == "")
                return;

            // Each call appends a new element rather than replacing an existing one of the same
            // name, so setting twice leaves two entries and GetMgnString returns the first.
            XmlNode extensionNode = GetMGNExtensionsNode(xmlNode, xmlDocument);

            XmlNode node = xmlDocument.CreateElement("mgn", nodeName, mgnURI);
            node.InnerText = value;
            extensionNode.AppendChild(node);
        }

        internal static void SetGPXMediaList(XmlDocument xmlDocument, XmlNode xmlNode, GPXMediaList gpxMediaList)
        {
            if (gpxMediaList == null)
                return;
            XmlNode extensionsNode = GetMGNExtensionsNode(xmlNode, xmlDocument);
            // The media list's node is moved under the mgn extensions block, which is created if
            // needed; the node has to come from the same XmlDocument for AppendChild to accept it.
            extensionsNode.AppendChild(gpxMediaList.mediaListNode);
        }

        public static string GPXDateTimeFormatString
        {
            // Quoted literals keep the separators fixed regardless of culture. The pattern
            // includes milliseconds and a trailing Z, which labels the value as UTC without
            // converting it.
            get { return "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'"; }
        }

        internal static int GetNodeValueInt(XmlNode parentNode, string name)
        {
            // Missing or empty text yields Int32.MinValue as a not-set marker; non-numeric text
            // makes Int32.Parse throw.
            string s = GetNodeValueString(parentNode, name);
            if (s != null && s != "")
                return Int32.Parse(s);
            else
                return Int32.MinValue;
        }

        internal static double GetNodeValueDouble(XmlNode parentNode, string name)
        {
            // Same pattern as GetNodeValueInt, with Double.MinValue as the marker and invariant
            // parsing, so the text 12.5 reads as 12.5 on every culture.
            string s = GetNodeValueString(parentNode, name);
            if (s != null && s != "")
                return Double.Parse(s, formatProvider);
            else
                return Double.MinValue;
        }

        /// <summary>
        /// Matches the child by local name, ignoring prefix and case, takes the first match and
        /// trims surrounding whitespace. A null parent and a missing child both give an empty
        /// string, never null.
        /// </summary>
        internal static string GetNodeValueString(XmlNode parentNode, string name)
        {
            if (parentNode == null)
                return "";

            XmlNode node = FindNode(parentNode, name, false);
            if (node == null)
                return "";

            return node.InnerText.Trim();
        }

        internal static void CreateNode(XmlDocument xmlDocument, XmlNode parentNode, string name, int value)
        {
            // Int32.MinValue is the not-set marker from GetNodeValueInt, so a value read from a
            // missing element writes nothing back.
            if (value == Int32.MinValue)
                return;
            CreateNode(xmlDocument, parentNode, name, value.ToString());
        }

        internal static void CreateNode(XmlDocument xmlDocument, XmlNode parentNode, string name, double value)
        {
            // Same rule for Double.MinValue. Other values are written with invariant formatting,
            // so 2.5 becomes the text 2.5.
            if (value == Double.MinValue)
                return;
            CreateNode(xmlDocument, parentNode, name, value.ToString(formatProvider));
        }

        /// <summary>
        /// Creates an element without a namespace and appends it, so an existing element of the
        /// same name stays and the new one follows it; null or empty values add nothing.
        /// </summary>
        internal static void CreateNode(XmlDocument xmlDocument, XmlNode parentNode, string name, string value)
        {
            if (value == null || value == "")
                return;

            XmlNode node = xmlDocument.CreateElement(name);
            node.InnerText = value;
            parentNode.AppendChild(node);
        }

        internal static void CreateNodeInGroundSpeak(XmlDocument xmlDocument, XmlNode parentNode, string name, string value)
        {
            if (value == null || value == "")
                return;

            // Same rule as the plain overload, but the element goes into the
            // groundspeakExtensionURI namespace with its fixed prefix.
            XmlNode node = xmlDocument.CreateElement("groundspeak", name, groundspeakExtensionURI);
            node.InnerText = value;
            parentNode.AppendChild(node);
        }

        public XmlDocument XmlDocument
        {
            get { return doc; }
        }

        public void ResetXmlDocument()
        {
            doc = null;
        }

        public bool LoadDataFromFile(string fileName)
        {
            if ((File.Exists(fileName)) == false)   // file doesnt exist yet!
                return false;

            try
            {
                // doc is replaced before Load runs, so after a failed load it no longer holds the
                // previous tree.
                doc = new XmlDocument();
                // With no resolver set, Load does not fetch external resources such as DTDs
                // referenced by the file.
                doc.XmlResolver = null;
                doc.Load(fileName);
            }
            catch
            {
                // Any load failure, such as malformed XML or an unreadable file, is reported only
                // as false.
                return false;
            }
            return true;
        }

        public List<GPXWaypoint> Waypoints
        {
            get
            {
                List<GPXWaypoint> ar = new List<GPXWaypoint>();
                // Only direct children of the root are examined, so waypoints nested deeper are
                // not listed; each read builds fresh wrapper objects.
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    // A node whose wrapper throws during construction is skipped rather than
                    // failing the whole list.
                    try
                    {
                        if (node.Name != "wpt")
                            continue;

                        // A waypoint counts as a geocache when it has a cache child, with any
                        // prefix, either directly or inside its first extensions child. Geocaches
                        // uses the same test, so no wpt appears in both lists.
                        bool is_geocache =
                            (FindNode(node, "cache", false) != null ||
                            (FindNode(node, "extensions", false) != null &&
                            FindNode(FindNode(node, "extensions", false), "cache", false) != null));
                        if (!is_geocache)
                            ar.Add(new GPXWaypoint(node));
                    }
                    catch { }
                }
                return ar;
            }
        }

        public List<GPXGeocache> Geocaches
        {
            get
            {
                List<GPXGeocache> ar = new List<GPXGeocache>();
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    try
                    {
                        if (node.Name != "wpt")
                            continue;

                        bool is_geocache =
                            (FindNode(node, "cache", false) != null ||
                            (FindNode(node, "extensions", false) != null &&
                            FindNode(FindNode(node, "extensions", false), "cache", false) != null));
                        if (is_geocache)
                            ar.Add(new GPXGeocache(node));
                    }
                    catch { }
                }
                return ar;
            }
        }

        public List<GPXContact> Contacts
        {
            get
            {
                List<GPXContact> ar = new List<GPXContact>();
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    try
                    {
                        // Only root children named exactly AbItem, with that case and no prefix,
                        // become contacts.
                        if (node.Name != "AbItem")
                            continue;
                        ar.Add(new GPXContact(node));
                    }
                    catch { }
                }
                return ar;
            }
        }

        public List<GPXTrack> Tracks
        {
            get
            {
                List<GPXTrack> ar = new List<GPXTrack>();

                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    try
                    {
                        // Exact, case-sensitive name test, so a prefixed trk element is not
                        // listed.
                        if (node.Name == "trk")
                            ar.Add(new GPXTrack(node));
                    }
                    catch { }
                }
                return ar;
            }
        }

        public List<GPXRoute> Routes
        {
            get
            {
                List<GPXRoute> ar = new List<GPXRoute>();

                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    try
                    {
                        if (node.Name == "rte")
                            ar.Add(new GPXRoute(node));
                    }
                    catch { }
                }
                return ar;
            }
        }

        public GPXMediaList MediaList
        {
            get
            {
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    try
                    {
                        // Exact, case-sensitive name comparison, so only a medialist with the mgn
                        // prefix is found. The first match wins, and null means there is none.
                        if (node.Name == "mgn:medialist")
                            return new GPXMediaList(node);
                    }
                    catch { }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first child whose name matches case-insensitively, or null when the parent
        /// is null or has no children.
        /// </summary>
        internal static XmlNode FindNode(XmlNode parentNode, string nodeName, bool is_exact)
        {
            if (parentNode == null)
                return null;

            if (!parentNode.HasChildNodes)
                return null;

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                string name = node.Name;
                if (!is_exact)
                {
                    // When is_exact is false, the prefix up to the first colon is dropped. For
                    // mgn:medialist the colon is at index 3, so Substring(4, 9) leaves medialist.
                    // A name with no colon gives IndexOf -1, and Substring(0, length) keeps the
                    // name whole.
                    int colon_index = name.IndexOf(':');
                    name = name.Substring(colon_index + 1, node.Name.Length - colon_index - 1);
                }

                if (name.ToLower() == nodeName.ToLower())
                    return node;
            }
            return null;
        }

        public void FillGpxDocument(bool isAddressBook)
        {
            // Discards any previously loaded tree and starts from an XML declaration only.
            doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

            if (isAddressBook)
            {
                // Address books get a bare mgnAddressBook root with no namespace.
                XmlNode root = doc.CreateNode(XmlNodeType.Element, "mgnAddressBook", "");
                doc.AppendChild(root);
            }
            else
            {
                // The root is created without a namespace; the default namespace reaches the
                // output through the xmlns attribute added below.
                XmlNode root = doc.CreateElement("gpx");

                XmlAttribute attrXsd = doc.CreateAttribute("xmlns:xsd");
                attrXsd.InnerText = "http://www.w3.org/2001/XMLSchema";
                root.Attributes.Append(attrXsd);

                XmlAttribute attrXsi = doc.CreateAttribute("xmlns:xsi");
                attrXsi.InnerText = "http://www.w3.org/2001/XMLSchema-instance";
                root.Attributes.Append(attrXsi);

                XmlAttribute attrCreator = doc.CreateAttribute("creator");
                attrCreator.InnerText = "Valnotix VantagePoint GPX Export";
                root.Attributes.Append(attrCreator);

                XmlAttribute attrVersion = doc.CreateAttribute("version");
                attrVersion.InnerText = "1.0";
                root.Attributes.Append(attrVersion);

                XmlAttribute attrSchema = doc.CreateAttribute("xsi:schemaLocation");
                attrSchema.InnerText =
                    "http://www.topografix.com/GPX/1/0 http://www.topografix.com/GPX/1/0/gpx.xsd http://www.groundspeak.com/cache/1/0/2 http://www.groundspeak.com/cache/1/0/2/cache.xsd";
                root.Attributes.Append(attrSchema);

                XmlAttribute attrGpx = doc.CreateAttribute("xmlns");
                attrGpx.InnerText = "http://www.topografix.com/GPX/1/0";
                root.Attributes.Append(attrGpx);

                doc.AppendChild(root);
            }
        }

        public void Save(string fileName)
        {
            // Nothing is written when no document has been loaded or built.
            if (doc == null)
                return;

            // FileMode.Create truncates an existing file before writing. Exceptions from doc.Save
            // propagate to the caller after the stream is closed.
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                try
                {
                    doc.Save(fs);
                    fs.Flush();
                    fs.Close();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    fs.Dispose();
                }
            }
        }
    }
}
