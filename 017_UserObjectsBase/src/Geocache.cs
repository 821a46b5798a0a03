/*
 * Holds one geocache as a UserObject: its coordinates, descriptive text, owner and container data,
 * and owned lists of logs, travel bugs and attributes, plus links to the route points that
 * reference it. An instance comes from a GPX node or parser object, from a copy of another cache,
 * or from binary deserialization. It goes back out through CreateGPXGeocache or GetObjectData, so
 * a new field has to be added to the GPX constructor, the serialization pair, Copy and the export
 * method together. The plain setters call Modified. The cache type and container setters also
 * reset their stored numeric ID, so export derives it again from the text.
 */
using System;
using System.Collections.Generic;
using GPXParser;
using System.Xml;
namespace UserObjectsBase
{
    [Serializable()]
    public class Geocache : UserObject
    {
        /// <summary>
        /// This public flag is serialized, but Copy resets it to false instead of copying it.
        /// </summary>
        public bool loadingFromFiltersOnly = false;
        bool archived = false;
        bool hasbeenFoundbyUser = false;
        /// <summary>
        /// Флаг "Легкого" кэша, когда все построки кроме Название, координаты, Название символа, Тип кэша, Cache ID пустые
        /// </summary>
        bool isLite = false;
        /// <summary>
        /// This is the result of GetFoundStatus. Found comes from the user flag or a qualifying
        /// log, and NotAttempted means nothing matched.
        /// </summary>
        public enum FoundStatus { NotAttempted, NotFound, NeedsMaintenance, Found }
        #region Create/copy/clone/delete
        /// <summary>
        /// Every field keeps its declared default here, so coordinates are double.MinValue and both
        /// stored IDs are int.MinValue until they are set.
        /// </summary>
        public Geocache()
        {
        }

