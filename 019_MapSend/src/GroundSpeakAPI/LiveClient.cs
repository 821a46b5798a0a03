namespace MapSend.GroundSpeakAPI {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class LiveClient : System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>, MapSend.GroundSpeakAPI.ILive {
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetMembershipTypesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetMembershipTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetMembershipTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetAPILimitsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetAPILimitsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAPILimitsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetSiteStatsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetSiteStatsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSiteStatsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetServerDetailsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetServerDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onGetServerDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetStatusMessagesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetStatusMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetStatusMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetImagesForGeocacheDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetImagesForGeocacheDelegate;
        
        private System.Threading.SendOrPostCallback onGetImagesForGeocacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetWptLogTypesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetWptLogTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetWptLogTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetGeocacheTypesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetGeocacheTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetGeocacheTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetGeocacheDataTypesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetGeocacheDataTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetGeocacheDataTypesCompletedDelegate;

        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetPocketQueryListDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetPocketQueryListDelegate;
        
        private System.Threading.SendOrPostCallback onGetPocketQueryListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetPocketQueryDataDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetPocketQueryDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetPocketQueryDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetPocketQueryUrlsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetPocketQueryUrlsDelegate;
        
        private System.Threading.SendOrPostCallback onGetPocketQueryUrlsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetPocketQueryZippedFileDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetPocketQueryZippedFileDelegate;
        
        private System.Threading.SendOrPostCallback onGetPocketQueryZippedFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetTrackablesByTrackingNumberDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetTrackablesByTrackingNumberDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrackablesByTrackingNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetTrackablesByTBCodeDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetTrackablesByTBCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrackablesByTBCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetTrackablesInCacheDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetTrackablesInCacheDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrackablesInCacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetTrackableTravelListDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetTrackableTravelListDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrackableTravelListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetAttributeTypesDataDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetAttributeTypesDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetAttributeTypesDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUserCredentialsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUserCredentialsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCredentialsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginDeleteCacheNoteDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndDeleteCacheNoteDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCacheNoteCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetGeocacheLogsByCacheCodeDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetGeocacheLogsByCacheCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGetGeocacheLogsByCacheCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetTrackableLogsByTBCodeDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetTrackableLogsByTBCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrackableLogsByTBCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUsersCacheNotesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUsersCacheNotesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersCacheNotesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUserWaypointsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUserWaypointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserWaypointsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginDeleteUserWaypointDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndDeleteUserWaypointDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteUserWaypointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetCacheByTileGuidDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetCacheByTileGuidDelegate;
        
        private System.Threading.SendOrPostCallback onGetCacheByTileGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginAddFavoritePointToCacheDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndAddFavoritePointToCacheDelegate;
        
        private System.Threading.SendOrPostCallback onAddFavoritePointToCacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginRemoveFavoritePointFromCacheDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndRemoveFavoritePointFromCacheDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveFavoritePointFromCacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUsersFavoritePointsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUsersFavoritePointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersFavoritePointsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUsersWhoFavoritedCacheDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUsersWhoFavoritedCacheDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersWhoFavoritedCacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetCacheIdsFavoritedByUserDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetCacheIdsFavoritedByUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetCacheIdsFavoritedByUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetCachesFavoritedByUserDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetCachesFavoritedByUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetCachesFavoritedByUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetBookmarkListsForUserDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetBookmarkListsForUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetBookmarkListsForUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetBookmarkListsByUserIDDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetBookmarkListsByUserIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetBookmarkListsByUserIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginWindowsPhoneTileSearchDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndWindowsPhoneTileSearchDelegate;
        
        private System.Threading.SendOrPostCallback onWindowsPhoneTileSearchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginRegisterWP7DeviceTileDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndRegisterWP7DeviceTileDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterWP7DeviceTileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUsersCacheCountsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUsersCacheCountsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersCacheCountsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUsersTrackablesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUsersTrackablesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersTrackablesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetOwnedTrackablesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetOwnedTrackablesDelegate;
        
        private System.Threading.SendOrPostCallback onGetOwnedTrackablesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUserGalleryDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUserGalleryDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserGalleryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginSaveUserWaypointDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndSaveUserWaypointDelegate;
        
        private System.Threading.SendOrPostCallback onSaveUserWaypointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetUsersGeocacheLogsDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetUsersGeocacheLogsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersGeocacheLogsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetMoreGeocachesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetMoreGeocachesDelegate;
        
        private System.Threading.SendOrPostCallback onGetMoreGeocachesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginSearchForGeocachesDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndSearchForGeocachesDelegate;
        
        private System.Threading.SendOrPostCallback onSearchForGeocachesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetAnotherUsersProfileDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetAnotherUsersProfileDelegate;
        
        private System.Threading.SendOrPostCallback onGetAnotherUsersProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginCreateFieldNoteAndPublishDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndCreateFieldNoteAndPublishDelegate;
        
        private System.Threading.SendOrPostCallback onCreateFieldNoteAndPublishCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginSearchForSouvenirsByPublicGuidDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndSearchForSouvenirsByPublicGuidDelegate;
        
        private System.Threading.SendOrPostCallback onSearchForSouvenirsByPublicGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginUpdateCacheNoteDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndUpdateCacheNoteDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCacheNoteCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetYourUserProfileDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetYourUserProfileDelegate;
        
        private System.Threading.SendOrPostCallback onGetYourUserProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginUploadImageToGeocacheLogDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndUploadImageToGeocacheLogDelegate;
        
        private System.Threading.SendOrPostCallback onUploadImageToGeocacheLogCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginCreateTrackableLogDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndCreateTrackableLogDelegate;
        
        private System.Threading.SendOrPostCallback onCreateTrackableLogCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetBookmarkListByGuidDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetBookmarkListByGuidDelegate;
        
        private System.Threading.SendOrPostCallback onGetBookmarkListByGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginAddGeocachesToBookmarkListDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndAddGeocachesToBookmarkListDelegate;
        
        private System.Threading.SendOrPostCallback onAddGeocachesToBookmarkListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate onBeginGetGeocacheStatusDelegate;
        
        private System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate onEndGetGeocacheStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetGeocacheStatusCompletedDelegate;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetMembershipTypesCompletedEventArgs> GetMembershipTypesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetAPILimitsCompletedEventArgs> GetAPILimitsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetSiteStatsCompletedEventArgs> GetSiteStatsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetServerDetailsCompletedEventArgs> GetServerDetailsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetStatusMessagesCompletedEventArgs> GetStatusMessagesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetImagesForGeocacheCompletedEventArgs> GetImagesForGeocacheCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetWptLogTypesCompletedEventArgs> GetWptLogTypesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetGeocacheTypesCompletedEventArgs> GetGeocacheTypesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetGeocacheDataTypesCompletedEventArgs> GetGeocacheDataTypesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetPocketQueryListCompletedEventArgs> GetPocketQueryListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetPocketQueryDataCompletedEventArgs> GetPocketQueryDataCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetPocketQueryUrlsCompletedEventArgs> GetPocketQueryUrlsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetPocketQueryZippedFileCompletedEventArgs> GetPocketQueryZippedFileCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetTrackablesByTrackingNumberCompletedEventArgs> GetTrackablesByTrackingNumberCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetTrackablesByTBCodeCompletedEventArgs> GetTrackablesByTBCodeCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetTrackablesInCacheCompletedEventArgs> GetTrackablesInCacheCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MapSend.GroundSpeakAPI.GetTrackableTravelListCompletedEventArgs> GetTrackableTravelListCompleted;

        public LiveClient() {
        }

        public LiveClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public LiveClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public LiveClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public LiveClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
