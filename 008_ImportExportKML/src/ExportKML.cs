/*
 * Builds a KML document in memory from user objects and writes it to a file. StartExport creates
 * the static XmlDocument with a kml root and a Document element. Each Export method then appends
 * one Placemark under a folder for its kind, and EndExport saves the file and clears all static
 * state. Folder nodes are created by the first object of each kind, so folders appear in the order
 * kinds are first exported. Because all state lives in static fields, one export runs at a time
 * and calls must come as StartExport, any Export calls, then EndExport.
 */
using System;
using System.Xml;
using UserObjectsBase;

namespace ImportExportKML
{
    public class ExportKML
    {
        /// <summary>
        /// Every number is written through this provider, so it always uses the invariant
        /// NumberFormatInfo and a '.' decimal separator whatever the machine culture. For example,
        /// 8.5 never becomes "8,5", which would clash with the commas that separate coordinate
        /// values.
        /// </summary>
        static CGPXFormatProvider gpxFormatProvider = new CGPXFormatProvider();

        /// <summary>
        /// Shared by all Export methods between StartExport and EndExport and null outside that
        /// window. An Export call made without a prior StartExport fails on doc.
        /// </summary>
        static XmlDocument doc = null;
        static XmlNode documentNode = null;
        /// <summary>
        /// Per-kind folder elements are created on first use. EndExport resets them so the next
        /// export builds fresh folders in its own document.
        /// </summary>
        static XmlNode waypointsNode = null;
        static XmlNode geocachesNode = null;
        static XmlNode tracksNode = null;
        static XmlNode routesNode = null;

        /// <summary>
        /// Must run before any Export method. It replaces doc with a new document, discarding
        /// anything not yet saved by EndExport.
        /// </summary>
        public static void StartExport()
        {
            doc = new XmlDocument();
            
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);            
            doc.AppendChild(xmldecl);
            
            XmlNode sourceRoot = doc.AppendChild(doc.CreateElement("kml"));            
            XmlAttribute xmlns = doc.CreateAttribute("xmlns");
            xmlns.Value = "http://earth.google.com/kml/2.2";
            sourceRoot.Attributes.Append(xmlns);

            // Every folder, and through the folders every placemark, is appended below this
            // Document element.
            documentNode = doc.CreateNode(XmlNodeType.Element, "Document", "");
            sourceRoot.AppendChild(documentNode);

            
        }

        /// <summary>
        /// Saves only when a document exists, so calling it twice or without StartExport writes no
        /// file; the reset below runs in every case.
        /// </summary>
        public static void EndExport(string fileName)
        {
            if (doc!=null)
            {
                doc.Save(fileName);
            }            
            
            // Clearing the folder fields is needed, since otherwise the next export would append
            // placemarks to folders of the previous, already saved document.
            doc = null;
            documentNode = null;
            waypointsNode = null;
            geocachesNode = null;
            tracksNode = null;
            routesNode = null;
        }

        /// <summary>
        /// Appends one Placemark holding name, an optional TimeStamp, description and a Point, then
        /// returns true.
        /// </summary>
        public static bool ExportWayPoint(Waypoint wayPoint)
        {
            if (waypointsNode == null)
            {
                waypointsNode = doc.CreateElement ("element","Folder","");
                documentNode.AppendChild (waypointsNode );

                XmlNode waypointsNodeName = doc.CreateNode ("element", "name", "");
                waypointsNodeName.InnerText = "WayPoints";
                waypointsNode.AppendChild(waypointsNodeName);
            }
            XmlNode placemark = doc.CreateNode ("element", "Placemark" , "");
            waypointsNode.AppendChild(placemark);

            XmlNode placemarkName = doc.CreateNode ("element", "name", "");
            placemarkName.InnerText = wayPoint.Name;
            placemark.AppendChild(placemarkName);

            // DateTime.MinValue marks a waypoint without time; in that case no TimeStamp element
            // is written at all.
            if (wayPoint.time != DateTime.MinValue)
            {
                XmlNode timeStamp = doc.CreateNode ("element", "TimeStamp", "");
                placemark.AppendChild(timeStamp);


                DateTime time = wayPoint.time;
                XmlNode when = doc.CreateNode ("element","when", "");
                // The time is converted to UTC and written with four-digit year first, 24-hour
                // clock, invariant digits and no zone suffix.
                when.InnerText = time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    timeStamp.AppendChild(when);
            }

            XmlNode descriptionNode = doc.CreateNode ("element", "description", "");
            descriptionNode.InnerText = wayPoint.Comment;
            
            placemark.AppendChild(descriptionNode);

            // Double.MinValue marks a missing elevation and is replaced by 0 here, so ExportCoords
            // writes "0" for it.
            double elevation = 0;
            if (wayPoint.Elevation != Double.MinValue)
            {
                elevation = wayPoint.Elevation;
            }
            ExportCoords(doc, placemark, wayPoint.Longitude, wayPoint.Latitude, elevation);
            
            return true;
        }

