/*
 * Shows the travel bugs of one geocache in a details list that the user can sort by clicking the
 * column headers. The constructor wraps each travel bug once in a TravelBugDetails.TravelBugInfo,
 * keeps the results in travelBugsInfo, and fills the list through InitListTravelBugs. A header
 * click updates the shared sortField and sortOrder fields. It also records which entries were
 * selected and focused, then rebuilds the list, so Compare reads the new fields and the selection
 * survives the reordering.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using UserObjectsBase;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    public partial class TrackableDetails : DevComponents.DotNetBar.Office2007Form
    {

        /// <summary>
        /// Column the list is sorted by: ID for the reference column, Name for the name column.
        /// </summary>
        enum SortField
        {
            ID,
            Name,
        }
        SortOrder sortOrder = SortOrder.Ascending;
        /// <summary>
        /// Starts at ID, the enum's first member, which matches the sort icon the constructor puts
        /// on the ID column.
        /// </summary>
        SortField sortField;
        Geocache geoCache;
        /// <summary>
        /// Built once in the constructor. Each list item's Tag points to one of these entries,
        /// which lets a rebuild find the previously selected and focused entries again.
        /// </summary>
        List<TravelBugDetails.TravelBugInfo> travelBugsInfo;

        public TrackableDetails(Geocache geoCache)
        {
            InitializeComponent();

            // Every item uses image index 0, so this single image serves all rows.
            ImageList imList = new ImageList();
            imList.ImageSize = new Size(32, 32);
            // Beside the program (this assembly, also when a test runner hosts it), with the system's
            // separator: GDI+ under Mono opens no backslash path.
            imList.Images.Add(new Bitmap((System.IO.Path.GetDirectoryName(typeof(TrackableDetails).Assembly.Location) +
                "\\Media\\Library\\Travel_bugs.png").Replace('\\', System.IO.Path.DirectorySeparatorChar)));
            listTravelBugs.SmallImageList = imList;

            this.geoCache = geoCache;

            travelBugsInfo = new List<TravelBugDetails.TravelBugInfo>();
            foreach (GeocacheTravelBug travelBug in geoCache.TravelBugs)
            {
                TravelBugDetails.TravelBugInfo tbInfo = new TravelBugDetails.TravelBugInfo(travelBug);
                travelBugsInfo.Add(tbInfo);
            }

           listTravelBugs.SetSortIcon(columnHeaderTravelBugID.DisplayIndex, sortOrder);

            InitListTravelBugs(null, null);
        }

        /// <summary>
        /// Clears and refills the list in the current sort order, reselecting the entries in
        /// selectedTravelBugs and focusing focusedTravelBug; either may be null. BeginUpdate and
        /// EndUpdate stop the control from repainting for each added item.
        /// </summary>
        void InitListTravelBugs(List<TravelBugDetails.TravelBugInfo> selectedTravelBugs, TravelBugDetails.TravelBugInfo focusedTravelBug)
        {
            listTravelBugs.BeginUpdate();

            listTravelBugs.Items.Clear();
            if (geoCache != null && geoCache.TravelBugs.Count != 0)
            {
                // Sorts travelBugsInfo in place, so the stored order changes too. List.Sort is not
                // stable, so entries that compare equal may swap.
                travelBugsInfo.Sort(Compare);
                foreach (TravelBugDetails.TravelBugInfo tbInfo in travelBugsInfo)
                {                 
                    ListViewItem item = new ListViewItem(tbInfo.reference);
                    // A missing name still gets an empty subitem, which keeps the name column
                    // aligned.
                    if (tbInfo.name == null)
                    {
                        item.SubItems.Add("");
                    }
                    else
                    {
                        item.SubItems.Add(tbInfo.name);
                    }
                    item.Tag = tbInfo;
                    item.ImageIndex = 0;
                    listTravelBugs.Items.Add(item);

                    if (tbInfo == focusedTravelBug)
                    {
                        item.Focused = true;
                    }
                    if (selectedTravelBugs != null)
                    {
                        foreach (TravelBugDetails.TravelBugInfo selectedTb in selectedTravelBugs)
                        {
                            if (tbInfo == selectedTb)
                            {
                                item.Selected = true;
                            }
                        }
                    }
                }
            }

            // Scrolls the restored focused row into view after a resort has moved it.
            if (listTravelBugs.FocusedItem != null)
            {
                listTravelBugs.FocusedItem.EnsureVisible();
            }

            listTravelBugs.EndUpdate();
        }

        /// <summary>
        /// Compares by the current sortField and flips the sign for descending order.
        /// string.Compare is culture-sensitive and places null before any string, so in ascending
        /// order bugs without a name come first. For example, TB10 against TB2 gives a negative
        /// result, so TB10 sorts first.
        /// </summary>
        int Compare(TravelBugDetails.TravelBugInfo item1, TravelBugDetails.TravelBugInfo item2)
        {
            int result;

            if (sortField == SortField.ID)
            {
                result = string.Compare(item1.reference, item2.reference);
            }
            else
            {
                result = string.Compare(item1.name, item2.name);
            }
            if (sortOrder == SortOrder.Descending)
            {
                result = -result;
            }

            return result;
        }

        /// <summary>
        /// A click on the column already sorted on toggles the direction; a click on the other
        /// column switches to it in ascending order. For example, with ID ascending, clicking ID
        /// gives ID descending, and clicking Name after that gives Name ascending.
        /// </summary>
        private void listTravelBugs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == columnHeaderTravelBugID.DisplayIndex && sortField == SortField.ID ||
                e.Column == columnHeaderTravelBugName.DisplayIndex && sortField == SortField.Name)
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

            if (e.Column == columnHeaderTravelBugID.DisplayIndex)
            {
                sortField = SortField.ID;
            }
            else
            {
                sortField = SortField.Name;
            }

            listTravelBugs.SetSortIcon(e.Column, sortOrder);

            // Selection and focus are captured before the rebuild, because clearing the items
            // loses them.
            List<TravelBugDetails.TravelBugInfo> selectedTravelBugs = new List<TravelBugDetails.TravelBugInfo>();
            foreach (ListViewItem item in listTravelBugs.SelectedItems)
            {
                selectedTravelBugs.Add(item.Tag as TravelBugDetails.TravelBugInfo);
            }
            TravelBugDetails.TravelBugInfo focusedTB = null;
            if (listTravelBugs.FocusedItem != null)
            {
                focusedTB = listTravelBugs.FocusedItem.Tag as TravelBugDetails.TravelBugInfo;
            }
            InitListTravelBugs(selectedTravelBugs, focusedTB);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }
    }
}
