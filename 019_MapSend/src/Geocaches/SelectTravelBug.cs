/*
 * A dialog for picking travel bugs that are not already at the given geocache. It shows them in a
 * three-column list that can be sorted by reference, name or cache name. The constructor stores
 * the caller's list and cache, draws the sort icon from the static sort state and fills the list.
 * A column click updates that sort state, captures the current selection and focus, and rebuilds
 * the list through InitListTravelBugs. OK or a double-click copies the chosen info objects into
 * SelectedTravelBug, pointing each one's cache at the geocache, and closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;               // For List
using System.ComponentModel;                    // For IContainer
using System.Windows.Forms;
using ImportExportConverter;
using MapSend.Properties;
using ListViewExtensions = MapSend.Utils.ListViewExtensions;
using MapInfoAccess;

namespace MapSend.Geocaches
{
    public class SelectTravelBug : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Chooses which key Compare sorts on; each value maps to one of the three list columns.
        /// </summary>
        enum SortField
        {
            ID,
            TravelBugName,
            GeocacheName
        }
        /// <summary>
        /// Static, so the sort field and order are shared by every instance and carry over when the
        /// dialog is opened again in the same process.
        /// </summary>
        static SortField sortField = SortField.ID;
        static SortOrder sortOrder = SortOrder.Ascending;
        /// <summary>
        /// This is the caller's list itself; the Sort in InitListTravelBugs reorders it in place,
        /// so the caller sees the new order too.
        /// </summary>
        List<TravelBugDetails.TravelBugInfo> allTravelBugsInfo;
        /// <summary>
        /// Bugs whose cache has this cache's ID are left out of the list; when this is null the
        /// list stays empty.
        /// </summary>
        UserObjectsBase.Geocache geoCache;
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private System.Windows.Forms.ListView listTravelBugs;
        private System.Windows.Forms.ColumnHeader columnTravelBugID;
        private System.Windows.Forms.ColumnHeader columnGeocacheName;
        private System.Windows.Forms.ColumnHeader columnTravelBugName;
        /// <summary>
        /// Filled only by the OK button or a double-click, so after Cancel it stays as it was
        /// (empty for a new dialog); its entries are the same objects held in allTravelBugsInfo.
        /// </summary>
        public List<TravelBugDetails.TravelBugInfo> SelectedTravelBug = new List<TravelBugDetails.TravelBugInfo>();

        public SelectTravelBug(List<TravelBugDetails.TravelBugInfo> allTravelBugsInfo, UserObjectsBase.Geocache geoCache)
        {
            InitializeComponent();
            this.allTravelBugsInfo = allTravelBugsInfo;
            this.geoCache = geoCache;

            // Puts the icon on the column that matches the remembered sort field, so a reopened
            // dialog shows the previous sort.
            if (sortField == SortField.ID)
            {
                ListViewExtensions.SetSortIcon(listTravelBugs, columnTravelBugID.DisplayIndex, sortOrder);
            }
            else if (sortField == SortField.TravelBugName)
            {
                ListViewExtensions.SetSortIcon(listTravelBugs, columnTravelBugName.DisplayIndex, sortOrder);
            }
            else
            {
                ListViewExtensions.SetSortIcon(listTravelBugs, columnGeocacheName.DisplayIndex, sortOrder);
            }
            // The first fill has no selection and no focus, so the OK button starts disabled.
            InitListTravelBugs(null, null);

        }

        /// <summary>
        /// Comparison used by List.Sort. It compares strings with string.Compare, where a null
        /// sorts before any non-null string, and the sign is flipped for descending order.
        /// </summary>
        private int Compare(TravelBugDetails.TravelBugInfo item1, TravelBugDetails.TravelBugInfo item2)
        {
            int result;

            // Compare the selected column.
            if (sortField == SortField.ID)
            {
                result = string.Compare(item1.reference, item2.reference);
            }
            else if (sortField == SortField.TravelBugName)
            {
                result = string.Compare(item1.name, item2.name);
            }
            else
            {
                // A bug without a cache compares as "-", the same text the list shows for it, so
                // the sort matches what is displayed.
                string item1Name = "-";
                string item2Name = "-";
                if (item1.cache != null)
                {
                    item1Name = item1.cache.Name;
                }
                if (item2.cache != null)
                {
                    item2Name = item2.cache.Name;
                }
                result = string.Compare(item1Name, item2Name);
            }
            // If currently sorting in descending order, return the same value but reversed.
            if (sortOrder == SortOrder.Descending)
            {
                // Example: "A" against "B" gives a negative result; in descending order it becomes
                // positive, so "B" comes first.
                result = -result;
            }
            return result;
        }

        /// <summary>
        /// Builds the list of travel bugs that are not held by the current geocache.
        /// </summary>
        /// <param name="selectedTravelBugs">A list of travel bugs that should be selected.</param>
        /// <param name="focusedTravelBug">The travel bug that should have focus.</param>
        private void InitListTravelBugs(List<TravelBugDetails.TravelBugInfo> selectedTravelBugs, TravelBugDetails.TravelBugInfo focusedTravelBug)
        {
            // Suppresses redrawing while the rows are cleared and re-added; every exit path must
            // reach EndUpdate.
            listTravelBugs.BeginUpdate();
            listTravelBugs.Items.Clear();
            // With no geocache or no travel bugs at all the list stays empty; EndUpdate must still
            // be called to balance BeginUpdate.
            if (geoCache == null || allTravelBugsInfo.Count == 0)
            {
                listTravelBugs.EndUpdate();
                return;
            }

            // Sort the list
            allTravelBugsInfo.Sort(Compare);

            // Add travel bugs
            foreach (TravelBugDetails.TravelBugInfo tbInfo in allTravelBugsInfo)
            {
                // Keeps bugs with no cache and bugs at any other cache, matched by cache ID. Bugs
                // already at this geocache are not offered.
                if (tbInfo.cache == null || tbInfo.cache.ID != geoCache.ID)
                {
                    ListViewItem lvi = new ListViewItem(tbInfo.reference);
                    // A null name still adds an empty subitem so the cache name stays in the third
                    // column.
                    if (tbInfo.name == null)
                    {
                        lvi.SubItems.Add("");
                    }
                    else
                    {
                        lvi.SubItems.Add(tbInfo.name);
                    }
                    if (tbInfo.cache == null)
                    {
                        lvi.SubItems.Add("-");
                    }
                    else
                    {
                        lvi.SubItems.Add(tbInfo.cache.Name);
                    }

                    // The Tag links each row back to its info object; the selection, focus, OK and
                    // double-click code all read it.
                    lvi.Tag = tbInfo;

                    listTravelBugs.Items.Add(lvi);

                    // Check if the travel bug is focused.
                    if (tbInfo == focusedTravelBug)
                    {
                        // The rows are rebuilt from the same info objects that came from the old
                        // rows' Tags, so this equality finds the previously focused bug even after
                        // re-sorting.
                        lvi.Focused = true;
                    }
                    // Check if the travel bug is selected.
                    if (selectedTravelBugs != null )
                    {
                        // Checks every selected item for every row, so the work grows with rows
                        // times selected items.
                        foreach (TravelBugDetails.TravelBugInfo selectedItem in selectedTravelBugs)
                        {
                            if (tbInfo == selectedItem)
                            {
                                lvi.Selected = true;
                            }
                        }
                    }
                }
            }
            // After a re-sort the focused row may have moved out of view; this scrolls it back
            // into sight.
            if (listTravelBugs.FocusedItem != null)
            {
                listTravelBugs.FocusedItem.EnsureVisible();
            }
            // Refresh the OK button state
            listTravelBugs_SelectedIndexChanged(this, null);
            // The explicit SelectedIndexChanged call just before this line updates the OK button
            // after the rebuild, including the case where no row ends up selected.
            listTravelBugs.EndUpdate();
        }

        private void listTravelBugs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is usable only while at least one row is selected.
            buttonOK.Enabled = (listTravelBugs.SelectedItems.Count > 0);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // SelectedTravelBug is left unchanged, so the caller should check DialogResult before
            // using it.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Set the selected travel bugs based on the items selected in the list.
            SelectedTravelBug.Clear();
            // Every selected row is returned, not only the focused one.
            foreach (ListViewItem selectedItem in listTravelBugs.SelectedItems)
            {
                TravelBugDetails.TravelBugInfo tbInfo = selectedItem.Tag as TravelBugDetails.TravelBugInfo;
                // This changes the shared info object, so the caller's allTravelBugsInfo entry now
                // points at this geocache as well.
                tbInfo.cache = geoCache;
                SelectedTravelBug.Add(tbInfo);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Clicking the current sort column toggles the order; clicking another column switches to
        /// it in ascending order. Example: sorted by ID ascending, clicking ID gives ID descending,
        /// then clicking the name column gives name ascending. Any column index that matches
        /// neither the ID nor the name column selects the geocache name.
        /// </summary>
        private void listTravelBugs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Toggle sort order if current column is clicked.
            if ((e.Column == columnTravelBugID.DisplayIndex) && (sortField == SortField.ID) ||
                (e.Column == columnTravelBugName.DisplayIndex) && (sortField == SortField.TravelBugName) ||
                (e.Column == columnGeocacheName.DisplayIndex) && (sortField == SortField.GeocacheName))
            {
                if (sortOrder == SortOrder.Ascending)
                {
                    sortOrder = SortOrder.Descending;
                }
                else
                {
                    sortOrder = SortOrder.Ascending;
                }
            }
            else
            {
                sortOrder = SortOrder.Ascending;
            }
            if (e.Column == columnTravelBugID.DisplayIndex)
            {
                sortField = SortField.ID;
            }
            else if (e.Column == columnTravelBugName.DisplayIndex)
            {
                sortField = SortField.TravelBugName;
            }
            else
            {
                sortField = SortField.GeocacheName;
            }
            // The icon goes on the clicked column, which is now the sort column.
            ListViewExtensions.SetSortIcon(listTravelBugs, e.Column, sortOrder);

            // Get all SELECTED items.
            List<TravelBugDetails.TravelBugInfo> selectedItems = new List<TravelBugDetails.TravelBugInfo>();
            // The selection is captured before the rebuild because Items.Clear in
            // InitListTravelBugs discards it.
            foreach (ListViewItem selectedItem in listTravelBugs.SelectedItems)
            {
                selectedItems.Add(selectedItem.Tag as TravelBugDetails.TravelBugInfo);
            }
            // Get the ONE FOCUSED item
            TravelBugDetails.TravelBugInfo focusedItem = null;
            if (listTravelBugs.FocusedItem != null)
            {
                // The focused row is kept separately so it can be focused and scrolled into view
                // again after sorting.
                focusedItem = listTravelBugs.FocusedItem.Tag as TravelBugDetails.TravelBugInfo;
            }
            // Fill the list with new sort order, selected values and focused value.
            InitListTravelBugs(selectedItems, focusedItem);
        }

        private void listTravelBugs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left-button double-click chooses a bug.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // HitTest gives the row under the pointer; a double-click on empty space returns no
            // item and is ignored.
            ListViewItem selectedItem = listTravelBugs.HitTest(e.Location).Item;
            if (selectedItem == null)
            {
                return;
            }

            // Set the selected travel bug based on the item selected in the list.
            SelectedTravelBug.Clear();
            // Only the row that was double-clicked is returned, even if other rows are selected.
            TravelBugDetails.TravelBugInfo tbInfo = selectedItem.Tag as TravelBugDetails.TravelBugInfo;
            tbInfo.cache = geoCache;
            SelectedTravelBug.Add(tbInfo);
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Gegenereerde code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when it exists, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTravelBug));
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.listTravelBugs = new System.Windows.Forms.ListView();
            this.columnTravelBugID = new System.Windows.Forms.ColumnHeader();
            this.columnTravelBugName = new System.Windows.Forms.ColumnHeader();
            this.columnGeocacheName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // listTravelBugs
            // 
            this.listTravelBugs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTravelBugID,
            this.columnTravelBugName,
            this.columnGeocacheName});
            this.listTravelBugs.FullRowSelect = true;
            this.listTravelBugs.HideSelection = false;
            resources.ApplyResources(this.listTravelBugs, "listTravelBugs");
            this.listTravelBugs.Name = "listTravelBugs";
            this.listTravelBugs.TileSize = new System.Drawing.Size(200, 40);
            this.listTravelBugs.UseCompatibleStateImageBehavior = false;
            this.listTravelBugs.View = System.Windows.Forms.View.Details;
            this.listTravelBugs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listTravelBugs_MouseDoubleClick);
            this.listTravelBugs.SelectedIndexChanged += new System.EventHandler(this.listTravelBugs_SelectedIndexChanged);
            this.listTravelBugs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listTravelBugs_ColumnClick);
            // 
            // columnTravelBugID
            // 
            resources.ApplyResources(this.columnTravelBugID, "columnTravelBugID");
            // 
            // columnTravelBugName
            // 
            resources.ApplyResources(this.columnTravelBugName, "columnTravelBugName");
            // 
            // columnGeocacheName
            // 
            resources.ApplyResources(this.columnGeocacheName, "columnGeocacheName");
            // 
            // SelectTravelBug
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.listTravelBugs);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectTravelBug";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
