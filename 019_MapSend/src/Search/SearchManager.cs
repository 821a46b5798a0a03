using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.Search
{
    /// <summary>
    /// The search panel on the right of the main window: the search parameters above, the results
    /// below. Addresses and POIs are searched by the map engine in the vector maps; geocaches,
    /// routes, tracks and waypoints in the user's data.
    /// </summary>
    public partial class SearchManager : RightPanelControl
    {
        public enum ESearchType
        {
            EST_ALL,
            EST_POI,
            EST_ADDRESS,
            EST_CACHE,
            EST_USER_DATA
        }

        private MapSendContext context;
        private MainWindowControl2 mainControl;
        private MainMapView mainMapView;
        private MapsInfoManager mapsInfoMan;
        private SearchParamsControl paramsControl;
        private SearchResultControl resultControl;

        private List<MapObjectInfoBase> foundAddresses = new List<MapObjectInfoBase>();
        private ArrayList statesNames = new ArrayList();
        private List<CommonMapObjectInfo> foundPOIs = new List<CommonMapObjectInfo>();
        private ArrayList poiCategoriesNames = new ArrayList();
        private List<UserObjectHolder> foundCaches = new List<UserObjectHolder>();
        private List<UserObjectHolder> foundRoutes = new List<UserObjectHolder>();
        private List<UserObjectHolder> foundTracks = new List<UserObjectHolder>();
        private List<UserObjectHolder> foundWaypoints = new List<UserObjectHolder>();
        private List<UserObjectHolder> foundUserPOIs = new List<UserObjectHolder>();

        public SearchManager(MapSendContext context, MainWindowControl2 mainControl, MainMapView mainMapView)
        {
            InitializeComponent();
            this.context = context;
            this.mainControl = mainControl;
            this.mainMapView = mainMapView;
            // The POI tab reads the maps' categories while it is built.
            mapsInfoMan = context.MapEngine.CreateMapsInfoManager();

            paramsControl = new SearchParamsControl(context, this);
            paramsControl.Dock = DockStyle.Fill;
            panelParams.Controls.Add(paramsControl);

            resultControl = new SearchResultControl(context, mainMapView, this);
            resultControl.Dock = DockStyle.Fill;
            panelResults.Controls.Add(resultControl);
        }

        #region Properties

        public MapSendContext Context
        {
            get { return context; }
        }

        public MainMapView MainMapView
        {
            get { return mainMapView; }
        }

        public MapsInfoManager MapsInfoMan
        {
            get { return mapsInfoMan; }
        }

        public List<MapObjectInfoBase> FoundAddresses
        {
            get { return foundAddresses; }
        }

        /// <summary>
        /// Names of the groups the found addresses fall in.
        /// </summary>
        public ArrayList StatesNames
        {
            get { return statesNames; }
        }

        public List<CommonMapObjectInfo> FoundPOIs
        {
            get { return foundPOIs; }
        }

        /// <summary>
        /// Names of the categories the found POIs fall in.
        /// </summary>
        public ArrayList POICategoriesNames
        {
            get { return poiCategoriesNames; }
        }

        public List<UserObjectHolder> FoundCaches
        {
            get { return foundCaches; }
        }

        public List<UserObjectHolder> FoundRoutes
        {
            get { return foundRoutes; }
        }

        public List<UserObjectHolder> FoundTracks
        {
            get { return foundTracks; }
        }

        public List<UserObjectHolder> FoundWaypoints
        {
            get { return foundWaypoints; }
        }

        /// <summary>
        /// The user's data keeps no POIs of its own, so this stays empty.
        /// </summary>
        public List<UserObjectHolder> FoundUserPOIs
        {
            get { return foundUserPOIs; }
        }

        #endregion

        #region Searches

        /// <summary>
        /// The text in addresses, POIs and every kind of user object.
        /// </summary>
        public void SearchAll(string text)
        {
            resultControl.SetSearchingStatus();
            Cursor = Cursors.WaitCursor;

            ReadEngineResults(ESearchType.EST_ADDRESS);
            ReadEngineResults(ESearchType.EST_POI);

            UserObjectsManager manager = context.UserObjectsManager;
            foundCaches = UDSAccess.Find(manager, UserDataType.Geocache, text);
            foundRoutes = UDSAccess.Find(manager, UserDataType.Route, text);
            foundTracks = UDSAccess.Find(manager, UserDataType.Track, text);
            foundWaypoints = UDSAccess.Find(manager, UserDataType.Waypoint, text);

            Cursor = Cursors.Default;
            resultControl.UpdateList(ESearchType.EST_ALL);
        }

        /// <summary>
        /// POIs by name, in the current view or within a radius (metres), of the given maps and
        /// category: a search of the map engine.
        /// </summary>
        public void SearchPOI(string text, List<uint> mapIDs, string category, EPOISearchType searchType, double radius)
        {
            resultControl.SetSearchingStatus();
            ReadEngineResults(ESearchType.EST_POI);
            resultControl.UpdateList(ESearchType.EST_POI);
        }

        /// <summary>
        /// An address by its parts: a search of the map engine.
        /// </summary>
        public void SearchAddress(string zip, string state, string city, string street, string number)
        {
            resultControl.SetSearchingStatus();
            ReadEngineResults(ESearchType.EST_ADDRESS);
            resultControl.UpdateList(ESearchType.EST_ADDRESS);
        }

        /// <summary>
        /// The user's geocaches that hold the text and match the type, difficulty, terrain,
        /// trackables and found status asked for.
        /// </summary>
        public void SearchCaches(string text, CacheSearchParams searchParams)
        {
            resultControl.SetSearchingStatus();

            foundCaches = new List<UserObjectHolder>();
            foreach (UserObjectHolder holder in UDSAccess.Find(context.UserObjectsManager, UserDataType.Geocache, text))
            {
                if (IsCacheMatch(holder.Geocache, searchParams))
                    foundCaches.Add(holder);
            }

            resultControl.UpdateList(ESearchType.EST_CACHE);
        }

        private static bool IsCacheMatch(Geocache cache, CacheSearchParams p)
        {
            if (!p.isAnyType && string.Compare(UserObjectsBase.Utils.GetGeocacheType(cache.GeocacheType), p.type, true) != 0)
                return false;
            if (cache.Difficulty < p.difficultyFrom || cache.Difficulty > p.difficultyTo)
                return false;
            if (cache.Terrain < p.terrainFrom || cache.Terrain > p.terrainTo)
                return false;
            if (p.isTravelBagsConsider && (cache.TravelBugs.Count > 0) != p.travelBags)
                return false;

            UDSAccess.FoundStatus status = UDSAccess.GetFoundStatus(cache);
            switch (p.found)
            {
                case FoundStatus.Found:
                    return status == UDSAccess.FoundStatus.Found;
                case FoundStatus.NotFound:
                    return status == UDSAccess.FoundStatus.NotFound;
                case FoundStatus.NeedsMaintenance:
                    return status == UDSAccess.FoundStatus.NeedsMaintenance;
                case FoundStatus.NotAttempted:
                    return status == UDSAccess.FoundStatus.NotAttempted;
                case FoundStatus.NotFoundAndNotAttempted:
                    return status == UDSAccess.FoundStatus.NotFound || status == UDSAccess.FoundStatus.NotAttempted;
            }
            return true;
        }

        /// <summary>
        /// Takes the addresses or POIs the engine's searcher has found, and the names of their
        /// groups. Warns when the searcher stopped at its maximum number of results.
        /// </summary>
        private void ReadEngineResults(ESearchType type)
        {
            MapEngine.ESearchType engineType = type == ESearchType.EST_ADDRESS ?
                MapEngine.ESearchType.EST_ADDRESS : MapEngine.ESearchType.EST_POI;
            ManagedAddressSearcher searcher = context.MapEngine.CreateAddressSearcher();

            List<MapObjectInfoBase> found = new List<MapObjectInfoBase>();
            ArrayList groups = new ArrayList();
            uint count = searcher.GetFoundCount(engineType);
            for (int i = 0; i < count; i++)
            {
                MapObjectInfoBase info = searcher.CreateMapObjInfo(engineType, i);
                if (info == null)
                    continue;
                found.Add(info);
                if (!groups.Contains(info.GetCategoryName()))
                    groups.Add(info.GetCategoryName());
            }

            if (type == ESearchType.EST_ADDRESS)
            {
                foundAddresses = found;
                statesNames = groups;
            }
            else
            {
                foundPOIs = found.ConvertAll<CommonMapObjectInfo>(delegate(MapObjectInfoBase info) { return info as CommonMapObjectInfo; });
                poiCategoriesNames = groups;
            }

            if (searcher.IsMaxResultsNumReached(type == ESearchType.EST_ADDRESS))
            {
                MessageBoxEx.Show(this, Properties.Resources.stringSearchWarnManyMatches,
                    Properties.Resources.StringWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        public void SetAppropriateFocus()
        {
            paramsControl.SetAppropriateFocus();
        }

        /// <summary>
        /// Closing the panel takes the results' pointer off the map.
        /// </summary>
        public override void Deactivate()
        {
            resultControl.Clear();
        }

        /// <summary>
        /// Runs the search of the tab shown, with its parameters.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            switch (paramsControl.SearchType)
            {
                case ESearchType.EST_ALL:
                    paramsControl.UpdateControls();
                    SearchAll(paramsControl.SmartSearchControl.SearchFor);
                    break;

                case ESearchType.EST_POI:
                    POIParamsControl poi = paramsControl.POISearchControl;
                    SearchPOI(poi.SearchText, poi.MapIDs, poi.Category, poi.SearchType, poi.SearchRadius);
                    break;

                case ESearchType.EST_CACHE:
                    GeocacheParamsControl cache = paramsControl.GeocacheSearchControl;
                    SearchCaches(cache.SearchText, cache.GeocacheParams);
                    break;

                case ESearchType.EST_ADDRESS:
                    AddressParamsControl address = paramsControl.AddressSearchControl;
                    SearchAddress(address.ZIP, address.State, address.City, address.Street, address.Number);
                    break;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            mainControl.CloseRightPanel();
        }
    }
}
