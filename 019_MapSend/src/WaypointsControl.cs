/*
 * Shows the user's waypoints in a list that can be sorted and grouped, with a media panel and a
 * mini map previewing the single selected waypoint. It also opens the create, edit and duplicate
 * dialogs, deletes waypoints, and prints the list. Waypoints from userObjectsManager are wrapped
 * in ListItem objects and held twice: in itemsList, whose order is the display order, and in
 * itemsDict, keyed by waypoint ID. SortItems orders itemsList, and SetData then rebuilds the
 * ListView from it, so the caches must be filled or merged before SetData runs. Sort column and
 * direction are static fields on ListItem, so every instance of this control shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using MapEngine;
using UserObjectsBase;

using mgnUds;

using MapSend;
using MapSend.Multimedia;
using MapSend.CommonControls;
using MapSend.Utils;
using MapSend.Properties;

// This control - and several similar controls which manage lists of user data items -
// should correctly work with UDS modifications from other processes.

namespace MapSend
{
	/// <summary>
	/// There is a possiblity of getting unexpected C0000005 exceptions (like 0xC0000005: Access violation reading location 0x00000104.)
	/// It is happening at selecting underlying mapwindow after closing underlying multimedia dialog.
	/// 
	/// There were similar problems with memory allocated in native code, but unlike the earlier bug, this memory was allocated
	/// from C# - so there is no hope of any dangling references to it. Maybe the GC is not collecting something?
	/// </summary>
	public partial class WaypointsControl : MapSend.PrintableControl
	{
		#region Data types

		/// <summary>
		/// Pairs a waypoint with its distance from the main map centre, measured when the item was
		/// created, and with its position after the last sort.
		/// </summary>
		class ListItem : Common.IListItem
		{
			/// <summary>
			/// curOrder starts at 0 and gets its real value from SortItems.
			/// </summary>
			public ListItem(Waypoint wayPoint, double distance)
			{
				this.wayPoint = wayPoint;
				this.distance = distance;
				this.curOrder = 0;
			}

			/// <summary>
			/// Each read builds a new holder around the current waypoint reference.
			/// </summary>
			public UserObjectHolder ObjectHolder
			{
				get { return new UserObjectHolder(wayPoint); }
			}

			public Waypoint wayPoint;
			public double distance;
			/// <summary>
			/// This is the item's index after the previous SortItems. Compare uses it as a
			/// tiebreak, so items with equal keys keep their earlier relative order even though
			/// List.Sort is not stable.
			/// </summary>
			public uint curOrder;

			/// <summary>
			/// Uses the shared static sortField and sortAscending. Type compares lower-cased symbol
			/// names. Coordinates compares the formatted strings as text, not as numbers.
			/// Descending is applied by negating the result before the tiebreak, so ties always
			/// fall back to ascending curOrder. Example: two items 5 km away with curOrder 3 and 7
			/// stay in the order 3, 7 whether the sort is ascending or descending.
			/// </summary>
			public static int Compare(ListItem item1, ListItem item2)
			{
				int result;

				switch (sortField)
				{
					case SortField.Distance:
						result = item1.distance.CompareTo(item2.distance);
						break;
					case SortField.Name:
						result = String.Compare(item1.wayPoint.Name, item2.wayPoint.Name);
						break;
					case SortField.Type:
						result = String.Compare(item1.wayPoint.SymbolName.ToLower(), item2.wayPoint.SymbolName.ToLower());
						break;
					case SortField.Time:
						DateTime time1 = item1.wayPoint.time;
						DateTime time2 = item2.wayPoint.time;
						result = time1.CompareTo(time2);
						break;
					case SortField.Comment:
						result = UDSAccess.CompareUDSStrings(item1.wayPoint.Comment, item2.wayPoint.Comment);
						break;
					case SortField.Elevation:
						double elev1 = item1.wayPoint.Elevation;
						double elev2 = item2.wayPoint.Elevation;
						result = elev1.CompareTo(elev2);
						break;
					case SortField.Coordinates:
						// Latitude is negated here, as in every other coordinate call in this
						// control, to match the map's y convention.
						string coords1 = CoordinateTransformFactory.currentCT.GetCoordinatesString(item1.wayPoint.Longitude, -item1.wayPoint.Latitude);
						string coords2 = CoordinateTransformFactory.currentCT.GetCoordinatesString(item2.wayPoint.Longitude, -item2.wayPoint.Latitude);
						result = String.Compare(coords1, coords2);
						break;

					default:
						result = 0;
						break;
				}

				if (!sortAscending)
					result = -result;

				if (result == 0)
					result = item1.curOrder.CompareTo(item2.curOrder);

				return result;
			}

			/// <summary>
			/// These are static, so the chosen sort outlives any one control instance and applies
			/// to all of them.
			/// </summary>
			public static SortField sortField = SortField.Name;
			public static bool sortAscending = true;
		}

		/// <summary>
		/// The member order matches the ListView column order set in the designer (Name, Type,
		/// Distance, Comment, Time, Coordinates, Elevation). SetData casts sortField to int to pick
		/// the column that gets the sort icon, so both orders must change together.
		/// </summary>
		enum SortField
		{
			Name,
			Type,
			Distance,
			Comment,
			Time,
			Coordinates,
			Elevation
		}

		#endregion

		#region Fields

		/// <summary>
		/// Header text as set by the designer. SetData and the delete handlers append the item
		/// count to it, for example "Waypoints (12)".
		/// </summary>
		private string waypointsPanelName;
		private MapSendContext mapsendContext;
		private UserObjectsManager userObjectsManager;
		private MainMapView mainView;
		private MapSend.Multimedia.MultimediaPanel mediaPanel;
		private MiniMap miniMap;
		private ToolTipProvider toolTipProvider;

		#endregion

		#region Dispose

		/// <summary>
		/// itemsList and itemsDict hold the same ListItem objects. Every add or remove must touch
		/// both, or UpdateData will keep stale entries or miss new ones.
		/// </summary>
		List<ListItem> itemsList = new List<ListItem>();
		Dictionary<uint, ListItem> itemsDict = new Dictionary<uint, ListItem>();

		/// <summary>
		/// Besides disposing the components, FreeResources unsubscribes from the static
		/// MeasureSystemChanged event. Without that, the static event would keep a disposed control
		/// reachable and still calling handlers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			if (disposing)
			{
				FreeResources();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Order matters here. InitializeComponent must run before panelExHeader.Text is read. The
		/// caches must be filled before SetData. The change events are subscribed only after the
		/// first fill.
		/// </summary>
		public WaypointsControl(UserObjectsManager userObjectsManager, MapSendContext ms_context, MainMapView map)
		{
			mapsendContext = ms_context;
			this.userObjectsManager = userObjectsManager;
			this.mainView = map;

			InitializeComponent();
			waypointsPanelName = panelExHeader.Text;

			waypointsList.SmallImageList = mapsendContext.CommonIconsList.ImageList;

			mediaPanel = new MapSend.Multimedia.MultimediaPanel(mapsendContext, false);
			mediaPanel.Dock = DockStyle.Fill;
			panel4.Controls.Add(mediaPanel);

			miniMap = new MiniMap(mapsendContext, mainView.MapView.Options);
			miniMap.Dock = DockStyle.Fill;
			miniMap.ViewOnMapClick += new EventHandler(OnViewOnMapClick);
			panel3.Controls.Add(miniMap);

			InitializeItemsList();
			SetData();

			mapsendContext.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);
			MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);

			toolTipProvider = new ToolTipProvider(waypointsList);
		}

		/// <summary>
		/// Rebuilds both caches from scratch. Distances are measured from the main map's current
		/// centre. itemsDict.Add throws if two waypoints share an ID.
		/// </summary>
		private void InitializeItemsList()
		{
			itemsList.Clear();
			itemsDict.Clear();

			MPoint pos = mainView.MapView.coordinateSystem.Center.pos;

			double distance;
			ListItem item;
			foreach (Waypoint wayPoint in userObjectsManager.Waypoints)
			{
				distance = Calculations.GetIntervalLength(pos.x, pos.y, wayPoint.Longitude, -wayPoint.Latitude);
				item = new ListItem(wayPoint, distance);
				itemsList.Add(item);
				itemsDict.Add(wayPoint.ID, item);
			}

			SortItems();
		}

		/// <summary>
		/// After sorting, each item's curOrder is renumbered 0..n-1, so the next sort breaks ties
		/// by this order.
		/// </summary>
		void SortItems()
		{
			itemsList.Sort(new Comparison<ListItem>(ListItem.Compare));
			for (int i = 0; i < itemsList.Count; i++)
			{
				itemsList[i].curOrder = (uint)i;
			}
		}

		/// <summary>
		/// Merges the current waypoint set into the caches instead of rebuilding them. Known IDs
		/// only get a fresh waypoint reference and keep their distance and curOrder. New IDs get a
		/// distance from the current map centre. IDs no longer present are dropped. The method then
		/// re-sorts and redraws.
		/// </summary>
		void UpdateData()
		{
			List<uint> newItemsIds = new List<uint>();

			MPoint curWindowPos = mainView.MapView.coordinateSystem.Center.pos;

			uint id;
			double distance;
			ListItem item;
			foreach (Waypoint wayPoint in userObjectsManager.Waypoints)
			{
				id = wayPoint.ID;
				newItemsIds.Add(id);

				if (itemsDict.ContainsKey(id))
				{
					// The distance is not recomputed, so existing items still show the distance
					// from the centre used when they were first added.
					itemsDict[id].wayPoint = wayPoint;
				}
				else
				{
					// we will not call SortItems here because we will call below it any way
					distance = Calculations.GetIntervalLength(curWindowPos.x, curWindowPos.y, wayPoint.Longitude, -wayPoint.Latitude);
					item = new ListItem(wayPoint, distance);
					itemsList.Add(item);
					itemsDict.Add(id, item);
				}
			}

			// Sorted so the removal loop below can use BinarySearch, which needs a sorted list and
			// gives O(log n) per lookup.
			newItemsIds.Sort();

			// now delete that objects which stays in itemsCache in outdated state (removed from UDS already)
			for (int i = itemsList.Count - 1; i >= 0; i--)
			{
				// The loop walks backwards so that RemoveAt does not shift items that have not
				// been visited yet.
				if (newItemsIds.BinarySearch(itemsList[i].wayPoint.ID) < 0)
				{
					itemsDict.Remove(itemsList[i].wayPoint.ID);
					itemsList.RemoveAt(i);
				}
			}

			// update data in listview
			SortItems();
			SetData();
		}

		/// <summary>
		/// Unsubscribing with new delegate instances works because delegates compare equal when
		/// they have the same target and method.
		/// </summary>
		private void FreeResources()
		{
			toolTipProvider.Dispose();
			mapsendContext.UserDataChanged -= new UserDataChangedEventHandler(OnUserDataChanged);
			MeasureSystem.MeasureSystemChanged -= new EventHandler(OnMeasureSystemChanged);
		}

		void OnMeasureSystemChanged(object sender, EventArgs e)
		{
			if (IsDisposed)
				return;

			SetData();
		}

		/// <summary>
		/// Changes whose sender is this control are skipped, and so are all changes while another
		/// main control is active. Otherwise the caches are merged with UpdateData.
		/// </summary>
		void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
		{
			if (IsDisposed)
				return;

			if (object.ReferenceEquals(sender, this))
				return;

			if (!object.ReferenceEquals(MainFrame2007.Instance.ActiveMainControl, this))
				return;

			UpdateData();
		}

		#endregion

		#region Private methods

		private void buttonClose_Click(object sender, EventArgs e)
		{
			MainFrame2007.Instance.SwitchToMainView();
		}

		/// <summary>
		/// Only the Distance, Type and Time sorts group rows. A null name means the row has no
		/// group. A time of DateTime.MinValue means no time and goes to the unknown group.
		/// </summary>
		private string GetGroupName(ListItem wpt)
		{
			switch (ListItem.sortField)
			{
				case SortField.Distance:
					return Grouping.GetDistanceGroupName(wpt.distance);
				case SortField.Type:
					return wpt.wayPoint.SymbolName;
				case SortField.Time:
					if (wpt.wayPoint.time != DateTime.MinValue)
						return Grouping.GetGroupName(wpt.wayPoint.time);
					else
						return Resources.stringCommonUnknown;
				default: // other fields are not grouped
					return null;
			}
		}

		/// <summary>
		/// Finds a group by header, ignoring case, and creates it if it is missing. The lookup is a
		/// linear scan, so a rebuild costs about items times groups comparisons.
		/// </summary>
		private ListViewGroup GetGroup(string groupName)
		{
			if (groupName == null)
				return null;

			string groupNameLower = groupName.ToLower();

			foreach (ListViewGroup group in waypointsList.Groups)
			{
				if (group.Header.ToLower() == groupNameLower)
					return group;
			}

			ListViewGroup group1 = new ListViewGroup(groupName);
			waypointsList.Groups.Add(group1);

			return group1;
		}

		private ListViewGroup GetGroup(ListItem wpt)
		{
			return GetGroup(GetGroupName(wpt));
		}

		/// <summary>
		/// Fully rebuilds the ListView from itemsList. Check and focus states are captured before
		/// clearing and applied afterwards. The media panel and mini map are reset because the
		/// rebuild leaves no row selected until the states are applied.
		/// </summary>
		private void SetData()
		{
			panelExHeader.Text = waypointsPanelName + " (" + itemsList.Count.ToString() + ")";

			// item may be checked or focused or both, so we do not need dictionory to store checked and focused items
			Utils.Common.ListItemsStates tableActiveState = new Utils.Common.ListItemsStates(waypointsList);

			// from all papers on a web and from MSDN and from WSO and from microsoft official FAQ
			// I didn't found out anything about listviews group collapsing state storing and restoring
			// of cource it isn't neccessary in our situation, collapsing info should be stored for
			// performance reasons of first wizit only for some of winow operation modes

			waypointsList.BeginUpdate();
			waypointsList.Groups.Clear();
			waypointsList.Items.Clear();

			mediaPanel.SetMediaData(null);
			miniMap.FullExtentWithDelay();

			Waypoint wpt;
			string waypointName, displayName;
			ListViewItem item;
			foreach (ListItem itemData in itemsList)
			{
				wpt = itemData.wayPoint;
				waypointName = wpt.Name;
				displayName = waypointName;
				// Example: Name "Camp" with UrlName "Base" shows as "Camp (Base)". A UrlName that
				// is empty or equal to the name is left out.
				if (wpt.UrlName != "" && wpt.UrlName != waypointName)
				{
					displayName = waypointName + " (" + wpt.UrlName + ")";
				}

				item = new ListViewItem(displayName);
				item.Tag = itemData;
				item.Group = GetGroup(itemData);
				if (wpt.SymbolName == "")
				{
					// An index of -1 leaves the row without an icon.
					item.ImageIndex = -1;
				}
				else
				{
					item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Waypoint, wpt.SymbolName);
				}
				// Subitems must be added in the same order as the designer's columns after Name:
				// Type, Distance, Comment, Time, Coordinates, Elevation.
				item.SubItems.Add(wpt.SymbolName);
				item.SubItems.Add(MeasureSystem.GetDistanceString(itemData.distance));
				// Comment line breaks are turned into spaces so the comment fits on one row.
				item.SubItems.Add(wpt.Comment.Replace("\r\n", " "));
				item.SubItems.Add(wpt.time == DateTime.MinValue ? "" : wpt.time.ToString());
				string coordinates = CoordinateTransformFactory.currentCT.GetCoordinatesString(wpt.Longitude, -wpt.Latitude);
				item.SubItems.Add(coordinates);
				// Double.MinValue marks a missing elevation and shows as an empty cell.
				item.SubItems.Add(wpt.Elevation == Double.MinValue ? "" : MeasureSystem.GetElevationString(wpt.Elevation));

				waypointsList.Items.Add(item);
			}

			tableActiveState.Apply(waypointsList);

			waypointsList.SetSortIcon((int)ListItem.sortField, ListItem.sortAscending ? SortOrder.Ascending : SortOrder.Descending);

			waypointsList.EndUpdate();

			// Called after EndUpdate so that scrolling to the focused row takes effect on the
			// redrawn list.
			tableActiveState.ShowFocused();

			buttonDeleteAll.Enabled = waypointsList.Items.Count > 0;
		}

		/// <summary>
		/// Exactly one selected row fills the media panel and centres the mini map on it, and
		/// enables Duplicate and Edit. Any other count resets the previews. Delete stays enabled
		/// whenever at least one row is selected.
		/// </summary>
		private void waypointsList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			int count = waypointsList.SelectedItems.Count;

			if (count == 1)
			{
				Waypoint wpt = (waypointsList.SelectedItems[0].Tag as ListItem).wayPoint;
				if (wpt == null)
					return;

				mediaPanel.SetMediaData(new MultimediaHolder(userObjectsManager, true, wpt));
				miniMap.Locate(wpt);

				buttonDuplicate.Enabled = true;
				buttonEdit.Enabled = true;
				buttonDelete.Enabled = true;
			}
			else
			{
				mediaPanel.SetMediaData(null);
				miniMap.FullExtentWithDelay();

				buttonDuplicate.Enabled = false;
				buttonEdit.Enabled = false;
				buttonDelete.Enabled = count > 0;
			}
		}

		/// <summary>
		/// Asks for confirmation, then removes the selected items from both caches and from the
		/// ListView before deleting them through DeleteUDSObjectsForm. The control passes itself to
		/// that call, and OnUserDataChanged ignores any change event whose sender is this control.
		/// </summary>
		private void DeleteSelectedWaypoints()
		{
			int count = waypointsList.SelectedItems.Count;
			if (count == 0)
				return;

			string warning = String.Format(Resources.ObjectsDeleteWarning, Resources.stringUDSWaypoint_s);
			if (MessageBoxEx.Show(this, warning, Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			List<UserObjectDesc> wptList = new List<UserObjectDesc>(waypointsList.SelectedItems.Count);
			waypointsList.BeginUpdate();
			ListItem itemData;
			foreach (ListViewItem item in waypointsList.SelectedItems)
			{
				itemData = item.Tag as ListItem;
				itemsDict.Remove(itemData.wayPoint.ID);
				itemsList.Remove(itemData);
				waypointsList.Items.Remove(item);

				wptList.Add(new UserObjectDesc(itemData.wayPoint));
			}

			MapSend.CommonControls.DeleteUDSObjectsForm.DeleteObjects(mapsendContext, wptList, true, this, null);

			waypointsList.EndUpdate();
			// Reselecting the focused row raises ItemSelectionChanged, which refreshes the
			// previews and the button states.
			if (waypointsList.FocusedItem != null)
				waypointsList.FocusedItem.Selected = true;

			buttonDeleteAll.Enabled = waypointsList.Items.Count > 0;

			// After the removals above, the ListView count equals itemsList.Count.
			panelExHeader.Text = waypointsPanelName + " (" + waypointsList.Items.Count.ToString() + ")";
			
		}

		#region GoTo01
		/// <summary>
		/// Acts only when exactly one row is selected, so the loop runs at most once. It moves the
		/// main map to the waypoint, switches to the main view, and marks the waypoint as the
		/// selected icon there.
		/// </summary>
		private void ShowSelectedWaypoint()
		{
			if (waypointsList.SelectedItems.Count != 1) return;

			Waypoint wpt;

			foreach (ListViewItem item in waypointsList.SelectedItems)
			{
				wpt = (item.Tag as ListItem).wayPoint;
				if (wpt == null) continue;

				// get off the waypoint in the main screen 
				this.mainView.GoTo(wpt.Longitude, -wpt.Latitude, 1500);
                MainFrame2007.Instance.SwitchToMainView();
				List<UserObjectDesc> udsObj = new List<UserObjectDesc>();
				UserObjectDesc udsObjDesc = new UserObjectDesc(wpt);
				udsObj.Add(udsObjDesc);
				mainView.SetSelectedIcon(udsObj);
                break;
			}
		}
		#endregion
		#endregion

		#region Events' handlers for list view

		/// <summary>
		/// The key checks are independent ifs. Ctrl+A selects all rows through the native list
		/// handle and shows a wait cursor meanwhile.
		/// </summary>
		private void waypointsList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				DeleteSelectedWaypoints();

			if (e.KeyCode == Keys.Return)
				ShowSelectedWaypoint();

			if (e.Control && e.KeyCode == Keys.A)
			{
				Cursor curCursor = Cursor;
				Cursor = Cursors.WaitCursor;
				FileOperationWrapper.SelectAllInList(waypointsList.Handle);
				Cursor = curCursor;
			}
		}

		/// <summary>
		/// Only a left double-click opens a dialog, and only while this control's manager is still
		/// the context's current one. It passes false, the same flag Edit_Click passes, while
		/// Duplicate_Click passes true.
		/// </summary>
		private void waypointsList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

			if (!object.ReferenceEquals(mapsendContext.UserObjectsManager, this.userObjectsManager))
				return;

			ListViewItem item = waypointsList.HitTest(e.Location).Item;
			if (item != null)
			{
				Waypoint waypoint = (item.Tag as ListItem).wayPoint;
				if (waypoint != null)
				{
					WaypointCreate waypointCreate = new WaypointCreate(waypoint, mapsendContext, false);
					waypointCreate.ShowDialog();
					waypointsList.Focus();
				}
			}
		}

		private void OnViewOnMapClick(object sender, EventArgs e)
		{
			ShowSelectedWaypoint();
		}
		#endregion

		#region Events' handlers for buttons

		/// <summary>
		/// The button is enabled only for a single selection, but the loop would open one dialog
		/// per selected row.
		/// </summary>
		private void Duplicate_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in waypointsList.SelectedItems)
			{
				Waypoint waypoint = (item.Tag as ListItem).wayPoint;
				if (waypoint != null)
				{
					WaypointCreate waypointCreate = new WaypointCreate(waypoint, mapsendContext, true);
					waypointCreate.ShowDialog();
					waypointsList.Focus();
				}
			}
		}

		private void Delete_Click(object sender, EventArgs e)
		{
			DeleteSelectedWaypoints();
			waypointsList.Focus();
		}

		/// <summary>
		/// Opens the create dialog at the origin with a generated default name. The list itself is
		/// not changed here.
		/// </summary>
		private void Add_Click(object sender, EventArgs e)
		{
			MPoint3D point = new MPoint3D(0, 0, 0);
			string defaultName = Utils.UDSAccess.GetDefaultWPTName(mapsendContext.UserObjectsManager, null);
			WaypointCreate waypointCreate = new WaypointCreate(point, defaultName, mapsendContext, null);
			waypointCreate.ShowDialog();

		}

		private void Edit_Click(object sender, EventArgs e)
		{
			if (waypointsList.SelectedItems.Count != 1)
				return;

			Waypoint wpt = (waypointsList.SelectedItems[0].Tag as ListItem).wayPoint;
			if (wpt != null)
			{
				WaypointCreate waypointCreate = new WaypointCreate(wpt, mapsendContext, false);
				waypointCreate.ShowDialog();
				waypointsList.Focus();
			}
		}

		/// <summary>
		/// Deletes every waypoint of mapsendContext.UserObjectsManager, not just the listed ones,
		/// and then rebuilds the caches and the list from the manager.
		/// </summary>
		private void buttonDeleteAll_Click(object sender, EventArgs e)
		{
			if (MessageBoxEx.Show(this, String.Format(Resources.ObjectDeleteAllWarning, Resources.stringUDSWaypoints), Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				waypointsList.Focus();
				return;
			}

			List<UserObjectDesc> wptList = new List<UserObjectDesc>();
			// let's prepare objects descriptions list
			foreach (Waypoint item in mapsendContext.UserObjectsManager.Waypoints)
			{
				wptList.Add(new UserObjectDesc(item));
			}

			MapSend.CommonControls.DeleteUDSObjectsForm.DeleteObjects(mapsendContext, wptList, true, this, null);

			// this is workaround for bugs in UserObjectCollection whick, including StartUpdate-EndUpdate
			// imlementation, which doesn't send UDSActionChanged when list states is recovering True there
			// and which not sending Clear event when first state in sequence is uoaChange
			// but it is needed only for waypoints and has small performance impact
			// we make nothing related with regions and routes and screenshot control which are deleted with routes 
			InitializeItemsList();
			SetData();
			buttonDeleteAll.Enabled = waypointsList.Items.Count > 0;
			buttonDelete.Enabled = waypointsList.Items.Count > 0;
			buttonEdit.Enabled = waypointsList.Items.Count > 0;
			buttonDuplicate.Enabled = waypointsList.Items.Count > 0;

			panelExHeader.Text = waypointsPanelName + " (" + waypointsList.Items.Count.ToString() + ")";
		}
		#endregion
	
		#region IPrintable Members

		/// <summary>
		/// Keeps the print control in the base class field before the preview runs.
		/// </summary>
		public override bool ShowPrintPreview(PrintControl prntControl)
		{
			printControl = prntControl;
			printControl.ShowPrintPreview(this);
			return true;
		}

		/// <summary>
		/// The header text of the current sort column is passed to PrintListView. If sortField
		/// matches none of the cases, an empty name is passed.
		/// </summary>
		public override bool PrintPage(PrintPageEventArgs page, string copyrightText)
		{
			// because after rotation we cannot read listview headers, we try to get it previously
			string colName = "";						
			switch (ListItem.sortField)
			{
				case SortField.Distance:
					colName = columnHeaderDistance.Text;
					break;
				case SortField.Name:
					colName = columnHeaderName.Text;
					break;
				case SortField.Type:
					colName = columnHeaderType.Text;
					break;
				case SortField.Time:
					colName = columnHeaderTime.Text;
					break;
				case SortField.Comment:
					colName = columnHeaderComment.Text;
					break;
				case SortField.Elevation:
					colName = columnHeaderElevation.Text;
					break;
				case SortField.Coordinates:
					colName = columnHeaderCoordinates.Text;
					break;
			}
			return PrintListView(waypointsList, page, copyrightText, colName);
		}

		public override bool Print(PrintControl prntControl)
		{
			printControl = prntControl;
			printControl.DoPrint(this);
			return true;
		}
		#endregion

		/// <summary>
		/// Only hiding matters. It sets the waypoints' stable condition to true with the current
		/// visibility, and redraws all maps if waypoints are not visible there.
		/// </summary>
		private void WaypointsControl_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
				return;

			mapsendContext.MapEngine.userDisplayOptions.SetWayPointsStableCondition(true, mapsendContext.MapEngine.userDisplayOptions.WayPointsVisible);
			if (!(mapsendContext.MapEngine.userDisplayOptions.WayPointsVisible))
				mapsendContext.MapEngine.RedrawAllMaps();
		}

		/// <summary>
		/// Runs when the control loads: sets the stable condition to false with visibility true,
		/// and redraws all maps if waypoints were not visible.
		/// </summary>
		private void WaypointsControl_Load(object sender, EventArgs e)
		{
			mapsendContext.MapEngine.userDisplayOptions.SetWayPointsStableCondition(false, true);
			if (!(mapsendContext.MapEngine.userDisplayOptions.WayPointsVisible))
				mapsendContext.MapEngine.RedrawAllMaps();
		}

        /// <summary>
        /// Clicking the current sort column reverses the direction. Clicking another column sorts
        /// by it ascending, except Time, which starts descending. Example: Name, then Name again
        /// gives ascending, then descending. The items are then re-sorted and the list rebuilt.
        /// </summary>
        private void waypointsList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == columnHeaderName.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Name)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = true;
				ListItem.sortField = SortField.Name;
            }
            else
            if (e.Column == columnHeaderType.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Type)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = true;
				ListItem.sortField = SortField.Type;
            }
            else
            if (e.Column == columnHeaderDistance.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Distance)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = true;
				ListItem.sortField = SortField.Distance;
            }
            else
            if (e.Column == columnHeaderTime.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Time)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = false;
				ListItem.sortField = SortField.Time;
            }
            else
            if (e.Column == columnHeaderComment.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Comment)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = true;
				ListItem.sortField = SortField.Comment;
            }
            else
            if (e.Column == columnHeaderElevation.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Elevation)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = true;
				ListItem.sortField = SortField.Elevation;
            }
            else
            if (e.Column == columnHeaderCoordinates.DisplayIndex)
            {
				if (ListItem.sortField == SortField.Coordinates)
					ListItem.sortAscending = !ListItem.sortAscending;
				else
					ListItem.sortAscending = true;
				ListItem.sortField = SortField.Coordinates;
			}
			else
			{
				return; // we unsubscribed some sort columns and need return here
			}
			SortItems();
			SetData();
		}
	}
}
