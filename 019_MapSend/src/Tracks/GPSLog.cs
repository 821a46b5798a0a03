using System;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Communication;
using MapSend.Utils;
using UserObjectsBase;
using DevComponents.DotNetBar;

namespace MapSend.Tracks
{
    /// <summary>
    /// Utility class for receiving and recording NMEA-sentences from a GPS receiver.
    /// </summary>
    class GPSLog
    {
        /// <summary>
        /// The instance of MapSend context to access MapSend resources.
        /// </summary>
        private MapSendContext mapsendContext;
        /// <summary>
        /// The instance of MainMapView to work with map.
        /// </summary>
        private MainMapView mainMap;
        /// <summary>
        /// Object, which visualize the recorded trace.
        /// </summary>
        private LinearObject3D line3D;
        /// <summary>
        /// Model manager for manage track points.
        /// </summary>
        private ModelManager modelManager;
        /// <summary>
        /// Flag, which indicates if the track is saved.
        /// </summary>
        private bool isSaved;
        /// <summary>
        /// Reference to the track which is being edited.
        /// </summary>
        private Track currentTrack;
        /// <summary>
        /// The last NMEA fix received.
        /// </summary>
        private NMEA.GPSFix currentFix;
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static GPSLog instance = null;

        /// <summary>
        /// Returns a <see cref="System.Boolean"/> value indicating whether GPS start.
        /// </summary>
        /// <returns><c>true</c> if GPS start; otherwise, <c>false</c>.</returns>
        public static bool IsActive()
        {
            // Reports active only while an instance exists and the NMEA receiver is running.
            return instance != null && NMEA.IsActive();
        }

        /// <summary>
        /// Starts receiving and recording NMEA-sentences from connected GPS receiver.
        /// </summary>
        /// <param name="mainMap">The instance of MainMapView form.</param>
        /// <param name="emul">Emulation mode. If <c>true</c> - emulate NMEA-sentences; otherwise use real comm-port</param>
        public static void Start(MapSendContext context, MainMapView mainMap, bool emul)
        {
            // The recorder is created once and then reused. Later starts keep the already recorded
            // positions.
            if (instance == null)
                instance = new GPSLog(context, mainMap);

            NMEA.Start(emul, context.UserObjectsManager);
        }

        /// <summary>
        /// Stops receiving NMEA-sentences.
        /// </summary>
        public static void Stop()
        {
            if (instance != null)
                instance.StopInternal();
        }

        /// <summary>
        /// Saves the recorded track to user data.
        /// </summary>
        public static bool Save()
        {
            // With no recorder there is nothing to lose, so this reports success.
            return instance != null ? instance.SaveInternal() : true;
        }

        /// <summary>
        /// Clears the recorded track.
        /// </summary>
        public static void Clear()
        {
            if (instance != null)
                instance.ClearInternal();
        }

        /// <summary>
        /// Shows the last recorded track on the map screen.
        /// </summary>
        public static void Show()
        {
            if (instance != null)
                instance.ShowInternal();
        }

        
        /// <summary>
        /// Gets a value indicating whether track is not empty.
        /// </summary>
        /// <value><c>true</c> if track is not empty; otherwise, <c>false</c>.</value>
        public static bool HasPoints
        {
            // HasPoints counts the recorded positions; fixes with quality 0 are not among them.
            get { return instance != null ? instance.modelManager.Positions.Count > 0 : false; }
        }

