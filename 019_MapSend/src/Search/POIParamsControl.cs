/*
 * Collects the parameters of a POI search (map image, category, text filter and radius) and starts
 * the search through the SearchManager when Enter is pressed. InitMapCombo fills availImages
 * index-for-index with the map combo. Selecting a map sets curImage and rebuilds the type combo
 * through InitTypeCombo. That rebuild refills three parallel lists whose indices match the type
 * combo items, and Category reads the group key back by selected index. The radius lives in
 * curRadiusM while the slider shows current large units, and changeFromCode stops code-driven
 * slider updates from feeding back. A maps-info update or a skin change rebuilds the combos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend;
using MapSend.CommonControls;
using MapSend.Properties;
using MapSend.Utils;
using DevComponents.Editors;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace MapSend.Search
{
    public class POIParamsControl : UserControl
    {
        public enum EMapType
        {
            EMT_BASE,
            EMT_DET,
            EMT_POI,
        };

        private class UserPOICategory
        {
            public string name;
            public Image icon;
        };

        /// <summary>
        /// Orders user categories by name, ignoring case by lowercasing both names before
        /// comparing.
        /// </summary>
        private class UserPOICatComparer : IComparer<UserPOICategory>
        {
		    public int Compare(UserPOICategory x, UserPOICategory y)
		    {
                return x.name.ToLower().CompareTo(y.name.ToLower());
            }
        }

		/// <summary>
		/// One type-combo entry: the display name, the group key that Category hands to the search,
		/// and the icon name used to look up its picture.
		/// </summary>
		private class CategoryInfo
		{
			public string name;
			public string groupName;
			public string groupIcon;
            public CategoryInfo(String name, String groupName, String groupIcon)
            {
                this.name = name;
                this.groupName = groupName;
                this.groupIcon = groupIcon;
            }
            /// <summary>
            /// Used as a Comparison delegate for List.Sort, ordering entries by display name with
            /// culture-sensitive, case-sensitive string comparison.
            /// </summary>
            public static int Compare(CategoryInfo item1, CategoryInfo item2)
            {
                return item1.name.CompareTo(item2.name);
            }
        };

        /// <summary>
        /// One map-combo entry: poiMapID is -1 when the image has no POI map, and searchGroupMapIDs
        /// lists the maps whose search groups supply non-POI categories.
        /// </summary>
        private class ImageInfo
        {
            public string imageName;
            public int poiMapID = -1;
            public List<uint> searchGroupMapIDs = new List<uint>();

            public ImageInfo() {
            }
            public ImageInfo(string imageName)
            {
                this.imageName = imageName;
            }
        };

	    private MapSendContext context;
	    private SearchManager manager;
        
        /// <summary>
        /// Index-aligned with comboBoxExMap.Items; the selection handler relies on this to pick
        /// curImage by combo index.
        /// </summary>
        private List<ImageInfo> availImages = new List<ImageInfo>();
        private MapsInfoManager mapsInfo;
	    /// <summary>
	    /// availCategories, groups and groupsIcons are parallel to each other and to
	    /// comboBoxType.Items, so they are always cleared and appended together.
	    /// </summary>
	    private ArrayList availCategories;
        private ArrayList groups;
        private ArrayList groupsIcons;

        private ImageInfo curImage = null;
        private double curRadiusM;
        /// <summary>
        /// Set while code assigns the slider value so sliderDistance_ValueChanged does not
        /// recompute curRadiusM from the rounded slider value.
        /// </summary>
        bool changeFromCode = false;

        private IContainer components = null;
        private LabelX labelType;
        private LabelX labelX1;
        private Slider sliderDistance;
        private LabelX labelDistance;
        private LabelX labelContaining;
        private TextBoxX textBoxContaining;
        private LabelX labelMap;
        private ComboBoxExFixed comboBoxType;
        private ComboBoxExFixed comboBoxExMap;

	    public POIParamsControl(MapSendContext context, SearchManager manager)
	    {
	        InitializeComponent();
	        this.context = context;
	        this.manager = manager;
            mapsInfo = manager.MapsInfoMan;

		    // These lists must exist before InitMapCombo runs, because setting the map selection
		    // fires the handler that clears and refills them.
		    availCategories = new ArrayList();
		    groupsIcons = new ArrayList();
            groups = new ArrayList();
            
            InitMapCombo(-1, -1);
            if (comboBoxType.Items.Count > 0)
            {
                comboBoxType.SelectedIndex = 0;
            }
            // Initial radius is half the length of the visible area's diagonal, at least 1; a 3000
            // m diagonal gives 1500, shown as Math.Round(1.5) = 2 if the large unit is the
            // kilometre.
            MWorldRect rect = manager.MainMapView.MapView.VisibleRect.GetMaxVisibleArea();
			curRadiusM = Math.Max(1, Calculations.GetIntervalLength(rect.x0, rect.y0, rect.x1, rect.y1) / 2.0);
            // This assignment is not guarded by changeFromCode, so it runs the ValueChanged
            // handler, which recomputes curRadiusM from the slider value.
            sliderDistance.Value = (int)Math.Round(MeasureSystem.MetersToCurrentLargeUnits(curRadiusM));
            // Called directly once to set the slider maximum, re-apply the value and fill the
            // label before later unit changes arrive through the event.
            OnMeasureSystemChanged(null, null);
            MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);

            mapsInfo.MapsInfoManagerUpdated += new EventHandler(OnMapChanged);
            // A skin change re-runs the map selection handler so the type combo is rebuilt with
            // icons from the skin or the small icon list.
            context.MapSkinChanged += new EventHandler(comboBoxExMap_SelectedIndexChanged);
	    }

	    public EPOISearchType SearchType
	    {
	        get
	        {
                // A slider value of zero or below means "search the current view"; any positive
                // value means a search within a distance.
                if (sliderDistance.Value <= 0)
                    return EPOISearchType.EPST_CUR_VIEW;
                return EPOISearchType.EPST_WITHIN_A_DIST;
		    }
	    }

        public double SearchRadius
        {
            get
            {
                // Divides the stored radius by 1000 before passing it to the search.
                return curRadiusM / 1000;
            }
        }
        
        public string SearchText
	    {
            get
            {
                return textBoxContaining.Text;
            }
	    }

	    public string Category
	    {
            get
            {
                // Returns "" when nothing is selected; otherwise the group key at the same index
                // as the selected type item, where index 0 is the "All" entry.
                if (comboBoxType.SelectedIndex < 0)
                    return "";
                return (string)groups[comboBoxType.SelectedIndex];
            }
	    }

	    public List<uint> MapIDs
	    {
		    get
		    {
			    // POI map ID first, then the search-group maps; an empty list when no map image is
			    // selected.
			    List<uint> mapIDs = new List<uint>();
                if (curImage == null)
                    return mapIDs;
                if (curImage.poiMapID != -1)
                    mapIDs.Add((uint)curImage.poiMapID);
                mapIDs.AddRange(curImage.searchGroupMapIDs.ToArray());
			    return mapIDs;
		    }
	    }

        public void SetInputFocus()
        {
            textBoxContaining.Focus();
            // Selecting existing text lets the user type over it.
            if (textBoxContaining.Text != "")
                textBoxContaining.SelectAll();
        }

        /// <summary>
        /// Rebuilds the map combo: one item per usable background, POI or overlay map, while every
        /// detailed map is merged into a single "detailed" item. A later detailed map is attached
        /// to any existing entry with the same image name. Maps with neither POI data nor a valid
        /// search group are skipped. selectedMapInd and selectedCatInd keep the current selection
        /// when the map index is in range; otherwise the last added item is selected.
        /// </summary>
        private void InitMapCombo(int selectedMapInd, int selectedCatInd)
        {
            availImages.Clear();
            comboBoxExMap.BeginUpdate();
            comboBoxExMap.Items.Clear();
            // With no maps the combo is left empty and the type combo keeps its old contents.
            if (mapsInfo.MapsQty == 0)
            {
                comboBoxExMap.EndUpdate();
                return;
            }
            
            bool isDetImage = false;
            int selectedMapIndex = -1;

            for (uint i = 0; i < mapsInfo.MapsQty; i++)
            {
                ComboItem comboItem = new ComboItem();
                switch (mapsInfo.GetMapType(i))
                {
                    case MapType.Base:
                        if (!IsAnyValidSearchGroupExist(i))
                            continue;
                        comboItem.Text = Resources.stringSearchMapBackground;
                        comboBoxExMap.Items.Add(comboItem);
                        // Tracks the last added item so, by default, the most recently listed map
                        // ends up selected.
                        selectedMapIndex = comboBoxExMap.Items.Count - 1;
                        ImageInfo imageInfo = new ImageInfo(mapsInfo.GetImageName(i));
                        imageInfo.searchGroupMapIDs.Add(i);
                        availImages.Add(imageInfo);
                        break;
                    case MapType.Detailed:
                        ManPoiInMapInfo detMapPOIInfo = mapsInfo.GetPOIInfoForMap(i);
                        bool bThisDetMapHasPOI = detMapPOIInfo.ContainsPOI;
                        bool existSearchGroup = IsAnyValidSearchGroupExist(i);
                        if (!bThisDetMapHasPOI && !existSearchGroup)
                            continue;
                        if (!isDetImage)
                        {
                            ImageInfo image = new ImageInfo(mapsInfo.GetImageName(i));
                            if (bThisDetMapHasPOI)
                                image.poiMapID = (int) i;
                            if (existSearchGroup)
                                image.searchGroupMapIDs.Add(i);
                            availImages.Add(image);

                            comboItem.Text = Resources.stringSearchMapDetailed;
                            comboBoxExMap.Items.Add(comboItem);
                            selectedMapIndex = comboBoxExMap.Items.Count - 1;
                            isDetImage = true;
                        }
                        else
                        {
                            // Merges this detailed map into any entry sharing its image name; if
                            // several detailed maps have POI data, the last one's ID wins.
                            for (int j = 0; j < availImages.Count; j++)
                                if (availImages[j].imageName == mapsInfo.GetImageName(i))
                                    {
                                        if (bThisDetMapHasPOI)
                                            availImages[j].poiMapID = (int)i;
                                        if (existSearchGroup)
                                            availImages[j].searchGroupMapIDs.Add(i);
                                    }
                        }
                        break;
                    case MapType.POI:
                        ImageInfo poiImage = new ImageInfo(mapsInfo.GetImageName(i));
                        poiImage.poiMapID = (int) i;
                        availImages.Add(poiImage);
                        comboItem.Text = Resources.stringSearchMapPOI + ": " + mapsInfo.GetMapName(i);
                        comboBoxExMap.Items.Add(comboItem);
                        selectedMapIndex = comboBoxExMap.Items.Count - 1;
                        break;
                    case MapType.LightLayer:
                        ManPoiInMapInfo overlayMapPOIInfo = mapsInfo.GetPOIInfoForMap(i);
                        bool bThisOverlayMapHasPOI = overlayMapPOIInfo.ContainsPOI;
                        bool existOvSearchGroup = IsAnyValidSearchGroupExist(i);
                        if (!bThisOverlayMapHasPOI && !existOvSearchGroup)
                            continue;

                        ImageInfo overlayImage = new ImageInfo(mapsInfo.GetImageName(i));
                        if (bThisOverlayMapHasPOI)
                            overlayImage.poiMapID = (int) i;
                        if (existOvSearchGroup)
                            overlayImage.searchGroupMapIDs.Add(i);
                        availImages.Add(overlayImage);

                        comboItem.Text = Resources.stringSearchMapOverlay + ": " + mapsInfo.GetMapName(i);
                        comboBoxExMap.Items.Add(comboItem);
                        selectedMapIndex = comboBoxExMap.Items.Count - 1;
                        break;
                    default:
                        continue;
                }
            }

            if (selectedMapInd >= 0 && selectedMapInd < availImages.Count)
            {
                InitTypeCombo(selectedCatInd);
            }
            else
            {
                // Setting SelectedIndex fires comboBoxExMap_SelectedIndexChanged, which sets
                // curImage and builds the type combo; the InitTypeCombo(0) below then rebuilds it
                // once more.
                if (selectedMapIndex != -1)
                {
                    comboBoxExMap.SelectedIndex = selectedMapIndex;
                }
                else if (comboBoxExMap.Items.Count > 0)
                {
                    comboBoxExMap.SelectedIndex = comboBoxExMap.Items.Count - 1;
                }
                InitTypeCombo(0);
            }
            comboBoxExMap.EndUpdate();
        }

        /// <summary>
        /// Fills the type combo for curImage. The list starts with an "All" entry, followed by
        /// sorted search-group categories from non-POI maps and then sorted POI categories. A
        /// negative selectedInd selects the first entry.
        /// </summary>
        void InitTypeComboForMapPOI(int selectedInd)
        {
            if (curImage == null)
                return;

            availCategories.Add(Resources.stringCommonAll);
            if (curImage != null)
            {
                // The "All" entry's group key is the map label of the first search-group map, else
                // of the POI map, else "".
                if (curImage.searchGroupMapIDs != null && curImage.searchGroupMapIDs.Count > 0)
                    groups.Add(GetMapName(curImage.searchGroupMapIDs[0]));
                else if (curImage.poiMapID >= 0)
                    groups.Add(GetMapName((uint)curImage.poiMapID));
                else
                    groups.Add("");
            }
            else
                groups.Add("");

            groupsIcons.Add("All");

            if (curImage.searchGroupMapIDs.Count > 0)
                ObtainCatsAndGroupsFromNotPOIMaps(curImage.searchGroupMapIDs);

            if (curImage.poiMapID != -1)
                ObtainCatsAndGroupsFromPOIMap((uint)curImage.poiMapID);

            comboBoxType.BeginUpdate();
            comboBoxType.Items.Clear();

            bool isSkinActive = MapView2.IsMapSkinActive();
            // Icons come from the skin icon list when a map skin is active; a name that is not
            // found falls back to "Default POI", and an empty name always uses the small list.
            IconsImageListCommon iconList = isSkinActive ? context.CommonIconsListWithSkin : context.CommonIconsListSmall;
            for (int i = 0; i < availCategories.Count; i++)
            {
				ComboItem comboItem = new ComboItem();
				comboItem.TextLineAlignment = StringAlignment.Center;
				comboItem.Text = (string)availCategories[i];
				if (groupsIcons[i] != null && ((string)groupsIcons[i]) != "")
				{
					comboItem.Image = iconList.GetIcon(UserDataType.MapPOI, (string)groupsIcons[i]);
					if (comboItem.Image == null)
						comboItem.Image = iconList.GetIcon(UserDataType.MapPOI, "Default POI");
				}
				else
					comboItem.Image = context.CommonIconsListSmall.GetIcon(UserDataType.MapPOI, "Default POI");
				comboBoxType.Items.Add(comboItem);
            }

            comboBoxType.SelectedIndex = selectedInd >= 0 ? selectedInd : 0;
            comboBoxType.EndUpdate();
        }

        /// <summary>
        /// Clears all three parallel lists and the items together so indices stay aligned, then
        /// sizes the drop-down as item count times control height, capped at MaxDropDownItems; 3
        /// items at height 21 give 63, and an empty combo gets one row.
        /// </summary>
        void InitTypeCombo(int selectedInd)
	    {
            groups.Clear();
            availCategories.Clear();
            groupsIcons.Clear();
            comboBoxType.Items.Clear();
            if (curImage != null)
                InitTypeComboForMapPOI(selectedInd);
		    if( comboBoxType.Items.Count > 0 )
		    {
				if (comboBoxType.Items.Count < comboBoxType.MaxDropDownItems)
					comboBoxType.DropDownHeight = comboBoxType.Items.Count * comboBoxType.Size.Height;
				else
					comboBoxType.DropDownHeight = comboBoxType.MaxDropDownItems * comboBoxType.Size.Height;
		    }
		    else
			    comboBoxType.DropDownHeight = comboBoxType.Size.Height;
	    }


	    /// <summary>
	    /// Turns the search groups of the given maps into categories, using the same filter as
	    /// IsAnyValidSearchGroupExist so listed maps always yield entries. Display names replace
	    /// underscores with spaces and are deduplicated across all maps through cats. The group key
	    /// is the map label, "::" and the raw group name: group "Major_Roads" on a base map named
	    /// World shows "Major Roads" with key "World::Major_Roads". Each map's entries are sorted
	    /// separately and appended in map order.
	    /// </summary>
	    private void ObtainCatsAndGroupsFromNotPOIMaps(List<uint> mapIDs)
	    {
		    if(mapIDs.Count == 0)
			    return;
		    Dictionary<string, int> cats = new Dictionary<string,int>();
 		    foreach (uint map_id in mapIDs)
            {
                string mapName = GetMapName(map_id);
                ManPoiInMapInfo poiInfo = mapsInfo.GetPOIInfoForMap(map_id);
			    List<CategoryInfo> buffer = new List<CategoryInfo>();
                uint searchGroupsQty = mapsInfo.GetSearchGroupsQtyInMap(poiInfo.MapId);
			    for (uint srchGrpInd = 0; srchGrpInd < searchGroupsQty; srchGrpInd++)
			    {
                    uint groupInd = mapsInfo.GetGroupIndexRelInMap(poiInfo.MapId, srchGrpInd);
                    // Search-group indices map to layer-group indices; any out-of-range result is
                    // skipped instead of being looked up.
                    if (groupInd >= mapsInfo.GetGroupsQtyInMap(poiInfo.MapId))
					    continue;
                    ManGroupInfo grpInfo = mapsInfo.GetLayerGroupInfoInMap(poiInfo.MapId, groupInd);
				    if(!grpInfo.IsPOIGroup && grpInfo.RecTypeInd != ushort.MaxValue && grpInfo.RecordsQty != 0)
				    {
					    string catName = grpInfo.Name;
					    if (mapsInfo.GetMapType(map_id) != MapType.Base)
					    {
						    catName = catName.Replace('_', ' ');
						    if (String.Compare(catName, "Railroads", true) == 0 || String.Compare(catName, "Railways", true) == 0)
							    continue;
					    }
					    else
					    {
						    // On base maps the "low_res" check uses the raw name, before
						    // underscores are replaced; the rename below is case-sensitive.
						    if (String.Compare(catName, "low_res", true) == 0) //do not show this system group
							    continue;
						    else
						    {
							    catName = catName.Replace('_', ' ');
							    if (String.Compare(catName, "North Am States") == 0)
								    catName = "N American States";										
						    }
					    }

					    if (!cats.ContainsKey(catName))
					    {
						    CategoryInfo catInfo = new CategoryInfo(catName, mapName + "::" + grpInfo.Name, 
                                Common.GetPOIIconNameByGroup(grpInfo.Name));
						    buffer.Add(catInfo);
						    cats.Add(catName, 0);
					    }
				    }
			    }
			    buffer.Sort(CategoryInfo.Compare);			
			    foreach (CategoryInfo catInfo in buffer)
			    {
				    availCategories.Add(catInfo.name);
				    groups.Add(catInfo.groupName);
                    groupsIcons.Add(catInfo.groupIcon);
			    }
		    }
	    }

        /// <summary>
        /// Appends the POI categories of one map, sorted by name. Keys are the map label, "::::"
        /// and the category name, so they differ from the "::" keys of search groups. Map types
        /// other than base, detailed and POI add nothing.
        /// </summary>
        private void ObtainCatsAndGroupsFromPOIMap(uint mapID)
	    {
		    string map_name;
		    ManPoiInMapInfo poiInfo;
            MapType type = mapsInfo.GetMapType(mapID);
		    switch(type)
		    {
                case MapType.Base: 
				    map_name = mapsInfo.GetMapName(0);
				    poiInfo = mapsInfo.BaseMapPOIInfo;
				    break;
			    case MapType.Detailed:
				    map_name = "_DETAILED_MAP_";
                    // Detailed and POI maps read their data through curImage.poiMapID, which is
                    // the ID the caller passes in.
                    poiInfo = mapsInfo.GetPOIInfoForMap((uint)curImage.poiMapID);
				    break;
			    case MapType.POI:
				    map_name = "_POI_MAP_";
                    poiInfo = mapsInfo.GetPOIInfoForMap((uint)curImage.poiMapID);
				    break;
			    default://unavailable map type for POI search
				    return;
		    };
            
            bool mapSkinActive = MapView2.IsMapSkinActive();
		    List<CategoryInfo> buffer = new List<CategoryInfo>((int)poiInfo.POICatsQty);
		    for(uint i = 0; i < poiInfo.POICatsQty; i++)
		    {
			    CategoryInfo catInfo = new CategoryInfo(poiInfo.GetPOICatName(i) , map_name + "::::" + poiInfo.GetPOICatName(i), "");
			    // With a skin active the icon key is the category's mnemonic ID as text; otherwise
			    // it is the map engine's icon name. uint.MaxValue in either case means no icon,
			    // giving "Default POI".
			    if(mapSkinActive)
			    {
				    uint mnemonicID = poiInfo.GetPOICatMnemonicID(i);
				    if(mnemonicID != uint.MaxValue)
					    catInfo.groupIcon = mnemonicID.ToString();
				    else
					    catInfo.groupIcon = "Default POI";
			    }
			    else
			    {
				    uint iconID = poiInfo.GetPOICatIconID(i);
				    if(iconID != uint.MaxValue)
					    catInfo.groupIcon = context.MapEngine.GetIconName((int)iconID);
				    else
					    catInfo.groupIcon = "Default POI";
			    }
			    buffer.Add(catInfo);
		    }
		    buffer.Sort(CategoryInfo.Compare);			

		    foreach (CategoryInfo catInfo in buffer)
		    {
			    availCategories.Add(catInfo.name);
			    groups.Add(catInfo.groupName);
                groupsIcons.Add(catInfo.groupIcon);
		    }
	    }

	    /// <summary>
	    /// Base maps use the name of map 0; detailed and POI maps get fixed labels; other types
	    /// give "", so their keys begin with the separator.
	    /// </summary>
	    private string GetMapName(uint mapID)
	    {
		    switch(mapsInfo.GetMapType(mapID))
		    {
                case MapType.Base:	    return mapsInfo.GetMapName(0);
                case MapType.Detailed:   return "_DETAILED_MAP_";
                case MapType.POI:	    return "_POI_MAP_";
			    default:					    return "";
		    };
	    }

        private bool ArePOIMapsExist()
        {
            // Starts at index 1, so map 0 is never counted.
            for (uint i = 1; i < mapsInfo.MapsQty; i++)
                if (mapsInfo.GetMapType(i) == MapType.POI)
				    return true;
		    return false;
	    }
	
	    private bool AreDetMapsExist()
	    {
            for (uint i = 1; i < mapsInfo.MapsQty; i++)
                if (mapsInfo.GetMapType(i) == MapType.Detailed)
				    return true;
		    return false;
	    }

        /// <summary>
        /// Returns true on the first search group that holds records, has a record type, is not a
        /// POI group and is not excluded by name; the name filter matches
        /// ObtainCatsAndGroupsFromNotPOIMaps.
        /// </summary>
        private bool IsAnyValidSearchGroupExist(uint map_id)
        {
            uint searchGroupsQty = mapsInfo.GetSearchGroupsQtyInMap(map_id);
            for (uint i = 0; i < searchGroupsQty; i++)
		    {
                uint groupInd = mapsInfo.GetGroupIndexRelInMap(map_id, i);
                if (groupInd >= mapsInfo.GetGroupsQtyInMap(map_id))
				    continue;
                ManGroupInfo grpInfo = mapsInfo.GetLayerGroupInfoInMap(map_id, groupInd);
                if (!grpInfo.IsPOIGroup && grpInfo.RecTypeInd != ushort.MaxValue && grpInfo.RecordsQty != 0)
			    {
				    string catName = grpInfo.Name;
                    if (mapsInfo.GetMapType(map_id) != MapType.Base)
				    {
					    catName = catName.Replace('_', ' ');
					    if (String.Compare(catName, "Railroads", true) == 0 || String.Compare(catName, "Railways", true) == 0)
						    continue;
				    }
				    else
				    {
					    if (String.Compare(catName, "low_res", true) == 0) //do not show this system group
						    continue;
				    }
				    return true;
			    }
		    }
		    return false;
	    }

	    private void comboBoxExMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For an out-of-range selection with images available, selecting the last item
            // re-enters this handler with a valid index; the outer call then continues and
            // rebuilds the type combo again.
            if (comboBoxExMap.SelectedIndex >= 0 && comboBoxExMap.SelectedIndex < availImages.Count)
                curImage = availImages[comboBoxExMap.SelectedIndex];
            else if (availImages.Count > 0)
                comboBoxExMap.SelectedIndex = availImages.Count - 1;
            else
                return;
            InitTypeCombo(0);
        }

        private void sliderDistance_ValueChanged(object sender, EventArgs e)
        {
            if (changeFromCode)
                return;
            // Converts the slider value with MeasureSystem.CurrentToKmUnits and stores the result
            // as the radius.
            curRadiusM = MeasureSystem.CurrentToKmUnits(sliderDistance.Value);
            labelDistance.Text = GetDistanceValue(); 
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter runs the search with the current parameters and reports the key as handled so
            // the dialog does not process it again.
            if (keyData == Keys.Enter)
            {
                manager.SearchPOI(SearchText, MapIDs, Category, SearchType, SearchRadius);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void OnMeasureSystemChanged(object sender, EventArgs e)
        {
            // The maximum is 100000 m in current large units, truncated; if the large unit is the
            // mile, 62.14 becomes 62.
            sliderDistance.Maximum = (int)MeasureSystem.MetersToCurrentLargeUnits(100000);
            changeFromCode = true;
            // Re-expresses the stored radius in the new units; the flag keeps the handler from
            // replacing curRadiusM with the rounded slider value.
            sliderDistance.Value = (int)Math.Round(MeasureSystem.MetersToCurrentLargeUnits(curRadiusM));
            changeFromCode = false;      
            labelDistance.Text = GetDistanceValue(); 
        }

        private void OnMapChanged(object sender, EventArgs e)
        {
            // Cleared first so that, if no map remains, later MapIDs and type-combo calls see no
            // image instead of a stale one.
            curImage = null;
            InitMapCombo(-1, -1);
        }

        private string GetDistanceValue()
        {
            // The 5000 m string is formatted only to take its unit suffix after the first space;
            // if it returned "5 km", a slider value of 12 would show "12 km".
            string distanceValueString = MeasureSystem.GetDistanceString(5000);
            return sliderDistance.Value.ToString() + " " + distanceValueString.Substring(distanceValueString.IndexOf(' ') + 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls and applies localized layout from resources; the slider's
        /// minimum is 1, and its ValueChanged and the map combo's SelectedIndexChanged events are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(POIParamsControl));
            this.labelType = new LabelX();
            this.comboBoxType = new ComboBoxExFixed();
            this.labelX1 = new LabelX();
            this.sliderDistance = new Slider();
            this.labelDistance = new LabelX();
            this.labelContaining = new LabelX();
            this.textBoxContaining = new TextBoxX();
            this.labelMap = new LabelX();
            this.comboBoxExMap = new ComboBoxExFixed();
            this.SuspendLayout();
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DisplayMember = "Text";
            this.comboBoxType.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // sliderDistance
            // 
            this.sliderDistance.LabelVisible = false;
            resources.ApplyResources(this.sliderDistance, "sliderDistance");
            this.sliderDistance.Minimum = 1;
            this.sliderDistance.Name = "sliderDistance";
            this.sliderDistance.Value = 0;
            this.sliderDistance.ValueChanged += new EventHandler(this.sliderDistance_ValueChanged);
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // labelContaining
            // 
            resources.ApplyResources(this.labelContaining, "labelContaining");
            this.labelContaining.Name = "labelContaining";
            // 
            // textBoxContaining
            // 
            this.textBoxContaining.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxContaining, "textBoxContaining");
            this.textBoxContaining.Name = "textBoxContaining";
            // 
            // labelMap
            // 
            resources.ApplyResources(this.labelMap, "labelMap");
            this.labelMap.Name = "labelMap";
            // 
            // comboBoxExMap
            // 
            this.comboBoxExMap.DisplayMember = "Text";
            this.comboBoxExMap.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxExMap.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxExMap.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxExMap, "comboBoxExMap");
            this.comboBoxExMap.Name = "comboBoxExMap";
            this.comboBoxExMap.SelectedIndexChanged += new EventHandler(this.comboBoxExMap_SelectedIndexChanged);
            // 
            // POIParamsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxExMap);
            this.Controls.Add(this.labelMap);
            this.Controls.Add(this.textBoxContaining);
            this.Controls.Add(this.labelContaining);
            this.Controls.Add(this.labelDistance);
            this.Controls.Add(this.sliderDistance);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelType);
            this.Name = "POIParamsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
