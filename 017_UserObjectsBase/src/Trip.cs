/*
 * Groups user objects into a named trip with a type and a time range. AddUserObject admits at most
 * one route and one track, and no other trip. Membership is two-sided: adding, removing, copying,
 * deleting and reloading by id also update each member's trips list. Binary serialization stores
 * only the members' IDs, and CalculateUserObjectsListByIds must run after the manager has loaded
 * all objects to turn them back into references. Visibility and the modified state are combined
 * from the members, and a separate small XML file holds the name, type and times.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GPXParser;
using System.Xml;
namespace UserObjectsBase
{
    [Serializable()]
    public class Trip : UserObject
    {
        #region Creation/Copying/Cloning
        public Trip()
        {
            // Both ends start at the current local time. Adding a track that has timestamps
            // replaces them.
            timeBegin = DateTime.Now;
            timeEnd = DateTime.Now;
        }
        public Trip(Trip other)
        {
            Copy(other);
        }
        public void SetDataFromXml(string filename)
        {
            // Any load or parse error is swallowed, and fields assigned before the failure keep
            // their new values. For example, an unparsable timeEnd leaves the name, type and
            // timeBegin already updated.
            try
            {
                XmlDocument _tripInfo = new XmlDocument();
                // With the resolver cleared, the loader does not fetch external resources that the
                // file refers to.
                _tripInfo.XmlResolver = null;
                _tripInfo.Load(filename);
                XmlNode _node = _tripInfo.SelectSingleNode("TripInfo");
                if (_node == null)
                    return;

                XmlNode _itemNode = _node.SelectSingleNode("name");
                if (_itemNode != null)
                    Name = _itemNode.InnerText;

                _itemNode = null;
                _itemNode = _node.SelectSingleNode("type");
                if (_itemNode != null)
                    type = _itemNode.InnerText;

                _itemNode = null;
                _itemNode = _node.SelectSingleNode("timeBegin");
                if (_itemNode != null)
                    timeBegin = DateTime.Parse(_itemNode.InnerText);

                _itemNode = null;
                _itemNode = _node.SelectSingleNode("timeEnd");
                if (_itemNode != null)
                    timeEnd = DateTime.Parse(_itemNode.InnerText);
            }
            catch
            {
            }
        }
        public override bool Equals(UserObject other)
        {
            if (ReferenceEquals(this, other)) return true;
            Trip another = other as Trip;
            if (another == null)
                return false;
            // Trips are equal when name, type, both times and the member lists match element by
            // element in the same order, using each member's Equals. A geocache member is compared
            // by waypoint name only.
            if (Name != other.Name || type != another.type || timeBegin != another.timeBegin || timeEnd != another.timeEnd)
                return false;
            if (userObjects.Count != another.userObjects.Count)
                return false;
            for (int i = 0; i < userObjects.Count; i++)
            {
                if (!userObjects[i].Equals(another.userObjects[i]))
                    return false;
            }
            return true;
        }
        public override UserObject Clone()
        {
            return new Trip(this);
        }
        #endregion Creation/Copying/Cloning
        #region Private data
        bool isExpand = false;
        string type = "";
        DateTime timeBegin = DateTime.MinValue;
        DateTime timeEnd = DateTime.MinValue;
        string source = "";
        internal List<UserObject> userObjects = new List<UserObject>();
        List<uint> userIds = new List<uint>();
        #endregion Private data

        #region Get/Set
        /// <summary>
        /// Property that indicates status of userObjects.
        /// It is true if one or many objects of trip are shown
        /// </summary>
        public override bool Visible
        {
            get
            {
                // An empty trip reports its own flag. Otherwise the trip is visible when at least
                // one member is, and the base flag is ignored.
                if (userObjects.Count == 0)
                    return base.Visible;
                foreach (UserObject userObject in userObjects)
                {
                    if (userObject.Visible)
                        return true;
                }
                return false;
            }
            set
            {
                // The value is stored on the trip and pushed to every member.
                base.Visible = value;
                foreach (UserObject userObject in userObjects)
                {
                    userObject.Visible = value;
                }
            }
        }

        internal void Notify(UserObject userObject)
        {
            // The result of AddUserObject is dropped, so a refused object is ignored silently.
            AddUserObject(userObject);
        }
        /// <summary>
        /// Add user object to trip if there are no same user objects
        /// Add objects that belong route and track
        /// </summary>
        /// <param name="userObject">object to add</param>
        /// <returns>true - userObject added, false - userObject did not add to trip</returns>
        public bool AddUserObject(UserObject userObject)
        {
            // Trips cannot nest. An object that is already a member counts as success and changes
            // nothing.
            if (userObject is Trip)
                return false;
            if (userObjects.Contains(userObject))
                return true;
            #region Check route to does not contain another route
            // A second route is refused. For the first route, each point's waypoint or geocache is
            // added through this method before the route itself. Example: a route over points A
            // and B leaves the list as A, B, then the route.
            if (userObject is Route)
            {
                foreach (UserObject inTripUserObject in userObjects)
                {
                    if (inTripUserObject is Route)
                        return false;
                }
                Route route = userObject as Route;
                foreach (RoutePoint routePoint in route.RoutePoints)
                {
                    if (routePoint.Waypoint != null)
                        AddUserObject(routePoint.Waypoint);
                    if (routePoint.Geocache != null)
                        AddUserObject(routePoint.Geocache);
                }
            }
            #endregion Check route to does not contain another route
            #region Check track to does not contain another track
            // A second track is refused. The first one sets the trip's range to its earliest and
            // latest point timestamps.
            if (userObject is Track)
            {
                foreach (UserObject inTripUserObject in userObjects)
                {
                    if (inTripUserObject is Track)
                        return false;
                }
                Track track = userObject as Track;
                DateTime minTime = DateTime.MaxValue;
                DateTime maxTime = DateTime.MinValue;
                foreach (TrackSegment trackSegment in track.TrackSegments)
                {
                    foreach (TrackPoint trackPoint in trackSegment.trackPoints)
                    {
                        if (trackPoint.timeStamp < minTime)
                            minTime = trackPoint.timeStamp;
                        if (trackPoint.timeStamp > maxTime)
                            maxTime = trackPoint.timeStamp;
                    }
                }
                // If the track has no points, minTime stays MaxValue and maxTime stays MinValue,
                // so the check fails and the old range is kept. Example: points at 10:00 and 12:30
                // give timeBegin 10:00 and timeEnd 12:30.
                if (minTime <= maxTime && minTime != DateTime.MinValue && maxTime != DateTime.MaxValue)
                {
                    timeBegin = minTime;
                    timeEnd = maxTime;
                }
            }
            #endregion Check track to does not contain another track
            // Both sides of the link are updated before the trip is marked modified.
            userObjects.Add(userObject);
            userObject.trips.Add(this);
            Modified();
            return true;
        }
        /// <summary>
        /// Remove user object from trip
        /// </summary>
        /// <param name="userObject">user object to remove</param>
        public void RemoveUserObject(UserObject userObject)
        {
            // && short-circuits: if the object was not a member, its trips list is not touched and
            // Modified is not called.
            if (userObjects.Remove(userObject) && userObject.trips.Remove(this))
                Modified();
        }

        public string Type
        {
            get { return type; }
            set
            {
                if (type == value)
                    return;
                type = value;
                Modified();
            }
        }
        /// <summary>
        /// Flag that indicates if TripControl node need to be expanded
        /// </summary>
        public bool IsExpand
        {
            get { return isExpand; }
            // A plain field with no Modified call, unlike the other setters.
            set { isExpand = value; }
        }
        public string Source
        {
            get { return source; }
            set
            {
                if (source == value)
                    return;
                source = value;
                Modified();
            }
        }
        /// <summary>
        /// Time begin
        /// </summary>
        public DateTime TimeBegin
        {
            get { return timeBegin; }
            set
            {
                if (timeBegin == value)
                    return;
                timeBegin = value;
                Modified();
            }
        }
        /// <summary>
        /// Time end
        /// </summary>
        public DateTime TimeEnd
        {
            get { return timeEnd; }
            set
            {
                if (timeEnd == value)
                    return;
                timeEnd = value;
                Modified();
            }
        }
        public override uint RelativeWeight
        {
            get { return 5; }
        }
        #endregion Get/Set

        #region ISerializable implementation
        private Trip(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            IsExpand = info.GetBoolean("isExpand");
            type = info.GetString("type");
            timeBegin = info.GetDateTime("timeBegin");
            timeEnd = info.GetDateTime("timeEnd");
            // Only member IDs are restored here. userObjects stays empty until
            // CalculateUserObjectsListByIds resolves them.
            userIds = (List<uint>)info.GetValue("userIds", typeof(List<uint>));
            source = info.GetString("source");
        }

        /// <summary>
        /// Генерирует userObjects по userIds, которые были сохранены при Serialize. Должен быть вызван при загрузке данных
        /// после полной загрузки (возможно в тред)
        /// </summary>
        /// <returns>false - failure</returns>
        internal bool CalculateUserObjectsListByIds()
        {
            // Without a manager nothing can be resolved, and an empty ID list is already complete.
            if (userObjectsManager == null)
                return false;
            if (userIds.Count == 0)
                return true;
            // IDs must be unique across all four manager lists, because Dictionary.Add throws on a
            // repeated key. Objects of other kinds are not indexed.
            Dictionary<uint, UserObject> userObjectsById = new Dictionary<uint, UserObject>();
            foreach (Waypoint waypoint in userObjectsManager.Waypoints)
            {
                userObjectsById.Add(waypoint.ID, waypoint);
            }
            foreach (Geocache geocache in userObjectsManager.Geocaches)
            {
                userObjectsById.Add(geocache.ID, geocache);
            }
            foreach (Route route in userObjectsManager.Routes)
            {
                userObjectsById.Add(route.ID, route);
            }
            foreach (Track track in userObjectsManager.Tracks)
            {
                userObjectsById.Add(track.ID, track);
            }
            foreach (uint id in userIds)
            {
                // An ID with no matching object is dropped silently. Each match gets the two-sided
                // link.
                if (userObjectsById.ContainsKey(id))
                {
                    userObjects.Add(userObjectsById[id]);
                    userObjectsById[id].trips.Add(this);
                }
            }
            // With the IDs cleared, a second call returns at the empty check without adding
            // duplicates.
            userIds.Clear();
            return true;
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("isExpand", IsExpand);
            info.AddValue("type", type);
            info.AddValue("timeBegin", timeBegin);
            info.AddValue("timeEnd", timeEnd);
            // The ID list is rebuilt from the current members on every save and keeps member
            // order, which Equals depends on.
            userIds = new List<uint>();
            foreach (UserObject userObject in userObjects)
            {
                userIds.Add(userObject.ID);
            }
            info.AddValue("userIds", userIds, typeof(List<uint>));
            info.AddValue("source", source);
        }
        #endregion ISerializable implementation
        /// <summary>
        /// Copy trip
        /// </summary>
        /// <param name="other">source trip</param>
        internal void Copy(Trip other)
        {
            type = other.type;
            timeBegin = other.timeBegin;
            timeEnd = other.timeEnd;
            // Members are deep-copied by their type, and each clone points back to this trip.
            // Objects of any other type are skipped, and the source's own members are not linked
            // to this trip.
            userObjects.Clear();
            foreach (UserObject userObject in other.userObjects)
            {
                UserObject userObjectClone = null;
                if (userObject is Waypoint)
                    userObjectClone = new Waypoint(userObject as Waypoint);
                if (userObject is Geocache)
                    userObjectClone = new Geocache(userObject as Geocache);
                if (userObject is Route)
                    userObjectClone = new Route(userObject as Route);
                if (userObject is Track)
                    userObjectClone = new Track(userObject as Track);
                if (userObjectClone != null)
                {
                    userObjects.Add(userObjectClone);
                    userObjectClone.trips.Add(this);
                }
            }
            source = other.source;
            // base.Copy runs last, after the member list has been rebuilt.
            base.Copy(other);
        }

        /// <summary>
        /// Check if trip is modified or if one of user objects is modified
        /// </summary>
        /// <returns></returns>
        public override bool IsModified()
        {
            // The trip counts as modified if its own flag is set or any member reports modified.
            if (isModified)
                return true;
            foreach (UserObject userObject in userObjects)
            {
                if (userObject.IsModified())
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Delete user object and remove this object from references
        /// </summary>
        internal override void Delete()
        {
            // Each member loses its link to this trip before the list is emptied. The members
            // themselves are not deleted.
            foreach (UserObject userObject in userObjects)
            {
                userObject.trips.Remove(this);
            }
            userObjects.Clear();
            base.Delete();
        }
        /// <summary>
        /// Create xml file with trip information
        /// </summary>
        /// <param name="fileName"></param>
        internal void CreateXml(string fileName)
        {
            XmlDocument _tripInfo = new XmlDocument();
            _tripInfo.AppendChild(_tripInfo.CreateXmlDeclaration("1.0", "UTF-8", null));

            XmlNode _node = _tripInfo.CreateElement("TripInfo");
            _tripInfo.AppendChild(_node);

            XmlNode _item = _tripInfo.CreateElement("name");
            _item.InnerText = Name;
            _node.AppendChild(_item);

            _item = _tripInfo.CreateElement("type");
            _item.InnerText = type;
            _node.AppendChild(_item);

            _item = _tripInfo.CreateElement("timeBegin");
            // Times are written in UTC using the GPX date format, the form SetDataFromXml parses
            // back.
            _item.InnerText = timeBegin.ToUniversalTime().ToString(GPXDocument.GPXDateTimeFormatString);
            _node.AppendChild(_item);

            _item = _tripInfo.CreateElement("timeEnd");
            _item.InnerText = timeEnd.ToUniversalTime().ToString(GPXDocument.GPXDateTimeFormatString);
            _node.AppendChild(_item);

            _tripInfo.Save(fileName);
        }
        public ReadOnlyCollection<UserObject> UserObjects
        {
            // This is a read-only wrapper over the live list: changes made through AddUserObject
            // show through it, but callers cannot add or remove members.
            get { return userObjects.AsReadOnly(); }
        }
    }
}
