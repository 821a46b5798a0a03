/*
 * A dialog that lists map-skin object kinds, grouped as lines, areas, points and shields. Each
 * item shows a drawn sample icon and a checkbox for its visibility. Start refuses when no map skin
 * is active; otherwise SetData first gathers the mnemonics that the layers of active maps actually
 * use, then fills the list, keeping only those for lines, areas and points. Apply or OK makes
 * every object visible, hides each unchecked one through the visibility manager, and clears the
 * tile cache. The dialog closes itself if the maps container changes.
 */
#pragma warning disable 1591

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend;
using MapSend.Properties;

namespace MapSend.Map
{
    public class MapLegendForm : Office2007Form
    {
        MapSendContext context;
        VisibilityManager visibilityMan;
        /// <summary>
        /// Shared size for both image lists and for the sample bitmaps drawn in CreateItem.
        /// </summary>
        System.Drawing.Size iconsSize = new Size(34, 34);

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ButtonX buttonApply;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private System.Windows.Forms.ListView listViewObjects;
        private System.Windows.Forms.ColumnHeader columnHeaderName;


        public MapLegendForm(MapSendContext context)
        {
            InitializeComponent();

            //for change mnemonics icon size
            listViewObjects.SmallImageList = new System.Windows.Forms.ImageList();
            listViewObjects.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            listViewObjects.SmallImageList.ImageSize = iconsSize;

            // With CheckBoxes on, the ListView draws unchecked and checked boxes from state images
            // 0 and 1, so the order of the two Add calls below matters.
            listViewObjects.StateImageList = new System.Windows.Forms.ImageList();
            listViewObjects.StateImageList.ColorDepth = ColorDepth.Depth32Bit;
            listViewObjects.StateImageList.ImageSize = iconsSize;
            // Beside the program (this assembly, also when a test runner hosts it), with the system's
            // separator: GDI+ under Mono opens no backslash path.
            string media = (System.IO.Path.GetDirectoryName(typeof(MapLegendForm).Assembly.Location) + "\\Media\\").Replace('\\', System.IO.Path.DirectorySeparatorChar);
            listViewObjects.StateImageList.Images.Add(new Bitmap(media + "Unchecked_box.png"));
            listViewObjects.StateImageList.Images.Add(new Bitmap(media + "Checked_box.png"));

            // create 5 sections : "Lines", "Areas", "Points", "POIs" and "Shields"
            System.Windows.Forms.ListViewGroup group = new ListViewGroup("Lines", "Lines");
            listViewObjects.Groups.Add(group);
            group = new ListViewGroup("Areas", "Areas");
            listViewObjects.Groups.Add(group);
            group = new ListViewGroup("Points", "Points");
            listViewObjects.Groups.Add(group);
            group = new ListViewGroup("POIs", "POIs");
            listViewObjects.Groups.Add(group);
            group = new ListViewGroup("Shields", "Shields");
            listViewObjects.Groups.Add(group);

            this.context = context;
            this.visibilityMan = context.MapEngine.VisMgr;
			this.context.MapsContainerChanged += new EventHandler(OnMapsContainerChanged);
        }


        /// <summary>
        /// Returns false, after a warning, when no skin is active. Otherwise it fills the list,
        /// shows the dialog modally and returns true once it closes. Apply is disabled after
        /// filling so that the dialog opens with no pending change.
        /// </summary>
        public bool Start()
        {
            if (!MapView2.IsMapSkinActive())
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringMapObjectsVisibilityChangeImpossible, Resources.StringWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            SetData();
            buttonApply.Enabled = false;
            this.ShowDialog(MainFrame2007.Instance);
            return true;
        }

        /// <summary>
        /// For each type, a list of mnemonics kept sorted ascending without duplicates, so that it
        /// can be searched with BinarySearch.
        /// </summary>
        private Dictionary<MapSkinObjectType, List<int>> actual_mnemonics = new Dictionary<MapSkinObjectType, List<int>>();