        /// <summary>
        /// Differs from waypoints in three ways: the name gets a " (Geocache)" suffix, the
        /// description holds the cache Name, and a TimeStamp is always written.
        /// </summary>
        public static bool ExportGeoCache(Geocache geoCache)
        {
            if (geocachesNode == null)
            {
                geocachesNode = doc.CreateElement("element", "Folder", "");
                documentNode.AppendChild(geocachesNode);

                XmlNode geocachesNodeName = doc.CreateNode("element", "name", "");
                geocachesNodeName.InnerText = "GeoCaches";
                geocachesNode.AppendChild(geocachesNodeName);
            }
            XmlNode placemark = doc.CreateNode("element", "Placemark", "");
            geocachesNode.AppendChild(placemark);

            XmlNode placemarkName = doc.CreateNode("element", "name", "");
            placemarkName.InnerText = geoCache.WaypointName + " (Geocache)";
            placemark.AppendChild(placemarkName);

            // A missing time is replaced by a fixed fallback date, so every geocache placemark
            // carries a TimeStamp.
            DateTime time = geoCache.time == DateTime.MinValue ? (new DateTime(2000, 1, 1)) : geoCache.time;
            XmlNode timeStamp = doc.CreateNode("element", "TimeStamp", "");
            placemark.AppendChild(timeStamp);

            XmlNode when = doc.CreateNode("element", "when", "");
            when.InnerText = time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            timeStamp.AppendChild(when);

            XmlNode descriptionNode = doc.CreateNode("element", "description", "");
            descriptionNode.InnerText = geoCache.Name;
            placemark.AppendChild(descriptionNode);

            // Elevation is passed unchanged; ExportCoords itself turns Double.MinValue into "0".
            ExportCoords(doc, placemark, geoCache.Longitude, geoCache.Latitude, geoCache.Elevation);

            return true;
        }

