/*
 * Shows a dialog that lists the layers of one active map with a checkbox each and pushes the
 * user's choices to the map engine's visibility manager. Start picks the map through InitMapInfo,
 * which also fills the map's absolute region IDs, and only then calls SetData, which reads those
 * IDs to build the list. ApplyChanges writes the changed checkboxes back to every matching region
 * and clears the tile cache once if anything changed. The form closes itself when the context
 * reports a new maps container, and it unsubscribes from that event in Dispose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Utils;
using MapEngine;

namespace MapSend.Map
{
    /// <summary>
    /// Summary description for LayersVisibilityForm.
    /// </summary>
    public class LayersVisibilityForm : Office2007Form
    {
        private System.ComponentModel.IContainer components;
        private IconDrawer iconDrawer;
        /// <summary>
        /// Used both as the image size of the two image lists and as the size requested for each
        /// layer icon, so rows and icons match.
        /// </summary>
        private Size iconsSize = new Size(32, 32);
        private DevComponents.DotNetBar.LabelX labelMap;
        private DevComponents.DotNetBar.LabelX labelMapName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listViewLayers;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private MapInfo activeMapInfo;
        /// <summary>
        /// Absolute region IDs of the chosen map, which InitMapInfo fills as one consecutive run
        /// starting at that map's offset.
        /// </summary>
        private List<uint> mapRegionsIDs;
        private ButtonX buttonApply;
        private MapSendContext context;
        private MapsInfoManager mapsInfoManager;

        #region Lifecycle

        public LayersVisibilityForm(MapSendContext context)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            listViewLayers.SmallImageList = new ImageList();
            listViewLayers.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            listViewLayers.SmallImageList.ImageSize = iconsSize;
            // With CheckBoxes on, the ListView takes state image 0 for unchecked and 1 for
            // checked, so these two bitmaps must be added in this order.
            listViewLayers.StateImageList = new ImageList();
            listViewLayers.StateImageList.ColorDepth = ColorDepth.Depth32Bit;
            listViewLayers.StateImageList.ImageSize = iconsSize;
            listViewLayers.StateImageList.Images.Add(new Bitmap(Application.StartupPath + "\\Media\\Unchecked_box.png"));
            listViewLayers.StateImageList.Images.Add(new Bitmap(Application.StartupPath + "\\Media\\Checked_box.png"));

            this.context = context;
            // The same manager is shared with the icon drawer, so icons and layer lookups use the
            // same layer numbering.
            mapsInfoManager = context.MapEngine.CreateMapsInfoManager();
            this.iconDrawer = new IconDrawer(mapsInfoManager);
            this.context.MapsContainerChanged += OnMapsContainerChanged;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The context outlives the form, so the handler is removed here to keep it from
                // calling Close on a disposed form.
                this.context.MapsContainerChanged -= OnMapsContainerChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        public bool Start()
        {
            // SetData indexes mapRegionsIDs and activeMapInfo, so it must not run unless a
            // suitable map was found.
            if (!InitMapInfo())
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringLayersVisibilityChangeImpossible, Properties.Resources.StringWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            SetData();
            // Disabled after the list is filled, so any ItemChecked raised while filling is undone
            // and Apply turns on only after a user change.
            this.buttonApply.Enabled = false;
            this.Show(MainFrame2007.Instance);
            return true;
        }

        private void SetData()
        {
            List<Layer> visibilityList = this.activeMapInfo.layer_vis_data;
            if (visibilityList != null)
            {
                VisibilityManager visManager = context.MapEngine.VisMgr;
                for (int i = 0; i < visibilityList.Count; i++)
                {
                    Layer layer = visibilityList[i];
                    // The layer's absolute number is taken from the map's first region only, and
                    // that number drives the type check, the initial checkbox state and the icon.
                    UInt32 layerID = this.mapsInfoManager.GetAbsLayNoInMap(this.mapRegionsIDs[0], (UInt32)layer.layer_id);
                    MapEngine.ObjectType objectType = this.mapsInfoManager.GetLayerInfo(layerID).ObjType;
                    // Text-label and not-visible layers are skipped and never get a row.
                    switch (objectType)
                    {
                        // no need them
                        case MapEngine.ObjectType.TxtLabel:
                        case MapEngine.ObjectType.NotVisible:
                            continue;
                    }

                    ListViewItem item = new ListViewItem(layer.name);
                    item.Checked = visManager.IsLayerVisible(layerID);
                    item.Tag = layer;

                    Bitmap icon = this.iconDrawer.DrawIconForLayer((int)layerID, this.iconsSize.Width, this.iconsSize.Height);
                    // A layer whose icon cannot be drawn gets no row either, so the list can be
                    // shorter than the layer data.
                    if(icon != null)
                    {
                        listViewLayers.SmallImageList.Images.Add(icon);
                        item.ImageIndex = listViewLayers.SmallImageList.Images.Count - 1;
                        listViewLayers.Items.Add(item);
                    }
                }
                listViewLayers.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        private bool InitMapInfo()
        {
            MapsContainer mapContainer = this.context.MapsContainer;
            UInt32 regionID = 0;

            // check only for active maps but get absolute region id
            for (int i = 0; i < mapContainer.Size && regionID < this.mapsInfoManager.MapsQty; i++)
            {
                MapInfo mapInfo = mapContainer.At(i);
                if (mapInfo.active)
                {
                    // Only the map's first region is tested for having layers before the map is
                    // accepted.
                    if (this.mapsInfoManager.GetLayersQtyInMap(regionID) > 0 && IsMapGood(mapInfo))
                    {
                        this.activeMapInfo = mapInfo;
                        this.labelMapName.Text = this.activeMapInfo.map_name;
                        this.mapRegionsIDs = new List<uint>(mapInfo.regions_qty);
                        for (int j = 0; j < mapInfo.regions_qty; j++)
                        {
                            this.mapRegionsIDs.Add(regionID);
                            regionID++;
                        }
                        break;
                    }

                    // increment offset in absolute regions table
                    regionID += (UInt32)mapInfo.regions_qty;
                }
            }
            // Null here means no active map passed the checks, and Start then warns and does not
            // show the form.
            return this.activeMapInfo != null;
        }

        private bool IsMapGood(MapInfo map)
        {
            // Only LightLayer maps qualify. Among those, the Other and Unknown subtypes are
            // accepted outright, and any other subtype must carry the flag checked below.
            if(map.map_type != MapType.LightLayer)
            {
                return false;
            }

            if (map.map_subtype == MapSubtype.Other || map.map_subtype == MapSubtype.Unknown)
            {
                return true;
            }

            if (map.msf_info_titles != null && map.msf_info_values != null)
            {
                // Titles and values are parallel lists read by the same index. A title matching
                // is_msdk_map in any letter case must have the value exactly "1".
                for (int i = 0; i < map.msf_info_titles.Count; i++)
                {
                    if (map.msf_info_titles[i].ToLower() == "is_msdk_map")
                    {
                        if (map.msf_info_values[i] == "1")
                            return true;
                    }
                }
            }

            return false;
        }

        private void ApplyChanges()
        {
            VisibilityManager visManager = context.MapEngine.VisMgr;

            bool updateNeeded = false;
            foreach (ListViewItem item in listViewLayers.Items)
            {
                Layer layer = item.Tag as Layer;
                // Rows without a Layer tag or with a negative layer ID are left alone.
                if (layer != null && layer.layer_id >= 0)
                {
                    bool visibilityChanged = layer.isVisible != item.Checked;
                    for (int i = 0; i < this.mapRegionsIDs.Count; i++)
                    {
                        // A region is updated only if its layer count equals the map's layer data
                        // count. For example, with three regions of which two match, a changed
                        // layer is set visible or hidden twice.
                        if (this.mapsInfoManager.GetLayersQtyInMap(this.mapRegionsIDs[i]) == this.activeMapInfo.layer_vis_data.Count)
                        {
                            // The comparison is against the stored isVisible flag, not the live
                            // engine state. It is taken once per layer, so every matching region
                            // gets the new visibility.
                            if (visibilityChanged)
                            {
                                UInt32 layerID = this.mapsInfoManager.GetAbsLayNoInMap(this.mapRegionsIDs[i], (UInt32)layer.layer_id);
                                visManager.SetLayerVisibility(layerID, item.Checked);
                                layer.isVisible = item.Checked;
                                updateNeeded = true;
                            }
                        }

                    }
                }
            }
            // The tile cache is cleared once per apply, and only if at least one layer changed.
            if (updateNeeded)
            {
                context.MapEngine.ClearTilesCache(true);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.ApplyChanges();
            // OK applies before closing, while Cancel closes without applying, so unapplied
            // checkbox changes are discarded.
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            this.ApplyChanges();
            // Disabled again until the next checkbox change, since nothing is left to apply.
            this.buttonApply.Enabled = false;
        }

        private void listViewLayers_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.buttonApply.Enabled = true;
        }

        private void OnMapsContainerChanged(object sender, EventArgs e)
        {
            // The chosen map and region IDs belong to the old container, so the dialog closes
            // rather than act on stale data.
            this.Close();
        }

        #region Visual Studio Generated Code
        /// <summary>
        /// Sets AcceptButton to OK and CancelButton to Cancel, so Enter applies and closes, and
        /// Escape closes without applying.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayersVisibilityForm));
            this.labelMap = new DevComponents.DotNetBar.LabelX();
            this.labelMapName = new DevComponents.DotNetBar.LabelX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listViewLayers = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonApply = new DevComponents.DotNetBar.ButtonX();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMap
            // 
            resources.ApplyResources(this.labelMap, "labelMap");
            this.labelMap.Name = "labelMap";
            // 
            // labelMapName
            // 
            resources.ApplyResources(this.labelMapName, "labelMapName");
            this.labelMapName.Name = "labelMapName";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelMap);
            this.panel1.Controls.Add(this.labelMapName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // listViewLayers
            // 
            this.listViewLayers.CheckBoxes = true;
            this.listViewLayers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listViewLayers.FullRowSelect = true;
            this.listViewLayers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.listViewLayers, "listViewLayers");
            this.listViewLayers.MultiSelect = false;
            this.listViewLayers.Name = "listViewLayers";
            this.listViewLayers.UseCompatibleStateImageBehavior = false;
            this.listViewLayers.View = System.Windows.Forms.View.Details;
            this.listViewLayers.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewLayers_ItemChecked);
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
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
            // buttonApply
            // 
            this.buttonApply.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // LayersVisibilityForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewLayers);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayersVisibilityForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion // of Visual Studio Generated Code - don't modify!!!
    }
}