        /// <summary>
        /// The node is parsed with GPXGeocache and then takes the ordinary file-import path, so the
        /// Touch remapping of symbol and name is not applied.
        /// </summary>
        public Geocache(XmlNode geocacheNode)
            : this(new GPXGeocache(geocacheNode), ImportDirection.FromGPXFile)
        {
        }
        /// <summary>
        /// Создание "легкого" кэша
        /// </summary>
        /// <param name="isLite"></param>
        public Geocache(bool isLite)
        {
            // The lite flag is set only here and in Copy. GetObjectData does not write it, so a
            // deserialized cache reports IsLite false and Url no longer builds a link for it.
            this.isLite = isLite;
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <param name="other"></param>
        public Geocache(Geocache other)
        {
            // Copy deep-copies logs, travel bugs and attributes and runs base.Copy last. Route
            // point links are not copied, so the clone starts with none.
            Copy(other);
        }
        /// <summary>
        /// Get find status of geocache by user flag and logs
        /// </summary>
        /// <returns>find status</returns>
        public FoundStatus GetFoundStatus()
        {
            // The explicit user flag outranks the logs. Otherwise the first qualifying log, in
            // list order, with one of the three known types decides, so reordering the logs with
            // SortLogs can change the answer.
            if (HasbeenFoundbyUser)
                return FoundStatus.Found;
            foreach (GeocacheLog log in Logs)
            {
                // Only logs whose logID equals this fixed marker and whose type is non-empty are
                // considered; every other log is skipped.
                if (log.logID != "VPID" || log.Type == "")
                    continue;
                // Matching ignores case. A type outside these three is passed over and the scan
                // moves on. Example: qualifying logs typed "Note", "Didn't find it", "Found it"
                // give NotFound, because the second log is reached before the third.
                switch (log.Type.ToLower())
                {
                    case "found it":
                        return FoundStatus.Found;
                    case "needs maintenance":
                        return FoundStatus.NeedsMaintenance;
                    case "didn't find it":
                        return FoundStatus.NotFound;
                }
            }
            // This is reached when the user flag is false and no qualifying log has one of the
            // three types, including when Logs is empty.
            return FoundStatus.NotAttempted;
        }
        public override bool Equals(UserObject other)
        {
            Geocache another = other as Geocache;
            // A null argument or an object that is not a Geocache is never equal.
            if (another == null)
                return false;
            // Identity is the waypoint name alone. Two caches with the same name but different
            // coordinates are equal, and so are two caches whose names are both empty.
            if (waypointName == another.waypointName)
                return true;
            return false;
        }
        /// <summary>
        /// Clone single geocache
        /// </summary>
        /// <returns>clone geocache</returns>
        public override UserObject Clone()
        {
            // Returns a new Geocache built by the copy constructor, so it has fresh lists and no
            // route point links.
            return new Geocache(this);
        }
        /// <summary>
        /// base(gpxGeocache, false) runs before these assignments, so the fields set here,
        /// including Name in the Touch branch, override whatever the base constructor took from the
        /// parser object.
        /// </summary>
        internal Geocache(GPXGeocache gpxGeocache, ImportDirection importDirection)
            : base(gpxGeocache, false)
        {
            latitude = gpxGeocache.Latitude;
            longitude = gpxGeocache.Longitude;
            elevation = gpxGeocache.Elevation;
            symbolName = gpxGeocache.Sym;
            groundspeakType = gpxGeocache.GroundspeakType;
            groundspeakTypeId = gpxGeocache.GroundspeakTypeId;
            waypointName = gpxGeocache.WaypointName;
            #region Touch import params
            // Touch data packs the cache type into the symbol after a '|' and carries the display
            // name in the waypoint name field. Example: symbol "A|B" with waypoint "C" gives
            // groundspeakType "B", an empty symbolName, Name "C" and an empty waypointName. Only
            // items[1] is kept, and a symbol with no '|' is left as it is. This undoes the ToTouch
            // branch of CreateGPXGeocache.
            if (importDirection == ImportDirection.FromTouch)
            {
                string[] items = symbolName.Split('|');
                if (items.Length > 1)
                {
                    groundspeakType = items[1];
                    symbolName = "";
                    Name = waypointName;
                    waypointName = "";
                }//if
            }//if (importDirection == ImportDirection.FromTouch)
            #endregion
            type = gpxGeocache.Type;
            cacheID = gpxGeocache.CacheID;
            available = gpxGeocache.Available;
            archived = gpxGeocache.Archived;
            placedBy = gpxGeocache.PlacedBy;
            ownerText = gpxGeocache.OwnerText;
            ownerId = gpxGeocache.OwnerID;
            containerText = gpxGeocache.ContainerText;
            containerId = gpxGeocache.ContainerId;
            difficulty = gpxGeocache.Difficulty;
            terrain = gpxGeocache.Terrain;
            country = gpxGeocache.Country;
            state = gpxGeocache.State;
            short_description = gpxGeocache.ShortDescription;
            long_description = gpxGeocache.Long_description;
            hint = gpxGeocache.EncodedHints;
            personalNote = gpxGeocache.PersonalNote;
            favoritePoints = gpxGeocache.FavoritePoints;
            source = gpxGeocache.Source;
            url = gpxGeocache.URL;
            urlName = gpxGeocache.URLName;
            // copy logs
            foreach (GPXLog gpxLog in gpxGeocache.Logs)
            {
                // The lists start empty from their field initializers, so each parsed entry is
                // wrapped in a new object and appended.
                logs.Add(new GeocacheLog(gpxLog));
            }
            // copy travel bugs
            foreach (GPXTravelBug gpxTravelBug in gpxGeocache.TravelBugs)
            {
                // Each imported travel bug gets a back reference to this cache, the same link
                // AddTravelBug and Copy maintain.
                travelBugs.Add(new GeocacheTravelBug(gpxTravelBug) { geocache = this });
            }
            // copy attributes
            foreach (GPXAttribute gpxAttribute in gpxGeocache.Attributes)
            {
                attributes.Add(new GeocacheAttribute(gpxAttribute));
            }
        }

        #region ISerializable implementation
        /// <summary>
        /// Reads back the keys written by GetObjectData, and the names must match exactly;
        /// containerText is stored under "container". A missing key outside the try blocks makes
        /// SerializationInfo throw and fails the whole load.
        /// </summary>
        private Geocache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            latitude = info.GetDouble("latitude");
            longitude = info.GetDouble("longitude");
            elevation = info.GetDouble("elevation");
            waypointName = info.GetString("waypointName");
            symbolName = info.GetString("symbolName");
            cacheID = info.GetString("cacheID");
            difficulty = info.GetDouble("difficulty");
            terrain = info.GetDouble("terrain");
            available = info.GetBoolean("available");
            archived = info.GetBoolean("archived");
            placedBy = info.GetString("placedBy");
            ownerText = info.GetString("ownerText");
            ownerId = info.GetString("ownerId");
            // These keys may be absent in older data. A missing key throws, the empty catch
            // swallows it, and every assignment after the failing one in this block is skipped
            // too. Example: if favoritePoints is absent, personalNote is read but
            // hasbeenFoundbyUser and containerId keep their defaults, false and int.MinValue.
            try
            {
                personalNote = info.GetString("personalNote");
                favoritePoints = info.GetInt32("favoritePoints");
                hasbeenFoundbyUser = info.GetBoolean("hasbeenFoundbyUser");
                containerId = info.GetInt32("containerId");
            }
            catch { }
            containerText = info.GetString("container");
            country = info.GetString("country");
            state = info.GetString("state");
            short_description = info.GetString("short_description");
            long_description = info.GetString("long_description");
            hint = info.GetString("hint");
            source = info.GetString("source");
            url = info.GetString("url");
            urlName = info.GetString("urlName");
            // The deserialized lists replace the initializer lists wholesale, and this constructor
            // sets no travel bug back references.
            travelBugs = (List<GeocacheTravelBug>)info.GetValue("travelBugs", typeof(List<GeocacheTravelBug>));
            logs = (List<GeocacheLog>)info.GetValue("logs", typeof(List<GeocacheLog>));
            attributes = (List<GeocacheAttribute>)info.GetValue("attributes", typeof(List<GeocacheAttribute>));
            //for new geocache type
            groundspeakType = info.GetString("groundspeakType");
            try
            {
                // If groundspeakTypeId is missing, loadingFromFiltersOnly is skipped as well. The
                // ID then stays int.MinValue, and export derives it from the type text.
                groundspeakTypeId = info.GetInt32("groundspeakTypeId");
                loadingFromFiltersOnly = info.GetBoolean("loadingFromFiltersOnly");
            }
            catch { }
        }