        void SetData()
        {
            DefineWhichMnemonicsAreUsed();

            FillListWithObjects(MapSkinObjectType.Line);
            FillListWithObjects(MapSkinObjectType.Area);
            FillListWithObjects(MapSkinObjectType.Point);
            FillListWithObjects(MapSkinObjectType.Shield);

            listViewObjects.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// absMapPos counts one position per region of each active map and is the index passed to
        /// the maps info manager. For example, active map 0 with 2 regions uses positions 0 and 1,
        /// inactive map 1 is skipped, and active map 2 with 1 region uses 2.
        /// </summary>
        void DefineWhichMnemonicsAreUsed()
        {
            actual_mnemonics.Clear();
            actual_mnemonics.Add(MapSkinObjectType.Line, new List<int>());
            actual_mnemonics.Add(MapSkinObjectType.Area, new List<int>());
            actual_mnemonics.Add(MapSkinObjectType.Point, new List<int>());

            int i;
            int mapsQty;
            uint absMapPos;
            MapInfo mapInfo;
            MapsContainer container = this.context.MapsContainer;
            MapsInfoManager manager = this.context.MapEngine.CreateMapsInfoManager();

            mapsQty = container.Size;
            absMapPos = 0;
            for (i = 0; i < mapsQty; i++)
            {
                mapInfo = container.At(i);
                if (mapInfo.active)
                {
                    uint regionsQty = (uint)mapInfo.regions_qty;
                    for (uint j = 0; j < regionsQty; j++)
                    {
                        uint layersQty = manager.GetLayersQtyInMap(absMapPos);
                        for (uint k = 0; k < layersQty; k++)
                        {
                            uint absLayerInMap = manager.GetAbsLayNoInMap(absMapPos, k);
                            LayerInfo layerInfo = manager.GetLayerInfo(absLayerInMap);

                            if (layerInfo.ObjectMnemonics != null && layerInfo.ObjectMnemonics.Count != 0)
                            {
                                List<int> mnemonicsVector = null;
                                int index;

                                // Chain layers count as lines. Other object types skip to the next
                                // layer, since continue applies to the layer loop.
                                switch (layerInfo.ObjType)
                                {
                                    case ObjectType.Chain:
                                        mnemonicsVector = this.actual_mnemonics[MapSkinObjectType.Line];
                                        break;

                                    case ObjectType.Area:
                                        mnemonicsVector = this.actual_mnemonics[MapSkinObjectType.Area];
                                        break;

                                    case ObjectType.Point:
                                        mnemonicsVector = this.actual_mnemonics[MapSkinObjectType.Point];
                                        break;

                                    default:
                                        continue;
                                }
                                foreach (int m in layerInfo.ObjectMnemonics)
                                {
                                    // A missing value gives the complement of its insertion point.
                                    // For example, in [3, 7], searching 5 returns -2, and ~(-2) =
                                    // 1 gives [3, 5, 7], while 7 is found and not added again.
                                    index = mnemonicsVector.BinarySearch(m);
                                    if (index < 0)
                                    {
                                        mnemonicsVector.Insert(~index, m);
                                    }
                                }
                            }
                        }

                        absMapPos++;
                    }
                }
            }
        }

        /// <summary>
        /// Line, Area and Point show only the skin mnemonics present in active maps. Shield shows
        /// every skin mnemonic. POI (and any other type) adds nothing, so the "POIs" group stays empty.
        /// </summary>
        void FillListWithObjects(MapSkinObjectType type)
        {
            bool isActualListUsed;
            String groupName;
            switch (type)
            {
                case MapSkinObjectType.Line:
                    groupName = "Lines";
                    // After DefineWhichMnemonicsAreUsed these keys always exist, so lines, areas
                    // and points are filtered by the mnemonics used in active maps.
                    isActualListUsed = this.actual_mnemonics.ContainsKey(MapSkinObjectType.Line);
                    break;
                case MapSkinObjectType.Area:
                    groupName = "Areas";
                    isActualListUsed = this.actual_mnemonics.ContainsKey(MapSkinObjectType.Area);
                    break;
                case MapSkinObjectType.Point:
                    groupName = "Points";
                    isActualListUsed = this.actual_mnemonics.ContainsKey(MapSkinObjectType.Point);
                    break;
                case MapSkinObjectType.Shield:
                    groupName = "Shields";
                    isActualListUsed = false;
                    break;

                case MapSkinObjectType.POI:
                    return;
                
                default:
                    return;
            }

            List<int> actualMnemonics = null;
            if (isActualListUsed)
            {
                actualMnemonics = this.actual_mnemonics[type];
            }

            ListViewGroup objGroup = this.listViewObjects.Groups[groupName];
            List<int> mnemonics = null;

            // The skin's list is sorted so the items appear in ascending mnemonic order; a null
            // list adds nothing.
            SkinLibHelper.GetSkinObjectsMnemonics(type, ref mnemonics);
            if (mnemonics != null)
                mnemonics.Sort();

            if (mnemonics != null)
            {
                foreach (int m in mnemonics)
                {
                    if (!isActualListUsed || actualMnemonics.BinarySearch(m) >= 0)
                    {
                        ListViewItem item = CreateItem(type, m);
                        if (item != null)
                        {
                            item.Group = objGroup;
                            listViewObjects.Items.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null, so the entry is left out, when the engine has no name or no sample bitmap
        /// for the mnemonic. Each item adds its bitmap to the image list and points to it as the
        /// last index.
        /// </summary>
        ListViewItem CreateItem(MapSkinObjectType type, int mnemonicID)
        {
            string objectName = this.context.MapEngine.GetMapObjectTypeName(type, mnemonicID);
            if (objectName == null)
            {
                return null;
            }

            Bitmap bitmap = SkinLibHelper.CreateObjectSample(type, mnemonicID, iconsSize.Width, iconsSize.Height);
            if (bitmap == null)
            {
                return null;
            }

            ListViewItem item = new ListViewItem(objectName);
            listViewObjects.SmallImageList.Images.Add(bitmap);
            item.ImageIndex = listViewObjects.SmallImageList.Images.Count - 1;

            // The checkbox starts from the current visibility. The Tag gives ApplyChanges the type
            // and mnemonic to hide.
            item.Checked = visibilityMan.IsMapObjectVisible(type, mnemonicID);
            item.Tag = new MapObjectID(type, mnemonicID);
            return item;
        }

        void ApplyChanges()
        {
            // The reset comes first, so anything not listed as unchecked ends up visible,
            // including objects outside the list.
            visibilityMan.MakeAllMapObjectsVisible();

            foreach (ListViewItem item in this.listViewObjects.Items)
            {
                if (!item.Checked)
                {
                    MapObjectID id = item.Tag as MapObjectID;
                    if (id != null )
                    {
                        visibilityMan.SetMapObjectsVisibility(id.type, id.mnemonicID, false);
                    }
                }
            }

            // The tile cache is cleared so that tiles are drawn again with the new visibility.
            this.context.MapEngine.ClearTilesCache(true);
        }



        /// <summary>
        /// OK applies the changes and closes. Cancel closes without applying, but anything already
        /// applied with Apply stays in effect.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            ApplyChanges();
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // if map container is changed then legend dialog must be closed
        void OnMapsContainerChanged(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Any check change enables Apply until the next Apply.
        /// </summary>
        private void listViewObjects_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            buttonApply.Enabled = true;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            ApplyChanges();
            buttonApply.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapLegendForm));
            this.buttonApply = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.listViewObjects = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonApply
            // 
            this.buttonApply.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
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
            // listViewObjects
            // 
            this.listViewObjects.CheckBoxes = true;
            this.listViewObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listViewObjects.FullRowSelect = true;
            this.listViewObjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.listViewObjects, "listViewObjects");
            this.listViewObjects.MultiSelect = false;
            this.listViewObjects.Name = "listViewObjects";
            this.listViewObjects.UseCompatibleStateImageBehavior = false;
            this.listViewObjects.View = System.Windows.Forms.View.Details;
            this.listViewObjects.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewObjects_ItemChecked);
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // MapLegendForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewObjects);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapLegendForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Pairs a skin object type with a mnemonic; it is stored in each list item's Tag.
        /// </summary>
        class MapObjectID
        {
            public MapSkinObjectType type;
            public int mnemonicID;

            public MapObjectID( MapSkinObjectType type, int mnemonicID )
            {
                this.type = type;
                this.mnemonicID = mnemonicID;
            }
        }
    }
}
