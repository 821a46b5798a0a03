/*
 * Builds a checkbox tree of the user objects held by the context's UserObjectsManager, with one
 * top-level group node per object type and one child node per object, and reports which objects
 * and groups are ticked. The constructor reads per-type totals and then calls SetData, which fills
 * the tree in name order and pre-ticks visible objects. Every tick change goes through
 * treeViewUserObjects_AfterCheck, which updates the per-type checked counters, cascades the state
 * down to children and up to parents, raises SelectedChanged and refreshes the "checked of total"
 * captions. SetData and the handler share the isSetData and isSkipData flags to tell loading apart
 * from user clicks and to keep the cascade from re-entering itself.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UserObjectsBase;

namespace MapSend.CommonControls
{
    /// <summary>
    /// A custom user control for selection of user data.
    /// </summary>
    public class SelectUserObjectsControl : UserControl
    {
        /// <summary>
        /// Supplies the objects manager and the small icon list used for group and object nodes.
        /// </summary>
        private MapSendContext mapsendContext;

        /// <summary>
        /// Determines an object group to show
        /// </summary>
        private MapEngine.UserDataType correctObjectGroup;

        /// <summary>
        /// True while SetData loads the tree, so RecalculateUserObjectsCount counts a node added
        /// unticked as 0 instead of -1; it starts true and is cleared at the end of SetData.
        /// </summary>
        private bool isSetData = true;
        /// <summary>
        /// While true, AfterCheck only updates the counters and returns; it is raised during
        /// loading and during the cascade so programmatic Checked writes neither cascade again nor
        /// raise SelectedChanged.
        /// </summary>
        private bool isSkipData = false;

        /// <summary>
        /// Handles the changing of selection.
        /// </summary>
        public event EventHandler SelectedChanged;

        /// <summary>
        /// Running number of ticked object nodes per type, moved by one on each tick change and
        /// shown as the first figure in the group captions.
        /// </summary>
        private int wptCheckedCount = 0;
        private int geocacheCheckedCount = 0;
        private int trackCheckedCount = 0;
        private int routeCheckedCount = 0;
        private int POICheckedCount = 0;

        /// <summary>
        /// Per-type totals read once in the constructor; they are the second figure in the group
        /// captions and nothing here updates them later.
        /// </summary>
        private int countOfWpt = 0;
        private int countOfGeocache = 0;
        private int countOfTrack = 0;
        private int countOfRoute = 0;
        private int countOfPOI = 0;

        private IContainer components = null;
        /// <summary>
        /// Top-level nodes carry a MapEngine.UserDataType in Tag and child nodes a
        /// Utils.UserObjectHolder.
        /// </summary>
        private TreeView treeViewUserObjects;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">MapSendContext</param>
        /// <param name="correctObjectGroup">Object groups to show</param>
        public SelectUserObjectsControl(MapSendContext context, MapEngine.UserDataType correctObjectGroup)
        {
            this.mapsendContext = context;
            this.correctObjectGroup = correctObjectGroup;

            // Creates the tree view, so the image list can only be attached after this call.
            InitializeComponent();
            treeViewUserObjects.ImageList = mapsendContext.CommonIconsListSmall.ImageList;

            // Totals must be set before SetData, because SetData ends with ShowNodesText, which
            // prints them.
            Utils.UDSObjectsCount objectsCount = new Utils.UDSObjectsCount(mapsendContext.UserObjectsManager, false);
            countOfWpt = objectsCount.CountOfWaypoints;
            countOfGeocache = objectsCount.CountOfGeocaches;
            countOfTrack = objectsCount.CountOfTracks;
            countOfRoute = objectsCount.CountOfRoutes;
            countOfPOI = objectsCount.CountOfPOIs;

            SetData();
        }

        /// <summary>
        /// Appends the UserObject of each ticked direct child of node to objectsList, reading the
        /// child's Tag as a Utils.UserObjectHolder; unticked children and deeper levels are not
        /// visited, and the list is appended to, not cleared.
        /// </summary>
        public void GetSelectedObjectsInNode(TreeNode node, ref List<UserObject> objectsList)
        {

            foreach (TreeNode childNode in node.Nodes)
            {
                if (childNode.Checked)
                {
                    Utils.UserObjectHolder holder = childNode.Tag as Utils.UserObjectHolder;
                    objectsList.Add(holder.UserObject);
                }
            }
        }
        /// <summary>
        /// Got data type enum value of all selected objects in the control
        /// </summary>
        public MapEngine.UserDataType SelectedObjectsResult
        {
            get
            {
                // ORs together the type flags of the ticked top-level nodes; with the Waypoint and
                // Track groups ticked the result is Waypoint | Track, and with none ticked it is
                // 0.
                MapEngine.UserDataType result = 0;
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    // A Tag that cannot be cast to UserDataType throws, and that node is skipped.
                    try
                    {
                        if (!node.Checked) continue;
                        result = result | (MapEngine.UserDataType)node.Tag;
                    }
                    catch (Exception)
                    {
                        //node.Tag holds no UserDataType
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Got the list of selected objects
        /// </summary>
        public List<UserObject> SelectedObjects
        {
            get
            {
                List<UserObject> objectsList = new List<UserObject>();
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if (node.Checked)
                    {
                        try
                        {
                            // Ordinary groups hold objects directly, so their ticked children are
                            // collected right away.
                            if ((MapEngine.UserDataType)node.Tag != MapEngine.UserDataType.UserPOI)
                            {
                                GetSelectedObjectsInNode(node, ref objectsList);
                                continue;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Reached for the UserPOI group or when the Tag cast failed: children are
                        // treated as categories, and objects come from the ticked children of each
                        // ticked category.
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            if (childNode.Checked)
                            {
                                GetSelectedObjectsInNode(childNode, ref objectsList);
                            }
                        }
                    }
                }
                return objectsList;
            }
        }

        /// <summary>
        /// Got the number of selected POI subgroups
        /// </summary>
        public int POICategoriesCount
        {
            get
            {
                // Counts the ticked children of the first ticked UserPOI top-level node, or
                // returns 0 when no such group is ticked.
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if (node.Checked && (MapEngine.UserDataType)node.Tag == MapEngine.UserDataType.UserPOI)
                    {
                        int result = 0;
                        foreach (TreeNode childrenNode in node.Nodes)
                        {
                            if (childrenNode.Checked)
                            {
                                result++;
                            }
                        }
                        return result;
                    }
                }
                return 0;
            }
        }

        //gets the name of user object type (ex. waypoints, geocaches, etc.)
        private string GetUserDataName(MapEngine.UserDataType type)
        {
            // Returns the localized caption for a single type, or null for any other value,
            // including combined flags.
            switch (type)
            {
                case MapEngine.UserDataType.Geocache:
                    return Properties.Resources.stringUDSGeocaches;
                case MapEngine.UserDataType.Waypoint:
                    return Properties.Resources.stringUDSWaypoints;
                case MapEngine.UserDataType.Route:
                    return Properties.Resources.stringUDSRoutes;
                case MapEngine.UserDataType.Track:
                    return Properties.Resources.stringUDSTracks;
                case MapEngine.UserDataType.UserPOI:
                    return Properties.Resources.stringUDSUserPOIs;
            }
            return null;
        }

        //gets the group for the given user object
        //If the group has not been yet created, than it creates
        private TreeNode GetGroup(Utils.UserObjectHolder holder)
        {
            // Groups are matched by the type in their Tag and created on first use, so each type
            // gets one group and the groups appear in the order SetData first adds each type.
            string groupText = GetUserDataName(holder.Type);

            //searches for group node
            foreach (TreeNode node in treeViewUserObjects.Nodes)
            {
                if ((MapEngine.UserDataType)node.Tag == holder.Type)
                {
                    return node;
                }
            }
            //creates group node
            TreeNode result = new TreeNode(groupText);
            result.SelectedImageIndex = result.ImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(holder.Type);
            // A new group starts unticked; AddObject ticks it once it adds a visible object.
            result.Checked = false;
            result.Tag = holder.Type;
            treeViewUserObjects.Nodes.Add(result);
            return result;
        }

        private bool AddObject(UserObject obj)
        {
            // Objects whose holder reports Initialized as false get no node; the return value
            // tells whether a node was added.
            Utils.UserObjectHolder holder = new Utils.UserObjectHolder(obj);
            if (holder.Initialized)
            {
                TreeNode group = GetGroup(holder);
                TreeNode node = group.Nodes.Add(holder.NameUI);
                node.ImageIndex = node.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(
                    holder, mapsendContext.UserObjectsManager);
                node.Tag = holder;
                // The initial tick mirrors the object's Visible flag, and one ticked child is
                // enough to tick its group, the same rule CheckedParents applies later.
                node.Checked = obj.Visible;
                if (node.Checked)
                {
                    group.Checked = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Comparer for sorting objects in tree by them name
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <returns>Result of comparing the displayed names</returns>
        public static int CompareNames(UserObject obj1, UserObject obj2)
        {
            // Compares the same NameUI text that AddObject displays, using string.CompareTo, so
            // the order is culture-sensitive.
            Utils.UserObjectHolder holder1 = new Utils.UserObjectHolder(obj1);
            Utils.UserObjectHolder holder2 = new Utils.UserObjectHolder(obj2);
            return holder1.NameUI.CompareTo(holder2.NameUI);
        }

        //sets data to the control
        private void SetData()
        {
            // Counters restart at zero because loading rebuilds them, one AfterCheck per ticked
            // node as it is added.
            wptCheckedCount = 0;
            geocacheCheckedCount = 0;
            trackCheckedCount = 0;
            routeCheckedCount = 0;
            POICheckedCount = 0;

            UserObjectsManager mgr = mapsendContext.UserObjectsManager;
            this.treeViewUserObjects.BeginUpdate();
            // Both flags are raised before any node is added, so the AfterCheck events caused by
            // AddObject only count ticked objects and do nothing else.
            isSkipData = true;
            isSetData = true;
            // The tree is rebuilt from scratch, and BeginUpdate above keeps it from repainting
            // during the fill.
            treeViewUserObjects.Nodes.Clear();
            // Four types are loaded the same way, in the order waypoints, geocaches, routes,
            // tracks, which also fixes the group order.
            if ((correctObjectGroup & MapEngine.UserDataType.Waypoint) == MapEngine.UserDataType.Waypoint)
            {
                // Sorting a local copy means this code never reorders the manager's own
                // collection.
                List<Waypoint> sortedList = new List<Waypoint>();
                foreach (Waypoint waypoint in mgr.Waypoints)
                {
                    sortedList.Add(waypoint);
                }
                sortedList.Sort(CompareNames);
                foreach (Waypoint waypoint in sortedList)
                {
                    this.AddObject(waypoint);
                }
            }
            if ((correctObjectGroup & MapEngine.UserDataType.Geocache) == MapEngine.UserDataType.Geocache)
            {
                List<Geocache> sortedList = new List<Geocache>();
                foreach (Geocache geocache in mgr.Geocaches)
                {
                    sortedList.Add(geocache);
                }
                sortedList.Sort(CompareNames);
                foreach (Geocache geocache in sortedList)
                {
                    this.AddObject(geocache);
                }
            }

            if ((correctObjectGroup & MapEngine.UserDataType.Route) == MapEngine.UserDataType.Route)
            {
                List<Route> sortedList = new List<Route>();
                foreach (Route route in mgr.Routes)
                {
                    sortedList.Add(route);
                }
                sortedList.Sort(CompareNames);
                foreach (Route route in sortedList)
                {
                    this.AddObject(route);
                }
            }
            if ((correctObjectGroup & MapEngine.UserDataType.Track) == MapEngine.UserDataType.Track)
            {
                List<Track> sortedList = new List<Track>();
                foreach (Track track in mgr.Tracks)
                {
                    sortedList.Add(track);
                }
                sortedList.Sort(CompareNames);
                foreach (Track track in sortedList)
                {
                    this.AddObject(track);
                }
            }

            // Captions are written once with the counts gathered during loading, and the flags
            // drop only after EndUpdate, so later tick changes count as user actions.
            ShowNodesText();
            this.treeViewUserObjects.EndUpdate();
            isSkipData = false;
            isSetData = false;
        }

        /// <summary>
        /// Rewrites each group caption as the type name followed by parentheses holding the
        /// stringTrackPlayerProgress resource formatted with the checked count and the total, e.g.
        /// "2" and "5" when 2 of 5 waypoints are ticked.
        /// </summary>
        private void ShowNodesText()
        {
            foreach (TreeNode node in treeViewUserObjects.Nodes)
            {
                string userDataTypeName = GetUserDataName((MapEngine.UserDataType)node.Tag);

                // A node with an unknown type ends the whole loop, so later groups keep their old
                // captions.
                if (userDataTypeName == null)
                {
                    return;
                }

                switch ((MapEngine.UserDataType)node.Tag)
                {
                    case MapEngine.UserDataType.Geocache:
                        node.Text = userDataTypeName + " (" + String.Format(Properties.Resources.stringTrackPlayerProgress, geocacheCheckedCount.ToString(), countOfGeocache.ToString()) + ")";
                        break;
                    case MapEngine.UserDataType.Waypoint:
                        node.Text = userDataTypeName + " (" + String.Format(Properties.Resources.stringTrackPlayerProgress, wptCheckedCount.ToString(), countOfWpt.ToString()) + ")";
                        break;
                    case MapEngine.UserDataType.Route:
                        node.Text = userDataTypeName + " (" + String.Format(Properties.Resources.stringTrackPlayerProgress, routeCheckedCount.ToString(), countOfRoute.ToString()) + ")";
                        break;
                    case MapEngine.UserDataType.Track:
                        node.Text = userDataTypeName + " (" + String.Format(Properties.Resources.stringTrackPlayerProgress, trackCheckedCount.ToString(), countOfTrack.ToString()) + ")";
                        break;
                    case MapEngine.UserDataType.UserPOI:
                        node.Text = userDataTypeName + " (" + String.Format(Properties.Resources.stringTrackPlayerProgress, POICheckedCount.ToString(), countOfPOI.ToString()) + ")";
                        break;
                }
            }
        }

        /// <summary>
        /// Recursively copies node's tick state to every descendant, writing Checked only where it
        /// differs; each write raises AfterCheck, which under isSkipData only adjusts the counters.
        /// </summary>
        private void CheckedChildrens(TreeNode node)
        {
            if (node == null)
                return;
            foreach (TreeNode childrenNode in node.Nodes)
            {
                if (childrenNode.Checked != node.Checked)
                {
                    childrenNode.Checked = node.Checked;
                }
                CheckedChildrens(childrenNode);
            }
        }

        /// <summary>
        /// Ticks node when at least one direct child is ticked and unticks it when none is, then
        /// moves up to the parent only if node's state actually changed.
        /// </summary>
        private void CheckedParents(TreeNode node)
        {
            if (node == null)
                return;
            // useChecked stays true only while no ticked child has been seen, and useUnchecked
            // only while no unticked child has; once both are false the loop can stop.
            bool useUnchecked = true;
            bool useChecked = true;
            int count = 0;
            foreach (TreeNode childrenNode in node.Nodes)
            {
                if (childrenNode.Checked)
                {
                    count++;
                    useChecked = false;
                }
                else
                {
                    useUnchecked = false;
                }
                if ((!useUnchecked) && (!useChecked))
                {
                    break;
                }
            }

            if (node.Tag is string)
                node.Text = (string)node.Tag + count;

            bool checkedNode;
            if (useChecked)
            {
                checkedNode = false;
            }
            else
            {
                checkedNode = true;
            }
            // An unchanged state ends the upward walk; the write below fires AfterCheck for this
            // node, which returns early because isSkipData is set.
            if (node.Checked == checkedNode)
                return;
            node.Checked = checkedNode;
            CheckedParents(node.Parent);
        }

        private void treeViewUserObjects_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Runs before the isSkipData test, so the counters follow every tick change, including
            // those made by loading and by the cascade below.
            RecalculateUserObjectsCount(e.Node);

            if (isSkipData)
                return;
            // The Checked writes in CheckedChildrens and CheckedParents re-enter this handler,
            // which then only updates counters; ticking a group of three unticked waypoints adds 3
            // to wptCheckedCount through those nested calls.
            isSkipData = true;
            CheckedChildrens(e.Node);
            CheckedParents(e.Node.Parent);

            isSkipData = false;
            // Raised with a null sender, only for user-driven changes, after the cascade has
            // finished.
            if (SelectedChanged != null)
            {
                SelectedChanged(null, EventArgs.Empty);
            }

            // Captions are refreshed after the SelectedChanged handlers have run.
            ShowNodesText();
        }

        /// <summary>
        /// Adjusts the checked counter for the node's type; nodes whose Tag is not a
        /// UserObjectHolder, such as groups, are ignored.
        /// </summary>
        private void RecalculateUserObjectsCount(TreeNode node)
        {
            Utils.UserObjectHolder holder = node.Tag as Utils.UserObjectHolder;
            if (holder == null) return;

            // A tick adds 1, and an untick subtracts 1 after loading but counts 0 during SetData,
            // where a node added unticked was never counted.
            int actionCount = 1;
            //if node is checked than bonus=+1
            //else bonus=0 if we are setting data or -1 otherwise
            if (!node.Checked)
            {
                if (isSetData)
                {
                    actionCount = 0;
                }
                else
                {
                    actionCount = -1;
                }
            }
            //determine UserDataType for current node and increase or decrease count
            switch (holder.Type)
            {
                case MapEngine.UserDataType.Geocache:
                    geocacheCheckedCount += actionCount;
                    break;
                case MapEngine.UserDataType.Waypoint:
                    wptCheckedCount += actionCount;
                    break;
                case MapEngine.UserDataType.Route:
                    routeCheckedCount += actionCount;
                    break;
                case MapEngine.UserDataType.Track:
                    trackCheckedCount += actionCount;
                    break;
                case MapEngine.UserDataType.UserPOI:
                    POICheckedCount += actionCount;
                    break;
            }
        }

        /// <summary>
        /// Services method for determining on is select Wpt group
        /// </summary>
        public bool WaypointsChecked
        {
            get
            {
                // Returns the tick state of the first Waypoint group, or false when no such group
                // exists, e.g. when correctObjectGroup excludes waypoints or no waypoint produced
                // a node.
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if ((MapEngine.UserDataType)node.Tag == MapEngine.UserDataType.Waypoint)
                    {
                        return node.Checked;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Services method for determining on is select GC group
        /// </summary>
        public bool GeocachesChecked
        {
            // Same lookup as WaypointsChecked, for the Geocache group.
            get
            {
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if ((MapEngine.UserDataType)node.Tag == MapEngine.UserDataType.Geocache)
                    {
                        return node.Checked;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Services method for determining on is select Track group
        /// </summary>
        public bool TracksChecked
        {
            // Same lookup as WaypointsChecked, for the Track group.
            get
            {
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if ((MapEngine.UserDataType)node.Tag == MapEngine.UserDataType.Track)
                    {
                        return node.Checked;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Services method for determining on is select Routes group
        /// </summary>
        public bool RoutesChecked
        {
            // Same lookup as WaypointsChecked, for the Route group.
            get
            {
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if ((MapEngine.UserDataType)node.Tag == MapEngine.UserDataType.Route)
                    {
                        return node.Checked;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Services method for determining on is select POI group
        /// </summary>
        public bool POIChecked
        {
            // Same lookup as WaypointsChecked, for the UserPOI group.
            get
            {
                foreach (TreeNode node in treeViewUserObjects.Nodes)
                {
                    if ((MapEngine.UserDataType)node.Tag == MapEngine.UserDataType.UserPOI)
                    {
                        return node.Checked;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components; the tree view is a child control and is disposed
            // by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the checkbox tree view, applies localized layout resources and wires AfterCheck
        /// to the handler above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectUserObjectsControl));
            this.treeViewUserObjects = new TreeView();
            this.SuspendLayout();
            // 
            // treeViewUserObjects
            // 
            this.treeViewUserObjects.CheckBoxes = true;
            resources.ApplyResources(this.treeViewUserObjects, "treeViewUserObjects");
            this.treeViewUserObjects.Name = "treeViewUserObjects";
            this.treeViewUserObjects.AfterCheck += new TreeViewEventHandler(this.treeViewUserObjects_AfterCheck);
            // 
            // SelectUserObjectsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeViewUserObjects);
            this.Name = "SelectUserObjectsControl";
            this.ResumeLayout(false);
        }
    }
}