        /// <summary>
        /// isLite, type and routePoints are not written, so after a round trip they come back as
        /// their declared defaults: false, "Geocache" and an empty list.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base data goes first, matching the private constructor, which calls base(info,
            // context) before reading its own keys.
            base.GetObjectData(info, context);
            info.AddValue("latitude", latitude);
            info.AddValue("longitude", longitude);
            info.AddValue("elevation", elevation);
            info.AddValue("waypointName", waypointName);
            info.AddValue("symbolName", symbolName);
            info.AddValue("cacheID", cacheID);
            info.AddValue("difficulty", difficulty);
            info.AddValue("terrain", terrain);
            info.AddValue("available", available);
            info.AddValue("archived", archived);
            info.AddValue("placedBy", placedBy);
            info.AddValue("ownerText", ownerText);
            info.AddValue("ownerId", ownerId);
            info.AddValue("personalNote", personalNote);
            info.AddValue("favoritePoints", favoritePoints);
            info.AddValue("hasbeenFoundbyUser", hasbeenFoundbyUser);
            info.AddValue("container", containerText);
            info.AddValue("containerId", containerId);
            info.AddValue("country", country);
            info.AddValue("state", state);
            info.AddValue("short_description", short_description);
            info.AddValue("long_description", long_description);
            info.AddValue("hint", hint);
            info.AddValue("source", source);
            info.AddValue("url", url);
            info.AddValue("urlName", urlName);
            info.AddValue("travelBugs", travelBugs, typeof(List<GeocacheTravelBug>));
            info.AddValue("logs", logs, typeof(List<GeocacheLog>));
            info.AddValue("attributes", attributes, typeof(List<GeocacheAttribute>));
            //for new geocache type
            info.AddValue("groundspeakType", groundspeakType);
            info.AddValue("groundspeakTypeId", groundspeakTypeId);
            info.AddValue("loadingFromFiltersOnly", loadingFromFiltersOnly);
        }
        #endregion ISerializable implementation
        /// <summary>
        /// Copy geocache
        /// </summary>
        /// <param name="other">source geocache</param>
        internal void Copy(Geocache other)
        {
            // Overwrites every field from the source. Scalars are assigned directly, and the three
            // collections are rebuilt from copies of each element made by the element's copy
            // constructor.
            latitude = other.latitude;
            longitude = other.longitude;
            elevation = other.elevation;
            waypointName = other.waypointName;
            symbolName = other.symbolName;
            type = other.type;
            cacheID = other.cacheID;
            available = other.available;
            archived = other.archived;
            placedBy = other.placedBy;
            ownerText = other.ownerText;
            ownerId = other.ownerId;
            personalNote = other.personalNote;
            favoritePoints = other.favoritePoints;
            hasbeenFoundbyUser = other.hasbeenFoundbyUser;
            groundspeakType = other.groundspeakType;
            groundspeakTypeId = other.groundspeakTypeId;
            containerText = other.containerText;
            containerId = other.containerId;
            difficulty = other.difficulty;
            terrain = other.terrain;
            country = other.country;
            state = other.state;
            short_description = other.short_description;
            long_description = other.long_description;
            hint = other.hint;
            source = other.source;
            url = other.url;
            urlName = other.urlName;
            // Each list is cleared first, so copying into an existing cache replaces its entries
            // instead of appending; routePoints is left untouched.
            logs.Clear();
            foreach (GeocacheLog log in other.logs)
            {
                logs.Add(new GeocacheLog(log));
            }
            travelBugs.Clear();
            foreach (GeocacheTravelBug travelBug in other.travelBugs)
            {
                // Copied travel bugs point back to this cache, not to the source cache.
                travelBugs.Add(new GeocacheTravelBug(travelBug) { geocache = this });
            }
            attributes.Clear();
            foreach (GeocacheAttribute attribute in other.attributes)
            {
                attributes.Add(new GeocacheAttribute(attribute));
            }
            isLite = other.isLite;
            // The filter-loading flag is reset instead of copied, so a copy always starts with it
            // false.
            loadingFromFiltersOnly = false;
            // base.Copy runs last, after this cache's own fields are in place.
            base.Copy(other);
        }

