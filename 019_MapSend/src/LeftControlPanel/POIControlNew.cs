/*
 * Lists the point-of-interest categories and subcategories of one active map as a checkbox tree,
 * and passes each check change to the map engine's visibility manager. UpdateContent rebuilds the
 * map combo and three lookups from the maps container whenever map data changes. Choosing a combo
 * entry makes SetDataForChosenMap rebuild the tree from that map's category data. AfterCheck sends
 * a change on the root, a category or a subcategory to its own handler. That handler sets
 * visibility for every region of the map and mirrors accepted changes into the tree and the
 * category objects. The isInitialization flag is raised around programmatic Checked changes so
 * they are not handled again as user clicks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MapSend.CommonControls;

namespace MapSend.LeftControlPanel
{
    public partial class POIControlNew : UserControl
    {
        MapSendContext context;
        MapEngine.MapsInfoManager mapsInfoManager;
        /// <summary>
        /// Map path to the region IDs of all regions of that map; visibility calls go to each of
        /// these IDs.
        /// </summary>
        Dictionary<string, List<uint>> activeMaps;
        /// <summary>
        /// Map path to the one region ID whose POI info supplies the icons, which is the first
        /// region of the map with any POI categories.
        /// </summary>
        Dictionary<string, uint> POIMaps;
        /// <summary>
        /// Map paths in combo order, so the combo's SelectedIndex indexes straight into this list.
        /// </summary>
        List<string> activeMapsPaths;

        /// <summary>
        /// True while code is changing node check states; the check handlers then do nothing.
        /// </summary>
        bool isInitialization; 

        #region Initialization

        public POIControlNew(MapSendContext context)
        {
            InitializeComponent();

            this.context = context;
            mapsInfoManager = context.MapEngine.CreateMapsInfoManager();

            activeMaps = new Dictionary<string, List<uint>>();
            POIMaps = new Dictionary<string, uint>();
            activeMapsPaths = new List<string>();

            // With this subscription the lists and tree are rebuilt on every map data change.
            context.MapEngine.MapDataChanged += UpdateContent;
            context.MapSkinChanged += OnMapSkinChanged;

            // The image list depends on whether a map skin is active; SetDataForChosenMap repeats
            // this choice because the skin can change later.
            treeViewPOICats.ImageList = MapEngine.MapView2.IsMapSkinActive() ? context.CommonIconsListWithSkin.ImageList : context.CommonIconsListSmall.ImageList;

            // Fills the combo at once; selecting index 0 inside UpdateContent also builds the
            // tree.
            UpdateContent(null, null);
        }

        #endregion

        #region Comparer for items comparison
        /// <summary>
        /// Sort comparison that orders categories by name using string.CompareTo, which compares
        /// with the current culture.
        /// </summary>
        static int POICatCompare(MapEngine.POICat item1, MapEngine.POICat item2)
        {
            return item1.name.CompareTo(item2.name);
        }

        static int POISubcatCompare(MapEngine.POISubcat item1, MapEngine.POISubcat item2)
        {
            return item1.name.CompareTo(item2.name);
        }
        #endregion

        #region Fields handlers

        void SetDataForChosenMap()
        {
            treeViewPOICats.ImageList = MapEngine.MapView2.IsMapSkinActive() ? context.CommonIconsListWithSkin.ImageList : context.CommonIconsListSmall.ImageList;
            // With no selection the method returns before the tree is cleared, so the nodes are
            // left as they were.
            if (comboBoxMap.SelectedIndex == -1)
            {
                return;
            }

            var mapsContainer = context.MapsContainer;

            treeViewPOICats.Nodes.Clear();

            // The index is valid here because UpdateContent fills the combo and activeMapsPaths in
            // the same order.
            string mapPath = activeMapsPaths[comboBoxMap.SelectedIndex];
            MapEngine.MapInfo mapInfo = mapsContainer.FindByPath(mapPath);
            // If the path is no longer in the container, the tree stays empty.
            if (mapInfo == null)
            {
                return;
            }

            bool isSkin = MapEngine.MapView2.IsMapSkinActive();
            MapSend.Utils.IconsImageListCommon iconsImageList = isSkin ? context.CommonIconsListWithSkin : context.CommonIconsListSmall;


            // Raised before any node is added, so the Checked assignments below do not reach
            // treeViewPOICats_AfterCheck.
            isInitialization = true;

            MapEngine.MapEngine2 engine = context.MapEngine;
            List<MapEngine.POICat> cats = mapInfo.POIVisData;
            // Icon data comes from the POI region recorded in POIMaps, not from the map's first
            // region.
            MapEngine.ManPoiInMapInfo info = mapsInfoManager.GetPOIInfoForMap(POIMaps[mapPath]);

            // If the map has no category data, the tree stays empty and has no root node.
            if (cats != null)
            {
                treeViewPOICats.Nodes.Add(Properties.Resources.stringCommonAll);
                var rootNode = treeViewPOICats.Nodes[0];
                rootNode.ImageIndex = iconsImageList.GetIconIndex(MapEngine.UserDataType.MapPOI, "All");
                rootNode.SelectedImageIndex = rootNode.ImageIndex;

                bool isRootChecked = false;

                // Sorting a copy puts the tree in name order and leaves POIVisData unchanged; each
                // node keeps its object in Tag, so the handlers do not rely on position.
                List<MapEngine.POICat> sortedCats = new List<MapEngine.POICat>(cats);
                sortedCats.Sort(POICatCompare);
                foreach (MapEngine.POICat catItem in sortedCats)
                {
                    rootNode.Nodes.Add(catItem.name);
                    var catNode = rootNode.Nodes[rootNode.Nodes.Count - 1];
                    bool isChecked = catItem.isVisible;
                    catNode.Checked = isChecked;
                    catNode.Tag = catItem;

                    // The root ends up checked if at least one category or subcategory is checked.
                    isRootChecked |= isChecked;

                    // With a skin, the icon name is the category's mnemonic ID as text; otherwise
                    // it is the engine's name for the category's icon ID. An empty result falls
                    // back to "Default POI".
                    string iconName = (isSkin ? (info.GetPOICatMnemonicID((uint)catItem.catOrd)).ToString() : engine.GetIconName((int)info.GetPOICatIconID((uint)catItem.catOrd)));
                    if (iconName == "") { iconName = "Default POI"; }
                    catNode.ImageIndex = iconsImageList.GetIconIndex(MapEngine.UserDataType.MapPOI, iconName);
                    catNode.SelectedImageIndex = catNode.ImageIndex;

                    if (catItem.subcats != null)
                    {
                        List<MapEngine.POISubcat> sortedSubcats = new List<MapEngine.POISubcat>(catItem.subcats);
                        sortedSubcats.Sort(POISubcatCompare);

                        foreach (MapEngine.POISubcat subcatItem in sortedSubcats)
                        {
                            catNode.Nodes.Add(subcatItem.name);
                            var subcatNode = catNode.Nodes[catNode.Nodes.Count - 1];
                            // A subcategory is checked only when both it and its category are
                            // visible; for example, a visible subcategory under a hidden category
                            // appears unchecked.
                            bool isSubChecked = isChecked && subcatItem.isVisible;
                            subcatNode.Checked = isSubChecked;
                            subcatNode.Tag = subcatItem;

                            isRootChecked |= isSubChecked;

                            string subiconName = (isSkin ? (info.GetPOISubcatMnemonicID((uint)catItem.catOrd, (uint)subcatItem.subcatOrd)).ToString() : engine.GetIconName((int)info.GetPOISubcatIconID((uint)catItem.catOrd, (uint)subcatItem.subcatOrd)));
                            if (subiconName == "") { subiconName = "Default POI"; }
                            subcatNode.ImageIndex = iconsImageList.GetIconIndex(MapEngine.UserDataType.MapPOI, subiconName);
                            subcatNode.SelectedImageIndex = subcatNode.ImageIndex;
                        }
                    }
                }

                rootNode.Checked = isRootChecked;
                rootNode.Expand();
            }

            isInitialization = false;
        }

        /// <summary>
        /// Returns the offset, within the map's regions, of the first region whose POI info has any
        /// categories, or -1 if none does. For a map with regions_qty 3 starting at ID 5, where
        /// only ID 6 has categories, the result is 1.
        /// </summary>
        int GetPOIRegionInMap(MapEngine.MapInfo mapInfo, uint startMapID)
        {
            for (uint j = 0; j < mapInfo.regions_qty; ++j)
            {
                if (mapsInfoManager.GetPOIInfoForMap(startMapID + j).POICatsQty > 0)
                {
                    return (int)j;
                }
            }

            return -1;
        }

        /// <summary>
        /// Region IDs are numbered consecutively over active maps only, since inactive maps do not
        /// advance mapID. For example, active map A with 3 regions and active map B with 2 give A
        /// the IDs 0, 1, 2 and B the IDs 3, 4. If A's categories first appear in its region 1,
        /// POIMaps holds 1 for A.
        /// </summary>
        void UpdateContent(object sender, EventArgs e)
        {
            comboBoxMap.Items.Clear();
            treeViewPOICats.Nodes.Clear();
            activeMaps.Clear();
            POIMaps.Clear();
            activeMapsPaths.Clear();

            var mapsContainer = context.MapsContainer;

            uint mapID = 0;
            for (int i = 0; i < mapsContainer.Size; ++i)
            {
                MapEngine.MapInfo mapInfo = mapsContainer.At(i);
                if (mapInfo.active)
                {
                    int poiID = GetPOIRegionInMap(mapInfo, mapID);
                    if (poiID != -1)
                    {
                        DevComponents.Editors.ComboItem comboItem = new DevComponents.Editors.ComboItem();
                        comboItem.Text = mapInfo.map_name;
                        comboBoxMap.Items.Add(comboItem);
                        // Dictionary.Add throws ArgumentException if two listed maps share a path.
                        POIMaps.Add(mapInfo.map_path, mapID + (uint)poiID);

                        List<uint> mapsIDList = new List<uint>(mapInfo.regions_qty);
                        for (int j = 0; j < mapInfo.regions_qty; ++j)
                        {
                            mapsIDList.Add(mapID);
                            ++mapID;
                        }
                        activeMaps.Add(mapInfo.map_path, mapsIDList);
                        activeMapsPaths.Add(mapInfo.map_path);
                    }
                    else
                    {
                        // A map with no POI region is left out of the combo but still uses up its
                        // region IDs, so later maps keep their numbering.
                        mapID += (uint)mapInfo.regions_qty;
                    }
                }
            }

            if (comboBoxMap.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which builds the tree; with no
                // listed maps, the tree stays empty from the clear above.
                comboBoxMap.SelectedIndex = 0;
            }
        }
        #endregion

        #region MenuItem for maps select

        private void comboBoxMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDataForChosenMap();
        }

        #endregion

        #region Click handlers

        /// <summary>
        /// Applies the root's new state to every category and subcategory of the selected map, in
        /// every region. isVisSet becomes true if any SetCatVisibility call returned true;
        /// subcategory results are not counted.
        /// </summary>
        bool OnRootNodeCheck()
        {
            bool isVisSet = false;

            if (isInitialization == false)
            {
                MapEngine.MapEngine2 engine = context.MapEngine;

                string mapPath = activeMapsPaths[comboBoxMap.SelectedIndex];
                MapEngine.MapInfo mapInfo = context.MapsContainer.FindByPath(mapPath);
                List<uint> mapsID = activeMaps[mapPath];

                TreeNode rootItem = treeViewPOICats.Nodes[0];
                int catsCount = rootItem.Nodes.Count;

                for (int i = 0; i < catsCount; ++i)
                {
                    MapEngine.POICat catInfo = rootItem.Nodes[i].Tag as MapEngine.POICat;

                    for (int j = 0; j < mapsID.Count; ++j)
                    {
                        isVisSet |= engine.VisMgr.SetCatVisibility(mapsID[j], (uint)catInfo.catOrd, rootItem.Checked);
                    }

                    // The loop stops only while no category has been accepted yet; once one has
                    // been, the remaining categories are still processed.
                    if (isVisSet == false)
                    {
                        break;
                    }

                    uint subcatsCount = 0;
                    if (rootItem.Nodes[i].Nodes != null)
                    {
                        subcatsCount = (uint)(rootItem.Nodes[i].Nodes.Count);
                    }

                    for (int j = 0; j < subcatsCount; ++j)
                    {
                        MapEngine.POISubcat subcatInfo = rootItem.Nodes[i].Nodes[j].Tag as MapEngine.POISubcat;

                        for (int k = 0; k < mapsID.Count; ++k)
                        {
                            engine.VisMgr.SetSubcatVisibility(mapsID[k], (uint)catInfo.catOrd, (uint)subcatInfo.subcatOrd, rootItem.Checked);
                        }
                    }
                }

                // On success, every node and every category and subcategory object takes the
                // root's state, with the flag raised so these changes are not treated as clicks.
                if (isVisSet)
                {
                    isInitialization = true;

                    for (int i = 0; i < catsCount; ++i)
                    {
                        ((MapEngine.POICat)rootItem.Nodes[i].Tag).isVisible = rootItem.Checked;
                        rootItem.Nodes[i].Checked = rootItem.Checked;

                        uint subcatsCount = 0;
                        if (rootItem.Nodes[i].Nodes != null)
                        {
                            subcatsCount = (uint)(rootItem.Nodes[i].Nodes.Count);
                        }

                        for (int j = 0; j < subcatsCount; ++j)
                        {
                            ((MapEngine.POISubcat)rootItem.Nodes[i].Nodes[j].Tag).isVisible = rootItem.Checked;

                            rootItem.Nodes[i].Nodes[j].Checked = rootItem.Checked;
                        }
                    }

                    isInitialization = false;
                }
            }

            return isVisSet;
        }

        /// <summary>
        /// Sets the category's visibility in every region of the map. If any region accepted it,
        /// every subcategory ordinal from 0 to the subcategory count minus one gets the same state.
        /// Returns false if the node carries no category.
        /// </summary>
        bool OnCatNodeCheck(TreeNode selNode)
        {
            bool isVisSet = false;

            if (isInitialization == false)
            {
                MapEngine.MapEngine2 engine = context.MapEngine;

                string mapPath = activeMapsPaths[comboBoxMap.SelectedIndex];
                MapEngine.MapInfo mapInfo = context.MapsContainer.FindByPath(mapPath);
                List<uint> mapsID = activeMaps[mapPath];

                TreeNode rootItem = treeViewPOICats.Nodes[0];

                MapEngine.POICat catInfo = selNode.Tag as MapEngine.POICat;
                if (catInfo == null)
                {
                    return false;
                }

                for (int k = 0; k < mapsID.Count; ++k)
                {
                    isVisSet |= engine.VisMgr.SetCatVisibility(mapsID[k], (uint)catInfo.catOrd, selNode.Checked);
                }

                if (isVisSet)
                {
                    uint subcatsCount = 0;
                    if (catInfo.subcats != null)
                    {
                        subcatsCount = (uint)(catInfo.subcats.Count);
                    }

                    for (uint j = 0; j < subcatsCount; ++j)
                    {
                        for (int k = 0; (isVisSet && (k < mapsID.Count)); ++k)
                        {
                            engine.VisMgr.SetSubcatVisibility(mapsID[k], (uint)catInfo.catOrd, j, selNode.Checked);
                        }
                    }
                }

                if (isVisSet)
                {
                    isInitialization = true;

                    catInfo.isVisible = selNode.Checked;

                    // Every subcategory takes the category's state, so model item i and child node
                    // i get the same value even though the child nodes are in name order.
                    for (int i = 0; (catInfo.subcats != null) && (i < catInfo.subcats.Count); ++i)
                    {
                        catInfo.subcats[i].isVisible = selNode.Checked;
                        selNode.Nodes[i].Checked = selNode.Checked;
                    }

                    // Checking a category always checks the root; unchecking one leaves the root
                    // checked only if another category is still checked.
                    if (selNode.Checked)
                    {
                        rootItem.Checked = true;
                    }
                    else
                    {
                        int catsCount = rootItem.Nodes.Count;

                        rootItem.Checked = false;
                        for (int i = 0; i < catsCount; ++i)
                        {
                            if (rootItem.Nodes[i].Checked)
                            {
                                rootItem.Checked = true;
                                break;
                            }
                        }
                    }

                    isInitialization = false;
                }
            }

            return isVisSet;
        }

        /// <summary>
        /// Handles a subcategory click. Under a checked category, only this subcategory changes. A
        /// checked subcategory under an unchecked category also makes the category visible and
        /// checks it and the root. Unchecking under an unchecked category does nothing and returns
        /// false.
        /// </summary>
        bool OnSubcatNodeCheck(TreeNode selNode)
        {
            bool isVisSet = false;

            if (isInitialization == false)
            {
                MapEngine.MapEngine2 engine = context.MapEngine;

                string mapPath = activeMapsPaths[comboBoxMap.SelectedIndex];
                MapEngine.MapInfo mapInfo = context.MapsContainer.FindByPath(mapPath);
                List<uint> mapsID = activeMaps[mapPath];

                TreeNode rootItem = treeViewPOICats.Nodes[0];

                MapEngine.POICat catInfo = selNode.Parent.Tag as MapEngine.POICat;
                MapEngine.POISubcat subcatInfo = selNode.Tag as MapEngine.POISubcat;
                if ((catInfo == null) || (subcatInfo == null))
                {
                    return false;
                }

                int catID = catInfo.catOrd;
                int subcatID = subcatInfo.subcatOrd;

                if (selNode.Parent.Checked)
                {
                    for (int k = 0; k < mapsID.Count; ++k)
                    {
                        isVisSet |= engine.VisMgr.SetSubcatVisibility(mapsID[k], (uint)catID, (uint)subcatID, selNode.Checked);
                    }

                    if (isVisSet)
                    {
                        subcatInfo.isVisible = selNode.Checked;

                        // After an uncheck, the category stays checked only if a sibling
                        // subcategory is still checked.
                        if (!selNode.Checked)
                        {
                            isInitialization = true;
                            selNode.Parent.Checked = false;
                            for (int i = 0; i < selNode.Parent.Nodes.Count; i++)
                            {
                                if (selNode.Parent.Nodes[i].Checked)
                                {
                                    selNode.Parent.Checked = true;
                                    break;
                                }
                            }
                            isInitialization = false;

                            if (!selNode.Parent.Checked)
                            {
                                selNode.Parent.Checked = false;
                            }
                        }
                    }
                }
                else if (selNode.Checked)
                {
                    isInitialization = true;
                    // The parent is checked under the flag so that OnCatNodeCheck does not run and
                    // switch on all its subcategories.
                    selNode.Parent.Checked = true;
                    for (int k = 0; k < mapsID.Count; ++k)
                    {
                        // The && skips SetSubcatVisibility in any region where the category call
                        // returned false; isVisSet is true if both calls succeeded in at least one
                        // region.
                        isVisSet |= engine.VisMgr.SetCatVisibility(mapsID[k], (uint)catID, true) &&
                            engine.VisMgr.SetSubcatVisibility(mapsID[k], (uint)catID, (uint)subcatID, true);
                    }

                    rootItem.Checked = true;

                    isInitialization = false;

                    if (isVisSet)
                    {
                        catInfo.isVisible = true;
                        subcatInfo.isVisible = true;
                    }
                }
            }

            return isVisSet;
        }

        /// <summary>
        /// The node's depth selects the handler: the root itself, a direct child of the root as a
        /// category, and anything deeper as a subcategory.
        /// </summary>
        private void treeViewPOICats_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (isInitialization == false)
            {
                MapEngine.MapEngine2 engine = context.MapEngine;

                bool isVisSet = false;
                TreeNode rootItem = treeViewPOICats.Nodes[0];

                if (e.Node == rootItem)
                {
                    isVisSet = OnRootNodeCheck();
                }
                else if (e.Node.Parent == rootItem)
                {
                    isVisSet = OnCatNodeCheck(e.Node);
                }
                else
                {
                    isVisSet = OnSubcatNodeCheck(e.Node);
                }

                if (isVisSet)
                {
                    // Cached tiles are dropped only when the engine accepted a change.
                    engine.ClearTilesCache(true);
                }
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// A skin change switches the image list and the icon naming, so the tree is rebuilt for
        /// the current map.
        /// </summary>
        void OnMapSkinChanged(object sender, EventArgs e)
        {
            SetDataForChosenMap();
        }

        #endregion
    }
}
