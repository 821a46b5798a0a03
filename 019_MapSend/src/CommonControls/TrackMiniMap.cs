/*
 * Shows a track on a small map and lets the user pan, zoom, pick track points one at a time or by
 * dragging a rectangle, and drag the chosen points to new map positions. The mouse and key
 * handlers drive a state machine stored in currentMode. Hovering over a point moves Select or
 * MultiSelect to its Pan variant. Pressing there enters the Paw variant, which moves points, and
 * releasing or leaving the control steps back. prevPos holds the rectangle anchor in client pixels
 * and prevPoint holds the last map coordinate under the cursor. Point edits go through MemoryLine,
 * and listeners hear about them through the three public EventHandler fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;

namespace MapSend.CommonControls
{
    public class TrackMiniMap : UserControl
    {
        /// <summary>
        /// Custom message numbers in the WM_APP range (0x8000 and up); WndProc passes them on to
        /// the map view.
        /// </summary>
        private const int WM_QUERY_FINISHED = 0x8001;
        private const int WM_QUERY_RASTER_DATA_ADDED = 0x8002;

        private IContainer components;

        /// <summary>
        /// These are invoked directly by the mouse handlers, so each must have a handler attached
        /// before the user can trigger the matching action.
        /// </summary>
        public EventHandler PointsPositionChanged;
        public EventHandler ModeChanged;
        public EventHandler SelectedChanged;

        /// <summary>
        /// Indices into memoryLine of the selected points. The rectangle selection and
        /// SetSelectedPoints replace the list, while a single-point press clears and refills it in
        /// place.
        /// </summary>
        public List<int> selectedPoints;
        private MapSendContext mapsendContext;
        private MapView2 mapView;
        /// <summary>
        /// Map coordinate under the cursor at the last drag step. Differences from it scroll the
        /// view in Paw mode or shift the selected points in the Paw variants.
        /// </summary>
        private MPoint prevPoint;
        /// <summary>
        /// Client-pixel anchor of the selection rectangle; int.MinValue in X and Y means no
        /// rectangle is being dragged.
        /// </summary>
        private Point prevPos;

        public TrackMiniMap.Mode currentMode = TrackMiniMap.Mode.Select;
        

        /// <summary>
        /// Besides the designer components, this disposes the map view and sets the shared engine's
        /// userDisplayOptions.FrontID back to -1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();


            if (disposing)
            {
                mapView.Dispose();
                mapsendContext.MapEngine.userDisplayOptions.FrontID = -1;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (TrackMiniMap));
            SuspendLayout();
            // 
            // TrackMiniMap
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "TrackMiniMap";
            MouseWheel += new MouseEventHandler(OnMouseWheel);
            MouseDown += new MouseEventHandler(TrackMiniMap_MouseDown);
            MouseMove += new MouseEventHandler(TrackMiniMap_MouseMove);
            MouseClick += new MouseEventHandler(TrackMiniMap_MouseClick);
            MouseLeave += new EventHandler(TrackMiniMap_MouseLeave);
            MouseUp += new MouseEventHandler(TrackMiniMap_MouseUp);
            ResumeLayout(false);
        }

        private MemoryLine memoryLine;
        /// <summary>
        /// The setter stores the line both here and in the map view, so drawing and point edits use
        /// the same object.
        /// </summary>
        public MemoryLine MemoryLine
        {
            get { return memoryLine; }
            set { mapView.memoryLine = memoryLine = value; }
        }

        /// <summary>
        /// Builds the map view on this control with the COSLAT_PP projection and links it to the
        /// track's MemoryLine. It then hooks redraws to position changes and to presented scenes,
        /// and draws once.
        /// </summary>
        public TrackMiniMap(MapSendContext context, MapView2Options options, UserObjectsBase.Track track)
        {
            InitializeComponent();
            mapsendContext = context;
            mapView = new MapView2(this, mapsendContext.MapEngine, TProjection.COSLAT_PP, false, true);

            if (options != null)
                mapView.Options.Apply(options);

            // Set after Apply, so the caller's options cannot turn these two settings back on.
            mapView.Options.MultithreadedLoading = false;
            mapView.Options.DisplayScaleBar = false;

            memoryLine = new MemoryLine(track);
            mapView.memoryLine = memoryLine;

            mapView.coordinateSystem.MaxZoom = 100000000;
            mapView.coordinateSystem.MapPositionChanged +=
                new MapPositionChangedEventHandler(OnMapPositionChanged);
            // After each presented scene, ReDraw(object, EventArgs) draws the selection rectangle
            // again on top.
            mapView.ScenePresented += new EventHandler(ReDraw);
            
            // Sentinel for no rectangle anchor (see prevPos).
            prevPos = new Point(int.MinValue, int.MinValue);
            selectedPoints = new List<int>();

            mapView.DrawMap(true);
        }

        public void ReDraw()
        {
            mapView.DrawMap(true);
        }

        /// <summary>
        /// Orders the two corners into top-left p0 and bottom-right p1, then clamps them to the
        /// control. Example with Width 100: prev (50,80) and new (-10,30) give minx -10, which is
        /// clamped to 0, so p0 is (0,30) and p1 is (50,80).
        /// </summary>
        private void GetClippingPoint(Point prevPos, Point newPos, out Point p0, out Point p1)
        {
            int minx = prevPos.X;
            int maxx = newPos.X;
            int miny = prevPos.Y;
            int maxy = newPos.Y;

            if (minx > maxx)
            {
                minx = newPos.X;
                maxx = prevPos.X;
            }

            if (miny > maxy)
            {
                miny = newPos.Y;
                maxy = prevPos.Y;
            }

            if (minx < 0)
                minx = 0;

            if (miny < 0)
                miny = 0;

            if (maxx > Width)
                maxx = Width;

            if (maxy > Height)
                maxy = Height;

            p0 = new Point(minx, miny);
            p1 = new Point(maxx, maxy);
        }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this returns unless the mode is MultiSelect or
        /// MultiSelectPan and an anchor is set.
        /// </summary>
        void ReDraw(object sender, EventArgs e)
        {
            if (currentMode != TrackMiniMap.Mode.MultiSelect &&
                currentMode != TrackMiniMap.Mode.MultiSelectPan || this.prevPos.X == int.MinValue || this.prevPos.Y == int.MinValue)
                return;
            
            Point prevPos = PointToClient(Cursor.Position);
            Point p0, p1;
            GetClippingPoint(this.prevPos, prevPos, out p0, out p1);
            Rectangle r = new Rectangle(PointToScreen(p0), new Size(p1.X - p0.X, p1.Y - p0.Y));
            // DrawReversibleFrame works in screen coordinates, hence PointToScreen; drawing the
            // same frame again inverts it back.
            ControlPaint.DrawReversibleFrame(r, Color.Black, FrameStyle.Dashed);
        }

        /// <summary>
        /// Keeps the caller's list object itself, so later Clear/Add calls in the mouse handlers
        /// change that same list.
        /// </summary>
        public void SetSelectedPoints(List<int> selectedPoints)
        {
            this.selectedPoints = selectedPoints;
            memoryLine.SetSelectedPoints(selectedPoints);
            mapView.DrawMap(true);
        }

        /// <summary>
        /// Does not redraw the map; selectedPoints is emptied in place.
        /// </summary>
        public void DeleteSelectedPoints()
        {
            memoryLine.DeletePoints(selectedPoints);
            selectedPoints.Clear();
        }

        /// <summary>
        /// Does nothing once disposed. The zoom passed is 1500 * 1.5^5 = 11390.625.
        /// </summary>
        public void Locate(MPoint point)
        {
            if (IsDisposed)
                return;

            mapView.coordinateSystem.GoToWithCosLatCorrection(point.x, 
                point.y, 1500 * Math.Pow(1.5, 5));
            mapView.DrawMap(true);
        }

        public void Locate(MWorldRect rect)
        {
            if (IsDisposed)
                return;

            // A rectangle collapsed to a single point is handled by the point overload with its
            // fixed zoom.
            if (rect.x0 == rect.x1 && rect.y0 == rect.y1)
            {
                Locate(new MPoint(rect.x0, rect.y0));
                return;
            }


            mapView.coordinateSystem.GoTo(rect);
            mapView.DrawMap(true);
        }

        /// <summary>
        /// Both custom messages still reach base.WndProc after being forwarded.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_QUERY_FINISHED)
            {
                mapView.QueryFinished();
            }

            if (m.Msg == WM_QUERY_RASTER_DATA_ADDED)
            {
                mapView.RasterDataLoaded(m);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// One wheel notch (Delta 120) gives a factor of 1.1; Delta -240 gives 1.1^-2 ≈ 0.826. In
        /// SelectPaw the held point is moved again, because the map under the cursor has shifted.
        /// </summary>
        void OnMouseWheel(object sender, MouseEventArgs e)
        {
            double value = Math.Pow(1.1, e.Delta / 120.0);
            mapView.coordinateSystem.Zoom(value);
            if (currentMode == TrackMiniMap.Mode.SelectPaw)
                CalculateNewPointsPosition();
        }

        void OnMapPositionChanged(object sender,  MapPositionChangedEventArgs e)
        {
            mapView.DrawMap(true);
        }

        void TrackMiniMap_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Shifts every selected point by the map distance the cursor travelled since prevPoint.
        /// The cursor is clamped to the control first. Nothing happens when there is no valid start
        /// point or the cursor's map coordinate is invalid.
        /// </summary>
        private void CalculateNewPointsPosition()
        {
            if (!prevPoint.IsValid())
                return;

            Point pos = PointToClient(Control.MousePosition);
            if (pos.X < 0)
                pos.X = 0;
            if (pos.X > Width)
                pos.X = Width;
            if (pos.Y < 0)
                pos.Y = 0;
            if (pos.Y > Height)
                pos.Y = Height;

            MPoint point = mapView.inspectionTool.GetCoordinates(pos).pos;

            double dx = point.x - prevPoint.x;
            double dy = point.y - prevPoint.y;

            if (point.IsValid())
            {
                foreach (int index in selectedPoints)
                {
                    MemoryPoint mp = memoryLine.GetMemoryPoint(index);
                    mp.longitude += dx;
                    // Map y is the negated latitude (see GetIndexPointInPosition), so a y change
                    // is subtracted: a map dy of -0.01 raises latitude by 0.01.
                    mp.latitude -= dy;
                    memoryLine.SetMemoryPoint(index, mp);
                }

                // Sampled again and stored only if valid, so the next call measures from here.
                point = mapView.inspectionTool.GetCoordinates(pos).pos;

                if (point.IsValid())
                    prevPoint = point;

                mapView.DrawMap(true);
            }
        }

        /// <summary>
        /// Sets the cursor for the current mode and switches between the plain and Pan modes
        /// depending on whether a track point lies under the mouse. Paw variants move points and
        /// Paw scrolls the map.
        /// </summary>
        private void TrackMiniMap_MouseMove(object sender, MouseEventArgs e)
        {
            switch (currentMode)
            {
                case TrackMiniMap.Mode.MultiSelect:
                    Cursor = CustomCursors.MultipleSelect;
                    if (prevPos.X == int.MinValue || prevPos.Y == int.MinValue)
                    {
                        MPoint point = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                        if (point.IsValid() && GetIndexPointInPosition(point) != -1)
                            currentMode = TrackMiniMap.Mode.MultiSelectPan;
                    }
                    else
                    {
                        // While a rectangle is being dragged, the view is presented again on every
                        // move, so ReDraw can frame the new cursor position.
                        mapView.Present();
                    }                    
                    break;
                case TrackMiniMap.Mode.MultiSelectPan:
                    Cursor = CustomCursors.Move4way;
                    mapView.Present();
                    MPoint point0 = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                    if (point0.IsValid() && GetIndexPointInPosition(point0) == -1)
                        currentMode = TrackMiniMap.Mode.MultiSelect;
                    break;
                case TrackMiniMap.Mode.MultiSelectPaw:
                    Cursor = CustomCursors.Move4way;
                    CalculateNewPointsPosition();
                    break;
                case TrackMiniMap.Mode.SelectPan:
                    Cursor = CustomCursors.Move4way;
                    MPoint point1 = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                    if (point1.IsValid() && GetIndexPointInPosition(point1) == -1)
                        currentMode = TrackMiniMap.Mode.Select;
                    break;
                case TrackMiniMap.Mode.SelectPaw:
                    Cursor = CustomCursors.Move4way;
                    CalculateNewPointsPosition();
                    break;
                case TrackMiniMap.Mode.Select:
                    Cursor = Cursors.Arrow;
                    MPoint point2 = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                    if (point2.IsValid() && GetIndexPointInPosition(point2) != -1)
                        currentMode = TrackMiniMap.Mode.SelectPan;
                    break;
                case TrackMiniMap.Mode.Paw:
                    Cursor = CustomCursors.Paw;
                    if (!prevPoint.IsValid())
                        break;
                    MPoint point3 = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                    if (point3.IsValid())
                    {
                        // Scrolls by the difference so the grabbed map point stays under the
                        // cursor. For example, prevPoint.x 10.0 and cursor x 10.2 scroll x by
                        // -0.2.
                        mapView.coordinateSystem.LatLonScroll(prevPoint.x - point3.x, prevPoint.y - point3.y);
                        // Update prevPoint (because view has changed)
                        point3 = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                        if (point3.IsValid())
                            prevPoint = point3;
                    }
                    break;
                case TrackMiniMap.Mode.ZoomIn:
                    Cursor = CustomCursors.ZoomIn;
                    break;
                case TrackMiniMap.Mode.ZoomOut:
                    Cursor = CustomCursors.ZoomOut;
                    break;
            }
        }

        /// <summary>
        /// Handles left-button release only. It ends panning, finishes a rectangle selection, ends
        /// point drags and performs zoom clicks. The ifs run in sequence, but each mode change
        /// leads to a mode that no later if matches.
        /// </summary>
        private void TrackMiniMap_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            if (currentMode == TrackMiniMap.Mode.Paw)
            {
                currentMode = TrackMiniMap.Mode.Select;
            }
            // The rectangle is converted to map coordinates at its clamped corners, and MemoryLine
            // chooses the points inside it.
            if (currentMode == TrackMiniMap.Mode.MultiSelect && prevPos.X != int.MinValue && prevPos.Y != int.MinValue)
            {
                Point prevPos = PointToClient(Cursor.Position);
                Point p0, p1;
                GetClippingPoint(this.prevPos, prevPos, out p0, out p1);

                MPoint pos0 = mapView.inspectionTool.GetCoordinates(p0).pos;
                MPoint pos1 = mapView.inspectionTool.GetCoordinates(p1).pos;
                selectedPoints = memoryLine.SetSelectedPoints(pos0, pos1);
                this.prevPos = new Point(int.MinValue, int.MinValue);
                SelectedChanged(this, EventArgs.Empty);
                mapView.DrawMap(true);
            }
            if (currentMode == TrackMiniMap.Mode.MultiSelectPaw)
            {
                currentMode = TrackMiniMap.Mode.MultiSelectPan;
                // Only the multi-point drag reports PointsPositionChanged here; ending a SelectPaw
                // drag raises no event.
                PointsPositionChanged(this, EventArgs.Empty);
                prevPos = new Point(int.MinValue, int.MinValue);
            }
            if (currentMode == TrackMiniMap.Mode.SelectPaw)
            {
                currentMode = TrackMiniMap.Mode.SelectPan;
            }
            if (currentMode == TrackMiniMap.Mode.ZoomIn ||
                currentMode == TrackMiniMap.Mode.ZoomOut)
            {
                // Clicks outside the control or off the -180..180 / -90..90 range are ignored. An
                // elevation below -1000 is treated as 0, and then the view zooms by 2 or by 0.5
                // around the point.
                Point pos = e.Location;
                if (pos.X < 0 || pos.X > Width ||
                    pos.Y < 0 || pos.Y > Height)
                    return;

                MPoint3D point = mapView.inspectionTool.GetCoordinates(pos);
                if (point.pos.x < -180 || point.pos.x > 180 ||
                    point.pos.y < -90 || point.pos.y > 90)
                    return;
                if (point.elevation < -1000)
                    point.elevation = 0;

                if (currentMode == TrackMiniMap.Mode.ZoomIn)
                    mapView.coordinateSystem.ZoomTo(point, 2.0);
                else
                    mapView.coordinateSystem.ZoomTo(point, 1.0 / 2.0);
            }

            
        }

        /// <summary>
        /// Returns the first index, in track order, whose box of about 5 pixels around the point
        /// contains pos, or -1 when none does or the line is empty. Example: a visible width of 1.0
        /// with Width 200 gives dx = 0.025 map units.
        /// </summary>
        private int GetIndexPointInPosition(MPoint pos)
        {
            int pointsCount = memoryLine.GetPointsCount();
            for (int i = 0; i < pointsCount; ++i)
            {
                MemoryPoint mp = memoryLine.GetMemoryPoint(i);
                double x = mp.longitude;
                double y = -mp.latitude;
                MWorldRect rect = mapView.coordinateSystem.GetVisibleRect().GetMaxVisibleArea();
                double dx = (rect.x1 - rect.x0) / Width * 5; ;
                double dy = (rect.y1 - rect.y0) / Height * 5; ;
                if (x - dx <= pos.x && pos.x <= x + dx && y - dy <= pos.y && pos.y <= y + dy)    
                    return i;                
            }

            return -1;
        }

        /// <summary>
        /// Same 5-pixel box test as GetIndexPointInPosition, but checked only against the selected
        /// indices.
        /// </summary>
        private bool SelectedPointsInPosition(MPoint pos)
        {
            foreach (int index in selectedPoints)
            {
                MemoryPoint mp = memoryLine.GetMemoryPoint(index);
                double x = mp.longitude;
                double y = -mp.latitude;
                MWorldRect rect = mapView.coordinateSystem.GetVisibleRect().GetMaxVisibleArea();
                double dx = (rect.x1 - rect.x0) / Width * 5; ;
                double dy = (rect.y1 - rect.y0) / Height * 5; ;
                if (x - dx <= pos.x && pos.x <= x + dx && y - dy <= pos.y && pos.y <= y + dy)
                    return true;
            }

            return false;
        }        
        
        /// <summary>
        /// A right click while the mouse is over the window cancels to Select, drops any rectangle
        /// and raises ModeChanged. A left press starts the action that matches the current mode.
        /// </summary>
        private void TrackMiniMap_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (!Common.IsMouseOverWindow(Handle))
                    return;
                currentMode = Mode.Select;
                prevPos = new Point(int.MinValue, int.MinValue);
                mapView.DrawMap(true);
                ModeChanged(this, EventArgs.Empty);
                return;
            }

            if (e.Button != MouseButtons.Left)
                return;

            // Anchors the selection rectangle that MouseUp completes.
            if (currentMode == TrackMiniMap.Mode.MultiSelect)
                prevPos = e.Location;

            // Multiple select and points position edit logic
            if (currentMode == TrackMiniMap.Mode.MultiSelectPan)
            {
                prevPoint = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                // Pressing on a point that is already selected keeps the whole selection, which is
                // then dragged as a group.
                if (SelectedPointsInPosition(prevPoint))                
                {
                    prevPoint = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                    currentMode = TrackMiniMap.Mode.MultiSelectPaw;
                }
                else
                {
                    // Pressing on an unselected point replaces the selection with that point alone
                    // before dragging starts.
                    int indexPoint = GetIndexPointInPosition(prevPoint);
                    if (indexPoint == -1)
                        return;
                    selectedPoints.Clear();
                    selectedPoints.Add(indexPoint);
                    memoryLine.SetSelectedPoints(selectedPoints);
                    SelectedChanged(this, EventArgs.Empty);
                    currentMode = TrackMiniMap.Mode.MultiSelectPaw;
                }
            }


            // Paw mode
            if (currentMode == TrackMiniMap.Mode.Select)
            {
                // Starts map panning; MouseMove scrolls by the difference from prevPoint.
                currentMode = TrackMiniMap.Mode.Paw;
                Cursor = CustomCursors.Paw;
                prevPoint = mapView.inspectionTool.GetCoordinates(e.Location).pos;
            }

            // Select points position edit logic
            if (currentMode == TrackMiniMap.Mode.SelectPan)
            {                
                prevPoint = mapView.inspectionTool.GetCoordinates(e.Location).pos;
                if (prevPoint.IsValid()) 
                {
                    int indexPoint = GetIndexPointInPosition(prevPoint);

                    // Outside any point the press does nothing, and the mode stays SelectPan.
                    if (indexPoint == -1)
                        return;

                    selectedPoints.Clear();
                    selectedPoints.Add(indexPoint);
                    memoryLine.SetSelectedPoints(selectedPoints);
                    SelectedChanged(this, EventArgs.Empty);
                    currentMode = TrackMiniMap.Mode.SelectPaw;
                }               
            }            
        }

        /// <summary>
        /// Arrows scroll one step and plus/minus zoom by 1.1. In SelectPaw the held point is moved
        /// again so it stays under the cursor. The key is always passed to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                    mapView.coordinateSystem.Scroll(-1, 0);
                    if (currentMode == TrackMiniMap.Mode.SelectPaw)
                        CalculateNewPointsPosition();
                    break;
                case Keys.Right:
                    mapView.coordinateSystem.Scroll(+1, 0);
                    if (currentMode == TrackMiniMap.Mode.SelectPaw)
                        CalculateNewPointsPosition();
                    break;
                case Keys.Up:
                    mapView.coordinateSystem.Scroll(0, -1);
                    if (currentMode == TrackMiniMap.Mode.SelectPaw)
                        CalculateNewPointsPosition();
                    break;
                case Keys.Down:
                    mapView.coordinateSystem.Scroll(0, +1);
                    if (currentMode == TrackMiniMap.Mode.SelectPaw)
                        CalculateNewPointsPosition();
                    break;
                case Keys.Add:
                case Keys.Oemplus:
                    mapView.coordinateSystem.Zoom(+1.1);
                    if (currentMode == TrackMiniMap.Mode.SelectPaw)
                        CalculateNewPointsPosition();
                    break;
                case Keys.Subtract:
                case Keys.OemMinus:
                    mapView.coordinateSystem.Zoom(+(1.0 / 1.1));
                    if (currentMode == TrackMiniMap.Mode.SelectPaw)
                        CalculateNewPointsPosition();
                    break;
                // These keys are accepted but do nothing here.
                case Keys.Separator:
                    break;
                case Keys.Oemcomma:
                    break;
            }

            return base.ProcessDialogKey(keyData);
        } 


        /// <summary>
        /// Leaving the control ends drags without applying the release logic. A pending rectangle
        /// is dropped and the map redrawn, and no PointsPositionChanged is raised.
        /// </summary>
        private void TrackMiniMap_MouseLeave(object sender, EventArgs e)
        {
            if (currentMode == TrackMiniMap.Mode.Paw)
            {
                currentMode = TrackMiniMap.Mode.Select;
            }
            if (currentMode == TrackMiniMap.Mode.MultiSelect)
            {
                prevPos = new Point(int.MinValue, int.MinValue);
                mapView.DrawMap(true);
            }
            if (currentMode == TrackMiniMap.Mode.MultiSelectPaw)
            {
                currentMode = TrackMiniMap.Mode.MultiSelectPan;
                prevPos = new Point(int.MinValue, int.MinValue);
            }
            if (currentMode == TrackMiniMap.Mode.SelectPaw)
            {
                currentMode = TrackMiniMap.Mode.SelectPan;
            }
        }

        // Mode
        public enum Mode
        {
            /// <summary>
            /// MultiSelect drags a rectangle and Select picks single points. The Pan variants mean
            /// a point is under the mouse, the Paw variants mean points are being dragged, and Paw
            /// pans the map.
            /// </summary>
            MultiSelect,
            MultiSelectPan,
            MultiSelectPaw,
            Select,
            SelectPan,
            SelectPaw,
            Paw,
            ZoomIn,
            ZoomOut,
        } 
    }
}
