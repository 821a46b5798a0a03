using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MapEngine;
using MapSend.Communication;
using MapSend.MyGPS;
using MapSend.MyGPS.UserDataForms;
using MapSend.Utils;
using DevComponents.DotNetBar;

namespace MapSend.LeftControlPanel
{
    /// <summary>
    /// The second tab of the GPS pane: the map files on the connected unit and the user data read
    /// from it (waypoints, geocaches, routes, tracks). Ticking an object shows it on the map; a
    /// double click edits it on the unit; Delete removes it from the unit.
    /// </summary>
    public partial class GPSMapsAndUserDataPanel : UserControl
    {
        /// <summary>
        /// The panel of the GPS pane, reached by the static members.
        /// </summary>
        private static GPSMapsAndUserDataPanel instance = null;

        private MapSendContext mapsendContext;
        /// <summary>
        /// Set while the tree is filled, so that the ticks set by code show or hide nothing.
        /// </summary>
        private bool isFilling = false;

        public GPSMapsAndUserDataPanel(MapSendContext mapsendContext, MainMapView map)
        {
            InitializeComponent();
            this.mapsendContext = mapsendContext;
            instance = this;

            treeViewData.ImageList = mapsendContext.CommonIconsListSmall.ImageList;
            labelUpdating.Text = Properties.Resources.stringGPSContentUpdate;
            labelUpdating.Visible = false;

            UnitDataManager.RemoteUDSDataUpdated += new UnitDataManager.RemoteUDSDataUpdatedHandler(OnRemoteUDSDataUpdated);
            // The maps are listed as soon as a unit is there, before (or without) its user data.
            CurrentDevice.GPSConnectionChanged += new EventHandler(OnDeviceChanged);
            CurrentDevice.DeviceContentIsChanged += new EventHandler(OnDeviceChanged);
        }

        /// <summary>
        /// Empties the panel (the unit is gone or could not be read).
        /// </summary>
        public static void Clear()
        {
            if (instance != null)
            {
                instance.treeViewData.Nodes.Clear();
            }
        }

        /// <summary>
        /// Shows or hides the note that the unit's content is being read.
        /// </summary>
        public static void SwitchUpdatingProgress(bool updating)
        {
            if (instance != null)
            {
                instance.labelUpdating.Visible = updating;
            }
        }

        private void OnRemoteUDSDataUpdated(object sender, UnitDataManager.RemoteUDSDataUpdatedEventArgs e)
        {
            SetData(e.remoteData);
        }

        private void OnDeviceChanged(object sender, EventArgs e)
        {
            SetData(mapsendContext.UnitDataManager.CachedRemoteUDSObjects);
        }

        private void SetData(Dictionary<UInt32, UnitDataManager.UDSObjectInfo> remoteData)
        {
            isFilling = true;
            treeViewData.BeginUpdate();
            treeViewData.Nodes.Clear();

            AddMaps();

            UserDataType[] types = { UserDataType.Waypoint, UserDataType.Geocache, UserDataType.Route, UserDataType.Track };
            foreach (UserDataType type in types)
            {
                TreeNode group = new TreeNode(Grouping.GetGroupName(type));
                group.ImageIndex = group.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(type);
                bool allVisible = true;
                foreach (KeyValuePair<UInt32, UnitDataManager.UDSObjectInfo> pair in remoteData)
                {
                    if (pair.Value.udsType != type)
                    {
                        continue;
                    }
                    TreeNode node = new TreeNode(pair.Value.cachedData.Name);
                    node.ImageIndex = node.SelectedImageIndex = pair.Value.iconIndex;
                    node.Checked = pair.Value.isVisible;
                    node.Tag = pair.Key;
                    group.Nodes.Add(node);
                    allVisible &= pair.Value.isVisible;
                }
                group.Text += " (" + group.Nodes.Count.ToString() + ")";
                group.Checked = group.Nodes.Count > 0 && allVisible;
                treeViewData.Nodes.Add(group);
            }

            treeViewData.EndUpdate();
            isFilling = false;
        }

        /// <summary>
        /// The map files in the unit's folders of detailed and base maps, a node for each folder.
        /// </summary>
        private void AddMaps()
        {
            DeviceProtocol device = CurrentDevice.Device;
            if (device == null)
            {
                return;
            }

            AddMaps(device, DeviceProtocol.SpecialFolder.DetailMaps, Properties.Resources.stringMapsDetailed);
            AddMaps(device, DeviceProtocol.SpecialFolder.BaseMaps, Properties.Resources.stringMapsBackground);
        }

        private void AddMaps(DeviceProtocol device, DeviceProtocol.SpecialFolder folder, string name)
        {
            TreeNode group = new TreeNode(name);
            group.ImageIndex = group.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(UserDataType.Folder);
            try
            {
                foreach (DeviceProtocol.FileInfo file in device.FindFiles(device.GetSpecialFolderPath(folder), true))
                {
                    if (!file.isDirectory)
                    {
                        TreeNode node = new TreeNode(Path.GetFileName(file.filePath) + " (" + Common.FormateFileSize(file.fileSize) + ")");
                        node.ImageIndex = node.SelectedImageIndex = group.ImageIndex;
                        group.Nodes.Add(node);
                    }
                }
            }
            catch
            {
                // A unit without this folder lists no maps from it.
            }
            treeViewData.Nodes.Add(group);
        }

        /// <summary>
        /// Shows the ticked objects on the map and hides the others; a group's tick goes to all
        /// its objects.
        /// </summary>
        private void treeViewData_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (isFilling)
            {
                return;
            }

            List<uint> ids = new List<uint>();
            if (e.Node.Tag is uint)
            {
                ids.Add((uint)e.Node.Tag);
            }
            else
            {
                foreach (TreeNode node in e.Node.Nodes)
                {
                    if (node.Tag is uint)
                    {
                        ids.Add((uint)node.Tag);
                    }
                }
            }
            if (ids.Count == 0)
            {
                return;
            }

            UnitDataManager dataManager = mapsendContext.UnitDataManager;
            if (e.Node.Checked)
            {
                dataManager.ShowObjectsOnMap(ids);
            }
            else
            {
                dataManager.HideObjectsOnMap(ids);
            }
            SetData(dataManager.CachedRemoteUDSObjects);
        }

        private void treeViewData_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !(e.Node.Tag is uint))
            {
                return;
            }

            uint id = (uint)e.Node.Tag;
            Form dlg = null;
            switch (mapsendContext.UnitDataManager.CachedRemoteUDSObjects[id].udsType)
            {
                case UserDataType.Waypoint:
                    dlg = new WaypointRemoteEdit(id, mapsendContext);
                    break;
                case UserDataType.Geocache:
                    dlg = new GeocacheRemoteEdit(id, mapsendContext);
                    break;
                case UserDataType.Route:
                    dlg = new RouteRemoteEdit(id, mapsendContext);
                    break;
            }
            if (dlg != null)
            {
                dlg.ShowDialog(this);
                dlg.Dispose();
            }
        }

        private void treeViewData_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode node = treeViewData.SelectedNode;
            if (e.KeyCode != Keys.Delete || node == null || !(node.Tag is uint))
            {
                return;
            }

            uint id = (uint)node.Tag;
            UserDataType type = mapsendContext.UnitDataManager.CachedRemoteUDSObjects[id].udsType;
            string question = string.Format(Properties.Resources.ObjectDeleteWarning, UDSAccess.GetUITypeName(type), node.Text);
            if (MessageBoxEx.Show(this, question, Properties.Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                mapsendContext.UnitDataManager.DeleteUserObj(type, id);
            }
        }
    }
}
