/*
 * Hosts a small map view for one selected item and keeps it framed as the selection and zoom
 * change. Callers pass a contact, geocache, waypoint, point or rectangle to a Locate overload.
 * Each overload converts to map coordinates with y as the negated latitude. It ends in one of two
 * jumps: a point jump at a scale taken from the slider, or a rectangle jump whose rectangle is
 * kept in currentRect so the slider can re-frame it. Two one-shot timers share the work:
 * fullExtentTimer shows the whole world unless a Locate stops it first, and redrawTimer collapses
 * bursts of Locate calls into one DrawMap. The view button only raises ViewOnMapClick for the
 * host.
 */
using System;
using System.Windows.Forms;
using MapEngine;
using UserObjectsBase;
using System.Drawing;
using MapSend.Utils;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace MapSend.CommonControls {
    public class MiniMap : UserControl {
        #region designer code
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        public Panel panel2;
        private ButtonX buttonView;
        private Slider sliderZoom;

        /// <summary>
        /// Besides the designer components, disposes the owned map view and detaches from the
        /// shared context's UserDataChanged. Otherwise the context's handler list would keep this
        /// control reachable and still send it redraw calls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                mapView.Dispose();
                mapsendContext.UserDataChanged -= this.OnUserDataChanged;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniMap));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonView = new DevComponents.DotNetBar.ButtonX();
            this.sliderZoom = new DevComponents.DotNetBar.Controls.Slider();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonView);
            this.panel1.Controls.Add(this.sliderZoom);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonView
            // 
            this.buttonView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonView, "buttonView");
            this.buttonView.Name = "buttonView";
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // sliderZoom
            // 
            resources.ApplyResources(this.sliderZoom, "sliderZoom");
            this.sliderZoom.LabelWidth = ((short)(42));
            this.sliderZoom.Maximum = 10;
            this.sliderZoom.Name = "sliderZoom";
            this.sliderZoom.TabStop = false;
            this.sliderZoom.Value = 1;
            this.sliderZoom.ValueChanged += new System.EventHandler(this.sliderZoom_ValueChanged);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // MiniMap
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MiniMap";
            this.VisibleChanged += new System.EventHandler(this.MiniMap_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
        /// <summary>
        /// Custom window messages that WndProc hands to the map view; both lie in the
        /// application-defined range starting at 0x8000.
        /// </summary>
        private const int WM_QUERY_FINISHED = 0x8001;
        private const int WM_RASTERDATA_LOADED = 0x8002;

        Timer fullExtentTimer = new Timer();
        Timer redrawTimer = new Timer();
        /// <summary>
        /// Last rectangle framed by Locate(MWorldRect). Locate(MPoint) and the full-extent tick
        /// invalidate it, which switches slider zoom from rectangle mode to point mode.
        /// </summary>
        MapEngine.MWorldRect currentRect = new MapEngine.MWorldRect();

        public MiniMap(MapSendContext context,MapEngine.MapView2Options options) {
            this.mapsendContext = context;

            InitializeComponent();
            // The view draws into panel2 with the shared engine in minimap mode.
            mapView = new MapEngine.MapView2(this.panel2, this.mapsendContext.MapEngine, (int)(MapEngine.MapViewDrawMode.DRAW_MINIMAP), false, false);
            if (options != null)
                this.mapView.Options.Apply(options);
            // Set after the caller's options are applied, so these two settings hold whatever
            // options contains.
            this.mapView.Options.MultithreadedLoading = false;
            this.mapView.Options.DisplayScaleBar = false;
            context.UserDataChanged += this.OnUserDataChanged;
            

            // Starts at 5, where GetRect's inflate factor is 1.5^0 = 1 and GetScale gives 1500 ×
            // 1.5^5 ≈ 11391.
            this.sliderZoom.Value = 5;

            this.fullExtentTimer.Interval = 100;
            // Opens a 100 ms window: if a Locate arrives first it stops this timer, and the
            // whole-world view never appears.
            this.fullExtentTimer.Start();
            this.fullExtentTimer.Tick += new System.EventHandler(this.FullExtentTimer_Tick);

            // Every Locate restarts this 50 ms timer, so several calls in quick succession yield a
            // single DrawMap.
            this.redrawTimer.Interval = 50;
            this.redrawTimer.Tick += new System.EventHandler(this.RedrawTimer_Tick);
            this.Resize += new EventHandler(this.OnResize);
        }
        public MapEngine.MapView2 MapView
        {
            get
            {
                return this.mapView;
            }
        }
        #region Move zoom and view buttons to new row when minimap is narrow
        //by default the slider and button are side by side
        //when the minimap is small, the view button is moved below
        //this decreases the height of the minimap itself

        void OnResize(object sender, EventArgs e) {

            // Fits when the button can sit right of the slider with 20 px to spare. For example,
            // slider right 200, button width 75 and control right 300 give 275 ≤ 280, so nothing
            // moves.
            bool sliderAndButtonFit = this.sliderZoom.Right + this.buttonView.Width <= (this.Right - 20);
            if (!sliderAndButtonFit) {

                //move the view button below the slider
                int panel1Height = this.sliderZoom.Height + this.buttonView.Height + 15;
                // Panel height covers both controls stacked plus 15 px of spacing; the width
                // follows panel2.
                panel1.Size = new Size(this.panel2.Size.Width, panel1Height);
                sliderZoom.Top = 5;
                this.buttonView.Left = this.sliderZoom.Left;
                this.buttonView.Top = this.sliderZoom.Bottom + 5;
            }
        }
        #endregion

        void FullExtentTimer_Tick(object sender, EventArgs e) {
            // One-shot: stops itself, frames the whole globe, and disables zoom and view until the
            // next Locate re-enables them.
            this.fullExtentTimer.Stop();
            this.Locate(new MapEngine.MWorldRect(-180.0, -90.0, 180.0, 90.0));
            this.sliderZoom.Enabled = false;
            this.buttonView.Enabled = false;
            this.currentRect.Invalidate();
        }
        void RedrawTimer_Tick(object sender, EventArgs e) {
            this.redrawTimer.Stop();
            this.mapView.DrawMap(true);
        }

        public void Locate(UserObjectsBase.Contact contact) {

            if (this.IsDisposed)
                return;

            if (contact == null)
                return;

            Address home = contact.HomeAddress;
            Address work = contact.WorkAddress;
            MapEngine.MPoint home_mapPoint = home != null ? new MPoint(home.Longitude, -home.Latitude) : new MPoint();
            MapEngine.MPoint work_mapPoint = work != null ? new MPoint(work.Longitude, -work.Latitude) : new MPoint();

            // With both addresses valid, frames their bounding box; if the two coincide,
            // Locate(MWorldRect) falls back to the point path. FrontID is set only when a single
            // address is shown.
            if (home!= null && home_mapPoint.IsValid() && work!= null && work_mapPoint.IsValid()) {
                MapEngine.MWorldRect mr = new MapEngine.MWorldRect();
                mr.x0 = Math.Min(home_mapPoint.x, work_mapPoint.x);
                mr.x1 = Math.Max(home_mapPoint.x, work_mapPoint.x);
                mr.y0 = Math.Min(home_mapPoint.y, work_mapPoint.y);
                mr.y1 = Math.Max(home_mapPoint.y, work_mapPoint.y);
                this.Locate(mr);
            } else if (home != null && home_mapPoint.IsValid()) {
                mapsendContext.MapEngine.userDisplayOptions.FrontID = (int)(home.ID);

                this.Locate(new MapEngine.MPoint(home_mapPoint.x, home_mapPoint.y));
            } else if (work != null && work_mapPoint.IsValid()) {
                mapsendContext.MapEngine.userDisplayOptions.FrontID = (int)(work.ID);

                this.Locate(new MapEngine.MPoint(work_mapPoint.x, work_mapPoint.y));
            }
        }
        public void Locate(UserObjectsBase.Geocache geoCache) {
            if (this.IsDisposed)
                return;

            if (geoCache == null)
                return;

            MapEngine.MPoint pt = new MapEngine.MPoint();
            pt.x = geoCache.Longitude;
            pt.y = -geoCache.Latitude;
            this.Locate(pt);

            // FrontID is set after the move here, while the Waypoint overload sets it first. Both
            // are in place before the deferred redraw fires.
            mapsendContext.MapEngine.userDisplayOptions.FrontID = (int)(geoCache.ID);
        }
        public void Locate(UserObjectsBase.Waypoint waypoint) {
            if (this.IsDisposed)
                return;

            mapsendContext.MapEngine.userDisplayOptions.FrontID = (int)(waypoint.ID);

            MapEngine.MPoint pt = new MapEngine.MPoint();
            pt.x = waypoint.Longitude;
            pt.y = -waypoint.Latitude;
            this.Locate(pt);
        }
        public void Locate(MapEngine.MPoint point) {
            if (this.IsDisposed)
                return;

            this.fullExtentTimer.Stop();
            // Scale comes from GetScale: slider 10 gives 1500 and slider 0 gives 1500 × 1.5^10 ≈
            // 86498; each step down multiplies by 1.5.
            this.mapView.coordinateSystem.GoToWithCosLatCorrection(point.x, point.y, this.GetScale());
            this.redrawTimer.Stop();
            this.redrawTimer.Start();

            this.sliderZoom.Enabled = true;
            this.buttonView.Enabled = true;
            // Marks the view as point-centred, so the slider zooms around the current centre
            // instead of re-framing an old rectangle.
            this.currentRect.Invalidate();
        }
        public void Locate(MapEngine.MWorldRect rect) {
            if (this.IsDisposed)
                return;

            // A zero-size rectangle has no extent to frame, so it is shown as a point at slider
            // scale.
            if (rect.x0 == rect.x1 && rect.y0 == rect.y1) {
                this.Locate(new MapEngine.MPoint(rect.x0, rect.y0));
                return;
            }
            this.fullExtentTimer.Stop();
            // Kept so later slider changes can re-inflate the same rectangle through GetRect.
            this.currentRect = rect;
            this.mapView.coordinateSystem.GoTo(this.GetRect());
            this.redrawTimer.Stop();
            this.redrawTimer.Start();
            this.sliderZoom.Enabled = true;
            this.buttonView.Enabled = true;
        }
        /// <summary>
        /// Asks for the whole-world view 100 ms from now. Restarting discards any pending tick, and
        /// any Locate before it fires cancels it.
        /// </summary>
        public void FullExtentWithDelay() {
            if (this.IsDisposed)
                return;

            this.fullExtentTimer.Stop();
            this.fullExtentTimer.Start();
        }

        //
        // ViewOnMap click event
        //
        private EventHandler viewOnMapClickHandler;
        public event EventHandler ViewOnMapClick
        {
            add
            {
                // Locks on the instance around the delegate combine so concurrent subscribers do
                // not lose each other's handlers.
                lock (this)
                    viewOnMapClickHandler += value;
            }
            remove
            {
                lock (this)
                    viewOnMapClickHandler -= value;
            }
        }

        protected override void WndProc(ref Message m) {
            if (m.Msg == WM_QUERY_FINISHED) {
                this.mapView.QueryFinished();
            }
            if (m.Msg == WM_RASTERDATA_LOADED) {
                this.mapView.RasterDataLoaded(m);
            }
            // Always passed on to the base handler, including the two custom messages.
            base.WndProc(ref m);
        }
        private double GetScale() {
            return 1500.0 * Math.Pow(1.5, (10 - this.sliderZoom.Value));
        }
        private MapEngine.MWorldRect GetRect() {
            MapEngine.MWorldRect mr = this.currentRect;
            // Passes 1.5^(5 − slider) to Inflate: 2.25 at slider 3, 1 at slider 5, about 0.44 at
            // slider 7.
            mr.Inflate(Math.Pow(1.5, (5 - this.sliderZoom.Value)));
            return mr;
        }
        private void sliderZoom_ValueChanged(object sender, EventArgs e) {
            // Rectangle mode re-frames the stored rectangle; otherwise the view keeps its centre
            // and only the scale changes.
            if (this.currentRect.IsValid()) {
                this.mapView.coordinateSystem.GoTo(this.GetRect());
                this.mapView.DrawMap(true);
            } else {
                MapEngine.MPoint pt = this.mapView.coordinateSystem.Center.pos;
                this.mapView.coordinateSystem.GoToWithCosLatCorrection(pt.x, pt.y, this.GetScale());
                this.mapView.DrawMap(true);
            }
        }
        private void buttonView_Click(object sender, EventArgs e) {
            // Raises the event with this control as sender and no data; with no subscribers
            // nothing happens.
            if (this.viewOnMapClickHandler != null)
                this.viewOnMapClickHandler(this, EventArgs.Empty);
        }
       
        MapSendContext mapsendContext;
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e) {
            this.mapView.DrawMap(true);
        }
        MapEngine.MapView2 mapView;

        private void MiniMap_VisibleChanged(object sender, EventArgs e)
        {
            //mapView is often initialized when this MiniMap is not visible. So, it might be wise to refresh
            //it when the MiniMap is shown
            mapView.DrawMap(true);
        }
    }
}
