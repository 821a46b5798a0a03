/*
 * Wraps the ILive service contract so each remote operation can be called in three ways:
 * synchronously through the channel, through a Begin/End IAsyncResult pair, or through an ...Async
 * method that later raises a ...Completed event. The ...Async path gives ClientBase.InvokeAsync
 * three delegates, each cached in an instance field on first use. An OnBegin adapter unpacks an
 * object array into typed arguments and calls Begin. An OnEnd adapter calls End and boxes the
 * response into a one-element array, and an On...Completed callback turns the library's completion
 * args into the operation's own typed args.
 */
namespace MapSend.GroundSpeakAPI {
    
    
    public partial class LiveClient : System.ServiceModel.ClientBase<ILive>, ILive {
        
        /// <summary>
        /// Completion events for the event-based asynchronous pattern. Each one uses its own args
        /// type, so a subscriber gets the response already typed instead of reading an untyped
        /// results array.
        /// </summary>
        public event System.EventHandler<GetAttributeTypesDataCompletedEventArgs> GetAttributeTypesDataCompleted;
        
        public event System.EventHandler<GetUserCredentialsCompletedEventArgs> GetUserCredentialsCompleted;
        
        public event System.EventHandler<DeleteCacheNoteCompletedEventArgs> DeleteCacheNoteCompleted;
        
        public event System.EventHandler<GetGeocacheLogsByCacheCodeCompletedEventArgs> GetGeocacheLogsByCacheCodeCompleted;
        
        public event System.EventHandler<GetTrackableLogsByTBCodeCompletedEventArgs> GetTrackableLogsByTBCodeCompleted;
        
        public event System.EventHandler<GetUsersCacheNotesCompletedEventArgs> GetUsersCacheNotesCompleted;
        
        public event System.EventHandler<GetUserWaypointsCompletedEventArgs> GetUserWaypointsCompleted;
        
        public event System.EventHandler<DeleteUserWaypointCompletedEventArgs> DeleteUserWaypointCompleted;
        
        public event System.EventHandler<GetCacheByTileGuidCompletedEventArgs> GetCacheByTileGuidCompleted;
        
        public event System.EventHandler<AddFavoritePointToCacheCompletedEventArgs> AddFavoritePointToCacheCompleted;
        
        public event System.EventHandler<RemoveFavoritePointFromCacheCompletedEventArgs> RemoveFavoritePointFromCacheCompleted;
        
        public event System.EventHandler<GetUsersFavoritePointsCompletedEventArgs> GetUsersFavoritePointsCompleted;
        
        public event System.EventHandler<GetUsersWhoFavoritedCacheCompletedEventArgs> GetUsersWhoFavoritedCacheCompleted;
        
        public event System.EventHandler<GetCacheIdsFavoritedByUserCompletedEventArgs> GetCacheIdsFavoritedByUserCompleted;
        
        public event System.EventHandler<GetCachesFavoritedByUserCompletedEventArgs> GetCachesFavoritedByUserCompleted;
        
        public event System.EventHandler<GetBookmarkListsForUserCompletedEventArgs> GetBookmarkListsForUserCompleted;
        
        public event System.EventHandler<GetBookmarkListsByUserIDCompletedEventArgs> GetBookmarkListsByUserIDCompleted;
        
        public event System.EventHandler<WindowsPhoneTileSearchCompletedEventArgs> WindowsPhoneTileSearchCompleted;
        
        public event System.EventHandler<RegisterWP7DeviceTileCompletedEventArgs> RegisterWP7DeviceTileCompleted;
        
        public event System.EventHandler<GetUsersCacheCountsCompletedEventArgs> GetUsersCacheCountsCompleted;
        
        public event System.EventHandler<GetUsersTrackablesCompletedEventArgs> GetUsersTrackablesCompleted;
        
        public event System.EventHandler<GetOwnedTrackablesCompletedEventArgs> GetOwnedTrackablesCompleted;
        
        public event System.EventHandler<GetUserGalleryCompletedEventArgs> GetUserGalleryCompleted;
        
