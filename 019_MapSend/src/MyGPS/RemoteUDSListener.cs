/*
 * Reads waypoints, geocaches, routes and tracks from the connected unit's user data store on a
 * background thread and reports the results to the UI thread as events. UpdateData decides whether
 * a read is due, and StartUpdate launches a thread running ReadingDataThreadHandler, which lets
 * only one read run at a time and then calls ReadObjects. ReadObjects fills the shared udsObjects
 * list and checks stopUpdate after each object, so StopUpdate can end a read early. It posts
 * ReadingStarted, ReadingFinished or Error through owner.BeginInvoke, so MainThreadAction raises
 * RemoteUDSEvent on the owner's thread. stopsCount pairs each counted StopUpdate with a later
 * UpdateData before reads resume.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using mgnUds;
using MapEngine;
using MapSend.Communication;
using MapSend.Utils;

namespace MapSend.MyGPS
{    
    public class RemoteUDSListener
    {        
        /// <summary>
        /// Working list filled by ReadObjects on the reader thread and cleared at the start of each
        /// read, so only copies of it leave this class.
        /// </summary>
        List<UnitDataManager.UDSObjectInfo> udsObjects = new List<UnitDataManager.UDSObjectInfo>();
        private Control owner;
        private MapSendContext mapsendContext;         
        private RemoteUDS remoteUDSWrap;
        /// <summary>
        /// Set under busyLock when a read begins and cleared after ReadObjects returns; StopUpdate
        /// spins on it.
        /// </summary>
        private bool isBusy;  // thread flag
        /// <summary>
        /// Starts true so the first UpdateData can read even when necessarily is false; it is set
        /// false only when a read finishes without being stopped and without an exception.
        /// </summary>
        private bool isUpdateNeed = true;
        /// <summary>
        /// Checked between objects by ReadObjects and reset to false when the reader thread
        /// finishes.
        /// </summary>
        private bool stopUpdate;  // due to possible unit disconnection
        /// <summary>
        /// Number of counted StopUpdate calls not yet matched by UpdateData; while it is above zero
        /// no read starts. Example: after two counted stops, the first UpdateData drops it to 1 and
        /// starts nothing, and the second drops it to 0 and may start a read.
        /// </summary>
        private int stopsCount;
        /// <summary>
        /// Makes the check-and-set of isBusy atomic, so two started threads cannot both run
        /// ReadObjects.
        /// </summary>
        private readonly object busyLock = new object();

        public enum RemUDSEventType
        {
            ReadingStarted,
            ReadingFinished,
            Error,
        }

        public class RemoteUDSListenerEventArgs : EventArgs
        {
            public RemUDSEventType eventType;
            public List<UnitDataManager.UDSObjectInfo> udsData;

            public RemoteUDSListenerEventArgs(RemUDSEventType eventType, List<UnitDataManager.UDSObjectInfo> udsData)
                : base()
            {
                this.eventType = eventType;
                this.udsData = udsData;
            }
        };

        public delegate void RemoteUDSEventHandler(object sender, RemoteUDSListenerEventArgs e);
        /// <summary>
        /// Raised only on the owner control's thread, through MainThreadAction.
        /// </summary>
        public event RemoteUDSEventHandler RemoteUDSEvent;

        public RemoteUDSListener(MapSendContext mapsendContext, RemoteUDS remoteUDSWrap, Control owner)
        {
            this.mapsendContext = mapsendContext;
            this.remoteUDSWrap = remoteUDSWrap;
            this.owner = owner;
        }

        /// <summary>
        /// Blocks the caller, polling every 500 ms, until the running read notices stopUpdate and
        /// exits. Called on the UI thread, this does not wait on the UI because the reader posts
        /// its events with owner.BeginInvoke.
        /// </summary>
        public void StopUpdate(bool increementCounter)
        {
            if (increementCounter)
            {
                stopsCount++;
            }
            // If no read is running this returns at once and leaves stopUpdate false, so a later
            // read is not cancelled in advance.
            if (isBusy)
            {
                stopUpdate = true;

                while (isBusy)
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Each call first undoes one counted stop. It starts a read only when no stops remain, an
        /// update is pending or forced by necessarily, and a device is connected. necessarily can
        /// set isUpdateNeed but never clears it.
        /// </summary>
        public void UpdateData(bool necessarily)
        {
            if (stopsCount > 0)
            {
                stopsCount--;
            }

            isUpdateNeed |= necessarily;

            if ((stopsCount == 0) && isUpdateNeed)
            {
                if (CurrentDevice.Device != null)
                {
                    StartUpdate();
                }
            }
        }

        /// <summary>
        /// Thread entry point. A thread that finds a read already running exits without reading.
        /// Otherwise isUpdateNeed is set first, so a read that is stopped or fails leaves an update
        /// pending.
        /// </summary>
        private void ReadingDataThreadHandler()
        {
            lock (busyLock)
            {
                if (isBusy)
                {
                    return;
                }

                isUpdateNeed = true;
                isBusy = true;
            }

            ReadObjects();
            // Cleared before isBusy, so a StopUpdate spinning on isBusy returns with the flag
            // already reset for the next read.
            stopUpdate = false;
            isBusy = false;
        }

        private void ReadObjects()
        {
            udsObjects.Clear();

            try
            {
                mgnCUdsGpxExchange remUDS = remoteUDSWrap.RemoteUds;

                if (stopUpdate)
                {
                    return;
                }

                // Posted before any results, so the manager clears its cache before any results can arrive.
                owner.BeginInvoke(new MainThreadActionDelegate(MainThreadAction), RemUDSEventType.ReadingStarted, null);
                // Only waypoints with no geocache attached are added as waypoints; MoveNext
                // returning false means the paired geocache list is empty.
                mgnCUdsWayPointList wpts = remUDS.WayPoint();
                foreach (mgnCUdsWayPoint wp in wpts)
                {
                    mgnCUdsGeoCacheList wptPairedGC = wp.GeoCache();
                    if (!wptPairedGC.MoveNext())
                    {
                        UnitDataManager.UDSObjectInfo objInfo = new UnitDataManager.UDSObjectInfo(UserDataType.Waypoint,
                            mapsendContext.CommonIconsListSmall.GetIconIndex(wp));

                        WaypointCachedData waypoint = new WaypointCachedData(wp, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                        objInfo.cachedData = waypoint;

                        udsObjects.Add(objInfo);
                    }
                    // Each item and each list is disposed once read, including on the early
                    // returns taken when stopUpdate is set.
                    wp.Dispose();
                    wptPairedGC.Dispose();

                    if (stopUpdate)
                    {
                        wpts.Dispose();
                        return;
                    }
                }
                wpts.Dispose();

                mgnCUdsGeoCacheList gcs = remUDS.GeoCache();
                foreach (mgnCUdsGeoCache gc in gcs)
                {
                    UnitDataManager.UDSObjectInfo objInfo = new UnitDataManager.UDSObjectInfo(UserDataType.Geocache, 
                        mapsendContext.CommonIconsListSmall.GetIconIndex(gc));

                    GeocacheCachedData geocache = new GeocacheCachedData(gc, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                    objInfo.cachedData = geocache;

                    udsObjects.Add(objInfo);

                    gc.Dispose();

                    if (stopUpdate)
                    {
                        gcs.Dispose();
                        return;
                    }
                }
                gcs.Dispose();

                mgnCUdsRouteList routes = remUDS.Route();
                foreach (mgnCUdsRoute route in routes)
                {
                    UnitDataManager.UDSObjectInfo objInfo = new UnitDataManager.UDSObjectInfo(UserDataType.Route,
                        mapsendContext.CommonIconsListSmall.GetIconIndex(route));

                    RouteCachedData r = new RouteCachedData(route, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                    objInfo.cachedData = r;

                    udsObjects.Add(objInfo);

                    route.Dispose();

                    if (stopUpdate)
                    {
                        routes.Dispose();
                        return;
                    }
                }
                routes.Dispose();

                mgnCUdsTrackList tracks = remUDS.Track();
                foreach (mgnCUdsTrack track in tracks)
                {
                    UnitDataManager.UDSObjectInfo objInfo = new UnitDataManager.UDSObjectInfo(UserDataType.Track,
                        mapsendContext.CommonIconsListSmall.GetIconIndex(track));

                    TrackCachedData t = new TrackCachedData(track, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                    objInfo.cachedData = t;

                    udsObjects.Add(objInfo);

                    track.Dispose();

                    if (stopUpdate)
                    {
                        tracks.Dispose();
                        return;
                    }
                }
                tracks.Dispose();


                // A stopped read posts no ReadingFinished, so the manager keeps the cache it
                // cleared on ReadingStarted, and isUpdateNeed stays true.
                if (!stopUpdate)
                {
                    // A copy of the list is handed over asynchronously, since the list is cleared
                    // at the start of the next read.
                    owner.BeginInvoke(new MainThreadActionDelegate(MainThreadAction), RemUDSEventType.ReadingFinished, new List<UnitDataManager.UDSObjectInfo>(udsObjects));

                    isUpdateNeed = false;
                }
            }
            catch
            {
                // An error is reported only when the read was not cancelled and the owner control
                // still exists to marshal the call.
                if (!stopUpdate && !owner.IsDisposed)
                {
                    owner.BeginInvoke(new MainThreadActionDelegate(MainThreadAction), RemUDSEventType.Error, null);
                }
            }
        }

        private delegate void MainThreadActionDelegate(RemUDSEventType eventType, List<UnitDataManager.UDSObjectInfo> dataToSend);

        private void MainThreadAction(RemoteUDSListener.RemUDSEventType eventType, List<UnitDataManager.UDSObjectInfo> dataToSend)
        {
 
            if (RemoteUDSEvent != null)
            {
                RemoteUDSEvent(this, new RemoteUDSListenerEventArgs(eventType, dataToSend));
            }
        }

        private void StartUpdate()
        {
            try
            {
                // Every update gets a new thread, which ReadingDataThreadHandler drops if a read
                // is already running. Failures to create or start the thread are ignored.
                Thread th = new Thread(new ThreadStart(ReadingDataThreadHandler));
                th.Name = "ReadObject in Left Panel -> My GPS";
                th.Start();
                currentThread = th;
            }
            catch
            { }
        }

        private Thread currentThread;
    }
}
