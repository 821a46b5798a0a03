/*
 * Shows the places of a MapPlacesList in a single-select list, with each item's Tag holding its
 * place. The buttons act on the selected place, and Rename and Delete are enabled only when that
 * place's CanDelete is true. After a rename or delete the list is saved and the view is rebuilt
 * through FillList, which also refreshes the buttons.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Properties;

namespace MapSend
{
    /// <summary>
    /// The saved places (regions and views): show one on the map, rename it or delete it. The
    /// built-in places can be shown but not renamed or deleted.
    /// </summary>
    public partial class ListOfLocationForm : Office2007Form
    {
        private MainMapView mainMapView;
        private MapPlacesList mapPlaces;

        public ListOfLocationForm(MainMapView mainMapView, MapPlacesList mapPlaces)
        {
            InitializeComponent();
            this.mainMapView = mainMapView;
            this.mapPlaces = mapPlaces;
            Text = Resources.stringMainFrameRegionMenuRegions.Replace("...", "");
            FillList();
        }

        private void FillList()
        {
            // Rebuilding empties the selection, so UpdateButtons runs at the end to disable the
            // buttons that need a selected place.
            listViewPlaces.BeginUpdate();
            listViewPlaces.Items.Clear();
            foreach (MapPlaceBase place in mapPlaces)
            {
                ListViewItem item = new ListViewItem(place.Name);
                item.Tag = place;
                listViewPlaces.Items.Add(item);
            }
            listViewPlaces.EndUpdate();
            UpdateButtons();
        }

        private MapPlaceBase SelectedPlace
        {
            get
            {
                // Returns null for no selection; MultiSelect is false, so more than one selected
                // item does not occur in practice.
                if (listViewPlaces.SelectedItems.Count != 1)
                    return null;
                return listViewPlaces.SelectedItems[0].Tag as MapPlaceBase;
            }
        }

        private void UpdateButtons()
        {
            MapPlaceBase place = SelectedPlace;
            buttonShow.Enabled = place != null;
            buttonRename.Enabled = place != null && place.CanDelete;
            buttonDelete.Enabled = place != null && place.CanDelete;
        }

        private void listViewPlaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void buttonShow_Click(object sender, EventArgs e)
        {
            // The list's double click is also wired here, so it needs the same null check as the
            // button.
            MapPlaceBase place = SelectedPlace;
            if (place == null)
                return;
            place.OnClick(this, e);
            mainMapView.MapView.DrawMap(true);
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            MapPlaceBase place = SelectedPlace;
            if (place == null)
                return;
            SaveCurrentViewForm form = new SaveCurrentViewForm(mapPlaces, place);
            // The place is saved and the list reloaded only when the dialog ends with OK.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                mapPlaces.Save();
                FillList();
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            MapPlaceBase place = SelectedPlace;
            // CanDelete is checked here as well as in UpdateButtons, so built-in places are never
            // removed even if this handler runs some other way.
            if (place == null || !place.CanDelete)
                return;
            mapPlaces.Delete(place);
            mapPlaces.Save();
            FillList();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
