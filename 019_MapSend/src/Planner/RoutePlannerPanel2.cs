/*
 * Lets the user build and edit an ordered list of route via points and keeps three views of it in
 * step: the routeVpts list, the blue LinearObject3D line drawn on the map, and the list view with
 * per-leg distances plus a total length label. Points come from map clicks, drag-and-drop of
 * stored user objects, contacts and map objects, and from a street route's maneuvers. Each edit
 * either appends one node directly or rebuilds everything through SetData. ActivateRoute must run
 * before editing, because the add and move methods work on route and routeVpts. Edits set
 * isModified, and SaveRoute either stores the route through the SaveRoute dialog or deletes a
 * stored route that has been emptied.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Serialization;

using UserObjectsBase;
using MapInfoAccess;
using VPInterface;
using MapSend.Utils;
using MapEngine;

namespace MapSend.Planner
{
  public partial class RoutePlannerPanel2 : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Previous node used for leg distances; it is reset to (1000,1000) before every rebuild, and
    /// GetDistanceFromLastPoint returns 0 while it is not valid.
    /// </summary>
    MPoint lastAddedNode = new MPoint(1000, 1000);
    /// <summary>
    /// Accumulated travel time at the fixed 40 km/h rate; it is reset wherever totalDistance is
    /// reset.
    /// </summary>
    TimeSpan totalTime = new TimeSpan(0);
    /// <summary>
    /// True until the route is found in storage under the same name and ID, or is saved; it decides
    /// whether emptying the route deletes a stored copy and how deletions set isModified.
    /// </summary>
    bool isNew = true;


    /// <summary>
    /// Drag payload for reordering rows inside the list view; its own type lets the drag handlers
    /// tell internal moves apart from external drops.
    /// </summary>
    private class ItemIndex
    {
        private int index;

        public ItemIndex(int index)
        {
            this.index = index;
        }

        public int Index 
        {
            get { return index; }
        }
    }

    /// <summary>
    /// Raised with null arguments after nodes are added, after maneuvers are merged in, and after
    /// moves or deletions that involve user via points (maneuverType -1).
    /// </summary>
    public event RouteViaPointsModified ViaPointsModified;

    #region private vars

    PlannerManager manager;

    MainMapView mapView;
    LinearObject3D line3D;
    MapSendContext mapsendContext;

    /// <summary>
    /// Route being edited; it is null between Clear and ActivateRoute.
    /// </summary>
    RouteHolder2 route;
    /// <summary>
    /// Working list of points taken from route.RouteVpts; SetData and the rest of the panel render
    /// from it, and it is null when no route is active.
    /// </summary>
    List<RouteVpt> routeVpts;

    /// <summary>
    /// Sum of the leg distances of the committed nodes, in the units Calculations.GetIntervalLength
    /// returns; the label adds any temporary-node leg on top of it.
    /// </summary>
    double totalDistance;
    /// <summary>
    /// Set while a temporary rubber-band node is being previewed, so RemoveTempNode knows it must
    /// reset the length label.
    /// </summary>
    bool isBuilding;
    bool isModified;

    #endregion


    /// <summary>
    /// The line object must exist before InitializeComponent, and the list's image list can only be
    /// assigned afterwards, once listViewEx1 exists. The handlers attached here refresh the list
    /// when user data or the measure system changes and keep the add-point button in step with the
    /// map's input mode.
    /// </summary>
    public RoutePlannerPanel2(PlannerManager manager, MapSendContext context, MainMapView map)
    {
      this.mapView = map;
      this.mapsendContext = context;

      this.line3D = new LinearObject3D(map.MapView, System.Drawing.Color.Blue, false);

      this.manager = manager;

      InitializeComponent();

      listViewEx1.SmallImageList = mapsendContext.CommonIconsList.ImageList;

      context.UserDataChanged +=new UserDataChangedEventHandler(OnUserDataChanged);

      MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);

      mapView.InputListenerChanged += new InputListenerChanged(OnInputListenerChanged);
    }


    /// <summary>
    /// Resets the panel to an empty, unsaved state and disables the save and edit buttons;
    /// UpdateEstimations(0) also stores 0 in the label Tag, which lets UpdateList run later.
    /// </summary>
    public void Clear()
    {
        // The node count is taken before clearing so the map is redrawn only when a line was
        // actually visible.
        int qty = line3D.GetSize();

        line3D.Clear();

        listViewEx1.Items.Clear();
        if (qty > 0)
        {
            mapView.MapView.DrawMap(true);
        }
        lastAddedNode = new MPoint(1000, 1000);
        route = null;

        routeVpts = null;
        totalDistance = 0;
        totalTime = new TimeSpan(0);
        isBuilding = false;
        isModified = false;
        isNew = true;
        UpdateEstimations(0);
        buttonSave.Enabled = false;
        buttonUp.Enabled = false;
        buttonDown.Enabled = false;
        buttonDelete.Enabled = false;
    }

    /// <summary>
    /// Counts line nodes rather than list entries; it is 0 whenever no route is active.
    /// </summary>
    public int ViaPointsNum
    {
      get { if (routeVpts == null) return 0; return line3D.GetSize(); }
    }

    #region Route construction

    /// <summary>
    /// Gives the length of the leg from the previous node to pos, or 0 for the first node after a
    /// reset.
    /// </summary>
    double GetDistanceFromLastPoint(MPoint pos)
    {
      if (!lastAddedNode.IsValid())
        return 0;
      return Calculations.GetIntervalLength(pos.x, pos.y, lastAddedNode.x, lastAddedNode.y);
    }

        /// <summary>
        /// Rebuilds the line, the list and the distance and time totals from routeVpts, then
        /// restores the selected and focused rows by via point id. Because rows are matched by id,
        /// the selection follows a point that moved to a new index.
        /// </summary>
        private void SetData()
        {
            // Selection and focus are read before the list is cleared, because clearing drops
            // them.
            RouteVpt selVpt = listViewEx1.SelectedItems.Count > 0? listViewEx1.SelectedItems[0].Tag as RouteVpt : null;
            RouteVpt focVpt = listViewEx1.FocusedItem != null ? listViewEx1.FocusedItem.Tag as RouteVpt : null;


            lastAddedNode = new MPoint(1000, 1000);
            line3D.BeginUpdate();
            line3D.Clear();
            listViewEx1.BeginUpdate();
            listViewEx1.Items.Clear();
            totalDistance = 0;
            totalTime = new TimeSpan(0);
            foreach (RouteVpt viaPoint in routeVpts)
            {
                AddNodeToListAndLine(viaPoint);
            }

            line3D.EndUpdate();
            listViewEx1.EndUpdate();

            // Focus is restored only when there was a selection; with MultiSelect off, at most one
            // row ends up selected.
            if(selVpt != null)
            {
                for (int i = 0; i < listViewEx1.Items.Count; i++)
                {
                    RouteVpt vpt = listViewEx1.Items[i].Tag as RouteVpt;
                    if (selVpt.id == vpt.id)
                    {
                        listViewEx1.Items[i].Selected = true;
                    }
                    if (focVpt != null && focVpt.id == vpt.id)
                    {
                        listViewEx1.Items[i].Focused = true;
                        listViewEx1.Items[i].EnsureVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Appends one point to the map line and to the list, with its leg distance, name and icon,
        /// and adds its leg to the running totals. It relies on lastAddedNode and on the current
        /// row count, so calls must follow route order.
        /// </summary>
        private void AddNodeToListAndLine(RouteVpt viaPoint)
        {
            MPoint pos = new MPoint();
            pos.x = viaPoint.geoPoint.Longitude;
            // Latitude is negated into map y here; every other conversion between geoPoint and map
            // coordinates negates the same way.
            pos.y = -viaPoint.geoPoint.Latitude;
            line3D.AddNode(pos);
            double dist = GetDistanceFromLastPoint(pos);
            string distStr = MeasureSystem.GetDistanceString(dist);
            ListViewItem item = new ListViewItem();
            item.SubItems.Add(distStr);
            item.ImageIndex = -1;

            item.Tag = viaPoint;
            UserObjectHolder userObj = viaPoint.userObj;
            // Naming order: an initialized user object gives its own name and icon, a maneuver
            // point (maneuverType >= 0) gives the maneuver name, and a plain point becomes Start
            // when it is the first row and Finish otherwise.
            if (userObj != null && userObj.Initialized)
            {
                item.Text = userObj.NameUI;
                item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(userObj, mapsendContext.UserObjectsManager);
            }
            else if (viaPoint.maneuverType >= 0)
            {
                item.Text = StreetRouteControl.GetManeuverName((EManeuverNo)viaPoint.maneuverType);
                item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Maneuver, StreetRouteControl.GetManeuverIconName((EManeuverNo)viaPoint.maneuverType));
            }
            else
            {
                if (listViewEx1.Items.Count == 0)
                {
                    item.Text = Properties.Resources.stringPlannerStart;
                    item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Maneuver, "Start");
                }
                else
                {
                    item.Text = Properties.Resources.stringPlannerFinish;
                    item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Maneuver, "Finish");
                }
            }
            // Only the last plain point should read Finish, so a previous row still labelled
            // Finish is renamed to the default via point name. The match is done on the displayed
            // text.
            if (listViewEx1.Items.Count != 0)
            {
                ListViewItem oldItem = listViewEx1.Items[listViewEx1.Items.Count - 1];
                if (oldItem.Text == Properties.Resources.stringPlannerFinish)
                {
                    oldItem.Text = Properties.Resources.DefaultViaPointName;
                    oldItem.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.ViaPoint, "");
                }
            }

            listViewEx1.Items.Add(item);
            // The label is updated before totalDistance grows, so passing dist here shows the new
            // total that includes this leg.
            UpdateEstimations(dist);

            totalDistance += dist;

            // Hours at 40 km/h from meters. Example: 50000 gives 1.25 h, so timeHour 1, timeMinute
            // 15.0, timeSecond 0, adding 1:15:00.
            double time = dist / 1000.0 / 40;
            int timeHour = (int)Math.Floor(time);
            double timeMinute = (time - timeHour) * 60;
            double timeSecond = (timeMinute - Math.Floor(timeMinute)) * 60;
            totalTime = totalTime.Add(new TimeSpan(timeHour, (int)timeMinute, (int)timeSecond));

            lastAddedNode = pos;

            // A route can be saved only with at least two rows.
            buttonSave.Enabled = (listViewEx1.Items.Count > 1);
        }

        /// <summary>
        /// Shows totalDistance plus addDist, in the current measure system, on the length label.
        /// The raw total goes into the label's Tag, where UpdateList reads it back.
        /// </summary>
        private void UpdateEstimations(double addDist)
        {
            double totalDist = totalDistance + addDist;

            double time = (totalDist / 1000.0) / 40; // average speed = 40 Km/h;
            int timeHour = (int)Math.Floor(time);
            double timeMinute = (time - timeHour) * 60;
            double timeSecond = (timeMinute - Math.Floor(timeMinute)) * 60;
            TimeSpan t1 = new TimeSpan(timeHour, (int)timeMinute, (int)timeSecond);

            labelLengthVal.Text = MeasureSystem.GetDistanceString(totalDist);
            labelLengthVal.Tag = totalDist;
        }


    /// <summary>
    /// Appends a point clicked on the map, converting map y back to latitude, and always adds it at
    /// the end of the route.
    /// </summary>
    public void AddNode(MPoint3D pos)
    {
      RouteVpt viaPoint = new RouteVpt(routeVpts);

      viaPoint.geoPoint.Latitude = -pos.pos.y;
      viaPoint.geoPoint.Longitude = pos.pos.x;

      routeVpts.Add(viaPoint);

      listViewEx1.BeginUpdate();
      AddNodeToListAndLine(viaPoint);
      listViewEx1.EndUpdate();
      isModified = true;

      if (ViaPointsModified != null)
          ViaPointsModified(this, null);
    }

    /// <summary>
    /// Adds a map object at its anchor point from GetGeometry. A negative pos appends it directly;
    /// otherwise it is inserted at pos and everything is rebuilt, because the legs after it change.
    /// </summary>
    public bool AddNode(MapObjectInfoBase mapObj, int pos)
    {
      RouteVpt viaPoint = new RouteVpt(routeVpts);

      MPoint lt = new MPoint();
      lt.x = lt.y = 0;
      MWorldRect rect = new MWorldRect();
      rect.x0 = rect.x1 = rect.y0 = rect.y1 = 0;
      mapObj.GetGeometry(ref lt, ref rect);
      viaPoint.geoPoint.Longitude = lt.x;
      viaPoint.geoPoint.Latitude = -lt.y;

      if (pos < 0)
      {
        routeVpts.Add(viaPoint);

        AddNodeToListAndLine(viaPoint);
      }
      else
      {
        routeVpts.Insert(pos, viaPoint);
        SetData();
      }
      isModified = true;

      if (ViaPointsModified != null)
          ViaPointsModified(this, null);

      return true;
    }

    /// <summary>
    /// Accepts only waypoints, geocaches and address book contacts whose orig is 0, and returns
    /// false for anything else without changing the route. A contact is resolved to its address
    /// object through GetAddress. Accepted objects are also added to the recent places.
    /// </summary>
    public bool AddNode(UserObjectDesc userObject, int pos)
    {
      if (userObject.orig != 0)
        return false;
      if (userObject.type != UserDataType.Waypoint && 
        userObject.type != UserDataType.Geocache &&
        userObject.type != UserDataType.AddressBookContact)
        return false;

      RouteVpt viaPoint = new RouteVpt(routeVpts);
      if (userObject.type == UserDataType.AddressBookContact)
      {
        viaPoint.userObj = new UserObjectHolder(mapsendContext.UserObjectsManager.GetAddress(userObject.id));
      }
      else
      {
        viaPoint.userObj = new UserObjectHolder(mapsendContext.UserObjectsManager, userObject);
      }

      viaPoint.geoPoint.Longitude = viaPoint.userObj.Position.x;
      viaPoint.geoPoint.Latitude = -viaPoint.userObj.Position.y;

      if (pos < 0)
      {
        routeVpts.Add(viaPoint);

        AddNodeToListAndLine(viaPoint);
      }
      else
      {
        routeVpts.Insert(pos, viaPoint);
        SetData();
      }
      mapsendContext.RecentPlaces.Add(userObject);
      isModified = true;

      if (ViaPointsModified != null)
          ViaPointsModified(this, null);

      return true;
    }

    /// <summary>
    /// Same rules as the UserObjectDesc overload, without the orig check, and the given holder is
    /// used as it is.
    /// </summary>
    public bool AddNode(UserObjectHolder userObject, int pos)
    {
      if (userObject.Type != UserDataType.Waypoint &&
        userObject.Type != UserDataType.Geocache &&
        userObject.Type != UserDataType.AddressBookContact)
        return false;

      RouteVpt viaPoint = new RouteVpt(routeVpts);

      viaPoint.userObj = userObject;

      viaPoint.geoPoint.Longitude = viaPoint.userObj.Position.x;
      viaPoint.geoPoint.Latitude = -viaPoint.userObj.Position.y;

      if (pos < 0)
      {
        routeVpts.Add(viaPoint);

        AddNodeToListAndLine(viaPoint);
      }
      else
      {
        routeVpts.Insert(pos, viaPoint);
        SetData();
      }
      mapsendContext.RecentPlaces.Add(userObject.ObjectDesc);
      isModified = true;

      if (ViaPointsModified != null)
          ViaPointsModified(this, null);

      return true;
    }

    /// <summary>
    /// Merges the maneuvers of a computed street route into the via points. Points left from an
    /// earlier merge (maneuverType &gt;= 0) are removed first, then maneuvers are walked in order,
    /// skipping the first and last. A maneuver that belongs to an existing via point only moves the
    /// insert position past that point; the others are inserted as new points.
    /// </summary>
    public void AddExplication(StreetRoute explication)
    {
      //remove all via points with maneuverType != -1
      for (int i = routeVpts.Count - 1; i >= 0 ; i--)
      {
        if (routeVpts[i].maneuverType >= 0)
          routeVpts.RemoveAt(i);
      }

      // Example: points A,B,C with maneuvers 0..5, where maneuver 2 belongs to B. Maneuver 1 goes
      // in at 1 (A,M1,B,C), maneuver 2 moves pos past B to 3, and maneuvers 3 and 4 go in at 3 and
      // 4, giving A,M1,B,M3,M4,C.
      int pos = 1;     //0 - border point
      for (uint i = 1; i < explication.ManeuversQty - 1; i++)
      {
        int viaPointNo = explication.GetViaPointNoForManeuver(i);
        //wpt
        if (viaPointNo != -1)
        {
          pos++;
          continue;
        }

        RouteVpt viaPoint = new RouteVpt(routeVpts);
        MPoint coords = explication.GetManeuverPointCoords(i);

        viaPoint.geoPoint.Latitude = -coords.y;
        viaPoint.geoPoint.Longitude = coords.x;
        viaPoint.maneuverType = (int)explication.GetManeuverNo(i);

        routeVpts.Insert(pos++, viaPoint);
      }

      SetData();

      isModified = true;

      if (ViaPointsModified != null)
          ViaPointsModified(this, null);
    }

    /// <summary>
    /// Moves one point from oldPos to newPos and rebuilds. Remove-then-insert lands the point at
    /// newPos in the final list: moving index 0 to 2 in A,B,C gives B,C,A.
    /// </summary>
    private void MoveNode(int oldPos, int newPos)
    {
        RouteVpt tmp = routeVpts[oldPos];

        bool manouer = false;

        // ViaPointsModified is raised only when a user via point (maneuverType -1) passes over
        // another user via point. Moves that involve maneuver points, or that pass only maneuver
        // points, change just the list.
        if (tmp.maneuverType == -1)
        {
            if (oldPos > newPos)
            {
                for (int i = newPos; i < oldPos; i++)
                {
                    if (routeVpts[i].maneuverType == -1)
                    {
                        manouer = true;
                        break;
                    }
                }
            }
            else if (oldPos < newPos)
            {
                for (int i = oldPos + 1; i <= newPos; i++)
                {
                    if (routeVpts[i].maneuverType == -1)
                    {
                        manouer = true;
                        break;
                    }
                }
            }
        }

        if (oldPos < newPos)
        {
            routeVpts.RemoveAt(oldPos);
            routeVpts.Insert(newPos, tmp);
        }
        else
        {
            routeVpts.RemoveAt(oldPos);
            routeVpts.Insert(newPos, tmp);
        }
        SetData();

        isModified = true;

        if (manouer && ViaPointsModified != null)
            ViaPointsModified(this, null);
    }

    /// <summary>
    /// Shows the rubber-band node while a point is being placed and adds its leg from the last node
    /// to the length label without committing it. An invalid position removes the preview instead.
    /// </summary>
    public void SetTempNode(MPoint3D pos)
    {
      if (pos.IsValid())
      {
        line3D.SetTempNode(pos.pos);

        double dist = GetDistanceFromLastPoint(pos.pos);
        
        UpdateEstimations(dist);
      }
      else
      {
        line3D.RemoveTempNode();
      }
      
      isBuilding = true;
    }

    /// <summary>
    /// The label is reset only while building; otherwise it already shows the committed total.
    /// </summary>
    public void RemoveTempNode()
    {
      line3D.RemoveTempNode();
      if(isBuilding)
        UpdateEstimations(0);
    }

    /// <summary>
    /// Loads route into a freshly cleared panel and lists its points. isNew is false only when a
    /// stored route with the same name also has the same ID.
    /// </summary>
    public void ActivateRoute(RouteHolder2 route)
    {
      // Returns without loading anything when the line object is missing.
      if (line3D == null)
        return;


      Clear();

      this.route = route;

      Route r = UDSAccess.GetRouteByName(mapsendContext.UserObjectsManager, route.Name);
      isNew = (r == null || r.ID != route.Route.ID);

      // Each '&' is doubled so a route name shows it instead of treating it as a mnemonic marker;
      // the same is done wherever the panel name is set.
      panelName.Text = route.Name.Replace("&", "&&");

      totalDistance = 0;
      totalTime = new TimeSpan(0);
      routeVpts = route.RouteVpts;
      foreach (RouteVpt viaPoint in routeVpts)
      {
        AddNodeToListAndLine(viaPoint);
      }
      Invalidate();
      Update();

      // Loading the route goes through the same add path as editing, so the modified flag is
      // cleared afterwards.
      isModified = false;
    }

    public void StopBuildingRoute()
    {
      line3D.RemoveTempNode();

      UpdateEstimations(0);

      isBuilding = false;
    }

    /// <summary>
    /// Returns true when the route was stored, or when there was nothing to save. An empty route
    /// that exists in storage is deleted along with its display object, the tile cache is cleared,
    /// and a full update is raised. A non-empty route goes through the modal SaveRoute dialog, and
    /// only a written result clears isModified and isNew.
    /// </summary>
    public bool SaveRoute()
    {
        if (ViaPointsNum < 1)
        {
            isModified = false;
            if (!isNew)
            {
                mapsendContext.UserObjectsManager.DeleteUserObject(route.Route);
                mapsendContext.DeleteDisplayObject(route.Route.ID, (uint)UserDataType.Route, 0);
                mapsendContext.MapEngine.ClearTilesCache(true);

                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            }
            return true;

        }
      SaveRoute routeForm = new SaveRoute(mapsendContext, route, false, Properties.Resources.stringPlannerSaveRoute, route.Name, null);
      routeForm.ShowDialog();
      
      // After a write, the display container and listeners are refreshed, the route is added to
      // recent places, and the panel takes the name it was saved under.
      if (routeForm.IsWritten)
      {
        mapsendContext.UpdateUserDataDisplayContainer(true);
        mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

        mapsendContext.RecentPlaces.Add(new UserObjectDesc(route.Route));

        panelName.Text = route.Route.Name.Replace("&", "&&");


        isModified = false;
        isNew = false;

        return true;
      }
      return false;
    }

    #endregion

    public RouteHolder2 ActiveRoute 
    {
      get { return route; }
    }

    public List<RouteVpt> ActiveSegment
    {
      get { return routeVpts; }
    }

    public bool IsModified
    {
      get { return isModified; }
    }

    #region Event Handlers

    private void buttonSave_Click(object sender, EventArgs e)
    {
      SaveRoute();
    }

    /// <summary>
    /// Starts an internal drag carrying the row index, which DragEnter, DragOver and DragDrop
    /// recognise by the ItemIndex type.
    /// </summary>
    private void listViewEx1_ItemDrag(object sender, ItemDragEventArgs e)
    {
      ListViewItem item = e.Item as ListViewItem;
      if (item == null) return;

      DoDragDrop(new ItemIndex(item.Index), DragDropEffects.Move);
    }

    /// <summary>
    /// Picks the drop effect from the payload type: Copy for waypoints, geocaches and contacts, for
    /// contacts with a valid home or work address, for point-shaped map objects and for address
    /// objects, and Move for an internal row drag over a row. Later checks can overwrite the effect
    /// set by earlier ones, and a null payload returns at once.
    /// </summary>
    private void listViewEx1_DragEnter(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;

      if (e.Data.GetDataPresent(typeof(TreeNode)))
      {
          TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
          MapSend.LeftControlPanel.MyItemsNew2.UserObjectItem item = node.Tag as MapSend.LeftControlPanel.MyItemsNew2.UserObjectItem;
          if (item == null) return;
          if (item.Type == UserDataType.Waypoint || item.Type == UserDataType.Geocache || item.Type == UserDataType.AddressBookContact)
              e.Effect = DragDropEffects.Copy;
      }
      if (e.Data.GetDataPresent(typeof(UserObjectDesc)))
      {
          UserObjectDesc item = e.Data.GetData(typeof(UserObjectDesc)) as UserObjectDesc;
          if (item == null) return;
          if (item.type == UserDataType.Waypoint || item.type == UserDataType.Geocache || item.type == UserDataType.AddressBookContact)
              e.Effect = DragDropEffects.Copy;
      }
      if (e.Data.GetDataPresent(typeof(MapSend.Contacts.AddressBook.ListItem)))
      {
          MapSend.Contacts.AddressBook.ListItem item = e.Data.GetData(typeof(MapSend.Contacts.AddressBook.ListItem)) as MapSend.Contacts.AddressBook.ListItem;
          UserObjectsBase.Contact c = item.contact;
          UserObjectsBase.Address homeAddr = c.HomeAddress;
          UserObjectsBase.Address workAddr = c.WorkAddress;
          MPoint homeAddrPos = new MPoint(homeAddr.Longitude, -homeAddr.Latitude);
          MPoint workAddrPos = new MPoint(workAddr.Longitude, -workAddr.Latitude);
          if (homeAddrPos.IsValid() || workAddrPos.IsValid())
              e.Effect = DragDropEffects.Copy;

      }
      if (e.Data.GetDataPresent(typeof(UserObjectHolder)))
      {
          UserObjectHolder item = e.Data.GetData(typeof(UserObjectHolder)) as UserObjectHolder;
          if (item == null) return;
          if (item.Type == UserDataType.Waypoint || item.Type == UserDataType.Geocache || item.Type == UserDataType.AddressBookContact)
              e.Effect = DragDropEffects.Copy;
      }
      if (e.Data.GetDataPresent(typeof(CommonMapObjectInfo)))
      {
        CommonMapObjectInfo item = e.Data.GetData(typeof(CommonMapObjectInfo)) as CommonMapObjectInfo;
        if (item == null) return;
        MPoint lt = new MPoint();
        lt.x = lt.y = 0;
        MWorldRect rect = new MWorldRect();
        rect.x0 = rect.x1 = rect.y0 = rect.y1 = 0;
        item.GetGeometry(ref lt, ref rect);
        // A map object whose bounding rectangle is not a single point, such as a line or area, is
        // refused.
        if(rect.x0 != rect.x1 || rect.y0 != rect.y1)//if not point
            return;
 
        e.Effect = DragDropEffects.Copy;
      }
      if (e.Data.GetDataPresent(typeof(AddressObjectInfo)))
      {
        AddressObjectInfo item = e.Data.GetData(typeof(AddressObjectInfo)) as AddressObjectInfo;
        if (item == null) return;
 
        e.Effect = DragDropEffects.Copy;
      }
      if (e.Data.GetDataPresent(typeof(ItemIndex)))
      {
        Point p = listViewEx1.PointToClient(new Point(e.X, e.Y));
        ListViewHitTestInfo items = listViewEx1.HitTest(p);
        if (items.Item != null && items.Item.Index >= 0)
            e.Effect = DragDropEffects.Move;
      }
    }

    /// <summary>
    /// Adds dropped items at the row under the cursor, or at the end when no row is hit (pos -1).
    /// An internal move needs a target row and is ignored otherwise; the map view gets the focus
    /// back afterwards.
    /// </summary>
    private void listViewEx1_DragDrop(object sender, DragEventArgs e)
    {
      Point p = listViewEx1.PointToClient(new Point(e.X, e.Y));
      ListViewHitTestInfo items = listViewEx1.HitTest(p);
      int pos = -1;
      if (items.Item != null)
        pos = items.Item.Index;

      if (e.Data.GetDataPresent(typeof(TreeNode)))
      {
          TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
          MapSend.LeftControlPanel.MyItemsNew2.UserObjectItem item = node.Tag as MapSend.LeftControlPanel.MyItemsNew2.UserObjectItem;
          if (item == null) return;
          if (item.Type == UserDataType.Waypoint || item.Type == UserDataType.Geocache || item.Type == UserDataType.AddressBookContact)
              AddNode(item.UserObjectDesc, pos);
      }
      if (e.Data.GetDataPresent(typeof(UserObjectDesc)))
      {
        UserObjectDesc item = e.Data.GetData(typeof(UserObjectDesc)) as UserObjectDesc;
        if (item == null) return;
        if (item.type == UserDataType.Waypoint || item.type == UserDataType.Geocache || item.type == UserDataType.AddressBookContact)
          AddNode(item, pos);
      }
      if (e.Data.GetDataPresent(typeof(MapSend.Contacts.AddressBook.ListItem)))
      {
          MapSend.Contacts.AddressBook.ListItem item = e.Data.GetData(typeof(MapSend.Contacts.AddressBook.ListItem)) as MapSend.Contacts.AddressBook.ListItem;
          UserObjectsBase.Contact c = item.contact;
          UserObjectsBase.Address homeAddr = c.HomeAddress;
          UserObjectsBase.Address workAddr = c.WorkAddress;
          MPoint homeAddrPos = new MPoint(homeAddr.Longitude, -homeAddr.Latitude);
          MPoint workAddrPos = new MPoint(workAddr.Longitude, -workAddr.Latitude);
          // With both addresses valid, the user picks one from a context menu; the addresses and
          // drop position are kept in the menu items' Tags for the click handlers.
          if (homeAddrPos.IsValid() && workAddrPos.IsValid())
          {
              this.toolStripMenuItemHomeAddress.Tag = homeAddr;
              this.toolStripMenuItemWorkAddress.Tag = workAddr;
              this.contextMenuContact.Tag = pos;
              contextMenuContact.Show(new Point(e.X, e.Y));
          }
          else if (homeAddrPos.IsValid())
          {
              UserObjectDesc homeAddrDesc = new UserObjectDesc(homeAddr.ID, UserDataType.AddressBookContact, UserDataOrigin.LocalUDSData);
              this.AddNode(homeAddrDesc, pos);
          }
          else if (workAddrPos.IsValid())
          {
              UserObjectDesc workAddrDesc = new UserObjectDesc(workAddr.ID, UserDataType.AddressBookContact, UserDataOrigin.LocalUDSData);
              this.AddNode(workAddrDesc, pos);
          }

      }
      if (e.Data.GetDataPresent(typeof(UserObjectHolder)))
      {
          UserObjectHolder item = e.Data.GetData(typeof(UserObjectHolder)) as UserObjectHolder;
          if (item == null) return;
          if (item.Type == UserDataType.Waypoint || item.Type == UserDataType.Geocache || item.Type == UserDataType.AddressBookContact)
              AddNode(item, pos);
      }
      if (e.Data.GetDataPresent(typeof(CommonMapObjectInfo)))
      {
        CommonMapObjectInfo item = e.Data.GetData(typeof(CommonMapObjectInfo)) as CommonMapObjectInfo;
        if (item == null) return;
        MPoint lt = new MPoint();
        lt.x = lt.y = 0;
        MWorldRect rect = new MWorldRect();
        rect.x0 = rect.x1 = rect.y0 = rect.y1 = 0;
        item.GetGeometry(ref lt, ref rect);
        if (rect.x0 != rect.x1 || rect.y0 != rect.y1)//if not point
            return;
        AddNode(item, pos);
      }
      if (e.Data.GetDataPresent(typeof(AddressObjectInfo)))
      {
        AddressObjectInfo item = e.Data.GetData(typeof(AddressObjectInfo)) as AddressObjectInfo;
        if (item == null) return;

        AddNode(item, pos);
      }
      if (e.Data.GetDataPresent(typeof(ItemIndex)))
      {
        ItemIndex item = e.Data.GetData(typeof(ItemIndex)) as ItemIndex;

        if (item != null && pos != -1)
        {
          MoveNode(item.Index, pos);
        }
      }
      mapView.Focus();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        manager.ClosePlanner();
    }

    #endregion

    #region private methods

    /// <summary>
    /// Removes one point without rebuilding; callers run SetData afterwards. A new route counts as
    /// modified only while points remain, while a stored route always does, since the deletion must
    /// be saved.
    /// </summary>
    private void DeleteViaPoint(int index)
    {
        bool manouer = routeVpts[index].maneuverType == -1;
        routeVpts.RemoveAt(index);
        if (isNew)
        {
            isModified = (routeVpts.Count > 0);
        }
        else
        {
            isModified = true;
        }


        if (manouer && ViaPointsModified != null)
            ViaPointsModified(this, null);
    }

    /// <summary>
    /// Delete removes the selected row, and the Apps key opens the context menu next to the
    /// selected row; Point.Empty signals the keyboard case.
    /// </summary>
    private void listViewEx1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        OnDelete(null, null);
      }
      else if (e.KeyCode == Keys.Apps && listViewEx1.SelectedIndices.Count > 0)
      {
        ShowContextMenu(Point.Empty);
      }
    }

    /// <summary>
    /// Deletes the selected row, then selects the row that took its index, or the last row when the
    /// deleted one was last. Example: deleting index 2 of 3 rows selects the new last row, index 1.
    /// </summary>
    private void OnDelete(object sender, EventArgs e)
    {
      if (listViewEx1.SelectedIndices.Count > 0)
      {
        int i = listViewEx1.SelectedIndices[0];
        DeleteViaPoint(i);
        SetData();

        if (listViewEx1.Items.Count > 0)
        {
          listViewEx1.SelectedIndices.Clear();
          if (i < listViewEx1.Items.Count)
          {
            listViewEx1.Items[i].Selected = true;
            listViewEx1.Items[i].Focused = true;
          }
          else
          {
            listViewEx1.Items[listViewEx1.Items.Count - 1].Selected = true;
            listViewEx1.Items[listViewEx1.Items.Count - 1].Focused = true;
          }
        }
        else
        {
          buttonDown.Enabled = false;
          buttonUp.Enabled = false;
          buttonDelete.Enabled = false;
        }
      }
      buttonSave.Enabled = (listViewEx1.Items.Count > 1);
      mapView.Focus();
    }

    /// <summary>
    /// Keeps the panel in step with stored data. A saved route that has disappeared from storage
    /// closes the planner with isModified cleared; otherwise the panel takes the route's current
    /// name. The route is updated and the list rebuilt unless the panel was just closed.
    /// </summary>
    private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
    {
        bool panelClosed = false;
        if (route != null && route.Route != null && !isNew)
        {
            Route r = mapsendContext.UserObjectsManager.GetRoute(route.Route.ID);
            if(r == null)//user data was deleted
            {
                isModified = false;
                manager.ClosePlanner();
                panelClosed = true;
            }
            else
            {
                panelName.Text = r.Name.Replace("&", "&&");
            }
        }
      if(route != null && !panelClosed)
        route.Update();


        UpdateList();
    }

    #endregion

    /// <summary>
    /// During an internal move, allows the drop only over an existing row.
    /// </summary>
    private void listViewEx1_DragOver(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(ItemIndex)))
      {
        Point p =listViewEx1.PointToClient(new Point(e.X, e.Y));
        ListViewHitTestInfo items = listViewEx1.HitTest(p);
        if (items.Item != null && items.Item.Index >= 0)
            e.Effect = DragDropEffects.Move;
        else
            e.Effect = DragDropEffects.None;
      }
    }

    private void listViewEx1_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right && listViewEx1.SelectedIndices.Count > 0)
      {
        Control control = sender as Control;
        ShowContextMenu(control.PointToScreen(e.Location));
      }
    }

    # region context menu

    /// <summary>
    /// A non-empty point is used as the screen position; Point.Empty places the menu at a fixed
    /// offset from the selected row's bounds, so a row must be selected.
    /// </summary>
    private void ShowContextMenu(Point loc)
    {
      if (!loc.IsEmpty)
      {
        contextMenuStrip1.Show(loc);
        return;
      }
      Point point = listViewEx1.Location;
      point.X += listViewEx1.SelectedItems[0].Bounds.Location.X + 40;
      point.Y += listViewEx1.SelectedItems[0].Bounds.Location.Y + 30;
      point = PointToScreen(point);
      contextMenuStrip1.Show(point);
    }

    /// <summary>
    /// Rebuilds the list, for example after a measure system change, so leg distances use the
    /// current units. It does nothing before the first estimate has stored a Tag.
    /// </summary>
    private void UpdateList()
    {
        if (labelLengthVal.Tag == null) 
            return;

        // The total is read before SetData so the label keeps the value it showed before the
        // rebuild, including any temporary-node leg, reformatted in the current units.
        double totalDist = (double)labelLengthVal.Tag;

        if (routeVpts != null && line3D != null && line3D.GetSize() > 0)
        {
            SetData();
        }

        labelLengthVal.Text = MeasureSystem.GetDistanceString(totalDist);
        labelLengthVal.Tag = totalDist;
    }

    /// <summary>
    /// Formats a duration as hh:mm:ss, with a leading day count and the days resource text when it
    /// spans whole days; for example 26 hours gives 1, that text, then 02:00:00.
    /// </summary>
    private string FormateTime(TimeSpan time)
    {
      string ret = "";
      if (time.Days > 0)
      {
        ret = time.Days.ToString() + " " + Properties.Resources.stringTimeDays + " ";
        ret += time.Subtract(new TimeSpan(time.Days, 0, 0, 0)).ToString();
      }
      else
        ret = time.ToString();

      return ret;
    }

    private void OnMeasureSystemChanged(object sender, EventArgs e)
    {
      UpdateList();
    }

    #endregion

    /// <summary>
    /// Centres the map on the double-clicked point, negating latitude back into map y.
    /// </summary>
    private void listViewEx1_DoubleClick(object sender, EventArgs e)
    {
        Point p = listViewEx1.PointToClient(Cursor.Position);
        ListViewHitTestInfo items = listViewEx1.HitTest(p);
        if (items.Item != null && items.Item.Index >= 0)
        {
            RouteVpt rpt = items.Item.Tag as RouteVpt;
            if (rpt == null) return;
            mapView.GoTo(rpt.geoPoint.Longitude, -rpt.geoPoint.Latitude, 500);
        }
    }

    private void buttonCreateNew_Click(object sender, EventArgs e)
    {
      //not used
      manager.StartNewRoute(null);
    }

    /// <summary>
    /// Asks the manager to toggle construction mode against the button's current state; the checked
    /// state itself is set in OnInputListenerChanged.
    /// </summary>
    private void buttonAddPoint_Click(object sender, EventArgs e)
    {
        manager.ActivateRouteConstructing(!buttonAddPoint.Checked);
        mapView.Focus();
    }

    /// <summary>
    /// The add-point button stays checked only while the map's input listener is the route add
    /// listener.
    /// </summary>
    private void OnInputListenerChanged(object sender, EventArgs e)
    {
      buttonAddPoint.Checked = (mapView.InputListener is RoutePlannerAddListener);
    }

    /// <summary>
    /// Depends on SelectedIndexChanged enabling this button and its menu item only when a row above
    /// exists; the moved row is then selected and focused.
    /// </summary>
    private void buttonUp_Click(object sender, EventArgs e)
    {
      int index = listViewEx1.SelectedIndices[0];
      MoveNode(index, index - 1);
      listViewEx1.Items[index - 1].Selected = true;
            listViewEx1.Items[index - 1].Focused = true;
    }

    /// <summary>
    /// Enabled only when a row below exists, for the same reason as buttonUp_Click.
    /// </summary>
    private void buttonDown_Click(object sender, EventArgs e)
    {
      int index = listViewEx1.SelectedIndices[0];
      MoveNode(index, index + 1);
      listViewEx1.Items[index + 1].Selected = true;
      listViewEx1.Items[index + 1].Focused = true;
    }

    private void buttonDelete_Click(object sender, EventArgs e)
    {
      OnDelete(null, null);
    }

    /// <summary>
    /// Enables Delete for any selection, Up unless the first row is selected, and Down unless the
    /// last row is selected.
    /// </summary>
    private void listViewEx1_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (listViewEx1.SelectedIndices.Count == 0)
      {
        buttonDelete.Enabled = false;
        buttonUp.Enabled = false;
        buttonDown.Enabled = false;
        MoveUpToolStripMenuItem.Enabled = false;
        MoveDownToolStripMenuItem.Enabled = false;
        return;
      }
      int index = listViewEx1.SelectedIndices[0];
      buttonDelete.Enabled = true;
      buttonUp.Enabled = (index > 0);
      MoveUpToolStripMenuItem.Enabled = buttonUp.Enabled;
      buttonDown.Enabled = (index < listViewEx1.Items.Count - 1);
      MoveDownToolStripMenuItem.Enabled = buttonDown.Enabled;
    }

    /// <summary>
    /// Adds the home address saved in the menu item's Tag at the drop position stored by
    /// listViewEx1_DragDrop.
    /// </summary>
    private void toolStripMenuItemHomeAddress_Click(object sender, EventArgs e)
    {
        UserObjectsBase.Address homeAddr = this.toolStripMenuItemHomeAddress.Tag as UserObjectsBase.Address;
        UserObjectDesc homeAddrDesc = new UserObjectDesc(homeAddr.ID, UserDataType.AddressBookContact, UserDataOrigin.LocalUDSData);
        int pos = (int)contextMenuContact.Tag;
        this.AddNode(homeAddrDesc, pos);
        mapView.Focus();
    }

    /// <summary>
    /// Adds the work address from the menu item's Tag at the drop position stored in the menu's
    /// Tag.
    /// </summary>
    private void toolStripMenuItemWorkAddress_Click(object sender, EventArgs e)
    {
        UserObjectsBase.Address workAddr = this.toolStripMenuItemWorkAddress.Tag as UserObjectsBase.Address;
        UserObjectDesc workAddrDesc = new UserObjectDesc(workAddr.ID, UserDataType.AddressBookContact, UserDataOrigin.LocalUDSData);
        int pos = (int)contextMenuContact.Tag;
        this.AddNode(workAddrDesc, pos);
        mapView.Focus();
    }

 
  }
}
