/*
 * Builds and runs a checkbox tree of every map in the shared maps container, grouped into category
 * nodes, optional product nodes and map leaf nodes. Checking or unchecking a node turns maps on or
 * off in the container, reopens the map engine and raises the container-changed event. Most
 * container changes then rebuild the whole tree from scratch, so node references go stale and
 * selection is restored by full path. Shared flags such as isInitialization, nodeMouseDown and
 * activeTooltipNode coordinate the tree's event handlers, the owner-drawn highlighting and a
 * delayed tooltip. Context menu and toolbar actions let the user view, delete, add and inspect
 * maps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar;
using MapEngine;
using System.Drawing.Drawing2D;
using MapSend.Utils;
using MapSend.Map;
using MapSend.Properties;
using System.Text;
using MapSend.RMP;
using Internet = MSPLibrary.Internet;

namespace MapSend.LeftControlPanel
{
    public class MapBrowserNew : UserControl
    {

        #region Private Class Members
        /// <summary>
        /// Класс облегчает сортировку массива карт (панели Map Browser)
        /// </summary>
        private class MapIndex
        {
            /// <summary>
            /// Position of the map in the maps container, kept so the sorted order can be mapped
            /// back through container.At after sorting.
            /// </summary>
            public int index;
            public MapInfo map;

            public MapIndex(int index, MapInfo map)
            {
                this.index = index;
                this.map = map;
            }

            /// <summary>
            /// Orders maps in three steps: by type rank, then by product, then by file name. POI
            /// maps rank as Detailed and web-service maps rank as InternetData, so the comparison
            /// uses the MapType values after these substitutions. Base maps get an empty product.
            /// When either product is empty the product result is negated, so "" against "X" yields
            /// a positive value and the map without a product sorts after the one with a product.
            /// Maps under the startup folder all use "_" as their name key, so they compare equal
            /// to each other on the last step.
            /// </summary>
            public static int Compare(MapIndex item1, MapIndex item2)
            {
                int res;
                MapType type1 = item1.map.map_type;
                MapType type2 = item2.map.map_type;

                if (type1 == MapType.POI)
                    type1 = MapType.Detailed;

                if (item1.map.IsWebService())
                    // Digital Globe goes only after local maps
                    type1 = MapType.InternetData;

                if (type2 == MapType.POI)
                    type2 = MapType.Detailed;

                if (item2.map.IsWebService())
                    // Digital Globe goes only after local maps
                    type2 = MapType.InternetData;

                res = type1.CompareTo(type2);
                if (res != 0)
                    return res;

                string product1 = item1.map.Product;
                if (item1.map.map_type == MapType.Base)
                    product1 = "";

                string product2 = item2.map.Product;
                if (item2.map.map_type == MapType.Base)
                    product2 = "";

                res = product1.CompareTo(product2);
                // When both products are empty, res is already 0, so the negation changes nothing.
                if (product1 == "" || product2 == "")
                    res = -res;
                if (res != 0)
                    return res;

                string str1 = Path.GetFileName(item1.map.map_path);
                string str2 = Path.GetFileName(item2.map.map_path);
                if (item1.map.map_path.ToLower().StartsWith(Application.StartupPath.ToLower()))
                    str1 = "_";
                if (item2.map.map_path.ToLower().StartsWith(Application.StartupPath.ToLower()))
                    str2 = "_";

                res = str1.CompareTo(str2);

                return res;
            }
        }

        /// <summary>
        /// Carries the icon index in a category node's Tag; treeViewMaps_DrawNode reads it to pick
        /// the image.
        /// </summary>
        private class ImageIndexWrapper
        {
            public EImageIndex index;

            public ImageIndexWrapper(EImageIndex val)
            {
                index = val;
            }
        }

        /// <summary>
        /// Marks a product-level node through its Tag; its Name is the product string that is
        /// passed to the container when the product is switched on or off.
        /// </summary>
        private class Product
        {
            #region Private Class Members
            private string productName = "";
            #endregion

            public Product(string productName)
            {
                this.productName = productName;
            }

            public string Name
            {
                get
                {
                    return productName;
                }
            }
        }

        #endregion

        /// <summary>
        /// Shared application state: the maps container, the map engine, user data for the web
        /// providers and the container-changed event.
        /// </summary>
        private MapSendContext mapsendContext;
        private MainMapView mapView;
        private MapDataTypes mapDataTypes;

        #region Controls
        private Panel panelToolBar;
        private ImageList mapImagesList;
        private SuperTooltip tooltip = new SuperTooltip();
        #endregion

        #region Design Elements
        private Panel panelBrowser;
        #endregion

        #region Private Members
        /// <summary>
        /// While true, BeforeCheck and AfterCheck ignore Checked changes, so check marks set from
        /// map.active do not switch maps on or off again.
        /// </summary>
        private bool isInitialization = false;
        /// <summary>
        /// isMapNode and isProductNode are set by UpdateContextMenuStrip and read once by
        /// contextMenuStrip1_Opening, which clears them again; the menu opens only when one of them
        /// is true.
        /// </summary>
        private bool isMapNode;
        private bool isProductNode;
        /// <summary>
        /// Set when the keyboard tries to toggle the Base category; treeViewMaps_KeyUp shows the
        /// error message later and clears the flag.
        /// </summary>
        private bool baseMapDelete;
        /// <summary>
        /// Node under the cursor at mouse down; drawn with a dark blue highlight and used by the
        /// context menu to check that the cursor is still over the pressed node.
        /// </summary>
        private TreeNode nodeMouseDown;
        /// <summary>
        /// Selected node last painted in the unfocused gray style; DrawNode lets it keep the
        /// focused highlight even while it is also the pressed node.
        /// </summary>
        private TreeNode grayNode;
        private bool isHover = false;
        /// <summary>
        /// Set in BeforeCheck and cleared on mouse up, so a click on a checkbox does not record a
        /// pressed node in MouseDown.
        /// </summary>
        private bool isSelectingCheckBox = false;
        /// <summary>
        /// Makes DrawNode paint nothing while InitMapBrowserPanel clears and refills the tree.
        /// </summary>
        private bool notDrawNodes = false;
        /// <summary>
        /// Node waiting for a tooltip; many handlers set it to null so that a pending timer tick
        /// shows no tip.
        /// </summary>
        private TreeNode activeTooltipNode = null;
        /// <summary>
        /// One-shot delay timer: MouseMove starts it at 500 ms and timer_Tick stops it before it
        /// shows the tooltip.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        #endregion

        #region Public Functionality


        /// <summary>
        /// InitializeComponent must run first because the DrawNode wiring, the image list and the
        /// tree fill all use designer-created controls. AdjustToolbarButtons(null) starts with View
        /// and Delete disabled until a node is selected.
        /// </summary>
        public MapBrowserNew(MapSendContext context, MainMapView map)
        {
            this.mapsendContext = context;
            this.mapView = map;

            this.mapDataTypes = new MapDataTypes();

            InitializeComponent();

            this.treeViewMaps.DrawNode += new DrawTreeNodeEventHandler(this.treeViewMaps_DrawNode);
            InitTreeImageList();
            InitMapBrowserPanel();
            AdjustToolbarButtons(null);

            // Rebuilds the tree whenever another part of the program changes the container;
            // OnMapsContainerChanged skips events this control raised itself.
            this.mapsendContext.MapsContainerChanged += new EventHandler(this.OnMapsContainerChanged);

            this.tooltip.BeforeTooltipDisplay += new SuperTooltipEventHandler(this.OnBeforeTooltipDisplay);
            this.tooltip.MaximumWidth = 500;
            this.tooltip.TooltipDuration = 12; // 12 seconds to study

            this.tooltip.DefaultFont = new Font("Arial", 10, FontStyle.Regular);

            this.tooltip.ShowTooltipImmediately = false;

            this.timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// The Delete key deletes the selected node. With no selection it returns false, so the key
        /// is reported as not handled; after a deletion the key still goes on to the base handler.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                if (this.treeViewMaps.SelectedNode == null)
                    return false;

                this.DeleteTreeNode(this.treeViewMaps.SelectedNode);
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Функция выделения записи дерева по пути (полному) записи
        /// </summary>
        /// <param name="startNode"></param>
        /// <param name="path">Full path separated by '.', not like that in TreeView.FullName!</param>
        /// <returns></returns>
        private bool SelectNodeByFullPath(TreeNode startNode, string path)
        {
            // Depth-first search that selects and focuses the first node whose FullPath equals
            // path. FullPath is built with the tree's PathSeparator, which DeleteTreeNode sets to
            // "." before it records a path.
            if (startNode.FullPath == path)
            {
                this.treeViewMaps.Focus();
                this.treeViewMaps.SelectedNode = startNode;
                return true;
            }

            foreach (TreeNode node in startNode.Nodes)
            {
                if (this.SelectNodeByFullPath(node, path))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The images are added in the same order as the EImageIndex values, from EII_BM at 0 to
        /// EII_OVERLAY at 9, so an enum value cast to int indexes this list.
        /// </summary>
        private void InitTreeImageList()
        {
            this.mapImagesList = new System.Windows.Forms.ImageList();
            this.mapImagesList.Images.Add(Resources.imageBaseMap16);
            this.mapImagesList.Images.Add(Resources.imageRasterMap16);
            this.mapImagesList.Images.Add(Resources.imagePOIMap16);
            this.mapImagesList.Images.Add(Resources.imageDetailedMap16);
            this.mapImagesList.Images.Add(Resources.imageTopoMap16);
            this.mapImagesList.Images.Add(Resources.imageMarineChart16);
            this.mapImagesList.Images.Add(Resources.imageDetailMaps16);
            this.mapImagesList.Images.Add(Resources.imageDigitalGlobe16);
            this.mapImagesList.Images.Add(Resources.imageNationalGeographic16);
            this.mapImagesList.Images.Add(Resources.imageOverlayMap16);
        }

        private void OnMapsContainerChanged(object sender, EventArgs e)
        {
            // This control raises the event with itself as sender after it has already rebuilt its
            // own tree, so rebuilding again here would only repeat that work.
            if (sender == this)
                return;
            InitMapBrowserPanel();
        }

        /// <summary>
        /// Rebuilds the whole tree from the container. Node references held before the call no
        /// longer belong to the tree afterwards.
        /// </summary>
        private void InitMapBrowserPanel()
        {
            this.notDrawNodes = true;

            this.treeViewMaps.BeginUpdate();
            this.treeViewMaps.Nodes.Clear();

            MapsContainer container = this.mapsendContext.MapsContainer;

            // Сортируем по типу (base, detailed, raster, POI, digital globe), потом по имени 
            List<MapIndex> sortedByName = new List<MapIndex>(container.Size);
            // The Empty.mgi entry in the startup folder is never shown. The other maps are wrapped
            // with their container index so the sorted list can be mapped back to container
            // entries.
            for (int i = 0; i < container.Size; ++i)
            {
                MapInfo map = container.At(i);
                if (map.map_path == Application.StartupPath + "\\Empty.mgi")
                    continue;
                sortedByName.Add(new MapIndex(i, map));
            }
            sortedByName.Sort(MapIndex.Compare);
            for (int i = 0; i < sortedByName.Count; ++i)
                this.GetNode(container.At(sortedByName[i].index), true);

            // Sets the check marks of category and product nodes from their children with the
            // check handlers muted.
            this.isInitialization = true;
            this.UpdateMapsActivity(this.treeViewMaps.Nodes);
            this.isInitialization = false;

            this.treeViewMaps.EndUpdate();
            this.notDrawNodes = false;
        }

        /// <summary>
        /// Finds the node of a map by walking category, optional product and leaf key, and creates
        /// missing levels when createNode is true. A leaf key is the category plus "," plus
        /// map_path, for example "Raster,C:\m\a.rmp" under the Raster category. For the two
        /// web-provider paths the category node itself becomes the map node and its Tag is replaced
        /// by the MapInfo. isInitialization is reset to false on exit whatever it was before, so
        /// callers that need the flag afterwards must set it again.
        /// </summary>
        private TreeNode GetNode(MapInfo map, bool createNode)
        {
            this.isInitialization = true;

            TreeNode node = null;

            // Category selection: Base, LightLayer as Overlay, Raster split into each web-provider
            // path or plain Raster; every other type, POI included, falls to Detailed.
            string type = "Detailed";
            if (map.map_type == MapType.Base)
                type = "Base";
            if (map.map_type == MapType.LightLayer)
                type = "Overlay";
            if (map.map_type == MapType.Raster)
            {
                if ((map.map_path == "DigitalGlobeDataProvider") || (map.map_path == "NationalGeographicDataProvider"))
                    type = map.map_path;
                else
                    type = "Raster";
            }

            TreeNode parentNode = this.GetNodeByType(this.treeViewMaps.Nodes, type, createNode);

            string prod = "";
            // Base maps never get a product level, even when they carry a "product" tag.
            if ((map.map_type != MapType.Base) && (map.tags != null) && (map.tags.Count > 0) && (map.tags.ContainsKey("product")))
                prod = map.tags["product"];

            // Product now goes as a node for the detailed and raster maps
            if (prod != "")
            {
                TreeNode n2 = this.GetNodeByProductName(parentNode.Nodes, prod, createNode);

                parentNode.Expand();
                parentNode = n2;
            }     

            if (parentNode != null)
            {
                if (parentNode.Nodes.ContainsKey(type + "," + map.map_path))
                {
                    node = parentNode.Nodes[type + "," + map.map_path];
                }
                else if (createNode)
                {
                    // A web-provider map has no leaf node of its own; the category node becomes
                    // the map node, and DrawNode then gives it the provider's fixed icon.
                    if ((map.map_path == "DigitalGlobeDataProvider") || (map.map_path == "NationalGeographicDataProvider"))
                    {
                        node = parentNode;
                    }
                    else
                    {
                        // Base maps show map_name; all other leaves show only the file name part
                        // of map_path.
                        if (map.map_type == MapType.Base)
                            node = parentNode.Nodes.Add(type + "," + map.map_path, map.map_name);
                        else
                            node = parentNode.Nodes.Add(type + "," + map.map_path, Path.GetFileName(map.map_path));

                        // Collapse the node if it is under a product

                        if (prod != "")
                        {
                            parentNode.Collapse();
                        }
                        else
                        {
                            parentNode.Expand();
                        }
                    }
                    node.Tag = map;
                    // Setting Checked here would otherwise reach BeforeCheck and toggle the map
                    // again.
                    this.isInitialization = true;
                    node.Checked = map.active;
                    this.isInitialization = false;
                    node.ContextMenuStrip = this.contextMenuStrip1;
                }
            }

            this.isInitialization = false;

            return node;
        }


        /// <summary>
        /// Product nodes are keyed by the product string itself, so maps with the same product
        /// under one category share one product node. With createNode false a missing product
        /// yields null.
        /// </summary>
        private TreeNode GetNodeByProductName(TreeNodeCollection cont, string productName, bool createNode)
        {
            if (cont.ContainsKey(productName))
                return cont[productName];

            if (!createNode)
                return null;

            TreeNode node = cont.Add(productName, productName);

            node.Tag = new Product(productName);

            node.ContextMenuStrip = this.contextMenuStrip1;

            return node;
        }

        /// <summary>
        /// Creates a category node keyed by type, with a localized title and an icon index. A type
        /// matching none of the branches yields null.
        /// </summary>
        private TreeNode GetNodeByType(TreeNodeCollection cont, string type, bool createNode)
        {
            if (cont.ContainsKey(type))
                return cont[type];

            if (!createNode)
                return null;

            TreeNode node = null;

            if (type.EndsWith("Base"))
            {
                node = cont.Add(type, Resources.stringMapsBackground);
                node.Tag = new ImageIndexWrapper(EImageIndex.EII_BM);
            }
            else if (type.EndsWith("Detailed"))
            {
                node = cont.Add(type, Resources.stringMapsDetailed);
                node.Tag = new ImageIndexWrapper(EImageIndex.EII_DET_MAPS);
            }
            else if (type.EndsWith("Raster"))
            {
                node = cont.Add(type, Resources.stringMapsRaster);
                node.Tag = new ImageIndexWrapper(EImageIndex.EII_RASTER);
            }
            else if (type.EndsWith("Overlay"))
            {
                node = cont.Add(type, Resources.stringMapsOverlay);
                node.Tag = new ImageIndexWrapper(EImageIndex.EII_OVERLAY);
            }
            else if (type == "DigitalGlobeDataProvider")
            {
                node = cont.Add(type, Resources.stringCommonDigitalGlobe);
                node.Tag = new ImageIndexWrapper(EImageIndex.EII_RASTER);
            }
            else if (type == "NationalGeographicDataProvider")
            {
                node = cont.Add(type, "National Geographic TOPO!");
                node.Tag = new ImageIndexWrapper(EImageIndex.EII_RASTER);
            }

            return node;
        }

        /// <summary>
        /// Recursively sets check marks from map state. A map node is checked exactly when
        /// map.active is true. A wrapper node is checked when any map below it is active and is
        /// left unchanged when it has no children. The return value is true when any map in
        /// category is active; for example, one active map under one product of Detailed checks the
        /// map, the product node and the Detailed node.
        /// </summary>
        private bool UpdateMapsActivity(TreeNodeCollection category)
        {
            bool isAnyMapInCategoryActive = false;

            foreach (TreeNode node in category)
            {
                MapInfo map = node.Tag as MapInfo;
                if (map != null)
                {
                    if (map.active)
                    {
                        node.Checked = true;
                        isAnyMapInCategoryActive = true;
                    }
                    else
                        node.Checked = false;

                    continue;
                }

                // Wrapper node
                TreeNodeCollection cont = node.Nodes;

                if ((cont != null) && (cont.Count > 0))
                {
                    if (this.UpdateMapsActivity(cont))
                    {
                        node.Checked = true;
                        isAnyMapInCategoryActive = true;
                    }
                    else
                    {
                        node.Checked = false;
                    }
                }
            }

            return isAnyMapInCategoryActive;
        }
        /// <summary>
        /// Toggling Checked outside initialization runs BeforeCheck, so the map is switched through
        /// ChangeMapState. A refusal cancels the change and the check mark stays as it was.
        /// </summary>
        public void ChangeTreeItem(MapInfo map)
        {
            TreeNode node = this.GetNode(map, false);
            if (node != null)
                node.Checked = ! node.Checked;
        }

        /// <summary>
        /// Switches every map of a product on or off through the container. Maps that the container
        /// lists in mapsToBeRemoved are deleted, named by file in one message and followed by a
        /// rebuild of the tree. The map engine is then reopened under a wait cursor and the
        /// container-changed event is raised. The container's own result is returned, so the caller
        /// can cancel the check.
        /// </summary>
        private bool ChangeProductState(Product product, bool active)
        {
            List<MapInfo> mapsToBeRemoved = new List<MapInfo>();

            bool bRet = this.mapsendContext.MapsContainer.ChangeProductState(product.Name, active, mapsToBeRemoved);

            if (mapsToBeRemoved.Count > 0)
            {
                StringBuilder names = new StringBuilder("\n\n");

                for (int i = 0; i < mapsToBeRemoved.Count; ++i)
                {
                    names.Append(Path.GetFileName(mapsToBeRemoved[i].map_path) + "\n");
                    this.mapsendContext.DeleteMap(mapsToBeRemoved[i], false);
                }

                MessageBoxEx.Show(this, Resources.stringMapsErrMapsRemoved + names.ToString(),
                               Resources.StringWarning, MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.mapsendContext.RaiseMapsContainerChanged(this);
                this.InitMapBrowserPanel();
            }

            Cursor.Current = Cursors.WaitCursor;
            this.mapsendContext.OpenMap();
            Cursor.Current = Cursors.Arrow;

            this.mapsendContext.RaiseMapsContainerChanged(this);

            return bRet;
        }

        /// <summary>
        /// Turns on the default Basemap.mgi when the first web-provider map is off and no base map
        /// other than Empty.mgi is active. For example, if the provider is off and only Basemap.mgi
        /// is active, the loop finds it active, clears basemap and nothing changes. If no base map
        /// is active, Basemap.mgi gets activated.
        /// </summary>
        private void ActivateBMIfNeeded()
        {
            MapInfo webMap = this.mapsendContext.MapsContainer.FindByPath("DigitalGlobeDataProvider");

            if (webMap.active)
                return;

            MapInfo basemap = null;

            int sz = this.mapsendContext.MapsContainer.Size;
            for (int i = 0; i < sz; ++i)
            {
                MapInfo map = this.mapsendContext.MapsContainer.At(i);

                if (map.map_path == Application.StartupPath + "\\Basemap.mgi")
                    basemap = map;

                // Basemap.mgi itself also meets this test when active, so it is not activated a
                // second time.
                if (map.map_type == MapType.Base && map.map_path != Application.StartupPath + "\\Empty.mgi" && map.active == true)
                {
                    // Some "real" basemap is active
                    basemap = null;
                    break;
                }
            }

            if (basemap != null)
                this.mapsendContext.MapsContainer.ChangeMapState(basemap, true);
        }


        /// <summary>
        /// Toggles one map and returns false to cancel the tree's check change. A map missing from
        /// the container is deleted and the tree rebuilt, and true is returned so the event is not
        /// cancelled. Turning on a web-provider map first needs an internet connection and may show
        /// login or licence dialogs. Turning off an active base map is refused while the first
        /// web-provider map is inactive. After the container accepts the change, a base map is
        /// restored if needed, the engine is reopened and the event is raised.
        /// </summary>
        private bool ChangeMapState(MapInfo mapInfo)
        {
            if (!this.mapsendContext.MapsContainer.MapExists(mapInfo))
            {
                // The map file was probably removed outside the application 
                MessageBoxEx.Show(this, Resources.stringMapsErrMapRemoved,
                               Resources.StringWarning, MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.mapsendContext.DeleteMap(mapInfo, false);

                this.mapsendContext.RaiseMapsContainerChanged(this);
                this.InitMapBrowserPanel();

                return true;        // Not to cancel treenode state change
            }

            if (!mapInfo.active && mapInfo.IsWebService())
            {
                // Check whether we are online now
                Internet inet = new Internet();
                if (!inet.IsConnectedToInternet())
                {
                    MessageBoxEx.Show(this, Resources.stringLoginNotConnected, Resources.StringError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Make sure user {password} is in place if needed

                if (mapInfo.map_path == "DigitalGlobeDataProvider")
                {
                    // Enabling one provider turns off the other provider's watermark flag;
                    // declining the login prompt turns on this provider's own watermark flag
                    // instead.
                    this.mapsendContext.MapEngine.mapDisplayOptions.ShowNGWatermarks = false;

                    if (this.mapsendContext.DigitalGlobeUserData.ActiveDevice == null)
                    {
                        DigitalGlobeUserLoginPrompt loginPrompt = new DigitalGlobeUserLoginPrompt();
                        if (loginPrompt.ShowDialog(MainFrame2007.Instance) == DialogResult.Yes)
                        {
                            ProviderUserLogin loginForm = new ProviderUserLogin(this.mapsendContext.DigitalGlobeUserData);
                            loginForm.ShowDialog(MainFrame2007.Instance);
                        }
                        else
                        {
                            this.mapsendContext.MapEngine.mapDisplayOptions.ShowDGWatermarks = true;
                        }
                    }
                }

                if (mapInfo.map_path == "NationalGeographicDataProvider")
                {
                    // Rejecting the licence cancels the activation before any display option
                    // changes.
                    if (!EULAForm.ShowNGEULA(this.mapsendContext))
                        return false;

                    this.mapsendContext.MapEngine.mapDisplayOptions.ShowDGWatermarks = false;

                    if (this.mapsendContext.NationalGeographicUserData.ActiveDevice == null)
                    {
                        NationalGeographicUserLoginPrompt loginPrompt = new NationalGeographicUserLoginPrompt();
                        if (loginPrompt.ShowDialog(MainFrame2007.Instance) == DialogResult.Yes)
                        {
                            ProviderUserLogin loginForm = new ProviderUserLogin(this.mapsendContext.NationalGeographicUserData);
                            loginForm.ShowDialog(MainFrame2007.Instance);
                        }
                        else
                        {
                            this.mapsendContext.MapEngine.mapDisplayOptions.ShowNGWatermarks = true;
                        }
                    }
                }
            }

            if (mapInfo.active && mapInfo.map_type == MapType.Base)
            {
                // If current basemap going to be disactivated
                MapInfo dgmap = this.mapsendContext.MapsContainer.FindByPath("DigitalGlobeDataProvider");
                if (!dgmap.active)
                {
                    MessageBoxEx.Show(this, Resources.stringMapsErrBaseMapSelect, Resources.StringError, MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return false;
                }
            }

            if (!this.mapsendContext.MapsContainer.ChangeMapState(mapInfo, !mapInfo.active))
                return false;

            // Turning a web-provider map on or off can leave no base map, so the default base map
            // is turned back on when needed.
            if (mapInfo.IsWebService())
            {
                this.ActivateBMIfNeeded();
            }

            Cursor.Current = Cursors.WaitCursor;
            this.mapsendContext.OpenMap();
            Cursor.Current = Cursors.Arrow;

            this.mapsendContext.RaiseMapsContainerChanged(this);

            return true;
        }

        /// <summary>
        /// To show context menu for the selected (if it is one of the map types - not categoty name like "Detailed Maps") 
        /// item
        /// </summary>
        /// <remarks>
        /// The procedure also checks whether the right click point (and, consequently, TreeView.SelectedNode)
        /// has anything to do with the context menu invokation. Since the context menu can be invoked
        /// by keyboard as well
        /// </remarks>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Temporarily disable the tooltip
            this.activeTooltipNode = null;

            // The menu opens only for a node that UpdateContextMenuStrip has just classified,
            // through a right click or the Apps key; category nodes and empty space leave both
            // flags false.
            if (!this.isMapNode && !this.isProductNode)
            {
                e.Cancel = true;
                this.nodeMouseDown = null;
                return;
            }
            
            // Check whether the point of invokation should actually invoke it - invoked by mouse right button click
            Point pointClient = this.treeViewMaps.PointToClient(Cursor.Position);

            // When a pressed node was recorded, the menu stays closed if the cursor has moved off
            // that node's bounds.
            if (nodeMouseDown != null)
            {
                if (!this.nodeMouseDown.Bounds.Contains(pointClient))
                {
                    e.Cancel = true;
                    this.nodeMouseDown = null;
                    this.isMapNode = false;
                    this.isProductNode = false;
                    return;
                }
            }

            // The flags are consumed, so the next opening needs a fresh classification.
            this.isMapNode = false;
            this.isProductNode = false;
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Temporarily disable the tooltip
            this.activeTooltipNode = null;


            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            // The menu's Tag holds the node that UpdateContextMenuStrip stored when it prepared
            // the menu.
            TreeNode node = item.Owner.Tag as TreeNode;
            if (node == null)
                return;

            MWorldRect rect = this.GetBoundingBox(node);
            if (rect.IsValid())
                this.mapView.GoTo(rect);
        }

        /// <summary>
        /// Deletes a product (all its maps) or a single map after confirmation, then selects a
        /// neighbour. The neighbour's full path is recorded before the tree is rebuilt and looked
        /// up again by path afterwards, because the rebuild replaces every node.
        /// </summary>
        private void DeleteTreeNode(TreeNode nodeToDelete)
        {
            // First get ref to neighbour node
            // update 10/4/2010: I realized that eventually the highlighted node
            // followed the focues and I don't think it is a good idea. Highlight should
            // show the context menu activity
            MapSend.LeftControlPanel.MapBrowserNew.Product fproduct = nodeToDelete.Tag as MapSend.LeftControlPanel.MapBrowserNew.Product;
            MapInfo delmap = nodeToDelete.Tag as MapInfo;

            TreeNode neighbour = null;
            string neighfullpath = null;


            if (fproduct != null)
            {
                string message = String.Format(Resources.stringMapDeleteWarning, fproduct.Name.Replace("&", "&&"));

                if (MessageBoxEx.Show(this, message, Resources.StringWarning,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;


                // All maps of the product are switched off first, then each child map is deleted.
                this.ChangeProductState(fproduct, false);

                foreach (TreeNode n in nodeToDelete.Nodes)
                {
                    delmap = n.Tag as MapInfo;
                    this.mapsendContext.DeleteMap(delmap, true);
                }

                this.InitMapBrowserPanel();
                this.mapsendContext.RaiseMapsContainerChanged(this);

                neighbour = nodeToDelete.PrevVisibleNode;

                if (neighbour != null)
                    neighfullpath = neighbour.FullPath;                

                if (neighfullpath != null)
                {
                    foreach (TreeNode node in this.treeViewMaps.Nodes)
                    {
                        if (this.SelectNodeByFullPath(node, neighfullpath))
                            break;
                    }
                }

                return;
            }

            // This is a MapInfo node and not a product node

            if (delmap == null)
                return;

            // Web-provider maps cannot be deleted; the key or menu action does nothing for them.
            if (delmap.IsWebService())
                return;

            // Prefers the next visible node and steps once more when that node is a category or
            // product header. With no next node it walks back past nodes with exactly one child,
            // which are headers that would vanish with the deleted map.
            neighbour = nodeToDelete.NextVisibleNode;
            if (neighbour != null)
            {
                if (!(neighbour.Tag is MapInfo))
                    neighbour = neighbour.NextVisibleNode;
            }

            else
            {
                // Select the previous node 
                neighbour = nodeToDelete.PrevVisibleNode;

                for (; (neighbour != null) && (neighbour.Nodes.Count == 1); neighbour = neighbour.PrevVisibleNode)
                { }
            }

            this.treeViewMaps.PathSeparator = ".";

            if (neighbour != null)
                neighfullpath = neighbour.FullPath;

            if (this.DeleteTreeNodeInner(delmap))
            {
                // Focus the neighbour (either prev or next)
                if (neighfullpath != null)
                {
                    foreach (TreeNode node in this.treeViewMaps.Nodes)
                    {
                        if (this.SelectNodeByFullPath(node, neighfullpath))
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Deletes a single map after confirmation and returns whether it was deleted. The default
        /// Basemap.mgi is always refused. An active map is switched off through ChangeMapState
        /// first, and if that is refused (for example, the last base map while the first web
        /// provider is off) nothing is deleted.
        /// </summary>
        private bool DeleteTreeNodeInner(MapInfo mapInfo)
        {
            if (mapInfo.map_path == Application.StartupPath + "\\Basemap.mgi")
            {
                MessageBoxEx.Show(this, Resources.stringMapsErrDefBaseMapDelete, Resources.StringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            string message = String.Format(Resources.stringMapDeleteWarning, mapInfo.map_name);

            if (MessageBoxEx.Show(this, message, Resources.StringWarning,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            if (mapInfo.active && (!this.ChangeMapState(mapInfo)))
                return false;

            this.mapsendContext.DeleteMap(mapInfo, true);

            this.InitMapBrowserPanel();
            this.mapsendContext.RaiseMapsContainerChanged(this);

            return true;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Temporarily disable the tooltip
            this.activeTooltipNode = null;


            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            TreeNode nodeToDelete = item.Owner.Tag as TreeNode;

            if (nodeToDelete == null)
                return;

            this.DeleteTreeNode(nodeToDelete);
        }

        /// <summary>
        /// Turns a user's check change into a map, product or category action and cancels it when
        /// the action is refused. Changes made while isInitialization is set pass through
        /// untouched.
        /// </summary>
        private void treeViewMaps_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Temporarily disable the tooltip
            this.activeTooltipNode = null;


            if (this.isInitialization)
                return;

            TreeNode node = e.Node;
            if (node == null)
                return;

            // A checkbox click must not leave a pressed-node highlight behind.
            this.nodeMouseDown = null;

            this.isSelectingCheckBox = true;

            MapInfo map = node.Tag as MapInfo;
            if ((map) != null)
            {
                if (!e.Cancel)
                {
                    if (!this.ChangeMapState(map))
                        e.Cancel = true;
                }
                return;
            }

            // The Base category can never be toggled directly; the change is always cancelled. A
            // mouse action shows the error at once, while a keyboard action shows it later in
            // KeyUp through baseMapDelete.
            if (node.Name == this.mapDataTypes.Find(MapType.Base).name)
            {
                // Cannot disable all the base maps because Base Map always should be loaded - 
                // basically to show the coastline at least
                if (e.Action == TreeViewAction.ByMouse)
                    MessageBoxEx.Show(this, Resources.stringMapsErrBaseMapSelect, Resources.StringError);
                else if (e.Action == TreeViewAction.ByKeyboard)
                    this.baseMapDelete = true;
                e.Cancel = true;
                return;
            }

            Product fproduct = node.Tag as Product;
            
            if (node.Tag is Product)
            {
                // Should activate/disactivate all the children map nodes
                if (!this.ChangeProductState(fproduct, ! node.Checked))
                {
                    e.Cancel = true;
                    node.Remove();
                }
                return;
            }

            // Clicked a grand parent node (like "Detailed Maps")
            // Do not uncheck root node in case of deactivation of all children categories
            if (node.Checked)
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    if (node.Nodes[i].Checked)
                        node.Nodes[i].Checked = false;
                }
            }
            else
                e.Cancel = true;
        }

        private void treeViewMaps_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Temporarily disable the tooltip
            this.activeTooltipNode = null;


            // UpdateMapsActivity sets Checked on many nodes, so the flag keeps this handler from
            // running again for each of them.
            if (this.isInitialization)
                return;

            this.isInitialization = true;

            // After any accepted change, every check mark is recomputed from map.active, because a
            // change can affect other maps too (a restored base map or a removed product map).
            this.UpdateMapsActivity(this.treeViewMaps.Nodes);

            this.isInitialization = false;
        }
        /// <summary>
        /// Returns a map's own box, the merged box of a product's child maps, or an invalidated box
        /// for null nodes and category nodes. Merging keeps the smaller x0 and y0 and the larger x1
        /// and y1, so merging (0,0,2,2) with (1,-1,3,1) gives (0,-1,3,2).
        /// </summary>
        private MWorldRect GetBoundingBox(TreeNode item)
        {
            MWorldRect rect = new MWorldRect();
            rect.Invalidate();
            if (item == null)
                return rect;

            MapInfo map = item.Tag as MapInfo;
            if (map != null)
            {
                return map.map_bbox;
            }
            
            // Try to get products MBR
            if (!(item.Tag is Product))
                return rect;

            // So it is a product

            MWorldRect bbox;

            foreach (TreeNode n in item.Nodes)
            {
                map = n.Tag as MapInfo;
                if (map == null)
                    continue;

                bbox = map.map_bbox;
                

                if (rect.x0 > bbox.x0)
                    rect.x0 = bbox.x0;

                if (rect.x1 < bbox.x1)
                    rect.x1 = bbox.x1;

                if (rect.y0 > bbox.y0)
                    rect.y0 = bbox.y0;

                if (rect.y1 < bbox.y1)
                    rect.y1 = bbox.y1;
            }

            return rect;
        }

        /// <summary>
        /// Prepares the context menu for item, stores item in the menu's Tag for the click
        /// handlers, and sets the flag that lets the next opening proceed. Any other node, or null,
        /// leaves both flags false, so the opening is cancelled.
        /// </summary>
        private void UpdateContextMenuStrip(TreeNode item)
        {
            this.isMapNode = false;
            this.isProductNode = false;

            if (item == null)
                return;

            if (item.Tag is Product)
            {
                this.deleteToolStripMenuItem.Enabled = true;
                MWorldRect bbox = GetBoundingBox(item);
                this.viewToolStripMenuItem.Enabled = bbox.IsValid();
                this.mapInfoToolStripMenuItem.Enabled = false;
                this.contextMenuStrip1.Tag = item;
                this.isProductNode = true;
                return;
            }

            MapInfo map = item.Tag as MapInfo;

            if (map != null)
            {
                // Web-provider maps cannot be deleted, so Delete is disabled for them.
                this.deleteToolStripMenuItem.Enabled = ! map.IsWebService();

                MWorldRect bbox = map.map_bbox;
                this.viewToolStripMenuItem.Enabled = bbox.IsValid(); 
                this.mapInfoToolStripMenuItem.Enabled = true;
                this.contextMenuStrip1.Tag = item;
                this.isMapNode = true;
            }
        }


        /// <summary>
        /// Actually to show context menu by right-click or keyboard action
        /// </summary>
        private void treeViewMaps_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The Apps key opens the menu for the selected node, so the menu is prepared from
            // SelectedNode rather than from a hit test.
            if (e.KeyCode == Keys.Apps)
            {
                TreeNode node = this.treeViewMaps.SelectedNode;
                this.UpdateContextMenuStrip(node);
            }

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        /// <summary>
        /// To set known context menu state based on TreeNode under the mouse cursor
        /// </summary>
        /// <remarks>
        /// The problem is I don't want to show context menu if the click was 
        /// over the white space but context menu strip owner was not open before the click,
        /// so I can not check TreeView.SelectedNode - the result will be a context menu
        /// for the previously selected map
        /// </remarks>
        private void treeViewMaps_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click selects the node under the cursor and prepares the menu for it; over
            // empty space the node is null, so the opening is cancelled.
            if (e.Button == MouseButtons.Right)
            {
                Point pointClient = this.treeViewMaps.PointToClient(Cursor.Position);
                TreeNode node = this.treeViewMaps.HitTest(pointClient.X, pointClient.Y).Node;

                if (node != null)
                    this.treeViewMaps.SelectedNode = node;

                this.UpdateContextMenuStrip(node);
            }

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        /// <summary>
        /// Shows the message deferred by BeforeCheck when the keyboard tried to toggle the Base
        /// category.
        /// </summary>
        private void treeViewMaps_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.baseMapDelete)
            {
                MessageBoxEx.Show(this, Resources.stringMapsErrBaseMapSelect, Resources.StringError);
                this.baseMapDelete = false;
            }
        }

        /// <summary>
        /// Owner-draws the text part of each node with its own icon, status suffix and highlight
        /// colours. Pressed nodes and focused selected nodes get a dark blue fill with text in the
        /// background colour. An unfocused selected node gets the inactive-border fill and is
        /// remembered as grayNode. The two web-provider map nodes use list images 7 and 8
        /// (EII_DIGITAL_GLOBE and EII_NATIONAL_GEOGRAPHIC) and, when active, a streaming or
        /// no-connection suffix drawn in green or red.
        /// </summary>
        private void treeViewMaps_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (this.notDrawNodes)
                return;

            PointF point = new PointF(e.Bounds.Location.X, e.Bounds.Location.Y);

            String text = e.Node.Text;
            String addText = "";
            Font font = this.treeViewMaps.Font;
            Image image = null;
            
            SolidBrush bgBrush = new SolidBrush(this.treeViewMaps.BackColor);
            SolidBrush fgBrush = new SolidBrush(this.treeViewMaps.ForeColor);

            System.Drawing.Brush textBrush = fgBrush;
            bool streaming = this.mapsendContext.ActiveWebServiceStreaming;

            ImageIndexWrapper wrap = e.Node.Tag as ImageIndexWrapper;
            MapInfo mi = e.Node.Tag as MapInfo;
            Product product = e.Node.Tag as Product;
            // Only category nodes carry an ImageIndexWrapper, so only they get an icon from their
            // Tag; product nodes draw their product name.
            if (wrap != null && wrap.index != EImageIndex.EII_UNKNOWN)
            {
                image = this.mapImagesList.Images[(int)wrap.index];
                point.X += 3 + image.Width;
            }
            else if (product != null)
            {
                text = product.Name;
            }

            if (mi != null && mi.map_path == "DigitalGlobeDataProvider")
            {
                if (mi.active)
                    addText = " (" + (streaming ? Resources.stringSatMapStreaming : Resources.stringSatMapNoConnection) + ")";
                image = this.mapImagesList.Images[7];
                point.X += 3 + image.Width;
            }

            if (mi != null && mi.map_path == "NationalGeographicDataProvider")
            {
                if (mi.active)
                    addText = " (" + (streaming ? Resources.stringSatMapStreaming : Resources.stringSatMapNoConnection) + ")";
                image = this.mapImagesList.Images[8];
                point.X += 3 + image.Width;
            }

            e.Graphics.FillRectangle(bgBrush, e.Node.Bounds);
            // The highlight rectangle covers icon offset plus measured text, including any status
            // suffix.
            Rectangle bounds = NodeBounds(e.Node, text + addText, font, image);

            e.Graphics.FillRectangle(bgBrush, bounds.Location.X - 1, bounds.Location.Y - 1, bounds.Width + 10, bounds.Height + 3);


            if (this.nodeMouseDown == e.Node)
            {
                e.Graphics.FillRectangle(bgBrush, e.Node.Bounds);
                e.Graphics.FillRectangle(Brushes.DarkBlue, bounds);
                textBrush = bgBrush;
            }
            if (this.treeViewMaps.SelectedNode != null && Object.ReferenceEquals(e.Node, this.treeViewMaps.SelectedNode))
            {
                if (this.treeViewMaps.Focused)
                {
                    e.Graphics.FillRectangle(bgBrush, e.Node.Bounds);
                    // A focused selected node loses its fill while a different node is pressed,
                    // unless the pressed node is the one last painted gray.
                    if (this.nodeMouseDown == null || 
                        ( this.grayNode != null && Object.ReferenceEquals(this.nodeMouseDown, this.grayNode)))
                    {
                        e.Graphics.FillRectangle(Brushes.DarkBlue, bounds);
                        textBrush = bgBrush;
                    }
                    else
                    {
                        e.Graphics.FillRectangle(bgBrush, bounds);
                        textBrush = fgBrush;
                    }

                    Pen myPen = new Pen(fgBrush);
                    myPen.DashStyle = DashStyle.Dot; 
                    e.Graphics.DrawRectangle(myPen, bounds.Location.X - 1, bounds.Location.Y - 1, bounds.Width + 1, bounds.Height + 1);
                    grayNode = null;
                }
                else
                {
                    SolidBrush myBrush = new
                        SolidBrush(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveBorder));
                    e.Graphics.FillRectangle(bgBrush, e.Node.Bounds);
                    if (this.nodeMouseDown == null)
                    {
                        e.Graphics.FillRectangle(myBrush, bounds);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(bgBrush, bounds);
                    }
                    textBrush = fgBrush;
                    grayNode = this.treeViewMaps.SelectedNode;
                }
            }

            // draw image
            if (image != null)
            {
                Point imagePoint = e.Bounds.Location;
                imagePoint.X += 3;
                imagePoint.Y += 3;
                e.Graphics.DrawImage(image, imagePoint);
            }

            // draw text
            point = bounds.Location;
            point.Y += 1;
            // Any exception raised while drawing the text is ignored, so painting of the remaining
            // nodes goes on.
            try
            {
                e.Graphics.DrawString(text, font, textBrush, point);

                if (mi != null && mi.map_path == "DigitalGlobeDataProvider")
                {
                    SizeF size = e.Graphics.MeasureString(text, font);
                    PointF addPt = new PointF(point.X + size.Width, point.Y);
                    SolidBrush myBrush = streaming ? new System.Drawing.SolidBrush(System.Drawing.Color.Green)
                                                  : new System.Drawing.SolidBrush(System.Drawing.Color.Red);
                    e.Graphics.DrawString(addText, font, myBrush, addPt);
                }
                if (mi != null && mi.map_path == "NationalGeographicDataProvider")
                {
                    SizeF size = e.Graphics.MeasureString(text, font);
                    PointF addPt = new PointF(point.X + size.Width, point.Y);
                    SolidBrush myBrush = streaming ? new System.Drawing.SolidBrush(System.Drawing.Color.Green)
                                                  : new System.Drawing.SolidBrush(System.Drawing.Color.Red);
                    e.Graphics.DrawString(addText, font, myBrush, addPt);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Computes the highlight rectangle from the node bounds: 2 px in, plus the image width and
        /// 3 px when there is an image, and 4 px down; the height is the measured text height plus
        /// 2. For a node at (40,20) with a 16 px icon the rectangle starts at (61,24).
        /// </summary>
        private Rectangle NodeBounds(TreeNode node, String text, Font font, Image image)
        {
            using (Graphics graphics = this.treeViewMaps.CreateGraphics())
            {
                Point point = node.Bounds.Location;
                point.X += 2;
                if (image != null)
                    point.X += image.Width + 3;
                point.Y += 4;

                SizeF size = graphics.MeasureString(text, font);
                Size totalSize = new Size((int)size.Width, (int)graphics.MeasureString(text, font).Height + 2);

                Rectangle totalBounds = new Rectangle(point, totalSize);
                return totalBounds;
            }
        }

        /// <summary>
        /// Records the node under the cursor for the pressed highlight and the context-menu
        /// position check, unless a checkbox change is in progress.
        /// </summary>
        private void treeViewMaps_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.isSelectingCheckBox)
            {
                Point pointClient = this.treeViewMaps.PointToClient(Cursor.Position);
                this.nodeMouseDown = this.treeViewMaps.HitTest(pointClient.X, pointClient.Y).Node;
            }

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        /// <summary>
        /// Ends a press; a repaint is needed only when a drag had started, to clear the pressed
        /// highlight.
        /// </summary>
        private void treeViewMaps_MouseUp(object sender, MouseEventArgs e)
        {
            this.isSelectingCheckBox = false;
            this.nodeMouseDown = null;

            if (this.isHover)
            {
                this.isHover = false;
                this.treeViewMaps.Refresh();
            }
        }

        /// <summary>
        /// Clears the pressed highlight left from the right click that opened the menu.
        /// </summary>
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.nodeMouseDown = null;
            this.treeViewMaps.Refresh();
        }

        private void treeViewMaps_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            this.nodeMouseDown = null;

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        private void treeViewMaps_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            this.nodeMouseDown = null;

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        private void treeViewMaps_Leave(object sender, EventArgs e)
        {
            this.treeViewMaps.Refresh();

            this.tooltip.HideTooltip();

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        /// <summary>
        /// Marks that a drag started from a pressed node, so MouseUp or MouseLeave repaints the
        /// tree.
        /// </summary>
        private void treeViewMaps_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (nodeMouseDown != null)
            {
                this.isHover = true;
            }

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        private void treeViewMaps_MouseLeave(object sender, EventArgs e)
        {
            this.nodeMouseDown = null;
            if (this.isHover)
            {
                this.isHover = false;
                this.treeViewMaps.Refresh();
            }

            this.tooltip.HideTooltip();

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        /// <summary>
        /// Double-clicking a map node pans the map view to its box; product nodes are ignored here,
        /// although the context menu and toolbar View still handle them.
        /// </summary>
        private void treeViewMaps_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode node = this.treeViewMaps.HitTest(e.X, e.Y).Node;
                if (node != null && !(node.Tag is Product))
                {
                    MWorldRect rect = this.GetBoundingBox(node);
                    if (rect.IsValid())
                        this.mapView.GoTo(rect);
                }
            }

            // Temporarily disable the tooltip
            this.activeTooltipNode = null;
        }

        private void OnBeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
        {
            // Places the tooltip 25 px below the cursor instead of the component's default
            // position.
            e.Location = Cursor.Position;
            e.Location.Y += 25;
        }
        /// <summary>
        /// Schedules a tooltip for map leaf nodes only. Moving within the same node's bounds keeps
        /// the pending or shown tip. Any other move hides the tip and restarts the 500 ms delay for
        /// the node under the cursor.
        /// </summary>
        private void treeViewMaps_MouseMove(object sender, MouseEventArgs e)
        {
            TreeNode node = this.treeViewMaps.HitTest(e.Location).Node;

            // More work than using ContainedInBounds - but DONT' show the tip
            // for base map name and Detailed Maps, etc
            if ((node == null) || (!(node.Tag is MapInfo)))
            {
                this.timer.Stop();
                this.tooltip.HideTooltip();
                this.activeTooltipNode = null;

                return;
            }

            MapInfo map = node.Tag as MapInfo;

            if (this.activeTooltipNode != null)
            {
                MapInfo actMap = this.activeTooltipNode.Tag as MapInfo;
                if (Object.ReferenceEquals(map, actMap))
                {
                    Rectangle anRect = node.Bounds;
                    if (anRect.Contains(e.Location))
                        return;
                    else
                    {
                        this.tooltip.HideTooltip();
                        this.timer.Stop();

                        this.activeTooltipNode = null;
                    }
                }
            }

            // Do not show at once but wait a little
            this.tooltip.HideTooltip();
            timer.Stop();

            if (node.Bounds.Contains(e.Location))
            {
                this.activeTooltipNode = node;

                timer.Interval = 500;
                timer.Start();
            }
        }

        /// <summary>
        /// Shows the tip only if activeTooltipNode is still a map node; other handlers clear it to
        /// cancel a pending tip.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            // Will fire just once
            timer.Stop();

            if (this.activeTooltipNode == null)
                return;

            if (!(this.activeTooltipNode.Tag is MapInfo))
                return;

            SuperTooltipInfo info = ToolTipCreator.CreateMapInfoTip(this.activeTooltipNode.Tag as MapInfo);
            this.tooltip.SetSuperTooltip(this.treeViewMaps, info);
            this.tooltip.ShowTooltip(this.treeViewMaps);
        }

        /// <summary>
        /// Opens the information dialog for the map node that the context menu was prepared for;
        /// product nodes have this item disabled.
        /// </summary>
        private void mapInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            TreeNode node = item.Owner.Tag as TreeNode;
            if (node == null)
                return;

            MapInfo map = node.Tag as MapInfo;
            if (map == null)
                return;

            MapInfoForm form = new MapInfoForm(map);
            form.ShowDialog(MainFrame2007.Instance);
        }

        #endregion

        #region Designer Instantiated Members

        /// <summary>
        /// Adds the selected files as maps and rebuilds the tree. FilterIndex is one-based, so 6
        /// picks the last, all-types entry. Files for which AddMap returns null are skipped. The
        /// last file that got a node is selected, found by walking backwards; for example, if the
        /// third of three files fails, the second is selected.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = this.mapsendContext.CreateOpenFileDialog();

            dlg.Filter = Resources.stringMapsDetailed + " (*.imi, *.tpo)|*.imi;*.tpo|" + 
                                Resources.stringMapsBackground + " (*.mgi)|*.mgi|" + 
                                Resources.stringMapsPOI + " (*.poi)|*.poi|" + 
                                Resources.stringMapsRaster + " (*.rmp)|*.rmp|" +
                                Resources.stringMapsOverlay + " (*.lgt)|*.lgt|" +
                                Resources.stringMapsAll + " (*.imi, *.mgi, *.poi, *.rmp, *.tpo, *.lgt)|*.imi;*.mgi;*.poi;*.rmp;*.tpo;*.lgt";
            dlg.FilterIndex = 6; // All
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK && dlg.FileNames.Length > 0)
            {
                List<MapInfo> arrMaps = new List<MapInfo>();

                foreach (string path in dlg.FileNames)
                {
                    string strBadFile = null;

                    MapInfo map = this.mapsendContext.AddMap(path, true, true, ref strBadFile);

                    if (map != null)
                        arrMaps.Add(map);
                }

                if (arrMaps.Count > 0)
                {
                    this.mapsendContext.RaiseMapsContainerChanged(this);
                    this.InitMapBrowserPanel();

                    // Select the last one in the opened file list
                    for (int i = arrMaps.Count - 1; i >= 0; i--)
                    {
                        TreeNode node = GetNode(arrMaps[i], false);
                        if (node != null)
                        {
                            this.treeViewMaps.Focus();
                            this.treeViewMaps.SelectedNode = node;
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Moves node one place up among its siblings by removing it and inserting a new node at
        /// Index - 1, for example from index 3 to index 2. Only the text, name, Checked state and a
        /// MapInfo Tag are carried over, under isInitialization so the Checked assignment does not
        /// toggle the map.
        /// </summary>
        private TreeNode MoveNodeUp(TreeNode node)
        {
            int nodeIndex = node.Index - 1;
            MapInfo tag = node.Tag as MapInfo;
            string key = node.Text;
            string name = node.Name;
            bool isNodeExpanded = node.Checked;
            TreeNodeCollection nodeCollection = node.Parent.Nodes;

            this.isInitialization = true;

            node.Remove();

            TreeNode newNode = nodeCollection.Insert(nodeIndex, name, key);
            newNode.Tag = tag;
            newNode.Checked = isNodeExpanded;

            this.isInitialization = false;

            return newNode;
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewMaps.SelectedNode;

            // The first sibling cannot move up.
            if (node != null && node.Index != 0)
            {
                TreeNode newNode = MoveNodeUp(node);

                this.treeViewMaps.Focus();
                this.treeViewMaps.SelectedNode = newNode;
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewMaps.SelectedNode;

            if (node != null && node.NextNode != null)
            {
                // Moving down is done by moving the next sibling up; the original node then sits
                // right after the new node and is selected as newNode.NextNode.
                TreeNode newNode = MoveNodeUp(node.NextNode);

                this.treeViewMaps.Focus();
                this.treeViewMaps.SelectedNode = newNode.NextNode;
            }
        }


        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (this.treeViewMaps.SelectedNode != null)
            {
                DeleteTreeNode(this.treeViewMaps.SelectedNode);
            }
        }



        /// <summary>
        /// With no selection GetBoundingBox returns an invalid box, so nothing happens.
        /// </summary>
        private void buttonView_Click(object sender, EventArgs e)
        {
            MWorldRect bbox = this.GetBoundingBox(this.treeViewMaps.SelectedNode);
            if (bbox.IsValid())
                this.mapView.GoTo(bbox);
        }

        /// <summary>
        /// Product nodes get both View and Delete. Category nodes, or no selection, get neither. A
        /// leaf gets View when its box is valid and Delete when it is not a web-provider map; the
        /// later Delete assignment overrides the earlier one.
        /// </summary>
        private void AdjustToolbarButtons(TreeNode selectedNode)
        {
            if (selectedNode != null && selectedNode.Tag is Product)
            {
                this.buttonView.Enabled = true;
                this.buttonDelete.Enabled = true;
                return;
            }

            if (selectedNode == null || selectedNode.Nodes.Count > 0)
            {
                // Product or category level
                this.buttonDelete.Enabled = false;
                this.buttonView.Enabled = false;
            }
            else
            {
                this.buttonDelete.Enabled = true;
                MapInfo map = selectedNode.Tag as MapInfo;
                this.buttonView.Enabled = (map != null) && map.map_bbox.IsValid();
                this.buttonDelete.Enabled = (map != null) && ! map.IsWebService();
            }
        }

   
        private void treeViewMaps_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AdjustToolbarButtons(e.Node);
        }

        /// <summary>
        /// Updates the toolbar when focus returns, since the selection may have been replaced while
        /// the tree was rebuilt.
        /// </summary>
        private void treeViewMaps_Enter(object sender, EventArgs e)
        {
            AdjustToolbarButtons(this.treeViewMaps.SelectedNode);
        }


        #endregion

        #region Designer Generated Code

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;

        private ToolStripMenuItem mapInfoToolStripMenuItem;
        private RibbonBar ribbonBar2;
        private LabelItem labelItem1;
        private RibbonBar ribbonBar1;
        private ButtonItem buttonView;
        private ButtonItem buttonAdd;
        private ButtonItem buttonDelete;
        private TreeView treeViewMaps;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
            	components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a toolbar panel with View, Add and Delete buttons above a checkbox tree
        /// that draws its own node text at 20 px item height and shares one context menu (View,
        /// Delete, Map Info). Every tree and menu handler of this control is wired here.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapBrowserNew));
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonView = new DevComponents.DotNetBar.ButtonItem();
            this.buttonAdd = new DevComponents.DotNetBar.ButtonItem();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonItem();
            this.panelBrowser = new System.Windows.Forms.Panel();
            this.treeViewMaps = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mapInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelToolBar.SuspendLayout();
            this.panelBrowser.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.ribbonBar2);
            this.panelToolBar.Controls.Add(this.ribbonBar1);
            resources.ApplyResources(this.panelToolBar, "panelToolBar");
            this.panelToolBar.Name = "panelToolBar";
            // 
            // ribbonBar2
            // 
            this.ribbonBar2.AutoOverflowEnabled = false;
            resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
            this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1});
            this.ribbonBar2.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar2.TitleVisible = false;
            this.ribbonBar2.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // labelItem1
            // 
            this.labelItem1.Image = ((System.Drawing.Image)(resources.GetObject("labelItem1.Image")));
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources(this.labelItem1, "labelItem1");
            this.labelItem1.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
            this.ribbonBar1.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonView,
            this.buttonAdd,
            this.buttonDelete});
            this.ribbonBar1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar1.TitleVisible = false;
            this.ribbonBar1.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // buttonView
            // 
            this.buttonView.Image = ((System.Drawing.Image)(resources.GetObject("buttonView.Image")));
            this.buttonView.ImagePaddingHorizontal = 8;
            this.buttonView.Name = "buttonView";
            this.buttonView.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonView, "buttonView");
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BeginGroup = true;
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.ImagePaddingHorizontal = 8;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BeginGroup = true;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImagePaddingHorizontal = 8;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // panelBrowser
            // 
            this.panelBrowser.Controls.Add(this.treeViewMaps);
            resources.ApplyResources(this.panelBrowser, "panelBrowser");
            this.panelBrowser.Name = "panelBrowser";
            // 
            // treeViewMaps
            // 
            this.treeViewMaps.CheckBoxes = true;
            this.treeViewMaps.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.treeViewMaps, "treeViewMaps");
            this.treeViewMaps.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewMaps.ItemHeight = 20;
            this.treeViewMaps.Name = "treeViewMaps";
            this.treeViewMaps.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMaps_AfterCheck);
            this.treeViewMaps.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewMaps_MouseDoubleClick);
            this.treeViewMaps.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.treeViewMaps_PreviewKeyDown);
            this.treeViewMaps.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewMaps_MouseClick);
            this.treeViewMaps.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewMaps_BeforeCheck);
            this.treeViewMaps.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewMaps_BeforeExpand);
            this.treeViewMaps.Enter += new System.EventHandler(this.treeViewMaps_Enter);
            this.treeViewMaps.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewMaps_BeforeCollapse);
            this.treeViewMaps.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMaps_AfterSelect);
            this.treeViewMaps.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewMaps_MouseUp);
            this.treeViewMaps.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeViewMaps_MouseMove);
            this.treeViewMaps.MouseLeave += new System.EventHandler(this.treeViewMaps_MouseLeave);
            this.treeViewMaps.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewMaps_KeyUp);
            this.treeViewMaps.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewMaps_ItemDrag);
            this.treeViewMaps.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewMaps_MouseDown);
            this.treeViewMaps.Leave += new System.EventHandler(this.treeViewMaps_Leave);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.mapInfoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mapInfoToolStripMenuItem
            // 
            this.mapInfoToolStripMenuItem.Name = "mapInfoToolStripMenuItem";
            resources.ApplyResources(this.mapInfoToolStripMenuItem, "mapInfoToolStripMenuItem");
            this.mapInfoToolStripMenuItem.Click += new System.EventHandler(this.mapInfoToolStripMenuItem_Click);
            // 
            // MapBrowserNew
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBrowser);
            this.Controls.Add(this.panelToolBar);
            this.Name = "MapBrowserNew";
            this.panelToolBar.ResumeLayout(false);
            this.panelBrowser.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Image Catalog
        /// <summary>
        /// Icon positions in mapImagesList; the numbering from 0 must match the order of the images
        /// added in InitTreeImageList, and EII_UNKNOWN makes DrawNode skip the icon.
        /// </summary>
        private  enum EImageIndex
        {
            EII_UNKNOWN = -1,
            EII_BM=0,				// Base Map
            EII_RASTER,			// Raster
            EII_POI,				// POI
            EII_DETAILED,		// Detailed maps
            EII_TOPO,				// TOPO
            EII_MARINE,			// Marine
            EII_DET_MAPS,		// Detailed SubCategory
            EII_DIGITAL_GLOBE,	// Digital Globe
            EII_NATIONAL_GEOGRAPHIC,
            EII_OVERLAY,
        }
        #endregion
    }
}