        /// <summary>
        /// Appends a LineString placemark for the route and returns true. On first use the folder
        /// also gets a Style with id lineStyle, and each route placemark points to it through
        /// styleUrl "#lineStyle".
        /// </summary>
        public static bool ExportRoute(Route route)
        {
            if (routesNode == null)
            {
                routesNode = doc.CreateElement("element", "Folder", "");
                documentNode.AppendChild(routesNode);

                XmlNode routesNodeName = doc.CreateNode("element", "name", "");
                routesNodeName.InnerText = "Routes";
                routesNode.AppendChild(routesNodeName);


                // The Style is created once per folder with a fixed color and width, so all route
                // placemarks share one look instead of carrying their own style.
                XmlNode style = doc.CreateNode("element", "Style", "");
                XmlAttribute id = doc.CreateAttribute("id");
                id.Value = "lineStyle";
                style.Attributes.Append(id);

                routesNode.AppendChild(style);

       
                XmlNode lineStyle = doc.CreateNode("element","LineStyle","");
                style.AppendChild(lineStyle);
 

                XmlNode color = doc.CreateNode("element", "color", "");
                color.InnerText = "64eeee17";
                lineStyle.AppendChild(color);



                XmlNode width = doc.CreateNode("element", "width", "");
                width.InnerText = "6";
                lineStyle.AppendChild(width);

              
            }
            XmlNode placemark = doc.CreateNode("element", "Placemark", "");
            routesNode.AppendChild(placemark);

            XmlNode placemarkName = doc.CreateNode("element", "name", "");
            placemarkName.InnerText = route.Name;
            placemark.AppendChild(placemarkName);

            XmlNode descriptionNode = doc.CreateNode("element", "description", "");
            descriptionNode.InnerText = route.Comment;
            placemark.AppendChild(descriptionNode);

            XmlNode styleUrl = doc.CreateNode("element", "styleUrl", "");
            styleUrl.InnerText = "#lineStyle";
            placemark.AppendChild(styleUrl);

            

            // Holds the latest point timestamp. It stays MinValue when no point has a time, and
            // then no TimeStamp is written.
            DateTime lastTime = DateTime.MinValue;

            XmlNode lineString = doc.CreateNode("element", "LineString", "");
            placemark.AppendChild(lineString);

            // Each point adds "lon,lat,ele " to the text. For example, (lon 8.5, lat 47.25, ele
            // 410.7) followed by (lon 8.6, lat 47.3, no elevation) gives "8.5,47.25,410 8.6,47.3,0
            // ", including the trailing space.
            XmlNode coordinates = doc.CreateNode("element", "coordinates", "");           
            coordinates.InnerText = "";
            string elevationStr;
            foreach (RoutePoint rtept in route.RoutePoints)
            {
                if (rtept.Elevation != Double.MinValue)
                {
                    // The cast truncates toward zero, so 410.7 becomes 410 and -5.7 becomes -5.
                    int elevation = (int)rtept.Elevation;
                    elevationStr = elevation.ToString(gpxFormatProvider);
                }
                else
                { 
                    elevationStr = "0";
                }
                coordinates.InnerText = coordinates.InnerText + rtept.Longitude.ToString(gpxFormatProvider);
                coordinates.InnerText = coordinates.InnerText + ",";
                coordinates.InnerText = coordinates.InnerText + rtept.Latitude.ToString(gpxFormatProvider);
                coordinates.InnerText = coordinates.InnerText + ",";
                coordinates.InnerText = coordinates.InnerText + elevationStr;

                coordinates.InnerText = coordinates.InnerText + " ";

                // Points need not be in time order; only the maximum timestamp is kept.
                if (lastTime < rtept.timeStamp)
                {
                    lastTime = rtept.timeStamp;
                }

            }
            lineString.AppendChild(coordinates);

            // The TimeStamp is appended after the LineString, so in the output it follows the
            // geometry inside the placemark.
            if (lastTime != DateTime.MinValue)
            {
                XmlNode timeStamp = doc.CreateNode("element", "TimeStamp", "");
                placemark.AppendChild(timeStamp);

                XmlNode when = doc.CreateNode("element", "when", "");
                when.InnerText = lastTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                timeStamp.AppendChild(when);
            }

            return true;
        }