        /// <summary>
        /// Delete geocache and make queue of changes
        /// </summary>
        internal override void Delete()
        {
            // delete connections with route points
            foreach (RoutePoint routePoint in routePoints)
            {
                // Each referencing route point is detached and takes the cache's coordinates, so
                // it keeps its position after the cache is removed.
                routePoint.geocache = null;
                routePoint.Latitude = latitude;
                routePoint.Longitude = longitude;
            }
            // The list is emptied after the loop, not inside it, so the iteration is not
            // disturbed; base.Delete runs after that.
            routePoints.Clear();
            // delete from manager
            base.Delete();
        }
        #endregion Create/copy/clone/delete

        #region GPX methods
        /// <summary>
        /// Create xml node that corresponds current geocache
        /// </summary>
        /// <param name="xmlDocument">parent xml document</param>
        internal override void CreateGPXObject(System.Xml.XmlDocument xmlDocument, ExportDirection exportDirection)
        {
            // A null route point always selects the full-export branch of CreateGPXGeocache.
            CreateGPXGeocache(xmlDocument, null, exportDirection);
        }
        internal void CreateGPXGeocache(System.Xml.XmlDocument xmlDocument, GPXParser.GPXRoutePoint gpxRoutePoint, ExportDirection exportDirection)
        {
            // Each call replaces gpxUserObject with a new parser object bound to xmlDocument, and
            // also to gpxRoutePoint when one is given.
            gpxUserObject = new GPXParser.GPXGeocache(xmlDocument, gpxRoutePoint);
            GPXGeocache gpxGeocache = (GPXGeocache)gpxUserObject;
            #region Export params for tracklog
            // Only a geocache exported to Touch as part of a route point gets this short form: the
            // name goes in the waypoint field and the upper-cased type is packed into the symbol.
            // For example, type "b" becomes Sym "GEOCACHE|B". This branch writes no coordinates,
            // base data, logs or extensions.
            if (exportDirection == ExportDirection.ToTouch && gpxRoutePoint != null)
            {
                gpxGeocache.WaypointName = Name;
                gpxGeocache.Sym = "GEOCACHE|" + groundspeakType.ToUpper();
                gpxGeocache.Type = "Geocache";
            }
            else
            {
                #region Export params for normal geocache
                // Base data is written before the cache fields, and CreateGPXExtensions runs last.
                base.CreateGPXObject(xmlDocument, exportDirection);
                gpxGeocache.Latitude = latitude;
                gpxGeocache.Longitude = longitude;
                gpxGeocache.Elevation = elevation;
                gpxGeocache.WaypointName = waypointName;
                gpxGeocache.Sym = symbolName;
                gpxGeocache.Type = type;
                gpxGeocache.CacheID = cacheID;
                gpxGeocache.Available = available;
                gpxGeocache.Archived = archived;
                gpxGeocache.PlacedBy = placedBy;
                gpxGeocache.OwnerText = ownerText;
                gpxGeocache.OwnerID = ownerId;
                //Groundspeak cache type
                gpxGeocache.GroundspeakType = groundspeakType;
                // A negative ID means none was read or the GeocacheType setter reset it, so the ID
                // is looked up from the type text. An ID of zero or more is written unchanged.
                if (groundspeakTypeId < 0)
                    gpxGeocache.GroundspeakTypeId = IDConverter.GetCacheTypeIdByText(groundspeakType);
                else
                    gpxGeocache.GroundspeakTypeId = groundspeakTypeId;
                //Groundspeak cache container
                gpxGeocache.ContainerText = containerText;
                // The container follows the same rule: after ContainerText changes, int.MinValue
                // makes IDConverter derive the ID from containerText.
                if (containerId < 0)
                    gpxGeocache.ContainerId = IDConverter.GetContainerIdByText(containerText);
                else
                    gpxGeocache.ContainerId = containerId;
                gpxGeocache.Difficulty = difficulty;
                gpxGeocache.Terrain = terrain;
                gpxGeocache.Country = country;
                gpxGeocache.State = state;
                gpxGeocache.ShortDescription = short_description;
                gpxGeocache.Long_description = long_description;
                gpxGeocache.EncodedHints = hint;
                gpxGeocache.PersonalNote = personalNote;
                gpxGeocache.FavoritePoints = favoritePoints;
                gpxGeocache.Source = source;
                gpxGeocache.URL = url;
                gpxGeocache.URLName = urlName;
                // Child elements are created in the same document and appended in list order.
                foreach (GeocacheLog log in logs)
                {
                    GPXLog gpxLog = log.CreateGPXLog(xmlDocument);
                    gpxGeocache.AddGPXLog(gpxLog);
                }
                foreach (GeocacheTravelBug travelBug in travelBugs)
                {
                    GPXTravelBug gpxTravelBug = travelBug.CreateGPXTravelBug(xmlDocument);
                    gpxGeocache.AddGPXTravelBug(gpxTravelBug);
                }
                foreach (GeocacheAttribute attribute in attributes)
                {
                    GPXAttribute gpxAttribute = attribute.CreateGPXAttribute(xmlDocument);
                    gpxGeocache.AddGPXAttribute(gpxAttribute);
                }
                CreateGPXExtensions();
                #endregion Export params for normal geocache
            }
            #endregion Export params for tracklog
        }
        #endregion GPX methods