        public event System.EventHandler<SaveUserWaypointCompletedEventArgs> SaveUserWaypointCompleted;
        
        public event System.EventHandler<GetUsersGeocacheLogsCompletedEventArgs> GetUsersGeocacheLogsCompleted;
        
        public event System.EventHandler<GetMoreGeocachesCompletedEventArgs> GetMoreGeocachesCompleted;
        
        public event System.EventHandler<SearchForGeocachesCompletedEventArgs> SearchForGeocachesCompleted;
        
        public event System.EventHandler<GetAnotherUsersProfileCompletedEventArgs> GetAnotherUsersProfileCompleted;
        
        public event System.EventHandler<CreateFieldNoteAndPublishCompletedEventArgs> CreateFieldNoteAndPublishCompleted;
        
        public event System.EventHandler<SearchForSouvenirsByPublicGuidCompletedEventArgs> SearchForSouvenirsByPublicGuidCompleted;
        
        public event System.EventHandler<UpdateCacheNoteCompletedEventArgs> UpdateCacheNoteCompleted;
        
        public event System.EventHandler<GetYourUserProfileCompletedEventArgs> GetYourUserProfileCompleted;
        
        public event System.EventHandler<UploadImageToGeocacheLogCompletedEventArgs> UploadImageToGeocacheLogCompleted;
        
        public event System.EventHandler<CreateTrackableLogCompletedEventArgs> CreateTrackableLogCompleted;
        
        public event System.EventHandler<GetBookmarkListByGuidCompletedEventArgs> GetBookmarkListByGuidCompleted;
        
        public event System.EventHandler<AddGeocachesToBookmarkListCompletedEventArgs> AddGeocachesToBookmarkListCompleted;
        
        public event System.EventHandler<GetGeocacheStatusCompletedEventArgs> GetGeocacheStatusCompleted;
        
        /// <summary>
        /// Blocks the calling thread until the reply arrives, because it goes straight to the
        /// channel that ClientBase creates. A fault or communication exception reaches the caller
        /// directly instead of arriving as event args.
        /// </summary>
        public GetMembershipTypesResponse GetMembershipTypes(string accessToken) {
            return base.Channel.GetMembershipTypes(accessToken);
        }
        
        /// <summary>
        /// Starts the call and returns at once. When the reply arrives, the callback is invoked
        /// with asyncState, and EndGetMembershipTypes must then be given the returned IAsyncResult
        /// to get the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMembershipTypes(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMembershipTypes(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response for a call started by BeginGetMembershipTypes. A fault from the
        /// service surfaces here when End is called, not in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetMembershipTypesResponse EndGetMembershipTypes(System.IAsyncResult result) {
            return base.Channel.EndGetMembershipTypes(result);
        }
        
