/*
 * Draws a height, speed or distance profile as a panel in the bottom-right corner of the map, for
 * either a recorded track or a list of route coordinates. The Track setter and SetGeometry fill
 * profileNodes and the shared totals (altitude range, total distance, total time, top speed, slope
 * flags), and every drawing method reads them. Paint redraws a cached bitmap only when changeImage
 * is set, then adds the hover cursor on a copy. Mouse moves and clicks turn an x position into a
 * node's coordinates, which move the map's profile pointer or recenter the map. A 5-second timer
 * swaps the panel for its retracted form once the mouse has left.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using MapEngine;
using MapSend.Properties;
using MapSend.MapControls;
using System.Threading;

using UserObjectsBase;

using Timer = System.Windows.Forms.Timer;

namespace MapSend
{
    /// <summary>
    /// Fields such as controlRect, backgroundImage, isVisible and mainMapView, and
    /// IsMouseOverControl, are inherited from TransparentControl; controlRect is in map-view
    /// pixels, and everything drawn into bitmaps uses coordinates relative to the control.
    /// </summary>
    public class ProfileControl : TransparentControl
    {
        private const double EarthAverRadius = 6370000;
        private const double Pi = 3.14159265358979;
        /// <summary>
        /// Multiplying by Pi180 turns degrees into radians.
        /// </summary>
        private const double Pi180 = Pi / 180.0; 

        /// <summary>
        /// Each name gives the X axis and then the Y axis. The integer value also indexes
        /// profileConditionAcces, so the numbering must stay 0 to 4.
        /// </summary>
        public enum ProfileCondition
        { 
            DISTANCE_ALTITUDE = 0,
            DISTANCE_SPEED = 1,
            TIME_ALTITUDE = 2,
            TIME_SPEED = 3,
            TIME_DISTANCE = 4
        }

        /// <summary>
        /// One profile sample. latitude holds the negated latitude, which is the map's Y, so it can
        /// go straight into an MPoint. distance is cumulative from the first node, and the label
        /// code treats it as metres. time is hours since the first timestamp. speed is km/h over
        /// the segment that ends at this node.
        /// </summary>
        public struct ProfileNode
        {
            public double longitude;
            public double latitude;
            public double distance;
            public int altitude;
            public double speed;
            public double time;
        }

        /// <summary>
        /// Nodes are stored in order of increasing distance (and time, for tracks), which lets
        /// CalculateCoordinates binary-search them.
        /// </summary>
        private List<ProfileNode> profileNodes = new List<ProfileNode>();
        /// <summary>
        /// This is dereferenced without a null check when a source is set or the panel closes, so
        /// the owner must assign it first.
        /// </summary>
        private RetractedProfile retractedProfile = null;

        private bool showLabels = true;
        /// <summary>
        /// Started when the panel is shown and restarted on every mouse move over it; a tick with
        /// no mouse over the panel hides it.
        /// </summary>
        private System.Windows.Forms.Timer timer = null;
        private MapSendContext mapsendContext;

        /// <summary>
        /// Indexed by (int)ProfileCondition. Entry 0 (distance/elevation) is never cleared. Entries
        /// 1 to 4 are cleared when there is no time data, and OnMouseDown offers only the
        /// conditions whose entry is true.
        /// </summary>
        private bool[] profileConditionAcces = new bool[5];
        /// <summary>
        /// Null until the first right click and rebuilt on each right click; while it is open, the
        /// panel stays up and keeps following the mouse.
        /// </summary>
        private ContextMenuStrip contextMenu = null;
        private ToolStripMenuItem Full_Screen;
        private ToolStripMenuItem Distance_Elevation;
        private ToolStripMenuItem Distance_Speed;
        private ToolStripMenuItem Time_Elevation;
        private ToolStripMenuItem Time_Speed;
        private ToolStripMenuItem Time_Distance;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem Show_Labels;

        /// <summary>
        /// Totals shared by every drawing method. Altitudes are whole metres, allDistance is in
        /// metres, allTime is in hours and maxSpeed is in km/h. Each rebuild resets them.
        /// </summary>
        private double averageAltitude = 0;
        private double allDistance = 0;
        private int minAltitude;
        private int maxAltitude;
        private double maxSpeed;
        private double allTime = 0;
        /// <summary>
        /// After a rebuild exactly one of the three flags is set. NaN from a zero total distance
        /// fails both comparisons and gives isFlat.
        /// </summary>
        private bool isAscent = false;
        private bool isDescent = false;
        private bool isFlat = false;

        /// <summary>
        /// Only one source is active at a time: the Track setter clears geometry and
        /// userObjectDesc, and SetGeometry clears track.
        /// </summary>
        private Track track = null;
        private UserObjectDesc userObjectDesc = null;
        private List<PointF> geometry = null;
        /// <summary>
        /// One screen point per pixel column of the plot, written by DrawGraph and read by Paint to
        /// place the hover dot.
        /// </summary>
        private PointF[] simpleData = null;
        private ProfileCondition profileCondition;

        /// <summary>
        /// Dirty flag. While it is false, Paint reuses backgroundImage instead of drawing the
        /// profile again.
        /// </summary>
        private bool changeImage = true;
        private Bitmap image;
        /// <summary>
        /// The framed plot area relative to the control. Draw sets it; labels, graph drawing and
        /// mouse mapping all read it. It stays empty until the first Draw.
        /// </summary>
        private Rectangle profileRect;

        /// <summary>
        /// The two greens alternate in 20-pixel bands when DrawGraph fills the area under the
        /// curve.
        /// </summary>
        private SolidBrush brush1 = new SolidBrush(Color.FromArgb(101, 144, 101));
        private SolidBrush brush2 = new SolidBrush( Color.FromArgb(67, 97, 67));

        public RetractedProfile RetractedProfile
        {
            set { retractedProfile = value; }
        }

        public bool IsAscent
        {
            get { return isAscent; }
        }

        public bool IsDescent
        {
            get { return isDescent; }
        }

        public bool IsFlat
        {
            get { return isFlat; }
        }

        /// <summary>
        /// All five conditions start out allowed. The control takes its size from the pad bitmap
        /// and is placed bottom-right. The timer is created stopped; Visible = true starts it.
        /// </summary>
        public ProfileControl(MainMapView mapView, MapSendContext mapsendContext)
            : base(mapView)
        {
            this.mapsendContext = mapsendContext;
            for (int i = 0; i < 5; i ++)
            {
                profileConditionAcces[i] = true;
            }
            backgroundImage = new Bitmap(Resources.ElevProf_Pad);
            controlRect.Width = backgroundImage.Width;
            controlRect.Height = backgroundImage.Height;
            // Right-aligned with the map and 30 pixels above its bottom edge; OnResize repeats
            // this placement.
            controlRect.X = mainMapView.Width - controlRect.Width;
            controlRect.Y = mainMapView.Height - controlRect.Height - 30;
            
            // Hooked on the map view itself, so OnMouseDown has to check IsMouseOverControl on its
            // own.
            mainMapView.MouseDown += new MouseEventHandler(OnMouseDown);

            timer = new Timer();
            timer.Interval = 5000;
            timer.Tick += new EventHandler(TimerTick);

            // Unit names and scaled label values depend on the measure system, so a change forces
            // a full redraw.
            MeasureSystem.MeasureSystemChanged += new EventHandler(RePaint);
            mapsendContext.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);
        }

        /// <summary>
        /// Showing starts the auto-hide countdown. Hiding clears the map's profile pointer unless a
        /// track is playing back.
        /// </summary>
        public override bool Visible
        {
            get { return isVisible; }
            set 
            {
                isVisible = value;
                if (isVisible == true)
                {
                    timer.Start();
                }
                else
                {
                    // Any exception while reaching the track manager or the pointer is swallowed,
                    // so setting false always completes.
                    try
                    {
                        if (MainFrame2007.Instance.MainWindowControl.TrackManager.IsPlaying == false)
                        { 
                            mainMapView.MapView.Profile_Pointer.Position = MPoint.Invalid; 
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Called after user objects change. It rebuilds the profile from the current version of
        /// its source, or closes the panel when the source is gone. Tracks are matched by
        /// reference; routes are matched with UserObjectDesc.IsEqual.
        /// </summary>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            if (track != null)
            {
                bool close = true;
                foreach (UserObjectsBase.Track currentTrack in mapsendContext.UserObjectsManager.Tracks)    
                {
                    if (track == currentTrack)
                    { 
                        // Assigning the same instance again runs the setter, which rebuilds the
                        // nodes from the track's current points.
                        Track = currentTrack;
                        close = false;
                        break;
                    }                                        
                }

                // The shown track is no longer in the manager, so both panel forms are hidden and
                // the source is dropped before the map redraws.
                if (close == true) 
                {
                    Visible = false;
                    retractedProfile.Visible = false;
                    track = null;
                    mainMapView.MapView.DrawMap(true);
                    return;
                }
            }

            if (userObjectDesc != null)
            {
                bool close = true;
                foreach (UserObjectsBase.Route currentRoute in mapsendContext.UserObjectsManager.Routes)
                {
                    // A fresh descriptor is built for each route so that IsEqual can compare it
                    // with the one stored by SetGeometry.
                    UserObjectDesc newObjDesc = new UserObjectDesc(currentRoute);
                    if (userObjectDesc.IsEqual(newObjDesc))
                    {
                        List<PointF> coords = new List<PointF>();
                        foreach (UserObjectsBase.RoutePoint point in currentRoute.RoutePoints)
                        {
                            // Latitude is negated to the map-Y convention that
                            // InitializeProfileNodesByGeometry and CalculateCoordinates expect.
                            coords.Add(new PointF((float)point.Longitude, -(float)point.Latitude));
                        }
                        // SetGeometry rebuilds only when the point list differs from the stored
                        // one, so an unchanged route costs one elevation lookup.
                        SetGeometry(coords, newObjDesc);
                        mainMapView.MapView.DrawMap(true);
                        close = false;
                        break;
                    }
                }
                // No route matched, so the panel closes and the geometry source is cleared.
                if (close == true)
                {
                    Visible = false;
                    retractedProfile.Visible = false;
                    userObjectDesc = null;
                    geometry = null;
                    mainMapView.MapView.DrawMap(true);                
                }
            }
        }

        /// <summary>
        /// Handler for MeasureSystemChanged. It marks the bitmap dirty and paints at once so that
        /// units update even without mouse activity.
        /// </summary>
        private void RePaint(object sender, EventArgs e)
        {
            changeImage = true;
            Paint();
        }

        private void TimerTick(object sender, EventArgs e)
        {
            if (!Visible) 
            { 
                return; 
            }

            CloseControlOnTimer();
        }

        /// <summary>
        /// The panel stays open while the mouse is over it or its menu is showing. Otherwise it
        /// swaps to the retracted form, redraws the map and stops the timer until the next show.
        /// </summary>
        private void CloseControlOnTimer()
        {
            if (IsMouseOverControl() || (contextMenu !=null && contextMenu.Visible == true))
            {
                return;
            }

            // During playback the pointer belongs to the track manager, so it is left alone.
            if (MainFrame2007.Instance.MainWindowControl.TrackManager.IsPlaying == false)
            {
                mainMapView.MapView.Profile_Pointer.Position = MPoint.Invalid;
            }
            Visible = false;
            retractedProfile.Visible = true;
            
            mainMapView.MapView.DrawMap(true);
            timer.Stop();
        }

        /// <summary>
        /// Setting a track makes it the only source, rebuilds the nodes, marks the bitmap dirty and
        /// refreshes the retracted form's image. With null, InitializeProfileNodes returns at once
        /// and profileNodes keeps its previous contents.
        /// </summary>
        public Track Track
        {
            get { return track; }
            set 
            {
                if (MainFrame2007.Instance.MainWindowControl.TrackManager.IsPlaying == false)
                { 
                    mainMapView.MapView.Profile_Pointer.Position = MPoint.Invalid; 
                }
                track = value;
                geometry = null;
                userObjectDesc = null;
                InitializeProfileNodes();
                changeImage = true;
                retractedProfile.InitialBackgroundImage();
            }
        }

        /// <summary>
        /// Returns false when the lookup gives fewer than two elevations or none at or above -1000,
        /// or when the resampled profile has zero length. Returns true when the profile was rebuilt
        /// or the same coordinates were already shown.
        /// </summary>
        public bool SetGeometry(List<PointF> coords, UserObjectDesc objectDesc)
        {
            if (MainFrame2007.Instance.MainWindowControl.TrackManager.IsPlaying == false)
            {
                mainMapView.MapView.Profile_Pointer.Position = MPoint.Invalid;
            }

            // Elevations for the raw vertices are used only to decide whether there is any terrain
            // data; the plotted elevations come later from the resampled points.
            List<double> elevations = TopDataAccess.GetElevation(coords);
            if (elevations == null || elevations.Count < 2)
            { 
                return false; 
            }

            userObjectDesc = objectDesc;

            int count = elevations.Count;
            bool hasElev = false;
            for (int i = 0; i < count; i++)
            {
                // Values below -1000 mean no data here, as they do in both node builders.
                if (elevations[i] >= -1000) 
                { 
                    hasElev = true;
                    break; 
                }
            }
            if (!hasElev) 
            { 
                return false; 
            }

            // The point lists are equal only when they have the same count and every X and Y
            // matches exactly. Three identical points given again skip the rebuild and still
            // return true.
            bool isEqual = false;
            if (geometry != null)
            {
                if (geometry.Count == coords.Count)
                {
                    isEqual = true;
                    for (int i = 0; i < geometry.Count; i++)
                    {
                        if (geometry[i].X != coords[i].X || geometry[i].Y != coords[i].Y)
                        {
                            isEqual = false;
                            break;
                        }
                    }
                }
            }

            if (coords != null && !isEqual)
            {
                geometry = coords;
                track = null;
                // On failure both geometry fields are cleared, so OnResize and Full_Screen_Click
                // do not use a profile that failed to build.
                if (!InitializeProfileNodesByGeometry())
                {
                    geometry = null;
                    userObjectDesc = null;
                    return false;
                }
                changeImage = true;
                retractedProfile.InitialBackgroundImage();
            }

            return true;
        }

        /// <summary>
        /// The setter only marks the bitmap dirty when the value changes; the caller must trigger a
        /// map redraw to see it.
        /// </summary>
        public bool ShowLabels
        {
            get { return showLabels; }
            set 
            {
                if (showLabels != value) 
                {
                    changeImage = true;
                    showLabels = value; 
                }
            }
        }

        /// <summary>
        /// Returns the live array, not a copy, so a reader sees later rebuilds.
        /// </summary>
        public bool[] ProfileConditionAcces
        {
            get { return profileConditionAcces; }
        }

        /// <summary>
        /// The setter does not check profileConditionAcces; the menu offers only allowed
        /// conditions, and the node builders fall back to distance/elevation.
        /// </summary>
        public ProfileCondition Condition
        {
            get { return profileCondition; }
            set
            {
                if (profileCondition != value)
                {
                    changeImage = true;
                    profileCondition = value;
                }
            }
        }

        /// <summary>
        /// Resamples the polyline to one point per control-width pixel, evenly spaced by distance,
        /// and looks up elevations for those points. Because there are no timestamps, only
        /// distance/elevation stays available. Returns false without geometry, without elevations
        /// or when the total length is zero.
        /// </summary>
        private bool InitializeProfileNodesByGeometry()
        {
            if (geometry == null) 
            { 
                return false;
            }

            List<PointF> newCoords = new List<PointF>();
            List<float> distances = new List<float>();
            distances.Add(0);
            float allDistanceLocal = 0;
            // Builds cumulative vertex distances. For example, legs of 100 and 200 give [0, 100,
            // 300].
            for (int i = 1; i < geometry.Count; i++ )
            {
                float distanceIncr = (float)Calculations.GetIntervalLength(geometry[i].X, geometry[i].Y, geometry[i-1].X, geometry[i-1].Y);
                distances.Add(allDistanceLocal + distanceIncr );
                allDistanceLocal = distances[i];
            }

            // Sample i sits at distansesCoef * i, so sample 0 is at 0 and the last sample, at
            // Width - 1, is at the full length.
            double distansesCoef = allDistanceLocal / (controlRect.Width - 1);

            for (int i = 0; i < controlRect.Width; i++)
            {
                int index = 0;
                // Linear scan for the first vertex whose cumulative distance is not below the
                // target, stopping at the last vertex.
                for (; index < distances.Count - 1 && distansesCoef * i > distances[index]; index++)
                { };

                if (index == 0)
                {
                    newCoords.Add(geometry[0]);
                }
                else
                {
                    // Linear interpolation between vertices index-1 and index. With distances [0,
                    // 100, 300] and width 5, the coefficient is 75; sample 2 targets 150, which
                    // gives index 2 and a point a quarter of the way from vertex 1 to vertex 2.
                    double lon = (distansesCoef * i - distances[index - 1]) * (geometry[index].X - geometry[index - 1].X) / (distances[index] - distances[index - 1]) + geometry[index - 1].X;
                    double lat = (distansesCoef * i - distances[index - 1]) * (geometry[index].Y - geometry[index - 1].Y) / (distances[index] - distances[index - 1]) + geometry[index - 1].Y;
                    newCoords.Add(new PointF((float)lon, (float)lat));
                }
            }

            profileNodes.Clear();
            isAscent = false;
            isDescent = false;
            isFlat = false;

            minAltitude = Int32.MaxValue;
            maxAltitude = Int32.MinValue;
            averageAltitude = 0;
            allDistance = 0;
            // Sentinels: the first node sets firstAltitude, and every node overwrites
            // lastAltitude, so afterwards they hold the end altitudes.
            int firstAltitude = Int32.MinValue;
            int lastAltitude = Int32.MaxValue;

            // The returned list is walked by its own count and indexes newCoords, so it is
            // expected to have one value per resampled point.
            List<double> elevation = TopDataAccess.GetElevation(newCoords);
            if(elevation == null)
            {
                return false;
            }

            int count = elevation.Count;
            for (int i = 0; i < count; i++)
            {
                ProfileNode node = new ProfileNode();

                node.latitude = newCoords[i].Y;
                node.longitude = newCoords[i].X;

                node.altitude = (int)elevation[i];
                if (node.altitude < -1000)
                {
                    node.altitude = 0;
                }

                if (firstAltitude == Int32.MinValue) 
                {
                    firstAltitude = node.altitude;
                }

                lastAltitude = node.altitude;
                double nodeDistance;

                if (i == 0) 
                {
                    nodeDistance = 0;
                }
                else
                {
                    // Distances are measured again between the resampled points, so node distances
                    // follow the straight pieces between samples, not the original vertices.
                    nodeDistance = Calculations.GetIntervalLength(newCoords[i].X, newCoords[i].Y, newCoords[i - 1].X, newCoords[i - 1].Y);
                }
                allDistance += nodeDistance;

                node.distance = allDistance;
             
                averageAltitude += node.altitude;
                if (maxAltitude < node.altitude) 
                { 
                    maxAltitude = node.altitude; 
                }
                if (minAltitude > node.altitude) 
                { 
                    minAltitude = node.altitude; 
                }

                profileNodes.Add(node);
            }
            averageAltitude /= count;

            double height = lastAltitude - firstAltitude;
            // Overall slope, with 0.003 meaning 3 m of rise per km. For example, 200 m to 215 m
            // over 4000 m gives 0.00375, which counts as an ascent.
            if (height / allDistance > 0.003)
            {
                isAscent = true;
            }
            else
                if (height / allDistance < -0.003)
                {
                    isDescent = true;
                }
                else
                {
                    isFlat = true;
                }

            // Geometry carries no timestamps, so every time or speed axis is withdrawn and the
            // condition is forced back to distance/elevation.
            profileConditionAcces[1] = false;
            profileConditionAcces[2] = false;
            profileConditionAcces[4] = false;
            profileConditionAcces[3] = false;
            profileCondition = ProfileCondition.DISTANCE_ALTITUDE;

            return allDistance > 0;
        }

        /// <summary>
        /// Treats all segments as one sequence of points. It fills nodes with cumulative distance,
        /// hours since the first timestamp and per-segment speed, then sets the totals and which
        /// conditions have data.
        /// </summary>
        private void InitializeProfileNodes()
        {
            if (track == null) return;

            profileNodes.Clear();
            isAscent = false;
            isDescent = false;
            isFlat = false;

            minAltitude = Int32.MaxValue;
            maxAltitude = Int32.MinValue;
            averageAltitude = 0;
            allDistance = 0;
            int i = 0;
            int firstAltitude = Int32.MinValue;
            int lastAltitude = Int32.MaxValue;
            double minSpeed = 1e9;

            maxSpeed = 0;
            allTime = 0;
            DateTime firstTime = DateTime.MinValue;

            TrackPoint prevPoint = null;

            foreach (TrackSegment segment in track.TrackSegments)
            {
                foreach (TrackPoint point in segment.trackPoints)
                {
                    // The first point is its own predecessor, so its segment distance and speed
                    // come out as zero. prevPoint is carried across segment boundaries, so the gap
                    // between segments counts toward distance.
                    if(prevPoint == null)
                    {
                        prevPoint = point;
                    }
                    // The time origin is the first point that has a timestamp; points before it
                    // get time 0.
                    if (firstTime == DateTime.MinValue && point.timeStamp != DateTime.MinValue)
                        firstTime = point.timeStamp;

                    ProfileNode node = new ProfileNode();

                    node.latitude = -point.latitude;
                    node.longitude = point.longitude;

                    // A missing elevation (double.MinValue) or one below -1000 is plotted as 0 and
                    // counted in the altitude range.
                    node.altitude = (point.elevation == double.MinValue || (int)point.elevation < -1000) ? 0 : (int)point.elevation;

                    if (firstAltitude == Int32.MinValue) 
                    {
                        firstAltitude = node.altitude;
                    }

                    lastAltitude = node.altitude;
                    double nodeDistance = Calculations.GetIntervalLength(prevPoint.longitude, -prevPoint.latitude, point.longitude, -point.latitude);
                   
                    allDistance += nodeDistance;

                    node.distance = allDistance;

                    // Abs keeps time non-negative even if timestamps run backwards; allTime ends
                    // up as the largest value.
                    if(firstTime != DateTime.MinValue && point.timeStamp != DateTime.MinValue)
                    {
                        TimeSpan nodeTime = point.timeStamp - firstTime;
                        node.time = Math.Abs(nodeTime.TotalHours);
                    }
                    else
                    {
                        node.time = 0;
                    }

                    if (allTime < node.time)
                    {
                        allTime = node.time;
                    }

                    // Speed in km/h is metres times 0.001 over hours. A missing timestamp or a
                    // zero time gap gives speed 0 instead of a division by zero.
                    if (point.timeStamp != DateTime.MinValue && prevPoint.timeStamp != DateTime.MinValue)
                    {
                        double time = Math.Abs((point.timeStamp - prevPoint.timeStamp).TotalHours);
                        if (time != 0)
                        {
                            node.speed = (nodeDistance * 0.001) / time;
                            if (maxSpeed < node.speed)
                            {
                                maxSpeed = node.speed;
                            }
                            // The first node is left out of minSpeed because its speed is always
                            // the zero from its self-distance.
                            if ((minSpeed > node.speed) && (i != 0))
                            {
                                minSpeed = node.speed;
                            }
                        }
                        else
                        {
                            node.speed = 0;
                        }
                    }
                    else
                    {
                        node.speed = 0;
                    }

                    averageAltitude += node.altitude;
                    if (maxAltitude < node.altitude)
                    {
                        maxAltitude = node.altitude;
                    }
                    if (minAltitude > node.altitude)
                    {
                        minAltitude = node.altitude;
                    }

                    profileNodes.Add(node);

                    prevPoint = point;
                    i++;
                    
                }
            }
            // If no speed was measured, minSpeed falls back to 0. maxSpeed is kept above zero
            // because DrawGraph divides by it; with no timestamps at all it ends at 1e-10.
            if (minSpeed == 1e9) minSpeed = 0;
            maxSpeed = minSpeed + maxSpeed;
            if (maxSpeed <= 0) { maxSpeed = 1e-10; }
            // i counts every node, so this is the mean altitude over all track points.
            averageAltitude /= i;

            double height = lastAltitude - firstAltitude;
            if( height / allDistance > 0.003) 
            {
                isAscent = true;
            }
            else
                if (height / allDistance < -0.003)
                {
                    isDescent = true;
                }
                else
                {
                    isFlat = true;
                }

            // Every axis except distance/elevation needs timestamps. Distance/speed is included
            // because speed also needs time.
            if (allTime == 0)
            {
                profileConditionAcces[1] = false;
                profileConditionAcces[2] = false;
                profileConditionAcces[4] = false;
                profileConditionAcces[3] = false;
            }
            else
            {
                profileConditionAcces[1] = true;
                profileConditionAcces[2] = true;
                profileConditionAcces[4] = true;
                profileConditionAcces[3] = true;
            }
            // A condition that the new track cannot show falls back to distance/elevation.
            if (profileConditionAcces[(int)profileCondition] == false) 
            {
                profileCondition = ProfileCondition.DISTANCE_ALTITUDE;
            }
        }

        /// <summary>
        /// Renders the static part of the panel: the pad image, the plot frame, the graph and,
        /// optionally, the axis labels. With labels it leaves 40 px on the left and 30 px at the
        /// bottom for text; without labels it keeps only small margins.
        /// </summary>
        private void Draw(Graphics graphics)
        {
            SolidBrush backgroungBrush = new SolidBrush(Color.FromArgb(128, 224, 238, 255));

            graphics.DrawImage( Resources.ElevProf_Pad, 0, 0, controlRect.Width, controlRect.Height );

            Rectangle rect = new Rectangle();
            if (showLabels)
            {
                rect.X = 40;
                rect.Y = 10;
                rect.Width = controlRect.Width - rect.X - 5;
                rect.Height = controlRect.Height - rect.Y - 30;;
            }
            else
            {
                rect.X = 5;
                rect.Y = 5;
                rect.Width = controlRect.Width - 6;
                rect.Height = controlRect.Height - 15;
            }

            // A control too small for the plot draws only the pad, and profileRect keeps its
            // previous value.
            if (rect.Width <= 0 || rect.Height <= 0) 
            { 
                return;
            }

            if (showLabels)
            {
                graphics.DrawRectangle(new Pen(Color.Black), rect.X, rect.Y, rect.Width, rect.Height);
            }
            else
            {
                graphics.DrawRectangle(new Pen(Color.LightBlue), rect.X, rect.Y, rect.Width, rect.Height);
            }
            // Stored for DrawProfile, DrawLabel, CalculateSimpleCoordinates and the mouse code, so
            // it must be set before those run.
            profileRect = rect;
            DrawProfile(graphics);
            if(showLabels)
            {
                DrawLabel(graphics);
            }
        }

        /// <summary>
        /// Chooses the X unit and returns through coefficient the factor from metres or hours to
        /// that unit. Distances under 1000 small units use small units. Time uses days above 1000
        /// h, hours above 1 h, minutes above 1 min, and seconds otherwise; for example, 0.5 h gives
        /// minutes with a factor of 60, so the axis ends at 30.
        /// </summary>
        private string CalculateXMetrology(out double coefficient) 
        {
            if ((profileCondition == ProfileCondition.DISTANCE_ALTITUDE) 
                || (profileCondition == ProfileCondition.DISTANCE_SPEED)) 
            {
                if ( MeasureSystem.MetersToCurrentSmallUnits(allDistance) < 1000)
                {
                    coefficient = MeasureSystem.MetersToCurrentSmallUnits(1);
                    return MeasureSystem.CurrentMeasureUnit.minLengthUnitName;
                }
                else
                {
                    coefficient = MeasureSystem.MetersToCurrentLargeUnits(1);
                    return MeasureSystem.CurrentMeasureUnit.maxLengthUnitName;
                }
            }
            else 
            {
                if (allTime > 1000)
                {
                    coefficient = 1 / (double)(24);
                    return Resources.stringTimeDay;
                }
                else if (allTime > 1)
                {
                    coefficient = 1;
                    return Resources.stringTimeHour;
                }
                else if (allTime * 60 > 1)
                {
                    coefficient = 60;
                    return Resources.stringTimeMinute;
                }
                else
                {
                    coefficient = 60 * 60;
                    return Resources.stringTimeSecond;
                }
            }
        }

        /// <summary>
        /// Same pattern for the Y axis. Time/distance picks a length unit by total distance,
        /// altitudes always use small length units, and speeds convert from km/h.
        /// </summary>
        private string CalculateYMetrology(out double coefficient) 
        {
            if (profileCondition == ProfileCondition.TIME_DISTANCE) 
            {
                if ( MeasureSystem.MetersToCurrentSmallUnits(allDistance) < 1000)
                {
                    coefficient = MeasureSystem.MetersToCurrentSmallUnits(1);
                    return MeasureSystem.CurrentMeasureUnit.minLengthUnitName;
                }
                else
                {
                    coefficient = MeasureSystem.MetersToCurrentLargeUnits(1);
                    return MeasureSystem.CurrentMeasureUnit.maxLengthUnitName;
                }
            }
            else if ((profileCondition == ProfileCondition.DISTANCE_ALTITUDE) 
                        || (profileCondition == ProfileCondition.TIME_ALTITUDE))
            {
                coefficient = MeasureSystem.MetersToCurrentSmallUnits(1);
                return MeasureSystem.CurrentMeasureUnit.minLengthUnitName;
            }
            else
            {
                coefficient = MeasureSystem.KmHrToCurrentSpeedUnits(1);
                return MeasureSystem.CurrentMeasureUnit.speedUnitName;
            }
        }

        /// <summary>
        /// Returns the smallest value of 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10 and so on
        /// that is at least minLength; the three factors 2, 2.5 and 2 repeat that 1-2-5 pattern per
        /// decade. For example, 2.4 gives 5. Anything at or below 0.01 returns 0.01.
        /// </summary>
        private double CalculateStep(double minLength)
        {
            double step = 0.01;
            while (step < minLength)
            {
                step *= 2;
                if (step >= minLength)
                {
                    break;
                }
                
                step *= 2.5;
                if (step >= minLength)
                {
                    break;
                }

                step *= 2;
                if (step >= minLength)
                {
                    break;
                }
            }
            return step;
        }

        /// <summary>
        /// X ticks are at least 40 px apart. The displayed range is split into Width / 40 slots
        /// using integer division, and the step is rounded up to a 1-2-5 value. For example, a 200
        /// px plot spanning 12 km gives 2.4 and a step of 5.
        /// </summary>
        private double CalculateXDistanceStep(double k)
        {
            int minStepSize = 40;
            
            double minLength;
            if ((profileCondition == ProfileCondition.DISTANCE_ALTITUDE) || (profileCondition == ProfileCondition.DISTANCE_SPEED))
            {
                minLength = allDistance * k / (profileRect.Width / minStepSize);
            }
            else
            {
                minLength = allTime * k / (profileRect.Width / minStepSize );
            }
            return CalculateStep(minLength);
        }

        /// <summary>
        /// Y ticks are at least 20 px apart. Altitude uses the max minus min range, and speed uses
        /// the range from zero up to maxSpeed.
        /// </summary>
        private double CalculateYDistanceStep(double k)
        {
            int minStepSize = 20;
            double minLength;

            if (profileCondition == ProfileCondition.TIME_DISTANCE)
            {
                minLength = allDistance * k / (profileRect.Height / minStepSize );
            }
            else if ((profileCondition == ProfileCondition.DISTANCE_ALTITUDE) || (profileCondition == ProfileCondition.TIME_ALTITUDE))
            {
                minLength = (maxAltitude - minAltitude) * k / (profileRect.Height / minStepSize );
            }
            else
            {
                minLength = maxSpeed * k / (profileRect.Height / minStepSize);
            }
            return CalculateStep(minLength);
        }

        /// <summary>
        /// Draws axis ticks and values in display units, placed over the same inner band that
        /// DrawGraph uses (10% margin at top and bottom). The first X tick and the lowest Y row
        /// show the unit name instead of a number.
        /// </summary>
        private void DrawLabel( Graphics graphics )
        {
            Rectangle rect = new Rectangle(profileRect.X, profileRect.Y + profileRect.Height / 10, 
                                            profileRect.Width, profileRect.Height - profileRect.Height /5);

            if (rect.Width <= 0 || rect.Height <= 0) 
            { 
                return;
            }

            Font font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            SolidBrush brush = new SolidBrush(Color.Red);
            Pen pen = new Pen(Color.Black);

            double coefficient;
            string text = CalculateXMetrology(out coefficient);
            double xstep = CalculateXDistanceStep(coefficient);

            double xMaxText = 0;
            if ((profileCondition == ProfileCondition.DISTANCE_ALTITUDE) 
                || (profileCondition == ProfileCondition.DISTANCE_SPEED))
            {
                xMaxText = allDistance * coefficient;
            }
            else
            {
                xMaxText = allTime * coefficient;
            }

            // maxx is the right edge of the last X label drawn. A label is skipped if it would
            // start within 3 px of that edge or run past the control's right border.
            int maxx = rect.X;
            int maxright = controlRect.Width - 3;

            // With no distance or time, a nominal 0 to 100 axis in steps of 10 keeps the loop
            // finite.
            if (xMaxText == 0)
            {
                xMaxText = 100;
                xstep = 10;
            }

            for (double i = 0; i <= xMaxText; i += xstep)
            {
                // Ticks are spread over the full profileRect width, matching DrawGraph, which maps
                // the total onto the full graph width.
                int nodex = profileRect.X + (int)(profileRect.Width * i / xMaxText);

                if (i == 0)
                {
                    graphics.DrawString(text, font, brush, 
                                        nodex, profileRect.Y + profileRect.Height + 3);
                }
                else
                {
                    graphics.DrawLine(pen, nodex - 1, profileRect.Y + profileRect.Height + 3, 
                                            nodex - 1, profileRect.Y + profileRect.Height);
                    SizeF stringSize = graphics.MeasureString(i.ToString(), font);
                    nodex -= (int)(stringSize.Width / 2);
                    if (nodex >= maxx + 3 && nodex + (int)stringSize.Width <= maxright + 2)
                    {
                        graphics.DrawString(i.ToString(), font, brush, 
                                            nodex, profileRect.Y + profileRect.Height + 3);
                        maxx = nodex + (int)stringSize.Width;
                    }
                    
                }
            }

            text = CalculateYMetrology(out coefficient);
            double ystep = CalculateYDistanceStep(coefficient);

            double yMin = 0;
            double yMaxText = 0;
            if (profileCondition == ProfileCondition.TIME_DISTANCE)
            {
                yMaxText = allDistance * coefficient;
            }
            else
            {
                if ((profileCondition == ProfileCondition.DISTANCE_ALTITUDE) || (profileCondition == ProfileCondition.TIME_ALTITUDE))
                {
                    // Altitude limits are rounded to whole display units, so labels line up with
                    // the rounded min/max boxes.
                    yMaxText = Math.Floor(maxAltitude * coefficient + 0.5);
                    yMin = Math.Floor(minAltitude * coefficient + 0.5);
                }
                else
                {
                    yMaxText = Math.Floor(maxSpeed * coefficient + 0.5);
                }   
            }

            double eps = 0.0000001;
            double yMove = 0;
            
            // The first tick is the largest multiple of the step that is not above the minimum.
            // For example, yMin 123 with step 50 starts at 100.
            yMove = ystep * Math.Floor(yMin / ystep);

            // Values within eps of an end are snapped onto it, so a range that is one exact
            // multiple is seen as flat.
            if (yMaxText - yMove < eps && yMaxText - yMove > -eps) 
            {
                yMove = yMaxText;
            }
            else if (yMin - yMove < eps && yMin - yMove > -eps) 
            {
                yMove = yMin;
            }

            // Flat range: the unit name goes at the bottom and a single value label goes at the
            // vertical middle, where DrawGraph draws a flat line.
            if (yMaxText == yMove)
            {
                int nodey = rect.Y + rect.Height;

                graphics.DrawString(text, font, brush, 
                                        3, nodey);

                nodey = (rect.Top + rect.Bottom) / 2;
                graphics.DrawLine(pen, rect.X - 3, nodey + 1, rect.X, nodey + 1);

                SizeF stringSize = graphics.MeasureString(yMove.ToString(), font);

                nodey -= (int)(stringSize.Height / 2);

                graphics.DrawString(yMove.ToString(), font, brush, 3, nodey);
            }
            else
            {
                string tmp = null;
                for (; yMove <= yMaxText + eps; yMove += ystep)
                {
                    // 10000 means no unit row at this tick, so the overlap check below always
                    // passes. Ticks at or below yMin set it to the unit row, and their value is
                    // drawn only if it sits more than 20 px above that row.
                    int nodey = 10000;

                    if (yMove <= yMin)
                    {
                        nodey = rect.Y + rect.Height + 5;

                        graphics.DrawString(text, font, brush, 3, nodey);
                    }

                    int test;
                    if (yMaxText == yMin)
                    {
                        test = rect.Y + rect.Height / 2;
                    }
                    else
                    {
                        // Maps yMove linearly from yMin to yMaxText onto the band from bottom to
                        // top.
                        test = rect.Y + rect.Height - (int)(rect.Height * (yMove - yMin) / (yMaxText - yMin));
                    }
                    
                    string str;
                    
                    if(Math.Abs(yMove) >= 10000d)
                    {
                        str = ((int)yMove).ToString();
                    }
                    else
                    {
                        // Values under 10000 are truncated toward minus infinity to about four
                        // significant digits. For example, 123.456 gives a log10 whose integer
                        // part is 2, so k is 10 and the text is 123.4.
                        int digitQt = 3 - (int)(Math.Log10(Math.Abs(yMove)));
                        double k = Math.Pow(10, digitQt);

                        str = ( Math.Floor(yMove * k)/k ).ToString();
                    }
                  
                    if (test < nodey - 20)
                    {
                        
                        SizeF stringSize = graphics.MeasureString(yMove.ToString(), font);

                        test -= (int)(stringSize.Height / 2);

                        // Zero is printed directly because the truncation above takes the
                        // logarithm of its magnitude.
                        if(yMove == 0)
                        {
                            graphics.DrawString(yMove.ToString(), font, brush, 3, test);
                        }
                        else if(tmp != str)
                        {
                            graphics.DrawString(str, font, brush, 3, test);
                        }

                        test += (int)(stringSize.Height / 2);

                        // tmp holds the previous label text, so a tick that truncates to the same
                        // text as the one before gets neither label nor mark.
                        if (tmp != str) graphics.DrawLine(pen, rect.X - 3, test + 1, rect.X, test + 1);
                    }
                    tmp = str;
                }
            }
        }

        /// <summary>
        /// Plots every node into coordinates, reports the lowest and highest plotted values with
        /// their pixel positions through the ref arguments, reduces the points to one per pixel
        /// column, then fills the area under the curve and draws the outline. The local profileRect
        /// shadows the field and is the inner band with 10% margins at top and bottom.
        /// </summary>
        void DrawGraph(Graphics graphics, Rectangle rect, ref Point min, ref Point max, ref double minText, ref double maxText)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            
            Rectangle profileRect = new Rectangle(rect.X, rect.Y + rect.Height / 10, 
                                                rect.Width, rect.Height - rect.Height / 5);

            if (profileRect.Width <= 0 || profileRect.Height <= 0)
            {
                return;
            }
            
            PointF[] coord;
            // A single node is widened into a horizontal line across the plot, so it gets a second
            // slot.
            if (profileNodes.Count == 1)
            {
                coord = new PointF[2];
            }
            else if((profileCondition != ProfileCondition.DISTANCE_SPEED)
                    && (profileCondition != ProfileCondition.TIME_SPEED))
            {
                coord = new PointF[profileNodes.Count];
            }
            else
            {
                // Speed modes plot steps: each node contributes a point at the speed arriving at
                // it and a point at the speed leaving it, so n nodes give 2n-2 points. With 3
                // nodes the slots 0 to 3 hold speed1, speed1, speed2 and speed2.
                coord = new PointF[profileNodes.Count * 2 - 2];
            }

            int countNode = profileNodes.Count;
            for (int i = 0; i < countNode; i++)
            {
                float nodeX;
                if (profileCondition == ProfileCondition.DISTANCE_ALTITUDE || profileCondition == ProfileCondition.DISTANCE_SPEED)
                {
                    if(allDistance == 0)
                    {
                        nodeX = rect.X;
                    }
                    else
                    {
                        // X is proportional to cumulative distance, or to elapsed time in the time
                        // modes; with a zero total every node sits on the left edge.
                        nodeX = (float)(rect.X + rect.Width * profileNodes[i].distance / allDistance);
                    }
                }
                else
                {
                    if (allTime == 0)
                    {
                        nodeX = rect.X;
                    }
                    else
                    {
                        nodeX = (float)(rect.X + rect.Width * profileNodes[i].time / allTime);
                    }
                }
                float nodeY;
                if (profileCondition == ProfileCondition.TIME_DISTANCE)
                {
                    nodeY = (float)(profileRect.Y + (profileRect.Height - (profileRect.Height * profileNodes[i].distance / allDistance)));
                    coord[i] = new PointF(nodeX, nodeY);
                    if (minText > profileNodes[i].distance)
                    {
                        min.Y = (int)nodeY;
                        min.X = (int)nodeX;
                        minText = profileNodes[i].distance;
                    }
                    if (maxText < profileNodes[i].distance)
                    {
                        max.Y = (int)nodeY;
                        max.X = (int)nodeX;
                        maxText = profileNodes[i].distance;
                    }
                }
                else
                    if (profileCondition == ProfileCondition.DISTANCE_ALTITUDE || profileCondition == ProfileCondition.TIME_ALTITUDE)
                    {
                        // Equal altitude limits would divide by zero, so a flat profile is centred
                        // vertically.
                        if (maxAltitude == minAltitude)
                        {
                            nodeY = (rect.Bottom + rect.Top) / 2;
                        }
                        else
                        {
                            nodeY = profileRect.Y + (profileRect.Height - (profileRect.Height * (profileNodes[i].altitude - minAltitude) / (maxAltitude - minAltitude)));
                        }

                        coord[i] = new PointF(nodeX, nodeY);
                        if (minText > profileNodes[i].altitude)
                        {
                            min.Y = (int)nodeY;
                            min.X = (int)nodeX;
                            minText = profileNodes[i].altitude;
                        }
                        if (maxText < profileNodes[i].altitude)
                        {
                            max.Y = (int)nodeY;
                            max.X = (int)nodeX;
                            maxText = profileNodes[i].altitude;
                        }
                    }
                    else
                    {
                        // Node i carries the speed of the segment ending at it, so the first node
                        // has only a leaving point and the last node only an arriving one.
                        if (i != 0)
                        {
                            nodeY = (float)(profileRect.Y + (profileRect.Height - (profileRect.Height * profileNodes[i].speed / maxSpeed)));
                            coord[i*2-1] = new PointF(nodeX, nodeY);
                            if (minText > profileNodes[i].speed)
                            {
                                min.Y = (int)nodeY;
                                min.X = (int)nodeX;
                                minText = profileNodes[i].speed;
                            }
                            if (maxText < profileNodes[i].speed)
                            {
                                max.Y = (int)nodeY;
                                max.X = (int)nodeX;
                                maxText = profileNodes[i].speed;
                            }
                        }

                        if (i != countNode - 1)
                        {
                            nodeY = (float)(profileRect.Y + (profileRect.Height - (profileRect.Height * profileNodes[i + 1].speed / maxSpeed)));
                            coord[i * 2] = new PointF(nodeX, nodeY);
                            if (minText > profileNodes[i + 1].speed)
                            {
                                min.Y = (int)nodeY;
                                min.X = (int)nodeX;
                                minText = profileNodes[i + 1].speed;
                            }
                            if (maxText < profileNodes[i + 1].speed)
                            {
                                max.Y = (int)nodeY;
                                max.X = (int)nodeX;
                                maxText = profileNodes[i + 1].speed;
                            }
                        }
                    }
            }
            if (countNode == 1)
            {
               coord[1].X = rect.X + rect.Width;
               coord[1].Y = coord[0].Y; 
               countNode = 2;
            }

            if ((profileCondition != ProfileCondition.DISTANCE_SPEED) && (profileCondition != ProfileCondition.TIME_SPEED))
            {
                // The point count passed on has to match the slots actually filled, which is
                // countNode for line modes and 2n-2 for step modes.
                simpleData = CalculateSimpleCoordinates( coord, countNode);
            }
            else
            {
                simpleData = CalculateSimpleCoordinates( coord, countNode * 2 - 2);
            }
            // Each pixel column is filled from the plot bottom up to the curve in 20-px strokes of
            // alternating green, which produces horizontal bands.
            for (int i = 0; i < profileRect.Width - 1; i++)
            {
                float j = profileRect.Y + profileRect.Height -1;

                Brush sideBrush = brush1;
                for (; j >= simpleData[i].Y; j -= 20)
                {
                    float delta;
                    delta = Math.Min(20, j - simpleData[i].Y);
                    graphics.DrawLine(new Pen(sideBrush), simpleData[i].X, j, simpleData[i].X, j - delta);
                    if (sideBrush == brush1)
                    { 
                        sideBrush = brush2; 
                    }
                    else
                    { 
                        sideBrush = brush1; 
                    }
                }
            }
            
            graphics.DrawLines(new Pen(Color.FromArgb(252, 127, 34)), simpleData);
        }

        /// <summary>
        /// Returns one point per pixel column (Width - 1 of them), with Y at the highest point that
        /// falls in the column. Empty columns are filled afterwards. The field profileRect sets the
        /// column range, and each input X is turned into a column index relative to it.
        /// </summary>
        private PointF[] CalculateSimpleCoordinates(PointF[] coordinates, int count)
        {
            PointF[] resultCoord = new PointF[profileRect.Width - 1];

            PointF[] pointMax = new PointF[profileRect.Width - 1];
            PointF[] pointMin = new PointF[profileRect.Width - 1];
            PointF[] pointLine = new PointF[profileRect.Width - 1];

            for (int i = 0; i < profileRect.Width - 1; i++)
            {
                // Starting Y at the plot bottom marks a column as empty; a column whose highest
                // point lies exactly on the bottom counts as empty too.
                resultCoord[i].Y = profileRect.Y + profileRect.Height;
                resultCoord[i].X = profileRect.X + i + 1;

                // -1 marks no point yet. pointMin keeps the first point that fell in the column,
                // and pointLine keeps the last one.
                pointMin[i].Y = -1;
                pointMin[i].X = profileRect.X + i + 1;
                pointLine[i].Y = -1;
                pointLine[i].X = profileRect.X + i + 1;
                
            }

            for (int i = 0; i < count; i++)
            {
                int x = (int)(coordinates[i].X - 1 - profileRect.X);
                // Screen Y grows downward, so the smallest Y is the highest value in the column.
                if (resultCoord[x].Y > coordinates[i].Y)
                { 
                    resultCoord[x].Y = coordinates[i].Y; 
                }

                if (pointMin[x].Y == -1)
                {
                    pointMin[x].Y = coordinates[i].Y;
                    pointMin[x].X = coordinates[i].X;
                }

                pointLine[x].Y = coordinates[i].Y;
                pointLine[x].X = coordinates[i].X;
            }

            
            // Only interior columns are filled; the first and last columns keep whatever the
            // points gave them.
            for (int i = 1; i < profileRect.Width - 2; i++)
            {
                if ((profileCondition == ProfileCondition.DISTANCE_SPEED) || (profileCondition == ProfileCondition.TIME_SPEED) )
                {
                    // Step modes copy the Y of the next column that has a point, keeping speed
                    // flat across the gap.
                    if (resultCoord[i].Y == profileRect.Y + profileRect.Height)
                    {
                        int nextField = i + 1;
                        for (; (pointMin[nextField].Y == -1) && (nextField < profileRect.Width - 2); nextField++)
                        { };

                        resultCoord[i].Y = pointMin[nextField].Y;
                        
                    }
                }
                else
                if (resultCoord[i].Y == profileRect.Y + profileRect.Height)
                {
                    int nextField = i + 1;
                    for (; (pointMin[nextField].Y == -1) && (nextField < profileRect.Width - 2); nextField++)
                    { };

                    int beforeField = i - 1;
                    for (; (pointLine[beforeField].Y == -1) && (beforeField > 0); beforeField--)
                    { };
                    
                    // Other modes interpolate linearly from the last point of the previous filled
                    // column to the first point of the next one, along the column's X.
                    resultCoord[i].Y = (i + profileRect.X + 1 - pointLine[beforeField].X) * (pointMin[nextField].Y - pointLine[beforeField].Y)
                                        / (pointMin[nextField].X - pointLine[beforeField].X) + pointLine[beforeField].Y;
                }
            }

            return resultCoord;
        }

        /// <summary>
        /// Builds a min/max label bitmap with the number followed by the unit, right-aligned. The
        /// box image is stretched wider when the text plus 10 px does not fit.
        /// </summary>
        private Bitmap DrawTextBox(string number, string metrology)
        {
            Bitmap textBox = new Bitmap(Resources.TextBox_min_max);

            Graphics graphics = Graphics.FromImage(textBox);

            SolidBrush brush = new SolidBrush(Color.Black);
            Font font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            int textLength;

            SizeF stringSize = graphics.MeasureString(number+metrology, font);
            
            textLength = (int)stringSize.Width;
            if (textBox.Width < textLength + 10)
            {
                // The Bitmap(Image, Size) constructor scales the box artwork to the new width, and
                // drawing continues on the new bitmap.
                textBox = new Bitmap(textBox, new Size(textLength + 10, textBox.Height));
                graphics = Graphics.FromImage(textBox);
            }

            Font fontMetr = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            SizeF metrLength = graphics.MeasureString(metrology, fontMetr);

            textLength = (int)(metrLength.Width) + 2;
            
            // The unit sits 2 px in from the right edge, and the number ends just left of it,
            // overlapping by 2 px.
            graphics.DrawString(metrology, fontMetr, brush, new PointF(textBox.Width - textLength, 0));
            graphics.DrawString(number, font, brush, new PointF(textBox.Width - textLength - graphics.MeasureString(number, font).Width + 2, 0));

            return textBox;
        }

        /// <summary>
        /// Draws the minimum box (box0) and maximum box (box1) with their bottom edges at the
        /// extreme points. Values are converted to display units and rounded to whole numbers, and
        /// each box is kept 5 px below the top and inside the right edge.
        /// </summary>
        private void DrawTextBoxes(Graphics graphics, Rectangle rect, Point box0Point, Point box1Point, double box0Text, double box1Text)
        {
            Bitmap textBox = new Bitmap(Resources.TextBox_min_max);
            box0Point.Y -= textBox.Height;
            box1Point.Y -= textBox.Height;

            string text;

            double coefficient;
            text = CalculateYMetrology(out coefficient);
            box0Text = Math.Floor(box0Text * coefficient + 0.5);
            box1Text = Math.Floor(box1Text * coefficient + 0.5);

            textBox = DrawTextBox(((int)box0Text).ToString(), text);

            if (box0Point.Y < rect.Top + 5) 
            { 
                box0Point.Y = rect.Top + 5; 
            }
            if (box0Point.X > rect.Right - textBox.Width)
            { 
                box0Point.X = rect.Right - textBox.Width; 
            }
            graphics.DrawImage(textBox, box0Point.X, box0Point.Y, textBox.Width, textBox.Height);

            textBox = DrawTextBox(((int)box1Text).ToString(), text);

            if (box1Point.Y < rect.Top + 5) 
            { 
                box1Point.Y = rect.Top + 5; 
            }
            if (box1Point.X > rect.Right - textBox.Width) 
            { 
                box1Point.X = rect.Right - textBox.Width; 
            }

            graphics.DrawImage(textBox, box1Point.X, box1Point.Y, textBox.Width,textBox.Height);
        }

        /// <summary>
        /// The graph is inset 1 px so it does not paint over the frame. The extreme values start at
        /// the opposite ends of the double range, so the first plotted value replaces both.
        /// </summary>
        private void DrawProfile(Graphics graphics)
        {
            Rectangle rect = new Rectangle(profileRect.X + 1, profileRect.Y + 1,
                                            profileRect.Width - 2, profileRect.Height - 2);
            
            Point box0Point = new Point(-10000, -10000);
            Point box1Point = new Point(10000, 10000);

            double box0Text = double.MaxValue;
            double box1Text = double.MinValue;

            DrawGraph(graphics, rect, ref box0Point, ref box1Point, ref box0Text, ref box1Text);

            if(showLabels)
            {
                DrawTextBoxes(graphics, rect, box0Point, box1Point, box0Text, box1Text);
            }
        }

        /// <summary>
        /// Draws the panel onto the map. The cached static bitmap is rebuilt only when changeImage
        /// is set, even while the panel is hidden, so it is current when shown again. The hover
        /// cursor is then drawn on a fresh copy.
        /// </summary>
        protected override void Paint()
        {
            if (controlRect.Width == 0 || controlRect.Height == 0) { return; }

            if (changeImage == true)
            {
                if (backgroundImage != null) 
                { 
                    backgroundImage.Dispose(); 
                }
                backgroundImage = new Bitmap(controlRect.Width, controlRect.Height);
                Graphics graphics = Graphics.FromImage(backgroundImage);
                
                Draw(graphics);
                graphics.Dispose();
                changeImage = false;
            }

            if (!Visible) 
            { 
                return; 
            }

            // The map draws the image after this handler returns, so the last one is released only now.
            if (image != null)
                image.Dispose();
            image = new Bitmap(backgroundImage);

            Graphics newGraph = Graphics.FromImage(image);

            if (IsMouseOverControl())
            {
                Point point = mainMapView.PointToClient(Cursor.Position);
                // The cursor is drawn only while the mouse is strictly inside the plot's
                // horizontal span.
                if (point.X > controlRect.X + profileRect.Left && point.X < controlRect.X + profileRect.Right)
                {
                    // The map X turns into an index into simpleData, whose column i sits at
                    // profileRect.X + i + 1. For example, control X 600, plot X 40 and cursor 650
                    // give index 9.
                    int selectedCoord = point.X - controlRect.X - profileRect.X -1;
                    if (selectedCoord < 0) selectedCoord = 0;
                    float graphCoord = simpleData[selectedCoord].Y;

                    newGraph.DrawLine(new Pen(Color.FromArgb(252, 127, 34)), point.X - controlRect.X, profileRect.Top + 1,
                                        point.X - controlRect.X, profileRect.Bottom - 1);

                    // The dot sits on the curve's Y for that column, ringed in black.
                    newGraph.FillEllipse(new SolidBrush(Color.FromArgb(252, 127, 34)), point.X - controlRect.X - 3, graphCoord - 3, 6, 6);
                    newGraph.DrawEllipse(new Pen(Color.FromArgb(0, 0, 0)), point.X - controlRect.X - 3, graphCoord - 3, 6, 6);

                }
            }
            newGraph.Dispose();

            mainMapView.MapView.DrawImage(image, controlRect);
        }

        /// <summary>
        /// Keeps the panel bottom-right after the map resizes. A geometry profile is resampled
        /// again because its sample count follows the control width; track nodes do not depend on
        /// size.
        /// </summary>
        protected override void OnResize(object sender, EventArgs e)
        {
            controlRect.X = mainMapView.Width - controlRect.Width;
            controlRect.Y = mainMapView.Height - controlRect.Height - 30;

            if(track == null && geometry != null)
            {
                InitializeProfileNodesByGeometry();
            }

            mainMapView.MapView.DrawMap(true);
        }

        /// <summary>
        /// Turns a mouse X into the longitude and map Y of the nearest node at or after that
        /// position along the current X axis. Returns (-1000, -1000) when the mouse is outside the
        /// plot span or there are no nodes.
        /// </summary>
        private PointF CalculateCoordinates(MouseEventArgs e)
        {
            PointF res = new PointF(-1000, -1000);
            bool test = (profileCondition == ProfileCondition.DISTANCE_ALTITUDE || profileCondition == ProfileCondition.DISTANCE_SPEED);
            // The fraction of the plot width, relative to the map view since e comes from the
            // map's mouse events, scaled to distance or time.
            double minDist = ((double)(e.X - controlRect.X - profileRect.X)) / ((double)profileRect.Width);
            if (test)
                {
                    minDist *= allDistance;
                    if (minDist < 0 || minDist > allDistance) return res;
                }
            else
                {
                    minDist *= allTime;
                    if (minDist < 0 || minDist > allTime) return res;
            }

            int left = 0;
            int right = profileNodes.Count - 1;
            // Lower-bound binary search for the first node whose distance or time is not below the
            // target. When left equals average, only left and right remain and left is already
            // below the target, so the answer is right. For example, [0, 50, 120, 200] with target
            // 100 gives the node at 120.
            while (left < right)
            {
                int average = (right + left) / 2;
                if ((test && minDist <= profileNodes[average].distance) ||
                    ((!test) && minDist <= profileNodes[average].time))
                {
                    right = average;
                }
                else
                {
                    if (left == average)
                    {
                        left = right;
                    }
                    else
                    {
                        left = average;
                    }
                }
            }

            // With no nodes, right starts at -1, so this returns the sentinel.
            if (left < 0 || right < 0)
            {
                res.X = -1000;
                res.Y = -1000;
                return res;
            }

            int resIndex;

            if (left != right)
            {
                if ((test && Math.Abs(minDist - profileNodes[left].distance) < Math.Abs(minDist - profileNodes[right].distance)) ||
                    ((!test) && Math.Abs(minDist - profileNodes[left].time) < Math.Abs(minDist - profileNodes[right].time)))
                    resIndex = left;
                else
                    resIndex = right;
            }
            else
                resIndex = right;


            res.X = (float)profileNodes[resIndex].longitude;
            res.Y = (float)profileNodes[resIndex].latitude;

            return res;
        }

        /// <summary>
        /// While the panel or its menu is active and no playback is running, the map's profile
        /// pointer follows the node under the mouse. Dragging with the left button also recenters
        /// the map when the pointer is hidden.
        /// </summary>
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.isVisible) { return; }

            if (MainFrame2007.Instance.MainWindowControl.TrackManager.IsPlaying == true)
            {
                return;
            }

            if (IsMouseOverControl() || (contextMenu != null && contextMenu.Visible == true))
            {

                PointF pos = CalculateCoordinates(e);

                if (pos.X > -1000 && pos.Y > -1000)
                {
                    MPoint point = new MPoint(pos.X, pos.Y);
                    mainMapView.MapView.Profile_Pointer.Position = point;

                    mainMapView.MapView.DrawMap(true);

                    if (e.Button == MouseButtons.Left && mainMapView.MapView.Profile_Pointer.IsVisible == false)
                    {
                        MPoint pnt = new MPoint(pos.X, pos.Y);
                        mainMapView.GoToWithTiltAngleKeep(pnt);
                    }
                }
                // Each move over the panel restarts the 5-second countdown to auto-hide.
                timer.Stop();
                timer.Start();
            }
        }

        /// <summary>
        /// Right click builds a new context menu listing only the conditions the current data
        /// allows, with the current one checked. Left click recenters the map on the node under the
        /// mouse and moves the pointer there, unless a track is playing.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (!IsMouseOverControl())
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                contextMenu = new ContextMenuStrip();
                contextMenu.Size = new Size(100, 25);

                Full_Screen = new ToolStripMenuItem(Resources.stringProfileFullScreen, null, this.Full_Screen_Click);

                Distance_Elevation = new ToolStripMenuItem(Resources.stringCommonDistance + "/" + Resources.stringCommonElevation, null, this.Distance_Elevation_Click);
                Distance_Elevation.Checked = (Condition == ProfileCondition.DISTANCE_ALTITUDE) ? true : false;
                Distance_Speed = new ToolStripMenuItem(Resources.stringCommonDistance + "/" + Resources.stringCommonSpeed, null, this.Distance_Speed_Click);
                
                Time_Elevation = new ToolStripMenuItem(Resources.stringCommonTime + "/" + Resources.stringCommonElevation, null, this.Time_Elevation_Click);
                Time_Speed = new ToolStripMenuItem(Resources.stringCommonTime + "/" + Resources.stringCommonSpeed, null, this.Time_Speed_Click);
                Time_Distance = new ToolStripMenuItem(Resources.stringCommonTime + "/" + Resources.stringCommonDistance, null, this.Time_Distance_Click);

                
                toolStripSeparator = new ToolStripSeparator();

                Show_Labels = new ToolStripMenuItem(Resources.stringProfileShowLabels, null, this.Show_Labels_Click);


                contextMenu.Items.Add(Full_Screen);
                contextMenu.Items.Add(Distance_Elevation);
                // Indexes 1 to 4 match the ProfileCondition values of the items added here.
                if (profileConditionAcces[1])
                {
                    contextMenu.Items.Add(Distance_Speed);
                    Distance_Speed.Checked = (Condition == ProfileCondition.DISTANCE_SPEED) ? true : false;
                }

                if (profileConditionAcces[2])
                {
                    contextMenu.Items.Add(Time_Elevation);
                    Time_Elevation.Checked = (Condition == ProfileCondition.TIME_ALTITUDE) ? true : false;
                }

                if (profileConditionAcces[3])
                {
                    contextMenu.Items.Add(Time_Speed);
                    Time_Speed.Checked = (Condition == ProfileCondition.TIME_SPEED) ? true : false;
                }

                if (profileConditionAcces[4])
                {
                    contextMenu.Items.Add(Time_Distance);
                    Time_Distance.Checked = (Condition == ProfileCondition.TIME_DISTANCE) ? true : false;
                }

                contextMenu.Items.Add(toolStripSeparator);
                contextMenu.Items.Add(Show_Labels);
                Show_Labels.Checked = showLabels;

                // The menu opens at the cursor position in map-view coordinates.
                Point point = mainMapView.PointToClient(Cursor.Position);
                contextMenu.Show(mainMapView, point.X, point.Y);
            }
            if (e.Button == MouseButtons.Left)
            {
                if (MainFrame2007.Instance.MainWindowControl.TrackManager.IsPlaying == true)
                {
                    return;
                }
                
                PointF pos = CalculateCoordinates(e);

                if (pos.X > -1000 && pos.Y > -1000)
                {
                    MPoint mpoint = new MPoint(pos.X, pos.Y);
                    mainMapView.GoToWithTiltAngleKeep(mpoint);
                    mainMapView.MapView.Profile_Pointer.Position = new MPoint(pos.X, pos.Y);
                    mainMapView.MapView.DrawMap(true);
                }
            }
        }

        /// <summary>
        /// Collapses the panel to its retracted form, then opens a modal ProfileDetails dialog for
        /// the same track or geometry and disposes it once closed.
        /// </summary>
        private void Full_Screen_Click(object sender, EventArgs e)
        {
            contextMenu.Visible = false;
            contextMenu.Hide();
            Visible = false;
            retractedProfile.Visible = true;
            mainMapView.MapView.DrawMap(true);
            timer.Stop();

            MapSend.MapControls.ProfileDetails profileDetails = new ProfileDetails();
            if (Track != null) 
            { 
                profileDetails.Track = Track; 
            }
            if (geometry != null) 
            { 
                profileDetails.SetGeometry(geometry, userObjectDesc); 
            }
            profileDetails.ShowDialog();
            profileDetails.Dispose();
        }

        /// <summary>
        /// Condition only marks the bitmap dirty; DrawMap makes the map call Paint, which redraws
        /// it.
        /// </summary>
        private void Distance_Elevation_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.DISTANCE_ALTITUDE;
            mainMapView.MapView.DrawMap(true);
        }

        private void Distance_Speed_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.DISTANCE_SPEED;
            mainMapView.MapView.DrawMap(true);
        }

        private void Time_Elevation_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.TIME_ALTITUDE;
            mainMapView.MapView.DrawMap(true);
        }

        private void Time_Speed_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.TIME_SPEED;
            mainMapView.MapView.DrawMap(true);
        }

        private void Time_Distance_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.TIME_DISTANCE;
            mainMapView.MapView.DrawMap(true);
        }

        /// <summary>
        /// ShowLabels also only marks the bitmap dirty, so the map redraw is needed for the change
        /// to appear.
        /// </summary>
        private void Show_Labels_Click(object sender, EventArgs e)
        {
            ShowLabels = !showLabels;
            mainMapView.MapView.DrawMap(true);
        }

    }
}
