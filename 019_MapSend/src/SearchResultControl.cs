/*
 * Shows search results in three tabbed list views: addresses, map POIs and the user's own objects
 * (caches, routes, tracks, waypoints, user POIs). UpdateList pulls the found lists from the
 * SearchManager, clears the affected lists and refills them, then picks a tab. A click or Enter on
 * an item, or "show on map" in the context menu, moves the shared map view to the item's geometry.
 * Dragging an item starts a copy drag-drop of its Tag. The context menu records the item under the
 * cursor in selectedItem, and the menu's click handlers convert that item into a waypoint or
 * contact through modal dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Contacts;
using MapSend.Search;
using MapSend.Utils;

namespace MapSend
{
	/// <summary>
	/// Each list item's Tag holds the result object it shows. The click, drag, tooltip and
	/// context-menu handlers all read the result back from Tag rather than from the item text.
	/// </summary>
	public class SearchResultControl : UserControl
	{
		/// <summary>
		/// Supplies the icon lists, balloons, user objects manager and map engine that fill and act
		/// on the lists.
		/// </summary>
		private MapSendContext context;
		/// <summary>
		/// The map that item clicks navigate and whose pointer marker this control moves or
		/// invalidates.
		/// </summary>
		private MainMapView mainMap;
		/// <summary>
		/// Source of the found results and state/category names read by UpdateList, and target of
		/// focus requests from tab clicks.
		/// </summary>
		private SearchManager manager;

		/// <summary>
		/// These five groups are built once in the constructor and never removed, because
		/// ClearUserData clears items only; SetUserData just rewrites their headers.
		/// </summary>
		private ListViewGroup groupCaches;
		private ListViewGroup groupRoutes;
		private ListViewGroup groupTracks;
		private ListViewGroup groupWaypoints;
		private ListViewGroup groupUserPOIs;

		/// <summary>
		/// Hover tip for the POI and user-data lists; it is passed an empty point and a null item
		/// whenever the pointer leaves, a button goes down or a key is previewed.
		/// </summary>
		private SearchResultsTip resultsTip;

		/// <summary>
		/// Item under the cursor when the context menu last opened; the menu click handlers act on
		/// it instead of the list selection.
		/// </summary>
		private ListViewItem selectedItem;

		/// <summary>
		/// Screen position at which the tip was last updated, shared by both hover lists to apply
		/// the 12-pixel movement threshold.
		/// </summary>
		private Point mousePosition = new Point(0, 0);
		
		public SearchResultControl(MapSendContext context, MainMapView map, SearchManager manager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			groupCaches = new ListViewGroup(Properties.Resources.stringUDSGeocaches);
			groupRoutes = new ListViewGroup(Properties.Resources.stringUDSRoutes);
			groupTracks = new ListViewGroup(Properties.Resources.stringUDSTracks);
			groupWaypoints = new ListViewGroup(Properties.Resources.stringUDSWaypoints);
			groupUserPOIs = new ListViewGroup(Properties.Resources.stringUDSUserPOIs);

			groupCaches.Name = "groupCaches";
			groupRoutes.Name = "groupRoutes";
			groupTracks.Name = "groupTracks";
			groupWaypoints.Name = "groupWaypoints";
			groupUserPOIs.Name = "groupUserPOIs";

			// The user-data list gets its fixed groups here; the address and POI lists get theirs
			// per search in SetAddresses and SetPOIs.
			this.listViewUserData.Groups.AddRange(new ListViewGroup[] { groupCaches, groupRoutes, groupTracks, groupWaypoints, groupUserPOIs });

			this.context = context;
			this.mainMap = map;
			this.manager = manager;

			listViewAddresses.SmallImageList = context.CommonIconsListSmall.ImageList;
			listViewUserData.SmallImageList = context.CommonIconsListSmall.ImageList;
			// POI icon indices from GetPOIIconImageIndex refer to whichever list is active here,
			// so the same skin test picks both; OnMapSkinChanged repeats it when the skin changes.
			listViewPOIs.SmallImageList = MapEngine.MapView2.IsMapSkinActive() ? 
				context.CommonIconsListWithSkin.ImageList : 
				context.CommonIconsListSmall.ImageList;

			this.listViewAddresses.ContextMenuStrip = this.contextMenuStrip;
			this.listViewPOIs.ContextMenuStrip = this.contextMenuStrip;
			this.listViewUserData.ContextMenuStrip = this.contextMenuStrip;

			resultsTip = new SearchResultsTip(mainMap, context.CommonIconsList, context.UserObjectsManager);

			// Keeps the POI list's image list matched to the current skin after construction.
			context.MapSkinChanged += new EventHandler(OnMapSkinChanged);
		}

		public void Clear()
		{
			ClearAddresses();
			ClearPOIs();
			ClearUserData();

			// The map view is only touched while it is not disposed; the lists are cleared in
			// either case.
			if (mainMap.IsDisposed == false)
			{
				// Only a valid pointer is reset, so an already cleared pointer does not cause a
				// redraw.
				if (mainMap.MapView.Pointer.Position.IsValid() == true)
				{
					mainMap.MapView.Pointer.Position = MPoint.Invalid;
					mainMap.MapView.DrawMap(true);
				}
			}
		}

		public void SetSearchingStatus()
		{
			// Each header is written only if the column exists, so this can run before any column
			// is present without an index error.
			if (listViewAddresses.Columns.Count > 0)
				listViewAddresses.Columns[0].Text = Properties.Resources.stringSearchSearching;
			if (listViewPOIs.Columns.Count > 0)
				listViewPOIs.Columns[0].Text = Properties.Resources.stringSearchSearching;
			if (listViewUserData.Columns.Count > 0)
				listViewUserData.Columns[0].Text = Properties.Resources.stringSearchSearching;
		}

		/// <summary>
		/// Builds one group per state name, with key and header both set to that name. It then adds
		/// each non-null address whose category name matches a group key. For example, with states
		/// "A","B" and three addresses in categories A, B and C, the C one finds no group and is
		/// skipped, and the header becomes "&lt;Addresses&gt; (2)". Groups are only added, so
		/// ClearAddresses must run first or repeated searches duplicate them.
		/// </summary>
		private void SetAddresses(ArrayList states, List<MapObjectInfoBase> addresses)
		{
			listViewAddresses.BeginUpdate();

			string header;
			foreach (object state in states)
			{ 
				// Each state entry is cast to string; a non-string entry throws here.
				header = (string)state;
				listViewAddresses.Groups.Add(new ListViewGroup(header, header));
			}

			uint totalFound = 0;

			for (int i = 0; i < addresses.Count; i++)
			{
				if (addresses[i] != null)
				{
					ListViewItem newItem = new ListViewItem(addresses[i].GetObjectName());
					newItem.Tag = addresses[i];
					// Every address gets the same "House" contact icon, whatever its kind.
					newItem.ImageIndex = context.CommonIconsListSmall.GetIconIndex(UserDataType.AddressBookContact, "House");
					// The string indexer looks the group up by key and yields null when no group
					// has that key, which the next check uses to drop the item.
					newItem.Group = listViewAddresses.Groups[addresses[i].GetCategoryName()];

					if (newItem.Group != null)
					{
						listViewAddresses.Items.Add(newItem);
						++totalFound;
					}
				}
			}

			string groupName = Properties.Resources.stringSearchAddresses + " (" + totalFound.ToString() + ")";
			listViewAddresses.Columns[0].Text = groupName;
			tabAddresses.Text = groupName;
			
			listViewAddresses.EndUpdate();
		}

		/// <summary>
		/// With a map skin, the mnemonic ID names the icon, and uint.MaxValue means there is none,
		/// so a name derived from the POI's group is used instead. A miss (-1) in the skin list
		/// falls back to "Default POI". Without a skin, the icon ID is turned into a name by the
		/// map engine, and a null or empty name becomes "Default POI". That lookup result is
		/// returned without the -1 retry.
		/// </summary>
		private int GetPOIIconImageIndex(CommonMapObjectInfo poiHolder)
		{
			bool bMapSkin = MapEngine.MapView2.IsMapSkinActive();
		
			if (bMapSkin == true)
			{
				uint uiMnemonicID = poiHolder.GetMnemonicID();
				int nImageIndex;
				if (uiMnemonicID == uint.MaxValue)
				{
					string sIconName;
					
					sIconName = Utils.Common.GetPOIIconNameByGroup(poiHolder.GetGroupName());
					nImageIndex = context.CommonIconsListWithSkin.GetIconIndex(UserDataType.MapPOI, sIconName);
				}
				else
				{
					nImageIndex = context.CommonIconsListWithSkin.GetIconIndex(UserDataType.MapPOI, uiMnemonicID.ToString());
				}

				if (nImageIndex == -1)
				{
					nImageIndex = context.CommonIconsListWithSkin.GetIconIndex(UserDataType.MapPOI, "Default POI");
				}
				
				return nImageIndex;
			}
			else
			{
				uint uiIconId = poiHolder.GetIconID();
				string strIconName;
				if (uiIconId == uint.MaxValue)
				{
					strIconName = Utils.Common.GetPOIIconNameByGroup(poiHolder.GetGroupName());
				}
				else
				{
					strIconName = context.MapEngine.GetIconName((int)uiIconId);
					if (strIconName == null || strIconName == "")
					{
						strIconName = "Default POI";
					}
				}
				return context.CommonIconsListSmall.GetIconIndex(UserDataType.MapPOI, strIconName);
			}
		}
		
		/// <summary>
		/// Same flow as SetAddresses, but underscores become spaces in both the group keys and each
		/// item's category, so they still match. For example, category "Gas_Station" builds key
		/// "Gas Station" and the item lookup uses "Gas Station" too. Items with no matching group
		/// are skipped and are not counted.
		/// </summary>
		private void SetPOIs(ArrayList categories, List<CommonMapObjectInfo> pois)
		{
			listViewPOIs.BeginUpdate();

			string group;
			foreach (object name in categories)
			{ 
				group = (string)name;
				group = group.Replace('_', ' ');
				listViewPOIs.Groups.Add(new ListViewGroup(group, group));
			}

			uint totalFound = 0;

			for (int i = 0; i < pois.Count; i++)
			{
				if (pois[i] != null)
				{
					string poiName = pois[i].GetObjectName().Trim();
					// A name that is blank after trimming is shown as the bracketed "unnamed"
					// resource text, so the row is not empty.
					if (poiName == "")
						poiName = "[" + Properties.Resources.stringCommonUnnamed + "]";

					ListViewItem newItem = new ListViewItem(poiName);
					newItem.Tag = pois[i];
					newItem.ImageIndex = GetPOIIconImageIndex(pois[i]);

					string sCategoryName = pois[i].GetCategoryName();
					sCategoryName = sCategoryName.Replace('_', ' ');

					newItem.Group = listViewPOIs.Groups[sCategoryName];
					if (newItem.Group != null)
					{
						listViewPOIs.Items.Add(newItem);
						++totalFound;
					}
				}
			}

			string groupName = Properties.Resources.stringPOIPOIs + " (" + totalFound.ToString() + ")";
			listViewPOIs.Columns[0].Text = groupName;
			tabPOIs.Text = groupName;
			
			listViewPOIs.EndUpdate();
		}

		/// <summary>
		/// Appends every entry of foundData to the fixed group for type, with no null check. The
		/// type must be one of the five handled cases; any other leaves group null, and the header
		/// line throws.
		/// </summary>
		private void SetUserData(UserDataType type, List<MapSend.Utils.UserObjectHolder> foundData)
		{
			listViewUserData.BeginUpdate();

			//define and set necessary style group
			ListViewGroup group = null;
			switch (type)
			{
				case UserDataType.Geocache:
					group = groupCaches;
					break;

				case UserDataType.Route:
					group = groupRoutes;
					break;

				case UserDataType.Track:
					group = groupTracks;
					break;

				case UserDataType.Waypoint:
					group = groupWaypoints;
					break;

				case UserDataType.UserPOI:
					group = groupUserPOIs;
					break;
			}

			// The header counts all entries passed in; for example, 3 routes give "<route group
			// name> (3)".
			group.Header = Grouping.GetGroupName(type) + " (" + foundData.Count.ToString() + ")";

			for (int i = 0; i < foundData.Count; i++)
			{
				ListViewItem item = new ListViewItem(foundData[i].NameUI, group);

				// The icon key is the object's symbol name as resolved through the user objects
				// manager.
				item.ImageIndex = context.CommonIconsListSmall.GetIconIndex(type, foundData[i].SymbolName(context.UserObjectsManager));

				item.Tag = foundData[i];

				listViewUserData.Items.Add(item);
			}

			listViewUserData.EndUpdate();
		}

		/// <summary>
		/// Each search type clears only the lists it refills, so results of other types stay on
		/// screen. EST_CACHE clears all user data but refills only caches. EST_USER_DATA refills
		/// all five user types, in a different order from EST_ALL. Any other value changes no list,
		/// but SelectTab still runs.
		/// </summary>
		public void UpdateList(SearchManager.ESearchType searchType)
		{
			switch (searchType)
			{
				case SearchManager.ESearchType.EST_ALL:
					ClearAddresses();
					ClearPOIs();
					ClearUserData();

					SetAddresses(manager.StatesNames, manager.FoundAddresses);
					SetPOIs(manager.POICategoriesNames, manager.FoundPOIs);
					SetUserData(UserDataType.Geocache, manager.FoundCaches);
					SetUserData(UserDataType.Route, manager.FoundRoutes);
					SetUserData(UserDataType.Track, manager.FoundTracks);
					SetUserData(UserDataType.Waypoint, manager.FoundWaypoints);
					SetUserData(UserDataType.UserPOI, manager.FoundUserPOIs);
					break;

				case SearchManager.ESearchType.EST_POI:
					ClearPOIs();
					SetPOIs(manager.POICategoriesNames, manager.FoundPOIs);
					break;

				case SearchManager.ESearchType.EST_ADDRESS:
					ClearAddresses();
					SetAddresses(manager.StatesNames, manager.FoundAddresses);
					break;

				case SearchManager.ESearchType.EST_CACHE:
					ClearUserData();
					SetUserData(UserDataType.Geocache, manager.FoundCaches);
					break;

				case SearchManager.ESearchType.EST_USER_DATA:
					ClearUserData();
					SetUserData(UserDataType.Geocache, manager.FoundCaches);
					SetUserData(UserDataType.Waypoint, manager.FoundWaypoints);
					SetUserData(UserDataType.UserPOI, manager.FoundUserPOIs);
					SetUserData(UserDataType.Route, manager.FoundRoutes);
					SetUserData(UserDataType.Track, manager.FoundTracks);
					break;
			}

			// The journal total sums all five manager lists, even when only caches were refilled.
			// For example, 2 caches and 4 tracks give "<Journal> (6)" after an EST_CACHE search,
			// although only the 2 caches are listed.
			if (searchType == SearchManager.ESearchType.EST_ALL || searchType == SearchManager.ESearchType.EST_CACHE || searchType == SearchManager.ESearchType.EST_USER_DATA)
			{
				int totalItemsNumber = manager.FoundCaches.Count + manager.FoundRoutes.Count + manager.FoundTracks.Count + manager.FoundWaypoints.Count + manager.FoundUserPOIs.Count;
				string groupName = Properties.Resources.stringCommonJournal + " (" + totalItemsNumber.ToString() + ")";
				listViewUserData.Columns[0].Text = groupName;
				tabUserData.Text = groupName;
			}

			SelectTab(searchType);
		}

		/// <summary>
		/// A tab that already shows items keeps focus. Otherwise the first non-empty list wins, in
		/// the order addresses, POIs, user data. If all three are empty, the tab matching the
		/// search type is chosen. For example, with POIs selected but empty, no addresses and 4
		/// user items, the user-data tab is selected.
		/// </summary>
		private void SelectTab(SearchManager.ESearchType searchType)
		{
			if (ReferenceEquals(tabResults.SelectedTab, tabAddresses) && listViewAddresses.Items.Count > 0)
				return;
			
			if (ReferenceEquals(tabResults.SelectedTab, tabPOIs) && listViewPOIs.Items.Count > 0)
				return;

			if (ReferenceEquals(tabResults.SelectedTab, tabUserData) && listViewUserData.Items.Count > 0)
				return;

			if (listViewAddresses.Items.Count > 0)
			{
				tabResults.SelectedTab = tabAddresses;
				return;
			}

			if (listViewPOIs.Items.Count > 0)
			{
				tabResults.SelectedTab = tabPOIs;
				return;
			}

			if (listViewUserData.Items.Count > 0)
			{
				tabResults.SelectedTab = tabUserData;
				return;
			}

			switch (searchType)
			{
				case SearchManager.ESearchType.EST_ALL:
				case SearchManager.ESearchType.EST_ADDRESS:
					tabResults.SelectedTab = tabAddresses;
					break;

				case SearchManager.ESearchType.EST_POI:
					tabResults.SelectedTab = tabPOIs;
					break;

				case SearchManager.ESearchType.EST_CACHE:
				case SearchManager.ESearchType.EST_USER_DATA:
					tabResults.SelectedTab = tabUserData;
					break;
			}
		}

		/// <summary>
		/// Groups are removed too because SetAddresses recreates them from the current state names.
		/// </summary>
		private void ClearAddresses()
		{
			listViewAddresses.BeginUpdate();
			listViewAddresses.Items.Clear();
			listViewAddresses.Groups.Clear();
			if (listViewAddresses.Columns.Count > 0)
				listViewAddresses.Columns[0].Text = Properties.Resources.stringSearchAddresses + ": " + Properties.Resources.stringSearchNoData;
			listViewAddresses.EndUpdate();

			tabAddresses.Text = Properties.Resources.stringSearchAddresses + " (0)";
		}

		private void ClearPOIs()
		{
			listViewPOIs.BeginUpdate();
			listViewPOIs.Items.Clear();
			listViewPOIs.Groups.Clear();
			if (listViewPOIs.Columns.Count > 0)
				listViewPOIs.Columns[0].Text = Properties.Resources.stringPOIPOIs + ": " + Properties.Resources.stringSearchNoData;
			listViewPOIs.EndUpdate();

			tabPOIs.Text = Properties.Resources.stringPOIPOIs + " (0)";
		}

		/// <summary>
		/// Unlike the other two lists, groups are kept here; they are the fixed groups created in
		/// the constructor.
		/// </summary>
		private void ClearUserData()
		{
			listViewUserData.BeginUpdate();
			listViewUserData.Items.Clear();
			if (listViewUserData.Columns.Count > 0)
				listViewUserData.Columns[0].Text = Properties.Resources.stringCommonJournal + ": "+ Properties.Resources.stringSearchNoData;
			listViewUserData.EndUpdate();

			tabUserData.Text = Properties.Resources.stringCommonJournal + " (0)";
		}

		/// <summary>
		/// GetGeometry fills both a point and a bounding rectangle. A rectangle with zero width and
		/// height is treated as a single spot: a balloon is added for a clone of the object, and
		/// the map goes to the point at scale 500. Common non-POI objects instead use three times
		/// their visibility scale; addresses that are not CommonMapObjectInfo keep 500. Any other
		/// object has its rectangle adjusted as below, and the map goes to it.
		/// </summary>
		private void ProcessMapObjectClick(MapObjectInfoBase mapObjHolder)
		{
			MPoint point = new MPoint();
			MWorldRect worldRect = new MWorldRect();
			mapObjHolder.GetGeometry(ref point, ref worldRect);

			if (worldRect.x0 == worldRect.x1 && worldRect.y0 == worldRect.y1)
			{
				context.Balloons.AddBalloon(mapObjHolder.Clone());

				double scale = 500d;
				CommonMapObjectInfo cmoi = mapObjHolder as CommonMapObjectInfo;
				if (cmoi != null && cmoi.IsPOIObj() == false)
				{
					scale = 3 * mainMap.MapView.CalculateObjectVisScale(cmoi);
				}
				
				mainMap.GoTo(point, scale);
				return;
			}

			// Check the bounding box for straddle over the 180th meridian
			if (worldRect.x0 < -177 && worldRect.x1 > 177 && !(worldRect.y1 > 85))
			{
				// Only boxes with x0 below -177, x1 above 177 and y1 at most 85 reach here. One
				// side is moved by the top edge: y1 > 10 sets x0 = 176, -25 < y1 <= 10 sets x1 =
				// -60, else x0 = 15. For example, y1 = 40 and x = -179..179 becomes 176..179.
				if (worldRect.y1 > 10)
					worldRect.x0 = 176;
				else if (worldRect.y1 > -25)
					worldRect.x1 = -60;
				else
					worldRect.x0 = 15;
			}

			// Point shapes get the pointer marker at their point; other shapes clear the pointer
			// and redraw at once before GoTo.
			if (mapObjHolder.ShapeType == EObjectShapeType.Point)
			{
				mainMap.MapView.Pointer.Position = point;
			}
			else
			{
				mainMap.MapView.Pointer.Position = MPoint.Invalid;
				mainMap.MapView.DrawMap(true);
			}

			mainMap.GoTo(worldRect);
		}

		/// <summary>
		/// Single-spot types go to their position at scale 500. Routes and tracks go to their
		/// rectangle only when it is valid. Any other type moves only the pointer. The pointer is
		/// assigned both before and after GoTo.
		/// </summary>
		private void ProcessUserObjectClick(UserObjectHolder userObjHolder)
		{
			mainMap.MapView.Pointer.Position = userObjHolder.Position;

			switch (userObjHolder.Type)
			{
				case UserDataType.Waypoint:
				case UserDataType.Geocache:
				case UserDataType.UserPOI:
					mainMap.GoTo(userObjHolder.Position, 500d);
					break;

				case UserDataType.Route:
				case UserDataType.Track:
					if (userObjHolder.WorldRect.IsValid())
						mainMap.GoTo(userObjHolder.WorldRect);
					break;
			}

			mainMap.MapView.Pointer.Position = userObjHolder.Position;
		}

		private void OnAddressClick()
		{
			// MultiSelect is off, so index 0 is the only selected item.
			if (listViewAddresses.SelectedItems.Count > 0)
			{
				MapObjectInfoBase mapObjHolder = listViewAddresses.SelectedItems[0].Tag as MapObjectInfoBase;
				if (mapObjHolder != null)
				{
					ProcessMapObjectClick(mapObjHolder);
					return;
				}
			}
		}

		private void listViewAddresses_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				OnAddressClick();
			}
		}

		private void listViewAddresses_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Any key press resets the tip; only Enter goes on to act like a left click.
			resultsTip.MouseMoved(new Point(0, 0), null);

			if (e.KeyCode == Keys.Enter)
			{
				OnAddressClick();
			}
		}

		private void OnPOIClick()
		{
			if (listViewPOIs.SelectedItems.Count > 0)
			{
				CommonMapObjectInfo mapObjHolder = listViewPOIs.SelectedItems[0].Tag as CommonMapObjectInfo;
				if (mapObjHolder != null)
				{
					ProcessMapObjectClick(mapObjHolder);
					return;
				}
			}
		}

		private void listViewPOIs_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				OnPOIClick();
			}
		}

		private void listViewPOIs_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			resultsTip.MouseMoved(new Point(0, 0), null);

			if (e.KeyCode == Keys.Enter)
			{
				OnPOIClick();
			}
		}

		private void OnUserDataClick()
		{
			if (this.listViewUserData.SelectedItems.Count > 0)
			{
				UserObjectHolder userDataHolder = listViewUserData.SelectedItems[0].Tag as UserObjectHolder;
				if (userDataHolder != null)
				{
					this.ProcessUserObjectClick(userDataHolder);
					return;
				}
			}
		}

		private void listViewUserData_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				OnUserDataClick();
			}
		}

		private void listViewUserData_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			resultsTip.MouseMoved(new Point(0, 0), null);

			if (e.KeyCode == Keys.Enter)
			{
				OnUserDataClick();
			}
		}

		private void listViewPOIs_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Only items whose Tag has the expected result type start a drag; the Tag object
			// itself is the dragged data.
			ListViewItem item = e.Item as ListViewItem;
			if (item == null)
				return;

			CommonMapObjectInfo mapObjHolder = item.Tag as CommonMapObjectInfo;
			if (mapObjHolder != null)
				base.DoDragDrop(mapObjHolder, DragDropEffects.Copy);
		}

		private void listViewUserData_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ListViewItem item = e.Item as ListViewItem;
			if (item == null)
				return;

			UserObjectHolder userDataHolder = item.Tag as UserObjectHolder;
			if (userDataHolder != null)
				DoDragDrop(userDataHolder, DragDropEffects.Copy);
		}

		private void listViewAddresses_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ListViewItem item = e.Item as ListViewItem;
			if (item == null)
				return;

			AddressObjectInfo addressHolder = item.Tag as AddressObjectInfo;
			if (addressHolder != null)
				DoDragDrop(addressHolder, DragDropEffects.Copy);
		}

		private void listViewPOIs_MouseMove(object sender, MouseEventArgs e)
		{
			// Hover updates run only with no button held, so drags and clicks don't drive the tip.
			if (e.Button != MouseButtons.None)
				return;

			Point pt = Cursor.Position;
			// While the tip is visible, moves of under 12 pixels on both axes are ignored. From a
			// last point of (100,100), a move to (110,95) is skipped, while (113,100) updates the
			// tip and becomes the new reference.
			if (Math.Abs(mousePosition.X - pt.X) < 12 && Math.Abs(mousePosition.Y - pt.Y) < 12 && resultsTip.IsTooltipVisible)
				return;

			mousePosition = pt;

			ListViewItem currentItem = listViewPOIs.GetItemAt(e.X, e.Y);
			Point screenPoint = new Point(0, 0);
			screenPoint.X = e.X;
			screenPoint.Y = e.Y;
			// The tip gets screen coordinates, so the client point from the event is converted
			// here.
			screenPoint = listViewPOIs.PointToScreen(screenPoint);

			resultsTip.MouseMoved(screenPoint, currentItem);
		}

		private void listViewUserData_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.None)
				return;

			Point pt = Cursor.Position;
			if (Math.Abs(mousePosition.X - pt.X) < 12 && Math.Abs(mousePosition.Y - pt.Y) < 12 && resultsTip.IsTooltipVisible)
				return;

			mousePosition = pt;

			ListViewItem currentItem = listViewUserData.GetItemAt(e.X, e.Y);
			Point screenPoint = new Point(0, 0);
			screenPoint.X = e.X;
			screenPoint.Y = e.Y;
			screenPoint = listViewUserData.PointToScreen(screenPoint);

			resultsTip.MouseMoved(screenPoint, currentItem);
		}

		private void listViewPOIs_MouseLeave(object sender, System.EventArgs e)
		{
			resultsTip.MouseMoved(new Point(0, 0), null);
		}

		private void listViewUserData_MouseLeave(object sender, System.EventArgs e)
		{
			resultsTip.MouseMoved(new Point(0, 0), null);
		}

		private void listViewPOIs_MouseDown(object sender, MouseEventArgs e)
		{
			resultsTip.MouseMoved(new Point(0, 0), null);
		}

		private void listViewUserData_MouseDown(object sender, MouseEventArgs e)
		{
			resultsTip.MouseMoved(new Point(0, 0), null);
		}

		private void tabAddresses_Click(object sender, EventArgs e)
		{
			// Each tab click hands focus handling to the search manager.
			manager.SetAppropriateFocus();
		}

		private void tabPOIs_Click(object sender, EventArgs e)
		{
			manager.SetAppropriateFocus();
		}

		private void tabUserData_Click(object sender, EventArgs e)
		{
			manager.SetAppropriateFocus();
		}

		/// <summary>
		/// One menu serves all three lists. It hit-tests the cursor against the list on the
		/// selected tab and cancels opening when no item is under it. For addresses and POIs, the
		/// waypoint and contact entries and the separator are shown; the waypoint entry is enabled
		/// only when the item's rectangle is a single spot. For user data, the contact entry stays
		/// hidden, and the waypoint entry and separator are hidden too.
		/// </summary>
		private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Point pt = Cursor.Position;
			bool isAddressesTabSelected = false;

			toolStripMenuItemConvertToContact.Visible = false;

			// The flag is assigned inside the condition; when the addresses tab is selected, the
			// POI comparison is skipped by short-circuiting.
			if ((isAddressesTabSelected = ReferenceEquals(tabResults.SelectedTab, tabAddresses)) || ReferenceEquals(tabResults.SelectedTab, tabPOIs))
			{
				ListViewHitTestInfo hitTest = isAddressesTabSelected ? listViewAddresses.HitTest(listViewAddresses.PointToClient(pt)) : listViewPOIs.HitTest(listViewPOIs.PointToClient(pt));
				if (hitTest.Item == null)
				{
					e.Cancel = true;
				}
				else
				{
					convertToWaypointToolStripMenuItem.Visible = true;
					toolStripMenuItemConvertToContact.Visible = true;
					toolStripSeparator1.Visible = true;

					selectedItem = hitTest.Item;
					MapObjectInfoBase mapObj = selectedItem.Tag as MapObjectInfoBase;

					MPoint point = new MPoint();
					MWorldRect rect = new MWorldRect();
					mapObj.GetGeometry(ref point, ref rect);

					// Same single-spot test as ProcessMapObjectClick: zero width and zero height.
					if (rect.x0 == rect.x1 && rect.y0 == rect.y1)
						convertToWaypointToolStripMenuItem.Enabled = true;
					else	
						convertToWaypointToolStripMenuItem.Enabled = false;
				}
			}
			else if (ReferenceEquals(tabResults.SelectedTab, tabUserData))
			{
				ListViewHitTestInfo hitTest = listViewUserData.HitTest(listViewUserData.PointToClient(pt));
				if (hitTest.Item == null)
				{
					e.Cancel = true;
				}
				else
				{
					selectedItem = hitTest.Item;
					convertToWaypointToolStripMenuItem.Visible = false;
					toolStripSeparator1.Visible = false;
				}
			}
		}

		/// <summary>
		/// Dispatches on the selected tab, using the item captured when the menu opened, to the
		/// same navigation as a click.
		/// </summary>
		private void showOnMapToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (selectedItem == null)
				return;

			if (ReferenceEquals(tabResults.SelectedTab, tabAddresses) || ReferenceEquals(tabResults.SelectedTab, tabPOIs))
			{
				MapObjectInfoBase mapObjHolder = selectedItem.Tag as MapObjectInfoBase;
				if (mapObjHolder != null)
				{
					ProcessMapObjectClick(mapObjHolder);
				}
			}
			else	
			{
				UserObjectHolder userDataHolder = selectedItem.Tag as UserObjectHolder;
				if (userDataHolder != null)
				{
					ProcessUserObjectClick(userDataHolder);
				}
			}
		}

		private void convertToWaypointToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (selectedItem == null)
				return;

			if (ReferenceEquals(tabResults.SelectedTab, tabAddresses) || ReferenceEquals(tabResults.SelectedTab, tabPOIs))
			{
				MapObjectInfoBase mapObjHolder = selectedItem.Tag as MapObjectInfoBase;
				if (mapObjHolder != null)
				{
					// The converter may return null, in which case nothing is shown; otherwise the
					// new waypoint is opened in a modal dialog owned by the main frame.
					UserObjectsBase.Waypoint wp = MapObjToUDSConvertor.MapObjToWpt(context.UserObjectsManager, mapObjHolder);
					if (wp == null)
						return;

					WaypointCreate wptDialog = new WaypointCreate(wp, context, false);
					wptDialog.ShowDialog(MainFrame2007.Instance);
				}
			}
		}

		private void toolStripMenuItemConvertToHomeAddress_Click(object sender, EventArgs e)
		{
			if (selectedItem == null)
				return;

			if (ReferenceEquals(tabResults.SelectedTab, tabAddresses) || ReferenceEquals(tabResults.SelectedTab, tabPOIs))
			{
				MapObjectInfoBase mapObjHolder = selectedItem.Tag as MapObjectInfoBase;
				if (mapObjHolder != null)
				{
					// The home and work handlers differ only in the flag passed here: true for
					// home, false for work.
					UserObjectsBase.Contact c = MapObjToUDSConvertor.MapObjToContact(context.UserObjectsManager, mapObjHolder, true);
					if (c == null)
						return;

					ContactCreate cDialog = new ContactCreate(context, c, ContactCreate.CreateMode.Create);
					cDialog.ShowDialog(MainFrame2007.Instance);
				}
			}
		}

		private void toolStripMenuItemConvertToWorkAddress_Click(object sender, EventArgs e)
		{
			if (selectedItem == null)
				return;

			if (ReferenceEquals(tabResults.SelectedTab, tabAddresses) || ReferenceEquals(tabResults.SelectedTab, tabPOIs))
			{
				MapObjectInfoBase mapObjHolder = selectedItem.Tag as MapObjectInfoBase;
				if (mapObjHolder != null)
				{
					UserObjectsBase.Contact c = MapObjToUDSConvertor.MapObjToContact(context.UserObjectsManager, mapObjHolder, false);
					if (c == null)
						return;

					ContactCreate cDialog = new ContactCreate(context, c, ContactCreate.CreateMode.Create);
					cDialog.ShowDialog(MainFrame2007.Instance);
				}
			}
		}

		private void OnMapSkinChanged(Object sender, EventArgs e)
		{
			// Items keep the ImageIndex computed against the list active when they were added,
			// until SetPOIs refills them.
			listViewPOIs.SmallImageList = MapView2.IsMapSkinActive() ? context.CommonIconsListWithSkin.ImageList : context.CommonIconsListSmall.ImageList;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is the container that the tab items and context menu were created with in
			// InitializeComponent, so disposing it disposes them.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private DevComponents.Editors.ComboItem comboItemType;
		private DevComponents.Editors.ComboItem comboItemByType;
		private DevComponents.DotNetBar.PanelEx panelExHeader;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private ListView listViewAddresses;
		private ColumnHeader columnHeaderItem;
		private DevComponents.DotNetBar.TabControl tabResults;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
		private DevComponents.DotNetBar.TabItem tabAddresses;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
		private DevComponents.DotNetBar.TabItem tabUserData;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
		private DevComponents.DotNetBar.TabItem tabPOIs;
		private ListView listViewUserData;
		private ColumnHeader columnUserDataItem;
		private ListView listViewPOIs;
		private ColumnHeader columnPOIItem;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem showOnMapToolStripMenuItem;
		private ToolStripMenuItem convertToWaypointToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItemConvertToContact;
		private ToolStripMenuItem toolStripMenuItemConvertToHomeAddress;
		private ToolStripMenuItem toolStripMenuItemConvertToWorkAddress;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchResultControl));
			this.comboItemType = new DevComponents.Editors.ComboItem();
			this.comboItemByType = new DevComponents.Editors.ComboItem();
			this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.tabResults = new DevComponents.DotNetBar.TabControl();
			this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
			this.listViewAddresses = new ListView();
			this.columnHeaderItem = new ColumnHeader();
			this.tabAddresses = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
			this.listViewUserData = new ListView();
			this.columnUserDataItem = new ColumnHeader();
			this.tabUserData = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
			this.listViewPOIs = new ListView();
			this.columnPOIItem = new ColumnHeader();
			this.tabPOIs = new DevComponents.DotNetBar.TabItem(this.components);
			this.contextMenuStrip = new ContextMenuStrip(this.components);
			this.showOnMapToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.convertToWaypointToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItemConvertToContact = new ToolStripMenuItem();
			this.toolStripMenuItemConvertToHomeAddress = new ToolStripMenuItem();
			this.toolStripMenuItemConvertToWorkAddress = new ToolStripMenuItem();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabResults)).BeginInit();
			this.tabResults.SuspendLayout();
			this.tabControlPanel1.SuspendLayout();
			this.tabControlPanel3.SuspendLayout();
			this.tabControlPanel2.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboItemType
			// 
			resources.ApplyResources(this.comboItemType, "comboItemType");
			// 
			// comboItemByType
			// 
			resources.ApplyResources(this.comboItemByType, "comboItemByType");
			// 
			// panelExHeader
			// 
			this.panelExHeader.CanvasColor = SystemColors.Control;
			this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			resources.ApplyResources(this.panelExHeader, "panelExHeader");
			this.panelExHeader.Name = "panelExHeader";
			this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelExHeader.Style.GradientAngle = 90;
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx1.Controls.Add(this.tabResults);
			this.panelEx1.Controls.Add(this.panelExHeader);
			resources.ApplyResources(this.panelEx1, "panelEx1");
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Style.Alignment = StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			// 
			// tabResults
			// 
			this.tabResults.BackColor = Color.Transparent;
			this.tabResults.CanReorderTabs = false;
			this.tabResults.Controls.Add(this.tabControlPanel1);
			this.tabResults.Controls.Add(this.tabControlPanel3);
			this.tabResults.Controls.Add(this.tabControlPanel2);
			resources.ApplyResources(this.tabResults, "tabResults");
			this.tabResults.Name = "tabResults";
			this.tabResults.SelectedTabFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.tabResults.SelectedTabIndex = 0;
			this.tabResults.Style = DevComponents.DotNetBar.eTabStripStyle.RoundHeader;
			this.tabResults.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
			this.tabResults.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			this.tabResults.Tabs.Add(this.tabAddresses);
			this.tabResults.Tabs.Add(this.tabPOIs);
			this.tabResults.Tabs.Add(this.tabUserData);
			// 
			// tabControlPanel1
			// 
			this.tabControlPanel1.Controls.Add(this.listViewAddresses);
			resources.ApplyResources(this.tabControlPanel1, "tabControlPanel1");
			this.tabControlPanel1.Name = "tabControlPanel1";
			this.tabControlPanel1.Style.BackColor1.Color = Color.FromArgb(246, 245, 244);
			this.tabControlPanel1.Style.BackColor2.Color = Color.FromArgb(251, 251, 251);
			this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Top;
			this.tabControlPanel1.Style.GradientAngle = -90;
			this.tabControlPanel1.TabItem = this.tabAddresses;
			// 
			// listViewAddresses
			// 
			this.listViewAddresses.Activation = ItemActivation.OneClick;
			this.listViewAddresses.Columns.AddRange(new ColumnHeader[] { this.columnHeaderItem });
			resources.ApplyResources(this.listViewAddresses, "listViewAddresses");
			this.listViewAddresses.ForeColor = Color.Blue;
			this.listViewAddresses.FullRowSelect = true;
			this.listViewAddresses.HeaderStyle = ColumnHeaderStyle.None;
			this.listViewAddresses.MultiSelect = false;
			this.listViewAddresses.Name = "listViewAddresses";
			this.listViewAddresses.UseCompatibleStateImageBehavior = false;
			this.listViewAddresses.View = View.Details;
			this.listViewAddresses.MouseClick += new MouseEventHandler(this.listViewAddresses_MouseClick);
			this.listViewAddresses.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listViewAddresses_PreviewKeyDown);
			this.listViewAddresses.ItemDrag += new ItemDragEventHandler(this.listViewAddresses_ItemDrag);
			// 
			// columnHeaderItem
			// 
			resources.ApplyResources(this.columnHeaderItem, "columnHeaderItem");
			// 
			// tabAddresses
			// 
			this.tabAddresses.AttachedControl = this.tabControlPanel1;
			this.tabAddresses.Name = "tabAddresses";
			resources.ApplyResources(this.tabAddresses, "tabAddresses");
			this.tabAddresses.Click += new EventHandler(this.tabAddresses_Click);
			// 
			// tabControlPanel3
			// 
			this.tabControlPanel3.Controls.Add(this.listViewUserData);
			resources.ApplyResources(this.tabControlPanel3, "tabControlPanel3");
			this.tabControlPanel3.Name = "tabControlPanel3";
			this.tabControlPanel3.Style.BackColor1.Color = Color.FromArgb(246, 245, 244);
			this.tabControlPanel3.Style.BackColor2.Color = Color.FromArgb(251, 251, 251);
			this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel3.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Top;
			this.tabControlPanel3.Style.GradientAngle = -90;
			this.tabControlPanel3.TabItem = this.tabUserData;
			// 
			// listViewUserData
			// 
			this.listViewUserData.Activation = ItemActivation.OneClick;
			this.listViewUserData.Columns.AddRange(new ColumnHeader[] { this.columnUserDataItem });
			resources.ApplyResources(this.listViewUserData, "listViewUserData");
			this.listViewUserData.ForeColor = Color.Blue;
			this.listViewUserData.FullRowSelect = true;
			this.listViewUserData.HeaderStyle = ColumnHeaderStyle.None;
			this.listViewUserData.HideSelection = false;
			this.listViewUserData.MultiSelect = false;
			this.listViewUserData.Name = "listViewUserData";
			this.listViewUserData.UseCompatibleStateImageBehavior = false;
			this.listViewUserData.View = View.Details;
			this.listViewUserData.MouseClick += new MouseEventHandler(this.listViewUserData_MouseClick);
			this.listViewUserData.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listViewUserData_PreviewKeyDown);
			this.listViewUserData.MouseMove += new MouseEventHandler(this.listViewUserData_MouseMove);
			this.listViewUserData.MouseDown += new MouseEventHandler(this.listViewUserData_MouseDown);
			this.listViewUserData.ItemDrag += new ItemDragEventHandler(this.listViewUserData_ItemDrag);
			this.listViewUserData.MouseLeave += new EventHandler(this.listViewUserData_MouseLeave);
			// 
			// columnUserDataItem
			// 
			resources.ApplyResources(this.columnUserDataItem, "columnUserDataItem");
			// 
			// tabUserData
			// 
			this.tabUserData.AttachedControl = this.tabControlPanel3;
			this.tabUserData.Name = "tabUserData";
			resources.ApplyResources(this.tabUserData, "tabUserData");
			this.tabUserData.Click += new EventHandler(this.tabUserData_Click);
			// 
			// tabControlPanel2
			// 
			this.tabControlPanel2.Controls.Add(this.listViewPOIs);
			resources.ApplyResources(this.tabControlPanel2, "tabControlPanel2");
			this.tabControlPanel2.Name = "tabControlPanel2";
			this.tabControlPanel2.Style.BackColor1.Color = Color.FromArgb(246, 245, 244);
			this.tabControlPanel2.Style.BackColor2.Color = Color.FromArgb(251, 251, 251);
			this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel2.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Top;
			this.tabControlPanel2.Style.GradientAngle = -90;
			this.tabControlPanel2.TabItem = this.tabPOIs;
			// 
			// listViewPOIs
			// 
			this.listViewPOIs.Activation = ItemActivation.OneClick;
			this.listViewPOIs.Columns.AddRange(new ColumnHeader[] { this.columnPOIItem });
			resources.ApplyResources(this.listViewPOIs, "listViewPOIs");
			this.listViewPOIs.ForeColor = Color.Blue;
			this.listViewPOIs.FullRowSelect = true;
			this.listViewPOIs.HeaderStyle = ColumnHeaderStyle.None;
			this.listViewPOIs.HideSelection = false;
			this.listViewPOIs.MultiSelect = false;
			this.listViewPOIs.Name = "listViewPOIs";
			this.listViewPOIs.UseCompatibleStateImageBehavior = false;
			this.listViewPOIs.View = View.Details;
			this.listViewPOIs.MouseClick += new MouseEventHandler(this.listViewPOIs_MouseClick);
			this.listViewPOIs.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listViewPOIs_PreviewKeyDown);
			this.listViewPOIs.MouseMove += new MouseEventHandler(this.listViewPOIs_MouseMove);
			this.listViewPOIs.MouseDown += new MouseEventHandler(this.listViewPOIs_MouseDown);
			this.listViewPOIs.ItemDrag += new ItemDragEventHandler(this.listViewPOIs_ItemDrag);
			this.listViewPOIs.MouseLeave += new EventHandler(this.listViewPOIs_MouseLeave);
			// 
			// columnPOIItem
			// 
			resources.ApplyResources(this.columnPOIItem, "columnPOIItem");
			// 
			// tabPOIs
			// 
			this.tabPOIs.AttachedControl = this.tabControlPanel2;
			this.tabPOIs.Name = "tabPOIs";
			resources.ApplyResources(this.tabPOIs, "tabPOIs");
			this.tabPOIs.Click += new EventHandler(this.tabPOIs_Click);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				this.showOnMapToolStripMenuItem,
				this.toolStripSeparator1,
				this.convertToWaypointToolStripMenuItem,
				this.toolStripMenuItemConvertToContact});
			this.contextMenuStrip.Name = "contextMenuStripAddresses";
			resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
			this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
			// 
			// showOnMapToolStripMenuItem
			// 
			this.showOnMapToolStripMenuItem.Name = "showOnMapToolStripMenuItem";
			resources.ApplyResources(this.showOnMapToolStripMenuItem, "showOnMapToolStripMenuItem");
			this.showOnMapToolStripMenuItem.Click += new EventHandler(this.showOnMapToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// convertToWaypointToolStripMenuItem
			// 
			this.convertToWaypointToolStripMenuItem.Name = "convertToWaypointToolStripMenuItem";
			resources.ApplyResources(this.convertToWaypointToolStripMenuItem, "convertToWaypointToolStripMenuItem");
			this.convertToWaypointToolStripMenuItem.Click += new EventHandler(this.convertToWaypointToolStripMenuItem_Click);
			// 
			// toolStripMenuItemConvertToContact
			// 
			this.toolStripMenuItemConvertToContact.DropDownItems.AddRange(new ToolStripItem[] {
				this.toolStripMenuItemConvertToHomeAddress,
				this.toolStripMenuItemConvertToWorkAddress});
			this.toolStripMenuItemConvertToContact.Name = "toolStripMenuItemConvertToContact";
			resources.ApplyResources(this.toolStripMenuItemConvertToContact, "toolStripMenuItemConvertToContact");
			// 
			// toolStripMenuItemConvertToHomeAddress
			// 
			this.toolStripMenuItemConvertToHomeAddress.Name = "toolStripMenuItemConvertToHomeAddress";
			resources.ApplyResources(this.toolStripMenuItemConvertToHomeAddress, "toolStripMenuItemConvertToHomeAddress");
			this.toolStripMenuItemConvertToHomeAddress.Click += new EventHandler(this.toolStripMenuItemConvertToHomeAddress_Click);
			// 
			// toolStripMenuItemConvertToWorkAddress
			// 
			this.toolStripMenuItemConvertToWorkAddress.Name = "toolStripMenuItemConvertToWorkAddress";
			resources.ApplyResources(this.toolStripMenuItemConvertToWorkAddress, "toolStripMenuItemConvertToWorkAddress");
			this.toolStripMenuItemConvertToWorkAddress.Click += new EventHandler(this.toolStripMenuItemConvertToWorkAddress_Click);
			// 
			// SearchResultControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panelEx1);
			this.Name = "SearchResultControl";
			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabResults)).EndInit();
			this.tabResults.ResumeLayout(false);
			this.tabControlPanel1.ResumeLayout(false);
			this.tabControlPanel3.ResumeLayout(false);
			this.tabControlPanel2.ResumeLayout(false);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private enum ECurrentProcessType
		{
			EST_IDLE = 0,
			EST_ADDRESS_SEARCH = 1,
			EST_POI_SEARCH = 2,
		}
	}
}
