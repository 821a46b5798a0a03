/*
 * Reads a KML file and adds its placemarks to a UserObjectsManager as waypoints and routes. Import
 * loads the XML and binds the root element's default namespace to the prefix root so XPath can
 * address KML elements. It then hands the Document element, or the root when there is none, to
 * ImportData. ImportData walks nested folders recursively and passes each level's placemarks on,
 * Point placemarks to ImportPointObject and LineString placemarks to ImportLineObject. These parse
 * the text into values and call ImportWayPoint or ImportRoute, which build and store the objects;
 * the waypoints and routes flags choose which kinds get stored.
 */
using System;
using System.IO;
using System.Xml;
using UserObjectsBase;

namespace ImportExportKML
{
    public class ImportKML
    {
        /// <summary>
        /// Parsing goes through the invariant provider, so "47.25" reads as 47.25 whatever the
        /// machine culture.
        /// </summary>
        static CGPXFormatProvider gpxFormatProvider = new CGPXFormatProvider();

        public static void Import(string fileName, UserObjectsManager userObjectsManager, bool waypoints, bool routes)
        {
            // A missing file raises a plain Exception without a message.
            if (!File.Exists(fileName))
            {
                throw new Exception();
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities the file refers to are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(fileName);

            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            // The root must carry an xmlns attribute, because otherwise the indexer returns null
            // and reading InnerText throws. XPath cannot match elements in a default namespace
            // without a prefix, so the namespace is bound to root here.
            string xmlns = doc.DocumentElement.Attributes["xmlns"].InnerText;
            manager.AddNamespace("root", xmlns);

            XmlNode documentNode = doc.DocumentElement.SelectSingleNode("root:Document", manager);
            if (documentNode == null)
            {
                ImportData(doc.DocumentElement, userObjectsManager, waypoints, routes, manager);
            }
            else
            {
                ImportData(documentNode, userObjectsManager, waypoints, routes, manager);
            }
        }

        /// <summary>
        /// Works depth-first. It handles the placemarks directly under node first, then processes
        /// each child Folder the same way in document order; only direct children are selected at
        /// each level.
        /// </summary>
        static void ImportData(XmlNode node, UserObjectsManager userObjectsManager, bool waypoints, bool routes, XmlNamespaceManager manager)
        {
            XmlNodeList placemarkNodes = node.SelectNodes("root:Placemark", manager);
            ImportPlacemarks(userObjectsManager, placemarkNodes, waypoints, routes, manager);

            XmlNodeList folderNodeList = node.SelectNodes("root:Folder", manager);
            foreach (XmlNode folderNode in folderNodeList)
            {
                ImportData(folderNode, userObjectsManager, waypoints, routes, manager);
            }
        }


        static void ImportPlacemarks(UserObjectsManager userObjectsManager,
                                     XmlNodeList placemarkNodes,
                                     bool waypoints,
                                     bool routes,
                                     XmlNamespaceManager manager)
        {
            
            // Placemarks without a name are skipped, a Point wins when a placemark has both a
            // Point and a LineString, and LineStrings are read only when routes is set. Any
            // exception from one placemark propagates and stops the rest of the import.
            foreach (XmlNode placemarkNode in placemarkNodes)
            {
                try
                {
                    XmlNode nameNode = placemarkNode.SelectSingleNode("root:name", manager);
                    if (nameNode == null)
                    {
                        continue;
                    }
                    XmlNode pointNode = placemarkNode.SelectSingleNode("root:Point", manager);
                    XmlNode lineStringNode = placemarkNode.SelectSingleNode("root:LineString", manager);
                   
                    if (pointNode != null)
                    {
                        ImportPointObject(userObjectsManager, placemarkNode, nameNode, pointNode, waypoints, manager);
                    }          
                    else if (lineStringNode != null)
                    {
                        if (routes)
                        {
                            ImportLineObject(userObjectsManager, placemarkNode, nameNode, lineStringNode, routes, manager);
                        }                   
                    }           
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

        }

        /// <summary>
        /// Coordinates must be exactly three comma-separated values within range, so "8.5,47.25" or
        /// latitude 95 throws. Parsing happens before the waypoints flag is checked, so a malformed
        /// Point throws even when waypoints are not imported.
        /// </summary>
        private static void ImportPointObject(UserObjectsManager userObjectsManager, XmlNode placemarkNode, XmlNode nameNode, XmlNode pointNode, bool waypoints, XmlNamespaceManager manager)
        {         
            XmlNode coordsNode = pointNode.SelectSingleNode("root:coordinates",manager);
            if (coordsNode == null)
            {
                throw new Exception();
            }
            string coordsString = ( coordsNode.InnerText );

            string[] coords = coordsString.Split(',');
            if (coords.Length != 3)
            {
                throw new Exception();
            }
            
            double longitude = Convert.ToDouble(coords[0],gpxFormatProvider);
            double latitude = Convert.ToDouble(coords[1], gpxFormatProvider);
            double elevation_double = Convert.ToDouble(coords[2], gpxFormatProvider);

            if ((longitude < -180) || (longitude > 180)||
                (latitude < -90) || (latitude > 90) )
            {
                throw new Exception();
            }

            string name = ""; 
            name = nameNode.InnerText;

            XmlNode descriptionNode = placemarkNode.SelectSingleNode("root:description",manager);
            string description = descriptionNode == null ? "" : descriptionNode.InnerText;
            // MaxValue stands for "no time" here, and ImportWayPoint checks for it.
            DateTime dateTime = DateTime.MaxValue;
            XmlNode timeStampNode = placemarkNode.SelectSingleNode("root:TimeStamp",manager);
            if (timeStampNode != null)
            {
                XmlNode whenNode = timeStampNode.SelectSingleNode("root:when",manager);
                if (whenNode != null)
                {
                    // The parsed time is converted to local time, the reverse of the
                    // ToUniversalTime step in ExportKML.
                    dateTime = DateTime.Parse(whenNode.InnerText).ToLocalTime();
                }
            }

            // Rounds half up: 410.5 gives 411, 410.4 gives 410 and -2.5 gives -2.
            int elevation = (int)Math.Floor(elevation_double + 0.5);           
            if (waypoints)
            {
                ImportWayPoint("Flag Orange", name, description, dateTime, longitude, latitude, elevation, userObjectsManager);
            }

        }

        /// <summary>
        /// Splitting on spaces, tabs and line breaks keeps empty entries where separators repeat,
        /// and ImportRoute skips those. A missing TimeStamp leaves dateTime at MinValue, the value
        /// ImportRoute treats as no time.
        /// </summary>
        private static void ImportLineObject(UserObjectsManager userObjectsManager, XmlNode placemarkNode, XmlNode nameNode, XmlNode lineStringNode, bool routes, XmlNamespaceManager manager)
        {
            XmlNode coordsNode = lineStringNode.SelectSingleNode("root:coordinates",manager);
            if (coordsNode == null)
            {
                throw new Exception();
            }

            //Coordinates of points from LineString.
            string[] coordsString = ( coordsNode.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }));

            //Name of object.
            string name = ""; 
            name = nameNode.InnerText;
            
            //Description.
            XmlNode descriptionNode = placemarkNode.SelectSingleNode("root:description",manager);
            string description = descriptionNode == null ? "" : descriptionNode.InnerText;

            //Time of route.
            DateTime dateTime = DateTime.MinValue;
            XmlNode timeStampNode = placemarkNode.SelectSingleNode("root:TimeStamp",manager);
            if (timeStampNode != null)
            {
                XmlNode whenNode = timeStampNode.SelectSingleNode("root:when",manager);
                if (whenNode != null)
                {
                    dateTime = DateTime.Parse(whenNode.InnerText).ToLocalTime();
                }
            }

            ImportRoute(userObjectsManager, name, description, dateTime, coordsString);

        }

        /// <summary>
        /// The time is set only when it differs from the MaxValue marker; otherwise the Waypoint
        /// keeps its own default.
        /// </summary>
        static void ImportWayPoint(string iconName, string name, string comment, DateTime dateTime,
            double longitude, double latitude, int elevation, UserObjectsManager userObjectsManager)
        {
            Waypoint wpt = new Waypoint();
            wpt.Longitude = longitude;
            wpt.Latitude = latitude;
            wpt.Elevation = elevation;
            wpt.Name = name;
            wpt.SymbolName = iconName;
            wpt.Comment = comment;
            if (dateTime != DateTime.MaxValue)
            {
                wpt.time = dateTime;
            }
            userObjectsManager.AddUserObject(wpt, OperationsForEqualObjects.Duplicate);
        }

        /// <summary>
        /// Each entry needs at least three comma parts, so empty or short entries are skipped and
        /// any extra parts are ignored. A point that fails to parse is dropped silently, and the
        /// route is stored even when no point survived. Every point gets the same placemark time.
        /// </summary>
        static void ImportRoute(UserObjectsManager userObjectsManager, string name, string comment, DateTime dateTime, string[] coordsString)
        {
            Route route = new Route();
            route.Name = name;
                       
            route.Comment = comment;

            foreach (string coords in coordsString)
            {
                try
                {
                    string[] coordsStr = (coords.Trim().Split(','));
                    if (coordsStr.Length < 3)
                    {
                        continue;
                    }

                    double longitude = Convert.ToDouble(coordsStr[0], gpxFormatProvider);
                    double latitude = Convert.ToDouble(coordsStr[1], gpxFormatProvider);
                    // The RoutePoint constructor takes latitude before longitude, the reverse of
                    // the KML order.
                    RoutePoint rtept = new RoutePoint(latitude, longitude);
                    // Uses the same half-up rounding as point elevations, so "410.7" gives 411.
                    rtept.Elevation = (int)Math.Floor(Convert.ToDouble(coordsStr[2], gpxFormatProvider) + 0.5);
                    if (dateTime != DateTime.MinValue)
                    {
                        rtept.timeStamp = dateTime;
                    }
                    
                    route.AddRoutePoint(rtept);

                }
                catch
                {
                    //Skip to next point
                }
            }
            userObjectsManager.AddUserObject(route, OperationsForEqualObjects.Duplicate);
        }
    }
}
