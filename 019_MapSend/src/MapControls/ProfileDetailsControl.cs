/*
 * Plots the profile of a track or a polyline inside a WinForms control as a striped area chart.
 * The chart can show elevation, speed or distance against distance or time. The Track setter and
 * SetGeometry fill profileNodes at full resolution. A 50 ms timer calls Paint, which rebuilds a
 * cached background only when changeBackgroundImage is set. The rebuild runs Draw, DrawProfile,
 * DrawGraph, CalculateIntermediatePoints, CalculateIntermediateNodes and CalculateStartAndStep in
 * turn, resampling the visible window to one node per pixel column and collecting min/max
 * statistics. Mouse drags, the wheel and keys only set selectRect, moving or scaling, which the
 * next rebuild consumes. PrintPage renders the same chart plus a statistics table onto a page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using MapEngine;
using System.Drawing.Printing;
using UserObjectsBase;

namespace MapSend.MapControls
{
    /// <summary>
    /// Inherits PrintableControl so the chart can also be rendered onto printed or previewed pages
    /// through PrintPage, besides being painted on screen.
    /// </summary>
    public class ProfileDetailsControl : PrintableControl
    {
        private const double EarthAverRadius = 6370000;
        private const double Pi = 3.14159265358979;
        /// <summary>
        /// Factor that converts degrees to radians.
        /// </summary>
        private const double Pi180 = Pi / 180;
        /// <summary>
        /// One sample of the profile. Distance accumulates from the first sample and is treated as
        /// metres by the unit conversions. Time is in hours since the first timestamped point.
        /// Speed is derived from the distance and time to the previous sample.
        /// </summary>
        public struct ProfileNode
        {
            public double longitude;
            public double latitude;
            public double distance;
            public double elevation;
            public double speed;
            public double time;
        }
        /// <summary>
        /// Each name is the horizontal axis followed by the vertical axis. The DISTANCE_* values
        /// put distance on X, and the rest put time on X. The numeric value of each member indexes
        /// profileConditionAccess.
        /// </summary>
        public enum ProfileCondition
        {
            DISTANCE_ELEVATION,
            DISTANCE_SPEED,
            TIME_ELEVATION,
            TIME_SPEED,
            TIME_DISTANCE
        }
        /// <summary>
        /// Select is active between a left-button press that starts a drag selection and the
        /// following mouse-up.
        /// </summary>
        public enum Mode
        {
            Normal, Select
        }

        /// <summary>
        /// Receives the resampled node under the cursor, or a node whose time is -1 when no point
        /// is inspected.
        /// </summary>
        public delegate void InspectedPointChangedEventHandler(ProfileNode point);
        /// <summary>
        /// Receives the statistics of the visible window after each background rebuild.
        /// </summary>
        public delegate void InspectedSectionChangedEventHandler(double averageElevation, double minElevation, double maxElevation, double minDistance, double maxDistance, double minSpeed, double maxSpeed, double minTime, double maxTime);

        private IContainer components;
        /// <summary>
        /// Ticks every 50 ms (set in InitializeComponent) and drives all on-screen drawing through
        /// Paint.
        /// </summary>
        private System.Windows.Forms.Timer drawTimer;

        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem Distance_Elevation;
        private ToolStripMenuItem Distance_Speed;
        private ToolStripMenuItem Time_Elevation;
        private ToolStripMenuItem Time_Speed;
        private ToolStripMenuItem Time_Distance;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem Show_Labels;

        /// <summary>
        /// These statistics describe the visible window, not the whole profile.
        /// CalculateIntermediateNodes recomputes them on every background rebuild, and they are
        /// reported through InspectedSectionChanged and printed by PrintPage.
        /// </summary>
        private double averageElevation = 0;
        private double minElevation = 0;
        private double maxElevation = 0;
        private double minDistance = 0;
        private double maxDistance = 0;
        private double minSpeed = 0;
        private double maxSpeed = 0;
        private double minTime = 0;
        private double maxTime = 0;

        /// <summary>
        /// Slope class of the visible window, set from the start-to-end elevation change divided by
        /// the distance span.
        /// </summary>
        private bool isAscent = false;
        private bool isDescent = false;
        private bool isFlat = false;

        private Track track = null;
        /// <summary>
        /// Full-resolution samples of the current track or geometry. Drawing and painting need at
        /// least two of them.
        /// </summary>
        private List<ProfileNode> profileNodes = new List<ProfileNode>();
        /// <summary>
        /// Polyline last accepted by SetGeometry. It is null while the profile comes from a track.
        /// </summary>
        private List<PointF> geometry;
        /// <summary>
        /// Screen points of the curve, one per pixel column of the plot. Paint reads the Y of the
        /// column under the cursor to place the marker.
        /// </summary>
        private Point[] intermediatePoints = null;
        /// <summary>
        /// Resampled nodes of the visible window, one per pixel column. An empty array means no
        /// window has been chosen yet, and CalculateStartAndStep then takes the whole profile.
        /// FullExtent and the Track setter reset it this way.
        /// </summary>
        private ProfileNode[] intermediateNodes = new ProfileNode[0];
        private ProfileCondition profileCondition = ProfileCondition.DISTANCE_ELEVATION;

        /// <summary>
        /// Frame of the plot inside the control. Draw sets it from the size of the target surface,
        /// so printing also changes it.
        /// </summary>
        private Rectangle profileRect = new Rectangle();

        /// <summary>
        /// The two brushes alternate in 20-pixel bands when DrawGraph fills the area under the
        /// curve.
        /// </summary>
        private SolidBrush brush1 = new SolidBrush(Color.FromArgb(101, 144, 101));    
        private SolidBrush brush2 = new SolidBrush(Color.FromArgb(67, 97, 67));
        /// <summary>
        /// Cached rendering of frame, curve and labels. Paint copies it each tick and draws the
        /// cursor or selection over the copy.
        /// </summary>
        private Bitmap backgroundImage = null;

        private bool showLabels = true;

        /// <summary>
        /// One flag per ProfileCondition value. A false flag hides that choice in the context menu.
        /// CalculateIntermediateNodes rewrites entries 1 to 4, and entry 0 is only set here by the
        /// constructor.
        /// </summary>
        private bool[] profileConditionAccess = new bool[5];

        /// <summary>
        /// Every condition starts enabled until the first rebuild has measured whether the data has
        /// any time spread.
        /// </summary>
        public ProfileDetailsControl()
        {
            InitializeComponent();
            
            for (int index = 0; index < 5; index++)
                profileConditionAccess[index] = true;
            
            if (!drawTimer.Enabled)
                drawTimer.Start();
        }
        
        /// <summary>
        /// Dirty flag. While it is false, Paint reuses backgroundImage. While it is true, the next
        /// Paint recomputes the window and statistics, and raises InspectedSectionChanged.
        /// </summary>
        private bool changeBackgroundImage = true;
        /// <summary>
        /// While a pan or zoom key is held, moving or scaling is nonzero and the window must shift
        /// on every tick, so the background is rebuilt each time. Otherwise only the cursor overlay
        /// is redrawn.
        /// </summary>
        private void drawTimer_Tick(object sender, EventArgs e)
        {
            if (moving != 0 || scaling != 0)
                changeBackgroundImage = true;
            Paint();
        }

        /// <summary>
        /// Normal shows the cursor marker, and Select shows the rubber-band rectangle.
        /// </summary>
        private Mode currentMode = Mode.Normal;
        /// <summary>
        /// X stays at the press position and Width is signed, so dragging left gives a negative
        /// width. A nonzero width left after mouse-up is applied as a zoom by CalculateStartAndStep
        /// and then cleared.
        /// </summary>
        private Rectangle selectRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Pan direction held by the arrow keys: -1, 0 or +1. Each rebuild shifts the window by 5 %
        /// per unit.
        /// </summary>
        private int moving = 0;
        /// <summary>
        /// Zoom request: +1 zooms in, -1 zooms out, 0 does nothing. Each rebuild applies one 20 %
        /// step.
        /// </summary>
        private int scaling = 0;

        /// <summary>
        /// Assigning a track drops any geometry and any zoomed window, then rebuilds profileNodes
        /// from the track points.
        /// </summary>
        public Track Track
        {
            get
            {
                return track;
            }
            // A null value only clears geometry and the window. InitializeProfileNodes returns
            // early and leaves the old nodes in place.
            set
            {
                track = value;
                geometry = null;
                intermediateNodes = new ProfileNode[0];
                InitializeProfileNodes();
                changeBackgroundImage = true;
            }
        }
        /// <summary>
        /// Returns false when the elevation lookup for the given vertices returns fewer than two
        /// values, or when every value is below -1000 (no usable elevation). Vertices identical to
        /// the current geometry return true and keep the nodes and the zoomed window. Any other
        /// geometry replaces the track and is resampled by InitializeProfileNodesByGeometry.
        /// </summary>
        public bool SetGeometry(List<PointF> coords, UserObjectDesc objectDesc)
        {
            // This lookup on the raw vertices only checks that elevation data exists. The nodes
            // themselves come from a second lookup on the resampled points.
            List<double> elevation = TopDataAccess.GetElevation(coords);
            if (elevation == null || elevation.Count < 2)
                return false;

            int count = elevation.Count;
            bool topAvailable = false;
            for (int point = 0; point < count; point++)
            {
                if (elevation[point] >= -1000)
                {
                    topAvailable = true;
                    break;
                }
            }
            if (!topAvailable)
                return false;

            // sameGeometry ends up true only when coords match the current geometry point for
            // point. In that case the existing nodes are kept.
            bool sameGeometry = false;
            if (geometry != null)
            {
                if(geometry.Count == coords.Count)
                {
                    sameGeometry = true;
                    for (int index = 0; index < geometry.Count; index++)
                    {
                        if(geometry[index].X == coords[index].X && geometry[index].Y == coords[index].Y)
                            continue;
                        else
                        {
                            sameGeometry = false;
                            break;
                        }
                    }
                }
            }

            // A geometry whose nodes cannot be built is discarded again, so geometry never stays
            // set without matching nodes.
            if (coords != null && !sameGeometry)
            {
                geometry = coords;
                track = null;
                if (!InitializeProfileNodesByGeometry())
                {
                    geometry = null;
                    return false;
                }
                changeBackgroundImage = true;
            }
            return true;
        }
        /// <summary>
        /// Switching labels changes the plot margins in Draw, so the background has to be rebuilt.
        /// </summary>
        public bool ShowLabels
        {
            get
            {
                return showLabels;
            }
            set
            {
                if (showLabels != value)
                {
                    changeBackgroundImage = true;
                    showLabels = value;
                }
            }
        }
        /// <summary>
        /// Returns the array itself, so a caller can read or change the flags in place.
        /// </summary>
        public bool[] ProfileConditionAccess
        {
            get
            {
                return profileConditionAccess;
            }
        }
        /// <summary>
        /// Setting the same value again does nothing. A new value takes effect on the next rebuild.
        /// </summary>
        public ProfileCondition Condition
        {
            get
            {
                return profileCondition;
            }
            set
            {
                if (profileCondition != value)
                {
                    changeBackgroundImage = true;
                    profileCondition = value;
                }
            }
        }


        /// <summary>
        /// Resamples the polyline to Width points evenly spaced along its length, then asks
        /// TopDataAccess for their elevations. Cumulative vertex distances come first. Each sample
        /// i lies at step*i along the path and is interpolated on the segment that contains it.
        /// Example: distances 0, 100 and 300 with Width 4 give step 100. Sample 1 lands exactly on
        /// vertex 1. Sample 2 at 200 lies halfway along the segment from 100 to 300. Nodes built
        /// here carry no time or speed.
        /// </summary>
        private bool InitializeProfileNodesByGeometry()
        {
            if (geometry == null)
                return false;

            List<PointF> coords = new List<PointF>();
            List<float> distances = new List<float>();
            distances.Add(0);
            float currDistance = 0;
            for (int geom = 1; geom < geometry.Count; geom++)
            {
                // Each entry is the path length from the first vertex to vertex geom.
                distances.Add((float)Calculations.GetIntervalLength(geometry[geom].X, geometry[geom].Y, geometry[geom - 1].X, geometry[geom - 1].Y) + currDistance);
                currDistance = distances[geom];
            }

            // Dividing by Width-1 puts the first sample at the start and the last sample at the
            // end of the path.
            double step = currDistance / (Width - 1);
            for (int i = 0; i < Width; i++)
            {
                int geom = 0;
                // Finds the first vertex whose cumulative distance reaches the sample. The loop
                // stops at the last index, so samples beyond it still use the final segment.
                for (; geom < distances.Count - 1; geom++)
                {
                    if (step * i <= distances[geom])
                    {
                        break;
                    }
                }

                // Index 0 happens only for a sample at distance 0, which is the first vertex
                // itself.
                if (geom == 0)
                    coords.Add(geometry[0]);
                else
                {
                    // Linear interpolation: the fraction of the segment already covered, times the
                    // segment's coordinate difference, added to the segment's start.
                    double x = (step * i - distances[geom - 1]) * (geometry[geom].X - geometry[geom-1].X) / (distances[geom] - distances[geom-1]) + geometry[geom - 1].X;
                    double y = (step * i - distances[geom - 1]) * (geometry[geom].Y - geometry[geom - 1].Y) / (distances[geom] - distances[geom - 1]) + geometry[geom - 1].Y;
                    coords.Add(new PointF((float)x, (float)y));
                }
            }

            // Node distances are measured again along the resampled points instead of reusing the
            // vertex distances.
            profileNodes.Clear();
            List<double> elevation = TopDataAccess.GetElevation(coords);
            if (elevation == null)
                return false;
            int amount = elevation.Count;
            for (int point = 0; point < amount; point++)
            {
                ProfileNode node = new ProfileNode();
                node.latitude = coords[point].Y;
                node.longitude = coords[point].X;
                // Elevation is truncated to a whole number. Values below -1000 are treated as
                // missing and plotted as 0.
                node.elevation = (int)elevation[point];
                if (node.elevation < -1000)
                    node.elevation = 0;
                node.distance = 0.0;
                if (point > 0)
                    node.distance = profileNodes[profileNodes.Count - 1].distance +
                        Calculations.GetIntervalLength(coords[point].X, coords[point].Y, coords[point - 1].X, coords[point - 1].Y);
                profileNodes.Add(node);
            }
            return true;
        }

        /// <summary>
        /// Builds one node per point across all segments in order. Distance keeps accumulating
        /// across segment boundaries, including the jump from one segment's last point to the next
        /// segment's first. Latitude is stored with its sign flipped, and the same flipped sign is
        /// passed to GetIntervalLength. Missing elevations (double.MinValue or below -1000) become
        /// 0.
        /// </summary>
        private void InitializeProfileNodes()
        {
            if (track == null)
                return;

            profileNodes.Clear();

            double currDistance = 0.0;
            DateTime previousTime = DateTime.MinValue;

            TrackPoint previousPoint = null;

            foreach (TrackSegment segment in track.TrackSegments)
            {
                foreach (TrackPoint point in segment.trackPoints)
                {
                    // The first point becomes its own predecessor, so its distance and speed are
                    // 0. Time counts from the first point that has a timestamp.
                    if (previousPoint == null)
                    {
                        previousPoint = point;
                    }
                    // Time is counted from the first point that has a timestamp. Earlier untimed
                    // points get time 0.
                    if (previousTime == DateTime.MinValue && point.timeStamp != DateTime.MinValue)
                        previousTime = point.timeStamp;
                    ProfileNode node = new ProfileNode();
                    node.latitude = -point.latitude;
                    node.longitude = point.longitude;
                    node.elevation = point.elevation == double.MinValue || (int)point.elevation < -1000 ? 0 : (int)point.elevation;
                    // Distance from the previous point. It is 0 for the very first point, because
                    // that point is its own predecessor.
                    double dpp = Calculations.GetIntervalLength(previousPoint.longitude, -previousPoint.latitude, point.longitude, -point.latitude);
                    currDistance += dpp;
                    node.distance = currDistance;
                    if (previousTime != DateTime.MinValue && point.timeStamp != DateTime.MinValue)
                    {
                        TimeSpan span = point.timeStamp - previousTime;
                        // Math.Abs keeps time non-negative even when timestamps run backwards.
                        node.time = Math.Abs(span.TotalHours);
                    }
                    else
                        node.time = 0.0;

                    if (point.timeStamp != DateTime.MinValue && previousPoint.timeStamp != DateTime.MinValue)
                    {
                        // Speed is 0.001*distance/hours. With distance in metres this is km/h,
                        // which matches the KmHrToCurrentSpeedUnits conversion used for the axis.
                        // Example: 500 over 0.1 h gives 5. Without two timestamps, or with a zero
                        // time gap, speed is 0.
                        double diffHours = Math.Abs((point.timeStamp - previousPoint.timeStamp).TotalHours);
                        if (diffHours != 0)
                            node.speed = 0.001 * dpp / diffHours;
                        else
                            node.speed = 0.0;
                    }
                    else
                        node.speed = 0.0;

                    profileNodes.Add(node);
                    previousPoint = point;
                }
            }

            // Falls back to distance/elevation when the current condition is disabled, using the
            // access flags as last computed by CalculateIntermediateNodes.
            if (!profileConditionAccess[(int)profileCondition])
                profileCondition = ProfileCondition.DISTANCE_ELEVATION;
        }

        /// <summary>
        /// Clears the surface, then fits profileRect to it. With labels, 40 px on the left and 30
        /// px below are left for axis text. Without labels, only thin borders remain. With no room
        /// or fewer than two nodes, nothing beyond the background is drawn and the statistics are
        /// not recomputed.
        /// </summary>
        private void Draw(Graphics graphics)
        {
            SolidBrush bk = new SolidBrush(Color.FromArgb(255, 198, 214, 239));
            graphics.FillRectangle(bk, 0, 0, graphics.VisibleClipBounds.Width, graphics.VisibleClipBounds.Height);

            if (showLabels)
            {
                profileRect.X = 40;
                profileRect.Y = 10;
                profileRect.Width = (int)graphics.VisibleClipBounds.Width - profileRect.X - 5;
                profileRect.Height = (int)graphics.VisibleClipBounds.Height - profileRect.Y - 30;
            }
            else
            {
                profileRect.X = 5;
                profileRect.Y = 5;
                profileRect.Width = (int)graphics.VisibleClipBounds.Width - 6;
                profileRect.Height = (int)graphics.VisibleClipBounds.Height - 15;   
            }
            if (profileRect.Width <= 0 || profileRect.Height <= 0 || profileNodes.Count < 2)
                return;

            if(showLabels)
                graphics.DrawRectangle(new Pen(Color.Black), profileRect);
            else
                graphics.DrawRectangle(new Pen(Color.LightBlue), profileRect);

            DrawProfile(graphics);
            if (showLabels)
                DrawLabel(graphics);
        }

        /// <summary>
        /// Picks the unit name and factor for the horizontal axis. Distance uses small units while
        /// the span stays under 1000 of them, otherwise large units. A time span in hours uses days
        /// above 1000 h, hours above 1 h, minutes above one minute, and seconds below that.
        /// Example: a 0.5 h span gives 30 minutes, so the factor is 60.
        /// </summary>
        private string CalculateXMetrology(out double coefficient)
        {
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED)
            {
                if (MeasureSystem.MetersToCurrentSmallUnits(maxDistance - minDistance) < 1000)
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
                if (maxTime - minTime > 1000)
                {
                    coefficient = 1 / 24.0;
                    return Properties.Resources.stringTimeDay;
                }
                else if (maxTime - minTime > 1)
                {
                    coefficient = 1;
                    return Properties.Resources.stringTimeHour;
                }
                else if ((maxTime - minTime) * 60 > 1)
                {
                    coefficient = 60;
                    return Properties.Resources.stringTimeMinute;
                }
                else
                {
                    coefficient = 3600;
                    return Properties.Resources.stringTimeSecond;
                }            
            }
        }
        /// <summary>
        /// Picks the unit name and factor for the vertical axis. For TIME_DISTANCE the choice
        /// depends on maxDistance itself, not on the span. Elevation always uses small length
        /// units, and speed uses the current speed unit converted from km/h.
        /// </summary>
        private string CalculateYMetrology(out double coefficient)
        {
            if (profileCondition == ProfileCondition.TIME_DISTANCE)
            {
                if (MeasureSystem.MetersToCurrentSmallUnits(maxDistance) < 1000)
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
            else if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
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
        /// Returns the smallest value of the 1-2-5 series starting at 0.01 (0.01, 0.02, 0.05, 0.1,
        /// 0.2, 0.5, 1, 2, 5 …) that is at least minLength. Example: 3.7 gives 5. Any minLength up
        /// to 0.01 gives 0.01.
        /// </summary>
        private double CalculateStep(double minLength)
        {
            double step = 0.01;
            while (step < minLength)
            {
                step *= 2;
                if (step >= minLength)
                    break;
                step *= 2.5;
                if (step >= minLength)
                    break;
                step *= 2;
                if (step >= minLength)
                    break;
            }

            return step;
        }
        /// <summary>
        /// Tick spacing for the X axis in label units. The span is split into as many 80-pixel
        /// slots as fit, and the result is rounded up through CalculateStep. Example: a 12.3 km
        /// span on a 400 px frame gives 5 slots and a minimum of 2.46, so the step is 5. The slot
        /// count is an integer division.
        /// </summary>
        private double CalculateXDistanceStep(double k)
        {
            const int xMinStep = 80;

            double minLength;
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED)
                minLength = (maxDistance - minDistance) * k / (profileRect.Width / xMinStep);
            else
                minLength = (maxTime - minTime) * k / (profileRect.Width / xMinStep);

            return CalculateStep(minLength);
        }
        /// <summary>
        /// The same idea as CalculateXDistanceStep with 40-pixel slots. Elevation steps never go
        /// below one unit, so elevation labels are whole numbers.
        /// </summary>
        private double CalculateYDistanceStep(double k)
        {
            const int yMinStep = 40;

            double minLength;
            if (profileCondition == ProfileCondition.TIME_DISTANCE)
                minLength = (maxDistance - minDistance) * k / (profileRect.Height / yMinStep);
            else if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
            {
                minLength = (maxElevation - minElevation) * k / (profileRect.Height / yMinStep);
                if (minLength < 1)
                    minLength = 1;
            }
            else
                minLength = (maxSpeed - minSpeed) * k / (profileRect.Height / yMinStep);

            return CalculateStep(minLength);
        }

        /// <summary>
        /// Draws X ticks and labels under the frame and Y ticks and labels to its left. Y positions
        /// use the same 10 % top and bottom inset as DrawGraph, so the labels line up with the
        /// curve.
        /// </summary>
        private void DrawLabel(Graphics graphics)
        {
            Rectangle rect = new Rectangle(profileRect.X, profileRect.Y + profileRect.Height / 10, profileRect.Width, profileRect.Height - profileRect.Height / 5);
            if (rect.Width <= 0 || rect.Height <= 0)
                return;


            Font font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            SolidBrush brush = new SolidBrush(Color.Red);
            Pen pen = new Pen(Color.Black);

            double coefficient;
            string metrology = CalculateXMetrology(out coefficient);

            double step = CalculateXDistanceStep(coefficient);
                                                
            // X span of the visible window in label units. The labels count from 0 at the left
            // edge, so they show offsets from the start of the window, not absolute values.
            double amount;
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED)
                amount = (maxDistance - minDistance) * coefficient;
            else
                amount = (maxTime - minTime) * coefficient;

            // leftX tracks the right end of the last drawn X label. A label that would overlap it,
            // or run past rightX, is skipped while its tick is still drawn.
            int leftX = rect.X;
            int rightX = (int)graphics.VisibleClipBounds.Width - 3;

            // A zero span would divide by zero below, so a dummy 0 to 100 scale with step 10 is
            // used.
            if (amount == 0)
            {
                amount = 100;
                step = 10;   
            }
            
            double x = 0;
            while (x <= amount)
            {
                int x1 = profileRect.X + (int)(profileRect.Width * x / amount);
                // The leftmost position shows the unit name instead of the number 0.
                if(x == 0)
                {
                    graphics.DrawString(metrology, font, brush, x1, profileRect.Y + profileRect.Height + 3);
                    x += step;
                    continue; 
                }

                graphics.DrawLine(pen, x1 - 1, profileRect.Y + profileRect.Height + 3, x1 - 1, profileRect.Y + profileRect.Height);
                SizeF size = graphics.MeasureString(x.ToString(), font);
                // Centres the number on its tick.
                x1 -= (int)(size.Width / 2);
                if (x1 >= leftX + 3 && x1 + (int)size.Width <= rightX + 2)
                {
                    graphics.DrawString(x.ToString(), font, brush, x1, profileRect.Y + profileRect.Height + 3);
                    leftX = x1 + (int)size.Width;
                }

                x += step;
            }

            const double eps = 1E-7;
            metrology = CalculateYMetrology(out coefficient);

            step = CalculateYDistanceStep(coefficient);

            double currY;
            double maxY;
            double minY;
            // Y range in label units. Elevation and speed are rounded to whole units, while
            // distance keeps its fraction.
            if (profileCondition == ProfileCondition.TIME_DISTANCE)
            {
                maxY = maxDistance * coefficient;
                minY = minDistance * coefficient;
            }
            else if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
            {
                maxY = Math.Floor(maxElevation * coefficient + 0.5);
                minY = Math.Floor(minElevation * coefficient + 0.5);
            }
            else
            {
                maxY = Math.Floor(maxSpeed * coefficient + 0.5);
                minY = Math.Floor(minSpeed * coefficient + 0.5);
            }

            currY = 0;
            // Starts at the largest multiple of the step at or below minY, then snaps to maxY or
            // minY when it is within eps of either. Example: minY 123 with step 50 starts at 100.
            currY = step * Math.Floor(minY / step);
            if (maxY - currY >= 0 && maxY - currY < eps || maxY - currY <= 0 && maxY - currY > -eps)
                currY = maxY;
            else if (minY - currY >= 0 && minY - currY < eps || minY - currY <= 0 && minY - currY > -eps)
                currY = minY;

            string preValue = null;
            int previousOffset;
            while (currY <= maxY + eps)
            {
                int y;
                previousOffset = 10000;
                // previousOffset is reset on every pass. The lowest tick writes the unit name
                // under the frame and raises previousOffset, so its number is drawn only when it
                // sits at least 20 px above the unit name.
                if (currY <= minY)
                {
                    previousOffset = rect.Y + rect.Height + 5;
                    graphics.DrawString(metrology, font, brush, 3, previousOffset);
                }

                // realMinY/realMaxY are the positioning range. For elevation and speed they are
                // the unrounded extremes plus 0.5. For TIME_DISTANCE they are the raw distances.
                double realMinY = minDistance * coefficient;
                double realMaxY = maxDistance * coefficient;
                if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
                {
                    realMinY = (minElevation * coefficient) + 0.5;
                    realMaxY = (maxElevation * coefficient) + 0.5;
                }
                if (profileCondition == ProfileCondition.DISTANCE_SPEED || profileCondition == ProfileCondition.TIME_SPEED)
                {
                    realMinY = (minSpeed * coefficient) + 0.5;
                    realMaxY = (maxSpeed * coefficient) + 0.5;
                }

                // A flat range has no scale, so the label goes to the vertical middle.
                y = rect.Y + rect.Height / 2;
                if (realMaxY != realMinY)
                    y = rect.Y + rect.Height - (int)(rect.Height * (currY - realMinY) / (realMaxY - realMinY));

                string str;
                // Values of 10000 or more are printed as integers. Smaller ones are truncated to
                // four significant digits. Example: 123.456 has log10 2, so floor is 1, and
                // floor(1234.56)/10 gives 123.4.
                if (Math.Abs(currY) >= 10000)
                    str = ((int)currY).ToString();
                else
                {
                    int floor = 3 - (int)Math.Log10(Math.Abs(currY));
                    double pow = Math.Pow(10, floor);
                    str = ((double)(Math.Floor(currY * pow) / pow)).ToString();
                }

                if (y < previousOffset - 20)
                {
                    SizeF size = graphics.MeasureString(currY.ToString(), font);
                    y -= (int)(size.Height / 2);
                    // Zero is printed from currY directly, which skips the text from the logarithm
                    // branch.
                    if (currY == 0)
                        graphics.DrawString(currY.ToString(), font, brush, 3, y);
                    else if (preValue != str)
                        graphics.DrawString(str, font, brush, 3, y);

                    y += (int)(size.Height / 2);
                    // preValue suppresses a label and its tick when truncation makes two
                    // consecutive values print the same text.
                    if (preValue != str)
                        graphics.DrawLine(pen, rect.X - 3, y + 1, rect.X, y + 1);
                }
                preValue = str;
                // The extra 1E-9 counters rounding drift from repeated addition. The snap below
                // turns a near-zero sum into exactly 0 so the zero label prints cleanly.
                currY += step + 1E-9;

                if (currY < eps && currY > -eps)
                    currY = 0;
            }
        }

        /// <summary>
        /// Returns the value at the left edge (distance, or hours for time conditions) in x, and
        /// the value per pixel column in step. The base window is the current intermediateNodes
        /// range, a pending selection inside it, or the whole profile when no window exists. Pan
        /// and zoom requests are applied next. The result is then clamped to the profile, and pan
        /// or zoom stops at an edge. step*(width-1) is the window length.
        /// </summary>
        private void CalculateStartAndStep(ref double x, ref double step)
        {
            bool startFromDistance = profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED;

            int width = profileRect.Width - 1;
            int firstElem = 0;
            int lastElem = profileRect.Width - 2;
            if (intermediateNodes.Length > 0)
                lastElem = intermediateNodes.Length - 1;
            // Selection pixels map to intermediateNodes indices by subtracting the frame's left
            // edge plus one, the same offset Paint uses. The selection is cleared so it is applied
            // only once.
            if (selectRect.Width != 0)
            {
                if (selectRect.Width > 0)
                {
                    firstElem = selectRect.Left - profileRect.Left - 1;
                    lastElem = selectRect.Right - profileRect.Left - 1;
                }
                else
                {
                    firstElem = selectRect.Right - profileRect.Left - 1;
                    lastElem = selectRect.Left - profileRect.Left - 1;
                }

                selectRect = new Rectangle(0, 0, 0, 0);
            }

            if (intermediateNodes.Length > 0)
            {
                if (startFromDistance)
                {
                    x = intermediateNodes[firstElem].distance;
                    step = intermediateNodes[lastElem].distance - x;
                    step /= width - 1;
                }
                else
                {
                    x = intermediateNodes[firstElem].time;
                    step = intermediateNodes[lastElem].time - x;
                    step /= width - 1;
                }
            }
            else if (startFromDistance)
            {
                x = profileNodes[0].distance;
                step = profileNodes[profileNodes.Count - 1].distance - x;
                step /= width - 1;
            }
            else
            {
                x = profileNodes[0].time;
                step = profileNodes[profileNodes.Count - 1].time - x;
                step /= width - 1;
            }
            // A pan of ±1 moves the window by 1/20 of its length.
            x += step * (width - 1) * moving / 20.0;
            // Zooming in moves the start by 10 % and shrinks the step to 80 %, which keeps the
            // window centred. Example: 0 to 1000 m becomes 100 to 900 m. Zooming out (-1) starts
            // 10 % earlier with 120 % of the step.
            x += scaling * step * (width - 1) / 10.0;
            step *= (1 - 0.2 * scaling);
            // Continuous zoom-in stops once the current window is too short for ZoomInEnabled.
            if (scaling > 0 && !ZoomInEnabled())
                scaling = 0;

            if (startFromDistance)
            {
                // A window longer than the profile end falls back to the full extent, and both pan
                // and zoom are cancelled.
                if (step * (width - 1) > profileNodes[profileNodes.Count - 1].distance)
                {
                    step = profileNodes[profileNodes.Count - 1].distance / (width - 1);
                    x = profileNodes[0].distance;
                    scaling = 0;
                    moving = 0;
                }
                // A window running past the end is moved back so it ends at the last node.
                if (x > profileNodes[profileNodes.Count - 1].distance - step * (width - 1))
                {
                    x = profileNodes[profileNodes.Count - 1].distance - step * (width - 1);
                    moving = 0;
                }
                if (x < profileNodes[0].distance)
                {
                    x = profileNodes[0].distance;
                    moving = 0; 
                }
            }
            else
            {
                if (step * (width - 1) > profileNodes[profileNodes.Count - 1].time)
                {
                    step = profileNodes[profileNodes.Count - 1].time / (width - 1);
                    x = profileNodes[0].time;
                    scaling = 0;
                    moving = 0;
                }
                if (x > profileNodes[profileNodes.Count - 1].time - step * (width - 1))
                {
                    x = profileNodes[profileNodes.Count - 1].time - step * (width - 1);
                    moving = 0 ;
                }
                if (x < profileNodes[0].time)
                {
                    x = profileNodes[0].time;
                    moving = 0;
                }
            }
        }

        /// <summary>
        /// Adds a node's elevation to the running sum and widens every min/max. The flags and
        /// minValue/maxValue change only for the quantity on the current Y axis, so the caller
        /// knows which column holds a new extreme. Time extremes are tracked but never flagged,
        /// because time is never plotted vertically.
        /// </summary>
        private void AddToCalculateMinMaxValues(ProfileNode node, ref bool isMinValue, ref bool isMaxValue, ref double minValue, ref double maxValue)
        {
            averageElevation += node.elevation;

            if (node.distance < minDistance)
            {
                minDistance = node.distance;
                if (profileCondition == ProfileCondition.TIME_DISTANCE)
                {
                    isMinValue = true;
                    minValue = minDistance;
                }
            }

            if (node.distance > maxDistance)
            {
                maxDistance = node.distance;
                if (profileCondition == ProfileCondition.TIME_DISTANCE)
                {
                    isMaxValue = true;
                    maxValue = maxDistance;
                }
            }

            if (node.elevation < minElevation)
            {
                minElevation = node.elevation;
                if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
                {
                    isMinValue = true;
                    minValue = minElevation;
                }
            }

            if (node.elevation > maxElevation)
            {
                maxElevation = node.elevation;
                if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
                {
                    isMaxValue = true;
                    maxValue = maxElevation;
                }
            }

            if (node.speed < minSpeed)
            {
                minSpeed = node.speed;
                if (profileCondition == ProfileCondition.DISTANCE_SPEED || profileCondition == ProfileCondition.TIME_SPEED)
                {
                    isMinValue = true;
                    minValue = minSpeed;
                }
            }

            if (node.speed > maxSpeed)
            {
                maxSpeed = node.speed;
                if (profileCondition == ProfileCondition.DISTANCE_SPEED || profileCondition == ProfileCondition.TIME_SPEED)
                {
                    isMaxValue = true;
                    maxValue = maxSpeed;
                }
            }

            if (node.time < minTime)
                minTime = node.time;
            if (node.time > maxTime)
                maxTime = node.time;
        }

        /// <summary>
        /// Fills intermediateNodes with one interpolated node per pixel column at x, x+step and so
        /// on. Original nodes lying inside the window are also fed into the statistics, so peaks
        /// between samples count. The column nearest each Y-axis extreme then receives the exact
        /// extreme value, so the drawn curve reaches it. The statistics, slope class and access
        /// flags for speed and time conditions are updated as well.
        /// </summary>
        private void CalculateIntermediateNodes(ref int minValueNumber, ref int maxValueNumber, ref double minValue, ref double maxValue)
        {
            bool startFromDistance = profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED;

            int width = profileRect.Width - 1;
            double x = 0;
            double step = 0;

            CalculateStartAndStep(ref x, ref step);

            if (intermediateNodes.Length != width)
                intermediateNodes = new ProfileNode[width];

            int startPoint = 0;

            // startPoint becomes the node just before the first node at or past x, so segment
            // startPoint to startPoint+1 brackets the left edge.
            for (int node = 0; node < profileNodes.Count; node++)
            {
                if ((startFromDistance && profileNodes[node].distance >= x) ||
                    (!startFromDistance && profileNodes[node].time >= x))
                {
                    startPoint = node - 1;
                    if (node == 0)
                    {
                        startPoint = 0;
                    }
                    break;
                }
            }

            // lastNode is the first node beyond the window's right end (plus a tolerance), or the
            // final node when the window reaches the end.
            double edge = x + step * (width - 1) + 1E-7;
            int lastNode = 0;
            for (int node = profileNodes.Count - 1; node >= startPoint; node--)
            {
                if ((startFromDistance && profileNodes[node].distance <= edge) ||
                    (!startFromDistance && profileNodes[node].time <= edge))
                {
                    lastNode = node;
                    if (node == profileNodes.Count - 1)
                    {
                        lastNode = node;
                    }
                    else
                        lastNode = node + 1;
                    break;
                }
            }

            // Sentinels, so the first value added sets both ends of every range.
            averageElevation = 0;
            minElevation = double.MaxValue;
            maxElevation = double.MinValue;
            minDistance = double.MaxValue;
            maxDistance = double.MinValue;
            minSpeed = double.MaxValue;
            maxSpeed = double.MinValue;
            minTime = double.MaxValue;
            maxTime = double.MinValue;

            int intermediateAmount = 0;
            bool isMinValue = false;
            bool isMaxValue = false;

            // shift is the left node of the segment that brackets the current x. counted is the
            // highest original node already added to the statistics, so each node after startPoint
            // is added only once.
            int shift = startPoint;
            int counted = startPoint;
            for (int point = 0; point < width; point++)
            {
                // Moves shift forward until the nodes at node and node+1 bracket x. On the last
                // column the loop does not break, so every remaining original node before lastNode
                // is still added to the statistics.
                for (int node = shift; node < lastNode; node++)
                {

                    if (node > counted)
                    {
                        counted = node;
                        isMinValue = false;
                        isMaxValue = false;

                        AddToCalculateMinMaxValues(profileNodes[node], ref isMinValue, ref isMaxValue, ref minValue, ref maxValue);
                        if (isMinValue)
                            minValueNumber = point;
                        if (isMaxValue)
                            maxValueNumber = point;
                        intermediateAmount++;
                    }

                    if (startFromDistance)
                    {
                        if (profileNodes[node].distance <= x && x <= profileNodes[node + 1].distance + 1E-7)
                        {
                            shift = node;
                            if (point == width - 1)
                                continue;
                            break;
                        }
                    }
                    else
                    {
                        if (profileNodes[node].time <= x && x <= profileNodes[node + 1].time + 1E-7)
                        {
                            shift = node;
                            if (point == width - 1)
                                continue;
                            break;
                        }
                    }
                }

                // localStep is the fraction of the bracketing segment already covered. Example:
                // nodes at 100 and 300 with x at 250 give 0.75. A zero-length segment uses 0,
                // which takes the left node's values.
                double localStep = 0;
                if (startFromDistance)
                {
                    if(profileNodes[shift + 1].distance != profileNodes[shift].distance)
                        localStep = (x - profileNodes[shift].distance) / (profileNodes[shift + 1].distance - profileNodes[shift].distance);
                    
                    intermediateNodes[point].distance = x;
                    intermediateNodes[point].time = profileNodes[shift].time + (profileNodes[shift + 1].time - profileNodes[shift].time) * localStep;
                }
                else
                {
                    if (profileNodes[shift + 1].time != profileNodes[shift].time)
                        localStep = (x - profileNodes[shift].time) / (profileNodes[shift + 1].time - profileNodes[shift].time);

                    intermediateNodes[point].distance = profileNodes[shift].distance + (profileNodes[shift + 1].distance - profileNodes[shift].distance) * localStep;
                    intermediateNodes[point].time = x;
                }
                intermediateNodes[point].elevation = profileNodes[shift].elevation + (profileNodes[shift + 1].elevation - profileNodes[shift].elevation) * localStep;
                // Speed is not interpolated. Each column takes the speed of the segment's right
                // node, which is the speed of arriving at that node.
                intermediateNodes[point].speed = profileNodes[shift + 1].speed;
                intermediateNodes[point].longitude = profileNodes[shift].longitude + (profileNodes[shift + 1].longitude - profileNodes[shift].longitude) * localStep;
                intermediateNodes[point].latitude = profileNodes[shift].latitude + (profileNodes[shift + 1].latitude - profileNodes[shift].latitude) * localStep;

                isMinValue = false;
                isMaxValue = false;

                AddToCalculateMinMaxValues(intermediateNodes[point], ref isMinValue, ref isMaxValue, ref minValue, ref maxValue);
                if (isMinValue)
                    minValueNumber = point;
                if (isMaxValue)
                    maxValueNumber = point;
                intermediateAmount++;

                x += step;
            }

            // When both extremes fall on the same column, the maximum is moved one column over so
            // the two value boxes and stamped values do not collide.
            if (minValueNumber == maxValueNumber)
            {
                if (maxValueNumber != 0)
                    maxValueNumber--;
                else
                    maxValueNumber++;
            }

            // Stamps the exact extremes onto their columns, because interpolation alone can miss a
            // peak that lies between two columns.
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
            {
                intermediateNodes[minValueNumber].elevation = minValue;
                intermediateNodes[maxValueNumber].elevation = maxValue;
            }

            if (profileCondition == ProfileCondition.DISTANCE_SPEED || profileCondition == ProfileCondition.TIME_SPEED)
            {
                intermediateNodes[minValueNumber].speed = minValue;
                intermediateNodes[maxValueNumber].speed = maxValue;
            }

            if (profileCondition == ProfileCondition.TIME_DISTANCE)
            {
                intermediateNodes[minValueNumber].distance = minValue;
                intermediateNodes[maxValueNumber].distance = maxValue;
            }
            
            // The average includes both the interpolated columns and the original nodes counted
            // above.
            averageElevation /= intermediateAmount;

            double startElevation = intermediateNodes[0].elevation;
            double endElevation = intermediateNodes[intermediateNodes.Length - 1].elevation;
            double deltaElevation = endElevation - startElevation;


            const double EPS = 0.003;
            // The net elevation change per distance decides the slope class. Example: a rise of 30
            // over 5000 gives 0.006, which is above 0.003, so the window counts as an ascent.
            if (deltaElevation / (maxDistance - minDistance) > EPS)
                isAscent = true;
            else if (deltaElevation / (maxDistance - minDistance) < -EPS)
                isDescent = true;
            else
                isFlat = true;

            // Entries 1 to 4 are DISTANCE_SPEED, TIME_ELEVATION, TIME_SPEED and TIME_DISTANCE.
            // They stay enabled only when the window has any time spread, which is never the case
            // for nodes built from geometry.
            profileConditionAccess[1] = maxTime > minTime;
            profileConditionAccess[2] = maxTime > minTime;
            profileConditionAccess[4] = maxTime > minTime;
            profileConditionAccess[3] = maxTime > minTime;
        }


        /// <summary>
        /// Converts the resampled nodes to screen points, one per column starting at rect.Left,
        /// with larger values drawn higher. A flat range is drawn at mid-height. TIME_DISTANCE is
        /// measured from the first column's distance. Example: rect.Y 20, height 200, elevation
        /// range 100 to 300, elevation 250 gives 20 + 200 - 150 = 70. The points of the min and max
        /// columns are returned for the value boxes.
        /// </summary>
        private void CalculateIntermediatePoints(Rectangle rect, ref Point max, ref Point min, ref double maxText, ref double minText)
        {
            int minValueNumber = 0;
            int maxValueNumber = 0;
            CalculateIntermediateNodes(ref minValueNumber, ref maxValueNumber, ref minText, ref maxText);

            intermediatePoints = new Point[profileRect.Width - 1];
            int width = profileRect.Width - 1;
            for (int x = 0; x < width; x++)
            {
                intermediatePoints[x].X = x + rect.Left;
                    
                if (profileCondition == ProfileCondition.TIME_DISTANCE)
                {
                    if (maxDistance == minDistance)
                        intermediatePoints[x].Y = (rect.Bottom + rect.Top) / 2;
                    else
                        intermediatePoints[x].Y = (int)(rect.Y + (rect.Height -
                            rect.Height * (intermediateNodes[x].distance - intermediateNodes[0].distance) / (maxDistance - minDistance)));
                }
                else
                {
                    if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.TIME_ELEVATION)
                    {
                        if (maxElevation == minElevation)
                            intermediatePoints[x].Y = (rect.Bottom + rect.Top) / 2;
                        else
                            intermediatePoints[x].Y = (int)(rect.Y + (rect.Height -
                                rect.Height * (intermediateNodes[x].elevation - minElevation) / (maxElevation - minElevation)));
                    }
                    else
                    {
                        if (maxSpeed == minSpeed)
                            intermediatePoints[x].Y = (rect.Bottom + rect.Top) / 2;
                        else
                            intermediatePoints[x].Y = (int)(rect.Y + (rect.Height -
                                rect.Height * (intermediateNodes[x].speed - minSpeed) / (maxSpeed - minSpeed)));
                    }
                }
            }
            
            min.X = intermediatePoints[minValueNumber].X;
            min.Y = intermediatePoints[minValueNumber].Y;

            max.X = intermediatePoints[maxValueNumber].X;
            max.Y = intermediatePoints[maxValueNumber].Y;
        }

        /// <summary>
        /// Recomputes the curve inside a rectangle inset 10 % at the top and bottom. Each column is
        /// filled from the bottom of the frame up to the curve in 20-pixel bands that alternate
        /// between the two brushes, starting with brush1 at the bottom. The orange line is drawn
        /// over the fill.
        /// </summary>
        private void DrawGraph(Graphics graphics, Rectangle rect, ref Point max, ref Point min, ref double maxText, ref double minText)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            Rectangle drawRect = new Rectangle(rect.X, rect.Y + rect.Height / 10, rect.Width, rect.Height - rect.Height / 5);
            if (drawRect.Width <= 0 || drawRect.Height <= 0)
                return;

            CalculateIntermediatePoints(drawRect, ref max, ref min, ref maxText, ref minText);

            int width = profileRect.Width - 1;
            for (int x = 0; x < width; x++)
            {
                float y = profileRect.Y + profileRect.Height - 1;
                Brush brush = brush1;
                while (y >= intermediatePoints[x].Y)
                {
                    float height = Math.Min(20, y - intermediatePoints[x].Y);
                    graphics.DrawLine(new Pen(brush), (float)intermediatePoints[x].X, y, (float)intermediatePoints[x].X, y - height);
                    if (brush == brush1)
                        brush = brush2;
                    else
                        brush = brush1;
                    y -= 20;
                }
            }

            graphics.DrawLines(new Pen(Color.FromArgb(252, 127, 34)), intermediatePoints);
        }

        /// <summary>
        /// Returns a copy of the box image with the unit right-aligned and the number right before
        /// it. The image is widened when the text plus 10 px does not fit.
        /// </summary>
        private Bitmap DrawTextBox(string number, string metrology)
        {
            Bitmap image = new Bitmap(Properties.Resources.TextBox_min_max);
            Graphics imageGraphics = Graphics.FromImage(image);
            SolidBrush brush = new SolidBrush(Color.Black);
            Font font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            int width;
            Font font2;

            SizeF sizeOfNumber = imageGraphics.MeasureString(number + metrology, font);
            width = (int)sizeOfNumber.Width;
            if (image.Width < width + 10)
            {
                image = new Bitmap(image, new Size(width + 10, image.Height));
                imageGraphics = Graphics.FromImage(image);
            }

            font2 = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            SizeF sizeOfMetrology = imageGraphics.MeasureString(metrology, font2);
            width = (int)sizeOfMetrology.Width + 2;

            imageGraphics.DrawString(metrology, font2, brush, new PointF(image.Width - width, 0));
            imageGraphics.DrawString(number, font, brush, new PointF(image.Width - width - imageGraphics.MeasureString(number, font).Width + 2, 0));
            
            return image;
        }

        /// <summary>
        /// Draws the minimum box (p1, t1) and the maximum box (p2, t2) just above their points.
        /// Each box is clamped to stay at least 5 px below the top of rect and inside its right
        /// edge. Values are rounded to whole label units.
        /// </summary>
        private void DrawTextBoxes(Graphics graphics, Rectangle rect, Point p1, Point p2, double t1, double t2)
        {
            Bitmap image = new Bitmap(Properties.Resources.TextBox_min_max);
            p1.Y -= image.Height;
            p2.Y -= image.Height;

            double coefficient;
            string metrology = CalculateYMetrology(out coefficient);
            t1 = Math.Floor(t1 * coefficient + 0.5);
            t2 = Math.Floor(t2 * coefficient + 0.5);

            image = DrawTextBox(((int)t1).ToString(), metrology);

            if (p1.Y < rect.Top + 5)
                p1.Y = rect.Top + 5;
            if (p1.X > rect.Right - image.Width)
                p1.X = rect.Right - image.Width;
            graphics.DrawImage(image, p1.X, p1.Y, image.Width, image.Height);

            image = DrawTextBox(((int)t2).ToString(), metrology);

            if (p2.Y < rect.Top + 5)
                p2.Y = rect.Top + 5;
            if (p2.X > rect.Right - image.Width)
                p2.X = rect.Right - image.Width;
            graphics.DrawImage(image, p2.X, p2.Y, image.Width, image.Height);
            
        }

        /// <summary>
        /// The graph area is one pixel inside the frame so the fill does not paint over the border.
        /// The starting min/max points are replaced by DrawGraph.
        /// </summary>
        private void DrawProfile(Graphics graphics)
        {
            Rectangle drawRect = new Rectangle(profileRect.X + 1, profileRect.Y + 1, profileRect.Width - 2, profileRect.Height - 2);

            Point max = new Point(-10000, -10000);
            Point min = new Point(10000, 10000);
            double maxText = 0;
            double minText = 0;
            DrawGraph(graphics, drawRect, ref max, ref min, ref maxText, ref minText);

            // DrawTextBoxes gets the minimum point and value as p1/t1 and the maximum as p2/t2.
            if (showLabels)
                DrawTextBoxes(graphics, drawRect, min, max, minText, maxText);
        }

        /// <summary>
        /// Draws straight onto the window handle instead of through a Paint event. When the flag is
        /// set, it first rebuilds the cached background, which recomputes window and statistics,
        /// and then reports them. It copies the background and adds either the cursor line and dot
        /// with the inspected node, or a "no point" node and, while dragging, the selection
        /// rectangle.
        /// </summary>
        private void Paint()
        {
            if (Width == 0 || Height == 0 || profileNodes.Count < 2)
                return;

            if (changeBackgroundImage)
            {
                backgroundImage = new Bitmap(Width, Height);
                Graphics graphics = Graphics.FromImage(backgroundImage);
                Draw(graphics);
                graphics.Dispose();
                if (InspectedSectionChanged != null)
                    InspectedSectionChanged(averageElevation, minElevation, maxElevation, minDistance, maxDistance, minSpeed, maxSpeed, minTime, maxTime);
            }
            // Cleared after a rebuild, so the pan and zoom requests and a pending selection take
            // effect only once per rebuild.
            changeBackgroundImage = false;

            Bitmap bitmap = new Bitmap(backgroundImage);
            Graphics graphicsForBitmap = Graphics.FromImage(bitmap);

            Point p = PointToClient(Cursor.Position);

            int x;
            float y;
            // The cursor marker needs keyboard focus, Normal mode, a position inside the frame and
            // existing curve points.
            if (currentMode == Mode.Normal && Focused && p.X > profileRect.Left && p.X < profileRect.Right && p.Y > profileRect.Top && p.Y < profileRect.Bottom && intermediatePoints != null)
            {
                // Column index matching intermediatePoints, whose X is the frame's left edge plus
                // one plus the index. Positions outside the array fall back to column 0.
                x = p.X - profileRect.X - 1;
                if (x < 0 || x >= intermediatePoints.Length)
                    x = 0;
                y = intermediatePoints[x].Y;

                graphicsForBitmap.DrawLine(new Pen(Color.FromArgb(252, 127, 34)), p.X, profileRect.Top + 1, p.X, profileRect.Bottom - 1);
                graphicsForBitmap.FillEllipse(new SolidBrush(Color.FromArgb(252, 127, 34)), p.X - 3, (int)y - 3, 6, 6);
                graphicsForBitmap.DrawEllipse(new Pen(Color.FromArgb(0, 0, 0)), p.X - 3, (int)y - 3, 6, 6);
                if (InspectedPointChanged != null)
                    InspectedPointChanged(intermediateNodes[x]);
            }
            else
            {
                if (InspectedPointChanged != null)
                {
                    ProfileNode node = new ProfileNode();
                    // time -1 tells listeners that no point is under the cursor. This is sent on
                    // every tick while that holds.
                    node.time = -1;
                    InspectedPointChanged(node);
                }

                if (currentMode == Mode.Select && selectRect.Width != 0 && Focused && intermediatePoints != null)
                {
                    SolidBrush brush = new SolidBrush(Color.FromArgb(128, 198, 214, 239));
                    Pen pen = new Pen(Color.FromArgb(255, 49, 106, 197));
                    // A negative width means the drag went left, so the rectangle is drawn from
                    // Right with the width negated.
                    if (selectRect.Width > 0)
                    {
                        graphicsForBitmap.FillRectangle(brush, selectRect.Left, selectRect.Top + 1, selectRect.Width, selectRect.Height - 2);
                        graphicsForBitmap.DrawRectangle(pen, selectRect.Left, selectRect.Top + 1, selectRect.Width, selectRect.Height - 2);
                    }
                    else
                    {
                        graphicsForBitmap.FillRectangle(brush, selectRect.Right, selectRect.Top + 1, (-1) * selectRect.Width, selectRect.Height - 2);
                        graphicsForBitmap.DrawRectangle(pen, selectRect.Right, selectRect.Top + 1, (-1) * selectRect.Width, selectRect.Height - 2);
                    }
                }
            }

            Graphics destGraphics = Graphics.FromHwnd(Handle);
            destGraphics.DrawImage(bitmap, 0, 0);
            destGraphics.Dispose();
            graphicsForBitmap.Dispose();
            bitmap.Dispose();
        }

        private void Distance_Elevation_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.DISTANCE_ELEVATION;
        }
        private void Distance_Speed_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.DISTANCE_SPEED;
        }
        private void Time_Elevation_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.TIME_ELEVATION;
        }
        private void Time_Speed_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.TIME_SPEED;
        }
        private void Time_Distance_Click(object sender, EventArgs e)
        {
            Condition = ProfileCondition.TIME_DISTANCE;
        }
        private void Show_Labels_Click(object sender, EventArgs e)
        {
            ShowLabels = !showLabels;
        }

        public void SetMoving(int moving)
        {
            this.moving = moving;
        }
        /// <summary>
        /// Zero is always accepted. A zoom request is stored only while ZoomInEnabled or
        /// ZoomOutEnabled allows that direction.
        /// </summary>
        public void SetScaling(int scaling)
        {
            if (scaling == 0 ||
                scaling > 0 && ZoomInEnabled() ||
                scaling < 0 && ZoomOutEnabled())
                this.scaling = scaling;
        }

        private void ProfileDetailsControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            FullExtent();
        }
        /// <summary>
        /// A left press starts a selection only when the window can still be zoomed in. The start X
        /// is clamped strictly inside the frame. A right press builds a new context menu each time.
        /// It shows distance/elevation unconditionally and the other conditions only where their
        /// access flag is true, with the current choice checked.
        /// </summary>
        private void ProfileDetailsControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && intermediateNodes != null && intermediateNodes.Length > 0)
            {
                if (!ZoomInEnabled())
                    return;

                currentMode = Mode.Select;
                int left = e.X;
                if (left <= profileRect.Left)
                    left = profileRect.Left + 1;
                if (left >= profileRect.Right)
                    left = profileRect.Right - 1;
                selectRect = new Rectangle(left, profileRect.Top, 0, profileRect.Height);
            }

            if (e.Button == MouseButtons.Right)
            {
                contextMenu = new ContextMenuStrip();
                contextMenu.Size = new Size(100, 25);

                Distance_Elevation = new ToolStripMenuItem(Properties.Resources.stringCommonDistance + "/" + Properties.Resources.stringCommonElevation,
                    null, Distance_Elevation_Click);
                Distance_Speed = new ToolStripMenuItem(Properties.Resources.stringCommonDistance + "/" + Properties.Resources.stringCommonSpeed,
                    null, Distance_Speed_Click);
                Time_Elevation = new ToolStripMenuItem(Properties.Resources.stringCommonTime + "/" + Properties.Resources.stringCommonElevation,
                    null, Time_Elevation_Click);
                Time_Speed = new ToolStripMenuItem(Properties.Resources.stringCommonTime + "/" + Properties.Resources.stringCommonSpeed,
                    null, Time_Speed_Click);
                Time_Distance = new ToolStripMenuItem(Properties.Resources.stringCommonTime + "/" + Properties.Resources.stringCommonDistance,
                    null, Time_Distance_Click);
                toolStripSeparator = new ToolStripSeparator();
                Show_Labels = new ToolStripMenuItem(Properties.Resources.stringProfileShowLabels, null, Show_Labels_Click);

                contextMenu.Items.Add(Distance_Elevation);
                Distance_Elevation.Checked = Condition == ProfileCondition.DISTANCE_ELEVATION;
                if (profileConditionAccess[(int)ProfileCondition.DISTANCE_SPEED])
                {
                    contextMenu.Items.Add(Distance_Speed);
                    Distance_Speed.Checked = Condition == ProfileCondition.DISTANCE_SPEED;
                }
                if (profileConditionAccess[(int)ProfileCondition.TIME_ELEVATION])
                {
                    contextMenu.Items.Add(Time_Elevation);
                    Time_Elevation.Checked = Condition == ProfileCondition.TIME_ELEVATION;
                }
                if (profileConditionAccess[(int)ProfileCondition.TIME_SPEED])
                {
                    contextMenu.Items.Add(Time_Speed);
                    Time_Speed.Checked = Condition == ProfileCondition.TIME_SPEED;
                }
                if (profileConditionAccess[(int)ProfileCondition.TIME_DISTANCE])
                {
                    contextMenu.Items.Add(Time_Distance);
                    Time_Distance.Checked = Condition == ProfileCondition.TIME_DISTANCE;
                }
                contextMenu.Items.Add(toolStripSeparator);
                contextMenu.Items.Add(Show_Labels);
                Show_Labels.Checked = showLabels;

                Point p1 = this.PointToClient(Cursor.Position);
                contextMenu.Show(this, p1.X, p1.Y);
            }
        }
        private void ProfileDetailsControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (currentMode == Mode.Select)
            {
                int left = e.X;
                if (left <= profileRect.Left)
                    left = profileRect.Left + 1;
                if (left >= profileRect.Right)
                    left = profileRect.Right - 1;  
                // The width becomes negative when the cursor is left of the start point.
                selectRect.Width = left - selectRect.X;
            }
        }
        /// <summary>
        /// A press without a drag just leaves Select mode. A selection covering less than 5
        /// distance units, or 0.002 h (7.2 s) of time, is discarded. Otherwise selectRect is kept
        /// and the next rebuild zooms to it through CalculateStartAndStep.
        /// </summary>
        private void ProfileDetailsControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (selectRect.Width == 0)
            {
                currentMode = Mode.Normal;
                return;
            }

            int firstNum;
            int lastNum;

            if (selectRect.Width > 0)
            {
                // Column indices in intermediateNodes, using the same mapping as
                // CalculateStartAndStep.
                firstNum = selectRect.Left - profileRect.Left - 1;
                lastNum = selectRect.Right - profileRect.Left - 1;
            }
            else
            {
                firstNum = selectRect.Right - profileRect.Left - 1;
                lastNum = selectRect.Left - profileRect.Left - 1;
            }

            bool startFromDistance = profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED;

            if (startFromDistance && Math.Abs(intermediateNodes[lastNum].distance - intermediateNodes[firstNum].distance) < 5 ||
                !startFromDistance && Math.Abs(intermediateNodes[lastNum].time - intermediateNodes[firstNum].time) < 0.002)
            {
                currentMode = Mode.Normal;
                selectRect = new Rectangle(0, 0, 0, 0);
                return;
            }

            currentMode = Mode.Normal;
            changeBackgroundImage = true;
        }
        /// <summary>
        /// A resize only matters when there is data. The rebuild recomputes profileRect and the
        /// per-column arrays for the new size.
        /// </summary>
        private void ProfileDetailsControl_Resize(object sender, EventArgs e)
        {
            if (track != null || geometry != null)
                changeBackgroundImage = true;
        }
        /// <summary>
        /// Holding a key keeps moving or scaling set, so each timer tick pans or zooms one more
        /// step until KeyUp resets it.
        /// </summary>
        private void ProfileDetailsControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
                SetMoving(-1);
            if (e.KeyCode == Keys.Right)
                SetMoving(+1);
            if (e.KeyCode == Keys.Subtract)
                SetScaling(-1);
            if (e.KeyCode == Keys.Add)
                SetScaling(1);
        }
        /// <summary>
        /// One wheel notch is applied at once. The timer is paused around the immediate Paint so a
        /// tick cannot apply the same request twice, and the request is then cleared.
        /// </summary>
        private void ProfileDetailsControl_OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
                SetScaling(1);
            else
                SetScaling(-1);
            drawTimer.Stop();
            changeBackgroundImage = true;
            Paint();
            drawTimer.Start();
            SetScaling(0);
        }

        private void ProfileDetailsControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                SetMoving(0);
            if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract)
                SetScaling(0);
        }

        public event InspectedPointChangedEventHandler InspectedPointChanged;
        public event InspectedSectionChangedEventHandler InspectedSectionChanged;


        /// <summary>
        /// True when the visible window misses either end of the full profile, meaning there is a
        /// zoomed or panned view to undo.
        /// </summary>
        public bool ResetEnabled()
        {
            if (intermediateNodes.Length == 0)
                return false;
            return LeftEnabled() || RightEnabled();
        }
        /// <summary>
        /// Compares the start of the window with the start of the profile in the X quantity of the
        /// current condition. Needs a non-empty intermediateNodes, which ResetEnabled checks first.
        /// </summary>
        public bool LeftEnabled()
        {
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED)
                return Math.Abs(profileNodes[0].distance - intermediateNodes[0].distance) > 1E-6;
            return Math.Abs(profileNodes[0].time - intermediateNodes[0].time) > 1E-6;
        }
        /// <summary>
        /// Compares the end of the window with the end of the profile, so it is true when the view
        /// can still pan right.
        /// </summary>
        public bool RightEnabled()
        {
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED)
                return Math.Abs(profileNodes[profileNodes.Count - 1].distance - intermediateNodes[intermediateNodes.Length - 1].distance) > 1E-6;
            return Math.Abs(profileNodes[profileNodes.Count - 1].time - intermediateNodes[intermediateNodes.Length - 1].time) > 1E-6;
        }
        /// <summary>
        /// Zooming out is possible exactly when the window does not already cover the whole
        /// profile.
        /// </summary>
        public bool ZoomOutEnabled()
        {
            return ResetEnabled();
        }
        /// <summary>
        /// Zooming in stops at windows shorter than 10 distance units or 0.003 h (10.8 s) of time,
        /// and is never possible before a window exists.
        /// </summary>
        public bool ZoomInEnabled()
        {
            if (intermediateNodes.Length == 0)
                return false;
            if (profileCondition == ProfileCondition.DISTANCE_ELEVATION || profileCondition == ProfileCondition.DISTANCE_SPEED)
            {
                if (intermediateNodes[intermediateNodes.Length - 1].distance - intermediateNodes[0].distance < 10)
                    return false;
            }
            else
            {
                if (intermediateNodes[intermediateNodes.Length - 1].time - intermediateNodes[0].time < 0.003)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Emptying intermediateNodes makes the next rebuild use the whole profile again.
        /// </summary>
        public void FullExtent()
        {
            currentMode = Mode.Normal;
            selectRect = new Rectangle(0, 0, 0, 0);
            intermediateNodes = new ProfileNode[0];
            changeBackgroundImage = true;
        }

        /// <summary>
        /// Printing calls Draw on the page bitmap, which overwrites profileRect and the per-column
        /// arrays, so the screen background is marked for rebuild.
        /// </summary>
        public bool ShowPrintPreview()
        {
            printControl = new PrintControl(null);
            printControl.ShowPrintPreview(this);
            changeBackgroundImage = true;
            return true;
        }
        /// <summary>
        /// Lays out the chart below the logo block. Hard printer margins count only in preview and
        /// are zeroed for real printing after the space is reserved. A wide area is split into two
        /// columns with the statistics on the right, otherwise they go below the chart. The chart
        /// height is capped at 3/4 of its width. The statistics are the ones Draw has just computed
        /// for the print-sized chart.
        /// </summary>
        public override bool PrintPage(PrintPageEventArgs page, String copyrightText)
        {
            float bottom;
            DrawLogo(page, copyrightText, out bottom);

            float pageRateX = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginX;
            float pageRateY = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginY;

            bool twoColumns = false;
            int width = page.MarginBounds.Width - 2 * (int)pageRateX;
            int height = page.MarginBounds.Height - 2 * (int)pageRateY - (int)bottom - 1;

            if (!printControl.PrintDoc.PrintController.IsPreview)
            {
                pageRateX = 0;
                pageRateY = 0;
            }

            int printWidth, printHeight;

            printWidth = width;
            printHeight = height;
            if(printWidth > printHeight)
            {
                printWidth /= 2;
                twoColumns = true;
            }
            if (printWidth * 3 / 4 < printHeight)
                printHeight = printWidth * 3 / 4;

            Bitmap bitmap = new Bitmap(printWidth, printHeight);
            Graphics graphics = Graphics.FromImage(bitmap);
            Draw(graphics);
            graphics.Dispose();

            Graphics destGraphics = page.Graphics;
            PointF start = new PointF(pageRateX + page.MarginBounds.Left, page.MarginBounds.Y + pageRateY);
            
            destGraphics.DrawImage(bitmap, new RectangleF(start, bitmap.Size));

            PointF writeStart = new PointF(start.X, start.Y + bitmap.Height + 5);
            if (twoColumns)
                writeStart = new PointF(start.X + bitmap.Width + 5, start.Y);

            FontFamily font_family = new FontFamily(GenericFontFamilies.Monospace);
            float font_size = 12.5f;
            Font font = new Font(font_family, font_size);

            string averageElevationStr = Properties.Resources.stringProfileAverageElevation + Utils.Common.Colon;
            string minElevationStr = Properties.Resources.stringProfileMinElevation + Utils.Common.Colon;
            string maxElevationStr = Properties.Resources.stringProfileMaxElevation + Utils.Common.Colon;
            string minDistanceStr = Properties.Resources.stringProfileMinDistance + Utils.Common.Colon;
            string maxDistanceStr = Properties.Resources.stringProfileMaxDistance + Utils.Common.Colon;
            string minSpeedStr = Properties.Resources.stringProfileMinSpeed + Utils.Common.Colon;
            string maxSpeedStr = Properties.Resources.stringProfileMaxSpeed + Utils.Common.Colon;
            string minTimeStr = Properties.Resources.stringProfileMinTime + Utils.Common.Colon;
            string maxTimeStr = Properties.Resources.stringProfileMaxTime + Utils.Common.Colon;

            averageElevationStr += MeasureSystem.GetElevationString(averageElevation);
            minElevationStr += MeasureSystem.GetElevationString(minElevation);
            maxElevationStr += MeasureSystem.GetElevationString(maxElevation);
            minDistanceStr += MeasureSystem.GetDistanceString(minDistance);
            maxDistanceStr += MeasureSystem.GetDistanceString(maxDistance);
            minSpeedStr += MeasureSystem.GetSpeedString(minSpeed, true);
            maxSpeedStr += MeasureSystem.GetSpeedString(maxSpeed, true);

            minTimeStr += GetTimeStringFromDouble(minTime);
            maxTimeStr += GetTimeStringFromDouble(maxTime);

            // The font shrinks in 0.5-point steps until the longest statistics line fits between
            // the text start and the right edge of the area. The first pass always runs, so the
            // largest size used is 12.
            float maxLength = float.MaxValue;
            while (maxLength > start.X + width - writeStart.X)
            {
                font_size -= 0.5f;
                font = new Font(font_family, font_size);
                maxLength = Math.Max(destGraphics.MeasureString(averageElevationStr, font).Width,
                    Math.Max(destGraphics.MeasureString(minElevationStr, font).Width,
                    Math.Max(destGraphics.MeasureString(maxElevationStr, font).Width,
                    Math.Max(destGraphics.MeasureString(minDistanceStr, font).Width,
                    Math.Max(destGraphics.MeasureString(maxDistanceStr, font).Width,
                    Math.Max(destGraphics.MeasureString(minSpeedStr, font).Width,
                    Math.Max(destGraphics.MeasureString(maxSpeedStr, font).Width,
                    Math.Max(destGraphics.MeasureString(minTimeStr, font).Width, destGraphics.MeasureString(maxTimeStr, font).Width))))))));
            }

            float deltaY = destGraphics.MeasureString(averageElevationStr, font).Height + 2;

            SolidBrush brush = new SolidBrush(Color.Black);

            writeStart.Y += deltaY;
            destGraphics.DrawString(averageElevationStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(minElevationStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(maxElevationStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(minDistanceStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(maxDistanceStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(minSpeedStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(maxSpeedStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(minTimeStr, font, brush, writeStart);
            writeStart.Y += deltaY;
            destGraphics.DrawString(maxTimeStr, font, brush, writeStart);

            return true;
        }
        /// <summary>
        /// Truncates hours to two decimals. Example: 1.239 becomes 123, then 1.23, followed by the
        /// hour unit name.
        /// </summary>
        private string GetTimeStringFromDouble(double hours)
        {
            return ((int)(hours * 100) / 100d).ToString() + " " + Properties.Resources.stringTimeHour;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the 50 ms draw timer and wires the mouse, key and resize handlers that drive
        /// selection, panning and zooming.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            drawTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();

            drawTimer.Interval = 50;
            drawTimer.Tick += new EventHandler(drawTimer_Tick);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ProfileDetailsControl";
            Size = new Size(558, 410);
            PreviewKeyDown += new PreviewKeyDownEventHandler(ProfileDetailsControl_PreviewKeyDown);
            MouseMove += new MouseEventHandler(ProfileDetailsControl_MouseMove);
            MouseDoubleClick += new MouseEventHandler(ProfileDetailsControl_MouseDoubleClick);
            KeyUp += new KeyEventHandler(ProfileDetailsControl_KeyUp);
            MouseDown += new MouseEventHandler(ProfileDetailsControl_MouseDown);
            Resize += new EventHandler(ProfileDetailsControl_Resize);
            MouseUp += new MouseEventHandler(ProfileDetailsControl_MouseUp);
            MouseWheel += new MouseEventHandler(ProfileDetailsControl_OnMouseWheel);
            ResumeLayout(false);
        }
    }
}
