/*
 * Lets the user manage the travel bugs on one geocache, with each change held in memory until OK.
 * The constructor builds one TravelBugInfo per travel bug across every cache of the manager. It
 * keeps them all in allTravelBugsInfo and puts the same instances for this cache in
 * travelBugsInfo. Add, select-from-list, edit, delete and column sorting change these lists and
 * then redraw through InitListTravelBugs, which sorts the list and restores selection and focus.
 * On OK, each stored bug is matched to an info by TBID and updated, or deleted if none matches,
 * and infos with TBID -1 become new bugs on this cache; Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using UserObjectsBase;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    public partial class TravelBugsEditor : Office2007Form
    {
        /// <summary>
        /// Source of every geocache and its travel bugs, read in the constructor and written back
        /// in buttonOK_Click.
        /// </summary>
        private UserObjectsManager userObjectsManager;
        /// <summary>
        /// The cache being edited; bugs whose cache has this ID fill travelBugsInfo, and bugs
        /// created on OK are attached to it.
        /// </summary>
        private Geocache geoCache;
        /// <summary>
        /// Starts at the enum default, ID, so the list is first sorted by reference.
        /// </summary>
        private SortField sortField;
        /// <summary>
        /// Full set of bugs to keep across all caches; buttonOK_Click deletes any stored bug
        /// without a matching entry here.
        /// </summary>
        private List<TravelBugDetails.TravelBugInfo> allTravelBugsInfo;
        /// <summary>
        /// Rows shown in the list; it shares its instances with allTravelBugsInfo, so removals must
        /// be made in both.
        /// </summary>
        private List<TravelBugDetails.TravelBugInfo> travelBugsInfo;

        public TravelBugsEditor(UserObjectsManager userObjectsManager, Geocache geoCache)
        {
            InitializeComponent();

            //initialize variable for this form   
            this.userObjectsManager = userObjectsManager;
            this.geoCache = geoCache;

            allTravelBugsInfo = new List<TravelBugDetails.TravelBugInfo>();
            travelBugsInfo = new List<TravelBugDetails.TravelBugInfo>();

            //fill information about travel bug
            foreach (Geocache iter in userObjectsManager.Geocaches)
            {
                // The Select-from-list button is enabled only when some other cache holds at least
                // one bug.
                foreach (GeocacheTravelBug tb in iter.TravelBugs)
                {
                    //allow selecting bug from other caches only if there is one
                    if (iter.ID != geoCache.ID)
                        buttonItemSelectFromList.Enabled = true;

                    //create information about travel bug
                    TravelBugDetails.TravelBugInfo tbInfo = new TravelBugDetails.TravelBugInfo(tb);
                    allTravelBugsInfo.Add(tbInfo);
                    if (tb.Geocache.ID == geoCache.ID)
                       travelBugsInfo.Add(tbInfo);
                }
            }

            // Field initializers run before this body, so the ID column gets an ascending icon
            // that matches sortField and sortOrder.
            listTravelBugs.SetSortIcon(columnHeaderTravelBugID.DisplayIndex, sortOrder);
            // Null for both means the first display has no selection and no focused row.
            InitListTravelBugs(null, null);
        }
        enum SortField { ID, Name };
        private SortOrder sortOrder = SortOrder.Ascending;

        /// <summary>
        /// Comparison passed to List.Sort, using culture-aware String.Compare on the reference or
        /// the name; descending negates the result, so references "TB1" and "TB2" give a negative
        /// value ascending and a positive one descending.
        /// </summary>
        private int Compare(TravelBugDetails.TravelBugInfo item1, TravelBugDetails.TravelBugInfo item2)
        {
            int result;

            if (sortField == SortField.ID)
                result = String.Compare(item1.reference, item2.reference);
            else
                result = String.Compare(item1.name, item2.name);

            if (sortOrder == SortOrder.Descending)
                result = -result;
            return result;
        }

        /// <summary>
        /// Rebuilds every row from travelBugsInfo, then reselects and refocuses the given entries,
        /// matched by reference identity rather than by value.
        /// </summary>
        private void InitListTravelBugs(List<TravelBugDetails.TravelBugInfo> selectedTravelBugs,
            TravelBugDetails.TravelBugInfo focusedTravelBug)
        {
            // The early return below also calls EndUpdate, so every path closes the update.
            listTravelBugs.BeginUpdate();

            listTravelBugs.Items.Clear();
            //if there is no cache or the list holds no travel bugs - exit (bugs added here are
            //attached to the cache only on OK)
            if (geoCache == null || travelBugsInfo.Count == 0)
            {
                listTravelBugs.EndUpdate();
                return;
            }

            //sort list of travel bug
            travelBugsInfo.Sort(Compare);

            //display list of travel bugs
            foreach (TravelBugDetails.TravelBugInfo tb in travelBugsInfo)
            {
                // A null name becomes an empty subitem so the name column still has a cell in each
                // row.
                ListViewItem item = new ListViewItem(tb.reference);
                if (tb.name == null)
                    item.SubItems.Add("");
                else
                    item.SubItems.Add(tb.name);
                // The Tag links the row to its info object; edit, delete and sort read it back.
                item.Tag = tb;
                listTravelBugs.Items.Add(item);

                if (tb == focusedTravelBug)
                    item.Focused = true;  

                if (selectedTravelBugs != null)
                {
                    foreach (TravelBugDetails.TravelBugInfo sel in selectedTravelBugs)
                    {
                        if (tb == sel)
                            item.Selected = true;
                    }
                }
            }

            if (listTravelBugs.FocusedItem != null)
                listTravelBugs.FocusedItem.EnsureVisible();
            // Called directly so the Delete and Edit buttons match the rebuilt selection.
            listTravelBugs_SelectedIndexChanged(this, null);

            listTravelBugs.EndUpdate();
        }

        /// <summary>
        /// Edits only the first selected row; the Edit button is enabled only for exactly one. If
        /// the dialog is not confirmed, the method returns and the list is not redrawn.
        /// </summary>
        private void EditSelectedTravelBug()
        {
            foreach (ListViewItem item in listTravelBugs.SelectedItems)
            {
                TravelBugDetails.TravelBugInfo info = item.Tag as TravelBugDetails.TravelBugInfo;

                // The info instance itself goes to the dialog and is shown again afterwards, so
                // whatever the dialog changes in it reaches both lists.
                TravelBugDetails travelBugDetails = new TravelBugDetails(info, allTravelBugsInfo);
                if (travelBugDetails.ShowDialog() != DialogResult.OK)
                    return;

                List<TravelBugDetails.TravelBugInfo> selectedTB 
                    = new List<TravelBugDetails.TravelBugInfo>();
                selectedTB.Add(info);

                TravelBugDetails.TravelBugInfo focused = null;
                if (listTravelBugs.FocusedItem != null)
                    focused = listTravelBugs.FocusedItem.Tag as TravelBugDetails.TravelBugInfo;
                // Redrawing re-sorts, so a changed reference or name moves the row, which stays
                // selected.
                InitListTravelBugs(selectedTB, focused);
                break;
            }
        }

        /// <summary>
        /// Removes the selected bugs from both lists and from the view; the stored bug is deleted
        /// only on OK, because it no longer has a match in allTravelBugsInfo.
        /// </summary>
        private void DeleteSelectedTravelBugs()
        {
            foreach (ListViewItem item in listTravelBugs.SelectedItems)
            {
                TravelBugDetails.TravelBugInfo info = item.Tag as TravelBugDetails.TravelBugInfo;
                allTravelBugsInfo.Remove(info);
                travelBugsInfo.Remove(info);
                item.Remove();
            }

            // Reselects the focused row, if any, so a row stays selected after deleting.
            if (listTravelBugs.FocusedItem != null)
                listTravelBugs.FocusedItem.Selected = true;
        }

        #region buttons events

        private void buttonItemAdd_Click(object sender, EventArgs e)
        {
            // The cache is passed for a new bug, along with every known bug.
            TravelBugDetails travelBugDetails = new TravelBugDetails(geoCache, allTravelBugsInfo);
            if (travelBugDetails.ShowDialog() != DialogResult.OK)
                return;

            TravelBugDetails.TravelBugInfo info = travelBugDetails.TravelBugInformation;
            // The new info goes into both lists; it becomes a stored bug only when OK is pressed.
            this.allTravelBugsInfo.Add(info);
            this.travelBugsInfo.Add(info);

            List<TravelBugDetails.TravelBugInfo> selectedTravelBugs = new List<TravelBugDetails.TravelBugInfo>();
            selectedTravelBugs.Add(info);
            InitListTravelBugs(selectedTravelBugs, info);
        }

        private void buttonItemEdit_Click(object sender, EventArgs e)
        {
            EditSelectedTravelBug();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            //update existing or delete travel bugs
            foreach (Geocache cache in userObjectsManager.Geocaches)
            {
                // A snapshot, since moving a bug to its cache or deleting it changes the list.
                foreach (GeocacheTravelBug tb in new List<GeocacheTravelBug>(cache.TravelBugs))
                {
                    // A stored bug counts as deleted unless some info has the same TBID.
                    bool deleteTB = true;

                    foreach (TravelBugDetails.TravelBugInfo iter in allTravelBugsInfo)
                    {
                        if (tb.id == (ulong)iter.TBID)
                        {
                            tb.name = iter.name;
                            tb.travelBugRef = iter.reference;
                            if ((tb.Geocache != null && iter.cache != null) 
                                || (tb.Geocache != null && tb.Geocache.ID != iter.cache.ID))
                                tb.Geocache = iter.cache;

                            deleteTB = false;
                            break;
                        }
                    }
                    //if there is no such travel bug we delete it
                    if (deleteTB)
                        tb.Delete();
                }
            }

            //add new travel bugs
            foreach (TravelBugDetails.TravelBugInfo iter in allTravelBugsInfo)
            {
                // Entries with TBID -1 get a new GeocacheTravelBug with the default tbSID from
                // UDSAccess.
                if (iter.TBID == -1)
                {
                    GeocacheTravelBug addTB = new GeocacheTravelBug();
                    addTB.tbSID = Utils.UDSAccess.GetDefaultTBSID(userObjectsManager);
                    addTB.name = iter.name;
                    addTB.travelBugRef = iter.reference;
                    // Each new bug is attached to the edited cache.
                    addTB.Geocache = geoCache;
                }
            }

            //Set the dialog result for the form to OK
            DialogResult = DialogResult.OK;
            //Close the form
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer also sets this button as CancelButton with DialogResult Cancel, so Esc
            // ends the dialog the same way.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region listTravelBugs event handlers
        /// <summary>
        /// Delete works on one or more selected rows; Edit needs exactly one.
        /// </summary>
        private void listTravelBugs_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonItemDelete.Enabled = (listTravelBugs.SelectedItems.Count > 0);
            buttonItemEdit.Enabled = (listTravelBugs.SelectedItems.Count == 1);
        }

        /// <summary>
        /// Clicking the sorted column flips the order; clicking the other column sorts it
        /// ascending. For example, with ID ascending, clicking ID gives ID descending, and clicking
        /// Name then gives Name ascending.
        /// </summary>
        private void listTravelBugs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            //determine if clicked column is already the column that is being sorted
            if ((e.Column == columnHeaderTravelBugID.DisplayIndex) &&
                (sortField == SortField.ID) || //reverse sort oreder
                (e.Column == columnHeaderTravelBugName.DisplayIndex) &&
                (sortField == SortField.Name))
            {
                if (sortOrder == SortOrder.Ascending)
                    sortOrder = SortOrder.Descending;
                else
                    sortOrder = SortOrder.Ascending;
            }
            else
                sortOrder = SortOrder.Ascending;

            //set sort field extension for icon in column header
            if (e.Column == columnHeaderTravelBugID.DisplayIndex)
                sortField = SortField.ID;
            else
                sortField = SortField.Name;

            listTravelBugs.SetSortIcon(e.Column, sortOrder);

            //refreash list of travel bugs
            List<TravelBugDetails.TravelBugInfo> selectedTravelBugs 
                = new List<TravelBugDetails.TravelBugInfo>();
            // Selection and focus are captured before InitListTravelBugs clears the items.
            foreach (ListViewItem item in listTravelBugs.SelectedItems)
            {
                selectedTravelBugs.Add(item.Tag as TravelBugDetails.TravelBugInfo);
            }
            TravelBugDetails.TravelBugInfo focused = null;
            if (listTravelBugs.FocusedItem != null)
                focused = listTravelBugs.FocusedItem.Tag as TravelBugDetails.TravelBugInfo;
            InitListTravelBugs(selectedTravelBugs, focused);
        }

        private void listTravelBugs_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key does the same as the toolbar Delete button.
            if (e.KeyCode == Keys.Delete)
                DeleteSelectedTravelBugs();
        }

        #endregion

        /// <summary>
        /// Adds the bugs picked in SelectTravelBug to this cache's list; allTravelBugsInfo already
        /// holds them.
        /// </summary>
        private void buttonItemSelectFromList_Click(object sender, EventArgs e)
        {
            SelectTravelBug selectedTravelBugForm = new SelectTravelBug(allTravelBugsInfo, geoCache);
            if (selectedTravelBugForm.ShowDialog() != DialogResult.OK)
                return;

            foreach (TravelBugDetails.TravelBugInfo selected in selectedTravelBugForm.SelectedTravelBug)
                travelBugsInfo.Add(selected);

            //check if there travel bug from different cache than selected
            bool buttonEnabled = false;
            // Keeps the button enabled only while some known bug still belongs to a cache other
            // than this one.
            foreach (TravelBugDetails.TravelBugInfo iter in allTravelBugsInfo)
            {
                if (iter.cache.ID != geoCache.ID)
                {
                    buttonEnabled = true;
                    break;
                }
            }

            buttonItemSelectFromList.Enabled = buttonEnabled;

            TravelBugDetails.TravelBugInfo focused = null;
            // The first picked bug takes focus, and all picked bugs are selected in the redrawn
            // list.
            if (selectedTravelBugForm.SelectedTravelBug.Count > 0)
                focused = selectedTravelBugForm.SelectedTravelBug[0];
            InitListTravelBugs(selectedTravelBugForm.SelectedTravelBug, focused);
        }

        /// <summary>
        /// Same action as the Delete key in the list.
        /// </summary>
        private void buttonItemDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedTravelBugs();
        }
    }
}