        #region Private data
        //commoan geocache params
        double latitude = -1.7976931348623157E+308;
        /// <summary>
        /// Coordinates and elevation start at double.MinValue, the lowest finite double, until
        /// import, copy or deserialization sets them.
        /// </summary>
        double longitude = -1.7976931348623157E+308;
        double elevation = -1.7976931348623157E+308;
        string waypointName = "";
        string symbolName = "";
        string cacheID = "";
        bool available = true;
        string placedBy = "";
        string ownerText = "";
        string ownerId = "";
        string personalNote = "";
        int favoritePoints = -1;
        string containerText = "";
        /// <summary>
        /// containerId and groundspeakTypeId start at int.MinValue, which export treats as negative
        /// and replaces with a lookup from the text.
        /// </summary>
        int containerId = int.MinValue;
        double difficulty = 1.0;
        double terrain = 1.0;
        string country = "";
        string state = "";
        string short_description = "";
        string long_description = "";
        string hint = "";
        /// <summary>
        /// source is internal, so code in this assembly can assign it without going through the
        /// Source setter and Modified.
        /// </summary>
        internal string source = "";
        string url = "";
        string urlName = "";
        string groundspeakType = "";
        int groundspeakTypeId = int.MinValue;
        /// <summary>
        /// This waypoint type is separate from groundspeakType. It is imported, copied and
        /// exported, but not serialized.
        /// </summary>
        string type = "Geocache";
        List<GeocacheTravelBug> travelBugs = new List<GeocacheTravelBug>();
        List<GeocacheLog> logs = new List<GeocacheLog>();
        List<GeocacheAttribute> attributes = new List<GeocacheAttribute>();
        /// <summary>
        /// These are the route points that reference this cache. AddRoutePoint and DeleteRoutePoint
        /// maintain the list, and Delete empties it.
        /// </summary>
        internal List<RoutePoint> routePoints = new List<RoutePoint>();
        #endregion Private data

