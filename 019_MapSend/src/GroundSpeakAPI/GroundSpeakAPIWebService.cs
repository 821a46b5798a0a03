/*
 * Converts geocache records returned by the LiveClient web service into the program's own
 * geocache, log, attribute, travel bug and waypoint objects, and manages the access token kept in
 * the user profile. The AccessToken getter starts a session: with no stored token it opens one
 * through OAuth, checks it with GetAPILimits, retries once with a fresh login if the status is
 * non-zero, and records the membership level. CheckAccount reads that level, so AccessToken must
 * have been read successfully first. GetCacheByCacheCode sends the stored token without opening a
 * session and updates the remaining-cache counter that CheckAccount compares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MapSend.Discover;
using UserObjectsBase;
using SplashScreen;

namespace MapSend.GroundSpeakAPI
{
	/// <summary>
	/// Геокэширование.Сервис (для WebService-based версии API)
	/// </summary>
	public class GroundSpeakAPIWebService
	{
        /// <summary>
        /// Holds the access token that the session methods read, overwrite and clear, and that
        /// GetCacheByCacheCode sends as is.
        /// </summary>
        private MyProfile myProfile;

        /// <summary>
        /// Геокэширование.Сервис.Конструктор
        /// </summary>
        /// <param name="myProfile">Профиль пользователя</param>
		public GroundSpeakAPIWebService(MyProfile myProfile)
		{
            this.myProfile = myProfile;
		}

        /// <summary>
        /// Stays Undefined until the AccessToken getter receives API limits; CloseSession resets
        /// it, and CheckAccount throws while it is Undefined.
        /// </summary>
        private MembershipLevel membershipLevel = MembershipLevel.Undefined;

        /// <summary>
        /// Remaining full-cache count, set from each GetCacheByCacheCode reply and reset to 6000
        /// when a Premium account logs in with a new token; CheckAccount warns when it drops below
        /// 500.
        /// </summary>
        private int fullCachesLeft = 6000; 

        /// <summary>
        /// One client instance serves every call here and is also handed out through the LiveClient
        /// property.
        /// </summary>
        private LiveClient liveClient = new LiveClient("CustomBinding_ILive");

        #region . Сервисные методы .

        /// <summary>
        /// Обработчик завершения загрузки части тайников
        /// </summary>
        /// <param name="geocachesCount">Количество загруженных тайников</param>
        public delegate void PartCachesDownloadCompleteEventHandler(int geocachesCount);

        /// <summary>
        /// Получить дополнительные путевые точки по WebCache
        /// </summary>
        /// <param name="webCache">Кэш-объект</param>
        public static List<UserObjectsBase.Waypoint> GetAdditionalWaypointsByWebCache(Geocache webCache)
        {
            // An empty list, not null, is returned when the cache has no additional waypoints.
            List<UserObjectsBase.Waypoint> waypoints = new List<UserObjectsBase.Waypoint>();
            if (webCache.AdditionalWaypoints == null)
                return waypoints;

            foreach (AdditionalWaypoint aw in webCache.AdditionalWaypoints)
            {
                // Waypoints lacking either coordinate come back null and are dropped, so the
                // result can be shorter than the source list.
                Waypoint waypoint = CreateWaypointByWebWaypoint(aw);
                if (waypoint != null)
                    waypoints.Add(waypoint);
            }
            return waypoints;
        }

        /// <summary>
        /// Создать тайник по WebCache
        /// </summary>
        /// <param name="webCache">Кэш-объект</param>
        /// <param name="isLite">Облегченный?</param>
        public static UserObjectsBase.Geocache CreateGeocacheByWebCache(Geocache webCache, bool isLite)
        {
            // isLite is passed straight to the new object; nothing else in this method depends on
            // it.
            UserObjectsBase.Geocache geocache = new UserObjectsBase.Geocache(isLite);

            // A cache missing either coordinate yields null rather than a partial object, so
            // callers must handle null.
            if ((webCache.Longitude == null) || (webCache.Latitude == null))
                return null;

            geocache.Longitude = webCache.Longitude.Value;
            geocache.Latitude = webCache.Latitude.Value;
            // The numeric ID is stored as text in CacheID, while the cache code goes to
            // WaypointName.
            geocache.CacheID = webCache.ID.ToString();
            // Each optional string is copied only when present, so the values set by the Geocache
            // constructor remain for missing fields.
            if (webCache.Url != null) geocache.Url = webCache.Url;
            if (webCache.EncodedHints != null) geocache.Hint = webCache.EncodedHints;
            if (webCache.Code != null) geocache.WaypointName = webCache.Code;
            if (webCache.Name != null) geocache.Name = webCache.Name;
            if (webCache.CacheType != null)
                if (webCache.CacheType.GeocacheTypeName != null) geocache.GeocacheType = webCache.CacheType.GeocacheTypeName;

            geocache.Difficulty = webCache.Difficulty;
            geocache.Terrain = webCache.Terrain;

            if ((webCache.Available != null) && (webCache.Available != null))
                geocache.Available = webCache.Available.Value;
            if ((webCache.Archived != null) && (webCache.Archived != null))
                geocache.Archived = webCache.Archived.Value;

            if (webCache.Country != null) geocache.Country = webCache.Country;
            if (webCache.State != null) geocache.State = webCache.State;

            // DateCreated wins; UTCPlaceDate is used only when DateCreated is DateTime.MinValue,
            // and when both are MinValue time keeps its default.
            if (webCache.DateCreated != DateTime.MinValue)
                geocache.time = webCache.DateCreated;
            else if (webCache.UTCPlaceDate != DateTime.MinValue)
                geocache.time = webCache.UTCPlaceDate;

            if (webCache.ContainerType != null)
                if (webCache.ContainerType.ContainerTypeName != null)
                    geocache.ContainerText = webCache.ContainerType.ContainerTypeName;
            if (webCache.LongDescription != null) geocache.LongDescription = webCache.LongDescription;
            if (webCache.ShortDescription != null) geocache.ShortDescription = webCache.ShortDescription;
            if (webCache.PlacedBy != null) geocache.PlacedBy = webCache.PlacedBy;

            // Logs
            if (webCache.GeocacheLogs != null)
                foreach (GeocacheLog wl in webCache.GeocacheLogs)
                {
                    // Each web log becomes one log entry, added in source order; VisitDate and
                    // LogIsEncoded are copied without checks.
                    UserObjectsBase.GeocacheLog log = new UserObjectsBase.GeocacheLog();
                    log.logID = wl.ID.ToString();
                    log.foundDate = wl.VisitDate;
                    if (wl.LogType != null)
                        if (wl.LogType.WptLogTypeName != null)
                            log.Type = wl.LogType.WptLogTypeName;
                    if (wl.Finder != null)
                    {
                        if (wl.Finder.UserName != null)
                            log.finderText = wl.Finder.UserName;
                        if ((wl.Finder.Id != null) && (wl.Finder.Id != null))
                            log.finderId = wl.Finder.Id.Value.ToString();
                    }
                    if (wl.LogText != null) log.text = wl.LogText;
                    log.textEncoded = wl.LogIsEncoded;
                    geocache.AddLog(log);
                }

            // Attributes
            if (webCache.Attributes != null)
                foreach (Attribute wa in webCache.Attributes)
                {
                    GeocacheAttribute attr = new GeocacheAttribute();
                    attr.attributeID = wa.AttributeTypeID;
                    // IsOn maps to inc 1 and off to 0, so attributes that are switched off are
                    // still added.
                    if (wa.IsOn)
                        attr.inc = 1;
                    else
                        attr.inc = 0;
                    geocache.AddAttribute(attr);
                }

            // TravelBugs
            if (webCache.Trackables != null)
                foreach (Trackable wt in webCache.Trackables)
                {
                    GeocacheTravelBug travelBug = new GeocacheTravelBug();
                    // Only the trackable name is carried over.
                    travelBug.name = wt.Name;
                    geocache.AddTravelBug(travelBug);
                }

            return geocache;
        }

        /// <summary>
        /// Создать путевую точку дополнительную по WebWaypoint
        /// </summary>
        /// <param name="additionalWaypoint">Дополнительная путевая точка</param>
        private static UserObjectsBase.Waypoint CreateWaypointByWebWaypoint(AdditionalWaypoint additionalWaypoint)
        {
            Waypoint waypoint = new Waypoint();

            // Same coordinate rule as for caches; this null is what
            // GetAdditionalWaypointsByWebCache filters out.
            if ((additionalWaypoint.Longitude == null) || (additionalWaypoint.Latitude == null))
                return null;

            waypoint.Longitude = additionalWaypoint.Longitude.Value;
            waypoint.Latitude = additionalWaypoint.Latitude.Value;
            if (additionalWaypoint.Comment != null) waypoint.Comment = additionalWaypoint.Comment;
            if (additionalWaypoint.Description != null) waypoint.Description = additionalWaypoint.Description;
            if (additionalWaypoint.Url != null) waypoint.Url = additionalWaypoint.Url;
            if (additionalWaypoint.UrlName != null) waypoint.UrlName = additionalWaypoint.UrlName;
            if (additionalWaypoint.Code != null) waypoint.Name = additionalWaypoint.Code;
            // The entry date is copied without the MinValue check used for cache dates.
            waypoint.time = additionalWaypoint.UTCEnteredDate;
            if (additionalWaypoint.Type != null) waypoint.WaypointType = additionalWaypoint.Type;
            // The symbol name is the text after the first '|' in Type, so "Stage|Flag" gives
            // "Flag"; without a '|' the Name is used, and with neither the fixed name below.
            if (additionalWaypoint.Type != null && additionalWaypoint.Type.Contains("|"))
            {
                waypoint.SymbolName = additionalWaypoint.Type.Substring(
                    additionalWaypoint.Type.IndexOf("|") + 1);
            }
            else if (additionalWaypoint.Name != null)
            {
                waypoint.SymbolName = additionalWaypoint.Name;
            }
            else
            {
                waypoint.SymbolName = "Crossed Square";
            }
            

            return waypoint;
        }

        /// <summary>
        /// Получить тайник по его коду
        /// </summary>
        /// <param name="cacheCode">Код тайника</param>
        /// 
        public UserObjectsBase.Geocache GetCacheByCacheCode(String cacheCode)
        {
            try
            {
                // The filter holds only this one code, and MaxPerPage 1 limits the reply to at
                // most one cache.
                CacheCodeFilter cacheCodeFilter = new CacheCodeFilter();
                cacheCodeFilter.CacheCodes = new List<string>();
                cacheCodeFilter.CacheCodes.Add(cacheCode);

                SearchForGeocachesRequest request = new SearchForGeocachesRequest();

                request.CacheCode = cacheCodeFilter;
                request.MaxPerPage = 1;
                // The stored token is sent as is; this method opens no session, so AccessToken
                // should be read beforehand when no token is stored.
                request.AccessToken = myProfile.AccessToken;
                // IsLite false asks for full data, and the result is built with isLite false to
                // match.
                request.IsLite = false;

                GetGeocacheDataResponse response = liveClient.SearchForGeocaches(request);
                // Each call refreshes the remaining-cache count that CheckAccount compares with
                // 500.
                FullCachesLeft = response.CacheLimits.CachesLeft;

                // No match gives null; otherwise only the first cache is converted, and that can
                // also be null when its coordinates are missing.
                List<Geocache> temp = response.Geocaches;
                if (temp.Count > 0)
                    return CreateGeocacheByWebCache(temp[0], false);
                else
                    return null;
            }
            catch (System.Net.WebException)
            {
            }
            catch (Exception)
            {
            }
            // Any exception, including web errors or a reply without CacheLimits or Geocaches,
            // ends here and yields null, so a failure looks the same as a missing cache.
            return null;
        }
        #endregion

        #region . Закрытые методы .

        /// <summary>
        /// Перелогиниться
        /// </summary>
        public void ReLogin()
        {
            // The old token and level are kept so they can be put back if logging in again fails.
            string tempToken = myProfile.AccessToken;
            MembershipLevel tempLevel = membershipLevel;

            // Clearing the token makes the AccessToken read below run the full OAuth login and
            // limits check.
            CloseSession();

            // A null result means the new login failed, so the previous session is restored and
            // the service stays as it was.
            if (AccessToken == null)
            {
                myProfile.AccessToken = tempToken;
                membershipLevel = tempLevel;
            }
        }

        /// <summary>
        /// Закрыть сессию API-сервиса
        /// </summary>
        private void CloseSession()
        {
            // Clearing both makes the next AccessToken read start a new session.
            myProfile.AccessToken = null;
            membershipLevel = MembershipLevel.Undefined;
        }

        /// <summary>
        /// Открыть сессию API-сервиса
        /// </summary>
        /// <returns></returns>
        private bool OpenSession()
        {
            bool result = false;
            try
            {
                // An existing token counts as an open session without being checked here; the
                // GetAPILimits call in AccessToken does the checking.
                if (myProfile.AccessToken != null)
                    return true;

                OAuth oAuth = new OAuth();
                String requestToken = oAuth.Authorize();

                // A null request token leaves the profile unchanged and makes the method return
                // false.
                if (requestToken != null)
                {
                    myProfile.AccessToken = requestToken;
                }

                result = requestToken != null;
            }
            catch
            {
                // Exceptions during authorization are shown to the user and reported as false, not
                // rethrown.
                DevComponents.DotNetBar.MessageBoxEx.Show(MainFrame2007.Instance
                    , Properties.Resources.stringGeocachingComLoginError
                    , Properties.Resources.StringError
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Error);
            }
            return result;
        }
        #endregion

        #region . Открытые свойства .

        /// <summary>
        /// Reading this property can open dialogs and make network calls; it returns null whenever
        /// no valid session could be set up.
        /// </summary>
        public string AccessToken
        {
            get 
            {
                // Kept to tell whether this read produced a new token, since the upgrade form and
                // the counter reset below run only in that case.
                string previousAccessToken = myProfile.AccessToken;

                // When a token exists and the level is already known, nothing is checked and the
                // stored token is returned directly.
                if ((membershipLevel == MembershipLevel.Undefined) || (myProfile.AccessToken == null))
                {
                    // With no stored token a session is opened first; if that fails there is
                    // nothing to check.
                    if ((myProfile.AccessToken == null) && (OpenSession() == false))
                        return null;

                    try
                    {
                        GetAPILimitsResponse response = liveClient.GetAPILimits(myProfile.AccessToken);

                        // A non-zero status treats the token as rejected: the session is dropped,
                        // one new login is made and checked again, and a second failure throws
                        // into the catch below.
                        if (response.Status.StatusCode != 0)
                        {
                            CloseSession();
                            if (OpenSession() == false)
                                return null;

                            response = liveClient.GetAPILimits(myProfile.AccessToken);
                            if (response.Status.StatusCode != 0)
                                throw new Exception(response.Status.StatusMessage);
                        }

                        // This level is what CheckAccount later relies on.
                        membershipLevel = response.Limits.ForMembershipType;
                        // Basic accounts see the upgrade form only after a fresh login, not when a
                        // stored token is checked again.
                        if (membershipLevel == MembershipLevel.Basic && previousAccessToken != myProfile.AccessToken)
                        {
                            BasicAccountUpgradeForm accForm = new BasicAccountUpgradeForm();
                            accForm.ShowDialog();
                        }

                        if (membershipLevel == MembershipLevel.Premium && previousAccessToken != myProfile.AccessToken)
                        {
                            fullCachesLeft = 6000;
                        }
                    }
                    catch
                    {
                        // Any failure here, including the thrown status message, shows the login
                        // error and returns null without updating membershipLevel.
                        DevComponents.DotNetBar.MessageBoxEx.Show(MainFrame2007.Instance
                            , Properties.Resources.stringGeocachingComLoginError
                            , Properties.Resources.StringError
                            , System.Windows.Forms.MessageBoxButtons.OK
                            , System.Windows.Forms.MessageBoxIcon.Error);
                        return null;
                    }
                }

                // On success this is the token checked above, which may be a new one.
                return myProfile.AccessToken;
            }
        }

        public LiveClient LiveClient
        {
            get { return liveClient; }
        }

        /// <summary>
        /// Asks the user whether to go on, by account type: Basic always prompts, Premium prompts
        /// only when fewer than 500 full caches are left; Yes gives true, No gives false, and any
        /// other dialog result throws.
        /// </summary>
        public Boolean CheckAccount
        {
			get {
				// Throws when no successful AccessToken read has set the level yet, or after the
				// session was closed.
				if (membershipLevel == MembershipLevel.Undefined) {
					throw new Exception("Undefined membership level");
				}

				if (membershipLevel == MembershipLevel.Basic) {
					BasicAccountWarningForm warningForm = new BasicAccountWarningForm();

					switch (warningForm.ShowDialog()) {
						case System.Windows.Forms.DialogResult.Yes:
							return true;
						case System.Windows.Forms.DialogResult.No:
							return false;
						default:
							throw new Exception("CheckAccount cancelled");
					}
				} else if (membershipLevel == MembershipLevel.Premium && fullCachesLeft < 500) {
					PremiumAccountWarningForm warningForm = new PremiumAccountWarningForm();

					switch (warningForm.ShowDialog()) {
						case System.Windows.Forms.DialogResult.Yes:
							return true;
						case System.Windows.Forms.DialogResult.No:
							return false;
						default:
							throw new Exception("CheckAccount cancelled");
					}
				} else {
					// Premium with 500 or more caches left, and any other defined level, passes
					// without a dialog.
					return true;
				}
			}
        }

        public MembershipLevel MembershipLevel
        {
            get { return membershipLevel; }
        }

        /// <summary>
        /// Write-only; GetCacheByCacheCode sets it from each reply, and CheckAccount reads the
        /// field.
        /// </summary>
        public int FullCachesLeft
        {
            set { fullCachesLeft = value; }
        }
        #endregion
    }
}
