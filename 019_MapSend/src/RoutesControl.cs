/*
 * Lists the user's saved routes in a sortable, grouped list view, with a mini map and a list of
 * the points on the selected route. It lets the user delete, duplicate, edit, rename, print and
 * open routes on the main map. Each route from the user objects manager is wrapped in a private
 * list item that caches the route's info and its distances from the main map center. itemsList
 * keeps those items in display order and itemsDict finds them by route ID; after the collections
 * change, the handlers sort them and call SetData, which rebuilds the list view from itemsList.
 * The constructor subscribes to the user-data and measure-system change events, and Dispose
 * unsubscribes through FreeResources.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using MapEngine;
using mgnUds;
using MapSend.Utils;
using MapSend.Planner;
using MapSend.Properties;
using UserObjectsBase;
using MapSend.CommonControls;

namespace MapSend
{
    /// <summary>
    /// Printable panel for the route list. PrintPage passes the routes list view and the title of
    /// the current sort column to the inherited PrintListView.
    /// </summary>
    public class RoutesControl : PrintableControl
    {
        /// <summary>
        /// Panel caption read before any count is added, so each refresh rebuilds the title as
        /// caption plus count instead of adding to an already-counted title.
        /// </summary>
        private string routesPanelName;
        private UserObjectsManager userObjectsManager;
        private MapSendContext mapsendContext;
        /// <summary>
        /// Main map view. Its center is the reference point for both distance columns, and GoTo on
        /// it shows a chosen route or point.
        /// </summary>
        private MainMapView mainView;
        /// <summary>
        /// Mini map created in code and docked into panelMiniMap. It follows the selection and
        /// raises ViewOnMapClick for its view-on-map action.
        /// </summary>
        private MiniMap miniMap;
        /// <summary>
        /// Tool tip provider attached to listViewRoutes; FreeResources disposes it.
        /// </summary>
        private MapSend.Utils.ToolTipProvider toolTipProvider;

        /// <summary>
        /// Row model of the routes list. It caches route info read once from UDS, so sorting and
        /// grouping don't query the route on every comparison. The sort settings are static fields,
        /// so every instance of this control shares them and they persist while the program runs.
        /// </summary>
        private class ListItem : Common.IListItem
        {
            /// <summary>
            /// Replaced by UpdateData on each refresh, which rereads the route info from the new
            /// holder but keeps the two distances as first computed.
            /// </summary>
            public RouteHolder2 route;
            public string origin;
            /// <summary>
            /// Distance from the main map center to the first route point when the item was built;
            /// 0 for a route with no points.
            /// </summary>
            public double distFromOrig;
            public string destination;
            /// <summary>
            /// Distance from the main map center to the last route point when the item was built; 0
            /// for a route with no points.
            /// </summary>
            public double distFromDest;
            public int stopsQty;
            public double totalDist;
            public TimeSpan totalTime;
            /// <summary>
            /// DateTime.MinValue is shown as an empty cell in the Created column.
            /// </summary>
            public DateTime created;
            /// <summary>
            /// Position of the item after the last sort. Compare uses it as the tie-breaker, so
            /// rows with equal keys keep their previous relative order, which List.Sort by itself
            /// does not guarantee.
            /// </summary>
            public uint curOrder;

            /// <summary>
            /// GetRouteInfo fills stops, origin, destination, total distance, creation time and
            /// total time through out parameters. curOrder stays 0 until SortItems numbers the
            /// items.
            /// </summary>
            public ListItem(RouteHolder2 route, double distFromOrig, double distFromDest)
            {
                this.route = route;

                UDSAccess.GetRouteInfo(route.Route,
                    out stopsQty, out origin, out destination, out totalDist, out created, out totalTime);

                this.distFromOrig = distFromOrig;
                this.distFromDest = distFromDest;

                curOrder = 0;
            }

            // Return item's UserObjectHolder.
            public UserObjectHolder ObjectHolder
            {
                // A new holder is built on every read of this property.
                get { return new UserObjectHolder(route.Route); }
            }

            // Compare two list items.
            public static int Compare(ListItem item1, ListItem item2)
            {
                // Stays 0 for a field with no case, leaving curOrder alone to decide the order.
                int res = 0;

                switch (sortField)
                {
                    case SortField.Name:
                        res = string.Compare(item1.route.Name, item2.route.Name);
                        break;

                    case SortField.Origin:
                        res = string.Compare(item1.origin, item2.origin);
                        break;

                    case SortField.DistFromOrig:
                        res = item1.distFromOrig.CompareTo(item2.distFromOrig);
                        break;

                    case SortField.Destination:
                        res = string.Compare(item1.destination, item2.destination);
                        break;

                    case SortField.DistFromDest:
                        res = item1.distFromDest.CompareTo(item2.distFromDest);
                        break;

                    case SortField.Stops:
                        res = item1.stopsQty.CompareTo(item2.stopsQty);
                        break;

                    case SortField.Distance:
                        res = item1.totalDist.CompareTo(item2.totalDist);
                        break;

                    case SortField.Time:
                        res = item1.totalTime.CompareTo(item2.totalTime);
                        break;

                    case SortField.Comment:
                        // Comments are compared with the UDS string comparer instead of
                        // string.Compare.
                        res = UDSAccess.CompareUDSStrings(item1.route.Route.Comment, item2.route.Route.Comment);
                        break;

                    case SortField.Created:
                        res = item1.created.CompareTo(item2.created);
                        break;
                }

                // The direction is applied before the tie-break, so only the key comparison is
                // reversed.
                if (!sortAscending)
                    res = -res;

                if (res == 0)
                    res = item1.curOrder.CompareTo(item2.curOrder);

                return res;
            }

            // Sort order properties.
            public static SortField sortField = SortField.Name;
            /// <summary>
            /// Shared by all instances. Only listViewRoutes_ColumnClick changes these settings;
            /// Compare, GetGroupName, SetData and PrintPage read them.
            /// </summary>
            public static bool sortAscending = true;
        }

        // Routes list.
        List<ListItem> itemsList = new List<ListItem>();
        /// <summary>
        /// itemsList holds the display order and itemsDict maps each route ID to the same ListItem
        /// objects. The two must be changed together, and Dictionary.Add throws if an ID is already
        /// present.
        /// </summary>
        Dictionary<uint, ListItem> itemsDict = new Dictionary<uint, ListItem>();

        /// <summary>
        /// Starts true. A selection change in the points list sets it to false and
        /// ProcesRoutesListClick sets it back to true. OnViewOnMapClick uses it to choose between
        /// showing the route and showing the point.
        /// </summary>
        private bool isRoutesListActive = true;

        // Data for list view column sorting.
        enum SortField { Name, Origin, DistFromOrig, Destination, DistFromDest, Stops, Distance, Time, Comment, Created };
        
        /// <summary>
        /// Order matters here. The mini map and the icon lists must exist before
        /// InitializeItemsList and SetData run, because SetData calls miniMap.FullExtentWithDelay
        /// and CreateRoutesListItem uses icon indices. The event subscriptions come after the first
        /// fill and are undone in FreeResources.
        /// </summary>
        public RoutesControl(UserObjectsManager userObjectsManager, MapSendContext mapsendContext, MainMapView map)
        {
            InitializeComponent();

            // Remember original window title.
            routesPanelName = panelExTop.Text;

            this.userObjectsManager = userObjectsManager;
            this.mapsendContext = mapsendContext;
            mainView = map;

            // Created with null as its second argument and docked to fill the right-hand mini map
            // panel.
            miniMap = new MiniMap(mapsendContext, null);
            miniMap.Dock = DockStyle.Fill;

            miniMap.ViewOnMapClick += OnViewOnMapClick;

            panelMiniMap.Controls.Add(miniMap);

            // Both list views share the common icon list, so any index returned by GetIconIndex is
            // valid in either of them.
            listViewRoutes.SmallImageList = mapsendContext.CommonIconsList.ImageList;
            listViewPointsOnRoute.SmallImageList = mapsendContext.CommonIconsList.ImageList;

            // Initialize items list.
            InitializeItemsList();

            // Set control values.
            SetData();

            // Refreshes the list when another component changes user data; see OnUserDataChanged
            // for the filters.
            mapsendContext.UserDataChanged += OnUserDataChanged;

            // MeasureSystem's event is reached through its type, so it is static and holds this
            // control until FreeResources unsubscribes.
            MeasureSystem.MeasureSystemChanged += OnMeasureSystemChanged;

            toolTipProvider = new MapSend.Utils.ToolTipProvider(listViewRoutes);
        }

        /// <summary>
        /// Rebuilds both collections from userObjectsManager.Routes and sorts them. It does not
        /// touch the list view, so callers follow it with SetData.
        /// </summary>
        private void InitializeItemsList()
        {
            itemsList.Clear();
            itemsDict.Clear();

            // Get map center.
            MPoint mapCenter = mainView.MapView.coordinateSystem.Center.pos;

            foreach (Route route in userObjectsManager.Routes)
            {
                // The holder is built with false here, while Duplicate_Click passes true when it
                // makes its copy.
                RouteHolder2 routeHolder = new RouteHolder2(route, false, mapsendContext);

                ListItem listItem = null;

                // A route without points has no first or last point to measure from, so both
                // distances are 0.
                if (routeHolder.PointsQty == 0)
                    listItem = new ListItem(routeHolder, 0, 0);
                else
                {
                    // Latitude is negated to match the y axis of the map center's position, for
                    // example latitude 45 becomes y = -45. The same sign flip is used everywhere
                    // in this control where a geo point is turned into map coordinates.
                    double distFromOrig = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y, routeHolder.FirstVpt.geoPoint.Longitude, -routeHolder.FirstVpt.geoPoint.Latitude);
                    double distToDest = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y, routeHolder.LastVpt.geoPoint.Longitude, -routeHolder.LastVpt.geoPoint.Latitude);

                    listItem = new ListItem(routeHolder, distFromOrig, distToDest);
                }

                itemsList.Add(listItem);
                // Throws if two routes in the manager share an ID.
                itemsDict.Add(route.ID, listItem);
            }

            // Do initial sort.
            SortItems();
        }

        /// <summary>
        /// Sorts with the current static settings, then numbers curOrder 0..n-1 so the next sort
        /// breaks ties by this order. Example: after sorting by Name, items A, B, C get 0, 1, 2; a
        /// later sort by Stops in which B and C tie keeps B before C.
        /// </summary>
        private void SortItems()
        {
            itemsList.Sort(ListItem.Compare);

            // Update current order.
            for (int n = 0; n < itemsList.Count; n++)
                itemsList[n].curOrder = (uint)n;
        }

        // Refresh list items according to changed user objects.
        private void UpdateData()
        {
            // IDs of every route still in the manager. They are sorted afterwards so the removal
            // pass can use BinarySearch.
            List<uint> ids = new List<uint>();

            // Get map center.
            MPoint mapCenter = mainView.MapView.coordinateSystem.Center.pos;

            // Add new or modified.
            foreach (Route route in userObjectsManager.Routes)
            {
                // A fresh holder is built for every route on each refresh, whether it is new or
                // already listed.
                RouteHolder2 routeHolder = new RouteHolder2(route, false, mapsendContext);

                uint id = route.ID;

                ids.Add(id);

                // For a known ID the existing item gets the new holder and rereads its info in
                // place. Its distance fields keep the values computed when the item was first
                // created.
                if (itemsDict.ContainsKey(id))
                {
                    ListItem listItem = itemsDict[id];
                    listItem.route = routeHolder;

                    // Update route info.
                    UDSAccess.GetRouteInfo(listItem.route.Route,
                        out listItem.stopsQty, out listItem.origin, 
                        out listItem.destination, out listItem.totalDist,
                        out listItem.created, out listItem.totalTime);
                }
                else
                {
                    // For an unknown ID a new item is built exactly as in InitializeItemsList and
                    // appended; its final place is fixed by the sort below.
                    ListItem listItem = null;

                    if (routeHolder.PointsQty == 0)
                        listItem = new ListItem(routeHolder, 0, 0);
                    else
                    {
                        double distFromOrig = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y, routeHolder.FirstVpt.geoPoint.Longitude, -routeHolder.FirstVpt.geoPoint.Latitude);
                        double distToDest = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y, routeHolder.LastVpt.geoPoint.Longitude, -routeHolder.LastVpt.geoPoint.Latitude);

                        listItem = new ListItem(routeHolder, distFromOrig, distToDest);
                    }

                    itemsList.Add(listItem);
                    itemsDict.Add(id, listItem);
                }
            }

            // BinarySearch needs a sorted list, so this sort must come before the removal pass.
            ids.Sort();

            // Delete missed.
            for (int n = itemsList.Count - 1; n >= 0; n--)
            {
                // Walking backwards keeps the remaining indices valid while RemoveAt shifts later
                // items. A negative BinarySearch result means the route is gone from the manager,
                // so it is removed from both collections.
                if (ids.BinarySearch(itemsList[n].route.Route.ID) < 0)
                {
                    itemsDict.Remove(itemsList[n].route.Route.ID);
                    itemsList.RemoveAt(n);
                }
            }

            // Sort.
            SortItems();

            // The rebuild comes after sorting, because new items were appended at the end of
            // itemsList.
            SetData();
        }

        /// <summary>
        /// Called from Dispose. Disposes the tool tip provider and undoes the event subscriptions
        /// made in the constructor, so no later event reaches a disposed control through them.
        /// </summary>
        private void FreeResources()
        {
            // Destroy tool tip provider.
            toolTipProvider.Dispose();

            mapsendContext.UserDataChanged -= OnUserDataChanged;

            MeasureSystem.MeasureSystemChanged -= OnMeasureSystemChanged;
        }

        private void OnMeasureSystemChanged(object obj, EventArgs e)
        {
            // Ignores an event that arrives after the control is disposed.
            if (IsDisposed)
                return;

            // Update list view.
            SetData();
        }

        /// <summary>
        /// Only sorts by distance from origin, distance from destination, creation date and total
        /// length produce groups. Any other sort field returns null and the rows stay ungrouped.
        /// The group names themselves come from Grouping.
        /// </summary>
        private string GetGroupName(ListItem route)
        {
            switch(ListItem.sortField)
            {
                case SortField.DistFromOrig:
                    return Grouping.GetDistanceGroupName(route.distFromOrig);

                case SortField.DistFromDest:
                    return Grouping.GetDistanceGroupName(route.distFromDest);

                case SortField.Created:
                    return Grouping.GetGroupName(route.created);

                case SortField.Distance:
                    return Grouping.GetLengthGroupName(route.totalDist);
            }

            return null;
        }

        /// <summary>
        /// Finds an existing group by its header text, or creates and registers one the first time
        /// a name appears, so rows with the same name share a group. A null name means no group.
        /// The search is linear over Groups for each row.
        /// </summary>
        private ListViewGroup GetGroup(string groupName)
        {
            if (groupName == null)
                return null;

            foreach (ListViewGroup group in listViewRoutes.Groups)
                if (group.Header == groupName)
                    return group;

            ListViewGroup newGroup = new ListViewGroup(groupName);
            listViewRoutes.Groups.Add(newGroup);

            return newGroup;
        }

        private ListViewGroup GetGroup(ListItem route)
        {
            return GetGroup(GetGroupName(route));
        }

        // Create list item from list item.
        private ListViewItem CreateRoutesListItem(ListItem in_list_item)
        {
            Route route = in_list_item.route.Route;

            // Days are split off because TimeSpan.ToString would print them as d.hh:mm:ss.
            // Example: 1 day 2 h 30 min becomes "1 " plus the localized days word plus "
            // 02:30:00".
            TimeSpan ts = in_list_item.totalTime;

            string time = "";
            if (ts.Days > 0)
            {
                time = ts.Days.ToString() + " " + Resources.stringTimeDays + " ";
                ts = ts.Subtract(new TimeSpan(ts.Days, 0, 0, 0));
            }
            time = time + ts.ToString();

            // The subitem order must follow the listViewRoutes column order, which is also the
            // SortField order used by SetSortIcon. Line breaks in the comment are flattened to
            // spaces so it fits one cell.
            ListViewItem li = new ListViewItem(new string[] {
                route.Name,
                in_list_item.origin,
                MeasureSystem.GetDistanceString(in_list_item.distFromOrig),
                in_list_item.destination,
                MeasureSystem.GetDistanceString(in_list_item.distFromDest),
                in_list_item.stopsQty.ToString(),
                MeasureSystem.GetDistanceString(in_list_item.totalDist),
                time,
                route.Comment.Replace("\r\n", " "),
                (in_list_item.created == DateTime.MinValue) ? "" : in_list_item.created.ToString()});
            // The Tag links the row back to its row model; other handlers cast it to ListItem.
            li.Tag = in_list_item;
            li.Group = GetGroup(in_list_item);

            // Every route row gets the same generic route icon.
            li.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Route, "");

            return li;
        }
        // Update list items in view.
        private void SetData()
        {
            // Rebuilds the routes list view from itemsList, keeping its selection and focus
            // through ListItemsStates. The mini map is reset to its full extent with a delay
            // before the rebuild.
            miniMap.FullExtentWithDelay();

            Common.ListItemsStates listItemsStates = new Common.ListItemsStates(listViewRoutes);

            // The point that was selected and the one that was focused are read before the
            // rebuild, so they can be matched again by id afterwards.
            RouteVpt initiallySelectedPoint = listViewPointsOnRoute.SelectedItems.Count != 0 ? listViewPointsOnRoute.SelectedItems[0].Tag as RouteVpt : null;
            RouteVpt initiallyFocusedPoint = listViewPointsOnRoute.FocusedItem != null ? listViewPointsOnRoute.FocusedItem.Tag as RouteVpt : null;


            // BeginUpdate and EndUpdate stop repainting while every row is recreated.
            listViewRoutes.BeginUpdate();

            // Groups are cleared as well, so GetGroup recreates only the groups needed under the
            // current sort.
            listViewRoutes.Groups.Clear();
            listViewRoutes.Items.Clear();

            foreach (ListItem item in itemsList)
            {
                ListViewItem lvItem = CreateRoutesListItem(item);
                if (lvItem != null)
                    listViewRoutes.Items.Add(lvItem);
            }

            // The title shows the count, for example the caption plus " (12)" for twelve routes.
            panelExTop.Text = routesPanelName + " (" + itemsList.Count.ToString() + ")";

            // Reapplies the states captured before the rows were cleared, while updates are still
            // suspended.
            listItemsStates.Apply(listViewRoutes);
            // The SortField value doubles as the column index, which relies on the enum matching
            // the column order.
            listViewRoutes.SetSortIcon((int)ListItem.sortField, ListItem.sortAscending ? SortOrder.Ascending : SortOrder.Descending);

            listViewRoutes.EndUpdate();

            // Scrolling the focused row into view is done after EndUpdate.
            listItemsStates.ShowFocused();



            // Delete all is only available while at least one row is listed.
            buttonDeleteAll.Enabled = listViewRoutes.Items.Count > 0;

            // Restores the point selection by matching ids. If no point was selected, nothing is
            // restored, even when a point had focus.
            if (initiallySelectedPoint != null)
            {

                for (int i = 0; i < listViewPointsOnRoute.Items.Count; i++)
                {
                    RouteVpt p = listViewPointsOnRoute.Items[i].Tag as RouteVpt;
                    if (initiallySelectedPoint.id == p.id)
                        listViewPointsOnRoute.Items[i].Selected = true;
                    if (initiallyFocusedPoint != null && initiallyFocusedPoint.id == p.id)
                    {
                        listViewPointsOnRoute.Items[i].Focused = true;
                        listViewPointsOnRoute.Items[i].EnsureVisible();
                    }
                }
            }
        }

        // retrieves item image corresponding to uo type
        private ListViewItem CreateItemForPointsOnRouteList(RouteVpt ph, double distance)
        {
            // Builds one row of the points list, or returns null for a geocache when the combo
            // filter excludes geocaches, and the caller skips null rows. The name and icon come
            // from the saved user object when it is initialized, else from the maneuver type when
            // that is non-negative, else from the default via point name with the waypoint icon.
            UserObjectHolder uoh = ph.userObj;

            //if uo is not saved to UDS skip it or uo is geocache and we don't need geocaches
            if ((uoh != null) && (uoh.Initialized) && (uoh.Type == UserDataType.Geocache) && ((comboBoxExPointsSelect.SelectedItem == comboItemNoGeocaches)))
                return null;

            ListViewItem li = new ListViewItem();

            if ((uoh != null) && (uoh .Initialized))
            {
                li.Text = uoh.NameUI;
                li.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(uoh, userObjectsManager);
            }
            else
                if (ph.maneuverType >= 0)
            {
                li.Text = StreetRouteControl.GetManeuverName((EManeuverNo)ph.maneuverType);
                li.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Maneuver, 
                    StreetRouteControl.GetManeuverIconName((EManeuverNo)ph.maneuverType));
            }
            else
            {
                li.Text = Resources.DefaultViaPointName;
                li.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Waypoint, "");
            }

            // Second column: the cumulative distance from the start of the route, as passed in by
            // the caller.
            li.SubItems.Add(MeasureSystem.GetDistanceString(distance));

            // Line breaks and <BR> tags are turned into spaces and the ends are trimmed, so the
            // comment fits one cell. Example: "a\r\nb<BR>" becomes "a b".
            if ((uoh != null) && (uoh.Initialized) && (uoh.Comment != null))
            {
                string comment = uoh.Comment;
                comment = comment.Replace("\r\n", " ");
                comment = comment.Replace("<BR>", " ");
                comment = comment.Trim();
                li.SubItems.Add(comment);
            }
            else
                li.SubItems.Add("");

            // The timestamp comes from the user object when it is initialized, else from the route
            // point itself. DateTime.MinValue stays blank.
            string tss = "";
            if ((uoh != null) && (uoh.Initialized))
            {
                DateTime ts = uoh.TimeStamp;
                if (ts != DateTime.MinValue)
                    tss = ts.ToString();
            }
            else {
                if (ph.timeStamp != DateTime.MinValue)
                    tss = ph.timeStamp.ToString();
            }
            li.SubItems.Add(tss);

            li.Tag = ph;

            return li;
        }

        /// <summary>
        /// Fills the points list for exactly one selected route and clears it for any other
        /// selection count. The loop body runs at most once and then breaks.
        /// </summary>
        private void PointsOnRoutesSetData()
        {
            if (listViewRoutes.SelectedItems.Count != 1)
            {
                listViewPointsOnRoute.Groups.Clear();
                listViewPointsOnRoute.Items.Clear();
                return;
            }

            listViewPointsOnRoute.BeginUpdate();

            listViewPointsOnRoute.Groups.Clear();
            listViewPointsOnRoute.Items.Clear();

            foreach (ListViewItem item in listViewRoutes.SelectedItems)
            {
                RouteHolder2 routeHolder = (item.Tag as ListItem).route;
                if (routeHolder == null)
                    break;

                // Get distance from the beginning of route to all points.
                double distance = 0;

                // The distance builds up segment by segment. With segments of 2 and 3 units, the
                // rows show 0, 2 and 5.
                RouteVpt prev_pt = null;

                foreach (RouteVpt ph in routeHolder.RouteVpts)
                {
                    if (prev_pt != null)
                    {
                        double seg_length = Calculations.GetIntervalLength(prev_pt.geoPoint.Longitude,
                            -prev_pt.geoPoint.Latitude, ph.geoPoint.Longitude, -ph.geoPoint.Latitude);
                        distance += seg_length;
                    }

                    // A skipped row still advances prev_pt, so distances are measured along the
                    // whole route even while geocaches are hidden.
                    ListViewItem li = CreateItemForPointsOnRouteList(ph, distance);
                    if (li != null)
                      listViewPointsOnRoute.Items.Add(li);
                    
                    prev_pt = ph;
                }

                break;
            }

            listViewPointsOnRoute.EndUpdate();
        }

        /// <summary>
        /// Ignores changes raised by this control itself, such as the one from Duplicate_Click, and
        /// changes that arrive while another main control is active.
        /// </summary>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            if (sender == this)
                return;

            if (MainFrame2007.Instance.ActiveMainControl != this)
                return;

            UpdateData();
        }

        private void buttonXClose_Click(object sender, EventArgs e)
        {
            MainFrame2007.Instance.SwitchToMainView();
        }

        /// <summary>
        /// After the user confirms, removes every selected route from both collections and from the
        /// list view, then deletes them all in one DeleteUDSObjectsForm call. Nothing happens when
        /// no row is selected or the user answers No.
        /// </summary>
        private void DeleteSelectedRoutes()
        {
            int selCount = listViewRoutes.SelectedItems.Count;

            if (selCount == 0)
                return;

            string text = string.Format(Resources.ObjectsDeleteWarning, Resources.stringUDSRoute_s);

            DialogResult res = 
                MessageBoxEx.Show(this, text,
                Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (res != DialogResult.Yes)
                return;

            listViewRoutes.BeginUpdate();

            // Sized to the number of selected rows, one descriptor per route.
            List<UserObjectDesc> objList = new List<UserObjectDesc>(listViewRoutes.SelectedItems.Count);
 
            foreach(ListViewItem item in listViewRoutes.SelectedItems)
            {
                ListItem li = item.Tag as ListItem;

                RouteHolder2 routeHolder = li.route;

                // The dictionary and the list are updated together so they stay in step.
                itemsDict.Remove(li.route.Route.ID);
                itemsList.Remove(li);

                listViewRoutes.Items.Remove(item);

                UserObjectDesc uod = new UserObjectDesc(routeHolder.Route);
                objList.Add(uod);
            }

            DeleteUDSObjectsForm.DeleteObjects(mapsendContext, objList, true, this, null);

            listViewRoutes.EndUpdate();

            // Selects the row that still has focus after the removal, so a row stays selected.
            if (listViewRoutes.FocusedItem != null)
                listViewRoutes.FocusedItem.Selected = true;

            buttonDeleteAll.Enabled = listViewRoutes.Items.Count > 0;
            // The count comes from the list view, because SetData is not called on this path.
            panelExTop.Text = routesPanelName + " (" + listViewRoutes.Items.Count.ToString() + ")";
        }

        /// <summary>
        /// Acts only on a single selection. It moves the main view to the route's world rectangle
        /// and switches to the main view; an invalid rectangle leaves both unchanged.
        /// </summary>
        private void ShowSelectedRoute()
        {
            if (listViewRoutes.SelectedItems.Count != 1)
                return;

            foreach (ListViewItem item in listViewRoutes.SelectedItems)
            {
                ListItem li = item.Tag as ListItem;

                RouteHolder2 routeHolder = li.route;
                if (routeHolder != null)
                {
                    MWorldRect rect = new UserObjectHolder(routeHolder.Route).WorldRect;
                    if (!rect.IsValid())
                        break;

                    // Redraw map, sliding it to the new route center.
                    mainView.GoTo(rect);

                    MainFrame2007.Instance.SwitchToMainView();
                    break;
                }
            }
        }

        /// <summary>
        /// Delete removes the selected routes, Return shows the selected route, and Ctrl+A selects
        /// every row through a native call on the list handle under a wait cursor.
        /// </summary>
        private void listViewRoutes_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                DeleteSelectedRoutes();

            if (e.KeyCode == Keys.Return)
                ShowSelectedRoute();

            if ((e.Control) && (e.KeyCode == Keys.A))
            {
                // Set wait cursor.
                Cursor prevCursor = Cursor;
                Cursor = Cursors.WaitCursor;
                FileOperationWrapper.SelectAllInList(listViewRoutes.Handle);

                // Restore cursor.
                Cursor = prevCursor;
            }
        }

        /// <summary>
        /// Only a left double-click on a row opens that route for editing.
        /// </summary>
        private void listViewRoutes_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            ListViewItem item = listViewRoutes.HitTest(e.Location).Item;
            if (item == null)
                return;

            RouteHolder2 routeHolder = (item.Tag as ListItem).route;
            if (routeHolder == null)
                return;

            EditRoute(routeHolder);
        }

        /// <summary>
        /// The mini map's view-on-map action shows the selected route or the selected point,
        /// depending on which list was last active.
        /// </summary>
        private void OnViewOnMapClick(object sender, EventArgs e)
        {
            if (isRoutesListActive)
            {
                ShowSelectedRoute();
            }
            else
            {
                ShowSelectedPointOnRoute();
            }

        }

        /// <summary>
        /// Needs exactly one selected point. It slides the main view to that point, with latitude
        /// negated like everywhere else here, and then switches to the main view.
        /// </summary>
        private void ShowSelectedPointOnRoute()
        {
            // Some point on route should be selected.
            if (listViewPointsOnRoute.SelectedIndices.Count != 1)
                return;

            // Get the selected point.
            RouteVpt userPoint = (RouteVpt)listViewPointsOnRoute.SelectedItems[0].Tag;

            // Slide the main view on the point being shown.
            mainView.GoTo(userPoint.geoPoint.Longitude, -userPoint.geoPoint.Latitude, 1500);

            // Go to the main view.
            MainFrame2007.Instance.SwitchToMainView();
        }

        /// <summary>
        /// Enables the single-route actions only when exactly one row is selected, while Delete
        /// stays available for a multiple selection. The mini map zooms to the route or, when its
        /// rectangle is invalid, to the whole world from -180 to 180 and -90 to 90.
        /// </summary>
        private void listViewRoutes_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int selcount = listViewRoutes.SelectedItems.Count;
            if (selcount == 1)
            {
                ListViewItem item = listViewRoutes.SelectedItems[0];

                RouteHolder2 routeHolder = (item.Tag as ListItem).route;
                MWorldRect rect = new UserObjectHolder(routeHolder.Route).WorldRect;
                if (rect.IsValid())
                    miniMap.Locate(rect);
                else
                    miniMap.Locate(new MWorldRect(-180, -90, 180, 90));

                buttonDuplicate.Enabled = true;
                buttonEdit.Enabled = true;
                buttonProperties.Enabled = true;
                buttonDelete.Enabled = true;
                buttonXFindGeocaches.Enabled = true;
                // Street routing is offered only when the map engine reports that routing is
                // available.
                buttonStreetRoute.Enabled = this.mapsendContext.MapEngine.IsRoutingAvailable;
            }
            else
            {
                miniMap.FullExtentWithDelay();

                buttonDuplicate.Enabled = false;
                buttonEdit.Enabled = false;
                buttonProperties.Enabled = false;
                buttonXFindGeocaches.Enabled = false;
                buttonStreetRoute.Enabled = false;

                if (selcount == 0)
                    buttonDelete.Enabled = false;
                else
                    buttonDelete.Enabled = true;

                
            }
            // The points list follows every selection change, so it is cleared for zero or several
            // selections.
            PointsOnRoutesSetData();
        }

        /// <summary>
        /// Marks the points list as active. On selection the mini map centers on the point; on
        /// deselection it returns to the rectangle of the first selected route, if that rectangle
        /// is valid.
        /// </summary>
        private void listViewPointsOnRoute_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            isRoutesListActive = false;

            MPoint p;
            if (e.IsSelected)
            {
                // MultiSelect is off for this list, so index 0 is the one selected point.
                RouteVpt ph = (RouteVpt)listViewPointsOnRoute.SelectedItems[0].Tag;
                p.x = ph.geoPoint.Longitude;
                p.y = -ph.geoPoint.Latitude;
                miniMap.Locate(p);
            }
            else
            {
                foreach (ListViewItem item in listViewRoutes.SelectedItems)
                {
                    RouteHolder2 routeHolder = (item.Tag as ListItem).route;
                    MWorldRect rect = new UserObjectHolder(routeHolder.Route).WorldRect;
                    if (rect.IsValid())
                        miniMap.Locate(rect);

                    break;
                }
            }

        }

        private void comboBoxExPointsSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the points list so the geocache filter takes effect at once.
            PointsOnRoutesSetData();
        }

        /// <summary>
        /// Copies the first selected route through the SaveRoute dialog and stops if the dialog
        /// wrote nothing. Otherwise it raises UserDataChanged with this control as sender, which
        /// OnUserDataChanged ignores, and adds the new item to the collections directly.
        /// </summary>
        private void Duplicate_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewRoutes.SelectedItems)
            {
                ListItem li = item.Tag as ListItem;

                RouteHolder2 routeHolder = li.route;
                if (routeHolder != null)
                {
                    RouteHolder2 newRoute = new RouteHolder2(routeHolder.Route, true, mapsendContext);

                    SaveRoute dlg = new SaveRoute(mapsendContext, newRoute, true,
                        Resources.stringPlannerSaveRoute, null, routeHolder.Route);

                    dlg.ShowDialog();
                    if (!dlg.IsWritten)
                        break;

                    // Notify that we added new user objects.
                    mapsendContext.RaiseUserDataChanged(this, new UserDataChangedEventArgs(UserDataChangedState.ObjectAdded, null));

                    // Refreshes the user-data display container before the local list is updated.
                    mapsendContext.UpdateUserDataDisplayContainer(true);

                    // Create new list item.
                    ListItem newItem = null;

                    if (newRoute.PointsQty == 0)
                        newItem = new ListItem(newRoute, 0, 0);
                    else
                    {
                        // Get map center.
                        MPoint mapCenter = mainView.MapView.coordinateSystem.Center.pos;

                        double distFromOrig = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y, newRoute.FirstVpt.geoPoint.Longitude, -newRoute.FirstVpt.geoPoint.Latitude);
                        double distToDest = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y, newRoute.LastVpt.geoPoint.Longitude, -newRoute.LastVpt.geoPoint.Latitude);

                        newItem = new ListItem(newRoute, distFromOrig, distToDest);
                    }

                    // The new route's ID must not already be in itemsDict, or Add throws.
                    itemsList.Add(newItem);
                    itemsDict.Add(newRoute.Route.ID, newItem);

                    itemsList.Sort(ListItem.Compare);

                    // Redraw list view.
                    SetData();

                    // Focus is moved to the list so the selection made next is visible and active.
                    listViewRoutes.Focus();

                    // Select it.
                    foreach (ListViewItem lvItem in listViewRoutes.Items)
                        if ((lvItem.Tag as ListItem).route.Route.ID == newRoute.Route.ID)
                        {
                            // Only the copy ends up selected and focused.
                            listViewRoutes.SelectedItems.Clear();
                            lvItem.Selected = true;
                            lvItem.Focused = true;

                            break;
                        }

                    break;
                }
            }
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // Focus goes back to the list after deleting, so keyboard work can continue.
            DeleteSelectedRoutes();

            listViewRoutes.Focus();
        }

        /// <summary>
        /// Needs one selected route. It closes this panel before starting the geocache search, and
        /// shows the search control in the right panel only if FindCaches reports success.
        /// </summary>
        private void buttonXFindGeocaches_Click(object sender, EventArgs e)
        {
            if (listViewRoutes.SelectedItems.Count != 1)
                return;

            RouteHolder2 routeHolder = (listViewRoutes.SelectedItems[0].Tag as ListItem).route;
            if (routeHolder == null)
                return;

            // Close the planner panel.
            Common.CloseWindow(this);

            MainWindowControl2 mainWindowControl = MainFrame2007.Instance.MainWindowControl;

            GeocachesAlongRouteControl control = new GeocachesAlongRouteControl(mainWindowControl, mapsendContext, mainView);
            if (control.FindCaches(routeHolder))
            {
                // Switch tool window to progress window.
                mainWindowControl.ShowInRightPanel(control);
            }
        }
        
        /// <summary>
        /// Unlike the geocache search, this panel closes only after the route calculation succeeds.
        /// On failure the new control is deactivated and the panel stays open.
        /// </summary>
        private void buttonStreetRoute_Click(object sender, EventArgs e)
        {
            if (listViewRoutes.SelectedItems.Count != 1)
                return;

            RouteHolder2 routeHolder = (listViewRoutes.SelectedItems[0].Tag as ListItem).route;
            if (routeHolder == null)
                return;

            MainWindowControl2 mainWindowControl = MainFrame2007.Instance.MainWindowControl;


            StreetRouteControl control = new StreetRouteControl(mapsendContext, mainView, mainWindowControl);

            if (control.CalculateRoute(routeHolder))
            {
                // Close the planner panel.
                Common.CloseWindow(this);
                mainWindowControl.ShowInBottomPanel(control);
            }
            else
            {
                control.Deactivate();
            }
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            if (listViewRoutes.SelectedItems.Count != 1)
                return;

            RouteHolder2 routeHolder = (listViewRoutes.SelectedItems[0].Tag as ListItem).route;
            if (routeHolder == null)
                return;

            EditRoute(routeHolder);
        }

        /// <summary>
        /// Gives the route to the planner to continue editing, moves the main view to the route
        /// when its rectangle is valid, then closes this panel. The rectangle is read before
        /// ContinueRoute is called.
        /// </summary>
        private void EditRoute(RouteHolder2 route)
        {
            MWorldRect routeRect = new UserObjectHolder(route.Route).WorldRect;

            MainFrame2007 mainFrame = MainFrame2007.Instance;
            mainFrame.MainWindowControl.PlannerManager.ContinueRoute(route.Route);

            if (routeRect.IsValid())
                mainView.GoTo(routeRect);

            Common.CloseWindow(this);
        }

        /// <summary>
        /// Same button and mini-map logic as listViewRoutes_ItemSelectionChanged, but it also marks
        /// the routes list as active and disables Delete when nothing is selected. It reads
        /// SelectedItems[0], so isRouteSelected must only be true while a row is selected.
        /// </summary>
        private void ProcesRoutesListClick(bool isRouteSelected, ListViewItem item)
        {
            isRoutesListActive = true;

            if (isRouteSelected)
            {
                RouteHolder2 routeHolder = (listViewRoutes.SelectedItems[0].Tag as ListItem).route;
                MWorldRect rect = new UserObjectHolder(routeHolder.Route).WorldRect;
                if (rect.IsValid())
                    miniMap.Locate(rect);
                else
                    miniMap.Locate(new MWorldRect(-180, -90, 180, 90));

                buttonDuplicate.Enabled = true;
                buttonEdit.Enabled = true;
                buttonProperties.Enabled = true;
                buttonDelete.Enabled = true;
                buttonXFindGeocaches.Enabled = true;
                buttonStreetRoute.Enabled = this.mapsendContext.MapEngine.IsRoutingAvailable;
            }
            else
            {
                miniMap.FullExtentWithDelay();

                buttonDuplicate.Enabled = false;
                buttonEdit.Enabled = false;
                buttonProperties.Enabled = false;
                buttonDelete.Enabled = false;
                buttonXFindGeocaches.Enabled = false;
                buttonStreetRoute.Enabled = false;
                
            }
            PointsOnRoutesSetData();
        }

        /// <summary>
        /// After confirmation, deletes every route held by the manager, not only the listed ones,
        /// then rebuilds the collections and the view from whatever remains. The state of every
        /// button follows the remaining row count.
        /// </summary>
        private void buttonDeleteAll_Click(object sender, EventArgs e)
        {
            DialogResult res = 
                MessageBoxEx.Show(this,
                             string.Format(Resources.ObjectDeleteAllWarning, Resources.stringUDSRoutes),
                             Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (res != DialogResult.Yes)
            {
                listViewRoutes.Focus();
                return;
            }

            // Create a list of route objects to delete.
            List<UserObjectDesc> routes = new List<UserObjectDesc>();

            foreach (Route route in mapsendContext.UserObjectsManager.Routes)
            {
                routes.Add(new UserObjectDesc(route));
            }

            DeleteUDSObjectsForm.DeleteObjects(mapsendContext, routes, true, this, null);

            // The list is rebuilt from the manager instead of being cleared, so any route still
            // present after the deletion stays listed.
            InitializeItemsList();
            SetData();

            // Clear points on route list.
            PointsOnRoutesSetData();

            buttonDeleteAll.Enabled = listViewRoutes.Items.Count > 0;
            buttonDelete.Enabled = listViewRoutes.Items.Count > 0;
            buttonEdit.Enabled = listViewRoutes.Items.Count > 0;
            buttonDuplicate.Enabled = listViewRoutes.Items.Count > 0;
            buttonProperties.Enabled = listViewRoutes.Items.Count > 0;
            buttonXFindGeocaches.Enabled = listViewRoutes.Items.Count > 0;
            buttonStreetRoute.Enabled = 
                (listViewRoutes.Items.Count > 0) && mapsendContext.MapEngine.IsRoutingAvailable;

             panelExTop.Text = routesPanelName + " (" + listViewRoutes.Items.Count.ToString() + ")";
        }

        /// <summary>
        /// Maps the static sort field to the header text of its column and passes that, with the
        /// routes list view, to PrintListView.
        /// </summary>
        public override bool PrintPage(PrintPageEventArgs page, string copyrightText)
        {
            string sortField = "";

            switch (ListItem.sortField)
            {
                case SortField.Comment:
                    sortField = columnRoutesComment.Text;
                    break;
                case SortField.Created:
                    sortField = columnRoutesCreated.Text;
                    break;
                case SortField.Destination:
                    sortField = columnRoutesDestination.Text;
                    break;
                case SortField.Distance:
                    sortField = columnRoutesDist.Text;
                    break;
                case SortField.DistFromDest:
                    sortField = columnRoutesDistDest.Text;
                    break;
                case SortField.DistFromOrig:
                    sortField = columnRoutesDistOrig.Text;
                    break;
                case SortField.Name:
                    sortField = columnRoutesName.Text;
                    break;
                case SortField.Origin:
                    sortField = columnRoutesOrigin.Text;
                    break;
                case SortField.Stops:
                    sortField = columnRoutesStops.Text;
                    break;
                case SortField.Time:
                    sortField = columnRoutesTime.Text;
                    break;
            }
            return base.PrintListView(listViewRoutes, page, copyrightText, sortField);
        }

        /// <summary>
        /// Stores the print control in the inherited printControl field, then starts printing with
        /// this control as the source.
        /// </summary>
        public override bool Print(PrintControl prntControl)
        {
            printControl = prntControl;
            printControl.DoPrint(this);
            return true;
        }
        /// <summary>
        /// Same as Print, but opens the preview instead of printing.
        /// </summary>
        public override bool ShowPrintPreview(PrintControl prntControl)
        {
            printControl = prntControl;
            printControl.ShowPrintPreview(this);
            return true;
        }

        /// <summary>
        /// Runs only when the panel is hidden. It calls SetRoutesStableCondition with true and the
        /// current RoutesVisible value, and when routes are not visible it clears the tile cache
        /// and redraws all maps.
        /// </summary>
        private void RoutesControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                return;

            mapsendContext.MapEngine.userDisplayOptions.SetRoutesStableCondition(true, mapsendContext.MapEngine.userDisplayOptions.RoutesVisible);
            if (!mapsendContext.MapEngine.userDisplayOptions.RoutesVisible)
            {
                mapsendContext.MapEngine.ClearTilesCache(true);
                mapsendContext.MapEngine.RedrawAllMaps();
            }
        }

        /// <summary>
        /// Counterpart of the hide handler: on load it calls SetRoutesStableCondition with false
        /// and true, and again clears the tile cache and redraws all maps when routes are not
        /// visible.
        /// </summary>
        private void RoutesControl_Load(object sender, EventArgs e)
        {
            mapsendContext.MapEngine.userDisplayOptions.SetRoutesStableCondition(false, true);
            if (!mapsendContext.MapEngine.userDisplayOptions.RoutesVisible)
            {
                mapsendContext.MapEngine.ClearTilesCache(true);
                mapsendContext.MapEngine.RedrawAllMaps();
            }
        }

        /// <summary>
        /// Opens the property editor of the planner for the first selected route. On success it
        /// refreshes the user-data display and this list.
        /// </summary>
        private void buttonProperties_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewRoutes.SelectedItems)
            {
                RouteHolder2 routeHolder = (item.Tag as ListItem).route;

                if (routeHolder != null)
                {
                    PlannerManager plannerManager = MainFrame2007.Instance.MainWindowControl.PlannerManager;

                    if (plannerManager.ModifyRouteProperties(routeHolder))
                    {
                        //Update user data container to reflect new route name
                        mapsendContext.UpdateUserDataDisplayContainer(true);

                        // Only SetData runs here; itemsList is not sorted again, so an edited
                        // route keeps its position until the next sort.
                        SetData();

                        listViewRoutes.Focus();
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Clicking the current sort column reverses its direction, and clicking another column
        /// sorts it ascending, except Created, which starts descending. Columns are matched by
        /// DisplayIndex, and a click on any other column returns without sorting. Example: with
        /// Name ascending, a click on Name gives descending, then a click on Stops gives Stops
        /// ascending.
        /// </summary>
        private void listViewRoutes_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == columnRoutesName.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Name)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Name;
            }
            else if (e.Column == columnRoutesOrigin.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Origin)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Origin;
            }
            else if (e.Column == columnRoutesDistOrig.DisplayIndex)
            {
                if (ListItem.sortField == SortField.DistFromOrig)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.DistFromOrig;
            }
            else if (e.Column == columnRoutesDestination.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Destination)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Destination;
            }
            else if (e.Column == columnRoutesDistDest.DisplayIndex)
            {
                if (ListItem.sortField == SortField.DistFromDest)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.DistFromDest;
            }
            else if (e.Column == columnRoutesStops.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Stops)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Stops;
            }
            else if (e.Column == columnRoutesDist.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Distance)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Distance;
            }
            else if (e.Column == columnRoutesTime.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Time)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Time;
            }
            else if (e.Column == columnRoutesComment.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Comment)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;

                ListItem.sortField = SortField.Comment;
            }
            else if (e.Column == columnRoutesCreated.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Created)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = false;

                ListItem.sortField = SortField.Created;
            }
            else
                return;
 
            // Sorting numbers curOrder again, and SetData then rebuilds the rows, groups and sort
            // icon for the new order.
            SortItems();
            SetData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing: first the designer components, then
            // FreeResources with its unsubscriptions and tool tip.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            if (disposing)
            {
                FreeResources();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer container for the components; disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelEx panelExTop;
        private ButtonX buttonXClose;
        private ButtonX buttonXFindGeocaches;
        private Panel panelRight;
        private Panel panelMiniMap;
        private Panel panelPointsOnRoute;
		private PanelEx panelExPointsSelect;
        /// <summary>
        /// CreateItemForPointsOnRouteList compares it by reference with the combo's selected item
        /// to hide geocache points.
        /// </summary>
        private ComboItem comboItemNoGeocaches;
        private Panel panelRoutes;
        private Panel panelRoutesMain;
		private ListView listViewPointsOnRoute;
        private ListView listViewRoutes;
		private ButtonX buttonColsSelect;
        /// <summary>
        /// Columns of the points list. CreateItemForPointsOnRouteList fills name, distance, comment
        /// and time in this order.
        /// </summary>
        private ColumnHeader columnName;
		private ColumnHeader columnDistance;
        private ColumnHeader columnComment;
		private ColumnHeader columnDateCreated;
        /// <summary>
        /// Items under buttonColsSelect; InitializeComponent attaches no click handlers to them.
        /// </summary>
        private ButtonItem buttonItemName;
        private ButtonItem buttonItemOrigin;
        private ButtonItem buttonItemDestination;
        private ButtonItem buttonItemNumStops;
        private ButtonItem buttonItemTotalDist;
        private ButtonItem buttonItemTotalTime;
        private ButtonItem buttonItemComment;
        private ButtonItem buttonItemDateCreated;
        private ButtonItem buttonItemSyncStatus;
        private ComboItem comboItemShowAll;
        private ComboItem comboItemToDevice;
        private Panel panel5;
        private ButtonX buttonDelete;
        private ButtonX buttonDuplicate;
        private ButtonX buttonEdit;
        private ButtonX buttonDeleteAll;
        private CommonControls.ComboBoxExFixed comboBoxExPointsSelect;
        private ButtonX buttonProperties;
        /// <summary>
        /// Routes list columns. Their order must match SortField and the subitem order in
        /// CreateRoutesListItem; PrintPage reads their header text.
        /// </summary>
        private ColumnHeader columnRoutesName;
        private ColumnHeader columnRoutesOrigin;
        private ColumnHeader columnRoutesDistOrig;
        private ColumnHeader columnRoutesDestination;
        private ColumnHeader columnRoutesDistDest;
        private ColumnHeader columnRoutesStops;
        private ColumnHeader columnRoutesDist;
        private ColumnHeader columnRoutesTime;
        private ColumnHeader columnRoutesComment;
        private ColumnHeader columnRoutesCreated;
        private ButtonX buttonStreetRoute;
		
		/// <summary>
		/// Builds the layout, applies localized resources and wires the list, button, combo, load
		/// and visibility events to the handlers above. Layout is suspended while the controls are
		/// set up and resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutesControl));
            this.panelExTop = new DevComponents.DotNetBar.PanelEx();
            this.buttonStreetRoute = new DevComponents.DotNetBar.ButtonX();
            this.buttonXFindGeocaches = new DevComponents.DotNetBar.ButtonX();
            this.buttonXClose = new DevComponents.DotNetBar.ButtonX();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelPointsOnRoute = new System.Windows.Forms.Panel();
			this.listViewPointsOnRoute = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnDistance = new System.Windows.Forms.ColumnHeader();
			this.columnComment = new System.Windows.Forms.ColumnHeader();
			this.columnDateCreated = new System.Windows.Forms.ColumnHeader();
			this.panelExPointsSelect = new DevComponents.DotNetBar.PanelEx();
            this.comboBoxExPointsSelect = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemShowAll = new DevComponents.Editors.ComboItem();
			this.comboItemNoGeocaches = new DevComponents.Editors.ComboItem();
            this.panelMiniMap = new System.Windows.Forms.Panel();
            this.panelRoutes = new System.Windows.Forms.Panel();
			this.panelRoutesMain = new System.Windows.Forms.Panel();
            this.listViewRoutes = new System.Windows.Forms.ListView();
            this.columnRoutesName = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesOrigin = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesDistOrig = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesDestination = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesDistDest = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesStops = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesDist = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesTime = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesComment = new System.Windows.Forms.ColumnHeader();
            this.columnRoutesCreated = new System.Windows.Forms.ColumnHeader();
			this.panel5 = new System.Windows.Forms.Panel();
            this.buttonProperties = new DevComponents.DotNetBar.ButtonX();
            this.buttonDeleteAll = new DevComponents.DotNetBar.ButtonX();
            this.buttonEdit = new DevComponents.DotNetBar.ButtonX();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
            this.buttonDuplicate = new DevComponents.DotNetBar.ButtonX();
            this.buttonColsSelect = new DevComponents.DotNetBar.ButtonX();
            this.buttonItemName = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemOrigin = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDestination = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNumStops = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemTotalDist = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemTotalTime = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemComment = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDateCreated = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSyncStatus = new DevComponents.DotNetBar.ButtonItem();
            this.comboItemToDevice = new DevComponents.Editors.ComboItem();
            this.panelExTop.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelPointsOnRoute.SuspendLayout();
            this.panelExPointsSelect.SuspendLayout();
            this.panelRoutes.SuspendLayout();
            this.panelRoutesMain.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExTop
            // 
            this.panelExTop.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExTop.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExTop.Controls.Add(this.buttonStreetRoute);
            this.panelExTop.Controls.Add(this.buttonXFindGeocaches);
            this.panelExTop.Controls.Add(this.buttonXClose);
            resources.ApplyResources(this.panelExTop, "panelExTop");
            this.panelExTop.Name = "panelExTop";
            this.panelExTop.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelExTop.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelExTop.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelExTop.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExTop.Style.GradientAngle = 90;
            // 
            // buttonStreetRoute
            // 
            this.buttonStreetRoute.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonStreetRoute, "buttonStreetRoute");
            this.buttonStreetRoute.Name = "buttonStreetRoute";
            this.buttonStreetRoute.Click += new System.EventHandler(this.buttonStreetRoute_Click);
            // 
            // buttonXFindGeocaches
            // 
            this.buttonXFindGeocaches.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonXFindGeocaches, "buttonXFindGeocaches");
            this.buttonXFindGeocaches.Name = "buttonXFindGeocaches";
            this.buttonXFindGeocaches.Click += new System.EventHandler(this.buttonXFindGeocaches_Click);
            // 
            // buttonXClose
            // 
            this.buttonXClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonXClose, "buttonXClose");
            this.buttonXClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonXClose.Image")));
            this.buttonXClose.Name = "buttonXClose";
            this.buttonXClose.Click += new System.EventHandler(this.buttonXClose_Click);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelPointsOnRoute);
            this.panelRight.Controls.Add(this.panelMiniMap);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            // 
            // panelPointsOnRoute
            // 
			this.panelPointsOnRoute.Controls.Add(this.listViewPointsOnRoute);
			this.panelPointsOnRoute.Controls.Add(this.panelExPointsSelect);
            resources.ApplyResources(this.panelPointsOnRoute, "panelPointsOnRoute");
            this.panelPointsOnRoute.Name = "panelPointsOnRoute";
            // 
            // listViewPointsOnRoute
            // 
            this.listViewPointsOnRoute.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnDistance,
            this.columnComment,
            this.columnDateCreated});
            resources.ApplyResources(this.listViewPointsOnRoute, "listViewPointsOnRoute");
            this.listViewPointsOnRoute.FullRowSelect = true;
            this.listViewPointsOnRoute.HideSelection = false;
            this.listViewPointsOnRoute.MultiSelect = false;
            this.listViewPointsOnRoute.Name = "listViewPointsOnRoute";
            this.listViewPointsOnRoute.UseCompatibleStateImageBehavior = false;
            this.listViewPointsOnRoute.View = System.Windows.Forms.View.Details;
            this.listViewPointsOnRoute.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewPointsOnRoute_ItemSelectionChanged);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // columnDistance
            // 
            resources.ApplyResources(this.columnDistance, "columnDistance");
            // 
            // columnComment
            // 
            resources.ApplyResources(this.columnComment, "columnComment");
            // 
            // columnDateCreated
            // 
            resources.ApplyResources(this.columnDateCreated, "columnDateCreated");
            // 
            // panelExPointsSelect
            // 
            this.panelExPointsSelect.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExPointsSelect.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExPointsSelect.Controls.Add(this.comboBoxExPointsSelect);
            resources.ApplyResources(this.panelExPointsSelect, "panelExPointsSelect");
            this.panelExPointsSelect.Name = "panelExPointsSelect";
            this.panelExPointsSelect.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExPointsSelect.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExPointsSelect.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExPointsSelect.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExPointsSelect.Style.GradientAngle = 90;
            // 
            // comboBoxExPointsSelect
            // 
            this.comboBoxExPointsSelect.DisplayMember = "Text";
            this.comboBoxExPointsSelect.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxExPointsSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxExPointsSelect, "comboBoxExPointsSelect");
            this.comboBoxExPointsSelect.FormattingEnabled = true;
            this.comboBoxExPointsSelect.Items.AddRange(new object[] {
            this.comboItemShowAll,
            this.comboItemNoGeocaches});
            this.comboBoxExPointsSelect.Name = "comboBoxExPointsSelect";
            this.comboBoxExPointsSelect.SelectedIndexChanged += new System.EventHandler(this.comboBoxExPointsSelect_SelectedIndexChanged);
            // 
            // comboItemShowAll
            // 
            resources.ApplyResources(this.comboItemShowAll, "comboItemShowAll");
            // 
            // comboItemNoGeocaches
            // 
            resources.ApplyResources(this.comboItemNoGeocaches, "comboItemNoGeocaches");
            // 
            // panelMiniMap
            // 
            resources.ApplyResources(this.panelMiniMap, "panelMiniMap");
            this.panelMiniMap.Name = "panelMiniMap";
            // 
            // panelRoutes
            // 
            this.panelRoutes.Controls.Add(this.panelRoutesMain);
            resources.ApplyResources(this.panelRoutes, "panelRoutes");
            this.panelRoutes.Name = "panelRoutes";
            // 
            // panelRoutesMain
            // 
            this.panelRoutesMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRoutesMain.Controls.Add(this.listViewRoutes);
            this.panelRoutesMain.Controls.Add(this.panel5);
            this.panelRoutesMain.Controls.Add(this.buttonColsSelect);
            resources.ApplyResources(this.panelRoutesMain, "panelRoutesMain");
            this.panelRoutesMain.Name = "panelRoutesMain";
            // 
            // listViewRoutes
            // 
            this.listViewRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnRoutesName,
            this.columnRoutesOrigin,
            this.columnRoutesDistOrig,
            this.columnRoutesDestination,
            this.columnRoutesDistDest,
            this.columnRoutesStops,
            this.columnRoutesDist,
            this.columnRoutesTime,
            this.columnRoutesComment,
            this.columnRoutesCreated});
            resources.ApplyResources(this.listViewRoutes, "listViewRoutes");
            this.listViewRoutes.FullRowSelect = true;
            this.listViewRoutes.HideSelection = false;
            this.listViewRoutes.Name = "listViewRoutes";
            this.listViewRoutes.UseCompatibleStateImageBehavior = false;
            this.listViewRoutes.View = System.Windows.Forms.View.Details;
            this.listViewRoutes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewRoutes_MouseDoubleClick);
            this.listViewRoutes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewRoutes_KeyDown);
            this.listViewRoutes.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewRoutes_ColumnClick);
            this.listViewRoutes.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewRoutes_ItemSelectionChanged);
            // 
            // columnRoutesName
            // 
            resources.ApplyResources(this.columnRoutesName, "columnRoutesName");
            // 
            // columnRoutesOrigin
            // 
            resources.ApplyResources(this.columnRoutesOrigin, "columnRoutesOrigin");
            // 
            // columnRoutesDistOrig
            // 
            resources.ApplyResources(this.columnRoutesDistOrig, "columnRoutesDistOrig");
            // 
            // columnRoutesDestination
            // 
            resources.ApplyResources(this.columnRoutesDestination, "columnRoutesDestination");
            // 
            // columnRoutesDistDest
            // 
            resources.ApplyResources(this.columnRoutesDistDest, "columnRoutesDistDest");
            // 
            // columnRoutesStops
            // 
            resources.ApplyResources(this.columnRoutesStops, "columnRoutesStops");
            // 
            // columnRoutesDist
            // 
            resources.ApplyResources(this.columnRoutesDist, "columnRoutesDist");
            // 
            // columnRoutesTime
            // 
            resources.ApplyResources(this.columnRoutesTime, "columnRoutesTime");
            // 
            // columnRoutesComment
            // 
            resources.ApplyResources(this.columnRoutesComment, "columnRoutesComment");
            // 
            // columnRoutesCreated
            // 
            resources.ApplyResources(this.columnRoutesCreated, "columnRoutesCreated");
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.buttonProperties);
            this.panel5.Controls.Add(this.buttonDeleteAll);
            this.panel5.Controls.Add(this.buttonEdit);
            this.panel5.Controls.Add(this.buttonDelete);
            this.panel5.Controls.Add(this.buttonDuplicate);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // buttonProperties
            // 
            this.buttonProperties.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonProperties, "buttonProperties");
            this.buttonProperties.Name = "buttonProperties";
            this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
            // 
            // buttonDeleteAll
            // 
            this.buttonDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.Edit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // buttonDuplicate
            // 
            this.buttonDuplicate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDuplicate, "buttonDuplicate");
            this.buttonDuplicate.Name = "buttonDuplicate";
            this.buttonDuplicate.Click += new System.EventHandler(this.Duplicate_Click);
            // 
            // buttonColsSelect
            // 
            this.buttonColsSelect.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonColsSelect, "buttonColsSelect");
            this.buttonColsSelect.Name = "buttonColsSelect";
            this.buttonColsSelect.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemName,
            this.buttonItemOrigin,
            this.buttonItemDestination,
            this.buttonItemNumStops,
            this.buttonItemTotalDist,
            this.buttonItemTotalTime,
            this.buttonItemComment,
            this.buttonItemDateCreated,
            this.buttonItemSyncStatus});
            // 
            // buttonItemName
            // 
            this.buttonItemName.ImagePaddingHorizontal = 8;
            this.buttonItemName.Name = "buttonItemName";
            resources.ApplyResources(this.buttonItemName, "buttonItemName");
            // 
            // buttonItemOrigin
            // 
            this.buttonItemOrigin.ImagePaddingHorizontal = 8;
            this.buttonItemOrigin.Name = "buttonItemOrigin";
            resources.ApplyResources(this.buttonItemOrigin, "buttonItemOrigin");
            // 
            // buttonItemDestination
            // 
            this.buttonItemDestination.ImagePaddingHorizontal = 8;
            this.buttonItemDestination.Name = "buttonItemDestination";
            resources.ApplyResources(this.buttonItemDestination, "buttonItemDestination");
            // 
            // buttonItemNumStops
            // 
            this.buttonItemNumStops.ImagePaddingHorizontal = 8;
            this.buttonItemNumStops.Name = "buttonItemNumStops";
            resources.ApplyResources(this.buttonItemNumStops, "buttonItemNumStops");
            // 
            // buttonItemTotalDist
            // 
            this.buttonItemTotalDist.ImagePaddingHorizontal = 8;
            this.buttonItemTotalDist.Name = "buttonItemTotalDist";
            resources.ApplyResources(this.buttonItemTotalDist, "buttonItemTotalDist");
            // 
            // buttonItemTotalTime
            // 
            this.buttonItemTotalTime.ImagePaddingHorizontal = 8;
            this.buttonItemTotalTime.Name = "buttonItemTotalTime";
            resources.ApplyResources(this.buttonItemTotalTime, "buttonItemTotalTime");
            // 
            // buttonItemComment
            // 
            this.buttonItemComment.ImagePaddingHorizontal = 8;
            this.buttonItemComment.Name = "buttonItemComment";
            resources.ApplyResources(this.buttonItemComment, "buttonItemComment");
            // 
            // buttonItemDateCreated
            // 
            this.buttonItemDateCreated.ImagePaddingHorizontal = 8;
            this.buttonItemDateCreated.Name = "buttonItemDateCreated";
            resources.ApplyResources(this.buttonItemDateCreated, "buttonItemDateCreated");
            // 
            // buttonItemSyncStatus
            // 
            this.buttonItemSyncStatus.ImagePaddingHorizontal = 8;
            this.buttonItemSyncStatus.Name = "buttonItemSyncStatus";
            resources.ApplyResources(this.buttonItemSyncStatus, "buttonItemSyncStatus");
            // 
            // RoutesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelRoutes);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelExTop);
            this.Name = "RoutesControl";
            this.VisibleChanged += new System.EventHandler(this.RoutesControl_VisibleChanged);
            this.Load += new System.EventHandler(this.RoutesControl_Load);
            this.panelExTop.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelPointsOnRoute.ResumeLayout(false);
            this.panelExPointsSelect.ResumeLayout(false);
            this.panelRoutes.ResumeLayout(false);
            this.panelRoutesMain.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