        /// <summary>
        /// Matches BeginOperationDelegate. InvokeAsync passes in the object array built by
        /// GetMembershipTypesAsync, so index 0 here must stay aligned with the position of the
        /// token in that array.
        /// </summary>
        private System.IAsyncResult OnBeginGetMembershipTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetMembershipTypes(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Matches EndOperationDelegate. The one-element array becomes e.Results for the completed
        /// callback. If End throws, InvokeAsync catches the exception and reports it as e.Error
        /// instead.
        /// </summary>
        private object[] OnEndGetMembershipTypes(System.IAsyncResult result) {
            GetMembershipTypesResponse retVal = this.EndGetMembershipTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts to the synchronization context
        /// captured when the call started, so under a UI context the handlers run on the UI thread.
        /// With no subscriber, nothing is raised and the outcome, including any error, is simply
        /// dropped.
        /// </summary>
        private void OnGetMembershipTypesCompleted(object state) {
            if ((this.GetMembershipTypesCompleted != null)) {
                // The cast holds because InvokeAsync always passes its own
                // InvokeAsyncCompletedEventArgs as the state object. Its Results, Error, Cancelled
                // and UserState are copied into the typed args.
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMembershipTypesCompleted(this, new GetMembershipTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state, so a handler cannot tell concurrent GetMembershipTypes calls
        /// apart by e.UserState.
        /// </summary>
        public void GetMembershipTypesAsync(string accessToken) {
            this.GetMembershipTypesAsync(accessToken, null);
        }
        
        /// <summary>
        /// The three delegates are created on the first call and reused afterwards, so repeated
        /// calls allocate only the argument array. Every call still packs the token into a new
        /// array, and OnBeginGetMembershipTypes reads it from slot 0.
        /// </summary>
        public void GetMembershipTypesAsync(string accessToken, object userState) {
            if ((this.onBeginGetMembershipTypesDelegate == null)) {
                this.onBeginGetMembershipTypesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetMembershipTypes);
            }
            if ((this.onEndGetMembershipTypesDelegate == null)) {
                this.onEndGetMembershipTypesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetMembershipTypes);
            }
            if ((this.onGetMembershipTypesCompletedDelegate == null)) {
                this.onGetMembershipTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMembershipTypesCompleted);
            }
            // Returns before any network work finishes. InvokeAsync then runs the begin adapter,
            // the end adapter once the reply comes, and finally posts the completed callback. The
            // userState comes back unchanged as e.UserState, for example 7 passed here arrives as
            // 7 in the handler.
            base.InvokeAsync(this.onBeginGetMembershipTypesDelegate, new object[] {
                        accessToken}, this.onEndGetMembershipTypesDelegate, this.onGetMembershipTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The same synchronous pass-through, for the API limits operation. The caller's thread
        /// waits until the response is returned or an exception is thrown.
        /// </summary>
        public GetAPILimitsResponse GetAPILimits(string accessToken) {
            return base.Channel.GetAPILimits(accessToken);
        }
        
        /// <summary>
        /// Asynchronous start for the API limits call. The IAsyncResult it returns is the only
        /// handle EndGetAPILimits accepts.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAPILimits(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAPILimits(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call begun by BeginGetAPILimits and yields its response, or throws the
        /// failure recorded for that call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetAPILimitsResponse EndGetAPILimits(System.IAsyncResult result) {
            return base.Channel.EndGetAPILimits(result);
        }
        
        /// <summary>
        /// Reads the token from slot 0 of the array that GetAPILimitsAsync packs. If another type
        /// sat in that slot, the cast would throw inside the asynchronous begin step instead of at
        /// the call site.
        /// </summary>
        private System.IAsyncResult OnBeginGetAPILimits(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetAPILimits(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the response in a single-slot array, because InvokeAsync moves results as object
        /// arrays.
        /// </summary>
        private object[] OnEndGetAPILimits(System.IAsyncResult result) {
            GetAPILimitsResponse retVal = this.EndGetAPILimits(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAPILimitsCompleted on the captured synchronization context, but only when
        /// someone has subscribed. The typed args expose the boxed response together with the error
        /// and cancellation state.
        /// </summary>
        private void OnGetAPILimitsCompleted(object state) {
            if ((this.GetAPILimitsCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAPILimitsCompleted(this, new GetAPILimitsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAPILimitsAsync(string accessToken) {
            this.GetAPILimitsAsync(accessToken, null);
        }
        
        /// <summary>
        /// Keeps its own three cached delegate fields, separate from the membership-type ones, so
        /// each completion is routed to the handler for its own operation.
        /// </summary>
        public void GetAPILimitsAsync(string accessToken, object userState) {
            if ((this.onBeginGetAPILimitsDelegate == null)) {
                this.onBeginGetAPILimitsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetAPILimits);
            }
            if ((this.onEndGetAPILimitsDelegate == null)) {
                this.onEndGetAPILimitsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetAPILimits);
            }
            if ((this.onGetAPILimitsCompletedDelegate == null)) {
                this.onGetAPILimitsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAPILimitsCompleted);
            }
            // The token becomes the only element of the inValues array that OnBeginGetAPILimits
            // later unpacks.
            base.InvokeAsync(this.onBeginGetAPILimitsDelegate, new object[] {
                        accessToken}, this.onEndGetAPILimitsDelegate, this.onGetAPILimitsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous site statistics request, passed directly to the channel with the caller's
        /// token.
        /// </summary>
        public GetSiteStatsResponse GetSiteStats(string accessToken) {
            return base.Channel.GetSiteStats(accessToken);
        }
        
        /// <summary>
        /// Begins the site statistics request. It pairs with EndGetSiteStats, which must receive
        /// this same IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSiteStats(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSiteStats(accessToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSiteStatsResponse EndGetSiteStats(System.IAsyncResult result) {
            return base.Channel.EndGetSiteStats(result);
        }
        
        /// <summary>
        /// Unpacks slot 0 as the token. The array always has exactly one element, as built by
        /// GetSiteStatsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSiteStats(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetSiteStats(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the site statistics response for InvokeAsync, which exposes it to the completed
        /// callback as e.Results.
        /// </summary>
        private object[] OnEndGetSiteStats(System.IAsyncResult result) {
            GetSiteStatsResponse retVal = this.EndGetSiteStats(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the library's completion args into GetSiteStatsCompletedEventArgs. An error or
        /// cancellation travels in the same args rather than being thrown.
        /// </summary>
        private void OnGetSiteStatsCompleted(object state) {
            if ((this.GetSiteStatsCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSiteStatsCompleted(this, new GetSiteStatsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSiteStatsAsync(string accessToken) {
            this.GetSiteStatsAsync(accessToken, null);
        }
        
        /// <summary>
        /// Creates the begin, end and completed delegates for site statistics on first use, then
        /// starts the call without blocking.
        /// </summary>
        public void GetSiteStatsAsync(string accessToken, object userState) {
            if ((this.onBeginGetSiteStatsDelegate == null)) {
                this.onBeginGetSiteStatsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetSiteStats);
            }
            if ((this.onEndGetSiteStatsDelegate == null)) {
                this.onEndGetSiteStatsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetSiteStats);
            }
            if ((this.onGetSiteStatsCompletedDelegate == null)) {
                this.onGetSiteStatsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSiteStatsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSiteStatsDelegate, new object[] {
                        accessToken}, this.onEndGetSiteStatsDelegate, this.onGetSiteStatsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous server details request. It blocks until the channel returns the response or
        /// throws.
        /// </summary>
        public GetServerDetailsResponse GetServerDetails(string accessToken) {
            return base.Channel.GetServerDetails(accessToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServerDetails(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServerDetails(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a BeginGetServerDetails call and hands back its response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetServerDetailsResponse EndGetServerDetails(System.IAsyncResult result) {
            return base.Channel.EndGetServerDetails(result);
        }
        
        /// <summary>
        /// Token unpacked from slot 0, in step with the single-element array built in
        /// GetServerDetailsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetServerDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetServerDetails(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// The one-element result array lets InvokeAsync treat every operation alike, whatever its
        /// response type.
        /// </summary>
        private object[] OnEndGetServerDetails(System.IAsyncResult result) {
            GetServerDetailsResponse retVal = this.EndGetServerDetails(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the server details outcome to subscribers on the captured context. Without
        /// subscribers the result is discarded.
        /// </summary>
        private void OnGetServerDetailsCompleted(object state) {
            if ((this.GetServerDetailsCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServerDetailsCompleted(this, new GetServerDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServerDetailsAsync(string accessToken) {
            this.GetServerDetailsAsync(accessToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching as the other operations, using the server-details fields,
        /// followed by a non-blocking InvokeAsync.
        /// </summary>
        public void GetServerDetailsAsync(string accessToken, object userState) {
            if ((this.onBeginGetServerDetailsDelegate == null)) {
                this.onBeginGetServerDetailsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetServerDetails);
            }
            if ((this.onEndGetServerDetailsDelegate == null)) {
                this.onEndGetServerDetailsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetServerDetails);
            }
            if ((this.onGetServerDetailsCompletedDelegate == null)) {
                this.onGetServerDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServerDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginGetServerDetailsDelegate, new object[] {
                        accessToken}, this.onEndGetServerDetailsDelegate, this.onGetServerDetailsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous status message request. Its response type is GetStatusMessageResponse, which
        /// the Begin/End pair and the async path return as well.
        /// </summary>
        public GetStatusMessageResponse GetStatusMessages(string accessToken) {
            return base.Channel.GetStatusMessages(accessToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetStatusMessages(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStatusMessages(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous status message call and returns the same response type as the
        /// synchronous method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetStatusMessageResponse EndGetStatusMessages(System.IAsyncResult result) {
            return base.Channel.EndGetStatusMessages(result);
        }
        
        /// <summary>
        /// Slot 0 holds the token that GetStatusMessagesAsync packed. No other elements are
        /// expected.
        /// </summary>
        private System.IAsyncResult OnBeginGetStatusMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetStatusMessages(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the status message response so the completed callback can pass it into
        /// GetStatusMessagesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetStatusMessages(System.IAsyncResult result) {
            GetStatusMessageResponse retVal = this.EndGetStatusMessages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Subscribers to GetStatusMessagesCompleted get the response, error, cancellation flag and
        /// user state of one finished call.
        /// </summary>
        private void OnGetStatusMessagesCompleted(object state) {
            if ((this.GetStatusMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetStatusMessagesCompleted(this, new GetStatusMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetStatusMessagesAsync(string accessToken) {
            this.GetStatusMessagesAsync(accessToken, null);
        }
        
        /// <summary>
        /// Builds the three status-message delegates on first use and reuses them. Each call sends
        /// its own token and user state through InvokeAsync.
        /// </summary>
        public void GetStatusMessagesAsync(string accessToken, object userState) {
            if ((this.onBeginGetStatusMessagesDelegate == null)) {
                this.onBeginGetStatusMessagesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetStatusMessages);
            }
            if ((this.onEndGetStatusMessagesDelegate == null)) {
                this.onEndGetStatusMessagesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetStatusMessages);
            }
            if ((this.onGetStatusMessagesCompletedDelegate == null)) {
                this.onGetStatusMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStatusMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetStatusMessagesDelegate, new object[] {
                        accessToken}, this.onEndGetStatusMessagesDelegate, this.onGetStatusMessagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous image lookup for one geocache. It sends both the token and the cache code
        /// over the channel in this order.
        /// </summary>
        public GetImagesForGeocacheResponse GetImagesForGeocache(string accessToken, string cacheCode) {
            return base.Channel.GetImagesForGeocache(accessToken, cacheCode);
        }
        
        /// <summary>
        /// Begins the image lookup. The cache code travels alongside the token, and
        /// EndGetImagesForGeocache collects the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetImagesForGeocache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetImagesForGeocache(accessToken, cacheCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetImagesForGeocacheResponse EndGetImagesForGeocache(System.IAsyncResult result) {
            return base.Channel.EndGetImagesForGeocache(result);
        }
        
        /// <summary>
        /// The two string slots are told apart only by position: slot 0 is the token and slot 1 is
        /// the cache code. For example, { "tok", "abc" } yields accessToken "tok" and cacheCode
        /// "abc". A swapped packing order would compile and fail only at the service.
        /// </summary>
        private System.IAsyncResult OnBeginGetImagesForGeocache(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            return this.BeginGetImagesForGeocache(accessToken, cacheCode, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the image response as the one element of the result array. The event args read
        /// it from there.
        /// </summary>
        private object[] OnEndGetImagesForGeocache(System.IAsyncResult result) {
            GetImagesForGeocacheResponse retVal = this.EndGetImagesForGeocache(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetImagesForGeocacheCompleted with typed args when the asynchronous image lookup
        /// finishes, provided there is a subscriber.
        /// </summary>
        private void OnGetImagesForGeocacheCompleted(object state) {
            if ((this.GetImagesForGeocacheCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetImagesForGeocacheCompleted(this, new GetImagesForGeocacheCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the three-argument overload with a null user state, so handlers cannot match
        /// concurrent image lookups by e.UserState.
        /// </summary>
        public void GetImagesForGeocacheAsync(string accessToken, string cacheCode) {
            this.GetImagesForGeocacheAsync(accessToken, cacheCode, null);
        }
    }
}