        #region Get/Set
        /// <summary>
        /// Является ли текущий геокэш легким, когда кроме имени, координат, Типа маркера, Типа кэша и Cache ID есть пустыми? 
        /// В этом случае строка гиперссылки расчитывается автоматически
        /// </summary>
        public bool IsLite
        {
            get { return isLite; }
        }
        /// <summary>
        /// Get/set Geocache type
        /// </summary>
        public string GeocacheType
        {
            get { return groundspeakType; }
            set
            {
                // Assigning the same text does nothing and skips Modified. A new text clears the
                // stored ID, so export looks it up again. Example: a cache imported with ID 2 that
                // gets a new type exports whatever IDConverter returns for the new text, not 2.
                if (groundspeakType == value)
                    return;
                groundspeakType = value;
                groundspeakTypeId = int.MinValue;
                Modified();
            }
        }
        /// <summary>
        /// Get Geocache type id
        /// </summary>
        public int GeocacheTypeId
        {
            get { return groundspeakTypeId; }
        }
        public override uint RelativeWeight
        {
            // Every geocache reports the fixed weight 5, the same value Trip returns.
            get { return 5; }
        }
        /// <summary>
        /// Latitude
        /// </summary>
        public double Latitude
        {
            get { return latitude; }
            // This plain setter, like the others of its kind below, calls Modified even when the
            // value is unchanged, unlike GeocacheType and ContainerText.
            set { latitude = value; Modified(); }
        }
        /// <summary>
        /// Longitude
        /// </summary>
        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; Modified(); }
        }
        /// <summary>
        /// Elevation
        /// </summary>
        public double Elevation
        {
            get { return elevation; }
            set { elevation = value; Modified(); }
        }
        /// <summary>
        /// waypoint name
        /// </summary>
        public string WaypointName
        {
            get { return waypointName; }
            set { waypointName = value; Modified(); }
        }
        /// <summary>
        /// waypoint symbol name
        /// </summary>
        public string SymbolName
        {
            get { return symbolName; }
            set { symbolName = value; Modified(); }
        }
        /// <summary>
        /// Geocache Id
        /// </summary>
        public string CacheID
        {
            get { return cacheID; }
            set { cacheID = value; Modified(); }
        }
        /// <summary>
        /// Geocache available
        /// </summary>
        public bool Available
        {
            get { return available; }
            set { available = value; Modified(); }
        }
        /// <summary>
        /// Geocache archived
        /// </summary>
        public bool Archived
        {
            get { return archived; }
            set { archived = value; Modified(); }
        }
        /// <summary>
        /// Geocache placed by
        /// </summary>
        public string PlacedBy
        {
            get { return placedBy; }
            set { placedBy = value; Modified(); }
        }
        /// <summary>
        /// Geocache owner text
        /// </summary>
        public string OwnerText
        {
            get { return ownerText; }
            set { ownerText = value; Modified(); }
        }
        /// <summary>
        /// Geocache onwer id
        /// </summary>
        public string OwnerId
        {
            get { return ownerId; }
            set { ownerId = value; Modified(); }
        }
        public string PersonalNote
        {
            get { return personalNote; }
            set { personalNote = value; Modified(); }
        }
        public int FavoritePoints
        {
            get { return favoritePoints; }
            set { favoritePoints = value; Modified(); }
        }
        public bool HasbeenFoundbyUser
        {
            get { return hasbeenFoundbyUser; }
            set { hasbeenFoundbyUser = value; Modified(); }
        }
        /// <summary>
        /// Geocache container text
        /// </summary>
        public string ContainerText
        {
            get { return containerText; }
            set
            {
                // Same change check and ID reset as GeocacheType, here for the container ID.
                if (containerText == value)
                    return;
                containerText = value;
                containerId = int.MinValue;
                Modified();
            }
        }
        /// <summary>
        /// Get Geocache container Id
        /// </summary>
        public int ContainerId
        {
            get { return containerId; }
        }
        /// <summary>
        /// Geocache difficulty
        /// </summary>
        public double Difficulty
        {
            get { return difficulty; }
            set { difficulty = value; Modified(); }
        }
        /// <summary>
        /// Geocache terrain
        /// </summary>
        public double Terrain
        {
            get { return terrain; }
            set { terrain = value; Modified(); }
        }
        /// <summary>
        /// Geocache country
        /// </summary>
        public string Country
        {
            get { return country; }
            set { country = value; Modified(); }
        }
        /// <summary>
        /// Geocache state
        /// </summary>
        public string State
        {
            get { return state; }
            set { state = value; Modified(); }
        }
        /// <summary>
        /// Geocache short description
        /// </summary>
        public string ShortDescription
        {
            get { return short_description; }
            set { short_description = value; Modified(); }
        }
        /// <summary>
        /// Geocache long description
        /// </summary>
        public string LongDescription
        {
            get { return long_description; }
            set { long_description = value; Modified(); }
        }
        /// <summary>
        /// Geocache hint (short detailed) - shortn
        /// </summary>
        public string Hint
        {
            get { return hint; }
            set { hint = value; Modified(); }
        }
        public string Source
        {
            get { return source; }
            set { source = value; Modified(); }
        }
        /// <summary>
        /// Geocache url
        /// </summary>
        public string Url
        {
            get
            {
                // A lite cache with no stored URL and a non-empty waypoint name gets a link built
                // from a fixed prefix plus that name. In every other case the stored field is
                // returned. The built link is never stored, so the setter and serialization see
                // only the field.
                if((waypointName != "") && (url == "") && isLite)
                    return "http://www.geocaching.com/seek/cache_details.aspx?wp="+waypointName;
                return url;
            }
            set { url = value; Modified(); }
        }
        /// <summary>
        /// Geocache urlName
        /// </summary>
        public string UrlName
        {
            get { return urlName; }
            set { urlName = value; Modified(); }
        }
        #region Travel Bugs methods
        /// <summary>
        /// Geocache traveling bugs list
        /// </summary>
        public IList<GeocacheTravelBug> TravelBugs
        {
            get { return travelBugs; }
        }
        /// <summary>
        /// Add travel bug to geocache
        /// </summary>
        /// <param name="travelBug">travel bug</param>
        public void AddTravelBug(GeocacheTravelBug travelBug)
        {
            // Removing first keeps a single entry when the same bug is added twice and moves it to
            // the end. The bug's back reference then points here, while any previous cache's list
            // is left unchanged.
            travelBugs.Remove(travelBug);
            travelBugs.Add(travelBug);
            travelBug.geocache = this;
            Modified();
        }
        /// <summary>
        /// Remove travel bug from geocache
        /// </summary>
        /// <param name="travelBug">travel bug</param>
        public void RemoveTravelBug(GeocacheTravelBug travelBug)
        {
            // The bug's back reference is left as it is, and Modified is called even if the bug
            // was not in the list.
            travelBugs.Remove(travelBug);
            Modified();
        }
        #endregion Travel Bugs methods
        #region Log methods
        /// <summary>
        /// logs of geocache
        /// </summary>
        public IList<GeocacheLog> Logs
        {
            get { return logs; }
        }
        public void AddLog(GeocacheLog newLog)
        {
            // Appends without a duplicate check. Order matters to GetFoundStatus, which scans the
            // logs front to back.
            logs.Add(newLog);
            Modified();
        }

        public void DeleteLog(GeocacheLog log)
        {
            logs.Remove(log);
            Modified();
        }
        public void SortLogs()
        {
            // CompareByDate puts newer logs first, so after sorting GetFoundStatus meets the most
            // recent qualifying log first.
            logs.Sort(GeocacheLog.CompareByDate);
            Modified();
        }
        #endregion Log methods
        #region Attributes methods
        /// <summary>
        /// attributes of geocache
        /// </summary>
        public IList<GeocacheAttribute> Attributes
        {
            get { return attributes; }
        }
        public void AddAttribute(GeocacheAttribute attr)
        {
            // Appends without a duplicate check.
            attributes.Add(attr);
            Modified();
        }
        #endregion Attributes methods
        public int RoutePointsCount()
        {
            return routePoints.Count;
        }
        internal void AddRoutePoint(RoutePoint routePoint)
        {
            // Both sides of the link are set together: this list and the route point's geocache
            // field.
            routePoints.Add(routePoint);
            routePoint.geocache = this;
        }
        internal void DeleteRoutePoint(RoutePoint routePoint)
        {
            routePoints.Remove(routePoint);
            // The back reference is cleared even if the point was not in the list.
            routePoint.geocache = null;
        }
        #endregion Get/Set
    }
}
