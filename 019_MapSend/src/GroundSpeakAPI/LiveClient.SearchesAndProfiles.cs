namespace MapSend.GroundSpeakAPI {
    using System.Diagnostics;
    
    
    public partial class LiveClient : System.ServiceModel.ClientBase<ILive>, ILive {
        
        /// <summary>
        /// The three callbacks are built on first use and kept in fields, so later calls reuse them
        /// instead of allocating new delegates. InvokeAsync starts the call without blocking. It
        /// raises the completion through the synchronization context that is current here, so a
        /// call started on a UI thread gets its Completed event on that thread.
        /// </summary>
        public void GetUsersCacheCountsAsync(GetUsersCacheCountsRequest request, object userState) {
            if ((this.onBeginGetUsersCacheCountsDelegate == null)) {
                this.onBeginGetUsersCacheCountsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUsersCacheCounts);
            }
            if ((this.onEndGetUsersCacheCountsDelegate == null)) {
                this.onEndGetUsersCacheCountsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUsersCacheCounts);
            }
            if ((this.onGetUsersCacheCountsCompletedDelegate == null)) {
                this.onGetUsersCacheCountsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersCacheCountsCompleted);
            }
            // The request travels as the only element of this array. The OnBegin callbacks in this
            // class read it back from index 0.
            base.InvokeAsync(this.onBeginGetUsersCacheCountsDelegate, new object[] {
                        request}, this.onEndGetUsersCacheCountsDelegate, this.onGetUsersCacheCountsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. A service fault or transport error
        /// is thrown from this call. base.Channel creates the channel on first use.
        /// </summary>
        public GetTrackableResponse GetUsersTrackables(GetTrackablesByUserRequest request) {
            return base.Channel.GetUsersTrackables(request);
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced hides this from IntelliSense unless advanced members are
        /// shown. It still behaves as a public member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsersTrackables(GetTrackablesByUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsersTrackables(request, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by BeginGetUsersTrackables. Errors from the
        /// remote call surface here, not in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetTrackableResponse EndGetUsersTrackables(System.IAsyncResult result) {
            return base.Channel.EndGetUsersTrackables(result);
        }
        
        /// <summary>
        /// Adapter for InvokeAsync, which carries arguments as object[]. The cast throws
        /// InvalidCastException if index 0 is not a GetTrackablesByUserRequest.
        /// GetUsersTrackablesAsync always puts exactly that there.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersTrackables(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetTrackablesByUserRequest inValue0 = ((GetTrackablesByUserRequest)(inValues[0]));
            return this.BeginGetUsersTrackables(inValue0, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply in a one-element array because InvokeAsync hands results back as
        /// object[]. LiveCompletedEventArgs.Result reads index 0, so these two must agree on the
        /// position.
        /// </summary>
        private object[] OnEndGetUsersTrackables(System.IAsyncResult result) {
            GetTrackableResponse retVal = this.EndGetUsersTrackables(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// state is the InvokeAsyncCompletedEventArgs that InvokeAsync posts back. With no handler
        /// attached, the reply and any error are dropped without notice. Subscribe before starting
        /// the call.
        /// </summary>
        private void OnGetUsersTrackablesCompleted(object state) {
            if ((this.GetUsersTrackablesCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersTrackablesCompleted(this, new GetUsersTrackablesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState. Handlers then cannot use UserState to tell overlapping calls
        /// apart.
        /// </summary>
        public void GetUsersTrackablesAsync(GetTrackablesByUserRequest request) {
            this.GetUsersTrackablesAsync(request, null);
        }
        
        /// <summary>
        /// Follows the same pattern as GetUsersCacheCountsAsync. The delegate fields are filled
        /// once, and the completion arrives through the synchronization context captured when this
        /// runs.
        /// </summary>
        public void GetUsersTrackablesAsync(GetTrackablesByUserRequest request, object userState) {
            if ((this.onBeginGetUsersTrackablesDelegate == null)) {
                this.onBeginGetUsersTrackablesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUsersTrackables);
            }
            if ((this.onEndGetUsersTrackablesDelegate == null)) {
                this.onEndGetUsersTrackablesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUsersTrackables);
            }
            if ((this.onGetUsersTrackablesCompletedDelegate == null)) {
                this.onGetUsersTrackablesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersTrackablesCompleted);
            }
            base.InvokeAsync(this.onBeginGetUsersTrackablesDelegate, new object[] {
                        request}, this.onEndGetUsersTrackablesDelegate, this.onGetUsersTrackablesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call. It returns the same GetTrackableResponse type as GetUsersTrackables, but
        /// takes a by-owner request.
        /// </summary>
        public GetTrackableResponse GetOwnedTrackables(GetTrackablesByOwnerRequest request) {
            return base.Channel.GetOwnedTrackables(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOwnedTrackables(GetTrackablesByOwnerRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOwnedTrackables(request, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with an IAsyncResult from BeginGetOwnedTrackables. Errors from the call are
        /// thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetTrackableResponse EndGetOwnedTrackables(System.IAsyncResult result) {
            return base.Channel.EndGetOwnedTrackables(result);
        }
        
        /// <summary>
        /// The cast assumes the element that GetOwnedTrackablesAsync placed at index 0. Any other
        /// type throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetOwnedTrackables(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetTrackablesByOwnerRequest inValue0 = ((GetTrackablesByOwnerRequest)(inValues[0]));
            return this.BeginGetOwnedTrackables(inValue0, callback, asyncState);
        }
        
        /// <summary>
        /// One-element array, because GetOwnedTrackablesCompletedEventArgs.Result reads index 0.
        /// </summary>
        private object[] OnEndGetOwnedTrackables(System.IAsyncResult result) {
            GetTrackableResponse retVal = this.EndGetOwnedTrackables(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the context captured by GetOwnedTrackablesAsync. Without a subscriber, the reply
        /// is discarded.
        /// </summary>
        private void OnGetOwnedTrackablesCompleted(object state) {
            if ((this.GetOwnedTrackablesCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOwnedTrackablesCompleted(this, new GetOwnedTrackablesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOwnedTrackablesAsync(GetTrackablesByOwnerRequest request) {
            this.GetOwnedTrackablesAsync(request, null);
        }
        
        /// <summary>
        /// The lazy delegate setup is shared by every call on this client instance. After the first
        /// call, only InvokeAsync runs.
        /// </summary>
        public void GetOwnedTrackablesAsync(GetTrackablesByOwnerRequest request, object userState) {
            if ((this.onBeginGetOwnedTrackablesDelegate == null)) {
                this.onBeginGetOwnedTrackablesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetOwnedTrackables);
            }
            if ((this.onEndGetOwnedTrackablesDelegate == null)) {
                this.onEndGetOwnedTrackablesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetOwnedTrackables);
            }
            if ((this.onGetOwnedTrackablesCompletedDelegate == null)) {
                this.onGetOwnedTrackablesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOwnedTrackablesCompleted);
            }
            base.InvokeAsync(this.onBeginGetOwnedTrackablesDelegate, new object[] {
                        request}, this.onEndGetOwnedTrackablesDelegate, this.onGetOwnedTrackablesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call; a service fault is thrown from here.
        /// </summary>
        public GetUserGalleryResponse GetUserGallery(GetUserGalleryRequest request) {
            return base.Channel.GetUserGallery(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserGallery(GetUserGalleryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserGallery(request, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with an IAsyncResult from BeginGetUserGallery.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetUserGalleryResponse EndGetUserGallery(System.IAsyncResult result) {
            return base.Channel.EndGetUserGallery(result);
        }
        
        /// <summary>
        /// Unpacks the request that GetUserGalleryAsync wrapped at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserGallery(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetUserGalleryRequest inValue0 = ((GetUserGalleryRequest)(inValues[0]));
            return this.BeginGetUserGallery(inValue0, callback, asyncState);
        }
        
        /// <summary>
        /// The position must stay at index 0 to match LiveCompletedEventArgs.Result.
        /// </summary>
        private object[] OnEndGetUserGallery(System.IAsyncResult result) {
            GetUserGalleryResponse retVal = this.EndGetUserGallery(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The reply and any error reach callers only through GetUserGalleryCompleted. Nothing else
        /// receives them.
        /// </summary>
        private void OnGetUserGalleryCompleted(object state) {
            if ((this.GetUserGalleryCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserGalleryCompleted(this, new GetUserGalleryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserGalleryAsync(GetUserGalleryRequest request) {
            this.GetUserGalleryAsync(request, null);
        }
        
        /// <summary>
        /// Same three-delegate setup as the other Async methods. Completion is posted to the
        /// caller's synchronization context.
        /// </summary>
        public void GetUserGalleryAsync(GetUserGalleryRequest request, object userState) {
            if ((this.onBeginGetUserGalleryDelegate == null)) {
                this.onBeginGetUserGalleryDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUserGallery);
            }
            if ((this.onEndGetUserGalleryDelegate == null)) {
                this.onEndGetUserGalleryDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUserGallery);
            }
            if ((this.onGetUserGalleryCompletedDelegate == null)) {
                this.onGetUserGalleryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserGalleryCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserGalleryDelegate, new object[] {
                        request}, this.onEndGetUserGalleryDelegate, this.onGetUserGalleryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns SaveUserWaypointResponse. An exception here does not show
        /// whether the service applied the save.
        /// </summary>
        public SaveUserWaypointResponse SaveUserWaypoint(SaveUserWaypointRequest request) {
            return base.Channel.SaveUserWaypoint(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveUserWaypoint(SaveUserWaypointRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveUserWaypoint(request, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with an IAsyncResult from BeginSaveUserWaypoint. Service errors are thrown
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SaveUserWaypointResponse EndSaveUserWaypoint(System.IAsyncResult result) {
            return base.Channel.EndSaveUserWaypoint(result);
        }
        
        /// <summary>
        /// Expects the SaveUserWaypointRequest that SaveUserWaypointAsync placed at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginSaveUserWaypoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SaveUserWaypointRequest inValue0 = ((SaveUserWaypointRequest)(inValues[0]));
            return this.BeginSaveUserWaypoint(inValue0, callback, asyncState);
        }
        
        private object[] OnEndSaveUserWaypoint(System.IAsyncResult result) {
            SaveUserWaypointResponse retVal = this.EndSaveUserWaypoint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no SaveUserWaypointCompleted subscriber, a failed save goes unreported.
        /// </summary>
        private void OnSaveUserWaypointCompleted(object state) {
            if ((this.SaveUserWaypointCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveUserWaypointCompleted(this, new SaveUserWaypointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveUserWaypointAsync(SaveUserWaypointRequest request) {
            this.SaveUserWaypointAsync(request, null);
        }
        
        /// <summary>
        /// The delegates are created once per client and reused. Each call still starts its own
        /// request.
        /// </summary>
        public void SaveUserWaypointAsync(SaveUserWaypointRequest request, object userState) {
            if ((this.onBeginSaveUserWaypointDelegate == null)) {
                this.onBeginSaveUserWaypointDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginSaveUserWaypoint);
            }
            if ((this.onEndSaveUserWaypointDelegate == null)) {
                this.onEndSaveUserWaypointDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndSaveUserWaypoint);
            }
            if ((this.onSaveUserWaypointCompletedDelegate == null)) {
                this.onSaveUserWaypointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveUserWaypointCompleted);
            }
            base.InvokeAsync(this.onBeginSaveUserWaypointDelegate, new object[] {
                        request}, this.onEndSaveUserWaypointDelegate, this.onSaveUserWaypointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call returning the user's logs as GetGeocacheLogResponse.
        /// </summary>
        public GetGeocacheLogResponse GetUsersGeocacheLogs(GetUsersGeocacheLogsRequest request) {
            return base.Channel.GetUsersGeocacheLogs(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsersGeocacheLogs(GetUsersGeocacheLogsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsersGeocacheLogs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetGeocacheLogResponse EndGetUsersGeocacheLogs(System.IAsyncResult result) {
            return base.Channel.EndGetUsersGeocacheLogs(result);
        }
        
        /// <summary>
        /// Expects the GetUsersGeocacheLogsRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersGeocacheLogs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetUsersGeocacheLogsRequest inValue0 = ((GetUsersGeocacheLogsRequest)(inValues[0]));
            return this.BeginGetUsersGeocacheLogs(inValue0, callback, asyncState);
        }
        
        private object[] OnEndGetUsersGeocacheLogs(System.IAsyncResult result) {
            GetGeocacheLogResponse retVal = this.EndGetUsersGeocacheLogs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a handler, the logs and any error are dropped.
        /// </summary>
        private void OnGetUsersGeocacheLogsCompleted(object state) {
            if ((this.GetUsersGeocacheLogsCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersGeocacheLogsCompleted(this, new GetUsersGeocacheLogsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUsersGeocacheLogsAsync(GetUsersGeocacheLogsRequest request) {
            this.GetUsersGeocacheLogsAsync(request, null);
        }
        
        /// <summary>
        /// Three delegates are built lazily, then the request goes out through InvokeAsync.
        /// </summary>
        public void GetUsersGeocacheLogsAsync(GetUsersGeocacheLogsRequest request, object userState) {
            if ((this.onBeginGetUsersGeocacheLogsDelegate == null)) {
                this.onBeginGetUsersGeocacheLogsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUsersGeocacheLogs);
            }
            if ((this.onEndGetUsersGeocacheLogsDelegate == null)) {
                this.onEndGetUsersGeocacheLogsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUsersGeocacheLogs);
            }
            if ((this.onGetUsersGeocacheLogsCompletedDelegate == null)) {
                this.onGetUsersGeocacheLogsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersGeocacheLogsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUsersGeocacheLogsDelegate, new object[] {
                        request}, this.onEndGetUsersGeocacheLogsDelegate, this.onGetUsersGeocacheLogsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call returning GetGeocacheDataResponse, the same type as SearchForGeocaches.
        /// </summary>
        public GetGeocacheDataResponse GetMoreGeocaches(GetMoreGeocachesRequest request) {
            return base.Channel.GetMoreGeocaches(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMoreGeocaches(GetMoreGeocachesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMoreGeocaches(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetGeocacheDataResponse EndGetMoreGeocaches(System.IAsyncResult result) {
            return base.Channel.EndGetMoreGeocaches(result);
        }
        
        /// <summary>
        /// Expects the GetMoreGeocachesRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetMoreGeocaches(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetMoreGeocachesRequest inValue0 = ((GetMoreGeocachesRequest)(inValues[0]));
            return this.BeginGetMoreGeocaches(inValue0, callback, asyncState);
        }
        
        private object[] OnEndGetMoreGeocaches(System.IAsyncResult result) {
            GetGeocacheDataResponse retVal = this.EndGetMoreGeocaches(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the context captured by GetMoreGeocachesAsync. Without a handler, the reply is
        /// dropped.
        /// </summary>
        private void OnGetMoreGeocachesCompleted(object state) {
            if ((this.GetMoreGeocachesCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMoreGeocachesCompleted(this, new GetMoreGeocachesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMoreGeocachesAsync(GetMoreGeocachesRequest request) {
            this.GetMoreGeocachesAsync(request, null);
        }
        
        /// <summary>
        /// Same lazy setup. Overlapping calls share these delegates and are told apart only by
        /// userState.
        /// </summary>
        public void GetMoreGeocachesAsync(GetMoreGeocachesRequest request, object userState) {
            if ((this.onBeginGetMoreGeocachesDelegate == null)) {
                this.onBeginGetMoreGeocachesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetMoreGeocaches);
            }
            if ((this.onEndGetMoreGeocachesDelegate == null)) {
                this.onEndGetMoreGeocachesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetMoreGeocaches);
            }
            if ((this.onGetMoreGeocachesCompletedDelegate == null)) {
                this.onGetMoreGeocachesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMoreGeocachesCompleted);
            }
            base.InvokeAsync(this.onBeginGetMoreGeocachesDelegate, new object[] {
                        request}, this.onEndGetMoreGeocachesDelegate, this.onGetMoreGeocachesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking search returning GetGeocacheDataResponse.
        /// </summary>
        public GetGeocacheDataResponse SearchForGeocaches(SearchForGeocachesRequest request) {
            return base.Channel.SearchForGeocaches(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchForGeocaches(SearchForGeocachesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchForGeocaches(request, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with an IAsyncResult from BeginSearchForGeocaches. Errors from the search are
        /// thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetGeocacheDataResponse EndSearchForGeocaches(System.IAsyncResult result) {
            return base.Channel.EndSearchForGeocaches(result);
        }
        
        /// <summary>
        /// Expects the SearchForGeocachesRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginSearchForGeocaches(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SearchForGeocachesRequest inValue0 = ((SearchForGeocachesRequest)(inValues[0]));
            return this.BeginSearchForGeocaches(inValue0, callback, asyncState);
        }
        
        private object[] OnEndSearchForGeocaches(System.IAsyncResult result) {
            GetGeocacheDataResponse retVal = this.EndSearchForGeocaches(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a SearchForGeocachesCompleted handler, results and errors are discarded.
        /// </summary>
        private void OnSearchForGeocachesCompleted(object state) {
            if ((this.SearchForGeocachesCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchForGeocachesCompleted(this, new SearchForGeocachesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchForGeocachesAsync(SearchForGeocachesRequest request) {
            this.SearchForGeocachesAsync(request, null);
        }
        
        /// <summary>
        /// Delegates are built on first use. Completion runs on the synchronization context current
        /// at this call.
        /// </summary>
        public void SearchForGeocachesAsync(SearchForGeocachesRequest request, object userState) {
            if ((this.onBeginSearchForGeocachesDelegate == null)) {
                this.onBeginSearchForGeocachesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginSearchForGeocaches);
            }
            if ((this.onEndSearchForGeocachesDelegate == null)) {
                this.onEndSearchForGeocachesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndSearchForGeocaches);
            }
            if ((this.onSearchForGeocachesCompletedDelegate == null)) {
                this.onSearchForGeocachesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchForGeocachesCompleted);
            }
            base.InvokeAsync(this.onBeginSearchForGeocachesDelegate, new object[] {
                        request}, this.onEndSearchForGeocachesDelegate, this.onSearchForGeocachesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call. It returns GetUserProfileResponse, the same type as GetYourUserProfile.
        /// </summary>
        public GetUserProfileResponse GetAnotherUsersProfile(GetAnotherUsersProfileRequest request) {
            return base.Channel.GetAnotherUsersProfile(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAnotherUsersProfile(GetAnotherUsersProfileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnotherUsersProfile(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetUserProfileResponse EndGetAnotherUsersProfile(System.IAsyncResult result) {
            return base.Channel.EndGetAnotherUsersProfile(result);
        }
        
        /// <summary>
        /// Expects the GetAnotherUsersProfileRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetAnotherUsersProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAnotherUsersProfileRequest inValue0 = ((GetAnotherUsersProfileRequest)(inValues[0]));
            return this.BeginGetAnotherUsersProfile(inValue0, callback, asyncState);
        }
        
        private object[] OnEndGetAnotherUsersProfile(System.IAsyncResult result) {
            GetUserProfileResponse retVal = this.EndGetAnotherUsersProfile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a handler, the profile and any error are dropped.
        /// </summary>
        private void OnGetAnotherUsersProfileCompleted(object state) {
            if ((this.GetAnotherUsersProfileCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAnotherUsersProfileCompleted(this, new GetAnotherUsersProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAnotherUsersProfileAsync(GetAnotherUsersProfileRequest request) {
            this.GetAnotherUsersProfileAsync(request, null);
        }
        
        public void GetAnotherUsersProfileAsync(GetAnotherUsersProfileRequest request, object userState) {
            if ((this.onBeginGetAnotherUsersProfileDelegate == null)) {
                this.onBeginGetAnotherUsersProfileDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetAnotherUsersProfile);
            }
            if ((this.onEndGetAnotherUsersProfileDelegate == null)) {
                this.onEndGetAnotherUsersProfileDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetAnotherUsersProfile);
            }
            if ((this.onGetAnotherUsersProfileCompletedDelegate == null)) {
                this.onGetAnotherUsersProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAnotherUsersProfileCompleted);
            }
            base.InvokeAsync(this.onBeginGetAnotherUsersProfileDelegate, new object[] {
                        request}, this.onEndGetAnotherUsersProfileDelegate, this.onGetAnotherUsersProfileCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call returning CreateFieldNoteAndPublishResponse. A thrown exception does not
        /// show whether the service already created the note.
        /// </summary>
        public CreateFieldNoteAndPublishResponse CreateFieldNoteAndPublish(CreateFieldNoteAndPublishRequest request) {
            return base.Channel.CreateFieldNoteAndPublish(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateFieldNoteAndPublish(CreateFieldNoteAndPublishRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateFieldNoteAndPublish(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateFieldNoteAndPublishResponse EndCreateFieldNoteAndPublish(System.IAsyncResult result) {
            return base.Channel.EndCreateFieldNoteAndPublish(result);
        }
        
        /// <summary>
        /// Expects the CreateFieldNoteAndPublishRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginCreateFieldNoteAndPublish(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CreateFieldNoteAndPublishRequest inValue0 = ((CreateFieldNoteAndPublishRequest)(inValues[0]));
            return this.BeginCreateFieldNoteAndPublish(inValue0, callback, asyncState);
        }
        
        private object[] OnEndCreateFieldNoteAndPublish(System.IAsyncResult result) {
            CreateFieldNoteAndPublishResponse retVal = this.EndCreateFieldNoteAndPublish(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// A failure reaches callers only through this event. With no subscriber, it is lost.
        /// </summary>
        private void OnCreateFieldNoteAndPublishCompleted(object state) {
            if ((this.CreateFieldNoteAndPublishCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateFieldNoteAndPublishCompleted(this, new CreateFieldNoteAndPublishCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateFieldNoteAndPublishAsync(CreateFieldNoteAndPublishRequest request) {
            this.CreateFieldNoteAndPublishAsync(request, null);
        }
        
        public void CreateFieldNoteAndPublishAsync(CreateFieldNoteAndPublishRequest request, object userState) {
            if ((this.onBeginCreateFieldNoteAndPublishDelegate == null)) {
                this.onBeginCreateFieldNoteAndPublishDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginCreateFieldNoteAndPublish);
            }
            if ((this.onEndCreateFieldNoteAndPublishDelegate == null)) {
                this.onEndCreateFieldNoteAndPublishDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndCreateFieldNoteAndPublish);
            }
            if ((this.onCreateFieldNoteAndPublishCompletedDelegate == null)) {
                this.onCreateFieldNoteAndPublishCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateFieldNoteAndPublishCompleted);
            }
            base.InvokeAsync(this.onBeginCreateFieldNoteAndPublishDelegate, new object[] {
                        request}, this.onEndCreateFieldNoteAndPublishDelegate, this.onCreateFieldNoteAndPublishCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking search returning SouvenirResponse.
        /// </summary>
        public SouvenirResponse SearchForSouvenirsByPublicGuid(SearchForSouvenirsByPublicGuidRequest request) {
            return base.Channel.SearchForSouvenirsByPublicGuid(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchForSouvenirsByPublicGuid(SearchForSouvenirsByPublicGuidRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchForSouvenirsByPublicGuid(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SouvenirResponse EndSearchForSouvenirsByPublicGuid(System.IAsyncResult result) {
            return base.Channel.EndSearchForSouvenirsByPublicGuid(result);
        }
        
        /// <summary>
        /// Expects the SearchForSouvenirsByPublicGuidRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginSearchForSouvenirsByPublicGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SearchForSouvenirsByPublicGuidRequest inValue0 = ((SearchForSouvenirsByPublicGuidRequest)(inValues[0]));
            return this.BeginSearchForSouvenirsByPublicGuid(inValue0, callback, asyncState);
        }
        
        private object[] OnEndSearchForSouvenirsByPublicGuid(System.IAsyncResult result) {
            SouvenirResponse retVal = this.EndSearchForSouvenirsByPublicGuid(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a handler, the souvenirs and any error are dropped.
        /// </summary>
        private void OnSearchForSouvenirsByPublicGuidCompleted(object state) {
            if ((this.SearchForSouvenirsByPublicGuidCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchForSouvenirsByPublicGuidCompleted(this, new SearchForSouvenirsByPublicGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchForSouvenirsByPublicGuidAsync(SearchForSouvenirsByPublicGuidRequest request) {
            this.SearchForSouvenirsByPublicGuidAsync(request, null);
        }
        
        public void SearchForSouvenirsByPublicGuidAsync(SearchForSouvenirsByPublicGuidRequest request, object userState) {
            if ((this.onBeginSearchForSouvenirsByPublicGuidDelegate == null)) {
                this.onBeginSearchForSouvenirsByPublicGuidDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginSearchForSouvenirsByPublicGuid);
            }
            if ((this.onEndSearchForSouvenirsByPublicGuidDelegate == null)) {
                this.onEndSearchForSouvenirsByPublicGuidDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndSearchForSouvenirsByPublicGuid);
            }
            if ((this.onSearchForSouvenirsByPublicGuidCompletedDelegate == null)) {
                this.onSearchForSouvenirsByPublicGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchForSouvenirsByPublicGuidCompleted);
            }
            base.InvokeAsync(this.onBeginSearchForSouvenirsByPublicGuidDelegate, new object[] {
                        request}, this.onEndSearchForSouvenirsByPublicGuidDelegate, this.onSearchForSouvenirsByPublicGuidCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call returning StatusResponse. Service faults are thrown from here.
        /// </summary>
        public StatusResponse UpdateCacheNote(UpdateCacheNoteRequest request) {
            return base.Channel.UpdateCacheNote(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCacheNote(UpdateCacheNoteRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCacheNote(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StatusResponse EndUpdateCacheNote(System.IAsyncResult result) {
            return base.Channel.EndUpdateCacheNote(result);
        }
        
        /// <summary>
        /// Expects the UpdateCacheNoteRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateCacheNote(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UpdateCacheNoteRequest inValue0 = ((UpdateCacheNoteRequest)(inValues[0]));
            return this.BeginUpdateCacheNote(inValue0, callback, asyncState);
        }
        
        /// <summary>
        /// Index 0 must match UpdateCacheNoteCompletedEventArgs.Result.
        /// </summary>
        private object[] OnEndUpdateCacheNote(System.IAsyncResult result) {
            StatusResponse retVal = this.EndUpdateCacheNote(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without an UpdateCacheNoteCompleted subscriber, a failed update goes unreported.
        /// </summary>
        private void OnUpdateCacheNoteCompleted(object state) {
            if ((this.UpdateCacheNoteCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCacheNoteCompleted(this, new UpdateCacheNoteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Shorthand for the two-argument overload with a null userState.
        /// </summary>
        public void UpdateCacheNoteAsync(UpdateCacheNoteRequest request) {
            this.UpdateCacheNoteAsync(request, null);
        }
    }
}
