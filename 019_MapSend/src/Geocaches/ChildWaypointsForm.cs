using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using UserObjectsBase;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    /// <summary>
    /// Lists the child waypoints that ChildWaypointsMan linked to one geocache. "Show on map"
    /// centres the main map on the chosen waypoint and raises SwitchToMainMap, so the owner can
    /// bring the map forward.
    /// </summary>
    public partial class ChildWaypointsForm : Office2007Form
    {
        private MapSendContext mapsendContext;

        /// <summary>
        /// Raised after the map was moved to a waypoint; the dialog closes right after.
        /// </summary>
        public event EventHandler SwitchToMainMap;

        public ChildWaypointsForm(string cacheName, List<uint> wptIds, MapSendContext context)
        {
            InitializeComponent();

            mapsendContext = context;
            Text = cacheName + " - " + Properties.Resources.stringUDSWaypoints;
            listViewWaypoints.SmallImageList = context.CommonIconsListSmall.ImageList;

            listViewWaypoints.BeginUpdate();
            if (wptIds != null)
            {
                foreach (uint id in wptIds)
                {
                    // A waypoint deleted since the links were found is skipped.
                    Waypoint wpt = UDSAccess.GetWaypointByID(context.UserObjectsManager, id);
                    if (wpt == null)
                        continue;

                    ListViewItem item = new ListViewItem(wpt.Name);
                    item.ImageIndex = context.CommonIconsListSmall.GetIconIndex(UserDataType.Waypoint, wpt.SymbolName);
                    item.SubItems.Add(CoordinateTransformFactory.currentCT.GetCoordinatesString(wpt.Longitude, -wpt.Latitude));
                    item.SubItems.Add(wpt.Comment);
                    item.Tag = wpt;
                    listViewWaypoints.Items.Add(item);
                }
            }
            listViewWaypoints.EndUpdate();

            if (listViewWaypoints.Items.Count > 0)
                listViewWaypoints.Items[0].Selected = true;
            buttonShowOnMap.Enabled = listViewWaypoints.SelectedItems.Count == 1;
        }

        private void ShowSelectedWaypoint()
        {
            if (listViewWaypoints.SelectedItems.Count != 1)
                return;

            Waypoint wpt = listViewWaypoints.SelectedItems[0].Tag as Waypoint;
            MainFrame2007.Instance.MainWindowControl.MainView.GoTo(new UserObjectDesc(wpt), true);

            if (SwitchToMainMap != null)
                SwitchToMainMap(this, EventArgs.Empty);

            Close();
        }

        private void buttonShowOnMap_Click(object sender, EventArgs e)
        {
            ShowSelectedWaypoint();
        }

        private void listViewWaypoints_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowSelectedWaypoint();
        }

        private void listViewWaypoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonShowOnMap.Enabled = listViewWaypoints.SelectedItems.Count == 1;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
