/*
 * Keeps a UI-thread cache of the user data read from the connected GPS unit and keeps it current
 * from RemoteUDSListener events, device connection changes and edits made through its methods.
 * udsData maps each object ID to its UDSObjectInfo, and four name dictionaries map names back to
 * IDs (geocaches by lower-cased key) for rename checks and deletion. A read empties udsData on
 * ReadingStarted and rebuilds all five dictionaries on ReadingFinished, while edits and deletes
 * patch them in place. Cache changes raise the static RemoteUDSDataUpdated event with the live
 * udsData dictionary. Geometry is loaded only when objects are about to be shown on the map.
 */
using System;
using System.Collections.Generic;
using mgnUds;
using MapEngine;
using MapSend.Utils;
using DevComponents.DotNetBar.Controls;
using MapSend.Communication;
using MapSend.LeftControlPanel;

namespace MapSend.MyGPS
{
    public class UnitDataManager
    {
        private MapSendContext mapsendContext;
        private RemoteUDS remoteUDSWrap = new RemoteUDS();
        private RemoteUDSListener remoteUDSListener;

        /// <summary>
        /// Object ID to cached info, keyed by cachedData.ID; ProcessUdsData fills it with Add, so
        /// one ID maps to one object.
        /// </summary>
        private Dictionary<UInt32, UDSObjectInfo> udsData = new Dictionary<uint, UDSObjectInfo>();

        /// <summary>
        /// Name-to-ID lookups per type, used by CanRenameObject and kept in step by
        /// ObjectWasUpdated and DeleteUserObj. Waypoint, route and track keys are case-sensitive
        /// names; geocache keys are lower-cased.
        /// </summary>
        private Dictionary<string, UInt32> waypoints = new Dictionary<string, UInt32>();
        private Dictionary<string, UInt32> routes = new Dictionary<string, UInt32>();
        private Dictionary<string, UInt32> tracks = new Dictionary<string, UInt32>();
        private Dictionary<string, UInt32> geocaches = new Dictionary<string, UInt32>();

        /// <summary>
        /// Set when a device connects and cleared when the first read after that finishes or fails.
        /// </summary>
        private bool unitJustConnected;

        
        public UnitDataManager(MapSendContext mapsendContext)
        {
            this.mapsendContext = mapsendContext;
            // Listener events arrive on MainFrame2007.Instance's thread, because the listener
            // posts them through that control.
            remoteUDSListener = new RemoteUDSListener(mapsendContext, remoteUDSWrap, MainFrame2007.Instance);
            RAPIDevice.BeforeConnectionClosed += OnBeforeConnectionClosed;
            remoteUDSListener.RemoteUDSEvent += OnRemoteUDSEvent;
            CurrentDevice.GPSConnectionChanged += OnGPSConnected;
        }

