/*
 * Writes geocaches to, and reads them from, an XML location file whose root is a loc element
 * holding waypoint elements, each with name, coord, type and optional link children. Export is a
 * three-call sequence over shared static state: StartExport builds a fresh document and root, each
 * ExportGeoCache call appends one waypoint to that root, and EndExport saves the document and
 * clears both fields. Calling ExportGeoCache before StartExport or after EndExport therefore finds
 * those fields null. Import works on its own, building a Geocache for each waypoint and passing it
 * to the user objects manager.
 */
using System;
using UserObjectsBase;
using System.Xml;
using System.IO;

namespace ImportExportLOC
{
    public class CGPXFormatProvider
        : IFormatProvider
    {
        public object GetFormat(
            Type formatType)
        {
            // The same answer is returned whatever formatType is asked for, because callers here
            // only format and parse doubles.
            return System.Globalization.NumberFormatInfo.InvariantInfo;
        }
    }

    public class ImportExportLOC
    {
        static private CGPXFormatProvider gpxFormatProvider = new CGPXFormatProvider();
        /// <summary>
        /// Shared by StartExport, ExportGeoCache and EndExport, so only one export can be in
        /// progress at a time.
        /// </summary>
        static private XmlDocument doc = null;
        static private XmlNode locNode = null;

        static public void StartExport()
        {
            doc = new XmlDocument();

            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

            // AppendChild returns the node it added, and that node is kept so that later waypoints
            // attach under the root.
            locNode = doc.AppendChild(doc.CreateElement("loc"));

            XmlAttribute locVersionAttribute = doc.CreateAttribute("version");
            locVersionAttribute.Value = "1.0";
            locNode.Attributes.Append(locVersionAttribute);

            XmlAttribute locSrcAttribute = doc.CreateAttribute("src");
            locSrcAttribute.Value = "VantagePoint";
            locNode.Attributes.Append(locSrcAttribute);

            XmlAttribute locMapSendAttribute = doc.CreateAttribute("xmlns:mapsend");
            locMapSendAttribute.Value = "http://www.valnotixgps.com";
            locNode.Attributes.Append(locMapSendAttribute);
        }

        static public void EndExport(string fileName)
        {
            // Calling EndExport without StartExport saves nothing but still resets both fields,
            // ready for the next StartExport.
            if (doc != null)
            {
                doc.Save(fileName);
            }

            doc = null;
            locNode = null;
        }

        static public bool ExportGeoCache(Geocache geoCache)
        {
            // A null geocache adds nothing to the document and is reported with false.
            if (geoCache == null)
            {
                return false;
            }

            XmlNode wayPointNode = doc.CreateElement("element", "waypoint", "");
            locNode.AppendChild(wayPointNode);

            XmlNode nameNode = doc.CreateElement("element", "name", "");

            XmlAttribute idAttribute = doc.CreateAttribute("id");
            idAttribute.Value = geoCache.WaypointName;
            nameNode.Attributes.Append(idAttribute);

            // A CDATA section lets characters such as & or < in the cache name go into the file
            // literally instead of as entities.
            XmlCDataSection nameSection = doc.CreateCDataSection(geoCache.Name);
            nameNode.AppendChild(nameSection);

            wayPointNode.AppendChild(nameNode);

            XmlNode coordNode = doc.CreateElement("element", "coord", "");

            XmlAttribute latAttribute = doc.CreateAttribute("lat");
            XmlAttribute lonAttribute = doc.CreateAttribute("lon");
            latAttribute.Value = geoCache.Latitude.ToString(ImportExportLOC.gpxFormatProvider);
            lonAttribute.Value = geoCache.Longitude.ToString(ImportExportLOC.gpxFormatProvider);

            coordNode.Attributes.Append(latAttribute);
            coordNode.Attributes.Append(lonAttribute);

            wayPointNode.AppendChild(coordNode);

            XmlNode typeNode = doc.CreateElement("element", "type", "");
            typeNode.InnerText = "Geocache";
            wayPointNode.AppendChild(typeNode);

            // A link is written only for a non-empty Url, and its text falls back to "Cache
            // Details" when UrlName is empty.
            if (geoCache.Url != "")
            {
                XmlNode urlNode = doc.CreateElement("element", "link", "");;

                XmlAttribute urlNameAttribute = doc.CreateAttribute("text");
                if (geoCache.UrlName != "")
                {
                    urlNameAttribute.Value = geoCache.UrlName;
                }
                else
                {
                    urlNameAttribute.Value = "Cache Details";
                }

                urlNode.Attributes.Append(urlNameAttribute);
                urlNode.InnerText = geoCache.Url;

                wayPointNode.AppendChild(urlNode);
            }

            return true;
        }

