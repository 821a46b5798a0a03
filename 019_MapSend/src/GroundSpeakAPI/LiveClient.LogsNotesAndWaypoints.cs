/*
 * Exposes remote service operations for trackables, attribute types, user credentials, cache
 * notes, geocache and trackable logs, user waypoints, tile lookups and favorite points through a
 * client proxy that hands every call to the channel of its ClientBase. Most operations here come
 * in three forms: a blocking call that returns the response, a Begin/End pair in the IAsyncResult
 * pattern, and an event-based Async method. The event-based path runs through private helpers. The
 * Async method packs its arguments into an object array and passes three cached delegates to
 * InvokeAsync. InvokeAsync calls the OnBegin helper to unpack the array and start the Begin call,
 * the OnEnd helper to finish the call and wrap the response, and the OnCompleted helper to raise
 * the matching Completed event. The delegate fields, each created on first use, are the state
 * these methods share.
 */
namespace MapSend.GroundSpeakAPI {
    public partial class LiveClient : System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>, MapSend.GroundSpeakAPI.ILive {
        /// <summary>
        /// Starts the trackables-in-cache request without blocking, so the outcome arrives through
        /// the completion callback and not as a return value. The five arguments are packed in the
        /// order access token, cache code, start index, page size and log count. The begin handler
        /// reads them back by position, so this order and its casts have to change together.
        /// </summary>
        public void GetTrackablesInCacheAsync(string accessToken, string cacheCode, int startIndex, int maxPerPage, int trackableLogCount, object userState) {
            // Each of the three delegate fields is built on the first call and reused by later
            // calls. Calling the method repeatedly therefore does not allocate fresh delegates for
            // the same operation.
            if ((this.onBeginGetTrackablesInCacheDelegate == null)) {
                this.onBeginGetTrackablesInCacheDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetTrackablesInCache);
            }
            if ((this.onEndGetTrackablesInCacheDelegate == null)) {
                this.onEndGetTrackablesInCacheDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetTrackablesInCache);
            }
            if ((this.onGetTrackablesInCacheCompletedDelegate == null)) {
                this.onGetTrackablesInCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrackablesInCacheCompleted);
            }
            // InvokeAsync calls the begin delegate with the array, calls the end delegate once the
            // call finishes, and then runs the SendOrPostCallback with the completion data. That
            // callback is posted through the synchronization context captured when the call
            // started, so a UI-thread caller gets its event back on that thread.
            base.InvokeAsync(this.onBeginGetTrackablesInCacheDelegate, new object[] {
                        accessToken,
                        cacheCode,
                        startIndex,
                        maxPerPage,
                        trackableLogCount}, this.onEndGetTrackablesInCacheDelegate, this.onGetTrackablesInCacheCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service answers and returns its response. No try or catch is present,
        /// so any communication or fault exception from the channel reaches the caller unchanged.
        /// </summary>
        public GetTrackableTravelResponse GetTrackableTravelList(string accessToken, string tbCode) {
            return base.Channel.GetTrackableTravelList(accessToken, tbCode);
        }
        
        /// <summary>
        /// The Advanced editor-browsable flag hides this Begin method from ordinary IntelliSense
        /// listings without changing what it does. It starts the call on the channel and returns at
        /// once. The callback fires when the reply is ready, and asyncState travels with the
        /// returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrackableTravelList(string accessToken, string tbCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrackableTravelList(accessToken, tbCode, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. Under the
        /// IAsyncResult pattern this blocks if the call has not finished yet, and it rethrows any
        /// error the call produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetTrackableTravelResponse EndGetTrackableTravelList(System.IAsyncResult result) {
            return base.Channel.EndGetTrackableTravelList(result);
        }
        
        /// <summary>
        /// Reads back the array built by GetTrackableTravelListAsync, where index 0 is the access
        /// token and index 1 is the trackable code. A reordering on either side would make these
        /// casts hand the wrong strings to the service.
        /// </summary>
        private System.IAsyncResult OnBeginGetTrackableTravelList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string tbCode = ((string)(inValues[1]));
            return this.BeginGetTrackableTravelList(accessToken, tbCode, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single response in a one-element array. InvokeAsync carries this array forward
        /// as the Results of the completion data, from which the event-args object is built.
        /// </summary>
        private object[] OnEndGetTrackableTravelList(System.IAsyncResult result) {
            GetTrackableTravelResponse retVal = this.EndGetTrackableTravelList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs after the call finishes, through the posted callback. If no handler is attached to
        /// GetTrackableTravelListCompleted, the response and any error are dropped without notice.
        /// </summary>
        private void OnGetTrackableTravelListCompleted(object state) {
            if ((this.GetTrackableTravelListCompleted != null)) {
                // The state handed over by InvokeAsync is its completion-args object, which
                // carries the results array, the error, the cancelled flag and the caller's user
                // state. All four are copied into the typed event args.
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrackableTravelListCompleted(this, new GetTrackableTravelListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This overload passes null as user state. Handlers of the completed event then cannot use
        /// it to tell apart several calls that overlap.
        /// </summary>
        public void GetTrackableTravelListAsync(string accessToken, string tbCode) {
            this.GetTrackableTravelListAsync(accessToken, tbCode, null);
        }
        
        /// <summary>
        /// Only the token and trackable code are sent, so the array holds two elements. Index 0 is
        /// the token and index 1 is the code, matching the unpacking in
        /// OnBeginGetTrackableTravelList.
        /// </summary>
        public void GetTrackableTravelListAsync(string accessToken, string tbCode, object userState) {
            if ((this.onBeginGetTrackableTravelListDelegate == null)) {
                this.onBeginGetTrackableTravelListDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetTrackableTravelList);
            }
            if ((this.onEndGetTrackableTravelListDelegate == null)) {
                this.onEndGetTrackableTravelListDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetTrackableTravelList);
            }
            if ((this.onGetTrackableTravelListCompletedDelegate == null)) {
                this.onGetTrackableTravelListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrackableTravelListCompleted);
            }
            // The userState given here comes back unchanged in the completed event args. That lets
            // a caller match each event to the request that started it.
            base.InvokeAsync(this.onBeginGetTrackableTravelListDelegate, new object[] {
                        accessToken,
                        tbCode}, this.onEndGetTrackableTravelListDelegate, this.onGetTrackableTravelListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends only the access token, with no other filter. The proxy itself passes it through
        /// unchecked, so a null or expired token is dealt with by the service or the channel.
        /// </summary>
        public GetAttributeTypesDataResponse GetAttributeTypesData(string accessToken) {
            return base.Channel.GetAttributeTypesData(accessToken);
        }
        
        /// <summary>
        /// Starts the attribute-types call on the channel and returns immediately. The matching End
        /// call must later receive the returned IAsyncResult to collect the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAttributeTypesData(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAttributeTypesData(accessToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetAttributeTypesDataResponse EndGetAttributeTypesData(System.IAsyncResult result) {
            return base.Channel.EndGetAttributeTypesData(result);
        }
        
        /// <summary>
        /// Index 0 of the array is the only element the Async method packs for this operation,
        /// namely the access token.
        /// </summary>
        private System.IAsyncResult OnBeginGetAttributeTypesData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetAttributeTypesData(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response boxed in a one-element array. The completed event args are built
        /// from this array, so its length and position must stay as they are.
        /// </summary>
        private object[] OnEndGetAttributeTypesData(System.IAsyncResult result) {
            GetAttributeTypesDataResponse retVal = this.EndGetAttributeTypesData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAttributeTypesDataCompleted only when at least one handler is attached.
        /// Otherwise the response and any error reported for the call are discarded.
        /// </summary>
        private void OnGetAttributeTypesDataCompleted(object state) {
            if ((this.GetAttributeTypesDataCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAttributeTypesDataCompleted(this, new GetAttributeTypesDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null user state, so completed events from overlapping calls carry nothing
        /// that tells them apart.
        /// </summary>
        public void GetAttributeTypesDataAsync(string accessToken) {
            this.GetAttributeTypesDataAsync(accessToken, null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate caching as the other Async methods. Any later call reuses
        /// the three delegates created by the first one.
        /// </summary>
        public void GetAttributeTypesDataAsync(string accessToken, object userState) {
            if ((this.onBeginGetAttributeTypesDataDelegate == null)) {
                this.onBeginGetAttributeTypesDataDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetAttributeTypesData);
            }
            if ((this.onEndGetAttributeTypesDataDelegate == null)) {
                this.onEndGetAttributeTypesDataDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetAttributeTypesData);
            }
            if ((this.onGetAttributeTypesDataCompletedDelegate == null)) {
                this.onGetAttributeTypesDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAttributeTypesDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetAttributeTypesDataDelegate, new object[] {
                        accessToken}, this.onEndGetAttributeTypesDataDelegate, this.onGetAttributeTypesDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the consumer key, license Guid, username and password to the channel exactly as
        /// given. The proxy adds no processing of its own, so how the password travels depends on
        /// the binding in use.
        /// </summary>
        public GetUserCredentialsResponse GetUserCredentials(string consumerKey, System.Guid licenseGuid, string username, string password) {
            return base.Channel.GetUserCredentials(consumerKey, licenseGuid, username, password);
        }
        
        /// <summary>
        /// Starts the credentials call asynchronously with all four values. The matching End call
        /// yields the GetUserCredentialsResponse or rethrows the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserCredentials(string consumerKey, System.Guid licenseGuid, string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserCredentials(consumerKey, licenseGuid, username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetUserCredentialsResponse EndGetUserCredentials(System.IAsyncResult result) {
            return base.Channel.EndGetUserCredentials(result);
        }
        
        /// <summary>
        /// Unpacks four values by position: index 0 is the consumer key, 1 the license Guid, 2 the
        /// username and 3 the password. GetUserCredentialsAsync has to pack them in this same
        /// order.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserCredentials(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string consumerKey = ((string)(inValues[0]));
            // The Guid was boxed when packed, so this cast unboxes it. A null element here would
            // throw instead of yielding Guid.Empty.
            System.Guid licenseGuid = ((System.Guid)(inValues[1]));
            string username = ((string)(inValues[2]));
            string password = ((string)(inValues[3]));
            return this.BeginGetUserCredentials(consumerKey, licenseGuid, username, password, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the credentials call. An error raised by the End call propagates into
        /// InvokeAsync, which reports it through the Error of the completion data instead of the
        /// Results.
        /// </summary>
        private object[] OnEndGetUserCredentials(System.IAsyncResult result) {
            GetUserCredentialsResponse retVal = this.EndGetUserCredentials(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Translates the generic completion data into GetUserCredentialsCompletedEventArgs.
        /// Subscribers should check Error and Cancelled before using the result.
        /// </summary>
        private void OnGetUserCredentialsCompleted(object state) {
            if ((this.GetUserCredentialsCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserCredentialsCompleted(this, new GetUserCredentialsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the full overload with null user state.
        /// </summary>
        public void GetUserCredentialsAsync(string consumerKey, System.Guid licenseGuid, string username, string password) {
            this.GetUserCredentialsAsync(consumerKey, licenseGuid, username, password, null);
        }
        
        /// <summary>
        /// The licenseGuid is boxed into the argument array here and unboxed again in
        /// OnBeginGetUserCredentials before reaching the channel.
        /// </summary>
        public void GetUserCredentialsAsync(string consumerKey, System.Guid licenseGuid, string username, string password, object userState) {
            if ((this.onBeginGetUserCredentialsDelegate == null)) {
                this.onBeginGetUserCredentialsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUserCredentials);
            }
            if ((this.onEndGetUserCredentialsDelegate == null)) {
                this.onEndGetUserCredentialsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUserCredentials);
            }
            if ((this.onGetUserCredentialsCompletedDelegate == null)) {
                this.onGetUserCredentialsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCredentialsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserCredentialsDelegate, new object[] {
                        consumerKey,
                        licenseGuid,
                        username,
                        password}, this.onEndGetUserCredentialsDelegate, this.onGetUserCredentialsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's StatusResponse without looking at it. A caller that needs to know
        /// how the delete went must read that object.
        /// </summary>
        public StatusResponse DeleteCacheNote(string accessToken, string cacheCode) {
            return base.Channel.DeleteCacheNote(accessToken, cacheCode);
        }
        
        /// <summary>
        /// Begins the note deletion on the channel. The StatusResponse only becomes available
        /// through EndDeleteCacheNote.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCacheNote(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCacheNote(accessToken, cacheCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StatusResponse EndDeleteCacheNote(System.IAsyncResult result) {
            return base.Channel.EndDeleteCacheNote(result);
        }
        
        /// <summary>
        /// Index 0 is the access token and index 1 the cache code, matching the two-element array
        /// from DeleteCacheNoteAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteCacheNote(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            return this.BeginDeleteCacheNote(accessToken, cacheCode, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the StatusResponse in a one-element array so it can travel through InvokeAsync to
        /// the completed event.
        /// </summary>
        private object[] OnEndDeleteCacheNote(System.IAsyncResult result) {
            StatusResponse retVal = this.EndDeleteCacheNote(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires DeleteCacheNoteCompleted with the status, error, cancelled flag and user state.
        /// Nothing happens if no handler is attached.
        /// </summary>
        private void OnDeleteCacheNoteCompleted(object state) {
            if ((this.DeleteCacheNoteCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCacheNoteCompleted(this, new DeleteCacheNoteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes null user state to the full DeleteCacheNoteAsync.
        /// </summary>
        public void DeleteCacheNoteAsync(string accessToken, string cacheCode) {
            this.DeleteCacheNoteAsync(accessToken, cacheCode, null);
        }
        
        /// <summary>
        /// Packs the token and cache code, then lets InvokeAsync run begin, end and completion in
        /// that order. The method itself returns before the service replies.
        /// </summary>
        public void DeleteCacheNoteAsync(string accessToken, string cacheCode, object userState) {
            if ((this.onBeginDeleteCacheNoteDelegate == null)) {
                this.onBeginDeleteCacheNoteDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginDeleteCacheNote);
            }
            if ((this.onEndDeleteCacheNoteDelegate == null)) {
                this.onEndDeleteCacheNoteDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndDeleteCacheNote);
            }
            if ((this.onDeleteCacheNoteCompletedDelegate == null)) {
                this.onDeleteCacheNoteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCacheNoteCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCacheNoteDelegate, new object[] {
                        accessToken,
                        cacheCode}, this.onEndDeleteCacheNoteDelegate, this.onDeleteCacheNoteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes startIndex and maxPerPage to the service unchanged. The proxy does no range
        /// checks, so zero or negative values reach the service as given.
        /// </summary>
        public GetGeocacheLogResponse GetGeocacheLogsByCacheCode(string accessToken, string cacheCode, int startIndex, int maxPerPage) {
            return base.Channel.GetGeocacheLogsByCacheCode(accessToken, cacheCode, startIndex, maxPerPage);
        }
        
        /// <summary>
        /// Starts the paged log request. The four call arguments keep the same order as in the
        /// synchronous method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGeocacheLogsByCacheCode(string accessToken, string cacheCode, int startIndex, int maxPerPage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGeocacheLogsByCacheCode(accessToken, cacheCode, startIndex, maxPerPage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetGeocacheLogResponse EndGetGeocacheLogsByCacheCode(System.IAsyncResult result) {
            return base.Channel.EndGetGeocacheLogsByCacheCode(result);
        }
        
        /// <summary>
        /// Reads four array elements in order: token, cache code, start index and page size. The
        /// two ints were boxed when packed.
        /// </summary>
        private System.IAsyncResult OnBeginGetGeocacheLogsByCacheCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            // Unboxing with an int cast needs the element to be a boxed int exactly. Packing a
            // long or short at this position would throw InvalidCastException.
            int startIndex = ((int)(inValues[2]));
            int maxPerPage = ((int)(inValues[3]));
            return this.BeginGetGeocacheLogsByCacheCode(accessToken, cacheCode, startIndex, maxPerPage, callback, asyncState);
        }
        
        /// <summary>
        /// Hands the log response to InvokeAsync as a one-element array, which becomes the Results
        /// of the completion data.
        /// </summary>
        private object[] OnEndGetGeocacheLogsByCacheCode(System.IAsyncResult result) {
            GetGeocacheLogResponse retVal = this.EndGetGeocacheLogsByCacheCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetGeocacheLogsByCacheCodeCompleted only when a handler is attached. The event
        /// args are built from the same results, error, cancelled flag and user state.
        /// </summary>
        private void OnGetGeocacheLogsByCacheCodeCompleted(object state) {
            if ((this.GetGeocacheLogsByCacheCodeCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGeocacheLogsByCacheCodeCompleted(this, new GetGeocacheLogsByCacheCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null user state. When a caller requests several pages at once, user state
        /// is what tells the replies apart, so this overload suits only one request at a time.
        /// </summary>
        public void GetGeocacheLogsByCacheCodeAsync(string accessToken, string cacheCode, int startIndex, int maxPerPage) {
            this.GetGeocacheLogsByCacheCodeAsync(accessToken, cacheCode, startIndex, maxPerPage, null);
        }
        
        /// <summary>
        /// The argument order here must mirror OnBeginGetGeocacheLogsByCacheCode. Swapping
        /// startIndex and maxPerPage would go unnoticed by the casts, since both are ints, and
        /// would request the wrong page.
        /// </summary>
        public void GetGeocacheLogsByCacheCodeAsync(string accessToken, string cacheCode, int startIndex, int maxPerPage, object userState) {
            if ((this.onBeginGetGeocacheLogsByCacheCodeDelegate == null)) {
                this.onBeginGetGeocacheLogsByCacheCodeDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetGeocacheLogsByCacheCode);
            }
            if ((this.onEndGetGeocacheLogsByCacheCodeDelegate == null)) {
                this.onEndGetGeocacheLogsByCacheCodeDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetGeocacheLogsByCacheCode);
            }
            if ((this.onGetGeocacheLogsByCacheCodeCompletedDelegate == null)) {
                this.onGetGeocacheLogsByCacheCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGeocacheLogsByCacheCodeCompleted);
            }
            base.InvokeAsync(this.onBeginGetGeocacheLogsByCacheCodeDelegate, new object[] {
                        accessToken,
                        cacheCode,
                        startIndex,
                        maxPerPage}, this.onEndGetGeocacheLogsByCacheCodeDelegate, this.onGetGeocacheLogsByCacheCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the trackable code and paging values to the channel without validation, and
        /// returns the GetTrackableLogsResponse as is.
        /// </summary>
        public GetTrackableLogsResponse GetTrackableLogsByTBCode(string accessToken, string tbCode, int startIndex, int maxPerPage) {
            return base.Channel.GetTrackableLogsByTBCode(accessToken, tbCode, startIndex, maxPerPage);
        }
        
        /// <summary>
        /// Begins the trackable log request. The IAsyncResult it returns must be passed to
        /// EndGetTrackableLogsByTBCode.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrackableLogsByTBCode(string accessToken, string tbCode, int startIndex, int maxPerPage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrackableLogsByTBCode(accessToken, tbCode, startIndex, maxPerPage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetTrackableLogsResponse EndGetTrackableLogsByTBCode(System.IAsyncResult result) {
            return base.Channel.EndGetTrackableLogsByTBCode(result);
        }
        
        /// <summary>
        /// Unpacks the token, trackable code, start index and page size from positions 0 through 3,
        /// the same order GetTrackableLogsByTBCodeAsync uses.
        /// </summary>
        private System.IAsyncResult OnBeginGetTrackableLogsByTBCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string tbCode = ((string)(inValues[1]));
            int startIndex = ((int)(inValues[2]));
            int maxPerPage = ((int)(inValues[3]));
            return this.BeginGetTrackableLogsByTBCode(accessToken, tbCode, startIndex, maxPerPage, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call and boxes the response into the one-element results array.
        /// </summary>
        private object[] OnEndGetTrackableLogsByTBCode(System.IAsyncResult result) {
            GetTrackableLogsResponse retVal = this.EndGetTrackableLogsByTBCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the completion data into GetTrackableLogsByTBCodeCompletedEventArgs and raises
        /// the event if anyone listens.
        /// </summary>
        private void OnGetTrackableLogsByTBCodeCompleted(object state) {
            if ((this.GetTrackableLogsByTBCodeCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrackableLogsByTBCodeCompleted(this, new GetTrackableLogsByTBCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the full overload with null user state.
        /// </summary>
        public void GetTrackableLogsByTBCodeAsync(string accessToken, string tbCode, int startIndex, int maxPerPage) {
            this.GetTrackableLogsByTBCodeAsync(accessToken, tbCode, startIndex, maxPerPage, null);
        }
        
        /// <summary>
        /// Both int arguments are boxed into the array here. OnBeginGetTrackableLogsByTBCode relies
        /// on their positions to unbox them correctly.
        /// </summary>
        public void GetTrackableLogsByTBCodeAsync(string accessToken, string tbCode, int startIndex, int maxPerPage, object userState) {
            if ((this.onBeginGetTrackableLogsByTBCodeDelegate == null)) {
                this.onBeginGetTrackableLogsByTBCodeDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetTrackableLogsByTBCode);
            }
            if ((this.onEndGetTrackableLogsByTBCodeDelegate == null)) {
                this.onEndGetTrackableLogsByTBCodeDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetTrackableLogsByTBCode);
            }
            if ((this.onGetTrackableLogsByTBCodeCompletedDelegate == null)) {
                this.onGetTrackableLogsByTBCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrackableLogsByTBCodeCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrackableLogsByTBCodeDelegate, new object[] {
                        accessToken,
                        tbCode,
                        startIndex,
                        maxPerPage}, this.onEndGetTrackableLogsByTBCodeDelegate, this.onGetTrackableLogsByTBCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Requests a page of the current user's cache notes. Apart from the access token, only the
        /// start index and page size are sent, with no cache code.
        /// </summary>
        public GetUsersCacheNotesResponse GetUsersCacheNotes(string accessToken, int startIndex, int maxPerPage) {
            return base.Channel.GetUsersCacheNotes(accessToken, startIndex, maxPerPage);
        }
        
        /// <summary>
        /// Begins the notes request. The three call arguments come before the callback and async
        /// state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsersCacheNotes(string accessToken, int startIndex, int maxPerPage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsersCacheNotes(accessToken, startIndex, maxPerPage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetUsersCacheNotesResponse EndGetUsersCacheNotes(System.IAsyncResult result) {
            return base.Channel.EndGetUsersCacheNotes(result);
        }
        
        /// <summary>
        /// The array has three elements: token at 0, start index at 1 and page size at 2. This is
        /// one fewer than the log operations because no code is sent.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersCacheNotes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            int startIndex = ((int)(inValues[1]));
            int maxPerPage = ((int)(inValues[2]));
            return this.BeginGetUsersCacheNotes(accessToken, startIndex, maxPerPage, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the notes response in a one-element array for the completion step.
        /// </summary>
        private object[] OnEndGetUsersCacheNotes(System.IAsyncResult result) {
            GetUsersCacheNotesResponse retVal = this.EndGetUsersCacheNotes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUsersCacheNotesCompleted when subscribed. The error, cancelled flag and user
        /// state are passed through unchanged.
        /// </summary>
        private void OnGetUsersCacheNotesCompleted(object state) {
            if ((this.GetUsersCacheNotesCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersCacheNotesCompleted(this, new GetUsersCacheNotesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null user state.
        /// </summary>
        public void GetUsersCacheNotesAsync(string accessToken, int startIndex, int maxPerPage) {
            this.GetUsersCacheNotesAsync(accessToken, startIndex, maxPerPage, null);
        }
        
        /// <summary>
        /// Packs token, start index and page size in that order, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void GetUsersCacheNotesAsync(string accessToken, int startIndex, int maxPerPage, object userState) {
            if ((this.onBeginGetUsersCacheNotesDelegate == null)) {
                this.onBeginGetUsersCacheNotesDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUsersCacheNotes);
            }
            if ((this.onEndGetUsersCacheNotesDelegate == null)) {
                this.onEndGetUsersCacheNotesDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUsersCacheNotes);
            }
            if ((this.onGetUsersCacheNotesCompletedDelegate == null)) {
                this.onGetUsersCacheNotesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersCacheNotesCompleted);
            }
            base.InvokeAsync(this.onBeginGetUsersCacheNotesDelegate, new object[] {
                        accessToken,
                        startIndex,
                        maxPerPage}, this.onEndGetUsersCacheNotesDelegate, this.onGetUsersCacheNotesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches the user waypoints for one cache code and returns the service response
        /// unchanged.
        /// </summary>
        public GetUserWaypointsResponse GetUserWaypoints(string accessToken, string cacheCode) {
            return base.Channel.GetUserWaypoints(accessToken, cacheCode);
        }
        
        /// <summary>
        /// Starts the waypoint request. EndGetUserWaypoints returns the response or rethrows the
        /// call's error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserWaypoints(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserWaypoints(accessToken, cacheCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetUserWaypointsResponse EndGetUserWaypoints(System.IAsyncResult result) {
            return base.Channel.EndGetUserWaypoints(result);
        }
        
        /// <summary>
        /// Index 0 is the access token and index 1 the cache code, matching GetUserWaypointsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserWaypoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            return this.BeginGetUserWaypoints(accessToken, cacheCode, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the waypoint response into the one-element results array.
        /// </summary>
        private object[] OnEndGetUserWaypoints(System.IAsyncResult result) {
            GetUserWaypointsResponse retVal = this.EndGetUserWaypoints(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserWaypointsCompleted if a handler is attached. Otherwise the response is
        /// discarded.
        /// </summary>
        private void OnGetUserWaypointsCompleted(object state) {
            if ((this.GetUserWaypointsCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserWaypointsCompleted(this, new GetUserWaypointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with null user state.
        /// </summary>
        public void GetUserWaypointsAsync(string accessToken, string cacheCode) {
            this.GetUserWaypointsAsync(accessToken, cacheCode, null);
        }
        
        /// <summary>
        /// Packs the two strings and hands the cached delegates to InvokeAsync. The method returns
        /// before the service replies.
        /// </summary>
        public void GetUserWaypointsAsync(string accessToken, string cacheCode, object userState) {
            if ((this.onBeginGetUserWaypointsDelegate == null)) {
                this.onBeginGetUserWaypointsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUserWaypoints);
            }
            if ((this.onEndGetUserWaypointsDelegate == null)) {
                this.onEndGetUserWaypointsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUserWaypoints);
            }
            if ((this.onGetUserWaypointsCompletedDelegate == null)) {
                this.onGetUserWaypointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserWaypointsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserWaypointsDelegate, new object[] {
                        accessToken,
                        cacheCode}, this.onEndGetUserWaypointsDelegate, this.onGetUserWaypointsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The waypoint is chosen by a 64-bit ID, not by a code string. The StatusResponse is
        /// returned without being inspected.
        /// </summary>
        public StatusResponse DeleteUserWaypoint(string accessToken, long waypointID) {
            return base.Channel.DeleteUserWaypoint(accessToken, waypointID);
        }
        
        /// <summary>
        /// Begins the waypoint deletion with the long ID. The status comes back through
        /// EndDeleteUserWaypoint.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteUserWaypoint(string accessToken, long waypointID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUserWaypoint(accessToken, waypointID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StatusResponse EndDeleteUserWaypoint(System.IAsyncResult result) {
            return base.Channel.EndDeleteUserWaypoint(result);
        }
        
        /// <summary>
        /// The long cast only unboxes an element that was boxed as a long. That holds here because
        /// DeleteUserWaypointAsync packs its long parameter directly, while packing an int literal
        /// instead would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteUserWaypoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            long waypointID = ((long)(inValues[1]));
            return this.BeginDeleteUserWaypoint(accessToken, waypointID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the deletion status in a one-element array for the completed event.
        /// </summary>
        private object[] OnEndDeleteUserWaypoint(System.IAsyncResult result) {
            StatusResponse retVal = this.EndDeleteUserWaypoint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises DeleteUserWaypointCompleted with the status and completion details when a handler
        /// is attached.
        /// </summary>
        private void OnDeleteUserWaypointCompleted(object state) {
            if ((this.DeleteUserWaypointCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteUserWaypointCompleted(this, new DeleteUserWaypointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null user state.
        /// </summary>
        public void DeleteUserWaypointAsync(string accessToken, long waypointID) {
            this.DeleteUserWaypointAsync(accessToken, waypointID, null);
        }
        
        /// <summary>
        /// Packs the token and the boxed long ID, in that order, for OnBeginDeleteUserWaypoint.
        /// </summary>
        public void DeleteUserWaypointAsync(string accessToken, long waypointID, object userState) {
            if ((this.onBeginDeleteUserWaypointDelegate == null)) {
                this.onBeginDeleteUserWaypointDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginDeleteUserWaypoint);
            }
            if ((this.onEndDeleteUserWaypointDelegate == null)) {
                this.onEndDeleteUserWaypointDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndDeleteUserWaypoint);
            }
            if ((this.onDeleteUserWaypointCompletedDelegate == null)) {
                this.onDeleteUserWaypointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUserWaypointCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteUserWaypointDelegate, new object[] {
                        accessToken,
                        waypointID}, this.onEndDeleteUserWaypointDelegate, this.onDeleteUserWaypointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The tile identifier is passed as a string, not a System.Guid, so the proxy does no
        /// format check on it. The response type is GetGeocacheDataResponse.
        /// </summary>
        public GetGeocacheDataResponse GetCacheByTileGuid(string accessToken, string tileGuid) {
            return base.Channel.GetCacheByTileGuid(accessToken, tileGuid);
        }
        
        /// <summary>
        /// Begins the tile lookup. The response is collected with EndGetCacheByTileGuid.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCacheByTileGuid(string accessToken, string tileGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCacheByTileGuid(accessToken, tileGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetGeocacheDataResponse EndGetCacheByTileGuid(System.IAsyncResult result) {
            return base.Channel.EndGetCacheByTileGuid(result);
        }
        
        /// <summary>
        /// Index 0 is the access token and index 1 the tile identifier string.
        /// </summary>
        private System.IAsyncResult OnBeginGetCacheByTileGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string tileGuid = ((string)(inValues[1]));
            return this.BeginGetCacheByTileGuid(accessToken, tileGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the geocache data response into the one-element results array.
        /// </summary>
        private object[] OnEndGetCacheByTileGuid(System.IAsyncResult result) {
            GetGeocacheDataResponse retVal = this.EndGetCacheByTileGuid(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCacheByTileGuidCompleted when subscribed, with the results, error, cancelled
        /// flag and user state from the completion data.
        /// </summary>
        private void OnGetCacheByTileGuidCompleted(object state) {
            if ((this.GetCacheByTileGuidCompleted != null)) {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCacheByTileGuidCompleted(this, new GetCacheByTileGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with null user state.
        /// </summary>
        public void GetCacheByTileGuidAsync(string accessToken, string tileGuid) {
            this.GetCacheByTileGuidAsync(accessToken, tileGuid, null);
        }
        
        /// <summary>
        /// Packs the token and tile string and starts the call through InvokeAsync with the lazily
        /// cached delegates.
        /// </summary>
        public void GetCacheByTileGuidAsync(string accessToken, string tileGuid, object userState) {
            if ((this.onBeginGetCacheByTileGuidDelegate == null)) {
                this.onBeginGetCacheByTileGuidDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetCacheByTileGuid);
            }
            if ((this.onEndGetCacheByTileGuidDelegate == null)) {
                this.onEndGetCacheByTileGuidDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetCacheByTileGuid);
            }
            if ((this.onGetCacheByTileGuidCompletedDelegate == null)) {
                this.onGetCacheByTileGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCacheByTileGuidCompleted);
            }
            base.InvokeAsync(this.onBeginGetCacheByTileGuidDelegate, new object[] {
                        accessToken,
                        tileGuid}, this.onEndGetCacheByTileGuidDelegate, this.onGetCacheByTileGuidCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the access token and cache code and returns the FavoritePointsSummaryResponse
        /// unchanged. Channel exceptions propagate to the caller.
        /// </summary>
        public FavoritePointsSummaryResponse AddFavoritePointToCache(string accessToken, string cacheCode) {
            return base.Channel.AddFavoritePointToCache(accessToken, cacheCode);
        }
        
        /// <summary>
        /// Starts the favorite-point request. The returned IAsyncResult must go to
        /// EndAddFavoritePointToCache.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddFavoritePointToCache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddFavoritePointToCache(accessToken, cacheCode, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the favorite-point request. Under the IAsyncResult pattern it blocks if the
        /// call is still running and rethrows any error it produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public FavoritePointsSummaryResponse EndAddFavoritePointToCache(System.IAsyncResult result) {
            return base.Channel.EndAddFavoritePointToCache(result);
        }
    }
}