        public RemoteUDS RemoteUds
        {
            get
            {
                return remoteUDSWrap;
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so a later read clears and refills what callers
        /// hold.
        /// </summary>
        public Dictionary<UInt32, UDSObjectInfo> CachedRemoteUDSObjects
        {
            get
            {
                return udsData;
            }
        }

        /// <summary>
        /// Counted stop: a matching UpdateData call is needed before reads resume.
        /// </summary>
        public void StopUpdate()
        {
            GPSMapsAndUserDataPanel.SwitchUpdatingProgress(false);
            remoteUDSListener.StopUpdate(true);
        }

        public void StopUpdate(bool incrementCounter)
        {
            GPSMapsAndUserDataPanel.SwitchUpdatingProgress(false);
            remoteUDSListener.StopUpdate(incrementCounter);
        }

        public void UpdateData(bool necessarily)
        {
            remoteUDSListener.UpdateData(necessarily);
        }

        /// <summary>
        /// A waypoint may take a name that no other waypoint uses (or its own name), and the name
        /// must also not match a geocache key. The geocache check lower-cases the name first, so
        /// with geocache key "gc123" cached, renaming a waypoint to "GC123" fails. Geocaches are
        /// always allowed. Routes and tracks check only their own type, and any other object is
        /// refused.
        /// </summary>
        public bool CanRenameObject(mgnUdsObjectBaseRoot obj, string name)
        {
            mgnCUdsWayPoint wp = obj as mgnCUdsWayPoint;

            if (wp != null)
            {
                bool res = (!waypoints.ContainsKey(name) || (waypoints[name] == wp.WPID));
                res &= !geocaches.ContainsKey(name.ToLower());

                return res;
            }

            //geocache
            mgnCUdsGeoCache gc = obj as mgnCUdsGeoCache;

            if (gc != null)
            {
                //NOTE - it's not impossible to have waypoint and geocache names assigned
                // from other sources, such that it works in waypoint world
                // but not from geocache world, i.e.
                // there is a geocache "GC123"
                // there are waypoints "WPT1" and "GC456"
                // OK - you can't rename WPT1 to "GC123"
                // but you can rename WPT1 to GC456
                // whereas, you CAN'T rename "GC123" to "GC456"
                return true;
            }

            mgnCUdsRoute route = obj as mgnCUdsRoute;

            if (route != null)
            {
                return !routes.ContainsKey(name) || (routes[name] == route.RID);
            }

            mgnCUdsTrack track = obj as mgnCUdsTrack;

            if (track != null)
            {
                return !tracks.ContainsKey(name) || (tracks[name] == track.TID);
            }

            return false;
        }

        /// <summary>
        /// Re-syncs the cache after an object changed on the unit. It moves the object's name entry
        /// from the cached name to the current one, refreshes the icon and copies the new data into
        /// the existing cached object. It then refreshes the map container and raises
        /// RemoteUDSDataUpdated. The object's ID must already be in udsData.
        /// </summary>
        public void ObjectWasUpdated(mgnUdsObjectBaseRoot obj)
        {
            uint id = 0;
            Dictionary<string, UInt32> names = null;
            string newname = "";
            UDSCachedData newData = null;

            mgnCUdsWayPoint wp = obj as mgnCUdsWayPoint;
            if (wp != null)
            {
                names = waypoints;
                id = wp.WPID;
                newname = wp.Name;
                newData = new WaypointCachedData(wp, UserDataOrigin.RemoteUDSData, UDSObjectPart.WithoutGeometry);
            }

            mgnCUdsGeoCache gc = obj as mgnCUdsGeoCache;
            if (gc != null)
            {
                names = geocaches;
                id = gc.GCID;
                // New geocache key: the name of its waypoint, lower-cased.
                newname = gc.WayPoint.Name.ToLower();
                newData = new GeocacheCachedData(gc, UserDataOrigin.RemoteUDSData, UDSObjectPart.WithoutGeometry);
            }

            mgnCUdsRoute route = obj as mgnCUdsRoute;
            if (route != null)
            {
                names = routes;
                id = route.RID;
                newname = route.Name;
                newData = new RouteCachedData(route, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
            }

            mgnCUdsTrack track = obj as mgnCUdsTrack;
            if (track != null)
            {
                names = tracks;
                id = track.TID;
                newname = track.Name;
                newData = new TrackCachedData(track, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
            }

            if (wp == null && gc == null && route == null && track == null)  //boring
            {
                return;
            }

            // The old name is read from the cached data before Assign overwrites it.
            // Dictionary.Add throws if another object of this type already holds the new name.
            if (gc == null)
            {
                string oldname = udsData[id].cachedData.Name;
                names.Remove(oldname);
                names.Add(newname, id);
            }
            else
            {
                // The old geocache key comes from the cached CacheID, lower-cased in the same way
                // as in ProcessUdsData.
                string prevname = (udsData[id].cachedData as GeocacheCachedData).CacheID.ToLower();
                names.Remove(prevname);
                names.Add(newname, id);
                
            }

            udsData[id].iconIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(obj);

            // Waypoints and geocaches are updated without geometry, matching the WithoutGeometry
            // data built above; routes and tracks are replaced in full.
            switch (udsData[id].cachedData.UDSType)
            {
                case UserDataType.Waypoint:
                case UserDataType.Geocache:
                    udsData[id].cachedData.Assign(newData, UDSObjectPart.WithoutGeometry);
                    break;
                case UserDataType.Route:
                case UserDataType.Track:
                    udsData[id].cachedData.Assign(newData, UDSObjectPart.Full);
                    break;
            }

            mapsendContext.UpdateUserDataDisplayContainer(true);

            if (RemoteUDSDataUpdated != null)
            {
                RemoteUDSDataUpdated.Invoke(this, new RemoteUDSDataUpdatedEventArgs(udsData));
            }
        }

        /// <summary>
        /// Deletes the object on the unit, then removes it from udsData, notifies listeners and
        /// refreshes the map. The name entry is removed before the delete on the unit. Any
        /// exception is swallowed, and the steps after it are skipped.
        /// </summary>
        public void DeleteUserObj(UserDataType type, uint id)
        {
            try
            {
                mgnCUdsGpxExchange remUDS = remoteUDSWrap.RemoteUds;
                switch (type)
                {
                    case UserDataType.Waypoint:
                        {
                            mgnCUdsWayPoint wpt = UDSAccess.GetWaypointByID(remUDS, id);
                            waypoints.Remove(wpt.Name);
                            wpt.Delete();

                            break;
                        }
                    case UserDataType.Geocache:
                        {
                            mgnCUdsGeoCache gcache = UDSAccess.GetGeocacheByID(remUDS, id);
                            geocaches.Remove(gcache.WayPoint.Name.ToLower());
                            // A geocache is removed by deleting its waypoint.
                            gcache.WayPoint.Delete();

                            break;
                        }
                    case UserDataType.Route:
                        {
                            mgnCUdsRoute route = UDSAccess.GetRouteByID(remUDS, id);
                            routes.Remove(route.Name);
                            route.Delete();

                            break;
                        }
                    case UserDataType.Track:
                        {
                            mgnCUdsTrack track = UDSAccess.GetTrackByID(remUDS, id);
                            tracks.Remove(track.Name);
                            track.Delete();

                            break;
                        }
                }

                udsData.Remove(id);

                if (RemoteUDSDataUpdated != null)
                {
                    RemoteUDSDataUpdated.Invoke(this, new RemoteUDSDataUpdatedEventArgs(udsData));
                }

                mapsendContext.UpdateUserDataDisplayContainer(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the listed objects to the map's display container. It returns the IDs that have
        /// geometry, whether they were newly shown or already visible. Missing geometry is loaded
        /// first in one batch, and objects still without geometry are left out of the result. Every
        /// ID must be in udsData.
        /// </summary>
        public List<uint> ShowObjectsOnMap(List<uint> ids)
        {
            List<uint> res = new List<uint>();

            UserDataType visibleType = UserDataType.Waypoint;
            bool hasVisible = false;

            List<UnitDataGeometryLoad.ObjectToLoad> notLoadedObjects = new List<UnitDataGeometryLoad.ObjectToLoad>();

            foreach (uint id in ids)
            {
                UDSObjectInfo objInfo = udsData[id];
                if (!objInfo.cachedData.IsGeometryLoaded)
                {
                    UnitDataGeometryLoad.ObjectToLoad ouo = new UnitDataGeometryLoad.ObjectToLoad();
                    ouo.objID = id;
                    ouo.objType = udsData[id].udsType;

                    notLoadedObjects.Add(ouo);
                }
            }

            if (notLoadedObjects.Count > 0)
            {
                UpdateGeometryForObjects(notLoadedObjects);
            }

            UserDataDisplayContainer dc = mapsendContext.MapEngine.GetUserDataDisplayContainer();
            mgnCUdsGpxExchange remUDS = remoteUDSWrap.RemoteUds;
            foreach (uint id in ids)
            {
                UDSObjectInfo objInfo = udsData[id];

                if (objInfo.cachedData.IsGeometryLoaded)
                {
                    if (!objInfo.isVisible)
                    {
                        dc.Add(objInfo.cachedData, false);

                        objInfo.isVisible = true;                 
                    }

                    res.Add(id);

                    // The type of the last shown object alone picks the refresh. Example: showing
                    // a route and then a waypoint ends with visibleType Waypoint, so only
                    // RedrawAllMaps runs.
                    visibleType = objInfo.udsType;
                    hasVisible = true;
                }
            }

            if (hasVisible)
            {
                if (visibleType == UserDataType.Waypoint ||
                    visibleType == UserDataType.Geocache)
                {
                    mapsendContext.MapEngine.RedrawAllMaps();
                }
                else if (visibleType == UserDataType.Route ||
                    visibleType == UserDataType.Track)
                {
                    mapsendContext.MapEngine.ClearTilesCache(true);
                }
            }

            return res;
        }

        /// <summary>
        /// Removes the listed visible objects from the display container and skips hidden ones; the
        /// refresh follows the type of the last one removed, as in ShowObjectsOnMap.
        /// </summary>
        public void HideObjectsOnMap(List<uint> ids)
        {
            UserDataDisplayContainer dc = mapsendContext.MapEngine.GetUserDataDisplayContainer();

            UserDataType visibleType = UserDataType.Waypoint;
            bool hasVisible = false;

            foreach (uint id in ids)
            {
                UDSObjectInfo objInfo = udsData[id];

                if (objInfo.isVisible)
                {
                    visibleType = objInfo.udsType;

                    // UserObjectDesc supplies the id, type and origin that DeleteObject takes as
                    // uints.
                    UserObjectDesc desc = new UserObjectDesc(id, objInfo.udsType, UserDataOrigin.RemoteUDSData);
                    dc.DeleteObject(desc.id, (uint)desc.type, (uint)desc.orig);

                    objInfo.isVisible = false;

                    hasVisible = true;
                }
            }

            if (hasVisible)
            {
                if (visibleType == UserDataType.Waypoint ||
                    visibleType == UserDataType.Geocache)
                {
                    mapsendContext.MapEngine.RedrawAllMaps();
                }
                else if (visibleType == UserDataType.Route ||
                    visibleType == UserDataType.Track)
                {
                    mapsendContext.MapEngine.ClearTilesCache(true);
                }
            }
        }

        /// <summary>
        /// Replaces the cache with the results of a completed read by clearing all five
        /// dictionaries and refilling them. Dictionary.Add throws on a repeated ID, on two objects
        /// of one type with the same name, or on two geocaches with the same lower-cased CacheID.
        /// The map container is not refreshed here; that was done on ReadingStarted.
        /// </summary>
        private void ProcessUdsData(List<UDSObjectInfo> newUDSData)
        {
            udsData.Clear();
            waypoints.Clear();
            geocaches.Clear();
            routes.Clear();
            tracks.Clear();

            foreach (UDSObjectInfo obj in newUDSData)
            {
                udsData.Add(obj.cachedData.ID, obj);

                switch (obj.udsType)
                {
                    case UserDataType.Waypoint:
                        {
                            waypoints.Add(obj.cachedData.Name, obj.cachedData.ID);
                                
                            break;
                        }
                    case UserDataType.Geocache:
                        {
                            geocaches.Add((obj.cachedData as GeocacheCachedData).CacheID.ToLower(), obj.cachedData.ID);
                            break;
                        }
                    case UserDataType.Route:
                        {
                            routes.Add(obj.cachedData.Name, obj.cachedData.ID);
                            break;
                        }
                    case UserDataType.Track:
                        {
                            tracks.Add(obj.cachedData.Name, obj.cachedData.ID);
                            break;
                        }
                }
            }

            if (RemoteUDSDataUpdated != null)
            {
                RemoteUDSDataUpdated.Invoke(this, new RemoteUDSDataUpdatedEventArgs(udsData));
            }
        }

        /// <summary>
        /// Loads geometry for the given objects from the unit in one call and copies each result
        /// fully into the cached object with the same ID.
        /// </summary>
        private void UpdateGeometryForObjects(List<UnitDataGeometryLoad.ObjectToLoad> objectIDs)
        {
            UnitDataGeometryLoad udgLoader = new UnitDataGeometryLoad();
            udgLoader.LoadGeometry(RemoteUds.RemoteUds, objectIDs);

            foreach (UDSCachedData obj in udgLoader.LoadedGeometry)
            {
                udsData[obj.ID].cachedData.Assign(obj, UDSObjectPart.Full);
            }
        }

        /// <summary>
        /// Runs on the owner control's thread. ReadingStarted empties udsData and shows progress,
        /// ReadingFinished rebuilds the cache from the listener's copy of its list, and Error
        /// clears the panel and hides progress.
        /// </summary>
        private void OnRemoteUDSEvent(object sender, RemoteUDSListener.RemoteUDSListenerEventArgs e)
        {
            switch (e.eventType)
            {
                case RemoteUDSListener.RemUDSEventType.ReadingStarted:                    
                    {
                        udsData.Clear();

                        mapsendContext.UpdateUserDataDisplayContainer(true);

                        if (RemoteUDSDataUpdated != null)
                        {
                            RemoteUDSDataUpdated.Invoke(this, new RemoteUDSDataUpdatedEventArgs(udsData));
                        }
                        
                        GPSMapsAndUserDataPanel.SwitchUpdatingProgress(true);
                        break;
                    }
                case RemoteUDSListener.RemUDSEventType.ReadingFinished:
                    {
                        ProcessUdsData(e.udsData);
                       
                        unitJustConnected = false;
                        break;
                    }
                case RemoteUDSListener.RemUDSEventType.Error:
                    {
                        GPSMapsAndUserDataPanel.Clear();
                        GPSMapsAndUserDataPanel.SwitchUpdatingProgress(false);
                        unitJustConnected = false;
                        break;                        
                    }
            }
        }

        public delegate void RemoteUDSDataUpdatedHandler(object sender, RemoteUDSDataUpdatedEventArgs e);
        /// <summary>
        /// Static, so subscribers need no reference to a manager. The args carry the live udsData
        /// dictionary, not a snapshot.
        /// </summary>
        public static event RemoteUDSDataUpdatedHandler RemoteUDSDataUpdated;

        /// <summary>
        /// Handles both connect and disconnect. On connect it initialises the wrapper over the
        /// device's RAPI link and forces a read with UpdateData(true). That call also consumes one
        /// pending counted stop and starts nothing while others remain. Failures are ignored. On
        /// disconnect the cache is emptied and listeners are told.
        /// </summary>
        private void OnGPSConnected(object sender, EventArgs e)
        {
            GPSMapsAndUserDataPanel.SwitchUpdatingProgress(false);

            if (CurrentDevice.Device != null)  // device connected
            {
                unitJustConnected = true;

                try
                {
                    remoteUDSWrap.Init(false, CurrentDevice.Device.RAPI);
                    if (remoteUDSWrap.RemoteUds != null)
                    {
                        remoteUDSListener.UpdateData(true);
                    }
                }
                catch
                {
                }
            }
            else  // device disconnected
            {
                udsData.Clear();
                mapsendContext.UpdateUserDataDisplayContainer(true);

                if (RemoteUDSDataUpdated != null)
                {
                    RemoteUDSDataUpdated.Invoke(this, new RemoteUDSDataUpdatedEventArgs(udsData));
                }
            }
        }

        /// <summary>
        /// Hides progress and calls CloseBase on the wrapper before the device connection closes.
        /// </summary>
        private void OnBeforeConnectionClosed(object sender, EventArgs e)
        {
            GPSMapsAndUserDataPanel.SwitchUpdatingProgress(false);
            remoteUDSWrap.CloseBase();
        }

        /// <summary>
        /// Cache entry created by the reader thread and then owned by the manager; isVisible
        /// records whether the object is in the map's display container.
        /// </summary>
        public class UDSObjectInfo
        {
            public UDSObjectInfo(UserDataType udsType, int iconIndex)
            {
                this.udsType = udsType;
                this.iconIndex = iconIndex;
                isVisible = false;
            }

            public UserDataType udsType;
            public int iconIndex;
            public bool isVisible;
            public UDSCachedData cachedData;
        }

        public class RemoteUDSDataUpdatedEventArgs : EventArgs
        {
            /// <summary>
            /// The same dictionary instance as the manager's udsData.
            /// </summary>
            public Dictionary<UInt32, UDSObjectInfo> remoteData;

            public RemoteUDSDataUpdatedEventArgs(Dictionary<UInt32, UDSObjectInfo> data)
                : base()
            {
                remoteData = data;
            }
        }
    }
}