        static public void Import(string fileName, UserObjectsManager userObjectsManager)
        {
            if (!File.Exists(fileName))
            {
                throw new Exception(); // file does not exist
            }

            XmlDocument gpxDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            gpxDoc.XmlResolver = null;
            gpxDoc.Load(fileName);

            // Only direct waypoint children of the root are read; waypoints nested deeper are
            // ignored.
            XmlNodeList wayPointNodes = gpxDoc.DocumentElement.SelectNodes("waypoint");

            foreach (XmlNode wayPointNode in wayPointNodes)
            {
                try
                {
                    XmlNode nameNode = wayPointNode.SelectSingleNode("name");

                    if (nameNode == null)
                    {
                        throw new Exception(); // Expected name node ...
                    }

                    // The id attribute becomes both WaypointName and CacheID below.
                    string waypointName = nameNode.Attributes["id"].InnerText;
                    string cacheName = nameNode.InnerText;

                    if (waypointName == null || cacheName == null)
                    {
                        throw new Exception(); // Did not find waypoint name ...
                    }

                    XmlNode coordNode = wayPointNode.SelectSingleNode("coord");

                    if (coordNode == null)
                    {
                        throw new Exception(); // Expected coord node ...
                    }

                    string latStr = coordNode.Attributes["lat"].InnerText;
                    string lonStr = coordNode.Attributes["lon"].InnerText;

                    if (latStr == null || lonStr == null)
                    {
                        throw new Exception(); // Did not find lat/lon ...
                    }

                    string urlValue = null;
                    string urlName = null;

                    XmlNode linkNode = wayPointNode.SelectSingleNode("link");
                    // When a waypoint has no link, or its link has no text attribute, Url and
                    // UrlName keep the values a new Geocache starts with.
                    if (linkNode != null)
                    {
                        urlValue = linkNode.InnerText;

                        if (linkNode.Attributes["text"] != null)
                        {
                            urlName = linkNode.Attributes["text"].InnerText;
                        }
                    }

                    Geocache geoCache = new Geocache();

                    geoCache.Longitude = Convert.ToDouble(lonStr, ImportExportLOC.gpxFormatProvider);
                    geoCache.Latitude = Convert.ToDouble(latStr, ImportExportLOC.gpxFormatProvider);
                    geoCache.WaypointName = waypointName;
                    if(urlValue != null)
                    {
                        geoCache.Url = urlValue;
                    }
                    if(urlName != null)
                    {
                        geoCache.UrlName = urlName;
                    }
                    geoCache.Name = cacheName;
                    geoCache.CacheID = waypointName;
                    // Every imported cache gets this type, because the file's type element is
                    // never read.
                    geoCache.GeocacheType = "Traditional Cache";

                    // Skip is passed as the manager's handling for equal objects, so existing
                    // entries can make this geocache be left out.
                    userObjectsManager.AddUserObject(geoCache, OperationsForEqualObjects.Skip);
                }
                catch (Exception e)
                {
                    // A failure on one waypoint ends the whole import, while geocaches added from
                    // earlier waypoints stay in the manager.
                    throw e;
                }
            }

            return;
        }
    }
}
