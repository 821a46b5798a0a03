namespace MapSend.GroundSpeakAPI {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="GroundSpeakAPI.ILive")]
    public interface ILive {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetMembershipTypes", ReplyAction="http://tempuri.org/ILive/GetMembershipTypesResponse")]
        MapSend.GroundSpeakAPI.GetMembershipTypesResponse GetMembershipTypes(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetMembershipTypes", ReplyAction="http://tempuri.org/ILive/GetMembershipTypesResponse")]
        System.IAsyncResult BeginGetMembershipTypes(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetMembershipTypesResponse EndGetMembershipTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetAPILimits", ReplyAction="http://tempuri.org/ILive/GetAPILimitsResponse")]
        MapSend.GroundSpeakAPI.GetAPILimitsResponse GetAPILimits(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetAPILimits", ReplyAction="http://tempuri.org/ILive/GetAPILimitsResponse")]
        System.IAsyncResult BeginGetAPILimits(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetAPILimitsResponse EndGetAPILimits(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetSiteStats", ReplyAction="http://tempuri.org/ILive/GetSiteStatsResponse")]
        MapSend.GroundSpeakAPI.GetSiteStatsResponse GetSiteStats(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetSiteStats", ReplyAction="http://tempuri.org/ILive/GetSiteStatsResponse")]
        System.IAsyncResult BeginGetSiteStats(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetSiteStatsResponse EndGetSiteStats(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetServerDetails", ReplyAction="http://tempuri.org/ILive/GetServerDetailsResponse")]
        MapSend.GroundSpeakAPI.GetServerDetailsResponse GetServerDetails(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetServerDetails", ReplyAction="http://tempuri.org/ILive/GetServerDetailsResponse")]
        System.IAsyncResult BeginGetServerDetails(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetServerDetailsResponse EndGetServerDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetStatusMessages", ReplyAction="http://tempuri.org/ILive/GetStatusMessagesResponse")]
        MapSend.GroundSpeakAPI.GetStatusMessageResponse GetStatusMessages(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetStatusMessages", ReplyAction="http://tempuri.org/ILive/GetStatusMessagesResponse")]
        System.IAsyncResult BeginGetStatusMessages(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetStatusMessageResponse EndGetStatusMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetImagesForGeocache", ReplyAction="http://tempuri.org/ILive/GetImagesForGeocacheResponse")]
        MapSend.GroundSpeakAPI.GetImagesForGeocacheResponse GetImagesForGeocache(string accessToken, string cacheCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetImagesForGeocache", ReplyAction="http://tempuri.org/ILive/GetImagesForGeocacheResponse")]
        System.IAsyncResult BeginGetImagesForGeocache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetImagesForGeocacheResponse EndGetImagesForGeocache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetWptLogTypes", ReplyAction="http://tempuri.org/ILive/GetWptLogTypesResponse")]
        MapSend.GroundSpeakAPI.GetWptLogTypesResponse GetWptLogTypes(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetWptLogTypes", ReplyAction="http://tempuri.org/ILive/GetWptLogTypesResponse")]
        System.IAsyncResult BeginGetWptLogTypes(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetWptLogTypesResponse EndGetWptLogTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetGeocacheTypes", ReplyAction="http://tempuri.org/ILive/GetGeocacheTypesResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheTypesResponse GetGeocacheTypes(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetGeocacheTypes", ReplyAction="http://tempuri.org/ILive/GetGeocacheTypesResponse")]
        System.IAsyncResult BeginGetGeocacheTypes(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheTypesResponse EndGetGeocacheTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetGeocacheDataTypes", ReplyAction="http://tempuri.org/ILive/GetGeocacheDataTypesResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheDataTypesResponse GetGeocacheDataTypes(string accessToken, bool geocacheTypes, bool logTypes, bool attributeTypes);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetGeocacheDataTypes", ReplyAction="http://tempuri.org/ILive/GetGeocacheDataTypesResponse")]
        System.IAsyncResult BeginGetGeocacheDataTypes(string accessToken, bool geocacheTypes, bool logTypes, bool attributeTypes, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheDataTypesResponse EndGetGeocacheDataTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetPocketQueryList", ReplyAction="http://tempuri.org/ILive/GetPocketQueryListResponse")]
        MapSend.GroundSpeakAPI.GetPocketQueryListResponse GetPocketQueryList(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetPocketQueryList", ReplyAction="http://tempuri.org/ILive/GetPocketQueryListResponse")]
        System.IAsyncResult BeginGetPocketQueryList(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetPocketQueryListResponse EndGetPocketQueryList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetPocketQueryData", ReplyAction="http://tempuri.org/ILive/GetPocketQueryDataResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse GetPocketQueryData(string accessToken, System.Guid pocketQueryGuid, int startItem, int maxItems, bool gcListOnly);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetPocketQueryData", ReplyAction="http://tempuri.org/ILive/GetPocketQueryDataResponse")]
        System.IAsyncResult BeginGetPocketQueryData(string accessToken, System.Guid pocketQueryGuid, int startItem, int maxItems, bool gcListOnly, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse EndGetPocketQueryData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetPocketQueryUrls", ReplyAction="http://tempuri.org/ILive/GetPocketQueryUrlsResponse")]
        MapSend.GroundSpeakAPI.GetPocketQueryUrlsResponse GetPocketQueryUrls(string accessToken, System.Guid pocketQueryGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetPocketQueryUrls", ReplyAction="http://tempuri.org/ILive/GetPocketQueryUrlsResponse")]
        System.IAsyncResult BeginGetPocketQueryUrls(string accessToken, System.Guid pocketQueryGuid, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetPocketQueryUrlsResponse EndGetPocketQueryUrls(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetPocketQueryZippedFile", ReplyAction="http://tempuri.org/ILive/GetPocketQueryZippedFileResponse")]
        MapSend.GroundSpeakAPI.GetPocketQueryZippedFileResponse GetPocketQueryZippedFile(string accessToken, System.Guid pocketQueryGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetPocketQueryZippedFile", ReplyAction="http://tempuri.org/ILive/GetPocketQueryZippedFileResponse")]
        System.IAsyncResult BeginGetPocketQueryZippedFile(string accessToken, System.Guid pocketQueryGuid, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetPocketQueryZippedFileResponse EndGetPocketQueryZippedFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetTrackablesByTrackingNumber", ReplyAction="http://tempuri.org/ILive/GetTrackablesByTrackingNumberResponse")]
        MapSend.GroundSpeakAPI.GetTrackableResponse GetTrackablesByTrackingNumber(string accessToken, string trackingNumber, int trackableLogCount);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetTrackablesByTrackingNumber", ReplyAction="http://tempuri.org/ILive/GetTrackablesByTrackingNumberResponse")]
        System.IAsyncResult BeginGetTrackablesByTrackingNumber(string accessToken, string trackingNumber, int trackableLogCount, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableResponse EndGetTrackablesByTrackingNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetTrackablesByTBCode", ReplyAction="http://tempuri.org/ILive/GetTrackablesByTBCodeResponse")]
        MapSend.GroundSpeakAPI.GetTrackableResponse GetTrackablesByTBCode(string accessToken, string tbCode, int trackableLogCount);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetTrackablesByTBCode", ReplyAction="http://tempuri.org/ILive/GetTrackablesByTBCodeResponse")]
        System.IAsyncResult BeginGetTrackablesByTBCode(string accessToken, string tbCode, int trackableLogCount, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableResponse EndGetTrackablesByTBCode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetTrackablesInCache", ReplyAction="http://tempuri.org/ILive/GetTrackablesInCacheResponse")]
        MapSend.GroundSpeakAPI.GetTrackableResponse GetTrackablesInCache(string accessToken, string cacheCode, int startIndex, int maxPerPage, int trackableLogCount);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetTrackablesInCache", ReplyAction="http://tempuri.org/ILive/GetTrackablesInCacheResponse")]
        System.IAsyncResult BeginGetTrackablesInCache(string accessToken, string cacheCode, int startIndex, int maxPerPage, int trackableLogCount, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableResponse EndGetTrackablesInCache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetTrackableTravelList", ReplyAction="http://tempuri.org/ILive/GetTrackableTravelListResponse")]
        MapSend.GroundSpeakAPI.GetTrackableTravelResponse GetTrackableTravelList(string accessToken, string tbCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetTrackableTravelList", ReplyAction="http://tempuri.org/ILive/GetTrackableTravelListResponse")]
        System.IAsyncResult BeginGetTrackableTravelList(string accessToken, string tbCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableTravelResponse EndGetTrackableTravelList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetAttributeTypesData", ReplyAction="http://tempuri.org/ILive/GetAttributeTypesDataResponse")]
        MapSend.GroundSpeakAPI.GetAttributeTypesDataResponse GetAttributeTypesData(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetAttributeTypesData", ReplyAction="http://tempuri.org/ILive/GetAttributeTypesDataResponse")]
        System.IAsyncResult BeginGetAttributeTypesData(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetAttributeTypesDataResponse EndGetAttributeTypesData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUserCredentials", ReplyAction="http://tempuri.org/ILive/GetUserCredentialsResponse")]
        MapSend.GroundSpeakAPI.GetUserCredentialsResponse GetUserCredentials(string consumerKey, System.Guid licenseGuid, string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUserCredentials", ReplyAction="http://tempuri.org/ILive/GetUserCredentialsResponse")]
        System.IAsyncResult BeginGetUserCredentials(string consumerKey, System.Guid licenseGuid, string username, string password, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserCredentialsResponse EndGetUserCredentials(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/DeleteCacheNote", ReplyAction="http://tempuri.org/ILive/DeleteCacheNoteResponse")]
        MapSend.GroundSpeakAPI.StatusResponse DeleteCacheNote(string accessToken, string cacheCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/DeleteCacheNote", ReplyAction="http://tempuri.org/ILive/DeleteCacheNoteResponse")]
        System.IAsyncResult BeginDeleteCacheNote(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.StatusResponse EndDeleteCacheNote(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetGeocacheLogsByCacheCode", ReplyAction="http://tempuri.org/ILive/GetGeocacheLogsByCacheCodeResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheLogResponse GetGeocacheLogsByCacheCode(string accessToken, string cacheCode, int startIndex, int maxPerPage);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetGeocacheLogsByCacheCode", ReplyAction="http://tempuri.org/ILive/GetGeocacheLogsByCacheCodeResponse")]
        System.IAsyncResult BeginGetGeocacheLogsByCacheCode(string accessToken, string cacheCode, int startIndex, int maxPerPage, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheLogResponse EndGetGeocacheLogsByCacheCode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetTrackableLogsByTBCode", ReplyAction="http://tempuri.org/ILive/GetTrackableLogsByTBCodeResponse")]
        MapSend.GroundSpeakAPI.GetTrackableLogsResponse GetTrackableLogsByTBCode(string accessToken, string tbCode, int startIndex, int maxPerPage);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetTrackableLogsByTBCode", ReplyAction="http://tempuri.org/ILive/GetTrackableLogsByTBCodeResponse")]
        System.IAsyncResult BeginGetTrackableLogsByTBCode(string accessToken, string tbCode, int startIndex, int maxPerPage, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableLogsResponse EndGetTrackableLogsByTBCode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUsersCacheNotes", ReplyAction="http://tempuri.org/ILive/GetUsersCacheNotesResponse")]
        MapSend.GroundSpeakAPI.GetUsersCacheNotesResponse GetUsersCacheNotes(string accessToken, int startIndex, int maxPerPage);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUsersCacheNotes", ReplyAction="http://tempuri.org/ILive/GetUsersCacheNotesResponse")]
        System.IAsyncResult BeginGetUsersCacheNotes(string accessToken, int startIndex, int maxPerPage, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUsersCacheNotesResponse EndGetUsersCacheNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUserWaypoints", ReplyAction="http://tempuri.org/ILive/GetUserWaypointsResponse")]
        MapSend.GroundSpeakAPI.GetUserWaypointsResponse GetUserWaypoints(string accessToken, string cacheCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUserWaypoints", ReplyAction="http://tempuri.org/ILive/GetUserWaypointsResponse")]
        System.IAsyncResult BeginGetUserWaypoints(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserWaypointsResponse EndGetUserWaypoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/DeleteUserWaypoint", ReplyAction="http://tempuri.org/ILive/DeleteUserWaypointResponse")]
        MapSend.GroundSpeakAPI.StatusResponse DeleteUserWaypoint(string accessToken, long waypointID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/DeleteUserWaypoint", ReplyAction="http://tempuri.org/ILive/DeleteUserWaypointResponse")]
        System.IAsyncResult BeginDeleteUserWaypoint(string accessToken, long waypointID, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.StatusResponse EndDeleteUserWaypoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetCacheByTileGuid", ReplyAction="http://tempuri.org/ILive/GetCacheByTileGuidResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse GetCacheByTileGuid(string accessToken, string tileGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetCacheByTileGuid", ReplyAction="http://tempuri.org/ILive/GetCacheByTileGuidResponse")]
        System.IAsyncResult BeginGetCacheByTileGuid(string accessToken, string tileGuid, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse EndGetCacheByTileGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/AddFavoritePointToCache", ReplyAction="http://tempuri.org/ILive/AddFavoritePointToCacheResponse")]
        MapSend.GroundSpeakAPI.FavoritePointsSummaryResponse AddFavoritePointToCache(string accessToken, string cacheCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/AddFavoritePointToCache", ReplyAction="http://tempuri.org/ILive/AddFavoritePointToCacheResponse")]
        System.IAsyncResult BeginAddFavoritePointToCache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.FavoritePointsSummaryResponse EndAddFavoritePointToCache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/RemoveFavoritePointFromCache", ReplyAction="http://tempuri.org/ILive/RemoveFavoritePointFromCacheResponse")]
        MapSend.GroundSpeakAPI.FavoritePointsSummaryResponse RemoveFavoritePointFromCache(string accessToken, string cacheCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/RemoveFavoritePointFromCache", ReplyAction="http://tempuri.org/ILive/RemoveFavoritePointFromCacheResponse")]
        System.IAsyncResult BeginRemoveFavoritePointFromCache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.FavoritePointsSummaryResponse EndRemoveFavoritePointFromCache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUsersFavoritePoints", ReplyAction="http://tempuri.org/ILive/GetUsersFavoritePointsResponse")]
        MapSend.GroundSpeakAPI.GetUserFavoritePointsResponse GetUsersFavoritePoints(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUsersFavoritePoints", ReplyAction="http://tempuri.org/ILive/GetUsersFavoritePointsResponse")]
        System.IAsyncResult BeginGetUsersFavoritePoints(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserFavoritePointsResponse EndGetUsersFavoritePoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUsersWhoFavoritedCache", ReplyAction="http://tempuri.org/ILive/GetUsersWhoFavoritedCacheResponse")]
        MapSend.GroundSpeakAPI.GetUsersWhoFavoritedCacheResponse GetUsersWhoFavoritedCache(string accessToken, string cacheCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUsersWhoFavoritedCache", ReplyAction="http://tempuri.org/ILive/GetUsersWhoFavoritedCacheResponse")]
        System.IAsyncResult BeginGetUsersWhoFavoritedCache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUsersWhoFavoritedCacheResponse EndGetUsersWhoFavoritedCache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetCacheIdsFavoritedByUser", ReplyAction="http://tempuri.org/ILive/GetCacheIdsFavoritedByUserResponse")]
        MapSend.GroundSpeakAPI.GetCacheIdsFavoritedByUserResponse GetCacheIdsFavoritedByUser(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetCacheIdsFavoritedByUser", ReplyAction="http://tempuri.org/ILive/GetCacheIdsFavoritedByUserResponse")]
        System.IAsyncResult BeginGetCacheIdsFavoritedByUser(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetCacheIdsFavoritedByUserResponse EndGetCacheIdsFavoritedByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetCachesFavoritedByUser", ReplyAction="http://tempuri.org/ILive/GetCachesFavoritedByUserResponse")]
        MapSend.GroundSpeakAPI.GetCachesFavoritedByUserResponse GetCachesFavoritedByUser(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetCachesFavoritedByUser", ReplyAction="http://tempuri.org/ILive/GetCachesFavoritedByUserResponse")]
        System.IAsyncResult BeginGetCachesFavoritedByUser(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetCachesFavoritedByUserResponse EndGetCachesFavoritedByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetBookmarkListsForUser", ReplyAction="http://tempuri.org/ILive/GetBookmarkListsForUserResponse")]
        MapSend.GroundSpeakAPI.GetBookmarkListsResponse GetBookmarkListsForUser(string accessToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetBookmarkListsForUser", ReplyAction="http://tempuri.org/ILive/GetBookmarkListsForUserResponse")]
        System.IAsyncResult BeginGetBookmarkListsForUser(string accessToken, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetBookmarkListsResponse EndGetBookmarkListsForUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetBookmarkListsByUserID", ReplyAction="http://tempuri.org/ILive/GetBookmarkListsByUserIDResponse")]
        MapSend.GroundSpeakAPI.GetBookmarkListsResponse GetBookmarkListsByUserID(string accessToken, long userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetBookmarkListsByUserID", ReplyAction="http://tempuri.org/ILive/GetBookmarkListsByUserIDResponse")]
        System.IAsyncResult BeginGetBookmarkListsByUserID(string accessToken, long userID, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetBookmarkListsResponse EndGetBookmarkListsByUserID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/WindowsPhoneTileSearch", ReplyAction="http://tempuri.org/ILive/WindowsPhoneTileSearchResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse WindowsPhoneTileSearch(MapSend.GroundSpeakAPI.WindowsPhoneTileSearchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/WindowsPhoneTileSearch", ReplyAction="http://tempuri.org/ILive/WindowsPhoneTileSearchResponse")]
        System.IAsyncResult BeginWindowsPhoneTileSearch(MapSend.GroundSpeakAPI.WindowsPhoneTileSearchRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse EndWindowsPhoneTileSearch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/RegisterWP7DeviceTile", ReplyAction="http://tempuri.org/ILive/RegisterWP7DeviceTileResponse")]
        MapSend.GroundSpeakAPI.StatusResponse RegisterWP7DeviceTile(MapSend.GroundSpeakAPI.RegisterWP7DeviceTileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/RegisterWP7DeviceTile", ReplyAction="http://tempuri.org/ILive/RegisterWP7DeviceTileResponse")]
        System.IAsyncResult BeginRegisterWP7DeviceTile(MapSend.GroundSpeakAPI.RegisterWP7DeviceTileRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.StatusResponse EndRegisterWP7DeviceTile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUsersCacheCounts", ReplyAction="http://tempuri.org/ILive/GetUsersCacheCountsResponse")]
        MapSend.GroundSpeakAPI.GetUserCacheCountsResponse GetUsersCacheCounts(MapSend.GroundSpeakAPI.GetUsersCacheCountsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUsersCacheCounts", ReplyAction="http://tempuri.org/ILive/GetUsersCacheCountsResponse")]
        System.IAsyncResult BeginGetUsersCacheCounts(MapSend.GroundSpeakAPI.GetUsersCacheCountsRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserCacheCountsResponse EndGetUsersCacheCounts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUsersTrackables", ReplyAction="http://tempuri.org/ILive/GetUsersTrackablesResponse")]
        MapSend.GroundSpeakAPI.GetTrackableResponse GetUsersTrackables(MapSend.GroundSpeakAPI.GetTrackablesByUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUsersTrackables", ReplyAction="http://tempuri.org/ILive/GetUsersTrackablesResponse")]
        System.IAsyncResult BeginGetUsersTrackables(MapSend.GroundSpeakAPI.GetTrackablesByUserRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableResponse EndGetUsersTrackables(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetOwnedTrackables", ReplyAction="http://tempuri.org/ILive/GetOwnedTrackablesResponse")]
        MapSend.GroundSpeakAPI.GetTrackableResponse GetOwnedTrackables(MapSend.GroundSpeakAPI.GetTrackablesByOwnerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetOwnedTrackables", ReplyAction="http://tempuri.org/ILive/GetOwnedTrackablesResponse")]
        System.IAsyncResult BeginGetOwnedTrackables(MapSend.GroundSpeakAPI.GetTrackablesByOwnerRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetTrackableResponse EndGetOwnedTrackables(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUserGallery", ReplyAction="http://tempuri.org/ILive/GetUserGalleryResponse")]
        MapSend.GroundSpeakAPI.GetUserGalleryResponse GetUserGallery(MapSend.GroundSpeakAPI.GetUserGalleryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUserGallery", ReplyAction="http://tempuri.org/ILive/GetUserGalleryResponse")]
        System.IAsyncResult BeginGetUserGallery(MapSend.GroundSpeakAPI.GetUserGalleryRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserGalleryResponse EndGetUserGallery(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/SaveUserWaypoint", ReplyAction="http://tempuri.org/ILive/SaveUserWaypointResponse")]
        MapSend.GroundSpeakAPI.SaveUserWaypointResponse SaveUserWaypoint(MapSend.GroundSpeakAPI.SaveUserWaypointRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/SaveUserWaypoint", ReplyAction="http://tempuri.org/ILive/SaveUserWaypointResponse")]
        System.IAsyncResult BeginSaveUserWaypoint(MapSend.GroundSpeakAPI.SaveUserWaypointRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.SaveUserWaypointResponse EndSaveUserWaypoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetUsersGeocacheLogs", ReplyAction="http://tempuri.org/ILive/GetUsersGeocacheLogsResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheLogResponse GetUsersGeocacheLogs(MapSend.GroundSpeakAPI.GetUsersGeocacheLogsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetUsersGeocacheLogs", ReplyAction="http://tempuri.org/ILive/GetUsersGeocacheLogsResponse")]
        System.IAsyncResult BeginGetUsersGeocacheLogs(MapSend.GroundSpeakAPI.GetUsersGeocacheLogsRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheLogResponse EndGetUsersGeocacheLogs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetMoreGeocaches", ReplyAction="http://tempuri.org/ILive/GetMoreGeocachesResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse GetMoreGeocaches(MapSend.GroundSpeakAPI.GetMoreGeocachesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetMoreGeocaches", ReplyAction="http://tempuri.org/ILive/GetMoreGeocachesResponse")]
        System.IAsyncResult BeginGetMoreGeocaches(MapSend.GroundSpeakAPI.GetMoreGeocachesRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse EndGetMoreGeocaches(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/SearchForGeocaches", ReplyAction="http://tempuri.org/ILive/SearchForGeocachesResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse SearchForGeocaches(MapSend.GroundSpeakAPI.SearchForGeocachesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/SearchForGeocaches", ReplyAction="http://tempuri.org/ILive/SearchForGeocachesResponse")]
        System.IAsyncResult BeginSearchForGeocaches(MapSend.GroundSpeakAPI.SearchForGeocachesRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheDataResponse EndSearchForGeocaches(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetAnotherUsersProfile", ReplyAction="http://tempuri.org/ILive/GetAnotherUsersProfileResponse")]
        MapSend.GroundSpeakAPI.GetUserProfileResponse GetAnotherUsersProfile(MapSend.GroundSpeakAPI.GetAnotherUsersProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetAnotherUsersProfile", ReplyAction="http://tempuri.org/ILive/GetAnotherUsersProfileResponse")]
        System.IAsyncResult BeginGetAnotherUsersProfile(MapSend.GroundSpeakAPI.GetAnotherUsersProfileRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserProfileResponse EndGetAnotherUsersProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/CreateFieldNoteAndPublish", ReplyAction="http://tempuri.org/ILive/CreateFieldNoteAndPublishResponse")]
        MapSend.GroundSpeakAPI.CreateFieldNoteAndPublishResponse CreateFieldNoteAndPublish(MapSend.GroundSpeakAPI.CreateFieldNoteAndPublishRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/CreateFieldNoteAndPublish", ReplyAction="http://tempuri.org/ILive/CreateFieldNoteAndPublishResponse")]
        System.IAsyncResult BeginCreateFieldNoteAndPublish(MapSend.GroundSpeakAPI.CreateFieldNoteAndPublishRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.CreateFieldNoteAndPublishResponse EndCreateFieldNoteAndPublish(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/SearchForSouvenirsByPublicGuid", ReplyAction="http://tempuri.org/ILive/SearchForSouvenirsByPublicGuidResponse")]
        MapSend.GroundSpeakAPI.SouvenirResponse SearchForSouvenirsByPublicGuid(MapSend.GroundSpeakAPI.SearchForSouvenirsByPublicGuidRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/SearchForSouvenirsByPublicGuid", ReplyAction="http://tempuri.org/ILive/SearchForSouvenirsByPublicGuidResponse")]
        System.IAsyncResult BeginSearchForSouvenirsByPublicGuid(MapSend.GroundSpeakAPI.SearchForSouvenirsByPublicGuidRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.SouvenirResponse EndSearchForSouvenirsByPublicGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/UpdateCacheNote", ReplyAction="http://tempuri.org/ILive/UpdateCacheNoteResponse")]
        MapSend.GroundSpeakAPI.StatusResponse UpdateCacheNote(MapSend.GroundSpeakAPI.UpdateCacheNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/UpdateCacheNote", ReplyAction="http://tempuri.org/ILive/UpdateCacheNoteResponse")]
        System.IAsyncResult BeginUpdateCacheNote(MapSend.GroundSpeakAPI.UpdateCacheNoteRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.StatusResponse EndUpdateCacheNote(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetYourUserProfile", ReplyAction="http://tempuri.org/ILive/GetYourUserProfileResponse")]
        MapSend.GroundSpeakAPI.GetUserProfileResponse GetYourUserProfile(MapSend.GroundSpeakAPI.GetYourUserProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetYourUserProfile", ReplyAction="http://tempuri.org/ILive/GetYourUserProfileResponse")]
        System.IAsyncResult BeginGetYourUserProfile(MapSend.GroundSpeakAPI.GetYourUserProfileRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetUserProfileResponse EndGetYourUserProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/UploadImageToGeocacheLog", ReplyAction="http://tempuri.org/ILive/UploadImageToGeocacheLogResponse")]
        MapSend.GroundSpeakAPI.UploadImageResponse UploadImageToGeocacheLog(MapSend.GroundSpeakAPI.UploadImageToGeocacheLogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/UploadImageToGeocacheLog", ReplyAction="http://tempuri.org/ILive/UploadImageToGeocacheLogResponse")]
        System.IAsyncResult BeginUploadImageToGeocacheLog(MapSend.GroundSpeakAPI.UploadImageToGeocacheLogRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.UploadImageResponse EndUploadImageToGeocacheLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/CreateTrackableLog", ReplyAction="http://tempuri.org/ILive/CreateTrackableLogResponse")]
        MapSend.GroundSpeakAPI.CreateTrackableLogResponse CreateTrackableLog(MapSend.GroundSpeakAPI.CreateTrackableLogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/CreateTrackableLog", ReplyAction="http://tempuri.org/ILive/CreateTrackableLogResponse")]
        System.IAsyncResult BeginCreateTrackableLog(MapSend.GroundSpeakAPI.CreateTrackableLogRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.CreateTrackableLogResponse EndCreateTrackableLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetBookmarkListByGuid", ReplyAction="http://tempuri.org/ILive/GetBookmarkListByGuidResponse")]
        MapSend.GroundSpeakAPI.GetBookmarkListResponse GetBookmarkListByGuid(MapSend.GroundSpeakAPI.GetBookmarkListByGuidRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetBookmarkListByGuid", ReplyAction="http://tempuri.org/ILive/GetBookmarkListByGuidResponse")]
        System.IAsyncResult BeginGetBookmarkListByGuid(MapSend.GroundSpeakAPI.GetBookmarkListByGuidRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetBookmarkListResponse EndGetBookmarkListByGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/AddGeocachesToBookmarkList", ReplyAction="http://tempuri.org/ILive/AddGeocachesToBookmarkListResponse")]
        MapSend.GroundSpeakAPI.StatusResponse AddGeocachesToBookmarkList(MapSend.GroundSpeakAPI.AddGeocachesToBookmarkListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/AddGeocachesToBookmarkList", ReplyAction="http://tempuri.org/ILive/AddGeocachesToBookmarkListResponse")]
        System.IAsyncResult BeginAddGeocachesToBookmarkList(MapSend.GroundSpeakAPI.AddGeocachesToBookmarkListRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.StatusResponse EndAddGeocachesToBookmarkList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILive/GetGeocacheStatus", ReplyAction="http://tempuri.org/ILive/GetGeocacheStatusResponse")]
        MapSend.GroundSpeakAPI.GetGeocacheStatusResponse GetGeocacheStatus(MapSend.GroundSpeakAPI.GetGeocacheStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILive/GetGeocacheStatus", ReplyAction="http://tempuri.org/ILive/GetGeocacheStatusResponse")]
        System.IAsyncResult BeginGetGeocacheStatus(MapSend.GroundSpeakAPI.GetGeocacheStatusRequest request, System.AsyncCallback callback, object asyncState);
        
        MapSend.GroundSpeakAPI.GetGeocacheStatusResponse EndGetGeocacheStatus(System.IAsyncResult result);
    }
}