        /// <summary>
        /// Uses the same layout as ExportRoute, but the points of all segments are joined into one
        /// LineString, so the output keeps no segment boundaries.
        /// </summary>
        public static bool ExportTrack(Track track)
        {
            if (tracksNode == null)
            {
                tracksNode = doc.CreateElement("element", "Folder", "");
                documentNode.AppendChild(tracksNode);

                XmlNode tracksNodeName = doc.CreateNode("element", "name", "");
                tracksNodeName.InnerText = "Tracks";
                tracksNode.AppendChild(tracksNodeName);


                // The tracks folder gets its own Style with the same id and settings as the routes
                // folder; track placemarks reference it the same way.
                XmlNode style = doc.CreateNode("element", "Style", "");
                XmlAttribute id = doc.CreateAttribute("id");
                id.Value = "lineStyle";
                style.Attributes.Append(id);

                tracksNode.AppendChild(style);


                XmlNode lineStyle = doc.CreateNode("element", "LineStyle", "");
                style.AppendChild(lineStyle);


                XmlNode color = doc.CreateNode("element", "color", "");
                color.InnerText = "64eeee17";
                lineStyle.AppendChild(color);



                XmlNode width = doc.CreateNode("element", "width", "");
                width.InnerText = "6";
                lineStyle.AppendChild(width);

            }
            XmlNode placemark = doc.CreateNode("element", "Placemark", "");
            tracksNode.AppendChild(placemark);

            XmlNode placemarkName = doc.CreateNode("element", "name", "");
            placemarkName.InnerText = track.Name;
            placemark.AppendChild(placemarkName);

            

            XmlNode descriptionNode = doc.CreateNode("element", "description", "");
            descriptionNode.InnerText = track.Comment;
            placemark.AppendChild(descriptionNode);

            XmlNode styleUrl = doc.CreateNode("element", "styleUrl", "");
            styleUrl.InnerText = "#lineStyle";
            placemark.AppendChild(styleUrl);

            

            DateTime lastTime = DateTime.MinValue;

            XmlNode lineString = doc.CreateNode("element", "LineString", "");
            placemark.AppendChild(lineString);

            XmlNode coordinates = doc.CreateNode("element", "coordinates", "");           
            coordinates.InnerText = "";
            string elevationStr;
            foreach (TrackSegment segment in track.TrackSegments)
            {
                foreach (TrackPoint trackp in segment.trackPoints)
                {
                if (trackp.elevation != Double.MinValue)
                {
                    int elevation = (int)trackp.elevation;
                    elevationStr = elevation.ToString(gpxFormatProvider);
                }
                else
                {
                    elevationStr = "0";
                }
                coordinates.InnerText = coordinates.InnerText + trackp.longitude.ToString(gpxFormatProvider);
                coordinates.InnerText = coordinates.InnerText + ",";
                coordinates.InnerText = coordinates.InnerText + trackp.latitude.ToString(gpxFormatProvider);
                coordinates.InnerText = coordinates.InnerText + ",";
                coordinates.InnerText = coordinates.InnerText + elevationStr;

                coordinates.InnerText = coordinates.InnerText + " ";

                // Besides the MinValue check, any timestamp with year 1601 or earlier is ignored,
                // so such a point never becomes the placemark time.
                if (lastTime < trackp.timeStamp && trackp.timeStamp.Year > 1601)
                {
                    lastTime = trackp.timeStamp;
                }
                } // foreach (TrackPoint trackp in segment.trackPoints)
            }
            lineString.AppendChild(coordinates);

            // The TimeStamp is written only when at least one point passed the filter above.
            if (lastTime != DateTime.MinValue)
            {
                XmlNode timeStamp = doc.CreateNode("element", "TimeStamp", "");
                placemark.AppendChild(timeStamp);

                XmlNode when = doc.CreateNode("element", "when", "");
                when.InnerText = lastTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                timeStamp.AppendChild(when);
            }

            return true;
        }

        /// <summary>
        /// Appends a Point with one "lon,lat,ele" string to parentNode. Elevation Double.MinValue
        /// becomes "0", and any other value is truncated to a whole number, so (8.5, 47.25, 410.7)
        /// gives "8.5,47.25,410".
        /// </summary>
        static void ExportCoords(XmlDocument doc, XmlNode parentNode, double longitude, double latitude, double elevation)
        {
            XmlNode point = doc.CreateNode("element", "Point", "");
            parentNode.AppendChild(point);

            XmlNode coordinates = doc.CreateNode("element", "coordinates", "");
            string elevationStr = "0";
            if (elevation != Double.MinValue)
            {
                int elevation_int = (int)elevation;
                elevationStr = elevation_int.ToString(gpxFormatProvider);
            }
            coordinates.InnerText = longitude.ToString(gpxFormatProvider) + "," + latitude.ToString(gpxFormatProvider) + "," + elevationStr;          
            point.AppendChild(coordinates);
        } 

    }
}
