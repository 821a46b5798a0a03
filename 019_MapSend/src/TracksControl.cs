/*
 * Lists the tracks held by the user-objects manager in a sortable details view, with a mini map
 * and media panel for the selected track and actions to delete, edit, play, show a legend, convert
 * to a route and print. The constructor and InitializeItemsList wrap each track in a ListItem that
 * caches metrics from GetTrackInfo. SortItems orders those wrappers, and SetData rebuilds every
 * ListView row from itemsList, with each row's Tag pointing back at its wrapper. itemsList and
 * itemsDict must always hold the same wrappers, keyed by track ID; UpdateData merges data-change
 * events into both. The sort field and direction are static on ListItem, so they are shared by
 * every instance of this control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MapEngine;
using mgnUds;
using UserObjectsBase;

namespace MapSend
{
    public partial class TracksControl : PrintableControl
    {
        /// <summary>
        /// Sort keys in the same order as the designer's columns; SetData passes the enum's integer
        /// value to SetSortIcon as a column index, so reordering either side moves the sort arrow
        /// to the wrong column.
        /// </summary>
        private enum SortField
        {
            Name,
            Distance,
            PointsQty,
            Time,
            Length,
            Comment,
            DateCreated
        }

        /// <summary>
        /// Wraps a Track with values computed once by GetTrackInfo, so sorting and row building
        /// read cached fields instead of recomputing them.
        /// </summary>
        private class ListItem : MapSend.Utils.Common.IListItem
        {
            /// <summary>
            /// Static, so the chosen sort column and direction carry over to every TracksControl
            /// for the life of the process.
            /// </summary>
            public static SortField sortField = SortField.Name;
            public static bool sortAscending = true;

            /// <summary>
            /// UpdateData may replace this with a newer Track object that has the same ID.
            /// </summary>
            public Track track;
            public MWorldRect bndBox;
            public double length;
            public double distance;
            public uint pointsQty;
            public DateTime timeCreated;
            public TimeSpan totalTime;
            /// <summary>
            /// Row position after the last SortItems pass, used by Compare as the tie-breaker for
            /// equal keys.
            /// </summary>
            public uint curOrder;

            /// <summary>
            /// Fills distance, length, point count, creation time, total time and bounding box from
            /// GetTrackInfo, passing the map centre given here; these values stay as computed until
            /// UpdateData or InitializeItemsList reads them again.
            /// </summary>
            public ListItem(Track track, MPoint center)
            {
                this.track = track;
                this.curOrder = 0;
                Utils.UDSAccess.GetTrackInfo(track, center,
                    out this.distance, out this.length, out this.pointsQty,
                    out this.timeCreated, out this.totalTime,
                    out this.bndBox);
            }

            /// <summary>
            /// Builds a new holder on every read; nothing is cached.
            /// </summary>
            public MapSend.Utils.UserObjectHolder ObjectHolder
            {
                get { return new MapSend.Utils.UserObjectHolder(track); }
            }

            /// <summary>
            /// Picks the key for the current sortField, negates it for descending order, and only
            /// then breaks ties on curOrder. For example, two tracks of equal length with curOrder
            /// 3 and 7 compare as -1 in both directions, so equal rows keep their previous order.
            /// </summary>
            public static int Compare(ListItem item1, ListItem item2)
            {
                int v;
                switch (sortField)
                {
                    case SortField.DateCreated:
                        v = item1.timeCreated.CompareTo(item2.timeCreated);
                        break;
                    case SortField.Name:
                        // Culture-sensitive comparison of the track names.
                        v = String.Compare(item1.track.Name, item2.track.Name);
                        break;
                    case SortField.Length:
                        v = item1.length.CompareTo(item2.length);
                        break;
                    case SortField.Distance:
                        v = item1.distance.CompareTo(item2.distance);
                        break;
                    case SortField.Comment:
                        v = Utils.UDSAccess.CompareUDSStrings(item1.track.Comment, item2.track.Comment);
                        break;
                    case SortField.Time:
                        v = item1.totalTime.CompareTo(item2.totalTime);
                        break;
                    case SortField.PointsQty:
                        v = item1.pointsQty.CompareTo(item2.pointsQty);
                        break;
                    // An unlisted field gives 0, so the order falls back entirely to curOrder.
                    default: v = 0; break;
                }

                // Negation comes before the tie-break, so the curOrder tie-break is never
                // reversed.
                if (!sortAscending) v = -v;
                if (v == 0) v = item1.curOrder.CompareTo(item2.curOrder);
                return v;
            }
        }

        /// <summary>
        /// Header caption from the designer, saved before any count is appended, so each refresh
        /// writes "caption (n)" rather than stacking counts.
        /// </summary>
        private string tracksPanelName;

        UserObjectsManager userObjectsManager;
        MapSendContext mapsendContext;
        MainMapView mainView;

        /// <summary>
        /// Wrappers in display order; SetData emits rows in this order.
        /// </summary>
        List<ListItem> itemsList = new List<ListItem>();
        /// <summary>
        /// Same wrappers, looked up by track ID; Dictionary.Add throws if two tracks share an ID.
        /// </summary>
        Dictionary<uint, ListItem> itemsDict = new Dictionary<uint, ListItem>();

        private MapSend.CommonControls.MiniMap miniMap;
        private MapSend.Multimedia.MultimediaPanel mediaPanel;
        private MapSend.Utils.ToolTipProvider toolTipProvider;

        /// <summary>
        /// The mini map and media panel must exist before SetData runs, because SetData calls both.
        /// MeasureSystemChanged is a static event, so the subscription made here lasts until
        /// FreeResources removes it.
        /// </summary>
        public TracksControl(UserObjectsManager userObjectsManager,
                             MapSendContext mapsendContext,
                             MainMapView map)
        {
            InitializeComponent();

            // Must run after InitializeComponent, which applies the resource text to the header.
            tracksPanelName = panelExHeader.Text;

            this.userObjectsManager = userObjectsManager;
            this.mapsendContext = mapsendContext;
            mainView = map;

            mediaPanel = new Multimedia.MultimediaPanel(mapsendContext, false);
            mediaPanel.Dock = DockStyle.Fill;
            panelMedia.Controls.Add(mediaPanel);

            miniMap = new CommonControls.MiniMap(mapsendContext, null);
            miniMap.Dock = DockStyle.Fill;
            miniMap.ViewOnMapClick += new EventHandler(OnViewOnMapClick);
            panelMiniMap.Controls.Add(miniMap);

            // Rows take their icons from the shared icon list; CreateTracksListItem picks the
            // index per track.
            listViewTracks.SmallImageList = mapsendContext.CommonIconsList.ImageList;

            InitializeItemsList();
            SetData();

            mapsendContext.UserDataChanged += OnUserDataChanged;
            MeasureSystem.MeasureSystemChanged += OnMeasureSystemChanged;

            toolTipProvider = new Utils.ToolTipProvider(listViewTracks);
        }

        /// <summary>
        /// Discards every wrapper and rebuilds from the manager. New wrappers all start with
        /// curOrder 0, so on this first sort equal keys have no tie-break.
        /// </summary>
        private void InitializeItemsList()
        {
            itemsList.Clear();
            itemsDict.Clear();

            // The current map centre is read once and used for every track in this pass.
            MPoint center = mainView.MapView.coordinateSystem.Center.pos;

            ListItem item;
            foreach (Track track in userObjectsManager.Tracks)
            {
                item = new ListItem(track, center);
                itemsList.Add(item);
                itemsDict.Add(track.ID, item);
            }

            SortItems();
        }

        /// <summary>
        /// After sorting, each wrapper's index is stored in curOrder. For example, if the list is
        /// ordered by name and the user then sorts by points, two tracks with the same point count
        /// keep their name order.
        /// </summary>
        private void SortItems()
        {
            itemsList.Sort(ListItem.Compare);
            for (int i = 0; i < itemsList.Count; i++)
            {
                itemsList[i].curOrder = (uint)i;
            }
        }

        /// <summary>
        /// Merges the manager's tracks into the existing lists instead of rebuilding them. Known
        /// IDs are refreshed in place and keep their curOrder, new IDs are appended, and IDs no
        /// longer present are removed. Then the list is re-sorted and redrawn.
        /// </summary>
        private void UpdateData()
        {
            List<uint> data = new List<uint>();

            MPoint center = mainView.MapView.coordinateSystem.Center.pos;

            foreach (Track track in userObjectsManager.Tracks)
            {
                uint id = track.ID;
                data.Add(id);

                ListItem item;
                if (itemsDict.ContainsKey(id))
                {
                    item = itemsDict[id];
                    item.track = track;

                    // Re-reads every cached metric using the current map centre, so distance
                    // follows any map movement since the last pass.
                    Utils.UDSAccess.GetTrackInfo(track, center,
                        out item.distance, out item.length, out item.pointsQty, out item.timeCreated, out item.totalTime,
                        out item.bndBox);
                }
                else
                {
                    // New wrappers start with curOrder 0 and get their real position from the
                    // SortItems call at the end.
                    item = new ListItem(track, center);
                    itemsList.Add(item);
                    itemsDict.Add(track.ID, item);
                }
            }

            // BinarySearch below needs the ID list sorted.
            data.Sort();
            // The loop walks backwards so RemoveAt does not shift entries that have not been
            // checked yet. For example, with list IDs [4, 9, 2] and manager IDs [2, 4]: i=2 keeps
            // 2, i=1 removes 9, i=0 keeps 4.
            for (int i = itemsList.Count - 1; i >= 0; i--)
            {
                if (data.BinarySearch(itemsList[i].track.ID) < 0)
                {
                    itemsDict.Remove(itemsList[i].track.ID);
                    itemsList.RemoveAt(i);
                }
            }

            SortItems();
            SetData();
        }

        /// <summary>
        /// Called from Dispose. Removing the handlers stops the context and the static
        /// measure-system event from calling back into a disposed control.
        /// </summary>
        private void FreeResources()
        {
            toolTipProvider.Dispose();
            mapsendContext.UserDataChanged -= OnUserDataChanged;
            MeasureSystem.MeasureSystemChanged -= OnMeasureSystemChanged;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Utils.Common.CloseWindow(this);
        }

        private void OnViewOnMapClick(object sender, EventArgs e)
        {
            ShowSelectedTrack();
        }

        /// <summary>
        /// Acts only when exactly one row is selected.
        /// </summary>
        private void ShowSelectedTrack()
        {
            if (listViewTracks.SelectedItems.Count != 1) return;

            Track track = (listViewTracks.SelectedItems[0].Tag as ListItem).track;
            if (track != null)
                ShowTrack(track);
        }

        /// <summary>
        /// The window closes only when GoTo reports that it moved the map to the track's extent.
        /// </summary>
        private void ShowTrack(Track track)
        {
            MWorldRect worldRect = new Utils.UserObjectHolder(track).WorldRect;
            if (mainView.GoTo(worldRect))
                MapSend.Utils.Common.CloseWindow(this);
        }

        private void OnMeasureSystemChanged(object sender, EventArgs e)
        {
            SetData();
        }

        /// <summary>
        /// Events are ignored after disposal, when this control is the sender, while another main
        /// control is active, or once the context holds a different manager than the one this list
        /// was built from. In those cases the list is not refreshed.
        /// </summary>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            if (this.IsDisposed) return;
            if (sender == this) return;
            if (MainFrame2007.Instance.ActiveMainControl != this) return;
            if (Object.ReferenceEquals(mapsendContext.UserObjectsManager, userObjectsManager))
                UpdateData();
        }

        /// <summary>
        /// Rebuilds all rows from itemsList. Selection and focus are captured before the clear and
        /// applied again afterwards. The mini map and media panel are reset here because the
        /// rebuild leaves no single track shown.
        /// </summary>
        private void SetData()
        {
            miniMap.FullExtentWithDelay();
            mediaPanel.SetMediaData(null);

            listViewTracks.BeginUpdate();
            Utils.Common.ListItemsStates states = new Utils.Common.ListItemsStates(listViewTracks);

            // Groups are cleared so GetGroup creates only the headers the current sort field
            // needs.
            listViewTracks.Groups.Clear();
            listViewTracks.Items.Clear();

            ListViewItem listViewItem;
            foreach (ListItem li in this.itemsList)
            {
                listViewItem = CreateTracksListItem(li);
                listViewTracks.Items.Add(listViewItem);
            }

            panelExHeader.Text = tracksPanelName + " (" + this.itemsList.Count.ToString() + ")";
                

            states.Apply(listViewTracks);
            // The integer value of sortField is used as the column index for the sort arrow.
            Utils.ListViewExtensions.SetSortIcon(listViewTracks, (int)ListItem.sortField, ListItem.sortAscending ? SortOrder.Ascending : SortOrder.Descending);
            listViewTracks.EndUpdate();

            // Runs after EndUpdate so the focused row is brought into view once the list has been
            // redrawn.
            states.ShowFocused();
            buttonDeleteAll.Enabled = listViewTracks.Items.Count > 0;
        }

        /// <summary>
        /// Builds one row from a wrapper. Total time is shown as whole days plus hh:mm:ss with
        /// milliseconds dropped. For example, 1 day 2:03:04.567 becomes "1 &lt;days&gt; 02:03:04",
        /// and a zero span becomes "00:00:00".
        /// </summary>
        private ListViewItem CreateTracksListItem(ListItem list_item)
        {
            Track pt = list_item.track;

            string time = "";
            TimeSpan dt = list_item.totalTime;

            if (dt.Days > 0)
            {
                time = dt.Days.ToString() + " " + Properties.Resources.stringTimeDays + " ";
                dt = dt.Subtract(new TimeSpan(dt.Days, 0, 0, 0));
            }

            dt = dt.Subtract(new TimeSpan(0, 0, 0, 0, dt.Milliseconds));
            time += dt.ToString();

            // Cell order must match the designer's column order.
            ListViewItem item = new ListViewItem(new string[] {
                pt.Name,
                MeasureSystem.GetDistanceString(list_item.distance),
                list_item.pointsQty.ToString(),
                time,
                MeasureSystem.GetDistanceString(list_item.length),
                pt.Comment.Replace("\r\n", " "),
                list_item.timeCreated == DateTime.MinValue ? "" : list_item.timeCreated.ToString()
            });

            item.Tag = list_item;
            // The key is "Track\" plus the track name, so tracks with the same name get the same
            // key.
            item.Name = UserDataType.Track.ToString() + "\\" + pt.Name;
            item.Group = GetGroup(list_item);
            item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(pt);
            return item;
        }

        /// <summary>
        /// Only length, distance and creation-date sorting produce groups; every other field
        /// returns null, which leaves rows ungrouped.
        /// </summary>
        private string GetGroupName(ListItem track)
        {
            switch (ListItem.sortField)
            {
                case SortField.Length:
                    return Utils.Grouping.GetLengthGroupName(track.length);

                case SortField.Distance:
                    return Utils.Grouping.GetDistanceGroupName(track.distance);

                case SortField.DateCreated:
                    return Utils.Grouping.GetGroupName(track.timeCreated);
            }

            return null;
        }

        /// <summary>
        /// Finds a group by header text with a linear search, or creates it. Groups are therefore
        /// added in the order the sorted rows first need them.
        /// </summary>
        private ListViewGroup GetGroup(string groupName)
        {
            if (groupName == null) return null;

            foreach (ListViewGroup group in listViewTracks.Groups)
                if (group.Header == groupName)
                    return group;

            ListViewGroup newGroup = new ListViewGroup(groupName);
            listViewTracks.Groups.Add(newGroup);
            return newGroup;
        }

        private ListViewGroup GetGroup(ListItem track)
        {
            return GetGroup(GetGroupName(track));
        }

        /// <summary>
        /// With exactly one row selected, the mini map centres on that track, its media is loaded
        /// and every action is enabled. Otherwise the previews are reset and only Delete stays
        /// available, and only when at least one row is selected.
        /// </summary>
        private void listViewTracks_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int cnt = listViewTracks.SelectedItems.Count;
            if (cnt == 1)
            {
                ListViewItem item = listViewTracks.SelectedItems[0];
                ListItem it = (item.Tag as ListItem);

                MWorldRect bbox = it.bndBox;
                if (bbox.IsValid())
                {
                    miniMap.Locate(bbox);
                }
                else
                {
                    // A track without a valid bounding box is shown at the whole-world extent.
                    miniMap.Locate(new MWorldRect(-180, -90, 180, 90));
                }

                mediaPanel.SetMediaData(new Multimedia.MultimediaHolder(this.userObjectsManager, true, it.track));

                buttonEdit.Enabled = true;
                buttonDelete.Enabled = true;
                buttonPlay.Enabled = true;
                buttonLegend.Enabled = true;
                buttonConvertToRoute.Enabled = true;
            }
            else
            {
                miniMap.FullExtentWithDelay();
                mediaPanel.SetMediaData(null);
                buttonPlay.Enabled = false;
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = cnt > 0;
                buttonLegend.Enabled = false;
                buttonConvertToRoute.Enabled = false;
            }
        }

        /// <summary>
        /// Nothing happens unless rows are selected and the user confirms. Each selected wrapper is
        /// removed from both collections and from the view before the delete call, so no full
        /// rebuild is needed. The control passes itself to DeleteObjects.
        /// </summary>
        private void DeleteSelectedTracks()
        {
            int cnt = listViewTracks.SelectedItems.Count;
            if (cnt == 0) return;

            string msg = string.Format(Properties.Resources.ObjectsDeleteWarning,
                Properties.Resources.stringUDSTrack_s);
            if (DevComponents.DotNetBar.MessageBoxEx.Show(this, msg,
               Properties.Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            List<UserObjectDesc> userObjsDescr = new List<UserObjectDesc>(listViewTracks.SelectedItems.Count);
            listViewTracks.BeginUpdate();

            ListItem item;
            foreach (ListViewItem lvItem in listViewTracks.SelectedItems)
            {
                item = lvItem.Tag as ListItem;

                itemsDict.Remove(item.track.ID);
                itemsList.Remove(item);
                lvItem.Remove();

                userObjsDescr.Add(new UserObjectDesc(item.track));
            }
            CommonControls.DeleteUDSObjectsForm.DeleteObjects(mapsendContext, userObjsDescr, true, this, null);

            listViewTracks.EndUpdate();
            // Selecting the focused row again fires ItemSelectionChanged, which refreshes the
            // previews and buttons.
            if (listViewTracks.FocusedItem != null)
                listViewTracks.FocusedItem.Selected = true;

            buttonDeleteAll.Enabled = listViewTracks.Items.Count > 0;
            buttonEdit.Enabled = (listViewTracks.Items.Count > 0);
            buttonDelete.Enabled = (listViewTracks.Items.Count > 0);
            buttonLegend.Enabled = (listViewTracks.Items.Count > 0);
            buttonConvertToRoute.Enabled = (listViewTracks.Items.Count > 0);
            buttonPlay.Enabled = (listViewTracks.Items.Count > 0);
            panelExHeader.Text = tracksPanelName + " (" + listViewTracks.Items.Count.ToString() + ")";
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            DeleteSelectedTracks();
            listViewTracks.Focus();
        }

        /// <summary>
        /// Delete removes the selection, Enter shows the selected track on the map, and Ctrl+A
        /// selects all rows through a native helper while a wait cursor is shown.
        /// </summary>
        private void listViewTracks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedTracks();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                ShowSelectedTrack();
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {
                Cursor crs = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                MapEngine.FileOperationWrapper.SelectAllInList(listViewTracks.Handle);
                this.Cursor = crs;
            }
        }

        /// <summary>
        /// Only a left double-click on a row opens the details dialog. Any running track player is
        /// closed first, and the modal dialog is disposed once it returns.
        /// </summary>
        private void listViewTracks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            ListViewItem lvItem = listViewTracks.HitTest(e.Location).Item;
            if (lvItem != null)
            {
                Track track = (lvItem.Tag as ListItem).track;
                if (track != null)
                {
                    if(MainFrame2007.Instance.MainWindowControl.TrackManager != null)
                        MainFrame2007.Instance.MainWindowControl.TrackManager.CloseTrackPlayer();

                    Tracks.TrackDetails dlg = new Tracks.TrackDetails(track, mapsendContext);
                    dlg.ShowDialog();
                    dlg.Dispose();

                    listViewTracks.Focus();
                }
            }
        }

        /// <summary>
        /// Deletes every track in the context's current manager after confirmation, then rebuilds
        /// both lists from scratch rather than patching them.
        /// </summary>
        private void buttonDeleteAll_Click(object sender, EventArgs e)
        {
            if (DevComponents.DotNetBar.MessageBoxEx.Show(this,
                String.Format(Properties.Resources.ObjectDeleteAllWarning,
                              Properties.Resources.stringUDSTracks + " / " + Properties.Resources.stringUDSTrails),
                              Properties.Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                listViewTracks.Focus();
                return;
            }
            List<UserObjectDesc> userObjsDescr = new List<UserObjectDesc>();
            foreach (Track track in mapsendContext.UserObjectsManager.Tracks)
            {
                userObjsDescr.Add(new UserObjectDesc(track));
            }

            CommonControls.DeleteUDSObjectsForm.DeleteObjects(mapsendContext, userObjsDescr, true, this, null);

            InitializeItemsList();
            SetData();

            buttonDeleteAll.Enabled = listViewTracks.Items.Count > 0;
            buttonEdit.Enabled = listViewTracks.Items.Count > 0;
            buttonDelete.Enabled = listViewTracks.Items.Count > 0;
            buttonPlay.Enabled = listViewTracks.Items.Count > 0;
            buttonLegend.Enabled = listViewTracks.Items.Count > 0;
            buttonConvertToRoute.Enabled = listViewTracks.Items.Count > 0;
            panelExHeader.Text = tracksPanelName + " (" + listViewTracks.Items.Count.ToString() + ")";
        }

        /// <summary>
        /// ShowTrack may close this window before playback starts on the main window's track
        /// manager.
        /// </summary>
        private void buttonPlay_Click(object sender, EventArgs e)
        {
            if (listViewTracks.SelectedItems.Count != 1)
                return;

            Track track = (listViewTracks.SelectedItems[0].Tag as ListItem).track;
            if (track != null)
            {
                ShowTrack(track);
                MainFrame2007.Instance.MainWindowControl.TrackManager.PlayTrack(track);
            }
        }

        /// <summary>
        /// Maps the current sort field to its column caption so the printout can say how the list
        /// is ordered.
        /// </summary>
        public override bool PrintPage(System.Drawing.Printing.PrintPageEventArgs page, string copyrightText)
        {
            string sortField = "";
            switch (ListItem.sortField)
            {
                case SortField.Comment:
                    sortField = this.columnComment.Text;
                    break;
                case SortField.DateCreated:
                    sortField = this.columnCreated.Text;
                    break;
                case SortField.Distance:
                    sortField = this.columnDistance.Text;
                    break;
                case SortField.Length:
                    sortField = this.columnLength.Text;
                    break;
                case SortField.Name:
                    sortField = this.columnName.Text;
                    break;
                case SortField.PointsQty:
                    sortField = this.columnPoints.Text;
                    break;
                case SortField.Time:
                    sortField = this.columnTime.Text;
                    break;
            }
            return PrintListView(this.listViewTracks, page, copyrightText, sortField);
        }

        public override bool Print(PrintControl prntControl)
        {
            // Sets the inherited printControl before handing this control to it for printing.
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

        /// <summary>
        /// When the control is hidden, SetTracksStableCondition is called with true and the current
        /// track visibility. If tracks are hidden on the map, the tile cache is cleared and all
        /// maps are redrawn.
        /// </summary>
        private void TracksControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {
                mapsendContext.MapEngine.userDisplayOptions.SetTracksStableCondition(true, mapsendContext.MapEngine.userDisplayOptions.TracksVisible);
                if (mapsendContext.MapEngine.userDisplayOptions.TracksVisible == false)
                {
                    mapsendContext.MapEngine.ClearTilesCache(true);
                    mapsendContext.MapEngine.RedrawAllMaps();
                }
            }
        }
        /// <summary>
        /// On load, SetTracksStableCondition is called with false and true. When tracks are hidden
        /// on the map, the cache is cleared and all maps are redrawn so the change shows at once.
        /// </summary>
        private void TracksControl_Load(object sender, EventArgs e)
        {
            mapsendContext.MapEngine.userDisplayOptions.SetTracksStableCondition(false, true);
            if (mapsendContext.MapEngine.userDisplayOptions.TracksVisible == false)
            {
                mapsendContext.MapEngine.ClearTilesCache(true);
                mapsendContext.MapEngine.RedrawAllMaps();
            }
        }

        /// <summary>
        /// Opens one modal legend dialog per selected track, in selection order.
        /// </summary>
        private void buttonXLegend_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewTracks.SelectedItems)
            {
                Utils.UserObjectHolder obj = new Utils.UserObjectHolder((item.Tag as ListItem).track);
                if (obj == null)
                    return;

                UserObjectsBase.Track track = obj.Track;
                Tracks.TrackLegend dlg = new Tracks.TrackLegend(mapsendContext, track);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a modal conversion dialog for each selected track in turn. An exception from one
        /// dialog is discarded and the loop moves on to the next selected track.
        /// </summary>
        private void buttonConvertToRoute_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewTracks.SelectedItems)
            {
                Utils.UserObjectHolder obj = new Utils.UserObjectHolder((item.Tag as ListItem).track);
                if (obj == null)
                    return;
                try
                {
                    Tracks.ConvertToRoute dlg = new Tracks.ConvertToRoute(mapsendContext, obj.Track);
                    dlg.ShowDialog();
                }
                catch { }
            }
        }

        /// <summary>
        /// Same path as a double-click on a row, but reached from the button and without moving
        /// focus back to the list.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (listViewTracks.SelectedItems.Count != 1)
                return;

            Track track = (listViewTracks.SelectedItems[0].Tag as ListItem).track;
            if (track == null)
                return;

            if (MainFrame2007.Instance.MainWindowControl.TrackManager != null)
                MainFrame2007.Instance.MainWindowControl.TrackManager.CloseTrackPlayer();

            Tracks.TrackDetails dlg = new Tracks.TrackDetails(track, mapsendContext);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Clicking the current sort column reverses the direction. A different column starts
        /// ascending, except the creation-date column, which starts descending. A column that
        /// matches none of these branches leaves the order unchanged.
        /// </summary>
        private void listViewTracks_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == columnName.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Name)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = true;
                ListItem.sortField = SortField.Name;
            }
            else if (e.Column == columnDistance.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Distance)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = true;
                ListItem.sortField = SortField.Distance;
            }
            else if (e.Column == columnPoints.DisplayIndex)
            {
                if (ListItem.sortField == SortField.PointsQty)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = true;
                ListItem.sortField = SortField.PointsQty;
            }
            else if (e.Column == columnTime.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Time)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = true;
                ListItem.sortField = SortField.Time;
            }
            else if (e.Column == columnLength.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Length)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = true;
                ListItem.sortField = SortField.Length;
            }
            else if (e.Column == columnComment.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Comment)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = true;
                ListItem.sortField = SortField.Comment;
            }
            else if (e.Column == columnCreated.DisplayIndex)
            {
                if (ListItem.sortField == SortField.DateCreated)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else ListItem.sortAscending = false;
                ListItem.sortField = SortField.DateCreated;
            }
            else return;

            SortItems();
            SetData();
        }
        /// <summary>
        /// Designer components are disposed first, then the event subscriptions and tooltip are
        /// released, and only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                this.FreeResources();
            }
            base.Dispose(disposing);
        }

    }
}
