/*
 * Shows the address-book contacts from the context's user-object manager in a list, filtered by
 * the category combo and a name search and sorted by a clickable column, with a mini map beside it
 * that locates the selected contact. Contacts are wrapped in ListItem objects held in itemsList
 * and itemsDict; SortItems orders them and renumbers curOrder, and SetData rebuilds the ListView
 * rows from itemsList while ListItemsStates keeps the selection and focus across the rebuild. The
 * sort column and direction are static fields of ListItem, so every instance of this control
 * shares them. The constructor must fill the category combo before InitializeItemsList, which
 * reads the combo's selected item. The control subscribes to UserDataChanged when built and
 * unsubscribes through FreeResources when disposed.
 */
namespace MapSend.Contacts
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.Editors;
    using Utils;
    using CommonControls;

    /// <summary>
    /// Represents control for contacts displaying and management.
    /// </summary>
    public partial class ContactsControl : PrintableControl
    {
        /// <summary>
        /// The member order matches the column order of addressesList, because SetData casts
        /// sortField to int and passes it as the column index for the sort icon.
        /// </summary>
        private enum SortField
        {
            Name,
            HomeAddress,
            WorkAddress,
            HomePhone,
            WorkPhone,
            MobilePhone,
            Notes,
        }

        /// <summary>
        /// Wraps one contact for the list and carries its rank from the last sort, which is used to
        /// break ties between equal sort keys.
        /// </summary>
        private class ListItem
        {
            /// <summary>
            /// Static, so these settings are shared by every comparison and every control instance;
            /// addressesList_ColumnClick is what changes them.
            /// </summary>
            public static SortField sortField = SortField.Name;
            public static bool sortAscending = true;
            public UserObjectsBase.Contact contact;
            /// <summary>
            /// Rank written by SortItems (0, 1, 2, …); items created later start at 0 until the
            /// next sort renumbers them.
            /// </summary>
            public uint curOrder = 0;
            /// <summary>
            /// SetData skips items whose flag is false.
            /// </summary>
            public bool isVisible = true;

            public ListItem(UserObjectsBase.Contact contact)
            {
                this.contact = contact;
            }

            /// <summary>
            /// Compares by the field chosen in sortField, negates the result for descending order,
            /// then breaks ties by curOrder. The tie-break is applied after the negation, so ties
            /// keep their previous relative order in both directions. Example: two contacts both
            /// named "A" with curOrder 3 and 7 compare as 3 against 7, so the one ranked 3 stays
            /// first.
            /// </summary>
            public static int Compare(ListItem item1, ListItem item2)
            {
                int ret;
                switch (sortField)
                {
                    case SortField.Name:
                        ret = item1.contact.NameOrCompany.CompareTo(item2.contact.NameOrCompany);
                        break;
                    case SortField.HomeAddress:
                    // Home and work addresses share one branch; only the pair of Address objects
                    // that is read differs, and they are compared by AddressString.
                    case SortField.WorkAddress:
                        UserObjectsBase.Address address1 = null;
                        UserObjectsBase.Address address2 = null;
                        if (sortField == SortField.HomeAddress)
                        {
                            address1 = item1.contact.HomeAddress;
                            address2 = item2.contact.HomeAddress;
                        }
                        else
                        {
                            address1 = item1.contact.WorkAddress;
                            address2 = item2.contact.WorkAddress;
                        }
                        ret = address1.AddressString.CompareTo(address2.AddressString);
                        break;
                    case SortField.HomePhone:
                        ret = item1.contact.HomePhone.CompareTo(item2.contact.HomePhone);
                        break;
                    case SortField.WorkPhone:
                        ret = item1.contact.WorkPhone.CompareTo(item2.contact.WorkPhone);
                        break;
                    case SortField.MobilePhone:
                        ret = item1.contact.MobilePhone.CompareTo(item2.contact.MobilePhone);
                        break;
                    case SortField.Notes:
                        // Notes are compared with the static String.Compare, which accepts null
                        // values and orders null before any string.
                        ret = String.Compare(item1.contact.Notes, item2.contact.Notes);
                        break;
                    default:
                        ret = 0;
                        break;
                }

                // For a descending sort, a result of 1 becomes -1, which reverses the order of the
                // two items.
                if (!sortAscending)
                    ret = -ret;

                // Equal keys fall back to the rank from the previous sort, which keeps the order
                // of ties steady between sorts.
                if (ret == 0)
                    ret = item1.curOrder.CompareTo(item2.curOrder);

                return ret;
            }
        }

        /// <summary>
        /// Snapshot of which contacts are selected and which one has focus, taken before SetData
        /// clears the rows and restored after the new rows are added. It matches rows by contact
        /// reference, because the rebuild creates new ListViewItem objects.
        /// </summary>
        internal class ListItemsStates
        {
            private List<ListItem> selectedItems = new List<ListItem>();
            private UserObjectsBase.Contact focusedContact = null;
            private ListViewItem focusedItem = null;

            /// <summary>
            /// Reads the current selection and focus. Every row's Tag is a ListItem, because
            /// SetData sets it that way.
            /// </summary>
            public ListItemsStates(ListView listView)
            {
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    selectedItems.Add(item.Tag as ListItem);
                }

                if (listView.FocusedItem != null)
                {
                    ContactsControl.ListItem focusedItem = listView.FocusedItem.Tag as ContactsControl.ListItem;
                    focusedContact = focusedItem.contact;
                }

                // Sorted with the shared ListItem comparer, so the order follows the current sort
                // column.
                selectedItems.Sort(ListItem.Compare);
            }

            /// <summary>
            /// Must run after the new rows exist. A row ends up selected exactly when its contact
            /// matches one in the snapshot, and the row holding the previously focused contact gets
            /// focus. The cost is rows times selected items.
            /// </summary>
            public void Apply(ListView listView)
            {
                foreach (ListViewItem lvItem in listView.Items)
                {
                    UserObjectsBase.Contact contact = (lvItem.Tag as ContactsControl.ListItem).contact;
                    
                    // Cleared first so a row is selected only if it matches the snapshot.
                    lvItem.Selected = false;
                    foreach (ContactsControl.ListItem item in selectedItems)
                    {
                        if (item.contact == contact)
                        {
                            lvItem.Selected = true;
                        }
                    }

                    if (contact == focusedContact)
                        focusedItem = lvItem;
                }

                // If the focused contact is no longer listed, focusedItem stays null and no row
                // receives focus.
                if (focusedItem != null)
                    focusedItem.Focused = true;
            }

            /// <summary>
            /// SetData calls this after EndUpdate, so the row is scrolled into view once the list
            /// has been laid out.
            /// </summary>
            public void ShowFocused()
            {
                if (focusedItem != null)
                    focusedItem.EnsureVisible();
            }
        }

        /// <summary>
        /// Items in display order; SetData builds the rows from this list.
        /// </summary>
        private List<ListItem> itemsList = new List<ListItem>();
        /// <summary>
        /// Holds the same ListItem objects as itemsList; UpdateData checks it to see whether a
        /// contact is already wrapped. Every add or remove in this class changes both lists.
        /// </summary>
        private List<ListItem> itemsDict = new List<ListItem>();
        /// <summary>
        /// The header text before the count is appended. SetConactsQtyAtHeader rebuilds the header
        /// from this base, so the count is never appended twice.
        /// </summary>
        private string addressPanelName = "";
        private MapSendContext mapsendContext = null;
        private MainMapView mainView = null;
        private MiniMap miniMap = null;

        /// <summary>
        /// Initializes a new instance of the ContactsControl class.
        /// </summary>
        /// <param name="ms_context"></param>
        /// <param name="map"></param>
        public ContactsControl(MapSendContext ms_context, MainMapView map)
        {
            this.mapsendContext = ms_context;
            this.mainView = map;

            InitializeComponent();
            
            // Captured right after InitializeComponent, while the header still holds the text set
            // by the designer resources.
            addressPanelName = panelExHeader.Text;
            // The small and large image lists are the same, so icon indexes stay valid in any list
            // view mode.
            addressesList.SmallImageList = mapsendContext.CommonIconsList.ImageList;
            addressesList.LargeImageList = mapsendContext.CommonIconsList.ImageList;

            // The mini map uses the main map's options. Its ViewOnMapClick event leads to
            // ShowSelectedContact.
            miniMap = new MiniMap(mapsendContext, mainView.MapView.Options);
            miniMap.Dock = DockStyle.Fill;
            miniMap.ViewOnMapClick += OnViewOnMapClick;
            panelMap.Controls.Add(miniMap);

            // Must run before InitializeItemsList, which casts comboBoxCategory.SelectedItem and
            // reads its Tag. UpdateCategories always leaves an item selected, at least the "All"
            // entry.
            UpdateCategories();
            InitializeItemsList();

            // Removed again in FreeResources. A new delegate instance with the same target and
            // method is enough to remove this one.
            mapsendContext.UserDataChanged +=
                new UserDataChangedEventHandler(OnUserDataChanged);
        }

        /// <summary>
        /// Called from Dispose when disposing is true, so the context no longer calls back into a
        /// disposed control.
        /// </summary>
        private void FreeResources()
        {
            mapsendContext.UserDataChanged -=
                new UserDataChangedEventHandler(OnUserDataChanged);
        }

        /// <summary>
        /// Handles the UserDataChanged event of the MapSendContext class.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            // Events can still arrive after disposal, so this returns before touching any
            // controls.
            if (IsDisposed) return;
            // Changes raised by this control, with itself as the sender, are skipped because the
            // control already updated its own lists before raising them.
            if (sender == this) return;
            // must update info only when it is visible
            if (MainFrame2007.Instance.ActiveMainControl != this) return;

            UpdateCategories();
            UpdateData();
        }

        /// <summary>
        /// Rebuilds the combo with an "All" entry (Tag null) followed by one entry per category,
        /// then selects the entry whose text matches the previous selection. If none matches, it
        /// falls back to "All".
        /// </summary>
        private void UpdateCategories()
        {
            ComboItem oldSelectedItem = (ComboItem)comboBoxCategory.SelectedItem;

            comboBoxCategory.Items.Clear();
            ComboItem allItem = new ComboItem();
            allItem.Text = Properties.Resources.stringCommonAll;
            allItem.Tag = null;
            comboBoxCategory.Items.Add(allItem);
            foreach (Category category in mapsendContext.ContactCategoriesManager.categories)
            {
                ComboItem comboItem = new ComboItem();
                comboItem.Text = category.name;
                // A category with an empty name gets a localized label, but its Tag still holds
                // the category, so filtering compares against the empty name.
                if (category.name == "")
                    comboItem.Text = Properties.Resources.stringNoCategory;
                comboItem.Tag = category;
                comboBoxCategory.Items.Add(comboItem);

                if (oldSelectedItem != null)
                {
                    // Entries are matched by display text because the ComboItem objects are new on
                    // every rebuild. If two entries share the same text, the last one wins.
                    if (comboItem.Text == oldSelectedItem.Text)
                    {
                        comboBoxCategory.SelectedItem = comboItem;
                    }
                }
            }

            if (comboBoxCategory.SelectedItem == null)
                comboBoxCategory.SelectedItem = allItem;

        }

        /// <summary>
        /// Refreshes the list step by step instead of rebuilding it. Contacts that pass the
        /// category and search filters and are not yet wrapped are appended, wrapped items whose
        /// contact no longer passes are removed, and then everything is re-sorted and redrawn.
        /// Items that survive keep their ListItem object and curOrder, so ties keep their order.
        /// </summary>
        private void UpdateData()
        {
            List<ListItem> actualItems = new List<ListItem>();

            // get the center
            MapEngine.MPoint center = mainView.MapView.coordinateSystem.Center.pos;

            // get selected item
            ComboItem curItem = (ComboItem)comboBoxCategory.SelectedItem;
            // get the category
            Category curCategory = curItem.Tag as Category;

            // check all contacts
            foreach (UserObjectsBase.Contact contact in mapsendContext.UserObjectsManager.Contacts)
            {
                // check for category match
                if ((curCategory != null || curItem.Text != Properties.Resources.stringCommonAll) &&
                    contact.Category != curCategory.name)
                    continue;

                string nameCompany = contact.NameOrCompany;
                // The match ignores case because both sides are lowercased. An empty search
                // matches every contact. Example: "sm" matches "Smith".
                if (!nameCompany.ToLower().Contains(textBoxSearch.Text.ToLower()))
                    continue;

                // The list of contacts that passed the filters this time; the removal loop below
                // checks stored items against it.
                actualItems.Add(new ListItem(contact));
                bool exists = false;
                foreach (ListItem item in itemsDict)
                {
                    if (item.contact == contact)
                    {
                        exists = true;
                        break;
                    }
                }
                // A new contact is appended with curOrder 0. If its key ties with an existing
                // item, it sorts before that item unless that item also has rank 0.
                if (! exists)
                {
                    ListItem newItem = new ListItem(contact);
                    itemsList.Add(newItem);
                    itemsDict.Add(newItem);
                }
            }

            actualItems.Sort(ListItem.Compare);

            // check all exisitng items again
            for (int n = itemsList.Count - 1; n >= 0; n--)
            {
                // The loop runs from the end of the list, so RemoveAt(n) only shifts entries that
                // have already been checked.
                ListItem curItemStored = itemsList[n];
                bool found = false;
                foreach (ListItem item in actualItems)
                {
                    if (curItemStored.contact == item.contact)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // Removed from both lists to keep them in step.
                    itemsList.RemoveAt(n);
                    itemsDict.Remove(curItemStored);
                }
            }

            SortItems();
            SetData();
        }

        /// <summary>
        /// Rebuilds both lists from scratch using the current filters, then sorts them. It does not
        /// touch the ListView, so callers that need the rows updated must call SetData.
        /// </summary>
        private void InitializeItemsList()
        {
            itemsList.Clear();
            itemsDict.Clear();

            // get selected item
            ComboItem curItem = (ComboItem)comboBoxCategory.SelectedItem;
            // get the category
            Category curCategory = curItem.Tag as Category;
            // check all contacts
            foreach (UserObjectsBase.Contact contact in mapsendContext.UserObjectsManager.Contacts)
            {
                // check for category match
                if ((curCategory != null || curItem.Text != Properties.Resources.stringCommonAll) &&
                    contact.Category != curCategory.name)
                    continue;

                // check filter
                string nameCompany = contact.NameOrCompany;
                // Unlike UpdateData, this check is case-sensitive, so "sm" does not match "Smith"
                // here.
                if (!nameCompany.Contains(textBoxSearch.Text))
                    continue;

                ListItem item = new ListItem(contact);
                itemsList.Add(item);
                itemsDict.Add(item);
            }

            SortItems();
        }

        /// <summary>
        /// Sorts with the comparer, which uses the old curOrder to break ties, then renumbers the
        /// ranks 0 to n-1. The next sort therefore keeps this order for any ties.
        /// </summary>
        private void SortItems()
        {
            itemsList.Sort(ListItem.Compare);
            for (int n = 0; n < itemsList.Count; n++)
            {
                itemsList[n].curOrder = (uint)n;
            }
        }

        /// <summary>
        /// Rebuilds every row from itemsList inside BeginUpdate/EndUpdate. It saves and restores
        /// the selection, sets the sort icon, scrolls to the focused row, and updates the Delete
        /// All button and the header count.
        /// </summary>
        private void SetData()
        {
            ListItemsStates lvStates = new ListItemsStates(addressesList);

            addressesList.BeginUpdate();
            addressesList.Items.Clear();

            // Resets the mini map to its full extent. When the restored selection is a single row,
            // the selection-changed handler locates that contact instead.
            miniMap.FullExtentWithDelay();

            foreach (ListItem item in itemsList)
            {
                if (item.isVisible == false)
                    continue;

                UserObjectsBase.Contact contact = item.contact;

                Image image = mapsendContext.CommonIconsList.GetIcon(MapEngine.UserDataType.AddressBookContact, contact.Icon);
                ListViewItem lvItem = new ListViewItem(contact.NameOrCompany);
                ListViewItem.ListViewSubItem lvSubItem = new ListViewItem.ListViewSubItem();

                // Each row's Tag holds its ListItem; every handler in this class relies on this to
                // reach the contact.
                lvItem.Tag = item;
                lvItem.SubItems[0].Tag = image;
                lvItem.ImageIndex =
                    mapsendContext.CommonIconsList.GetIconIndex(
                    MapEngine.UserDataType.AddressBookContact, contact.Icon);

                UserObjectsBase.Address addr = contact.HomeAddress;
                // Cells are added in column order: name, home address, work address, the three
                // phones, then notes.
                lvItem.SubItems.Add(addr.AddressString);
                addr = contact.WorkAddress;
                lvItem.SubItems.Add(addr.AddressString);
                lvItem.SubItems.Add(contact.HomePhone);
                lvItem.SubItems.Add(contact.WorkPhone);
                lvItem.SubItems.Add(contact.MobilePhone);
                // Null notes become an empty cell, and each CRLF becomes a space so the notes fit
                // on one line.
                lvItem.SubItems.Add(contact.Notes == null ? "" : contact.Notes.Replace("\r\n", " "));
                addressesList.Items.Add(lvItem);
            }

            // Restoring the selection may raise ItemSelectionChanged. If no row ends up selected,
            // the handler is called directly with null arguments so the buttons and map are still
            // reset; it reads only addressesList, not its arguments.
            lvStates.Apply(addressesList);
            if (addressesList.SelectedItems.Count == 0)
                addressesList_ItemSelectionChanged(null, null);
            // The column index is the enum's integer value, which depends on SortField matching
            // the column order.
            ListViewExtensions.SetSortIcon(addressesList,
                (int)ListItem.sortField,
                ListItem.sortAscending ? SortOrder.Ascending : SortOrder.Descending);
            addressesList.EndUpdate();

            lvStates.ShowFocused();

            // Delete All is enabled only when at least one row is shown.
            buttonDeleteAll.Enabled = addressesList.Items.Count > 0;
            SetConactsQtyAtHeader();
        }

        /// <summary>
        /// Handles the ViewOnMapClick event of the miniMap control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnViewOnMapClick(object sender, EventArgs e)
        {
            ShowSelectedContact();
        }

        /// <summary>
        /// Acts only when exactly one contact is selected, so the loop body runs at most once. The
        /// view switches to the main map only if the contact has a valid position.
        /// </summary>
        private void ShowSelectedContact()
        {
            if (addressesList.SelectedItems.Count != 1)
                return;

            foreach (ListViewItem item in addressesList.SelectedItems)
            {
                ContactsControl.ListItem listItem = item.Tag as ContactsControl.ListItem;
                UserObjectsBase.Contact contact = listItem.contact;
                if (contact != null)
                {
                    if (!ViewContactOnMainView(contact))
                        break;
                    MainFrame2007.Instance.SwitchToMainView();
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the contact's home and/or work position on the main map and selects their icons.
        /// Returns false when neither position is valid. Latitude is negated into y, so 51.5°
        /// becomes y = -51.5.
        /// </summary>
        private bool ViewContactOnMainView(UserObjectsBase.Contact contact)
        {
            List<MapEngine.UserObjectDesc> descList =
                new List<MapEngine.UserObjectDesc>();
            UserObjectsBase.Address home = contact.HomeAddress;
            UserObjectsBase.Address work = contact.WorkAddress;
            MapEngine.MPoint homePos = new MapEngine.MPoint(home.Longitude, -home.Latitude);
            MapEngine.MPoint workPos = new MapEngine.MPoint(work.Longitude, -work.Latitude);
            // When both positions are valid, the map goes to their bounding box. Example: home
            // (10, -50) and work (12, -48) give x0 10, x1 12, y0 -50, y1 -48.
            if (homePos.IsValid() && workPos.IsValid())
            {
                MapEngine.MWorldRect rect = new MapEngine.MWorldRect();
                rect.x0 = Math.Min(homePos.x, workPos.x);
                rect.x1 = Math.Max(homePos.x, workPos.x);
                rect.y0 = Math.Min(homePos.y, workPos.y);
                rect.y1 = Math.Max(homePos.y, workPos.y);

                mainView.GoTo(rect);

                // The address IDs are used as the user-object IDs that mark which icons are
                // selected on the map.
                uint homeID = home.ID;
                uint workID = work.ID;
                MapEngine.UserObjectDesc desc1 = new MapEngine.UserObjectDesc(
                    homeID, MapEngine.UserDataType.AddressBookContact,
                    MapEngine.UserDataOrigin.LocalUDSData);
                MapEngine.UserObjectDesc desc2 = new MapEngine.UserObjectDesc(
                    workID, MapEngine.UserDataType.AddressBookContact,
                    MapEngine.UserDataOrigin.LocalUDSData);
                descList.Add(desc1);
                descList.Add(desc2);

                mainView.SetSelectedIcon(descList);
            }
            else if (homePos.IsValid())
            {
                // When only one position is valid, the map goes to that point and selects that
                // single icon.
                mainView.GoTo(homePos.x, homePos.y, 1500);

                uint homeID = home.ID;
                MapEngine.UserObjectDesc desc = new MapEngine.UserObjectDesc(
                    homeID, MapEngine.UserDataType.AddressBookContact,
                    MapEngine.UserDataOrigin.LocalUDSData);
                descList.Add(desc);

                mainView.SetSelectedIcon(descList);
            }
            else if (workPos.IsValid())
            {
                mainView.GoTo(workPos.x, workPos.y, 1500);

                uint workID = work.ID;
                MapEngine.UserObjectDesc desc = new MapEngine.UserObjectDesc(
                    workID, MapEngine.UserDataType.AddressBookContact,
                    MapEngine.UserDataOrigin.LocalUDSData);
                descList.Add(desc);

                mainView.SetSelectedIcon(descList);
            }
            else
            {
                return false;
            }

            return true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            MainFrame2007.Instance.SwitchToMainView();
        }

        /// <summary>
        /// Uses the selection count, not the event arguments, which lets SetData call it with
        /// nulls. One selected row locates that contact and enables Edit, Duplicate and Delete.
        /// Otherwise the map resets, and only Delete stays enabled, and only when more than one row
        /// is selected.
        /// </summary>
        private void addressesList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int itemsSel = addressesList.SelectedItems.Count;
            if (itemsSel == 1)
            {
                UserObjectsBase.Contact contact =
                    (addressesList.SelectedItems[0].Tag as ListItem).contact;
                miniMap.Locate(contact);
                buttonDuplicate.Enabled = true;
                buttonEdit.Enabled = true;
                buttonDelete.Enabled = true;
            }
            else
            {
                miniMap.FullExtentWithDelay();
                buttonDuplicate.Enabled = false;
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = itemsSel > 0;
            }
        }

        /// <summary>
        /// Opens the edit dialog for the single selected contact, then returns focus to the list.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (addressesList.SelectedItems.Count != 1)
                return;

            UserObjectsBase.Contact contact = (addressesList.SelectedItems[0].Tag as ListItem).contact;
            if (contact == null)
                return;

            ContactCreate dlgContact = new ContactCreate(mapsendContext, contact,
                ContactCreate.CreateMode.Edit);
            dlgContact.ShowDialog();

            addressesList.Focus();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedContacts();

            addressesList.Focus();
        }

        /// <summary>
        /// Asks for confirmation, then removes each selected contact from both lists, from the
        /// ListView and from the user-object manager. It then saves the categories, refreshes the
        /// map display and raises UserDataChanged with this control as sender, so its own handler
        /// skips the event.
        /// </summary>
        private void DeleteSelectedContacts()
        {
            if (addressesList.SelectedItems.Count == 0)
                return;

            string sWarning = String.Format(Properties.Resources.ObjectsDeleteWarning,
                Properties.Resources.stringContact_s);
            DialogResult res = DevComponents.DotNetBar.MessageBoxEx.Show(this, sWarning, Properties.Resources.StringWarning,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;

            addressesList.BeginUpdate();
            foreach (ListViewItem item in addressesList.SelectedItems)
            {
                ListItem contactItem = item.Tag as ListItem;
                UserObjectsBase.Contact contact = contactItem.contact;
                if (contact != null)
                {
                    itemsList.Remove(contactItem);
                    itemsDict.Remove(contactItem);

                    addressesList.Items.Remove(item);

                    mapsendContext.UserObjectsManager.DeleteUserObject(contact);
                }
            }
            // Re-selects the focused row after the deletions.
            if (addressesList.FocusedItem != null)
                addressesList.FocusedItem.Selected = true;

            addressesList.EndUpdate();

            buttonDeleteAll.Enabled = addressesList.Items.Count > 0;
            SetConactsQtyAtHeader();
            mapsendContext.ContactCategoriesManager.Save();
            mapsendContext.UpdateUserDataDisplayContainer(true);
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
        }

        /// <summary>
        /// Shows the total in the header when every contact is listed, for example "base (12)".
        /// When a filter hides some, it uses the progress format resource with the shown count and
        /// the total, for example 3 and 12.
        /// </summary>
        private void SetConactsQtyAtHeader()
        {
            int actualCount = addressesList.Items.Count;
            int totalCount = mapsendContext.UserObjectsManager.Contacts.Count;
            if (actualCount == totalCount)
            {
                panelExHeader.Text = addressPanelName + " (" + totalCount.ToString() + ")";
            }
            else
            {
                string progress = String.Format(Properties.Resources.stringTrackPlayerProgress,
                    actualCount.ToString(),
                    totalCount.ToString());
                panelExHeader.Text = addressPanelName + " (" + progress + ")";
            }
        }

        /// <summary>
        /// On No, it only returns focus to the list. On Yes, it calls ClearContacts, notifies other
        /// views, then rebuilds its own lists and rows, since its handler ignores events it raised
        /// itself.
        /// </summary>
        private void buttonDeleteAll_Click(object sender, EventArgs e)
        {
            if (DevComponents.DotNetBar.MessageBoxEx.Show(this,
                String.Format(Properties.Resources.ObjectDeleteAllWarning,
                Properties.Resources.stringUDSContacts),
                Properties.Resources.StringWarning,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                addressesList.Focus();
                return;
            }

            mapsendContext.UserObjectsManager.ClearContacts();
            mapsendContext.UpdateUserDataDisplayContainer(true);
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

            InitializeItemsList();
            SetData();
        }

        /// <summary>
        /// Same as Edit, but opens the dialog in Duplicate mode.
        /// </summary>
        private void buttonDuplicate_Click(object sender, EventArgs e)
        {
            if (addressesList.SelectedItems.Count != 1)
                return;

            UserObjectsBase.Contact contact = (addressesList.SelectedItems[0].Tag as ListItem).contact;
            if (contact == null)
                return;

            ContactCreate dlgContact = new ContactCreate(mapsendContext, contact,
                ContactCreate.CreateMode.Duplicate);
            dlgContact.ShowDialog();

            addressesList.Focus();
        }

        /// <summary>
        /// The key checks are independent ifs. Delete removes the selected contacts, Enter shows
        /// the contact on the map, Ctrl+A selects every row through a native helper under a wait
        /// cursor, and the Apps key opens the context menu at the selected row.
        /// </summary>
        private void addressesList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedContacts();
            }
            if (e.KeyCode == Keys.Return)
            {
                ShowSelectedContact();
            }
            if (e.Control && e.KeyCode == Keys.A)
            {
                Cursor oldCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                MapEngine.FileOperationWrapper.SelectAllInList(addressesList.Handle);
                this.Cursor = oldCursor;
            }
            if (e.KeyCode == Keys.Apps)
            {
                if (addressesList.SelectedIndices.Count > 0)
                {
                    ShowContextMenu(Point.Empty);
                }
            }
        }

        /// <summary>
        /// A non-empty point is used directly as the screen position. Point.Empty, which is (0, 0),
        /// means "place at the first selected row", so a caller cannot ask for the screen origin.
        /// </summary>
        private void ShowContextMenu(Point loc)
        {
            if (!loc.IsEmpty)
            {
                contextMenuStrip1.Show(loc);
                return;
            }

            // Clips the row to the visible area and takes its centre, offset by the list's
            // location and 40 pixels lower. Example: a row spanning 0–200 by 40–57 gives (100, 48
            // + 40) before the offset.
            Rectangle rect = addressesList.SelectedItems[0].Bounds;
            rect.Intersect(addressesList.ClientRectangle);
            Point pt = addressesList.Location;
            pt.X += (rect.Left + rect.Right) / 2;
            pt.Y += (rect.Top + rect.Bottom) / 2 + 40;
            pt = this.PointToScreen(pt);
            contextMenuStrip1.Show(pt);
        }

        /// <summary>
        /// Compares the clicked column index with each column's DisplayIndex. Clicking the current
        /// sort column reverses the direction, and clicking another column sorts by it ascending.
        /// Example: Name ascending, then Name again gives descending; clicking Home phone next
        /// gives HomePhone ascending. Unmatched columns change nothing.
        /// </summary>
        private void addressesList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == columnName.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Name)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.Name;
            }
            else if (e.Column == columnHomeAddress.DisplayIndex)
            {
                if (ListItem.sortField == SortField.HomeAddress)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.HomeAddress;
            }
            else if (e.Column == columnWorkAddress.DisplayIndex)
            {
                if (ListItem.sortField == SortField.WorkAddress)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.WorkAddress;
            }
            else if (e.Column == columnHomePhone.DisplayIndex)
            {
                if (ListItem.sortField == SortField.HomePhone)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.HomePhone;
            }
            else if (e.Column == columnWorkPhone.DisplayIndex)
            {
                if (ListItem.sortField == SortField.WorkPhone)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.WorkPhone;
            }
            else if (e.Column == columnMobilePhone.DisplayIndex)
            {
                if (ListItem.sortField == SortField.MobilePhone)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.MobilePhone;
            }
            else if (e.Column == columnNotes.DisplayIndex)
            {
                if (ListItem.sortField == SortField.Notes)
                    ListItem.sortAscending = !ListItem.sortAscending;
                else
                    ListItem.sortAscending = true;
                ListItem.sortField = SortField.Notes;
            }
            else
            {
                return;
            }

            SortItems();
            SetData();
        }

        private void addressesList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Lets the system draw each column header.
            e.DrawDefault = true;
        }

        /// <summary>
        /// Only a left double-click on a row opens the edit dialog; clicks on empty space find no
        /// row and do nothing.
        /// </summary>
        private void addressesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            ListViewHitTestInfo info = addressesList.HitTest(e.Location);
            ListViewItem item = info.Item;
            if (item == null)
                return;

            UserObjectsBase.Contact contact = (item.Tag as ListItem).contact;
            if (contact == null)
                return;

            ContactCreate dlgContact = new ContactCreate(mapsendContext, contact,
                ContactCreate.CreateMode.Edit);
            dlgContact.ShowDialog();

            addressesList.Focus();
        }

        private void comboBoxCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each category change runs the step-by-step refresh.
            UpdateData();
        }

        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Runs once per text change, so every keystroke refilters and redraws the list.
            UpdateData();
        }

        private void buttonNewContact_Click(object sender, EventArgs e)
        {
            // get selected item
            ComboItem curItem = (ComboItem)comboBoxCategory.SelectedItem;
            // get the category
            Category curCategory = curItem.Tag as Category;
            ContactCreate dlgContact = null;
            // When a specific category is selected, the new contact starts in that category; the
            // "All" entry has a null Tag and leaves the category unset.
            if (curCategory == null)
            {
                dlgContact = new ContactCreate(mapsendContext);
            }
            else
            {
                dlgContact = new ContactCreate(mapsendContext, curCategory.name);
            }

            dlgContact.ShowDialog();

            addressesList.Focus();
        }
    }
}