        /// <summary>
        /// Gets a value indicating whether recorded track need to save.
        /// </summary>
        /// <value><c>true</c> if need to save; otherwise, <c>false</c>.</value>
        public static bool NeedToSave
        {
            get { return instance != null && !instance.isSaved && HasPoints; }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="GPSLog"/> class from being created.
        /// </summary>
        /// <param name="mainMap">The instance of MainMapView form.</param>
        private GPSLog(MapSendContext context, MainMapView mainMap)
        {
            mapsendContext = context;
            this.mainMap = mainMap;
            // The magenta line shows the live trace. BeginUpdate is called once here and is never
            // ended in this class.
            line3D = new LinearObject3D(mainMap.MapView, Color.Magenta, false);
            line3D.BeginUpdate();

            modelManager = new ModelManager(mainMap);

            // The handlers are attached once, in the constructor, which matches the
            // single-instance lifetime.
            NMEA.GPSFixReceived += new NMEA.GPSFixEventHandler(this.GPSFixReceived);
            NMEA.NoNMEAMessages += new System.EventHandler(this.NoNMEAMessages);
        }

        private void StopInternal()
        {
            // Stopping clears the map model but keeps the recorded positions, so they can still be
            // saved or shown.
            NMEA.Stop();
            mainMap.MapView.Model.Clear();
            mainMap.MapView.DrawMap(true);
        }


        private bool SaveInternal()
        {
            // Re-read Track if it deleted
            if (currentTrack != null)
                currentTrack = UDSAccess.GetTrackByID(mapsendContext.UserObjectsManager, currentTrack.ID);

            // Track doesn't exists (is deleted or never saved). Ask user form info.
            if (currentTrack == null)
            {
                GPSLogSaveForm saveForm = new GPSLogSaveForm(mapsendContext);
                // If the save dialog is cancelled, nothing is written and isSaved stays unchanged.
                if (saveForm.ShowDialog(MainFrame2007.Instance) != DialogResult.OK)
                    return false;
                currentTrack = saveForm.Track;
            }
            else // remove previous track from map
            {
                UserObjectDesc uoDesc = new UserObjectDesc(currentTrack);
                mapsendContext.MapEngine.GetUserDataDisplayContainer().DeleteObject(uoDesc.id, (uint)uoDesc.type, (uint)uoDesc.orig);
            }

            ///// Fill Track
            currentTrack.TrackSegments.Clear();
            TrackSegment trackSegment = new TrackSegment();
            foreach (ModelManager.PositionInfo p in modelManager.Positions)
            {
                TrackPoint trackPoint = new TrackPoint();
                trackPoint.elevation = p.elevation;
                trackPoint.longitude = p.longitude;
                trackPoint.latitude = p.latitude;
                trackPoint.timeStamp = p.time;
                trackSegment.trackPoints.Add(trackPoint);
            }
            currentTrack.TrackSegments.Add(trackSegment);
            currentTrack.Modified();

            ///// draw Track
            TrackCachedData data = new TrackCachedData(currentTrack, UserDataOrigin.LocalUDSData, UDSObjectPart.Full);
            // The saved track is added to the display container and the tile cache is cleared so
            // the map redraws with it.
            mapsendContext.MapEngine.GetUserDataDisplayContainer().Add(data);
            mapsendContext.MapEngine.ClearTilesCache(true);

            mapsendContext.RaiseUserDataChanged(this, new UserDataChangedEventArgs(UserDataChangedState.ObjectAdded, new UserObjectDesc(currentTrack)));
            isSaved = true;
            return true;
        }

        private void ClearInternal()
        {
            // A fresh ModelManager drops all positions, so HasPoints becomes false after clearing.
            modelManager = new ModelManager(mainMap);
            line3D.Clear();
            mainMap.MapView.DrawMap(true);

            currentTrack = null;
        }


        private void ShowInternal()
        {
            // The bounds start inverted so the first position sets them. Latitude is negated
            // because the world y axis points down. With no points, the inverted rectangle is
            // passed to GoTo.
            MWorldRect rect = new MWorldRect(180.0, 90.0, -180.0, -90.0);
            foreach (ModelManager.PositionInfo p in modelManager.Positions)
            {
                if (p.longitude < rect.x0)
                    rect.x0 = p.longitude;

                if (p.longitude > rect.x1)
                    rect.x1 = p.longitude;

                if (-p.latitude < rect.y0)
                    rect.y0 = -p.latitude;

                if (-p.latitude > rect.y1)
                    rect.y1 = -p.latitude;
            }

            mainMap.GoTo(rect);
        }


        private void GPSFixReceived(NMEA.GPSFix fix)
        {
            if (MainFrame2007.Instance.IsDisposed)
                return;

            // NMEA events can arrive off the UI thread, so handling is marshalled to the main
            // frame. The fix is cloned before the event data is reused.
            if (MainFrame2007.Instance.InvokeRequired)
                MainFrame2007.Instance.BeginInvoke(new NMEA.GPSFixEventHandler(GPSFixReceived), new object[] { fix });
            else
            {
                currentFix = fix.Clone();
                SetData();
            }
        }


        private void SetData()
        {
            MPoint pos = new MPoint(currentFix.longitude, currentFix.latitude);

            // Only fixes with quality other than 0 extend the drawn line, mark the track unsaved
            // and are added to the model positions.
            if(currentFix.fixQuality != 0)
            {
                line3D.AddNode(pos);
                isSaved = false;

                ModelManager.PositionInfo posInfo = new ModelManager.PositionInfo(pos);
                modelManager.AddPos(posInfo, true);
            }
        }


        private void NoNMEAMessages(object sender, System.EventArgs e)
        {
            if (MainFrame2007.Instance.IsDisposed)
                return;

            if (MainFrame2007.Instance.InvokeRequired)
                MainFrame2007.Instance.BeginInvoke(new System.EventHandler(this.NoNMEAMessages), new object[] { sender, e });
            else
            {
                // When NMEA messages stop, recording stops, the navigation buttons are refreshed
                // and the user is told.
                StopInternal();
                MainFrame2007.Instance.SetNavigateStates();

                MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSErrNoNMEAMessages, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
