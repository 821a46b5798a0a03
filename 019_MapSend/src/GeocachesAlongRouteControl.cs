/*
 * Finds the user's geocaches that lie within a slider-set radius of a route, lists them in order
 * along the route, and inserts the ones the user checks into the route. FindCaches starts a worker
 * thread that runs SearchForCaches, which fills foundCaches, while a 500 ms UI timer polls that
 * thread. When the thread ends, FinishSearch calls SetData on the UI thread to sort and show the
 * results. stopSearching, isInProcess and displayResult are flags shared between the UI and the
 * worker. User-data events rebuild the route holder, then either start a new search or refresh the
 * rows already listed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using MapEngine;
using MapSend.Utils;
using UserObjectsBase;
using ImportExportUI;
using DevComponents.DotNetBar;

namespace MapSend
{
    public class GeocachesAlongRouteControl : RightPanelControl
    {
        /// <summary>
        /// One search hit, holding the cache's closest distance to the route and where along the
        /// route that distance occurred.
        /// </summary>
        private class CacheInfo
        {
            public Geocache cache;
            /// <summary>
            /// Index of the route vertex whose point, or whose segment to the next vertex, gave the
            /// smallest distance.
            /// </summary>
            public int nearestSubsegment;
            public double distToRoute;
            /// <summary>
            /// Distance from the cache to the vertex at nearestSubsegment, used to order caches
            /// that share a segment.
            /// </summary>
            public double distToSegmentStart;
            /// <summary>
            /// Set when some route vertex checked while this cache was within the radius already
            /// refers to this same cache.
            /// </summary>
            public bool isPartOfRoute;
        }

        /// <summary>
        /// Orders hits along the route, first by segment index and then by distance from that
        /// segment's start vertex. For example, hits (seg 2, 0.3), (seg 1, 0.9) and (seg 2, 0.1)
        /// sort to seg 1, then 0.1, then 0.3.
        /// </summary>
        private class CacheInfoComparer : IComparer
        {
            public int Compare(Object x, Object y)
            {
                CacheInfo ix = (CacheInfo)x;
                CacheInfo iy = (CacheInfo)y;

                int dif = ix.nearestSubsegment.CompareTo(iy.nearestSubsegment);
                if (dif == 0)
                    dif = ix.distToSegmentStart.CompareTo(iy.distToSegmentStart);
                
                return dif;
            }
        }


        private MapSendContext context;
        private MainWindowControl2 mainWindow;
        private MainMapView mapView;

        private DevComponents.DotNetBar.ButtonX buttonClose;
        private DevComponents.DotNetBar.PanelEx panelExHeader;
        private Panel panelBottom;
        private Panel panelViewBy;
        private ListView listViewCaches;
        private DevComponents.DotNetBar.LabelX labelSelected;
        private DevComponents.DotNetBar.ButtonX buttonAddToRoute;
        private DevComponents.DotNetBar.Controls.Slider sliderDistance;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelDistance;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderDist;
        private DevComponents.DotNetBar.LabelX labelRouteName;
        private DevComponents.DotNetBar.ButtonX buttonFind;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarSearch;
        /// <summary>
        /// Cleared by Deactivate so that a search finishing later does not write into a panel that
        /// is no longer in use.
        /// </summary>
        private bool displayResult = true;
        /// <summary>
        /// Static, so the radius chosen on one instance carries over to the next; it is compared
        /// directly with the distances from Calculations.
        /// </summary>
        private static double searchRadius = 1000.0;
        private MapSend.Planner.RouteHolder2 route;
        /// <summary>
        /// CacheInfo list that the worker thread fills and SetData sorts and reads after the thread
        /// has ended.
        /// </summary>
        private ArrayList foundCaches;
        /// <summary>
        /// Set while OnMeasureSystemChanged moves the slider, so that the rounded slider value is
        /// not written back into searchRadius.
        /// </summary>
        private bool changeFromCode = false;
        /// <summary>
        /// Designer text of the route label, kept so the route name can be appended to it again on
        /// each search.
        /// </summary>
        private string routeNameLabel;
        /// <summary>
        /// Row clicked outside its checkbox; listViewCaches_ItemCheck refuses check changes for
        /// this row.
        /// </summary>
        private ListViewItem clickedItem = null;
        private bool stopSearching = false;
        private System.Threading.Thread searchingThread = null;
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// True from the start of FindCaches until FinishSearch runs; while true, user-data changes
        /// refresh rows instead of starting a new search.
        /// </summary>
        private bool isInProcess = false;


        /// <summary>
        /// Turned off while SetData rebuilds the list, so the ItemChecked handler does not update
        /// the label once for each added row.
        /// </summary>
        private bool processItemCheck = true;
        
        public GeocachesAlongRouteControl(MainWindowControl2 mainWindow, MapSendContext mapSendContext, MainMapView mapView)
        {
            InitializeComponent();

            Dock = System.Windows.Forms.DockStyle.Fill;

            routeNameLabel = labelRouteName.Text;

            this.mainWindow = mainWindow;
            this.context = mapSendContext;
            this.mapView = mapView;
            listViewCaches.SmallImageList = context.CommonIconsListSmall.ImageList;
            foundCaches = new ArrayList();

            buttonAddToRoute.Enabled = false;

            timer = new System.Windows.Forms.Timer();
            timer.Interval = 500;

            // Called with a null argument to set the slider's maximum, its value and the distance
            // label for the current units before any search.
            OnMeasureSystemChanged(this, null);

            mapSendContext.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);
            MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);
            timer.Tick +=new EventHandler(OnTimerTick);
        }

        /// <summary>
        /// Starts an asynchronous search along routeParam and returns false, without searching, if
        /// the route planner refuses to close. isInProcess is set first so that user-data events
        /// arriving during setup do not start a second search.
        /// </summary>
        public bool FindCaches(MapSend.Planner.RouteHolder2 routeParam)
        {
            isInProcess = true;
            if (!ReferenceEquals(route, routeParam))
            {
                route = routeParam;
            }

            if (!CloseOtherRouteTools())
            {
                isInProcess = false;
                return false;
            }

            Clear();
            labelRouteName.Text = routeNameLabel + " " + route.Name;
            // Reads the radius from the slider at each start, so a value changed since the last
            // search takes effect here.
            searchRadius = MeasureSystem.CurrentToKmUnits(sliderDistance.Value);
            progressBarSearch.Visible = true;
            buttonFind.Text = MapSend.Properties.Resources.stringCommonStop;
            stopSearching = false;
            // The worker only computes foundCaches; the timer's Tick runs on the UI thread and
            // hands the controls over to FinishSearch.
            searchingThread = new System.Threading.Thread(new System.Threading.ThreadStart(SearchThreadHandler));
            searchingThread.Start();
            timer.Start();

            return true;
        }

        /// <summary>
        /// Stops any running search by flag and detaches from the static and context events.
        /// Removal works with new delegate instances because delegates compare equal by target and
        /// method.
        /// </summary>
        public override void Deactivate()
        {
            this.stopSearching = true;
            this.displayResult = false;

            context.UserDataChanged -= new UserDataChangedEventHandler(OnUserDataChanged);
            MeasureSystem.MeasureSystemChanged -= new EventHandler(OnMeasureSystemChanged);

        }
        #region -------------------search------------------
        private void SearchThreadHandler()
        {
            SearchForCaches(route.RouteVpts);
        }

        /// <summary>
        /// Updates the controls only if this control is still the visible right-panel control and
        /// has not been deactivated. isInProcess is reset in every case so that later user-data
        /// changes can start searches again.
        /// </summary>
        private void FinishSearch()
        {
            if (!IsDisposed && ReferenceEquals(mainWindow.CurrentCtrlInRightPanel, this) && mainWindow.CurrentCtrlInRightPanel.Visible && displayResult)
            {
                progressBarSearch.Visible = false;
                buttonFind.Text = MapSend.Properties.Resources.stringSearchSearch; // "Search";
                SetData();
                mapView.GoTo(route.WorldRect);
            }
            isInProcess = false;
        }
        #endregion

        /// <summary>
        /// Closes the street-route bottom panel without asking, then asks the planner to close. A
        /// false result from the planner aborts the search.
        /// </summary>
        private bool CloseOtherRouteTools()
        {
            if (mainWindow.CurrentCtrlInBottomPanel is StreetRouteControl)
            {
                mainWindow.CloseBottomPanel();
            }

            if (!mainWindow.PlannerManager.ClosePlanner())
            {
                return false;
            }
            return true;
        }

        private void Clear()
        {
            listViewCaches.Items.Clear();
            labelSelected.Text = "0 " + MapSend.Properties.Resources.stringCommonSelected;
            buttonAddToRoute.Enabled = false;
        }

        /// <summary>
        /// Sorts the hits into route order and shows each one that is not already a route point.
        /// Every row goes into the first group and shows the distance formatted in the current
        /// units.
        /// </summary>
        private void SetData()
        {
            listViewCaches.BeginUpdate();
            processItemCheck = false;

            Clear();
            CacheInfoComparer cics = new CacheInfoComparer();
            foundCaches.Sort(cics);

            int count = 0;
            foreach (CacheInfo cache in foundCaches)
            {
                if (!cache.isPartOfRoute)
                {
                    ListViewItem lvi = new ListViewItem(cache.cache.Name, listViewCaches.Groups[0]);
                    lvi.SubItems.Add(MeasureSystem.GetDistanceString(cache.distToRoute));
                    lvi.Tag = cache;
                    lvi.ImageIndex = context.CommonIconsListSmall.GetIconIndex(cache.cache);

                    listViewCaches.Items.Add(lvi);

                    count++;
                }
            }

            processItemCheck = true;
            listViewCaches.EndUpdate();
        }

        /// <summary>
        /// Checks every geocache against every route vertex. The distance is the smaller of the
        /// distance to the vertex and the distance to the segment from that vertex to the next one.
        /// Latitudes are negated to match the map's y axis. The last vertex has no following
        /// segment, so its segment distance is Double.MaxValue and only the point distance counts.
        /// A cache already found is looked up by ID and updated when a closer vertex or segment
        /// turns up, so each cache appears once.
        /// </summary>
        private void SearchForCaches(List<MapSend.Planner.RouteVpt> segment)
        {
            foundCaches.Clear();

            MPoint p1 = new MPoint();
            p1.x = p1.y = 0;
            MPoint p2 = new MPoint();
            p2.x = p2.y = 0;

            for (int ix = 0; ix < segment.Count && !stopSearching; ix++)
            {
                MapSend.Planner.RouteVpt routeVpt = segment[ix];

                p1.x = segment[ix].geoPoint.Longitude;
                p1.y = -segment[ix].geoPoint.Latitude;

                if (ix != segment.Count - 1)
                {
                    p2.x = segment[ix + 1].geoPoint.Longitude;
                    p2.y = -segment[ix + 1].geoPoint.Latitude;
                }

                foreach (Geocache ucache in context.UserObjectsManager.Geocaches)
                {
                    double dist = 0;

                    double distToPoint = Calculations.GetIntervalLength(ucache.Longitude, -ucache.Latitude,
                                                                        p1.x, p1.y);
                    double distToSegment = segment.Count > 1 && ix < segment.Count -1 
                                                                ? Calculations.GetDistFromPointToSegment(ucache.Longitude, -ucache.Latitude, p1.x, p1.y, p2.x, p2.y) 
                                                                : Double.MaxValue;

                    dist = Math.Min(distToPoint, distToSegment);

                    if (dist < searchRadius)
                    {
                        bool found = false;
                        for (int i = 0; i < foundCaches.Count; i++)
                        {
                            CacheInfo infoI = (CacheInfo)foundCaches[i];
                            if (infoI.cache.ID == ucache.ID)
                            {
                                if (infoI.distToRoute > dist)
                                {
                                    infoI.distToRoute = dist;
                                    infoI.nearestSubsegment = ix;
                                    infoI.distToSegmentStart = distToPoint;
                                }

                                // Route membership is ORed across vertices, so it stays set once
                                // any vertex within the radius matches.
                                infoI.isPartOfRoute = infoI.isPartOfRoute || IsPartOfRoute(ucache, routeVpt);
                                found = true;
                                break;
                            }                            
                        }

                        if (!found)
                        {
                            CacheInfo cacheInfo = new CacheInfo();
                            cacheInfo.cache = ucache;
                            cacheInfo.distToRoute = dist;
                            cacheInfo.nearestSubsegment = ix;
                            cacheInfo.distToSegmentStart = distToPoint;
                            cacheInfo.isPartOfRoute = IsPartOfRoute(ucache, routeVpt);
                            
                            foundCaches.Add(cacheInfo);
                        }
                    }

                    // Checked inside the inner loop as well so that a stop request is honoured
                    // without waiting for the rest of the caches for this vertex.
                    if (stopSearching)
                        break;
                }
            }
        }

        /// <summary>
        /// True only when the route point holds an initialized user object whose geocache has the
        /// same ID as cache. A null anywhere along that chain gives false.
        /// </summary>
        private bool IsPartOfRoute(Geocache cache, MapSend.Planner.RouteVpt pt)
        {
            if ((pt != null) &&
                (pt.userObj != null) &&
                (pt.userObj.Initialized) &&
                (pt.userObj.Geocache != null) &&
                (pt.userObj.Geocache.ID == cache.ID))
                return true;
           
            return false;
        }

        /// <summary>
        /// Pairs the slider's number with the unit word of a formatted distance. If
        /// GetDistanceValue's sample string were "5 km", everything after the first space, "km",
        /// would be used.
        /// </summary>
        private string GetDistanceValue()
        {
            string s = MeasureSystem.GetDistanceString(5000.0); // нужно только для названия ед. измерения...

            return sliderDistance.Value.ToString() + " " + s.Substring(s.IndexOf(' ') + 1);
        }

        /// <summary>
        /// Adds only local user data of the waypoint, geocache or address-book contact types; other
        /// objects are ignored. The new point takes its position from the user object, negating y
        /// back into latitude. A negative pos appends the point, and any other value inserts it at
        /// that index.
        /// </summary>
        private void AddNode(UserObjectDesc userObject, int pos, List<MapSend.Planner.RouteVpt> routeVpts)
        {
            if (userObject.orig != UserDataOrigin.LocalUDSData)
                return;

            if (userObject.type != UserDataType.Waypoint &&
                userObject.type != UserDataType.Geocache &&
                userObject.type != UserDataType.AddressBookContact)
                return;

            MapSend.Planner.RouteVpt newVpt = new MapSend.Planner.RouteVpt(routeVpts);
            
            newVpt.userObj = new UserObjectHolder(context.UserObjectsManager, userObject);

            newVpt.geoPoint.Longitude = newVpt.userObj.Position.x;
            newVpt.geoPoint.Latitude = -newVpt.userObj.Position.y;
            if (pos < 0)
            {
                routeVpts.Add(newVpt);
                return;
            }

            routeVpts.Insert(pos, newVpt);
        }

        /// <summary>
        /// Sets the stop flag first so that a running worker stops scanning once the panel is
        /// closed.
        /// </summary>
        private void Close()
        {
            stopSearching = true;
            mainWindow.CloseRightPanel();
        }
        
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void listViewCaches_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!processItemCheck)
                return;
            
            labelSelected.Text = listViewCaches.CheckedItems.Count.ToString() + " " + MapSend.Properties.Resources.stringCommonSelected; // " selected";
            buttonAddToRoute.Enabled = (listViewCaches.CheckedItems.Count > 0);
        }

        /// <summary>
        /// Inserts each checked cache after the vertex it was nearest to, walking the sorted rows
        /// from last to first. Later insertions then never shift the indices that earlier rows
        /// still need. Rows on the same segment are each inserted at the same index, so they end up
        /// in ascending order: B(seg 2, 0.3) goes to index 3, then A(seg 2, 0.1) goes to 3 and
        /// pushes B to 4.
        /// </summary>
        private void buttonAddToRoute_Click(object sender, EventArgs e)
        {
            int len = listViewCaches.Items.Count;
            for (int i = 0; i < len; i++)
            {
                ListViewItem it = listViewCaches.Items[len - i - 1];
                if (it.Checked)
                {
                    CacheInfo ai = (CacheInfo)it.Tag;
                    UserObjectDesc ud = new UserObjectDesc(ai.cache);

                    AddNode(ud, ai.nearestSubsegment + 1, route.RouteVpts);
                }
            }
            string s = route.Name;
            route.Name = s;
            // After saving, the change event is raised with this control as sender, so
            // OnUserDataChanged ignores it. The search is then run again on the updated route.
            route.Write();
            context.UpdateUserDataDisplayContainer(true);
            context.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate); 

            listViewCaches.Items.Clear();
            FindCaches(route);
        }
        #region ------------------- eventhandlers ---------------
        /// <summary>
        /// Reloads the route by ID and closes the panel if the route has been deleted. If no search
        /// is running, a new search replaces the list. Otherwise the rows already shown are
        /// refreshed against the current user data.
        /// </summary>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            if (!IsDisposed)
            {
                if (ReferenceEquals(this, sender))
                    return;

                UserObjectsBase.Route newRoute = context.UserObjectsManager.GetRoute(route.Route.ID);
                if (newRoute == null)
                {
                    Close();
                }
                else
                {
                    route = new MapSend.Planner.RouteHolder2(newRoute, false, context);
                    labelRouteName.Text = routeNameLabel + " " + route.Name;

                    if (!isInProcess)
                    {
                        FindCaches(route);
                        return;
                    }
                }

                // Walks backwards so that RemoveAt does not shift rows not yet visited. Rows whose
                // cache no longer exists are dropped, and names and icons are updated for the
                // rest.
                for (int i = listViewCaches.Items.Count - 1; i >= 0; i--)
                {
                    CacheInfo ci = listViewCaches.Items[i].Tag as CacheInfo;
                    if (ci == null)
                        continue;

                    Geocache cache = UDSAccess.GetGeocacheByID(context.UserObjectsManager, ci.cache.ID);
                    if (cache == null)
                    {
                        listViewCaches.Items.RemoveAt(i);
                        labelSelected.Text = listViewCaches.CheckedItems.Count.ToString() + " " + MapSend.Properties.Resources.stringCommonSelected; // " selected";
                        buttonAddToRoute.Enabled = (listViewCaches.CheckedItems.Count > 0);
                    }
                    else
                    {
                        if (cache.Name != ci.cache.Name)
                        {
                            ci.cache = cache;
                            listViewCaches.Items[i].Text = cache.Name;
                            listViewCaches.Items[i].Tag = ci;
                        }
                        listViewCaches.Items[i].ImageIndex = context.CommonIconsListSmall.GetIconIndex(cache);
                    }
                }
            }
        }

        /// <summary>
        /// The slider's upper limit corresponds to 100000 meters in the current large unit. When
        /// results exist and no search is running, the list is rebuilt so that its distance strings
        /// use the new units.
        /// </summary>
        private void OnMeasureSystemChanged(object sender, EventArgs e)
        {
            sliderDistance.Maximum = (int)MeasureSystem.MetersToCurrentLargeUnits(100000.0);
            changeFromCode = true;
            sliderDistance.Value = (int)Math.Round(MeasureSystem.MetersToCurrentLargeUnits(searchRadius));
            changeFromCode = false;
            labelDistance.Text = GetDistanceValue();

            if (foundCaches.Count > 0 && !isInProcess)
                SetData();
        }

        private void sliderDistance_ValueChanged(object sender, EventArgs e)
        {
            if (!changeFromCode)
            {
                searchRadius = MeasureSystem.CurrentToKmUnits(sliderDistance.Value);

                labelDistance.Text = GetDistanceValue();
            }
        }

        /// <summary>
        /// While the worker is alive this button stops the search (FindCaches gives it the stop
        /// text); otherwise it starts a new search.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            if (searchingThread.IsAlive)
            {
                stopSearching = true;
            }
            else
                FindCaches(route);
        }

        /// <summary>
        /// A double-click anywhere except on the checkbox centres the map on the cache at a fixed
        /// scale of 500 and selects its icon.
        /// </summary>
        private void listViewCaches_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListViewHitTestInfo hti = listViewCaches.HitTest(e.Location);
            if (hti.Item != null && hti.Location != ListViewHitTestLocations.StateImage)
            {
                CacheInfo cacheInfo = hti.Item.Tag as CacheInfo;
                if (cacheInfo == null)
                    return;
                mapView.GoTo(cacheInfo.cache.Longitude, -cacheInfo.cache.Latitude, 500.0);
                List<UserObjectDesc> userObjs = new List<UserObjectDesc>();
                UserObjectDesc objDesc = new UserObjectDesc(cacheInfo.cache);
                userObjs.Add(objDesc);
                mapView.SetSelectedIcon(userObjs);
            }  
        }

        /// <summary>
        /// Cancels the check change for a row clicked outside its checkbox, so only the checkbox
        /// itself toggles the check.
        /// </summary>
        private void listViewCaches_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (listViewCaches.Items[e.Index] == clickedItem)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        private void listViewCaches_MouseClick(object sender, MouseEventArgs e)
        {
            clickedItem = null;
            ListViewHitTestInfo hti = listViewCaches.HitTest(e.Location);
            if (hti.Item != null && hti.Location != ListViewHitTestLocations.StateImage)
            {
                clickedItem = hti.Item;
            }
        }

        /// <summary>
        /// Any keyboard input clears the clicked row, so that the space key can still toggle the
        /// checked state of the focused row.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            clickedItem = null;
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Polls the worker thread; when it has ended, the timer is stopped before FinishSearch so
        /// that FinishSearch runs only once per search.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (!this.searchingThread.IsAlive)
            {
                timer.Stop();
                FinishSearch();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so only the base disposal takes effect.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocachesAlongRouteControl));
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonAddToRoute = new DevComponents.DotNetBar.ButtonX();
            this.labelSelected = new DevComponents.DotNetBar.LabelX();
            this.labelDistance = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.sliderDistance = new DevComponents.DotNetBar.Controls.Slider();
            this.panelViewBy = new System.Windows.Forms.Panel();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.progressBarSearch = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.buttonFind = new DevComponents.DotNetBar.ButtonX();
            this.labelRouteName = new DevComponents.DotNetBar.LabelX();
            this.listViewCaches = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDist = new System.Windows.Forms.ColumnHeader();
            this.panelExHeader.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelViewBy.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panelExHeader
            // 
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panelExHeader, "panelExHeader");
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExHeader.Style.GradientAngle = 90;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonAddToRoute);
            this.panelBottom.Controls.Add(this.labelSelected);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // buttonAddToRoute
            // 
            this.buttonAddToRoute.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonAddToRoute, "buttonAddToRoute");
            this.buttonAddToRoute.Name = "buttonAddToRoute";
            this.buttonAddToRoute.Click += new System.EventHandler(this.buttonAddToRoute_Click);
            // 
            // labelSelected
            // 
            resources.ApplyResources(this.labelSelected, "labelSelected");
            this.labelSelected.Name = "labelSelected";
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // labelX2
            // 
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            // 
            // sliderDistance
            // 
            this.sliderDistance.LabelVisible = false;
            resources.ApplyResources(this.sliderDistance, "sliderDistance");
            this.sliderDistance.Minimum = 1;
            this.sliderDistance.Name = "sliderDistance";
            this.sliderDistance.Value = 0;
            this.sliderDistance.ValueChanged += new System.EventHandler(this.sliderDistance_ValueChanged);
            // 
            // panelViewBy
            // 
            this.panelViewBy.Controls.Add(this.panelEx1);
            this.panelViewBy.Controls.Add(this.labelDistance);
            this.panelViewBy.Controls.Add(this.labelRouteName);
            this.panelViewBy.Controls.Add(this.labelX2);
            this.panelViewBy.Controls.Add(this.sliderDistance);
            resources.ApplyResources(this.panelViewBy, "panelViewBy");
            this.panelViewBy.Name = "panelViewBy";
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.progressBarSearch);
            this.panelEx1.Controls.Add(this.buttonFind);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            // 
            // progressBarSearch
            // 
            resources.ApplyResources(this.progressBarSearch, "progressBarSearch");
            this.progressBarSearch.Name = "progressBarSearch";
            this.progressBarSearch.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
            // 
            // buttonFind
            // 
            this.buttonFind.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // labelRouteName
            // 
            resources.ApplyResources(this.labelRouteName, "labelRouteName");
            this.labelRouteName.Name = "labelRouteName";
            // 
            // listViewCaches
            // 
            this.listViewCaches.CheckBoxes = true;
            this.listViewCaches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderDist});
            resources.ApplyResources(this.listViewCaches, "listViewCaches");
            this.listViewCaches.FullRowSelect = true;
            // The groups are made here, not read from the resources: a group deserialized without
            // items has no item list under Mono, and adding it to the list view then fails.
            this.listViewCaches.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            new System.Windows.Forms.ListViewGroup("Found geocaches", System.Windows.Forms.HorizontalAlignment.Left) { Name = "listViewGroupFound" },
            new System.Windows.Forms.ListViewGroup("Geocaches on the route", System.Windows.Forms.HorizontalAlignment.Left) { Name = "listViewGroupGeocaches" }});
            this.listViewCaches.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewCaches.HideSelection = false;
            this.listViewCaches.MultiSelect = false;
            this.listViewCaches.Name = "listViewCaches";
            this.listViewCaches.UseCompatibleStateImageBehavior = false;
            this.listViewCaches.View = System.Windows.Forms.View.Details;
            this.listViewCaches.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewCaches_MouseDoubleClick);
            this.listViewCaches.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewCaches_ItemChecked);
            this.listViewCaches.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewCaches_MouseClick);
            this.listViewCaches.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewCaches_ItemCheck);
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeaderDist
            // 
            resources.ApplyResources(this.columnHeaderDist, "columnHeaderDist");
            // 
            // GeocachesAlongRouteControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewCaches);
            this.Controls.Add(this.panelViewBy);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelExHeader);
            this.Name = "GeocachesAlongRouteControl";
            this.panelExHeader.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelViewBy.ResumeLayout(false);
            this.panelViewBy.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
