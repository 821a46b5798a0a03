/*
 * Shows the user's geocaches in an owner-drawn, sortable, grouped list with a detail area
 * (description browser, mini-map, media panel and action links), and sends list actions to dialogs
 * and the shared user-data store. Each geocache is wrapped in a ListItem that is held both in
 * itemsList, which fixes display order, and in itemsDict, keyed by geocache ID; every add or
 * remove changes both together. Data moves one way: the store or the local filter updates
 * ListItems, SortItems orders them, and SetData rebuilds the ListView from the visible ones. Edits
 * made here raise UserDataChanged with this control as sender and then refresh locally, because
 * OnUserDataChanged ignores its own events. Sort column and direction live in static ListItem
 * fields, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using DevComponents.DotNetBar;
using MapEngine;

using UserObjectsBase;
using MapSend.Utils;
using MapSend.Geocaches;
using MapSend.Multimedia;
using MapSend.CommonControls;

namespace MapSend
{
  public class GeocachesControl : PrintableControl
  {
    /// <summary>
    /// Header caption as loaded from resources. SetCachesQtyAtHeader appends counts to this bare
    /// name, not to a caption that already holds counts.
    /// </summary>
    string geocachesPanelName;

    MapSendContext mapsendContext;
    UserObjectsManager userObjectsManager;
    MainMapView mainView;
    MultimediaPanel mediaPanel;
    MiniMap miniMap;

    /// <summary>
    /// Every known geocache in current sort order, whether visible or filtered out; SetData reads
    /// it front to back to fill the ListView.
    /// </summary>
    List<ListItem> itemsList = new List<ListItem>();
    /// <summary>
    /// Holds the same ListItems as itemsList, keyed by geocache ID for quick lookup in UpdateData.
    /// Dictionary.Add throws on a repeated ID, so IDs from the manager must be unique.
    /// </summary>
    Dictionary<uint, ListItem> itemsDict = new Dictionary<uint, ListItem>();

    /// <summary>
    /// Local filter obtained from GeocachesFilter.GetInstance for this context; its dialog result
    /// and IsGeocacheMatch drive ApplyFilter.
    /// </summary>
    GeocachesFilter filter;

    /// <summary>
    /// Supplies per-cell tooltips for geocachesList through the GetText callback.
    /// </summary>
    ToolTipProvider toolTipProvider;

    #region Contructors and destructors

    /// <summary>
    /// Wires the control up in a fixed order. Designer controls come first, and the header caption
    /// is saved before SetData overwrites it. The media panel and mini-map are created before
    /// SetData because it calls both. The item list is built and shown before subscribing to data
    /// and unit events, and FreeResources undoes those subscriptions.
    /// </summary>
    public GeocachesControl(UserObjectsManager userObjectsManager, MapSendContext ms_context, MainMapView map)
    {
      this.mapsendContext = ms_context;
      this.userObjectsManager = userObjectsManager;
      this.mainView = map;
      this.filter = GeocachesFilter.GetInstance(ms_context);

      InitializeComponent();

      // For the Danish, Dutch and Norwegian UI cultures the online button gets a fixed caption in
      // place of its resource text.
      switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower())
      {
        case "da-dk":
        case "nl-nl":
        case "no":
          this.buttonFindOnline.Text = "Pocket Queries";

          break;
      }
      
      geocachesPanelName = this.panelExHeader.Text;

      mediaPanel = new MultimediaPanel(mapsendContext, false);
      mediaPanel.Dock = DockStyle.Fill;
      this.panel4.Controls.Add(mediaPanel);

      miniMap = new MiniMap(mapsendContext, mainView.MapView.Options);
      miniMap.Dock = DockStyle.Fill;
      miniMap.ViewOnMapClick += OnViewOnMapClick;
      this.panelEx2.Controls.Add(miniMap);

      this.geocachesList.SmallImageList =
        mapsendContext.CommonIconsList.ImageList;

      this.geocachesList.LargeImageList =
        mapsendContext.CommonIconsList.ImageList;

      InitializeItemsList();

      SetData();

      mapsendContext.UserDataChanged += OnUserDataChanged;
      MeasureSystem.MeasureSystemChanged += OnMeasureSystemChanged;

      toolTipProvider = new ToolTipProvider(geocachesList);
      toolTipProvider.GetTextEventHandler += GetText;
    }

    /// <summary>
    /// Wraps each geocache from the manager in a ListItem and fills both collections before the
    /// first sort. The distance from the current map center is computed once here; map y is the
    /// negated latitude, as in ShowSelectedGeocache.
    /// </summary>
    private void InitializeItemsList()
    {
      MPoint mapCenter = mainView.MapView.coordinateSystem.Center.pos;

      foreach (Geocache geocache in userObjectsManager.Geocaches)
      {
        double distance = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y,
          geocache.Longitude, -geocache.Latitude);
        ListItem listItem = new ListItem(geocache, distance);
        listItem.isVisible = geocache.Visible;

        itemsList.Add(listItem);
        itemsDict.Add(geocache.ID, listItem);
      }

      SortItems();
    }

    /// <summary>
    /// Frees designer components and, only when disposing from code, releases the tooltip provider
    /// and the event subscriptions. MeasureSystem.MeasureSystemChanged is static, so without
    /// unsubscribing the static event would keep this control reachable and its handler callable.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }


      if (disposing)
        FreeResources();

      base.Dispose(disposing);
    }

    // resources specific
    private void FreeResources()
    {
      toolTipProvider.Dispose();

      mapsendContext.UserDataChanged -= OnUserDataChanged;
      MeasureSystem.MeasureSystemChanged -= OnMeasureSystemChanged;
    }
    #endregion

    #region Private members

    /// <summary>
    /// Applies a tab strip style and resets each tab to the default predefined color.
    /// </summary>
    private void SetTabStyle(eTabStripStyle style)
    {
      tabControl.Style = style;
      foreach (TabItem tab in tabControl.Tabs)
        tab.PredefinedColor = eTabItemColor.Default;
    }

    /// <summary>
    /// Sorts by the current field and direction, then stamps each item's position into curOrder.
    /// ListItem.Compare falls back to curOrder on ties, so items that compare equal keep the order
    /// of the previous sort; List.Sort on its own is not stable.
    /// </summary>
    private void SortItems()
    {
      itemsList.Sort(ListItem.Compare);

      for (int i = 0; i < itemsList.Count; i++)
        itemsList[i].curOrder = (uint)i;

    }

    /// <summary>
    /// Brings itemsList and itemsDict in line with the manager's geocaches. For known IDs it
    /// refreshes the geocache object, cached found date, found status, travel-bug count and
    /// visibility, while distance keeps its first value. New IDs get a ListItem with a fresh
    /// distance, and IDs no longer present are dropped. The list is then resorted and redrawn.
    /// </summary>
    private void UpdateData()
    {
      {
        List<uint> curIds = new List<uint>();

        MPoint mapCenter = mainView.MapView.coordinateSystem.Center.pos;

        foreach (Geocache geocache in userObjectsManager.Geocaches)
        {
          uint id = geocache.ID;
          curIds.Add(id);

          if (itemsDict.ContainsKey(id))
          {
            itemsDict[id].geocache = geocache;
            itemsDict[id].lastFound = UDSAccess.GetFoundDate(geocache);
            itemsDict[id].foundStatus = UDSAccess.GetFoundStatus(geocache);
            itemsDict[id].travelBug = geocache.TravelBugs.Count;
            itemsDict[id].isVisible = geocache.Visible;
          }
          else
          {
            double distance = Calculations.GetIntervalLength(mapCenter.x, mapCenter.y,
              geocache.Longitude, -geocache.Latitude);
            ListItem listItem = new ListItem(geocache, distance);
            listItem.isVisible = geocache.Visible;

            itemsList.Add(listItem);
            itemsDict.Add(id, listItem);
          }
        }

        // Sorted so that BinarySearch below can test membership in O(log n) per item.
        curIds.Sort();

        //remove deleted gc
        for (int i = itemsList.Count - 1; i >= 0; i--)
        {
          // Walking backwards keeps RemoveAt from shifting items not yet visited. An ID missing
          // from curIds is removed from the dictionary before its list entry.
          if (curIds.BinarySearch(itemsList[i].geocache.ID) < 0)
          {
            itemsDict.Remove(itemsList[i].geocache.ID);
            itemsList.RemoveAt(i);
          }
        }

        SortItems();

        SetData();
      }
    }

    /// <summary>
    /// Runs the local filter over every item and pushes the result to both the list and the map. A
    /// match becomes visible; if it was hidden on the map, it is added back to the display
    /// container as a full local object, and when a MoveToFolder is chosen its Source is set to
    /// that folder. A non-match is hidden and is deleted from the display container only if it was
    /// visible, so repeated runs neither add nor delete twice.
    /// </summary>
    private void ApplyFilter()
    {
      UserDataDisplayContainer udc = mapsendContext.MapEngine.GetUserDataDisplayContainer();

      foreach(ListItem listItem in itemsList)
      {
        UserObjectDesc uods = new UserObjectDesc(listItem.geocache);
        if(this.filter.IsGeocacheMatch(listItem.geocache))
        {
          listItem.isVisible = true;
          
          if (listItem.geocache.Visible==false)
          {
            listItem.geocache.Visible = true;

            GeocacheCachedData gcUOD = new GeocacheCachedData(listItem.geocache,
              UserDataOrigin.LocalUDSData, UDSObjectPart.Full);
            udc.Add(gcUOD, false);
          }
          if (this.filter.MoveToFolder != null)
          {
            listItem.geocache.Source = this.filter.MoveToFolder;
          }            
        }
        else
        {
          listItem.isVisible = false;
          
          if (listItem.geocache.Visible == true)
          {
            listItem.geocache.Visible = false;
            UserObjectDesc desc = new UserObjectDesc(listItem.geocache);

            udc.DeleteObject(desc.id, (uint)desc.type, (uint)desc.orig);
          }
        }
      }
    }
    #endregion

    #region MiniMap's events handlers

    private void OnViewOnMapClick(object sender, EventArgs e)
    {
      ShowSelectedGeocache();
    }

    #endregion Mini-map's event

    /// <summary>
    /// Acts only when exactly one row is selected. It pans the main view to the geocache (negated
    /// latitude as map y, 1500 passed as the third GoTo argument), switches to the main view and
    /// marks the geocache's icon as selected.
    /// </summary>
    private void ShowSelectedGeocache()
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      foreach (ListViewItem listViewItem in geocachesList.SelectedItems)
      {
        Geocache geocache = (listViewItem.Tag as ListItem).geocache;
        if (geocache != null)
        {
          mainView.GoTo(geocache.Longitude, -geocache.Latitude, 1500);
          MainFrame2007.Instance.SwitchToMainView();

          // show icon
          List<UserObjectDesc> list = new List<UserObjectDesc>();
          UserObjectDesc uod = new UserObjectDesc(geocache);
          list.Add(uod);
          mainView.SetSelectedIcon(list);

          break;
        }
      }
    }

    #region UI

    #region MapSend Events

    /// <summary>
    /// Refreshes from the manager on data changes raised by others. Events raised by this control
    /// are skipped because each place that raises them here calls UpdateData or SetData itself.
    /// Events that arrive after the control is disposed are ignored.
    /// </summary>
    private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
    {
      if (this.IsDisposed)
        return;

      if (sender == this)
        return;

      UpdateData();
    }

    /// <summary>
    /// Rebuilds the rows so the distance column is formatted in the new measure system; the stored
    /// distances don't change.
    /// </summary>
    private void OnMeasureSystemChanged(object sender, EventArgs e)
    {
      if (this.IsDisposed)
        return;

      this.SetData();
    }

    #endregion Events

    /// <summary>
    /// Returns a run of 't' characters just wide enough in the list font to cover the image, so the
    /// cell text takes up the image's width. The string grows one letter at a time until its
    /// measured width reaches image.Width. For example, if one, two and three letters measure 6, 11
    /// and 16 pixels, a 16-pixel image yields "ttt". A null image gives an empty string.
    /// </summary>
    string GetTextForGeocacheList(Image image)
    {
      if (image == null)
        return "";

      Graphics gr = Graphics.FromImage(image);

      string text = "";
      double width = 0;
      while (width < image.Width)
      {
        text += "t";
        width = gr.MeasureString(text, this.geocachesList.Font).Width;
      }

      return text;
    }

    #region Functional features

    /// <summary>
    /// Rebuilds the ListView from itemsList. The selection is captured first and reapplied by item
    /// Name after the rows are recreated, all between BeginUpdate and EndUpdate so the control
    /// repaints once. Groups are cleared and recreated through GetGroup for the current sort field.
    /// Only items with isVisible set get rows, and the header count, sort icon and Delete-all state
    /// follow from the result.
    /// </summary>
    private void SetData()
    {
      Common.ListItemsStates selection = new Common.ListItemsStates(geocachesList);

      this.geocachesList.BeginUpdate();

      this.geocachesList.Groups.Clear();
      this.geocachesList.Items.Clear();

      mediaPanel.SetMediaData(null);
      miniMap.FullExtentWithDelay();

      // True only until the first row is added. That row's icon cells get placeholder text sized
      // to the icon by GetTextForGeocacheList, and every later row gets empty strings, so string
      // measuring runs for one row only.
      bool notEmpty = true;
      foreach (ListItem listItem in itemsList)
      {
        if(!listItem.isVisible)
          continue;

        Geocache geoCache = listItem.geocache;
        UserObjectHolder uo = new UserObjectHolder(geoCache);

        Image typeImage = GeocacheImagesManager.Instance.GetTypeImage(mapsendContext, geoCache);

        string name = "";
        if (notEmpty)
          name = GetTextForGeocacheList(typeImage);

        ListViewItem newItem = new ListViewItem(name);
        ListViewItem.ListViewSubItem subItem;

        newItem.Tag = listItem;
        // The key by which Common.ListItemsStates finds the row again after a rebuild.
        newItem.Name = geoCache.ID.ToString();
        newItem.Group = GetGroup(listItem);

        // Each icon column keeps its Image in the subitem Tag, and geocachesList_DrawSubItem
        // paints from that Tag; the Text is only a placeholder. Subitems are added in column
        // order, so their positions must match the column indices used when drawing cells and
        // building tooltips.
        newItem.SubItems[0].Tag = typeImage;
        newItem.SubItems.Add(uo.NameUI);

        newItem.SubItems.Add(geoCache.WaypointName);
        subItem = new ListViewItem.ListViewSubItem();
        subItem.Tag = GeocacheImagesManager.Instance.GetDifficultyImage(geoCache);
        if(notEmpty)
          subItem.Text = GetTextForGeocacheList(subItem.Tag as Image);
        else
          subItem.Text = "";
        newItem.SubItems.Add(subItem);

        subItem = new ListViewItem.ListViewSubItem();
        subItem.Tag = GeocacheImagesManager.Instance.GetTerrainImage(geoCache);
        if (notEmpty)
          subItem.Text = GetTextForGeocacheList(subItem.Tag as Image);
        else
          subItem.Text = "";
        newItem.SubItems.Add(subItem);

        newItem.SubItems.Add(MeasureSystem.GetDistanceString(listItem.distance));

        DateTime createdTime = uo.TimeStamp;
        // A missing creation time (DateTime.MinValue) is shown as 1 January 2000. ListItem.Compare
        // and GetGroupName use the same substitute, so display, sorting and grouping agree.
        string timeStr = createdTime == DateTime.MinValue ?
          new DateTime(2000, 1, 1).ToShortDateString() : createdTime.ToShortDateString();

        newItem.SubItems.Add(timeStr);

        newItem.SubItems.Add(geoCache.PlacedBy);

        subItem = new ListViewItem.ListViewSubItem();
        subItem.Tag = GeocacheImagesManager.Instance.GetFoundStatusImage(listItem.foundStatus);
        if (notEmpty)
          subItem.Text = GetTextForGeocacheList(subItem.Tag as Image);
        else
          subItem.Text = "";
        newItem.SubItems.Add(subItem);

        subItem = new ListViewItem.ListViewSubItem();
        subItem.Tag = GeocacheImagesManager.Instance.GetContainerImage(geoCache);
        if (notEmpty)
          subItem.Text = GetTextForGeocacheList(subItem.Tag as Image);
        else
          subItem.Text = "";
        newItem.SubItems.Add(subItem);

        subItem = new ListViewItem.ListViewSubItem();
        subItem.Tag = GeocacheImagesManager.Instance.GetAvailableImage(geoCache, false);
        if (notEmpty)
          subItem.Text = GetTextForGeocacheList(subItem.Tag as Image);
        else
          subItem.Text = "";
        newItem.SubItems.Add(subItem);

        subItem = new ListViewItem.ListViewSubItem();
        subItem.Tag = GeocacheImagesManager.Instance.GetTravelBugImage(geoCache, false);
        if (notEmpty)
          subItem.Text = GetTextForGeocacheList(subItem.Tag as Image);
        else
          subItem.Text = "";
        newItem.SubItems.Add(subItem);

        newItem.SubItems.Add(geoCache.Country);

        newItem.SubItems.Add(geoCache.State);

        this.geocachesList.Items.Add(newItem);

        notEmpty = false;
      }

      selection.Apply(geocachesList);

      // OnItemSelectionChanged ignores its arguments, so passing nulls just resets the detail
      // panes, buttons and links to their no-selection state when no selection survived the
      // rebuild.
      if (this.geocachesList.SelectedItems.Count == 0)
        OnItemSelectionChanged(null, null);

      // The sort icon's column is the SortField value cast to int; this works because SortField
      // values equal the column indices.
      ListViewExtensions.SetSortIcon(geocachesList, (int)ListItem.sortField,
        ListItem.sortAscending ? SortOrder.Ascending : SortOrder.Descending);

      this.geocachesList.EndUpdate();

      selection.ShowFocused();

      bool hasPoints = this.geocachesList.Items.Count > 0;

      this.buttonDeleteAll.Enabled = hasPoints;

      this.SetCachesQtyAtHeader();
    }

    /// <summary>
    /// Shows the bare count when nothing is filtered out, e.g. name plus "(40)". Otherwise it
    /// formats the shown and total counts through the stringTrackPlayerProgress resource, e.g. 12
    /// shown of 40. "Shown" counts ListView rows and "total" counts itemsList.
    /// </summary>
    private void SetCachesQtyAtHeader()
    {
      int shownCachesQty = this.geocachesList.Items.Count;
      int totalCachesQty = this.itemsList.Count;
      if (shownCachesQty == totalCachesQty)
      {
        this.panelExHeader.Text = this.geocachesPanelName + " (" + totalCachesQty.ToString() + ")";
        return;
      }

      string status = String.Format(Properties.Resources.stringTrackPlayerProgress,
        shownCachesQty.ToString(), totalCachesQty.ToString());
      this.panelExHeader.Text = this.geocachesPanelName + " (" + status + ")";
    }

    private ListViewGroup GetGroup(ListItem geocache)
    {
      string groupName = GetGroupName(geocache);
      return GetGroup(groupName);
    }

    /// <summary>
    /// Picks an item's group header from the current sort field. Name, CacheID and PlacedBy have no
    /// case and return null, which leaves rows ungrouped. Difficulty and terrain share three bands
    /// (up to 2 easy, up to 4 mid, above that hard), so 2.5 lands in mid. An empty country or state
    /// becomes the unknown label, and archived takes precedence over available.
    /// </summary>
    private string GetGroupName(ListItem geocache)
    {
      switch (ListItem.sortField)
      {
        case SortField.Distance:
          return Grouping.GetDistanceGroupName(geocache.distance);
        case SortField.Type:
          return geocache.geocache.GeocacheType;
        case SortField.Time:
          if (geocache.geocache.time != DateTime.MinValue)
            return Grouping.GetGroupName(geocache.geocache.time);
          else
            return Grouping.GetGroupName(new DateTime(2000, 1, 1));
        case SortField.ContainerSize:
          string cont = UserObjectsBase.Utils.CorrectContainerName(geocache.geocache);

          string contStrId = GeocacheLangHelper.Instance.GetContSizeLocalName(cont);
          if (contStrId != null)
            return contStrId;
          else
            return GeocacheRes.stringContSzOther;

        case SortField.Status:
          if (geocache.foundStatus == UDSAccess.FoundStatus.Found)
            return Properties.Resources.stringObjInfoFound;
          else if (geocache.foundStatus == UDSAccess.FoundStatus.NeedsMaintenance)
            return Properties.Resources.stringCommonNeedsMaintenance;
          else if (geocache.foundStatus == UDSAccess.FoundStatus.NotFound)
            return Properties.Resources.stringUDSGeocacheNotFound;
          else
            return Properties.Resources.stringCommonNotAttempted;

        case SortField.Difficulty:
          if (geocache.geocache.Difficulty <= 2)
            return Properties.Resources.stringUDSGeocacheDiffEasy;
          else if (geocache.geocache.Difficulty <= 4)
            return Properties.Resources.stringUDSGeocacheDiffMid;
          else
            return Properties.Resources.stringUDSGeocacheDiffHard;

        case SortField.Terrain:
          if (geocache.geocache.Terrain <= 2)
            return Properties.Resources.stringUDSGeocacheDiffEasy;
          else if (geocache.geocache.Terrain <= 4)
            return Properties.Resources.stringUDSGeocacheDiffMid;
          else
            return Properties.Resources.stringUDSGeocacheDiffHard;

        case SortField.TravelBugs:
          if (geocache.geocache.TravelBugs.Count == 0)
            return Properties.Resources.stringGeocacheNoTravelBugs;
          else
            return geocache.geocache.TravelBugs.Count.ToString() + " " +
              Properties.Resources.stringGeocacheTravelBug_s;

        case SortField.Country:
          if (geocache.geocache.Country != "")
            return geocache.geocache.Country;
          else
            return Properties.Resources.stringCommonUnknown;

        case SortField.State:
          if (geocache.geocache.State != "")
            return geocache.geocache.State;
          else
            return Properties.Resources.stringCommonUnknown;

        case SortField.Available:
          if (geocache.geocache.Archived)
            return Properties.Resources.stringUDSGeocacheArchieved;
          else if (geocache.geocache.Available)
            return Properties.Resources.stringUDSGeocacheAvailable;
          else
            return Properties.Resources.stringUDSGeocacheNotAvailbale;

      }
      return null;
    }

    /// <summary>
    /// Finds a group by header text with a linear scan, or creates and adds one, so equal names
    /// share a single group. SetData clears the groups, so each rebuild starts with none. A null
    /// name yields no group.
    /// </summary>
    private ListViewGroup GetGroup(string groupName)
    {
      if (groupName == null)
        return null;
      foreach (ListViewGroup group in geocachesList.Groups)
      {
        if (group.Header == groupName)
          return group;
      }
      ListViewGroup newGroup = new ListViewGroup(groupName);
      geocachesList.Groups.Add(newGroup);
      return newGroup;
    }
    #endregion Functional Features

    #region Buttons and Events Handlers

    #region Panel header buttons
    private void buttonClose_Click(object sender, EventArgs e)
    {
      MainFrame2007.Instance.SwitchToMainView();
    }
    #endregion Panel header buttons

    /// <summary>
    /// Fills the detail area for a single selection and clears it otherwise. The hint link needs a
    /// hint other than empty or a lone CR-LF, the web link needs a URL of at least six characters,
    /// and the waypoints link needs at least one child waypoint; the child-waypoint index is built
    /// on first use. With several rows selected only Delete stays enabled, and with none it is
    /// disabled too.
    /// </summary>
    void OnItemSelectionChanged(object sender,
      ListViewItemSelectionChangedEventArgs e)
    {
      int selItemsQty = geocachesList.SelectedItems.Count;

      if (selItemsQty == 1)
      {
        Geocache geoCache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;

        if (geoCache == null)
          return;

        this.Hint.Enabled = (geoCache.Hint != "" && geoCache.Hint != "\r\n") ? true : false;
        this.Logs.Enabled = geoCache.Logs.Count != 0;
        this.linkLabelTrackableDetails.Enabled = geoCache.TravelBugs.Count != 0;
        this.WebPage.Enabled = (geoCache.Url.Length < 6) ? false : true;

        ChildWaypointsMan man = mapsendContext.ChildWaypointsManager;
        if (!man.IsInitialized)
        {
          man.FindChildWaypoints();
        }
        List<uint> wptIds = man.GetChildWaypoints(geoCache.WaypointName);
        this.linkLabelWaypoints.Enabled = ((wptIds != null) && (wptIds.Count > 0));

        this.webBrowserDescription.DocumentText = UDSAccess.GetCacheDescription(geoCache);

        this.mediaPanel.SetMediaData(new MultimediaHolder(userObjectsManager, true, geoCache, true));
        this.miniMap.Locate(geoCache);

        this.buttonDetails.Enabled = true;
        this.buttonDelete.Enabled = true;
        

      }
      else
      {
        this.mediaPanel.SetMediaData(null);
        this.miniMap.FullExtentWithDelay();

        this.webBrowserDescription.DocumentText = "";

        this.buttonDetails.Enabled = false;
        this.buttonDelete.Enabled = selItemsQty > 0;
        this.Hint.Enabled = false;
        this.Logs.Enabled = false;
        this.linkLabelTrackableDetails.Enabled = false;
        this.WebPage.Enabled = false;
        this.linkLabelWaypoints.Enabled = false;
      }
    }

    /// <summary>
    /// Delete removes the selection and Enter shows it on the map. Ctrl+A selects all rows through
    /// the native helper under a wait cursor. The Apps key opens the context menu near the
    /// selection, which is signalled by passing Point.Empty.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
        DeleteSelectedGeocaches();

      if (e.KeyCode == Keys.Return)
        ShowSelectedGeocache();

      if (e.Control && (e.KeyCode == Keys.A))
      {
        Cursor savedCursor = Cursor;
        Cursor = Cursors.WaitCursor;

        MapEngine.FileOperationWrapper.SelectAllInList(geocachesList.Handle);

        Cursor = savedCursor;
      }

      if (e.KeyCode == Keys.Apps && geocachesList.SelectedIndices.Count > 0)
        ShowContextMenu(Point.Empty);
    }

    /// <summary>
    /// Deletes the selected rows after a Yes/No confirmation. Each row is removed from itemsDict,
    /// itemsList and the ListView, and its descriptor is collected; the whole batch then goes to
    /// DeleteUDSObjectsForm.DeleteObjects. The list is edited in place rather than rebuilt by
    /// SetData, so the Delete-all state and header count are refreshed by hand afterwards.
    /// </summary>
    void DeleteSelectedGeocaches()
    {
      int selItemsQty = geocachesList.SelectedItems.Count;
      if (selItemsQty == 0)
        return;

      string message = String.Format(Properties.Resources.ObjectsDeleteWarning, Properties.Resources.stringUDSGeocache_s);
      DialogResult result =
        MessageBoxEx.Show(this, message,
        Properties.Resources.StringWarning,
        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

      if (result != DialogResult.Yes)
        return;

      List<UserObjectDesc> list = new List<UserObjectDesc>(geocachesList.SelectedItems.Count);
      geocachesList.BeginUpdate();

      foreach (ListViewItem listItem in geocachesList.SelectedItems)
      {
        // remove geocache
        ListItem listItem2 = listItem.Tag as ListItem;
        itemsDict.Remove(listItem2.geocache.ID);
        itemsList.Remove(listItem2);
        this.geocachesList.Items.Remove(listItem);
        
        list.Add(new UserObjectDesc(listItem2.geocache));
      }

      DeleteUDSObjectsForm.DeleteObjects(
        mapsendContext, list, true,
        this, null);

      // If a row still has focus after the removal, it is selected so a selection remains.
      if (geocachesList.FocusedItem != null)
        geocachesList.FocusedItem.Selected = true;

      geocachesList.EndUpdate();
      this.buttonDeleteAll.Enabled = geocachesList.Items.Count > 0;

      this.SetCachesQtyAtHeader();
    }

    /// <summary>
    /// Acts only while this control's manager is still the context's current UserObjectsManager. It
    /// then opens GeocacheDetails for each selected geocache in turn, one modal dialog after
    /// another.
    /// </summary>
    private void Duplicate_Click(object sender, EventArgs e)
    {
      if (!ReferenceEquals(mapsendContext.UserObjectsManager, userObjectsManager))
        return;

      foreach (ListViewItem listViewItem in geocachesList.SelectedItems)
      {
        Geocache geocache = (listViewItem.Tag as ListItem).geocache;
        if (geocache != null)
        {
          GeocacheDetails gcDts = new GeocacheDetails(geocache, mapsendContext, true);
          gcDts.ShowDialog();
          this.geocachesList.Focus();
        }
      }
    }

    private void Delete_Click(object sender, EventArgs e)
    {
      DeleteSelectedGeocaches();
      this.geocachesList.Focus();
    }

    #endregion Buttons

    /// <summary>
    /// A left double-click on a row opens the modal details dialog for that geocache, again only
    /// while this control's manager is the context's current one. Exceptions from the dialog are
    /// caught, and focus returns to the list.
    /// </summary>
    private void OnMouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (!ReferenceEquals(mapsendContext.UserObjectsManager, userObjectsManager))
        return;

      if (e.Button == MouseButtons.Left)
      {
        ListViewItem listViewItem = geocachesList.HitTest(e.Location).Item;
        if (listViewItem != null)
        {
          Geocache geocache = (listViewItem.Tag as ListItem).geocache;
          if (geocache != null)
          {
            try
            {
              GeocacheDetails2 gcDts = new GeocacheDetails2(geocache, mapsendContext);
              gcDts.ShowDialog();
            }
            catch { }
            geocachesList.Focus();
          }
        }
      }
    }

    #region Top buttons
    /// <summary>
    /// Opens the pocket-queries dialog only when the web service already holds an access token;
    /// otherwise the click does nothing.
    /// </summary>
    private void buttonFindOnline_Click(object sender, EventArgs e)
    {
      if (mapsendContext.GroundSpeakAPIWebService.AccessToken == null)
        return;

      try
      {
        MapSend.GroundSpeakAPI.PocketQueries pocketQueries = new MapSend.GroundSpeakAPI.PocketQueries(mapsendContext);
        pocketQueries.ShowDialog();
      }
      catch { }
    }

    #endregion Top buttons

    #region Service buttons

    #endregion Service buttons

    #region WebBrowser

    /// <summary>
    /// Lets navigation proceed only for URLs with an empty host, such as the about:blank load that
    /// setting DocumentText causes. Every other link is cancelled in the embedded browser and, if
    /// it is http or https, opened through the shell instead. Links with other schemes are simply
    /// cancelled.
    /// </summary>
    private void webBrowserDescription_Navigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      if (e.Url.Host == "") return;
      e.Cancel = true;

      if (e.Url.Scheme != Uri.UriSchemeHttp && e.Url.Scheme != Uri.UriSchemeHttps)
        return;

      string doc = e.Url.AbsoluteUri;

      Common.ShellExecute(doc);
    }

    private void webBrowserDescription_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }

    #endregion WebBrowser

    /// <summary>
    /// Opens an empty geocache details dialog at position (0, 0, 0). No refresh follows here; the
    /// list changes only through a later UpdateData or SetData.
    /// </summary>
    private void Add_Click(object sender, EventArgs e)
    {
      MPoint3D position = new MPoint3D(0, 0, 0);
      GeocacheDetails gcDts = new GeocacheDetails(position, mapsendContext, null);
      gcDts.ShowDialog();
    }

    /// <summary>
    /// Works on the first selected row only; the loop breaks after one item.
    /// </summary>
    private void HINT_MouseClick(object sender, MouseEventArgs e)
    {
      foreach (ListViewItem listViewItem in geocachesList.SelectedItems)
      {
        Geocache geocache = (listViewItem.Tag as ListItem).geocache;
        if (geocache != null)
          ShowHint(geocache);
        break;
      }
    }

    private void LOGS_MouseClick(object sender, MouseEventArgs e)
    {
      foreach (ListViewItem listViewItem in geocachesList.SelectedItems)
      {
        Geocache geocache = (listViewItem.Tag as ListItem).geocache;
        if (geocache != null)
        {
          LaunchIE(geocache.Name + " - " + Properties.Resources.stringGeocacheControlLogs,
            DumpCurrentPointLogs(geocache));
          break;
        }
      }
    }

    /// <summary>
    /// Opens the geocache URL only when it parses as an absolute http or https URI; anything else
    /// is ignored.
    /// </summary>
    private void URL_MouseClick(object sender, MouseEventArgs e)
    {
      foreach (ListViewItem listViewItem in geocachesList.SelectedItems)
      {
        Geocache geocache = (listViewItem.Tag as ListItem).geocache;
        Uri uri;
        if (geocache != null && geocache.Url != "" &&
          Uri.TryCreate(geocache.Url, UriKind.Absolute, out uri) &&
          (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
        {
          Common.ShellExecute(geocache.Url);
        }
        break;
      }
    }

    /// <summary>
    /// Builds an HTML fragment of the logs as rows of a full-width table, ordered by
    /// UDSAccess.CompareLogs. The sort runs on a new list, so the order of the geocache's own Logs
    /// is left alone. An empty Logs collection yields just the table shell.
    /// </summary>
    internal static string DumpCurrentPointLogs(Geocache geoCache)
    {
      List<GeocacheLog> logs = new List<GeocacheLog>(geoCache.Logs);
      logs.Sort(UDSAccess.CompareLogs);

      StringBuilder html = new StringBuilder();
      html.Append("<body bgcolor = \"FFFFFF\">");
      html.Append("<table align=\"center\" bgcolor = \"FFFFFF\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\n");

      foreach (GeocacheLog log in logs)
        html.Append(GeocacheLangHelper.Instance.LogHtmlInfo(log));

      html.Append("</td></table>\n</body>");
      return html.ToString();
    }

    /// <summary>
    /// Wraps the body in a complete HTML page with an HTML-encoded title and shows it in a modal
    /// WebBrowser window; the body is inserted as given.
    /// </summary>
    private void LaunchIE(string title, string body)
    {
      string html = "<html>\n<head><title>" + System.Net.WebUtility.HtmlEncode(title) + "</title></head>\n<body>\n" +
        body + "\n</body>\n</html>";

      WebBrowser browser = new WebBrowser(html, title);
      browser.ShowDialog();
    }

    #endregion Buttons and Events handlers

    /// <summary>
    /// Paints one cell. The background reflects selection, with a stronger color while the list has
    /// focus. The focused row's rectangle shrinks by one pixel at top and bottom so the focus
    /// rectangle from geocachesList_DrawItem is not painted over. Column 0 is inset 5 pixels, and
    /// the last column (13, State) loses one pixel on the right.
    /// </summary>
    private void geocachesList_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
    {
      Color backColor = this.geocachesList.BackColor;
      Rectangle rect = e.Bounds;
      if (e.Item.Selected)
      {
        if (this.geocachesList.Focused)
        {
          backColor = Color.FromKnownColor(KnownColor.ActiveCaption);
        }
        else
        {
          backColor = Color.FromKnownColor(KnownColor.InactiveBorder);
        }
      }
      if (e.Item.Focused)
      {
        rect.Y += 1;
        rect.Height -= 2;
      }
      if (e.ColumnIndex == 0)
      {
        rect.X += 5;
        rect.Width -= 5;
      }
      if (e.ColumnIndex == 13)
        rect.Width -= 1;

      e.Graphics.FillRectangle(new SolidBrush(backColor), rect);

      Geocache geoCache = (e.Item.Tag as ListItem).geocache;
      if (geoCache == null)
        return;

      Image image = null;
      // Height of a string with tall and descending letters, used to center one line of text
      // vertically in the cell.
      float height = e.Graphics.MeasureString("WQpq", this.geocachesList.Font).Height;
      float y = e.Bounds.Y + e.Bounds.Height / 2 - height / 2 + 1;
      // Columns 0, 3, 4, 8, 9, 10 and 11 (type, difficulty, terrain, found status, container,
      // available, travel bugs) draw the Image stored in the subitem Tag. Every other column draws
      // its text, white on a focused selection and black otherwise.
      switch (e.ColumnIndex)
      {
        // columns with images only
        case 0: //type
        case 3: //difficulty
        case 4: //terrain
        case 8://found status
        case 9://cont size
        case 10://available
        case 11://tb
          image = e.Item.SubItems[e.ColumnIndex].Tag as Image;
          break;

        default: //text only
          Brush textBrush = Brushes.Black;
          if (e.Item.Selected && geocachesList.Focused)
            textBrush = Brushes.White;

          DrawString(e.Graphics, e.Item.SubItems[e.ColumnIndex].Text,
            textBrush, new RectangleF(e.Bounds.X + 1, y, e.Bounds.Width - 1, height));
          break;
      }

      // draw image if any
      if (image != null)
      {
        int shift = 0;
        // first column icons have specified shift
        if (e.ColumnIndex == 0)
          shift = 3;

        int left = e.Bounds.Left + shift;
        int top = e.Bounds.Top + e.Bounds.Height / 2 - image.Height / 2;
        int width = this.geocachesList.Columns[e.ColumnIndex].Width;

        // column width is too small for image
        if (width - shift < image.Width)
        {
          e.Graphics.DrawImage(image, left, top, new Rectangle(0, 0, width, image.Height),
            GraphicsUnit.Pixel);
        }
        else
        {
          e.Graphics.DrawImage(image, left, top, image.Width, image.Height);
        }
      }
    }

    /// <summary>
    /// Draws text in the list font, trimmed with an ellipsis when it overflows the rectangle; null
    /// text draws nothing.
    /// </summary>
    private void DrawString(Graphics gr, string text, Brush brush, RectangleF rect)
    {
      if (text == null)
        return;

      StringFormat format = StringFormat.GenericDefault;
      format.Trimming = StringTrimming.EllipsisCharacter;
      gr.DrawString(text, this.geocachesList.Font, brush, rect, format);
    }

    private void geocachesList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
    {
      e.DrawDefault = true;
    }

    /// <summary>
    /// Draws only the row's focus rectangle; DrawDefault false leaves the cells to
    /// geocachesList_DrawSubItem.
    /// </summary>
    private void geocachesList_DrawItem(object sender, DrawListViewItemEventArgs e)
    {
      if (e.Item.Focused)
        e.DrawFocusRectangle();

      e.DrawDefault = false;
    }

    /// <summary>
    /// Builds a cell tooltip as the column header, a separator and the value. The cell's column is
    /// found by walking item.SubItems by reference; a subitem not in the row, or beyond the column
    /// count, gives null. French UI uses " : " as the separator and others use ": ". The
    /// found-status and available columns omit the header; a found cache instead gets the found
    /// label, e.g. "Found: " plus the found date.
    /// </summary>
    private string GetText(ListViewItem.ListViewSubItem subItem, ListViewItem item)
    {
      if (subItem == null)
        return null;

      int index = 0;
      foreach (ListViewItem.ListViewSubItem curSubItem in item.SubItems)
      {
        if (curSubItem == subItem)
          break;
        index++;
      }

      if (index < 0 || index >= geocachesList.Columns.Count)
        return null;

      ListItem listItem = item.Tag as ListItem;

      Geocache geoCache = listItem.geocache;

      string toolTipText = "";

      string sep = Thread.CurrentThread.CurrentUICulture.Name.ToLower() == "fr-fr" ? " : " : ": ";
      if (index != 8 && index != 10)
        toolTipText = geocachesList.Columns[index].Text + sep;

      if (index == 8 && UDSAccess.GetFoundStatus(geoCache) == UDSAccess.FoundStatus.Found)
        toolTipText = Properties.Resources.stringObjInfoFound + sep;

      switch (index)
      {
        // type
        case 0:
          toolTipText += geoCache.GeocacheType;
          break;

        // difficulty
        case 3:
          toolTipText += geoCache.Difficulty.ToString();
          break;

        // terrain
        case 4:
          toolTipText += geoCache.Terrain.ToString();
          break;

        // lastfound
        case 8:
          switch (UDSAccess.GetFoundStatus(geoCache))
          {
            case UDSAccess.FoundStatus.Found:
              toolTipText += UDSAccess.GetFoundDate(geoCache).ToShortDateString();
              break;

            case UDSAccess.FoundStatus.NotFound:
              toolTipText += Properties.Resources.stringUDSGeocacheNotFound;
              break;

            case UDSAccess.FoundStatus.NotAttempted:
              toolTipText += Properties.Resources.stringCommonNotAttempted;
              break;

            case UDSAccess.FoundStatus.NeedsMaintenance:
              toolTipText += Properties.Resources.stringCommonNeedsMaintenance;
              break;
          }
          break;

        // container size
        case 9:
          {
            // An empty container text is looked up as "Other". A name with no localized entry also
            // falls back to the other-size label.
            string containerBuf = geoCache.ContainerText == "" ? "Other" : geoCache.ContainerText;
            string contName = GeocacheLangHelper.Instance.GetContSizeLocalName(containerBuf);

            if (contName == null)
              contName = GeocacheRes.stringContSzOther;

            toolTipText += contName;
          }
          break;

        // available
        case 10:
          toolTipText += UDSAccess.GetCacheAdditionalInfo(geoCache);
          break;

        //trackable
        case 11:
          toolTipText += listItem.travelBug > 0 ? Properties.Resources.stringCommonYes
            : Properties.Resources.stringCommonNo;
          break;

        default:
          toolTipText += subItem.Text;
          break;
      }

      return toolTipText;
    }

    private void Details_Click(object sender, EventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;

      if (geocache != null)
      {
        try
        {
          GeocacheDetails2 gcDts = new GeocacheDetails2(geocache, mapsendContext);
          gcDts.ShowDialog();
        }
        catch { }
        geocachesList.Focus();
      }
    }

    private void linkLabelWaypoints_MouseClick(object sender, MouseEventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;
      if (geocache != null)
      {
        ShowChildWaypointsForm(geocache);
      }
    }

    /// <summary>
    /// Detaches from the child-waypoints form before switching to the main view, so the form's
    /// event no longer holds this handler.
    /// </summary>
    private void OnSwitchToMainMap(object sender, EventArgs e)
    {
      if (childWptsForm != null && !childWptsForm.IsDisposed)
      {
        childWptsForm.SwitchToMainMap -= OnSwitchToMainMap;
      }

      MainFrame2007.Instance.SwitchToMainView();
    }

    /// <summary>
    /// The last child-waypoints form shown, kept so OnSwitchToMainMap can unsubscribe from it.
    /// </summary>
    private ChildWaypointsForm childWptsForm;

    private void linkLabelTrackableDetails_LinkClicked(object sender,
      LinkLabelLinkClickedEventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;
      if (geocache != null)
      {
        ShowTrackableDetails(geocache);
      }
    }

    private void ShowTrackableDetails(Geocache geoCache)
    {
      TrackableDetails trackableDetails = new TrackableDetails(geoCache);
      trackableDetails.ShowDialog();
    }

    /// <summary>
    /// Builds the child-waypoint index on first use, then shows the waypoints attached to this
    /// geocache's waypoint name in a modal form owned by this control.
    /// </summary>
    private void ShowChildWaypointsForm(Geocache geoCache)
    {
      ChildWaypointsMan man = mapsendContext.ChildWaypointsManager;
      if (!man.IsInitialized)
      {
        man.FindChildWaypoints();
      }
      List<uint> wptIds = man.GetChildWaypoints(geoCache.WaypointName);
      childWptsForm = new ChildWaypointsForm(
        geoCache.Name, wptIds, mapsendContext);
      childWptsForm.SwitchToMainMap += OnSwitchToMainMap;
      childWptsForm.ShowDialog(this);
    }

    /// <summary>
    /// Shows the hint in a message box with each '&amp;' doubled, the Windows Forms escape that
    /// makes an ampersand display literally.
    /// </summary>
    private void ShowHint(Geocache geoCache)
    {
      string hint = geoCache.Hint;
      MessageBoxEx.Show(this, hint.Replace("&", "&&"), Properties.Resources.stringGeocacheControlHint);
    }

    #region Context Menu

    #region Context menu events handlers

    /// <summary>
    /// The context menu handlers read the geocache that contextMenuStrip1_Opening stored in
    /// contextMenuStrip1.Tag.
    /// </summary>
    private void trackableDetailsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ShowTrackableDetails(contextMenuStrip1.Tag as Geocache);
    }

    private void viewWaypointsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ShowChildWaypointsForm(contextMenuStrip1.Tag as Geocache);
    }

    /// <summary>
    /// Collects the geocache's media through the context's current UserObjectsManager and shows
    /// them in the photo viewer.
    /// </summary>
    private void viewPhotosToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Geocache geoCache = contextMenuStrip1.Tag as Geocache;
      
      MultimediaHolder mmHolder = new MultimediaHolder(mapsendContext.UserObjectsManager, true, geoCache, true);
      
      MapSend.Geocaches.ViewPhotos viewPhotos = new MapSend.Geocaches.ViewPhotos(mmHolder, mapsendContext);
      viewPhotos.ShowDialog();
      
      return;
    }

    private void showHintToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ShowHint(contextMenuStrip1.Tag as Geocache);
    }

    /// <summary>
    /// Opens an empty log editor. On OK, and only if UDSAccess.CanPublishLog allows it, asks
    /// whether to publish; on Yes, the new log is published under the cache's CacheID in a progress
    /// dialog.
    /// </summary>
    private void addLogToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // get cache via contextMenuStrip1.Tag
      Geocache geoCache = contextMenuStrip1.Tag as Geocache;

      // show dialog with empty log details
      GeocacheLogDetails2 logDetails = new GeocacheLogDetails2(geoCache, mapsendContext);
      if (logDetails.ShowDialog() != DialogResult.OK)
        return;

      if (!UDSAccess.CanPublishLog(geoCache))
        return;
      
      // ask if it is necessary to publish
      DialogResult resultPublHint = MessageBoxEx.Show(this, Properties.Resources.stringPublishLog,
        Properties.Resources.ApplicationName,
        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      if (resultPublHint == DialogResult.Yes)
      {
        // show window with publishing progress
        PublishGeocacheLog publishLog = new PublishGeocacheLog(geoCache.CacheID,
          logDetails.Log);
        publishLog.ShowDialog();
      }
    }

    /// <summary>
    /// A non-empty location is a screen point and is used as given. Point.Empty means the menu was
    /// opened from the keyboard. In that case the menu is centered on the visible part of the first
    /// selected row, 40 pixels lower, computed from the list's Location plus the row bounds and
    /// then converted to screen coordinates.
    /// </summary>
    private void ShowContextMenu(Point loc)
    {
      if (!loc.IsEmpty)
      {
        contextMenuStrip1.Show(loc);
        return;
      }


      Rectangle selItemRect = geocachesList.SelectedItems[0].Bounds;
      selItemRect.Intersect(geocachesList.ClientRectangle);
      Point menuloc = geocachesList.Location;
      menuloc.X += (selItemRect.Left + selItemRect.Right) / 2;
      menuloc.Y += (selItemRect.Top + selItemRect.Bottom) / 2 + 40;
      menuloc = PointToScreen(menuloc);
      contextMenuStrip1.Show(menuloc);
    }

    /// <summary>
    /// Enables menu items for the single selected geocache and stores that geocache in the menu's
    /// Tag for the click handlers; with no single selection every item is disabled. Photos are
    /// enabled only if some non-deleted media item exists as a file on disk, and the hint item
    /// follows the same rule as the hint link.
    /// </summary>
    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      Geocache GeoCache = null;
      try
      {
        if (geocachesList.SelectedItems.Count == 1)
        {
          GeoCache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;
        }
      }
      catch { }

      if (GeoCache == null)
      {
        trackableDetailsToolStripMenuItem.Enabled = false;
        viewWaypointsToolStripMenuItem.Enabled = false;
        viewPhotosToolStripMenuItem.Enabled = false;
        showHintToolStripMenuItem.Enabled = false;
        addLogToolStripMenuItem.Enabled = false;
      }
      else
      {
        contextMenuStrip1.Tag = GeoCache;

        trackableDetailsToolStripMenuItem.Enabled = GeoCache.TravelBugs.Count != 0;

        ChildWaypointsMan man = mapsendContext.ChildWaypointsManager;
        if (!man.IsInitialized)
        {
          man.FindChildWaypoints();
        }
        List<uint> wptIds = man.GetChildWaypoints(GeoCache.WaypointName);
        viewWaypointsToolStripMenuItem.Enabled = ((wptIds != null) && (wptIds.Count > 0));
        bool existsImage = false;
        MultimediaHolder mediaHolder = new MultimediaHolder(
          mapsendContext.UserObjectsManager, true, GeoCache, true);
        foreach (MultimediaHolder.MultimediaItem item in mediaHolder.Multimedia)
        {
          if (!item.isDeleted && System.IO.File.Exists(item.name))
          {
            existsImage = true;
            break;
          }
        }
        viewPhotosToolStripMenuItem.Enabled = existsImage;

        showHintToolStripMenuItem.Enabled = (GeoCache.Hint != "" && GeoCache.Hint != "\r\n");

        addLogToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// A right click while any row is selected opens the menu at the cursor, converted to screen
    /// coordinates.
    /// </summary>
    private void geocachesList_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        if (geocachesList.SelectedIndices.Count > 0)
          ShowContextMenu(geocachesList.PointToScreen(e.Location));
      }
    }

    #endregion Contect menu events handlers

    #endregion Context menu

    #region ListViewItemComparer

    /// <summary>
    /// Values equal the geocachesList column indices, from Type at 0 to State at 13. SetData casts
    /// the field to int to place the sort icon, and PrintPage maps each value to its column header.
    /// </summary>
    private enum SortField
    {
      Type = 0,
      Name = 1,
      CacheID = 2,
      Difficulty = 3,
      Terrain = 4,
      Distance = 5,
      Time = 6,
      PlacedBy = 7,
      Status = 8,
      ContainerSize = 9,
      Available = 10,
      TravelBugs = 11,
      Country = 12,
      State = 13
    }

    /// <summary>
    /// Row model for one geocache. It holds the geocache, its distance from the map center, the
    /// cached found status, found date and travel-bug count (refreshed by UpdateData), its position
    /// from the last sort, and the filter result. The sort field and direction are static, so they
    /// apply to every ListItem and every GeocachesControl instance.
    /// </summary>
    private class ListItem : MapSend.Utils.Common.IListItem
    {
      public static SortField sortField = SortField.Name;
      public static bool sortAscending = true;

      public Geocache geocache;
      public double distance;
      public UDSAccess.FoundStatus foundStatus;
      public DateTime lastFound;
      public int travelBug;

      public uint curOrder;

      public bool isVisible;

      public ListItem(Geocache geoCache, double distance)
      {
        this.geocache = geoCache;
        this.distance = distance;
        this.lastFound = UDSAccess.GetFoundDate(geoCache);
        this.foundStatus = UDSAccess.GetFoundStatus(geoCache);
        this.travelBug = geocache.TravelBugs.Count;
        this.curOrder = 0;
        isVisible = true;
      }

      /// <summary>
      /// Returns a new UserObjectHolder on each access.
      /// </summary>
      public UserObjectHolder ObjectHolder
      {
        get
        {
          return new UserObjectHolder(this.geocache);
        }
      }

      /// <summary>
      /// Orders two items by the static sortField, reverses the result for descending order, and
      /// breaks ties by curOrder in ascending order whatever the direction. Name, type and waypoint
      /// use String.Compare, placed-by uses UDSAccess.CompareUDSStrings, and container size
      /// compares localized size indices. No defined SortField value reaches the default case.
      /// </summary>
      public static int Compare(ListItem item1, ListItem item2)
      {
        int result;

        switch (sortField)
        {
          case SortField.Distance:
            result = item1.distance.CompareTo(item2.distance);
            break;

          case SortField.Type:
            result = String.Compare(item1.geocache.GeocacheType, item2.geocache.GeocacheType);
            break;

          case SortField.Name:
            result = String.Compare((item1.geocache).Name, (item2.geocache).Name);
            break;

          case SortField.CacheID:
            result = String.Compare(item1.geocache.WaypointName, item2.geocache.WaypointName);
            break;

          case SortField.Time:
            DateTime time1 = item1.geocache.time == DateTime.MinValue ? new DateTime(2000, 1, 1) :
              item1.geocache.time;

            DateTime time2 = item2.geocache.time == DateTime.MinValue ? new DateTime(2000, 1, 1) :
              item2.geocache.time;

            result = time1.CompareTo(time2);
            break;

          case SortField.ContainerSize:
            string cont1 = UserObjectsBase.Utils.CorrectContainerName(item1.geocache);
            string cont2 = UserObjectsBase.Utils.CorrectContainerName(item2.geocache);

            int cont1Index = GeocacheLangHelper.Instance.GetContSizeIndex(cont1);
            int cont2Index = GeocacheLangHelper.Instance.GetContSizeIndex(cont2);

            result = cont1Index.CompareTo(cont2Index);
            break;
          case SortField.PlacedBy:
            result = UDSAccess.CompareUDSStrings(item1.geocache.PlacedBy, item2.geocache.PlacedBy);
            break;

          case SortField.Difficulty:
            double diff = item1.geocache.Difficulty;
            result = diff.CompareTo(item2.geocache.Difficulty);
            break;

          case SortField.Terrain:
            result = item1.geocache.Terrain.CompareTo(item2.geocache.Terrain);
            break;

          case SortField.TravelBugs:
            result = item1.travelBug.CompareTo(item2.travelBug);
            break;

          case SortField.Status:
            result = item1.foundStatus.CompareTo(item2.foundStatus);
            // Equal statuses that are both Found are ordered by found date, newest first. If
            // either date is missing (MinValue), the order flips back. With item1 undated and
            // item2 dated, CompareTo gives -1, negation gives 1 and the flip gives -1, so the
            // undated item comes first.
            if (result == 0 && item1.foundStatus == UDSAccess.FoundStatus.Found)
            {
              result = -item1.lastFound.CompareTo(item2.lastFound);
              if (result != 0)
              {
                if (item1.lastFound == DateTime.MinValue || item2.lastFound == DateTime.MinValue)
                  result = -result;
              }
            }
            break;

          case SortField.Country:
            {
              string country1 = item1.geocache.Country;
              string country2 = item2.geocache.Country;

              result = String.Compare(country1, country2);

              // An empty country sorts after named ones in ascending order: "" compared with a
              // name gives a negative result, which the flip makes positive. Two empty values
              // still compare as 0.
              if (country1 == "" || country2 == "")
                result = -result;

              break;
            }

          case SortField.State:
            {
              string state1 = item1.geocache.State;
              string state2 = item2.geocache.State;

              result = String.Compare(state1, state2);

              if (state1 == "" || state2 == "")
                result = -result;

              break;
            }

          case SortField.Available:
            {
              bool archived1 = item1.geocache.Archived;
              bool archived2 = item2.geocache.Archived;
              // Archived items go after non-archived ones. Between two non-archived items,
              // avail2.CompareTo(avail1) puts available before unavailable, since
              // false.CompareTo(true) is -1.
              if (archived1 && archived2)
              {
                result = 0;
              }
              else if (archived1)
              {
                result = 1;
              }
              else if (archived2)
              {
                result = -1;
              }
              else
              {
                bool avail1 = item1.geocache.Available;
                bool avail2 = item2.geocache.Available;

                result = avail2.CompareTo(avail1);
              }
              break;
            }

          default:
            result = 0;
            break;
        }

        if (!sortAscending)
          result = -result;

        if (result == 0)
        {
          result = item1.curOrder.CompareTo(item2.curOrder);
        }
        return result;
      }
    }

    #endregion

    #region Printing

    /// <summary>
    /// Prints the list with a caption naming the current sort column, taken from the text of the
    /// matching header.
    /// </summary>
    public override bool PrintPage(System.Drawing.Printing.PrintPageEventArgs page, string copyrightText)
    {
      string sortedBy = "";
      switch (ListItem.sortField)
      {
        case SortField.Name:
          sortedBy = columnName.Text;
          break;
        case SortField.CacheID:
          sortedBy = columnID.Text;
          break;
        case SortField.Type:
          sortedBy = columnType.Text;
          break;
        case SortField.Difficulty:
          sortedBy = columnDifficulty.Text;
          break;
        case SortField.Terrain:
          sortedBy = columnTerrain.Text;
          break;
        case SortField.Distance:
          sortedBy = columnDistance.Text;
          break;
        case SortField.Time:
          sortedBy = columnCreated.Text;
          break;
        case SortField.PlacedBy:
          sortedBy = columnAuthor.Text;
          break;
        case SortField.Status:
          sortedBy = columnLastFound.Text;
          break;
        case SortField.ContainerSize:
          sortedBy = columnContainerSize.Text;
          break;
        case SortField.Available:
          sortedBy = columnAvailable.Text;
          break;
        case SortField.TravelBugs:
          sortedBy = columnTravelBugs.Text;
          break;
        case SortField.Country:
          sortedBy = columnCountry.Text;
          break;
        case SortField.State:
          sortedBy = columnState.Text;
          break;
      }
      return base.PrintListView(geocachesList, page, copyrightText, sortedBy);
    }

    /// <summary>
    /// Stores the print control in the inherited printControl field before handing this control to
    /// it for printing; ShowPrintPreview does the same for preview.
    /// </summary>
    public override bool Print(PrintControl prntControl)
    {
      printControl = prntControl;
      printControl.DoPrint(this);
      return true;
    }

    public override bool ShowPrintPreview(PrintControl prntControl)
    {
      printControl = prntControl;
      printControl.ShowPrintPreview(this);
      return true;
    }
    #endregion

    /// <summary>
    /// Runs only when the control becomes hidden. It calls SetGeocachesStableCondition(true,
    /// current GeocachesVisible) and redraws all maps when that option reports geocaches as not
    /// visible. GeocachesControl_Load makes the opposite call, with (false, true).
    /// </summary>
    private void GeocachesControl_VisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible)
        return;

      mapsendContext.MapEngine.userDisplayOptions.
        SetGeocachesStableCondition(true, mapsendContext.MapEngine.userDisplayOptions.GeocachesVisible);
      if (mapsendContext.MapEngine.userDisplayOptions.GeocachesVisible == false)
      {
        mapsendContext.MapEngine.RedrawAllMaps();
      }
    }

    private void GeocachesControl_Load(object sender, EventArgs e)
    {
      mapsendContext.MapEngine.userDisplayOptions.SetGeocachesStableCondition(false, true);
      if (mapsendContext.MapEngine.userDisplayOptions.GeocachesVisible == false)
      {
        mapsendContext.MapEngine.RedrawAllMaps();
      }
    }

    /// <summary>
    /// Opens the local filter; on Apply the list shows only the matching caches, and with a folder
    /// chosen the matching caches are moved into it.
    /// </summary>
    private void buttonLocalFilter_Click(object sender, EventArgs e)
    {
      if (filter.ShowDialog(this) != DialogResult.OK)
        return;

      // ApplyFilter runs first, so Visible flags and the map display are updated before the event
      // tells others. The event carries this control as sender, so OnUserDataChanged skips it, and
      // SetData rebuilds the list here after the maps are redrawn.
      ApplyFilter();
      mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
      mapsendContext.MapEngine.RedrawAllMaps();
      SetData();
    }

    /// <summary>
    /// Opens the online filter centered on the current map position. On OK it runs the search in a
    /// modal progress dialog with the chosen filter and search mode.
    /// </summary>
    private void buttonFilter_Click(object sender, EventArgs e)
    {
      MapSend.GroundSpeakAPI.FilterForm filterForm = new MapSend.GroundSpeakAPI.FilterForm(mapsendContext,
        mainView.MapView.coordinateSystem.Center);

      if (filterForm.ShowDialog(this) == DialogResult.OK)
      {
        MapSend.GroundSpeakAPI.GSFilter gsFilter = filterForm.GSFilter;
        try
        {
          MapSend.GroundSpeakAPI.ProgressFilterForm progressFilterForm =
            new MapSend.GroundSpeakAPI.ProgressFilterForm(gsFilter, mapsendContext, filterForm.IsWebSearch);
          progressFilterForm.ShowDialog(this);
        }
        catch { }
      }
    }

    #region List sorting

    /// <summary>
    /// Clicking the current sort column flips the direction. Clicking another column makes it the
    /// sort column in ascending order, except the created column, which starts descending. Each
    /// click is matched against the headers' DisplayIndex, and an unmatched column leaves the order
    /// alone. Items are then resorted and the list rebuilt, which also regroups them by the new
    /// field.
    /// </summary>
    private void geocachesList_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (e.Column == columnName.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Name)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Name;
      }
      else if (e.Column == columnID.DisplayIndex)
      {
        if (ListItem.sortField == SortField.CacheID)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.CacheID;
      }
      else if (e.Column == columnType.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Type)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Type;
      }
      else if (e.Column == columnDifficulty.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Difficulty)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Difficulty;
      }
      else if (e.Column == columnTerrain.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Terrain)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Terrain;
      }
      else if (e.Column == columnDistance.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Distance)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Distance;
      }
      else if (e.Column == columnCreated.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Time)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = false;
        ListItem.sortField = SortField.Time;
      }
      else if (e.Column == columnAuthor.DisplayIndex)
      {
        if (ListItem.sortField == SortField.PlacedBy)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.PlacedBy;
      }
      else if (e.Column == columnLastFound.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Status)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Status;
      }
      else if (e.Column == columnContainerSize.DisplayIndex)
      {
        if (ListItem.sortField == SortField.ContainerSize)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.ContainerSize;
      }
      else if (e.Column == columnAvailable.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Available)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Available;
      }
      else if (e.Column == columnTravelBugs.DisplayIndex)
      {
        if (ListItem.sortField == SortField.TravelBugs)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.TravelBugs;
      }
      else if (e.Column == columnCountry.DisplayIndex)
      {
        if (ListItem.sortField == SortField.Country)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.Country;
      }
      else if (e.Column == columnState.DisplayIndex)
      {
        if (ListItem.sortField == SortField.State)
          ListItem.sortAscending = !ListItem.sortAscending;
        else
          ListItem.sortAscending = true;
        ListItem.sortField = SortField.State;
      }
      else
        return;

      SortItems();
      SetData();
    }
    #endregion


    /// <summary>
    /// Opens the date-found dialog for the single selected geocache; no local refresh follows the
    /// dialog here.
    /// </summary>
    private void SetDateFound_MouseClick(object sender, MouseEventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;
      if (geocache == null)
        return;
      FormDateFound fDateFound = new FormDateFound(mapsendContext, userObjectsManager, geocache);
      fDateFound.ShowDialog();
    }

    /// <summary>
    /// Marks the selected geocache not found as of now and notifies other listeners. It then
    /// refreshes this list itself, because the control ignores its own event.
    /// </summary>
    private void SetNotFound_MouseClick(object sender, MouseEventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;
      if (geocache == null)
        return;
      UDSAccess.SetFoundDate(geocache, UDSAccess.FoundStatus.NotFound, DateTime.Now);
      mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
      UpdateData();
    }

    /// <summary>
    /// Refreshes only when the travel-bug editor returns OK, so the cached travel-bug count and its
    /// column update.
    /// </summary>
    private void TravelBugs_MouseClick(object sender, MouseEventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;

      if (geocache == null)
        return;
      TravelBugsEditor tbEdit = new TravelBugsEditor(
        mapsendContext.UserObjectsManager, geocache);
      if (tbEdit.ShowDialog() == DialogResult.OK)
      {
        mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
        UpdateData();
      }
    }

    /// <summary>
    /// Same flow for logs: the store is notified and the list refreshed only when the editor
    /// returns OK.
    /// </summary>
    private void EditLogs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (geocachesList.SelectedItems.Count != 1)
        return;

      Geocache geocache = (geocachesList.SelectedItems[0].Tag as ListItem).geocache;

      if (geocache == null)
        return;
      GeocacheLogsEditor logsEdit = new GeocacheLogsEditor(geocache);
      if (logsEdit.ShowDialog() != DialogResult.OK)
        return;
      mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
      UpdateData();
    }

    /// <summary>
    /// Deletes every row currently shown, not every known geocache: items hidden by the local
    /// filter have no ListView row and stay in itemsList. After confirmation, the descriptors go to
    /// DeleteUDSObjectsForm.DeleteObjects, the list is rebuilt, the change is broadcast, and the
    /// detail area and buttons are reset.
    /// </summary>
    private void buttonDeleteAll_Click(object sender, EventArgs e)
    {
      DialogResult result =
        MessageBoxEx.Show(this, String.Format(Properties.Resources.ObjectDeleteAllWarning,
        Properties.Resources.stringUDSGeocaches), Properties.Resources.StringWarning,
        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

      if (result != DialogResult.Yes)
      {
        this.geocachesList.Focus();
        return;
      }

      List<UserObjectDesc> list = new List<UserObjectDesc>(geocachesList.Items.Count);

      foreach (ListViewItem listViewItem in geocachesList.Items)
      {
        ListItem listItem = listViewItem.Tag as ListItem;
        Geocache geocache = listItem.geocache;
        UserObjectDesc uod = new UserObjectDesc(geocache);

        list.Add(uod);
        itemsDict.Remove(geocache.ID);
        itemsList.Remove(listItem);
      }

      DeleteUDSObjectsForm.DeleteObjects(mapsendContext, list, true, this, null);

      SetData();
      mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

      webBrowserDescription.DocumentText = "";

      Hint.Enabled = false;
      Logs.Enabled = false;
      linkLabelTrackableDetails.Enabled = false;
      WebPage.Enabled = false;
      linkLabelWaypoints.Enabled = false;

      this.buttonDeleteAll.Enabled = geocachesList.Items.Count > 0;
      this.buttonDelete.Enabled = geocachesList.Items.Count > 0;
      this.buttonDetails.Enabled = geocachesList.Items.Count > 0;

      this.SetCachesQtyAtHeader();
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components;
    private DevComponents.DotNetBar.PanelEx panelExHeader;
    private DevComponents.DotNetBar.ButtonX buttonClose;
    private System.Windows.Forms.Panel panel3;
    private DevComponents.DotNetBar.ButtonX buttonFindOnline;
    private System.Windows.Forms.Panel panel5;
    private System.Windows.Forms.Panel panel6;
    private System.Windows.Forms.Panel panel1;
    private DevComponents.DotNetBar.ButtonX buttonDelete;
    private DevComponents.DotNetBar.TabControl tabControl;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanelMore;
    private DevComponents.DotNetBar.TabItem tabItemMore;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanelDescription;
    private DevComponents.DotNetBar.TabItem tabItemComment;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanelMiniMap;
    private DevComponents.DotNetBar.TabItem tabItemMiniMap;
    private System.Windows.Forms.Panel panel4;
    /// <summary>
    /// Owner-drawn details view; its column order defines the indices used by SortField, SetData,
    /// geocachesList_DrawSubItem and GetText.
    /// </summary>
    private System.Windows.Forms.ListView geocachesList;
    private System.Windows.Forms.WebBrowser webBrowserDescription;
    private DevComponents.DotNetBar.ButtonX buttonNewGeocache;
    private DevComponents.DotNetBar.PanelEx panelEx1;
    private System.Windows.Forms.LinkLabel WebPage;
    private System.Windows.Forms.LinkLabel Logs;
    private System.Windows.Forms.LinkLabel Hint;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private DevComponents.DotNetBar.ButtonX buttonDetails;
    private DevComponents.DotNetBar.ButtonX buttonDeleteAll;
    private DevComponents.DotNetBar.ButtonX buttonFilter;
    private DevComponents.DotNetBar.ButtonX buttonLocalFilter;
    private System.Windows.Forms.LinkLabel linkLabelSetDateFound;
    private System.Windows.Forms.LinkLabel linkLabelSetNotFound;
    private System.Windows.Forms.LinkLabel linkLabelTravelBugs;
    private System.Windows.Forms.LinkLabel linkLabelEditLogs;
    private System.Windows.Forms.ColumnHeader columnName;
    private System.Windows.Forms.ColumnHeader columnID;
    private System.Windows.Forms.ColumnHeader columnType;
    private System.Windows.Forms.ColumnHeader columnDifficulty;
    private System.Windows.Forms.ColumnHeader columnTerrain;
    private System.Windows.Forms.ColumnHeader columnDistance;
    private System.Windows.Forms.ColumnHeader columnCreated;
    private System.Windows.Forms.ColumnHeader columnAuthor;
    private System.Windows.Forms.ColumnHeader columnLastFound;
    private System.Windows.Forms.ColumnHeader columnContainerSize;
    private System.Windows.Forms.ColumnHeader columnAvailable;
    private System.Windows.Forms.ColumnHeader columnTravelBugs;
    private System.Windows.Forms.ColumnHeader columnCountry;
    private System.Windows.Forms.ColumnHeader columnState;
    private System.Windows.Forms.LinkLabel linkLabelWaypoints;
    private System.Windows.Forms.LinkLabel linkLabelTrackableDetails;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem trackableDetailsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem viewWaypointsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem viewPhotosToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem showHintToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem addLogToolStripMenuItem;

    /// <summary>
    /// Designer-built layout and event wiring; the code above relies on the column order and the
    /// handlers attached here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocachesControl));
      this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
      this.buttonFilter = new DevComponents.DotNetBar.ButtonX();
      this.buttonFindOnline = new DevComponents.DotNetBar.ButtonX();
      this.buttonClose = new DevComponents.DotNetBar.ButtonX();
      this.panel3 = new System.Windows.Forms.Panel();
      this.tabControl = new DevComponents.DotNetBar.TabControl();
      this.tabControlPanelMiniMap = new DevComponents.DotNetBar.TabControlPanel();
      this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
      this.tabItemMiniMap = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanelMore = new DevComponents.DotNetBar.TabControlPanel();
      this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
      this.linkLabelTrackableDetails = new System.Windows.Forms.LinkLabel();
      this.linkLabelWaypoints = new System.Windows.Forms.LinkLabel();
      this.WebPage = new System.Windows.Forms.LinkLabel();
      this.Logs = new System.Windows.Forms.LinkLabel();
      this.Hint = new System.Windows.Forms.LinkLabel();
      this.buttonLocalFilter = new DevComponents.DotNetBar.ButtonX();
      this.linkLabelSetDateFound = new System.Windows.Forms.LinkLabel();
      this.linkLabelSetNotFound = new System.Windows.Forms.LinkLabel();
      this.linkLabelTravelBugs = new System.Windows.Forms.LinkLabel();
      this.linkLabelEditLogs = new System.Windows.Forms.LinkLabel();
      this.tabItemMore = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanelDescription = new DevComponents.DotNetBar.TabControlPanel();
      this.webBrowserDescription = new System.Windows.Forms.WebBrowser();
      this.tabItemComment = new DevComponents.DotNetBar.TabItem(this.components);
      this.panel5 = new System.Windows.Forms.Panel();
      this.buttonDeleteAll = new DevComponents.DotNetBar.ButtonX();
      this.buttonDetails = new DevComponents.DotNetBar.ButtonX();
      this.buttonNewGeocache = new DevComponents.DotNetBar.ButtonX();
      this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
      this.panel6 = new System.Windows.Forms.Panel();
      this.geocachesList = new System.Windows.Forms.ListView();
      this.columnType = new System.Windows.Forms.ColumnHeader();
      this.columnName = new System.Windows.Forms.ColumnHeader();
      this.columnID = new System.Windows.Forms.ColumnHeader();
      this.columnDifficulty = new System.Windows.Forms.ColumnHeader();
      this.columnTerrain = new System.Windows.Forms.ColumnHeader();
      this.columnDistance = new System.Windows.Forms.ColumnHeader();
      this.columnCreated = new System.Windows.Forms.ColumnHeader();
      this.columnAuthor = new System.Windows.Forms.ColumnHeader();
      this.columnLastFound = new System.Windows.Forms.ColumnHeader();
      this.columnContainerSize = new System.Windows.Forms.ColumnHeader();
      this.columnAvailable = new System.Windows.Forms.ColumnHeader();
      this.columnTravelBugs = new System.Windows.Forms.ColumnHeader();
      this.columnCountry = new System.Windows.Forms.ColumnHeader();
      this.columnState = new System.Windows.Forms.ColumnHeader();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.trackableDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.viewWaypointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.viewPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showHintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.addLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.panel4 = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panelExHeader.SuspendLayout();
      this.panel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabControlPanelMiniMap.SuspendLayout();
      this.tabControlPanelMore.SuspendLayout();
      this.panelEx1.SuspendLayout();
      this.tabControlPanelDescription.SuspendLayout();
      this.panel5.SuspendLayout();
      this.panel6.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelExHeader
      // 
      this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelExHeader.Controls.Add(this.buttonFilter);
      this.panelExHeader.Controls.Add(this.buttonFindOnline);
      this.panelExHeader.Controls.Add(this.buttonLocalFilter);
      this.panelExHeader.Controls.Add(this.buttonClose);
      resources.ApplyResources(this.panelExHeader, "panelExHeader");
      this.panelExHeader.Name = "panelExHeader";
      this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelExHeader.Style.GradientAngle = 90;
      // 
      // buttonFilter
      // 
      this.buttonFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonFilter, "buttonFilter");
      this.buttonFilter.Name = "buttonFilter";
      this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
      // 
      // buttonLocalFilter
      // 
      this.buttonLocalFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.buttonLocalFilter.Location = new System.Drawing.Point(190, 3);
      this.buttonLocalFilter.Name = "buttonLocalFilter";
      this.buttonLocalFilter.Size = new System.Drawing.Size(85, 25);
      this.buttonLocalFilter.TabIndex = 23;
      this.buttonLocalFilter.Text = "Local filter";
      this.buttonLocalFilter.Click += new System.EventHandler(this.buttonLocalFilter_Click);
      // 
      // buttonFindOnline
      // 
      this.buttonFindOnline.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonFindOnline, "buttonFindOnline");
      this.buttonFindOnline.Name = "buttonFindOnline";
      this.buttonFindOnline.Click += new System.EventHandler(this.buttonFindOnline_Click);
      // 
      // buttonClose
      // 
      this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.tabControl);
      resources.ApplyResources(this.panel3, "panel3");
      this.panel3.Name = "panel3";
      // 
      // tabControl
      // 
      this.tabControl.CanReorderTabs = false;
      this.tabControl.Controls.Add(this.tabControlPanelMiniMap);
      this.tabControl.Controls.Add(this.tabControlPanelMore);
      this.tabControl.Controls.Add(this.tabControlPanelDescription);
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.tabControl.SelectedTabIndex = 0;
      this.tabControl.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
      this.tabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
      this.tabControl.Tabs.Add(this.tabItemMiniMap);
      this.tabControl.Tabs.Add(this.tabItemComment);
      this.tabControl.Tabs.Add(this.tabItemMore);
      // 
      // tabControlPanelMiniMap
      // 
      this.tabControlPanelMiniMap.CanvasColor = System.Drawing.Color.Empty;
      this.tabControlPanelMiniMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.tabControlPanelMiniMap.Controls.Add(this.panelEx2);
      resources.ApplyResources(this.tabControlPanelMiniMap, "tabControlPanelMiniMap");
      this.tabControlPanelMiniMap.Name = "tabControlPanelMiniMap";
      this.tabControlPanelMiniMap.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
      this.tabControlPanelMiniMap.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
      this.tabControlPanelMiniMap.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanelMiniMap.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
      this.tabControlPanelMiniMap.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
      this.tabControlPanelMiniMap.Style.GradientAngle = 90;
      this.tabControlPanelMiniMap.TabItem = this.tabItemMiniMap;
      // 
      // panelEx2
      // 
      this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      resources.ApplyResources(this.panelEx2, "panelEx2");
      this.panelEx2.Name = "panelEx2";
      this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx2.Style.GradientAngle = 90;
      // 
      // tabItemMiniMap
      // 
      this.tabItemMiniMap.AttachedControl = this.tabControlPanelMiniMap;
      this.tabItemMiniMap.Name = "tabItemMiniMap";
      resources.ApplyResources(this.tabItemMiniMap, "tabItemMiniMap");
      // 
      // tabControlPanelMore
      // 
      this.tabControlPanelMore.Controls.Add(this.panelEx1);
      resources.ApplyResources(this.tabControlPanelMore, "tabControlPanelMore");
      this.tabControlPanelMore.Name = "tabControlPanelMore";
      this.tabControlPanelMore.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
      this.tabControlPanelMore.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
      this.tabControlPanelMore.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanelMore.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
      this.tabControlPanelMore.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
      this.tabControlPanelMore.Style.GradientAngle = 90;
      this.tabControlPanelMore.TabItem = this.tabItemMore;
      // 
      // panelEx1
      // 
      this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx1.Controls.Add(this.linkLabelTrackableDetails);
      this.panelEx1.Controls.Add(this.linkLabelWaypoints);
      this.panelEx1.Controls.Add(this.WebPage);
      this.panelEx1.Controls.Add(this.Logs);
      this.panelEx1.Controls.Add(this.Hint);
      this.panelEx1.Controls.Add(this.linkLabelSetDateFound);
      this.panelEx1.Controls.Add(this.linkLabelSetNotFound);
      this.panelEx1.Controls.Add(this.linkLabelTravelBugs);
      this.panelEx1.Controls.Add(this.linkLabelEditLogs);
      resources.ApplyResources(this.panelEx1, "panelEx1");
      this.panelEx1.Name = "panelEx1";
      this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx1.Style.GradientAngle = 90;
      // 
      // linkLabelTrackableDetails
      // 
      resources.ApplyResources(this.linkLabelTrackableDetails, "linkLabelTrackableDetails");
      this.linkLabelTrackableDetails.Name = "linkLabelTrackableDetails";
      this.linkLabelTrackableDetails.TabStop = true;
      this.linkLabelTrackableDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTrackableDetails_LinkClicked);
      // 
      // linkLabelWaypoints
      // 
      resources.ApplyResources(this.linkLabelWaypoints, "linkLabelWaypoints");
      this.linkLabelWaypoints.Name = "linkLabelWaypoints";
      this.linkLabelWaypoints.TabStop = true;
      this.linkLabelWaypoints.MouseClick += new System.Windows.Forms.MouseEventHandler(this.linkLabelWaypoints_MouseClick);
      // 
      // WebPage
      // 
      resources.ApplyResources(this.WebPage, "WebPage");
      this.WebPage.Name = "WebPage";
      this.WebPage.TabStop = true;
      this.WebPage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.URL_MouseClick);
      // 
      // Logs
      // 
      resources.ApplyResources(this.Logs, "Logs");
      this.Logs.Name = "Logs";
      this.Logs.TabStop = true;
      this.Logs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LOGS_MouseClick);
      // 
      // Hint
      // 
      resources.ApplyResources(this.Hint, "Hint");
      this.Hint.Name = "Hint";
      this.Hint.TabStop = true;
      this.Hint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HINT_MouseClick);
      // 
      // linkLabelSetDateFound
      // 
      this.linkLabelSetDateFound.Location = new System.Drawing.Point(150, 8);
      this.linkLabelSetDateFound.Name = "linkLabelSetDateFound";
      this.linkLabelSetDateFound.Size = new System.Drawing.Size(120, 18);
      this.linkLabelSetDateFound.TabIndex = 24;
      this.linkLabelSetDateFound.TabStop = true;
      this.linkLabelSetDateFound.Text = "Set date found";
      this.linkLabelSetDateFound.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SetDateFound_MouseClick);
      // 
      // linkLabelSetNotFound
      // 
      this.linkLabelSetNotFound.Location = new System.Drawing.Point(150, 32);
      this.linkLabelSetNotFound.Name = "linkLabelSetNotFound";
      this.linkLabelSetNotFound.Size = new System.Drawing.Size(120, 18);
      this.linkLabelSetNotFound.TabIndex = 25;
      this.linkLabelSetNotFound.TabStop = true;
      this.linkLabelSetNotFound.Text = "Not found";
      this.linkLabelSetNotFound.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SetNotFound_MouseClick);
      // 
      // linkLabelTravelBugs
      // 
      this.linkLabelTravelBugs.Location = new System.Drawing.Point(150, 56);
      this.linkLabelTravelBugs.Name = "linkLabelTravelBugs";
      this.linkLabelTravelBugs.Size = new System.Drawing.Size(120, 18);
      this.linkLabelTravelBugs.TabIndex = 26;
      this.linkLabelTravelBugs.TabStop = true;
      this.linkLabelTravelBugs.Text = "Travel bugs";
      this.linkLabelTravelBugs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TravelBugs_MouseClick);
      // 
      // linkLabelEditLogs
      // 
      this.linkLabelEditLogs.Location = new System.Drawing.Point(150, 80);
      this.linkLabelEditLogs.Name = "linkLabelEditLogs";
      this.linkLabelEditLogs.Size = new System.Drawing.Size(120, 18);
      this.linkLabelEditLogs.TabIndex = 27;
      this.linkLabelEditLogs.TabStop = true;
      this.linkLabelEditLogs.Text = "Edit logs";
      this.linkLabelEditLogs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EditLogs_LinkClicked);
      // 
      // tabItemMore
      // 
      this.tabItemMore.AttachedControl = this.tabControlPanelMore;
      this.tabItemMore.Name = "tabItemMore";
      resources.ApplyResources(this.tabItemMore, "tabItemMore");
      // 
      // tabControlPanelDescription
      // 
      this.tabControlPanelDescription.Controls.Add(this.webBrowserDescription);
      resources.ApplyResources(this.tabControlPanelDescription, "tabControlPanelDescription");
      this.tabControlPanelDescription.Name = "tabControlPanelDescription";
      this.tabControlPanelDescription.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
      this.tabControlPanelDescription.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
      this.tabControlPanelDescription.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanelDescription.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
      this.tabControlPanelDescription.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
      this.tabControlPanelDescription.Style.GradientAngle = 90;
      this.tabControlPanelDescription.TabItem = this.tabItemComment;
      // 
      // webBrowserDescription
      // 
      this.webBrowserDescription.AllowWebBrowserDrop = false;
      resources.ApplyResources(this.webBrowserDescription, "webBrowserDescription");
      this.webBrowserDescription.IsWebBrowserContextMenuEnabled = false;
      this.webBrowserDescription.MinimumSize = new System.Drawing.Size(20, 20);
      this.webBrowserDescription.Name = "webBrowserDescription";
      this.webBrowserDescription.WebBrowserShortcutsEnabled = false;
      this.webBrowserDescription.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserDescription_Navigating);
      this.webBrowserDescription.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowserDescription_NewWindow);
      // 
      // tabItemComment
      // 
      this.tabItemComment.AttachedControl = this.tabControlPanelDescription;
      this.tabItemComment.Name = "tabItemComment";
      resources.ApplyResources(this.tabItemComment, "tabItemComment");
      // 
      // panel5
      // 
      this.panel5.Controls.Add(this.buttonDeleteAll);
      this.panel5.Controls.Add(this.buttonDetails);
      this.panel5.Controls.Add(this.buttonNewGeocache);
      this.panel5.Controls.Add(this.buttonDelete);
      resources.ApplyResources(this.panel5, "panel5");
      this.panel5.Name = "panel5";
      // 
      // buttonDeleteAll
      // 
      this.buttonDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
      this.buttonDeleteAll.Name = "buttonDeleteAll";
      this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
      // 
      // buttonDetails
      // 
      this.buttonDetails.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonDetails, "buttonDetails");
      this.buttonDetails.Name = "buttonDetails";
      this.buttonDetails.Click += new System.EventHandler(this.Details_Click);
      // 
      // buttonNewGeocache
      // 
      this.buttonNewGeocache.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonNewGeocache, "buttonNewGeocache");
      this.buttonNewGeocache.Name = "buttonNewGeocache";
      this.buttonNewGeocache.Click += new System.EventHandler(this.Add_Click);
      // 
      // buttonDelete
      // 
      this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonDelete, "buttonDelete");
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Click += new System.EventHandler(this.Delete_Click);
      // 
      // panel6
      // 
      this.panel6.Controls.Add(this.geocachesList);
      this.panel6.Controls.Add(this.panel5);
      resources.ApplyResources(this.panel6, "panel6");
      this.panel6.Name = "panel6";
      // 
      // geocachesList
      // 
      this.geocachesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnType,
        this.columnName,
        this.columnID,
        this.columnDifficulty,
        this.columnTerrain,
        this.columnDistance,
        this.columnCreated,
        this.columnAuthor,
        this.columnLastFound,
        this.columnContainerSize,
        this.columnAvailable,
        this.columnTravelBugs,
        this.columnCountry,
        this.columnState});
      resources.ApplyResources(this.geocachesList, "geocachesList");
      this.geocachesList.FullRowSelect = true;
      this.geocachesList.HideSelection = false;
      this.geocachesList.Name = "geocachesList";
      this.geocachesList.OwnerDraw = true;
      this.geocachesList.TileSize = new System.Drawing.Size(200, 40);
      this.geocachesList.UseCompatibleStateImageBehavior = false;
      this.geocachesList.View = System.Windows.Forms.View.Details;
      this.geocachesList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
      this.geocachesList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.geocachesList_DrawColumnHeader);
      this.geocachesList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.geocachesList_MouseClick);
      this.geocachesList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.geocachesList_DrawItem);
      this.geocachesList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.geocachesList_ColumnClick);
      this.geocachesList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnItemSelectionChanged);
      this.geocachesList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
      this.geocachesList.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.geocachesList_DrawSubItem);
      // 
      // columns
      // 
      resources.ApplyResources(this.columnType, "columnType");
      resources.ApplyResources(this.columnName, "columnName");
      resources.ApplyResources(this.columnID, "columnID");
      resources.ApplyResources(this.columnDifficulty, "columnDifficulty");
      resources.ApplyResources(this.columnTerrain, "columnTerrain");
      resources.ApplyResources(this.columnDistance, "columnDistance");
      resources.ApplyResources(this.columnCreated, "columnCreated");
      resources.ApplyResources(this.columnAuthor, "columnAuthor");
      resources.ApplyResources(this.columnLastFound, "columnLastFound");
      resources.ApplyResources(this.columnContainerSize, "columnContainerSize");
      resources.ApplyResources(this.columnAvailable, "columnAvailable");
      resources.ApplyResources(this.columnTravelBugs, "columnTravelBugs");
      resources.ApplyResources(this.columnCountry, "columnCountry");
      resources.ApplyResources(this.columnState, "columnState");
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.trackableDetailsToolStripMenuItem,
        this.viewWaypointsToolStripMenuItem,
        this.viewPhotosToolStripMenuItem,
        this.showHintToolStripMenuItem,
        this.addLogToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
      this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
      // 
      // trackableDetailsToolStripMenuItem
      // 
      this.trackableDetailsToolStripMenuItem.Name = "trackableDetailsToolStripMenuItem";
      resources.ApplyResources(this.trackableDetailsToolStripMenuItem, "trackableDetailsToolStripMenuItem");
      this.trackableDetailsToolStripMenuItem.Click += new System.EventHandler(this.trackableDetailsToolStripMenuItem_Click);
      // 
      // viewWaypointsToolStripMenuItem
      // 
      this.viewWaypointsToolStripMenuItem.Name = "viewWaypointsToolStripMenuItem";
      resources.ApplyResources(this.viewWaypointsToolStripMenuItem, "viewWaypointsToolStripMenuItem");
      this.viewWaypointsToolStripMenuItem.Click += new System.EventHandler(this.viewWaypointsToolStripMenuItem_Click);
      // 
      // viewPhotosToolStripMenuItem
      // 
      this.viewPhotosToolStripMenuItem.Name = "viewPhotosToolStripMenuItem";
      resources.ApplyResources(this.viewPhotosToolStripMenuItem, "viewPhotosToolStripMenuItem");
      this.viewPhotosToolStripMenuItem.Click += new System.EventHandler(this.viewPhotosToolStripMenuItem_Click);
      // 
      // showHintToolStripMenuItem
      // 
      this.showHintToolStripMenuItem.Name = "showHintToolStripMenuItem";
      resources.ApplyResources(this.showHintToolStripMenuItem, "showHintToolStripMenuItem");
      this.showHintToolStripMenuItem.Click += new System.EventHandler(this.showHintToolStripMenuItem_Click);
      // 
      // addLogToolStripMenuItem
      // 
      this.addLogToolStripMenuItem.Name = "addLogToolStripMenuItem";
      resources.ApplyResources(this.addLogToolStripMenuItem, "addLogToolStripMenuItem");
      this.addLogToolStripMenuItem.Click += new System.EventHandler(this.addLogToolStripMenuItem_Click);
      // 
      // panel4
      // 
      resources.ApplyResources(this.panel4, "panel4");
      this.panel4.Name = "panel4";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.panel4);
      this.panel1.Controls.Add(this.panel3);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // GeocachesControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel6);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.panelExHeader);
      this.Name = "GeocachesControl";
      this.Load += new System.EventHandler(this.GeocachesControl_Load);
      this.VisibleChanged += new System.EventHandler(this.GeocachesControl_VisibleChanged);
      this.panelExHeader.ResumeLayout(false);
      this.panelExHeader.PerformLayout();
      this.panel3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabControlPanelMiniMap.ResumeLayout(false);
      this.tabControlPanelMore.ResumeLayout(false);
      this.panelEx1.ResumeLayout(false);
      this.panelEx1.PerformLayout();
      this.tabControlPanelDescription.ResumeLayout(false);
      this.panel5.ResumeLayout(false);
      this.panel6.ResumeLayout(false);
      this.contextMenuStrip1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
