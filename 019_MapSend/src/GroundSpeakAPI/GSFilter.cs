/*
 * Holds a named set of geocache search criteria and fills the user's object store with the caches
 * it finds, either page by page from the web service through LiveClient or from the caches already
 * in memory on a background thread. Both searches reset shared counters, collect caches into parts
 * and pass each part through PartCachesDownloadComplete, which adds them to UserObjectsManager and
 * raises PartDownloadComplete; the end of a search raises FullDownloadComplete. GSFiltersManager
 * keeps the filters with unique names, saves and loads them with BinaryFormatter under the profile
 * folder, and routes LiveClient completion events back to the filter passed as user state. A
 * filter restored from disk needs SetMapSendContext before it can search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using UserObjectsBase;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using DevComponents.DotNetBar;
using GroundSpeakAPIWebService = MapSend.GroundSpeakAPI.GroundSpeakAPIWebService;
using UserProfile = MapSend.UserProfile;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.ServiceModel.Security;

namespace MapSend.GroundSpeakAPI
{
	/// <summary>
	/// Serialization is custom: only the version string, name, found names, maxDownloadCount, the
	/// request and the last-search info are stored; counters, the cancel flag, events, the filter
	/// snapshots and mapSendContext are not.
	/// </summary>
	[Serializable]
	public class GSFilter : ISerializable
	{
		/// <summary>
		/// GSFiltersManager uses this user-given name both as the uniqueness key and as the file
		/// name when saving.
		/// </summary>
		public string name = "";   //имя фильтра. Задается пользователем

		/// <summary>
		/// Offset of the next web page; reset to 0 at each search start and advanced by
		/// maxDownloadPartCount for each follow-up request.
		/// </summary>
		private int startIndex;
		/// <summary>
		/// Caches accepted in the current search; compared with maxDownloadCount to stop both web
		/// and local searches.
		/// </summary>
		private int downloadCount;
		/// <summary>
		/// Set by CancelSearch and polled by the local search loop and the web response handler;
		/// reset only when a new search starts.
		/// </summary>
		private bool cancel;
		/// <summary>
		/// Remembered from StartWebSearch because follow-up page requests and the conversion of
		/// each web cache must use the same mode.
		/// </summary>
		private bool isLite;

		/// <summary>
		/// WaypointName values of caches found by this filter; a set, so a cache found again is
		/// stored once. It is not cleared when a new search starts.
		/// </summary>
		private HashSet<string> geocacheIDList = new HashSet<string>();//не может быть загруженна 2а раза один и тотже кеш

		/// <summary>
		/// Upper limit of caches accepted in one search.
		/// </summary>
		public int maxDownloadCount = 1000; //макс число кэшей в данных фильтров
		/// <summary>
		/// Becomes false when deserialization fails or the stored version string differs from
		/// currentVersionAPI; AddGSFilter rejects such filters.
		/// </summary>
		private bool isValid = true;

		private string versionAPI = "";
		/// <summary>
		/// Written on save and compared with the stored versionAPI on load.
		/// </summary>
		private string currentVersionAPI = "Beta6";

		/// <summary>
		/// Page size; each Start method overwrites it: 10 for web, 20 for lite web, 100 for local
		/// search.
		/// </summary>
		private int maxDownloadPartCount = 10; //макс число кешей в одной порции

		/// <summary>
		/// Holds the sub-filters built by CreateGeocachesRequest; sent to the web service and read
		/// by local search.
		/// </summary>
		private SearchForGeocachesRequest searchForGeocachesRequest;

		private DateTime lastFind = DateTime.Now;
		private bool lastFindIsWebSearch;

		private GroundSpeakAPIWebService.PartCachesDownloadCompleteEventHandler partDownloadComplete;
		private EventHandler fullDownloadComplete;

		/// <summary>
		/// Snapshots of the request's sub-filters taken by CreateFilters when a local search
		/// starts; null means that criterion is not applied.
		/// </summary>
		private PointRadiusFilter pointRadiusFilter;
		private GeocacheTypeFilter geocacheTypeFilter;
		private TerrainFilter terrainFilter;
		private DifficultyFilter difficultyFilter;
		private GeocacheExclusionsFilter geocacheExclusionsFilter;
		private GeocacheContainerSizeFilter geocacheContainerSizeFilter;

		/// <summary>
		/// Gives access to UserObjectsManager and the web service; null on a deserialized filter
		/// until SetMapSendContext is called.
		/// </summary>
		private MapSendContext mapSendContext;

		

		/// <summary>
		/// Возвращает признак того, входит ли указанный кэше в фильтр или еже нет
		/// </summary>
		public bool Contains(UserObjectsBase.Geocache geocache)
		{
			// Matches by WaypointName only, so any cache object with the same waypoint name counts
			// as contained.
			return geocacheIDList.Contains(geocache.WaypointName);
		}

		/// <summary>
		/// Удаление кэша из фильтра
		/// </summary>
		public bool Remove(UserObjectsBase.Geocache geocache)
		{
			// Returns false when the name was not in the set.
			return geocacheIDList.Remove(geocache.WaypointName);
		}


		public bool IsValid
		{
			get { return isValid; }
		}

		/// <summary>
		/// Максимальное число загружаемых кэшей в одной порции
		/// </summary>
		public int MaxDownloadPartCount
		{
			// Reflects the page size set by the most recent Start method.
			get { return maxDownloadPartCount; }
		}

		/// <summary>
		/// Запрос поиска кешей по фильтрам
		/// </summary>
		public SearchForGeocachesRequest SearchForGeocachesRequest
		{
			get { return searchForGeocachesRequest; }
		}

		/// <summary>
		/// Время последнего поиска
		/// </summary>
		public DateTime LastFind
		{
			get { return lastFind; }
		}

		/// <summary>
		/// Был ли последний поиск выполнен в интернете
		/// </summary>
		public bool LastFindIsWebSearch
		{
			get { return lastFindIsWebSearch; }
		}

		/// <summary>
		/// Создание фильтра
		/// </summary>
		public GSFilter(MapSendContext mapSendContext, string name, List<BaseGeocacheFilter> filterArr, int maxDownloadCount)
		{
			this.mapSendContext = mapSendContext;
			this.name = name;
			this.maxDownloadCount = maxDownloadCount;
			// The request is built at once, so a new filter can start a search right after
			// construction.
			CreateGeocachesRequest(filterArr);
		}

		/// <summary>
		/// Создание запроса по фильтрам
		/// </summary>
		public void CreateGeocachesRequest(List<BaseGeocacheFilter> filterArr)
		{
			// A fresh request is built on each call, so sub-filters from an earlier call are not
			// carried over.
			searchForGeocachesRequest = new SearchForGeocachesRequest();
			// Each element is routed by runtime type into the matching property; with two filters
			// of one type the later wins, and a type not tested here is ignored.
			foreach (BaseGeocacheFilter bgcf in filterArr)
			{				
				if (bgcf is BookmarksExcludeFilter)
				{
					searchForGeocachesRequest.BookmarksExclude = bgcf as BookmarksExcludeFilter;
				}
				if (bgcf is CacheCodeFilter)
				{
					searchForGeocachesRequest.CacheCode = bgcf as CacheCodeFilter;
				}
				if (bgcf is DifficultyFilter)
				{
					searchForGeocachesRequest.Difficulty = bgcf as DifficultyFilter;
				}
				if (bgcf is FavoritePointsFilter)
				{
					searchForGeocachesRequest.FavoritePoints = bgcf as FavoritePointsFilter;
				}
				if (bgcf is GeocacheContainerSizeFilter)
				{
					searchForGeocachesRequest.GeocacheContainerSize = bgcf as GeocacheContainerSizeFilter;
				}
				if (bgcf is GeocacheExclusionsFilter)
				{
					searchForGeocachesRequest.GeocacheExclusions = bgcf as GeocacheExclusionsFilter;
				}
				if (bgcf is GeocacheNameFilter)
				{
					searchForGeocachesRequest.GeocacheName = bgcf as GeocacheNameFilter;
				}
				if (bgcf is GeocacheTypeFilter)
				{
					searchForGeocachesRequest.GeocacheType = bgcf as GeocacheTypeFilter;
				}
				if (bgcf is HiddenByUsersFilter)
				{
					searchForGeocachesRequest.HiddenByUsers = bgcf as HiddenByUsersFilter;
				}
				if (bgcf is NotFoundByUsersFilter)
				{
					searchForGeocachesRequest.NotFoundByUsers = bgcf as NotFoundByUsersFilter;
				}
				if (bgcf is NotHiddenByUsersFilter)
				{
					searchForGeocachesRequest.NotHiddenByUsers = bgcf as NotHiddenByUsersFilter;
				}
				if (bgcf is PointRadiusFilter)
				{
					searchForGeocachesRequest.PointRadius = bgcf as PointRadiusFilter;
				}
				if (bgcf is TerrainFilter)
				{
					searchForGeocachesRequest.Terrain = bgcf as TerrainFilter;
				}
				if (bgcf is TrackableCountFilter)
				{
					searchForGeocachesRequest.TrackableCount = bgcf as TrackableCountFilter;
				}
				if (bgcf is ViewportFilter)
				{
					searchForGeocachesRequest.Viewport = bgcf as ViewportFilter;
				}					
				
			}
		}

		#region Функционал для поиска кешей в интернете

		/// <summary>
		/// Запуск операции поиска кешей в интернете 
		/// </summary>
		public void StartWebSearch(LiveClient liveClient, string accessToken, bool isLite)
		{
			// Per-search state is reset so a repeated search counts pages and caches from zero.
			lastFind = DateTime.Now;
			lastFindIsWebSearch = true;
			maxDownloadPartCount = 10;

			startIndex = 0;
									   
			downloadCount = 0;
			cancel = false;

			this.isLite = isLite;
			// Lite searches ask for pages of 20 instead of 10.
			if (isLite)
			{
				maxDownloadPartCount = 20;
			};

			// First page size is the smaller of the remaining limit and the page size; e.g.
			// maxDownloadCount 15 with lite page 20 gives 15 - 0 = 15, while the default 1000 with
			// page 10 gives 10.
			int numSearchResults = this.maxDownloadCount - this.downloadCount;
			if (numSearchResults > this.maxDownloadPartCount)
			{
				numSearchResults = this.maxDownloadPartCount;
			}
			searchForGeocachesRequest.MaxPerPage = numSearchResults;


			searchForGeocachesRequest.AccessToken = accessToken;
			// The asynchronous call below returns at once; the answer arrives in
			// GSFiltersManager.OnSearchForGeocachesCompleted, which finds this filter through the
			// user state passed as the second argument.
			searchForGeocachesRequest.IsLite = isLite;

			//запуск на запуск асинхронного поиска
			liveClient.SearchForGeocachesAsync(searchForGeocachesRequest, this);
		}

		#endregion

		#region Функционал для порционного поиска кешей в памяти

		/// <summary>
		/// Used with Invoke to run part delivery on the UI thread from the local search thread.
		/// </summary>
		private delegate void LocalSearchCompleteDelegate(List<UserObjectsBase.Geocache> partCaches);

		/// <summary>
		/// Запуск поиска кешей в памяти
		/// </summary>
		public void StartLocalSearch()
		{
			lastFind = DateTime.Now;
			lastFindIsWebSearch = false;

			// MaxPerPage is set from this too, so the request afterwards carries 100.
			maxDownloadPartCount = 100; //максимальное число кешей при поиске в памяти - 100

			startIndex = 0;

			downloadCount = 0;
			cancel = false;

			searchForGeocachesRequest.MaxPerPage = maxDownloadPartCount;

			// The search runs on its own thread; every result is handed back through
			// MainFrame2007.Instance.Invoke.
			ThreadStart threadStart = new ThreadStart(LocalSearch);//выполнение поиска в потоке
			Thread thread = new Thread(threadStart);
			thread.Start();
		}

		/// <summary>
		/// поиск с учетом фильтров
		/// </summary>
		private void LocalSearch()
		{
			// Must run before SortGeocachesByRadius, which reads pointRadiusFilter.
			CreateFilters();

			// Candidates are only caches inside the radius, nearest first, so parts arrive in
			// distance order and the limit keeps the nearest matches.
			List<UserObjectsBase.Geocache> sortedGeocaches = SortGeocachesByRadius(mapSendContext);

			List<UserObjectsBase.Geocache> partCaches = new List<UserObjectsBase.Geocache>();
			foreach (UserObjectsBase.Geocache geocache in sortedGeocaches)
			{
				// On cancel an empty part is delivered and the loop breaks; the code after the
				// loop still delivers the caches gathered so far and raises full completion.
				if (cancel)
				{
					//выполнение последней операции
					MainFrame2007.Instance.Invoke(new LocalSearchCompleteDelegate(LocalSearchPartDownloadComplete), new object[] { new List<UserObjectsBase.Geocache>() });
					break;
				}
				if (GeocacheInFilter(geocache))
				{
					downloadCount++;
					partCaches.Add(geocache);

					geocacheIDList.Add(geocache.WaypointName);
				}
				// Invoke waits for the UI thread, so the part is processed before a new list
				// replaces it; e.g. with page 100 and 250 matches, parts of 100 and 100 go here
				// and the last 50 after the loop.
				if (partCaches.Count == maxDownloadPartCount)
				{
					MainFrame2007.Instance.Invoke(new LocalSearchCompleteDelegate(LocalSearchPartDownloadComplete), new object[] { partCaches });
					partCaches = new List<UserObjectsBase.Geocache>();
				}

				// With the default limit, the loop stops right after the 1000th accepted cache.
				if (downloadCount == maxDownloadCount)
				{
					break;//закончено выполнение ОДИН из способов завершения работы.
				}
			}
			//выполнение последней операции
			MainFrame2007.Instance.Invoke(new LocalSearchCompleteDelegate(LocalSearchPartDownloadComplete), new object[] { partCaches });

			//закончено выполнение ВТОРОЙ из способов завершения работы.
			MainFrame2007.Instance.Invoke(new EventHandler(LocalSearchFullDownloadComplete));
		}

		//Получить очередной порцию данных поиска в памяти
		private void LocalSearchPartDownloadComplete(List<UserObjectsBase.Geocache> partCaches)
		{
			// Local results carry no waypoints and use OperationsForEqualObjects.Skip, while web
			// results use Replace.
			PartCachesDownloadComplete(partCaches, new List<Waypoint>(), OperationsForEqualObjects.Skip);
		}

		//закончен поиск в памяти получаем сообшение
		private void LocalSearchFullDownloadComplete(object sender, EventArgs e)
		{
			// Runs on the UI thread through Invoke from LocalSearch.
			if (fullDownloadComplete != null)
				fullDownloadComplete.Invoke(sender, e);
		}

		//Формирование данных для фильтра
		private void CreateFilters()
		{
			pointRadiusFilter = null;
			geocacheTypeFilter = null;
			terrainFilter = null;
			difficultyFilter = null;
			geocacheExclusionsFilter = null;
			geocacheContainerSizeFilter = null;

			// Read once per local search, so a new request built by CreateGeocachesRequest during
			// a running search does not affect it.
			pointRadiusFilter = searchForGeocachesRequest.PointRadius;
			geocacheTypeFilter = searchForGeocachesRequest.GeocacheType;
			terrainFilter = searchForGeocachesRequest.Terrain;
			difficultyFilter = searchForGeocachesRequest.Difficulty;
			geocacheExclusionsFilter = searchForGeocachesRequest.GeocacheExclusions;
			geocacheContainerSizeFilter = searchForGeocachesRequest.GeocacheContainerSize;
		}

		/// <summary>
		/// Создание списка по радиусу
		/// </summary>
		private List<UserObjectsBase.Geocache> SortGeocachesByRadius(MapSendContext mapsendContext)
		{
			List<UserObjectsBase.Geocache> cacheList = new  List<UserObjectsBase.Geocache>();
			// Without a point-radius filter the list is empty, so a local search then finds no
			// caches.
			if (pointRadiusFilter == null)
				return cacheList;
			Dictionary<UserObjectsBase.Geocache, double> geocaches = new Dictionary<UserObjectsBase.Geocache, double>(); //создаем временный список кешей в случае, если этот список понадобится пользователю для формирования фильтра по этим кешам отсортируем его для отображения

			long distance = pointRadiusFilter.DistanceInMeters;
			double dist;
			foreach (var geocache in mapsendContext.UserObjectsManager.Geocaches)
			{
				dist = Calculations.GetIntervalLength(pointRadiusFilter.Point.Longitude, pointRadiusFilter.Point.Latitude, geocache.Longitude, geocache.Latitude);
				// Inclusive test: a cache exactly at the radius distance is kept.
				if (dist <= distance)
				{
					geocaches.Add(geocache, dist);
				}

			}

			// Orders by the stored distance, smallest first.
			var ordered = from geocache in geocaches.Keys orderby geocaches[geocache] select geocache;

			//отсортированный список по удаленности от точки
			return ordered.ToList<UserObjectsBase.Geocache>();
		}

		/// <summary>
		/// Входит ли кеш в фильтр
		/// </summary>
		private bool GeocacheInFilter(UserObjectsBase.Geocache geocache)
		{
			// Criteria are combined with AND: each non-null filter must pass and the first failure
			// returns false. Type ids are mapped to names and compared case-insensitively with the
			// cache's type text.
			if (geocacheTypeFilter != null)//по типу
			{
				bool find = false;
			
				List<long> longList = geocacheTypeFilter.GeocacheTypeIds;
				string temp;
				
				foreach (long l in longList)
				{
					// Unlisted ids map to "unknown cache", so such an id matches caches whose type
					// text is "unknown cache".
					temp=GetGeocacheTypeByGeocacheId(l);
					if (geocache.GeocacheType.ToLower() == temp.ToLower())
					{
						find = true;
						break;
					}
				}
				if (find == false)
					return false;
		}

			// Inclusive range: with Min 1.5 and Max 3, terrain 1.5 and 3 pass and 3.5 fails;
			// difficulty below is checked the same way.
			if (terrainFilter != null)//по рельефу
				if ((geocache.Terrain < terrainFilter.MinTerrain) || (geocache.Terrain > terrainFilter.MaxTerrain))
					return false;//не входит в диапазон

			if (difficultyFilter != null)//по сложности
				if ((geocache.Difficulty < difficultyFilter.MinDifficulty) || (geocache.Difficulty > difficultyFilter.MaxDifficulty))
					return false;//не входит в диапазон

			// Same any-of match as the type test, against the cache's container text; unmapped ids
			// give "Not chosen".
			if (geocacheContainerSizeFilter != null)//по размеру контейнера
			{
				bool find = false;

				List<long> longList = geocacheContainerSizeFilter.GeocacheContainerSizeIds;
				string temp;

				foreach (long l in longList)
				{
					temp = GetContainerSizeByContainerId(l);
					if (geocache.ContainerText.ToLower() == temp.ToLower())	//Сравниваем нижние регистры т.к. если Other-другой может не совпасть                           
					{
						find = true;
						break;
					}
				}
				if (find == false)
					return false;
			}

			return true;
		}

		//Получить размер контейнера по id
		private string GetContainerSizeByContainerId(long id)
		{
			// Maps container size ids to lowercase names for the comparison in GeocacheInFilter.
			switch (id)
			{
				case 2:
					return "micro";
				case 8:
					return "small";
				case 3:
					return "regular";
				case 4:
					return "large";
				case 5:
					return "virtual";
				case 6:
					return "other";
			}

			return "Not chosen";
		}

		//Получить тип кеша по id
		private string GetGeocacheTypeByGeocacheId(long id)
		{
			// Id 8 and any unlisted id both yield "unknown cache"; mixed case in a name does not
			// matter since both sides are lowercased.
			switch (id)
			{
				case 137:
					return "earthcache";
				case 1304:
					return "gps adventures exhibit";
				case 6:
					return "event cache";
				case 13:
					return "cache in trash out event";
				case 5:
					return "letterbox hybrid";
				case 453:
					return "mega-event cache";
				case 12:
					return "locationless (reverse) cache";
				case 3:
					return "multi-cache";
				case 1858:
					return "wherigo Caches";
				case 2:
					return "traditional cache";
				case 11:
					return "webcam cache";
				case 4:
					return "virtual cache";
				case 9:
					return "project ape cache";
				case 8:
					return "unknown cache";
				default:
					return "unknown cache";
			}
		}

		#endregion 

		/// <summary>
		/// Обработка получения очередной порции кешей и точек
		/// </summary>
		private void PartCachesDownloadComplete(List<UserObjectsBase.Geocache> partCaches, List<Waypoint> partWaypoints, OperationsForEqualObjects operation)
		{
			// Adds caches and then waypoints to UserObjectsManager, refreshes the display and
			// raises one FullUpdate per part, then reports the cache count, not the waypoint
			// count, to PartDownloadComplete subscribers.
			foreach (UserObjectsBase.Geocache geocache in partCaches)
			{
				mapSendContext.UserObjectsManager.AddUserObject(geocache, operation);
			}

			foreach (var waypoint in partWaypoints)
			{
				mapSendContext.UserObjectsManager.AddUserObject(waypoint, operation);
			}

			//обновляем все объекты
			mapSendContext.UpdateUserDataDisplayContainer(false);
			mapSendContext.RaiseUserDataChanged(this, new UserDataChangedEventArgs(UserDataChangedState.FullUpdate, null));

			if (partDownloadComplete != null)
				partDownloadComplete(partCaches.Count);
		}

		#region Общие события

		/// <summary>
		/// Explicit accessors over private fields so the class can test for subscribers and invoke
		/// them directly.
		/// </summary>
		public event GroundSpeakAPIWebService.PartCachesDownloadCompleteEventHandler PartDownloadComplete
		{
			add { partDownloadComplete += value; }
			remove { partDownloadComplete -= value; }
		}

		public event EventHandler FullDownloadComplete
		{
			add { fullDownloadComplete += value; }
			remove { fullDownloadComplete -= value; }
		}

		public void CancelSearch()
		{		
			// FullDownloadComplete is raised at once; a running local search raises it again when
			// it ends and a pending web response raises it once more on seeing the flag, so
			// subscribers can receive it more than once for one search.
			cancel = true;//для работающих асинхронных процессов
			if (fullDownloadComplete != null)
				fullDownloadComplete.Invoke(this, null); //для всех остальных создаем событие вручную	
		}

		/// <summary>
		/// Обработка события планируемых по фильтру данных
		/// </summary>		
		public void ProcessingGeocacheDataResponse(GetGeocacheDataResponse geocacheData, LiveClient liveClient, string accessToken)
		{
			//инфа для получения полных кешей
			if (!isLite)
			{
				// For full searches the remaining cache limit from the response is stored before
				// the cancel and status checks, so even a cancelled response updates it.
				mapSendContext.GroundSpeakAPIWebService.FullCachesLeft = geocacheData.CacheLimits.CachesLeft;
			}
			
			//поток завершен
			if (cancel)
			{
				// When cancelled, the response is dropped without adding caches or requesting more
				// pages.
				if (fullDownloadComplete != null)
					fullDownloadComplete.Invoke(this, null); 
				return;
			}

			if (geocacheData.Status.StatusCode != 0)
			{
				// A non-zero StatusCode shows the service's message and ends the search.
				MessageBoxEx.Show(MainFrame2007.Instance, geocacheData.Status.StatusMessage, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);

				if (fullDownloadComplete != null)
					fullDownloadComplete.Invoke(this, null); //для всех остальных создаем событие вручную	
				return;
			}

			List<Geocache> geocaches = null;
			if (geocacheData != null)
			{
				geocaches = geocacheData.Geocaches;
			}

			List<UserObjectsBase.Geocache> partCaches = new List<UserObjectsBase.Geocache>();
			List<Waypoint> partWaypoints = new List<Waypoint>();

			
			foreach (Geocache geocache in geocaches)
			{
				// Stops at the limit mid-page; caches that CreateGeocacheByWebCache returns as
				// null are skipped and not counted. Accepted caches are flagged
				// loadingFromFiltersOnly, their names recorded and their extra waypoints
				// collected.
				if (downloadCount == maxDownloadCount)//закончено выполнение
				{
					break;
				}
				UserObjectsBase.Geocache downloadedGeocache = GroundSpeakAPIWebService.CreateGeocacheByWebCache(geocache, isLite);
				if (null != downloadedGeocache)
				{
					downloadedGeocache.loadingFromFiltersOnly = true;

					downloadCount++;
					partCaches.Add(downloadedGeocache);
					geocacheIDList.Add(downloadedGeocache.WaypointName);

					List<Waypoint> additionalWaypoints = GroundSpeakAPIWebService.GetAdditionalWaypointsByWebCache(geocache);
					foreach (var additionalWaypoint in additionalWaypoints)
					{
						partWaypoints.Add(additionalWaypoint);
					}
				}
			}

			// Web results use Replace for objects equal to ones already stored.
			PartCachesDownloadComplete(partCaches, partWaypoints, OperationsForEqualObjects.Replace);

			//если есть необходимость получаем следующие данные
			if ((geocaches.Count == maxDownloadPartCount) && (downloadCount < maxDownloadCount))
			{
				// Another page is requested only when the last page was full and the limit is not
				// reached; a short page ends the search. E.g. limit 25, page 10: pages of 10 and
				// 10 give downloadCount 20, then MaxPerPage min(5, 10) = 5 at startIndex 20, and
				// the page of 5 is short, so it stops.
				GetMoreGeocachesRequest getMoreCachesRequest = new GetMoreGeocachesRequest();
				// ExtensionData from the response is passed back with the follow-up request.
				getMoreCachesRequest.ExtensionData = geocacheData.ExtensionData;
				getMoreCachesRequest.AccessToken = accessToken;

				int numSearchResults = this.maxDownloadCount - this.downloadCount;
				if (numSearchResults > this.maxDownloadPartCount)
				{
					numSearchResults = this.maxDownloadPartCount;
				}
				getMoreCachesRequest.MaxPerPage = numSearchResults;

				startIndex += maxDownloadPartCount;
				getMoreCachesRequest.StartIndex = startIndex;
				getMoreCachesRequest.IsLite = isLite;

				//запуск на запуск асинхронного поиска
				liveClient.GetMoreGeocachesAsync(getMoreCachesRequest, this);

				return;
			}
			else
			{
				// Search ends by limit or short page; completion is raised here.
				if (fullDownloadComplete != null)
					fullDownloadComplete.Invoke(this, null); //создаем событие вручную для окончания работы		
			}
		}

		#endregion
		#region Сериализация

		/// <summary>
		/// A missing version key throws, marks the filter invalid and skips the rest; a mismatching
		/// version also marks it invalid but the other fields are still read.
		/// </summary>
		public GSFilter(SerializationInfo info, StreamingContext context)
		{
			try
			{
				versionAPI = info.GetString("versionAPI");
				isValid = (versionAPI == currentVersionAPI);
			}
			catch
			{
				isValid = false;
				return;
			}

			//если можно провести десериализацию, но проверяем корректность версии
			try
			{
				name = info.GetString("name");
				// Any read failure marks the filter invalid; fields read before the failure keep
				// their values.
				geocacheIDList = (HashSet<string>)info.GetValue("geocacheIDList", typeof(HashSet<string>));
				maxDownloadCount = info.GetInt32("maxDownloadCount");
				searchForGeocachesRequest = (SearchForGeocachesRequest)info.GetValue("searchForGeocachesRequest", typeof(SearchForGeocachesRequest));

				lastFind = info.GetDateTime("lastFind");
				lastFindIsWebSearch = info.GetBoolean("lastFindIsWebSearch");
			}
			catch
			{
				isValid = false;
			}
		}

		/// <summary>
		/// Must be called on a deserialized filter before any search; Load does this right after
		/// deserializing.
		/// </summary>
		public void SetMapSendContext(MapSendContext mapSendContext)
		{
			this.mapSendContext = mapSendContext;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Key names must match those read by the deserialization constructor.
			info.AddValue("versionAPI", currentVersionAPI);

			info.AddValue("name", name);
			info.AddValue("geocacheIDList", geocacheIDList);
			info.AddValue("maxDownloadCount", maxDownloadCount);
			info.AddValue("searchForGeocachesRequest", searchForGeocachesRequest);

			info.AddValue("lastFind", lastFind);
			info.AddValue("lastFindIsWebSearch", lastFindIsWebSearch);
		}
		#endregion
	}

	/// <summary>
	/// Управляет фильтрами интернет кэшей
	/// </summary>
	public class GSFiltersManager
	{
		/// <summary>
		/// Names are kept unique by AddGSFilter.
		/// </summary>
		private List<GSFilter> filters = new List<GSFilter>();
		private MapSendContext mapSendContext;

		public ReadOnlyCollection<GSFilter> Filters
		{
			// Read-only wrapper over the live list, so later adds and deletes show through it.
			get { return filters.AsReadOnly(); }
		}

		public delegate void EventAddNewGSFilter(GSFilter gsFilter);

		public event EventAddNewGSFilter AddNewGSFilter;

		/// <summary>
		/// Провести проверку имени фильтра на его уникальность
		/// </summary>
		public bool CheckFilterName(string name)
		{
			// Exact, case-sensitive comparison.
			foreach (GSFilter gsFilter in filters)
			{
				if (gsFilter.name == name)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Получение имени фильтра по умолчанию
		/// </summary>
		public string GetDefaultFilterName()
		{
			// Tries "<stringFilter> 1", "<stringFilter> 2" and so on and returns the first name
			// not in use.
			int i = 1;
			while (true)
			{
				string defName = Properties.Resources.stringFilter + " " + i.ToString();
				if (CheckFilterName(defName))
					return defName;
				i++;
			}
		}

		/// <summary>
		/// Загрузка всех сохраненных фильтров       
		/// </summary>
		private void Load()
		{
			// Every file in the folder is deserialized as a GSFilter; failures are swallowed,
			// invalid filters are rejected by AddGSFilter, and of two files with one name only the
			// first loaded is kept.
			string path = UserProfile.CurrentProfile.DataFolder + "GeocacheFilters";
			if (Directory.Exists(path) == false)
				return;

			string[] files = Directory.GetFiles(path);
			foreach (string file in files)
			{
				try
				{
					IFormatter formatter = new BinaryFormatter();
					Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
					GSFilter gsFilter = (GSFilter)formatter.Deserialize(stream);
					gsFilter.SetMapSendContext(mapSendContext);
					stream.Close();

					// Load runs inside the constructor, so AddNewGSFilter has no subscribers yet
					// and loaded filters raise no add event.
					AddGSFilter(gsFilter);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Сохранение всех загруженных фильтров (к моменту вызова события)
		/// </summary>
		public void Save()
		{
			// The whole folder is deleted and recreated, then each filter is written as
			// "<name>.dat"; a failure for one filter is swallowed and the others are still
			// written.
			string path = UserProfile.CurrentProfile.DataFolder + "GeocacheFilters";

			//удаляем всю папку
			try
			{
				if (Directory.Exists(path))
					Directory.Delete(path, true);

				Directory.CreateDirectory(path);
			}
			catch
			{

			}
			
			//сохраняем все фильтры в папку
			foreach (GSFilter gsFilter in filters)
			{
				try
				{
					string filename = path + "\\" + gsFilter.name + ".dat";

					IFormatter formatter = new BinaryFormatter();
					Stream stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
					formatter.Serialize(stream, gsFilter);
					stream.Close();
				}
				catch
				{

				}
			}
		}

		/// <summary>
		/// Добавление нового фильтра
		/// </summary>
		public bool AddGSFilter(GSFilter gsFilter)
		{
			//проверка корректности фильтра
			if (gsFilter.IsValid == false)
				return false;

			//проверка на уникальность имени
			foreach (GSFilter gsTempFilter in filters)
			{
				// Same uniqueness test as CheckFilterName. AddNewGSFilter handlers run before the
				// filter is added, so during a handler Filters does not yet contain it.
				if (gsTempFilter.name == gsFilter.name)
				{
					return false;
				}
			}

			//рассылка сообщения о создании нового фильтра
			if (AddNewGSFilter != null)
				AddNewGSFilter(gsFilter);


			//добавление фильтра
			filters.Add(gsFilter);
			return true;
		}
		public bool DeleteGSFilter(GSFilter gsFilter)
		{
			// Removes by reference; the saved file remains until the next Save rewrites the
			// folder.
			return filters.Remove(gsFilter);
		}
		public GSFiltersManager(MapSendContext mapSendContext)
		{
			// The context is set before Load so loaded filters receive it; both LiveClient events
			// are shared by all filters and each answer is matched to its filter through
			// UserState.
			this.mapSendContext = mapSendContext;
			Load();

			//подписываемся на события объекта мэпьсенд
			mapSendContext.GroundSpeakAPIWebService.LiveClient.SearchForGeocachesCompleted += OnSearchForGeocachesCompleted;
			mapSendContext.GroundSpeakAPIWebService.LiveClient.GetMoreGeocachesCompleted += OnGetMoreGeocachesCompleted;
		}

		//событие: получение данных заполнения фильтра кэшей (первый запрос)
		private void OnSearchForGeocachesCompleted(object sender, SearchForGeocachesCompletedEventArgs e)
		{
			// UserState is the GSFilter passed to the asynchronous call; answers without one give
			// null and are ignored. Any exception while processing cancels the filter and shows
			// the login error.
			GSFilter gsFilter = e.UserState as GSFilter;

			try
			{
				if (gsFilter != null)
				{
					gsFilter.ProcessingGeocacheDataResponse(e.Result, mapSendContext.GroundSpeakAPIWebService.LiveClient, mapSendContext.GroundSpeakAPIWebService.AccessToken);
				}
			}
			catch
			{				
				gsFilter.CancelSearch();
				MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGeocachingComLoginError, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//событие: получение последующих данных заполнения фильтра кэшей
		private void OnGetMoreGeocachesCompleted(object sender, GetMoreGeocachesCompletedEventArgs e)
		{
			// Same handling for follow-up pages requested by ProcessingGeocacheDataResponse.
			GSFilter gsFilter = e.UserState as GSFilter;
			
			try
			{
				if (gsFilter != null)
				{
					gsFilter.ProcessingGeocacheDataResponse(e.Result, mapSendContext.GroundSpeakAPIWebService.LiveClient, mapSendContext.GroundSpeakAPIWebService.AccessToken);
				}
			}
			catch
			{				
				gsFilter.CancelSearch();//для работающих асинхронных процессов
				MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGeocachingComLoginError, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
		}		
	}
}
