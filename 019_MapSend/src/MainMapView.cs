using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.MapControls;
using MapSend.MeasureDist;
using MapSend.Properties;
using MapSend.RMP;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The main map: hosts the map view and the controls drawn over it (navigation pad, elevation
    /// profile, overview map, live geocaching progress, measure results, inspection tip). Mouse
    /// and keyboard input goes to the current input listener; a press on one of the overlays is
    /// left to the overlay.
    /// </summary>
    public class MainMapView : UserControl
    {
        #region Fields

        private MapSendContext mapsendContext;
        private MapWindowControl mapWindow;
        private MapView2 mapView;
        private UserInputListener inputListener;
        private MapInspectionTip inspectionTip;
        private OverviewControl overviewMap;
        private bool overviewMapVisible = true;
        private LargeTiltRotateControl largeTiltRotateControl;
        private RetractedTiltRotateControl2 retractedTiltRotateControl;
        private ProfileControl profileControl;
        private RetractedProfile retractedProfile;
        private GeocachingLiveProgress geocachingDownloadProgress;
        private MeasureResults measureResults;
        /// <summary>
        /// The overlays that take the mouse: a press on one of them does not reach the listener.
        /// </summary>
        private List<TransparentControl> overlays = new List<TransparentControl>();
        private ContextMenuStrip contextMenu = new ContextMenuStrip();
        private Point mousePosition = new Point(-1, -1);

        /// <summary>
        /// Minimum size of the map at which the overview map is shown.
        /// </summary>
        private const int OverviewMinMapSize = 300;

        #endregion

        public event InputListenerChanged InputListenerChanged;

        #region Construction

        public MainMapView(MapSendContext context, MapWindowControl mapWindow)
        {
            this.mapsendContext = context;
            this.mapWindow = mapWindow;
            this.Name = "MainMapView";
            this.Size = new Size(640, 480);

            mapView = new MapView2(this, context.MapEngine, TProjection.PERSPECTIVE, true, false);
            mapView.coordinateSystem.MapPositionChanged += new MapPositionChangedEventHandler(OnMapPositionChanged);

            inspectionTip = new MapInspectionTip(this, context);

            retractedTiltRotateControl = new RetractedTiltRotateControl2(this);
            largeTiltRotateControl = new LargeTiltRotateControl(this, context);
            retractedTiltRotateControl.OtherControl = largeTiltRotateControl;
            largeTiltRotateControl.OtherControl = retractedTiltRotateControl;
            retractedTiltRotateControl.Visible = true;

            profileControl = new ProfileControl(this, context);
            retractedProfile = new RetractedProfile(this, context);
            retractedProfile.ProfileControl = profileControl;
            profileControl.RetractedProfile = retractedProfile;

            geocachingDownloadProgress = new GeocachingLiveProgress(this);

            overlays.Add(largeTiltRotateControl);
            overlays.Add(retractedTiltRotateControl);
            overlays.Add(profileControl);
            overlays.Add(retractedProfile);

            overviewMap = new OverviewControl(context, this);
            overviewMap.Size = new Size(200, 150);
            overviewMap.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            overviewMap.Location = new Point(5, Height - overviewMap.Height - 5);
            // The keys stay with the map: the controls over it take no focus.
            overviewMap.TabStop = false;
            Controls.Add(overviewMap);

            InputListener = new NavigationListener(this, context);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Its timers (a coasting scroll, a tool's poll) end with the view.
                inputListener.TurnedOff();
                inspectionTip.Hide();
                contextMenu.Dispose();
                mapView.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public MapView2 MapView
        {
            get { return mapView; }
        }

        /// <summary>
        /// The current input mode. The old listener is turned off before the new one is turned
        /// on, and InputListenerChanged is raised after the change. A listener that can't be used
        /// now (CanUse: imagery without a subscribed unit) is refused and the current one stays.
        /// </summary>
        public UserInputListener InputListener
        {
            get { return inputListener; }
            set
            {
                if (value != null && !value.CanUse())
                    return;
                if (inputListener != null)
                    inputListener.TurnedOff();
                inputListener = value;
                if (inputListener != null)
                {
                    inputListener.TurnedOn();
                    Cursor = inputListener.MouseCursor;
                }
                if (InputListenerChanged != null)
                    InputListenerChanged(this, EventArgs.Empty);
            }
        }

        public MapInspectionTip InspectionTip
        {
            get { return inspectionTip; }
        }

        public OverviewControl OverviewMap
        {
            get { return overviewMap; }
        }

        /// <summary>
        /// Whether the user wants the overview map; it shows only while the map is large enough.
        /// </summary>
        public bool OverviewMapVisible
        {
            get { return overviewMapVisible; }
            set { overviewMapVisible = value; }
        }

        public ProfileControl ProfileControl
        {
            get { return profileControl; }
        }

        public RetractedProfile RetractedProfile
        {
            get { return retractedProfile; }
        }

        public GeocachingLiveProgress GeocachingDownloadProgress
        {
            get { return geocachingDownloadProgress; }
        }

        /// <summary>
        /// The results box of the distance measuring tool, shown in the top left corner of the map.
        /// </summary>
        public MeasureResults MeasureResultsControl
        {
            set
            {
                if (measureResults != null)
                    Controls.Remove(measureResults);
                measureResults = value;
                if (measureResults != null)
                {
                    measureResults.Location = new Point(5, 5);
                    measureResults.TabStop = false;
                    Controls.Add(measureResults);
                    measureResults.BringToFront();
                }
            }
        }

        #endregion

        #region GoTo

        /// <summary>
        /// Shows the world rectangle whole. False when the rectangle is not valid.
        /// </summary>
        public bool GoTo(MWorldRect rect)
        {
            if (!rect.IsValid())
                return false;
            // A single point (or a line) is shown at the camera height used for points.
            if (rect.x0 == rect.x1 || rect.y0 == rect.y1)
                return GoTo((rect.x0 + rect.x1) / 2, (rect.y0 + rect.y1) / 2, 1500.0);
            mapView.coordinateSystem.GoTo(rect);
            mapView.DrawMap(true);
            return true;
        }

        /// <summary>
        /// Looks at the world point (x: longitude, y: negated latitude) from the given height in
        /// metres. False when the point is not valid.
        /// </summary>
        public bool GoTo(double x, double y, double scale)
        {
            return GoTo(new MPoint(x, y), scale);
        }

        public bool GoTo(MPoint point, double scale)
        {
            if (!point.IsValid())
                return false;
            mapView.coordinateSystem.GoToWithCosLatCorrection(point.x, point.y, scale);
            mapView.DrawMap(true);
            return true;
        }

        /// <summary>
        /// Shows a user object: a point at the height used for points, a line or area whole. With
        /// select the object is also marked as selected.
        /// </summary>
        public bool GoTo(UserObjectDesc userObject, bool select)
        {
            if (userObject == null)
                return false;
            UserObjectHolder holder = mapsendContext.GetObjectHolder(userObject);
            if (holder == null || !holder.Initialized)
                return false;
            bool result;
            MWorldRect rect = holder.WorldRect;
            if (rect.IsValid() && (rect.x0 != rect.x1 || rect.y0 != rect.y1))
            {
                rect.Inflate(1.2);
                result = GoTo(rect);
            }
            else
            {
                result = GoTo(holder.Position, 1500.0);
            }
            if (result && select)
            {
                List<UserObjectDesc> selected = new List<UserObjectDesc>();
                selected.Add(userObject);
                SetSelectedIcon(selected);
            }
            return result;
        }

        /// <summary>
        /// Centres on the point keeping the camera's height, heading and tilt.
        /// </summary>
        public void GoToWithTiltAngleKeep(MPoint point)
        {
            if (!point.IsValid())
                return;
            mapView.coordinateSystem.ShowPoint(point.x, point.y);
            mapView.DrawMap(true);
        }

        #endregion

        #region Selection and inspection

        /// <summary>
        /// Marks the object as selected on the map; the display list keeps one selected object,
        /// the first of the list. An empty list clears the selection.
        /// </summary>
        public void SetSelectedIcon(List<UserObjectDesc> userObjects)
        {
            UserDataDisplayContainer container = mapsendContext.MapEngine.GetUserDataDisplayContainer();
            if (userObjects == null || userObjects.Count == 0)
                container.ResetSelectedIcon();
            else
                container.SetSelectedIcon(userObjects[0].id, (uint)userObjects[0].type);
            mapView.DrawMap(true);
        }

        /// <summary>
        /// The ground point in the middle of the view.
        /// </summary>
        public MPoint3D GetCenterPoint()
        {
            return mapView.inspectionTool.GetCoordinates(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
        }

        /// <summary>
        /// Distance in kilometres from the middle of the map to the point.
        /// </summary>
        public double GetDistanceFromMapCenter(double longitude, double latitude)
        {
            MPoint center = mapView.coordinateSystem.Center.pos;
            return Calculations.GetIntervalLength(center.x, center.y, longitude, -latitude) / 1000.0;
        }

        public bool IsMouseOverWindow()
        {
            return Common.IsMouseOverWindow(Handle);
        }

        /// <summary>
        /// Shows in the status bar what lies under the mouse: the object, the coordinates, the
        /// ground height and the camera height. Away from the map the middle of the map is shown.
        /// </summary>
        public void SetMousePosition()
        {
            if (MainFrame2007.Instance == null)
                return;
            Point position = PointToClient(Cursor.Position);
            bool inside = ClientRectangle.Contains(position);
            if (!inside)
                position = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            MPoint3D point = mapView.inspectionTool.GetCoordinates(position);
            if (point.IsValid())
            {
                MainFrame2007.Instance.SetInspectionCoordinates(
                    CoordinateTransformFactory.currentCT.GetCoordinatesString(point.pos.x, point.pos.y),
                    MeasureSystem.GetElevationString(point.elevation));
            }
            else
            {
                MainFrame2007.Instance.SetInspectionCoordinates("", "");
            }
            string objectName = null;
            if (inside && inputListener != null)
                objectName = inputListener.GetStatusBarInspectionText(position);
            MainFrame2007.Instance.SetInspectionInfo(objectName != null ? objectName : "");
            MainFrame2007.Instance.SetInspectionScale(MeasureSystem.GetDistanceString(mapView.Scale));
        }

        public string GetToolTipInspectionText()
        {
            return inputListener != null ? inputListener.GetToolTipInspectionText(mousePosition) : null;
        }

        /// <summary>
        /// The user object under the mouse; the balloons are told by GetBalloonInfo.
        /// </summary>
        public UserObjectDesc GetUserObjectDescr()
        {
            if (inputListener == null)
                return null;
            UserObjectDesc desc = inputListener.GetUserObjectDesc(mousePosition);
            if (desc != null && desc.type == UserDataType.Balloon)
                return null;
            return desc;
        }

        public CommonMapObjectInfo GetMapObjectInfo()
        {
            return inputListener != null ? inputListener.GetMapObjectInfo(mousePosition) : null;
        }

        /// <summary>
        /// The map object pinned as a balloon under the mouse, or null.
        /// </summary>
        public MapObjectInfoBase GetBalloonInfo()
        {
            if (inputListener == null)
                return null;
            UserObjectDesc desc = inputListener.GetUserObjectDesc(mousePosition);
            if (desc == null || desc.type != UserDataType.Balloon)
                return null;
            return mapsendContext.Balloons.GetBalloon(desc);
        }

        /// <summary>
        /// The RMP frame under the mouse while an RMP area is chosen, or null.
        /// </summary>
        public RmpFrame GetRmpFrame()
        {
            RMPListener listener = inputListener as RMPListener;
            return listener != null ? listener.GetRmpInfo(mousePosition) : null;
        }

        /// <summary>
        /// The imagery provider while an RMP area is chosen and the mouse is on its frame, or null.
        /// </summary>
        public ProviderUserDataBase GetRmpProviderUserData()
        {
            RMPListener listener = inputListener as RMPListener;
            if (listener == null || listener.GetRmpInfo(mousePosition) == null)
                return null;
            return listener.ProviderUserData;
        }

        #endregion

        #region Context menus

        /// <summary>
        /// The menu of a user object of the user's own data: open it (as a double click does) and
        /// delete it. False (nothing shown) for other objects.
        /// </summary>
        public bool ShowContextMenu(UserObjectDesc userObject, Point location)
        {
            if (userObject == null || userObject.orig != UserDataOrigin.LocalUDSData)
                return false;
            UserObjectsBase.UserObject target = null;
            switch (userObject.type)
            {
                case UserDataType.Waypoint:
                    target = UDSAccess.GetWaypointByID(mapsendContext.UserObjectsManager, userObject.id);
                    break;
                case UserDataType.Geocache:
                    target = UDSAccess.GetGeocacheByID(mapsendContext.UserObjectsManager, userObject.id);
                    break;
                case UserDataType.Route:
                    target = UDSAccess.GetRouteByID(mapsendContext.UserObjectsManager, userObject.id);
                    break;
                case UserDataType.Track:
                    target = UDSAccess.GetTrackByID(mapsendContext.UserObjectsManager, userObject.id);
                    break;
            }
            if (target == null)
                return false;

            contextMenu.Items.Clear();
            ToolStripMenuItem open = new ToolStripMenuItem(Resources.stringObjInfoFormTitle);
            open.Click += delegate
            {
                if (inputListener != null)
                    inputListener.OnMouseDoubleClick(this, new MouseEventArgs(MouseButtons.Left, 2, location.X, location.Y, 0));
            };
            contextMenu.Items.Add(open);
            ToolStripMenuItem delete = new ToolStripMenuItem(Resources.stringCommonDelete);
            delete.Click += delegate
            {
                mapsendContext.UserObjectsManager.DeleteUserObject(target);
                mapsendContext.UpdateUserDataDisplayContainer(true);
                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            };
            contextMenu.Items.Add(delete);
            contextMenu.Show(this, location);
            return true;
        }

        /// <summary>
        /// The menu of the RMP frame: make the package of the area, or drop the frame.
        /// </summary>
        public void ShowRmpContextMenu(RmpFrame rmpFrame, Point location)
        {
            RMPListener listener = inputListener as RMPListener;
            if (listener == null)
                return;
            contextMenu.Items.Clear();
            ToolStripMenuItem create = new ToolStripMenuItem(Resources.stringRMPCreate);
            create.Click += delegate { listener.RmpCreate(); };
            contextMenu.Items.Add(create);
            ToolStripMenuItem cancel = new ToolStripMenuItem(Resources.stringWizardCancel);
            cancel.Click += delegate
            {
                rmpFrame.Clear();
                InputListener = new NavigationListener(this, mapsendContext);
                MainFrame2007.Instance.SetInstrumentStates();
            };
            contextMenu.Items.Add(cancel);
            contextMenu.Show(this, location);
        }

        #endregion

        #region Input

        private bool IsMouseOverOverlay()
        {
            foreach (TransparentControl overlay in overlays)
            {
                if (overlay.IsMouseOverControl())
                    return true;
            }
            return false;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // The arrow keys (also with Shift) move and turn the map instead of the focus.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (inputListener != null && !IsMouseOverOverlay())
                inputListener.OnMouseDown(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (inputListener != null)
                inputListener.OnMouseUp(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            mousePosition = e.Location;
            base.OnMouseMove(e);
            if (inputListener != null)
                inputListener.OnMouseMove(this, e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (inputListener != null)
                inputListener.OnMouseWheel(this, e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (inputListener != null && !IsMouseOverOverlay())
                inputListener.OnMouseClick(this, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (inputListener != null && !IsMouseOverOverlay())
                inputListener.OnMouseDoubleClick(this, e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (inputListener != null)
                inputListener.OnMouseEnter(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (inputListener != null)
                inputListener.OnMouseLeave(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (inputListener != null)
                inputListener.OnKeyDown(this, e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (inputListener != null)
                inputListener.OnKeyUp(this, e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (overviewMap != null)
                overviewMap.Visible = overviewMapVisible && Width > OverviewMinMapSize && Height > OverviewMinMapSize;
        }

        protected override void WndProc(ref Message m)
        {
            // The engine's messages that a query ended and that raster data arrived.
            if (m.Msg == 0x8001)
                mapView.QueryFinished();
            if (m.Msg == 0x8002)
                mapView.RasterDataLoaded(m);
            base.WndProc(ref m);
        }

        private void OnMapPositionChanged(object sender, MapPositionChangedEventArgs e)
        {
            if (inputListener != null)
                inputListener.OnMapPositionChanged();
            // In the live caches mode the geocaches follow the area shown.
            if (mapsendContext.MyProfile.RegionalCachesMode)
                mapsendContext.RegionalCachesManager.DownloadGeocachesByRegion(mapView.coordinateSystem.GetVisibleRect());
            SetMousePosition();
        }

        #endregion
    }
}
