/*
 * Exposes the service operations of the ILive contract on a WCF ClientBase proxy in three calling
 * styles. Blocking calls and Begin/End pairs forward straight to base.Channel, while the
 * event-based ...Async methods run on ClientBase.InvokeAsync. An Async method packs its arguments
 * into an object array and gives InvokeAsync three cached delegates: the OnBegin delegate unpacks
 * the array by position and calls the Begin method, the OnEnd delegate calls the End method and
 * wraps the typed response in a one-element array, and the completed callback builds typed event
 * args and raises the matching ...Completed event. The delegate fields are created on the first
 * Async call and reused afterwards, and each operation's packing and unpacking order must match
 * exactly.
 */
namespace MapSend.GroundSpeakAPI {
    using System;

    public partial class LiveClient : System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>, MapSend.GroundSpeakAPI.ILive {

    #region Methods to get Images
        /// <summary>
        /// Starts an event-based image request for one cache code and returns at once; the result
        /// arrives only through the completion callback. userState is carried unchanged into the
        /// completion event args, so a caller with several requests in flight can tell them apart.
        /// </summary>
        public void GetImagesForGeocacheAsync(string accessToken, string cacheCode, object userState) {
            // Each of the three delegates is built on first use and kept in a field, so every
            // later call of this operation reuses the same instances instead of allocating new
            // ones.
            if ((this.onBeginGetImagesForGeocacheDelegate == null)) {
                this.onBeginGetImagesForGeocacheDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetImagesForGeocache);
            }
            if ((this.onEndGetImagesForGeocacheDelegate == null)) {
                this.onEndGetImagesForGeocacheDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetImagesForGeocache);
            }
            if ((this.onGetImagesForGeocacheCompletedDelegate == null)) {
                this.onGetImagesForGeocacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImagesForGeocacheCompleted);
            }
            // The array order, accessToken then cacheCode, is the order the begin delegate reads
            // back by index. InvokeAsync calls the begin delegate, then the end delegate when the
            // call finishes, and finally the completed callback with userState attached.
            base.InvokeAsync(this.onBeginGetImagesForGeocacheDelegate, new object[] {
                        accessToken,
                        cacheCode}, this.onEndGetImagesForGeocacheDelegate, this.onGetImagesForGeocacheCompletedDelegate, userState);
        }
    #endregion Methods to get Images

    #region Methods to get Log types

        /// <summary>
        /// Blocking call: sends the request over the proxy's channel and waits for the typed reply
        /// on the calling thread. Service faults and communication errors surface here as
        /// exceptions rather than through an event.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetWptLogTypesResponse GetWptLogTypes(string accessToken) {
            return base.Channel.GetWptLogTypes(accessToken);
        }
        
        /// <summary>
        /// Starts the call in the Begin/End pattern; the returned IAsyncResult must later be passed
        /// to EndGetWptLogTypes to get the response. The attribute only hides the method from
        /// editor completion lists when they show common members only; it has no runtime effect.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWptLogTypes(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWptLogTypes(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetWptLogTypes and returns its response. Any error
        /// raised during the call is thrown from here, so this is where Begin/End callers must
        /// catch it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetWptLogTypesResponse EndGetWptLogTypes(System.IAsyncResult result) {
            return base.Channel.EndGetWptLogTypes(result);
        }
        
        /// <summary>
        /// Begin delegate for the event-based path. InvokeAsync passes in the array built by
        /// GetWptLogTypesAsync, so slot 0 holds the access token and nothing else.
        /// </summary>
        private System.IAsyncResult OnBeginGetWptLogTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetWptLogTypes(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate: the response is placed in a one-element array because InvokeAsync passes
        /// results around as object arrays. The typed completion args later read it back from
        /// Results.
        /// </summary>
        private object[] OnEndGetWptLogTypes(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetWptLogTypesResponse retVal = this.EndGetWptLogTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completed callback run by InvokeAsync once the call has finished. With no subscriber the
        /// response is dropped without notice.
        /// </summary>
        private void OnGetWptLogTypesCompleted(object state) {
            if ((this.GetWptLogTypesCompleted != null)) {
                // state is the base InvokeAsyncCompletedEventArgs; its Results, Error, Cancelled
                // and UserState are copied into the operation's own event args type.
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWptLogTypesCompleted(this, new MapSend.GroundSpeakAPI.GetWptLogTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    
        /// <summary>
        /// Convenience overload that passes a null userState.
        /// </summary>
        public void GetWptLogTypesAsync(string accessToken) {
            this.GetWptLogTypesAsync(accessToken, null);
        }
        
        /// <summary>
        /// Event-based start: returns immediately and reports the outcome, including any error,
        /// only through GetWptLogTypesCompleted, so subscribe before calling.
        /// </summary>
        public void GetWptLogTypesAsync(string accessToken, object userState) {
            // Creates the begin, end and completion delegates once and caches them for later calls
            // of this operation.
            if ((this.onBeginGetWptLogTypesDelegate == null)) {
                this.onBeginGetWptLogTypesDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetWptLogTypes);
            }
            if ((this.onEndGetWptLogTypesDelegate == null)) {
                this.onEndGetWptLogTypesDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetWptLogTypes);
            }
            if ((this.onGetWptLogTypesCompletedDelegate == null)) {
                this.onGetWptLogTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWptLogTypesCompleted);
            }
            // The array holds only the access token, matching the single slot that
            // OnBeginGetWptLogTypes reads.
            base.InvokeAsync(this.onBeginGetWptLogTypesDelegate, new object[] {
                        accessToken}, this.onEndGetWptLogTypesDelegate, this.onGetWptLogTypesCompletedDelegate, userState);
        }
    #endregion Methods to get Log types

    #region Methods to get geocache types

        /// <summary>
        /// Blocking call that returns the geocache type response; the calling thread waits for the
        /// service, and failures are thrown as exceptions.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetGeocacheTypesResponse GetGeocacheTypes(string accessToken) {
            return base.Channel.GetGeocacheTypes(accessToken);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair; pass the returned IAsyncResult to EndGetGeocacheTypes
        /// exactly once to collect the result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGeocacheTypes(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGeocacheTypes(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response for a started call and throws any error raised while it ran.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetGeocacheTypesResponse EndGetGeocacheTypes(System.IAsyncResult result) {
            return base.Channel.EndGetGeocacheTypes(result);
        }
        
        /// <summary>
        /// Unpacks the single argument that GetGeocacheTypesAsync placed in slot 0 and starts the
        /// channel call with the callback and state InvokeAsync supplies.
        /// </summary>
        private System.IAsyncResult OnBeginGetGeocacheTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetGeocacheTypes(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the typed response in a one-element array, the shape InvokeAsync expects from an
        /// end delegate.
        /// </summary>
        private object[] OnEndGetGeocacheTypes(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetGeocacheTypesResponse retVal = this.EndGetGeocacheTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetGeocacheTypesCompleted with typed args built from the base completion args;
        /// with no handler attached the result is discarded.
        /// </summary>
        private void OnGetGeocacheTypesCompleted(object state) {
            if ((this.GetGeocacheTypesCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGeocacheTypesCompleted(this, new MapSend.GroundSpeakAPI.GetGeocacheTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no userState; it forwards null.
        /// </summary>
        public void GetGeocacheTypesAsync(string accessToken) {
            this.GetGeocacheTypesAsync(accessToken, null);
        }
        
        /// <summary>
        /// Event-based start for geocache types; completion is reported only through
        /// GetGeocacheTypesCompleted.
        /// </summary>
        public void GetGeocacheTypesAsync(string accessToken, object userState) {
            // Delegates are created lazily and then shared by every later call of this operation.
            if ((this.onBeginGetGeocacheTypesDelegate == null)) {
                this.onBeginGetGeocacheTypesDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetGeocacheTypes);
            }
            if ((this.onEndGetGeocacheTypesDelegate == null)) {
                this.onEndGetGeocacheTypesDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetGeocacheTypes);
            }
            if ((this.onGetGeocacheTypesCompletedDelegate == null)) {
                this.onGetGeocacheTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGeocacheTypesCompleted);
            }
            // One-element argument array; its slot order must match OnBeginGetGeocacheTypes.
            base.InvokeAsync(this.onBeginGetGeocacheTypesDelegate, new object[] {
                        accessToken}, this.onEndGetGeocacheTypesDelegate, this.onGetGeocacheTypesCompletedDelegate, userState);
        }
    #endregion Methods to get geocache types

    #region Methods to get geocache data types

        /// <summary>
        /// Blocking call whose three flags are passed to the service unchanged; the client does no
        /// checking of which combinations make sense.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetGeocacheDataTypesResponse GetGeocacheDataTypes(string accessToken, bool geocacheTypes, bool logTypes, bool attributeTypes) {
            return base.Channel.GetGeocacheDataTypes(accessToken, geocacheTypes, logTypes, attributeTypes);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair; the three flags go to the channel in the same order as
        /// the blocking call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGeocacheDataTypes(string accessToken, bool geocacheTypes, bool logTypes, bool attributeTypes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGeocacheDataTypes(accessToken, geocacheTypes, logTypes, attributeTypes, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a call started by BeginGetGeocacheDataTypes, returning its response or throwing its
        /// error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetGeocacheDataTypesResponse EndGetGeocacheDataTypes(System.IAsyncResult result) {
            return base.Channel.EndGetGeocacheDataTypes(result);
        }
        
        /// <summary>
        /// Slots are read by fixed position: 0 token, 1 geocacheTypes, 2 logTypes, 3
        /// attributeTypes. The flags are boxed in the array and unboxed by these casts. Reordering
        /// the three flags on only one side would swap them silently, because all three are bools.
        /// Putting the token in a bool slot would throw InvalidCastException instead.
        /// </summary>
        private System.IAsyncResult OnBeginGetGeocacheDataTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            bool geocacheTypes = ((bool)(inValues[1]));
            bool logTypes = ((bool)(inValues[2]));
            bool attributeTypes = ((bool)(inValues[3]));
            return this.BeginGetGeocacheDataTypes(accessToken, geocacheTypes, logTypes, attributeTypes, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the data types response in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetGeocacheDataTypes(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetGeocacheDataTypesResponse retVal = this.EndGetGeocacheDataTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completed callback; it builds GetGeocacheDataTypesCompletedEventArgs from the base args
        /// and raises the event only when a handler is attached.
        /// </summary>
        private void OnGetGeocacheDataTypesCompleted(object state) {
            if ((this.GetGeocacheDataTypesCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGeocacheDataTypesCompleted(this, new MapSend.GroundSpeakAPI.GetGeocacheDataTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes null as userState.
        /// </summary>
        public void GetGeocacheDataTypesAsync(string accessToken, bool geocacheTypes, bool logTypes, bool attributeTypes) {
            this.GetGeocacheDataTypesAsync(accessToken, geocacheTypes, logTypes, attributeTypes, null);
        }
        
        /// <summary>
        /// Event-based start; the flags are packed into the argument array and the result arrives
        /// through GetGeocacheDataTypesCompleted.
        /// </summary>
        public void GetGeocacheDataTypesAsync(string accessToken, bool geocacheTypes, bool logTypes, bool attributeTypes, object userState) {
            // One-time creation of the three delegates, cached for reuse by later calls.
            if ((this.onBeginGetGeocacheDataTypesDelegate == null)) {
                this.onBeginGetGeocacheDataTypesDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetGeocacheDataTypes);
            }
            if ((this.onEndGetGeocacheDataTypesDelegate == null)) {
                this.onEndGetGeocacheDataTypesDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetGeocacheDataTypes);
            }
            if ((this.onGetGeocacheDataTypesCompletedDelegate == null)) {
                this.onGetGeocacheDataTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGeocacheDataTypesCompleted);
            }
            // Packing order token, geocacheTypes, logTypes, attributeTypes must match the indexes
            // read in OnBeginGetGeocacheDataTypes.
            base.InvokeAsync(this.onBeginGetGeocacheDataTypesDelegate, new object[] {
                        accessToken,
                        geocacheTypes,
                        logTypes,
                        attributeTypes}, this.onEndGetGeocacheDataTypesDelegate, this.onGetGeocacheDataTypesCompletedDelegate, userState);
        }
    #endregion Methods to get geocache data types

    #region Methods to get pocket query list

        /// <summary>
        /// Blocking call that fetches the pocket query list for the access token and waits for the
        /// reply.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetPocketQueryListResponse GetPocketQueryList(string accessToken) {
            return base.Channel.GetPocketQueryList(accessToken);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for the pocket query list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPocketQueryList(string accessToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPocketQueryList(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the list call, returning the response or throwing the call's error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetPocketQueryListResponse EndGetPocketQueryList(System.IAsyncResult result) {
            return base.Channel.EndGetPocketQueryList(result);
        }
        
        /// <summary>
        /// Slot 0 is the access token placed there by GetPocketQueryListAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetPocketQueryList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetPocketQueryList(accessToken, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array; GetPocketQueryListCompletedEventArgs reads the response from
        /// Results.
        /// </summary>
        private object[] OnEndGetPocketQueryList(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetPocketQueryListResponse retVal = this.EndGetPocketQueryList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetPocketQueryListCompleted with the result, error, cancel flag and userState;
        /// with no handler nothing happens.
        /// </summary>
        private void OnGetPocketQueryListCompleted(object state) {
            if ((this.GetPocketQueryListCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPocketQueryListCompleted(this, new MapSend.GroundSpeakAPI.GetPocketQueryListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetPocketQueryListAsync(string accessToken) {
            this.GetPocketQueryListAsync(accessToken, null);
        }
        
        /// <summary>
        /// Event-based start for the pocket query list; it returns immediately.
        /// </summary>
        public void GetPocketQueryListAsync(string accessToken, object userState) {
            // Delegates are built on the first call and reused afterwards.
            if ((this.onBeginGetPocketQueryListDelegate == null)) {
                this.onBeginGetPocketQueryListDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetPocketQueryList);
            }
            if ((this.onEndGetPocketQueryListDelegate == null)) {
                this.onEndGetPocketQueryListDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetPocketQueryList);
            }
            if ((this.onGetPocketQueryListCompletedDelegate == null)) {
                this.onGetPocketQueryListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPocketQueryListCompleted);
            }
            // Single-slot array matching OnBeginGetPocketQueryList.
            base.InvokeAsync(this.onBeginGetPocketQueryListDelegate, new object[] {
                        accessToken}, this.onEndGetPocketQueryListDelegate, this.onGetPocketQueryListCompletedDelegate, userState);
        }
    #endregion Methods to get pocket query list

    #region Methods to get pocket query data

        /// <summary>
        /// Blocking call that passes the paging values startItem and maxItems and the gcListOnly
        /// flag to the service unchanged; the client does no range checks, so zero or negative
        /// values are left to the service. The return type is GetGeocacheDataResponse, not a type
        /// named after this operation.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetGeocacheDataResponse GetPocketQueryData(string accessToken, System.Guid pocketQueryGuid, int startItem, int maxItems, bool gcListOnly) {
            return base.Channel.GetPocketQueryData(accessToken, pocketQueryGuid, startItem, maxItems, gcListOnly);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for pocket query data, with the same five arguments as
        /// the blocking call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPocketQueryData(string accessToken, System.Guid pocketQueryGuid, int startItem, int maxItems, bool gcListOnly, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPocketQueryData(accessToken, pocketQueryGuid, startItem, maxItems, gcListOnly, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the data call and returns the geocache data response, or throws the call's error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetGeocacheDataResponse EndGetPocketQueryData(System.IAsyncResult result) {
            return base.Channel.EndGetPocketQueryData(result);
        }
        
        /// <summary>
        /// Unpacks by position. For example, a call with a token, a guid, 0, 50 and false is packed
        /// as [token, guid, 0, 50, false]; slot 1 unboxes to the Guid, slot 2 to startItem 0, slot
        /// 3 to maxItems 50 and slot 4 to gcListOnly false. Swapping the two int slots on one side
        /// only would silently swap the page start and page size.
        /// </summary>
        private System.IAsyncResult OnBeginGetPocketQueryData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            System.Guid pocketQueryGuid = ((System.Guid)(inValues[1]));
            int startItem = ((int)(inValues[2]));
            int maxItems = ((int)(inValues[3]));
            bool gcListOnly = ((bool)(inValues[4]));
            return this.BeginGetPocketQueryData(accessToken, pocketQueryGuid, startItem, maxItems, gcListOnly, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the GetGeocacheDataResponse in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetPocketQueryData(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetGeocacheDataResponse retVal = this.EndGetPocketQueryData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetPocketQueryDataCompletedEventArgs from the base completion args; the event
        /// args type follows the operation name even though the response type does not.
        /// </summary>
        private void OnGetPocketQueryDataCompleted(object state) {
            if ((this.GetPocketQueryDataCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPocketQueryDataCompleted(this, new MapSend.GroundSpeakAPI.GetPocketQueryDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no userState; it forwards null.
        /// </summary>
        public void GetPocketQueryDataAsync(string accessToken, System.Guid pocketQueryGuid, int startItem, int maxItems, bool gcListOnly) {
            this.GetPocketQueryDataAsync(accessToken, pocketQueryGuid, startItem, maxItems, gcListOnly, null);
        }
        
        /// <summary>
        /// Event-based start for one page of pocket query data; the result arrives through
        /// GetPocketQueryDataCompleted.
        /// </summary>
        public void GetPocketQueryDataAsync(string accessToken, System.Guid pocketQueryGuid, int startItem, int maxItems, bool gcListOnly, object userState) {
            // Cached delegates are created only when their fields are still null.
            if ((this.onBeginGetPocketQueryDataDelegate == null)) {
                this.onBeginGetPocketQueryDataDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetPocketQueryData);
            }
            if ((this.onEndGetPocketQueryDataDelegate == null)) {
                this.onEndGetPocketQueryDataDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetPocketQueryData);
            }
            if ((this.onGetPocketQueryDataCompletedDelegate == null)) {
                this.onGetPocketQueryDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPocketQueryDataCompleted);
            }
            // The Guid, the two ints and the bool are boxed here; the order must match the slot
            // indexes used in OnBeginGetPocketQueryData.
            base.InvokeAsync(this.onBeginGetPocketQueryDataDelegate, new object[] {
                        accessToken,
                        pocketQueryGuid,
                        startItem,
                        maxItems,
                        gcListOnly}, this.onEndGetPocketQueryDataDelegate, this.onGetPocketQueryDataCompletedDelegate, userState);
        }
    #endregion Methods to get pocket query data

    #region Methods to get pocket query urls

        /// <summary>
        /// Blocking call that asks for the URLs of one pocket query, identified by its Guid.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetPocketQueryUrlsResponse GetPocketQueryUrls(string accessToken, System.Guid pocketQueryGuid) {
            return base.Channel.GetPocketQueryUrls(accessToken, pocketQueryGuid);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for pocket query URLs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPocketQueryUrls(string accessToken, System.Guid pocketQueryGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPocketQueryUrls(accessToken, pocketQueryGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the URL call, returning its response or throwing its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetPocketQueryUrlsResponse EndGetPocketQueryUrls(System.IAsyncResult result) {
            return base.Channel.EndGetPocketQueryUrls(result);
        }
        
        /// <summary>
        /// Slot 0 is the token and slot 1 the boxed Guid, which this cast unboxes.
        /// </summary>
        private System.IAsyncResult OnBeginGetPocketQueryUrls(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            System.Guid pocketQueryGuid = ((System.Guid)(inValues[1]));
            return this.BeginGetPocketQueryUrls(accessToken, pocketQueryGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the URL response in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetPocketQueryUrls(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetPocketQueryUrlsResponse retVal = this.EndGetPocketQueryUrls(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetPocketQueryUrlsCompleted when subscribed; otherwise the response is dropped.
        /// </summary>
        private void OnGetPocketQueryUrlsCompleted(object state) {
            if ((this.GetPocketQueryUrlsCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPocketQueryUrlsCompleted(this, new MapSend.GroundSpeakAPI.GetPocketQueryUrlsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetPocketQueryUrlsAsync(string accessToken, System.Guid pocketQueryGuid) {
            this.GetPocketQueryUrlsAsync(accessToken, pocketQueryGuid, null);
        }
        
        /// <summary>
        /// Event-based start for pocket query URLs; it returns immediately.
        /// </summary>
        public void GetPocketQueryUrlsAsync(string accessToken, System.Guid pocketQueryGuid, object userState) {
            // Creates the three delegates once and caches them in fields.
            if ((this.onBeginGetPocketQueryUrlsDelegate == null)) {
                this.onBeginGetPocketQueryUrlsDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetPocketQueryUrls);
            }
            if ((this.onEndGetPocketQueryUrlsDelegate == null)) {
                this.onEndGetPocketQueryUrlsDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetPocketQueryUrls);
            }
            if ((this.onGetPocketQueryUrlsCompletedDelegate == null)) {
                this.onGetPocketQueryUrlsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPocketQueryUrlsCompleted);
            }
            // Packs token then Guid, the order OnBeginGetPocketQueryUrls reads back.
            base.InvokeAsync(this.onBeginGetPocketQueryUrlsDelegate, new object[] {
                        accessToken,
                        pocketQueryGuid}, this.onEndGetPocketQueryUrlsDelegate, this.onGetPocketQueryUrlsCompletedDelegate, userState);
        }
    #endregion Methods to get pocket query urls

    #region Methods to get zipped files

        /// <summary>
        /// Blocking call for a pocket query's zipped file response, keyed by the query Guid; the
        /// caller waits for the whole reply.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetPocketQueryZippedFileResponse GetPocketQueryZippedFile(string accessToken, System.Guid pocketQueryGuid) {
            return base.Channel.GetPocketQueryZippedFile(accessToken, pocketQueryGuid);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for the zipped file.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPocketQueryZippedFile(string accessToken, System.Guid pocketQueryGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPocketQueryZippedFile(accessToken, pocketQueryGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the zipped file call, returning the response or throwing the call's error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetPocketQueryZippedFileResponse EndGetPocketQueryZippedFile(System.IAsyncResult result) {
            return base.Channel.EndGetPocketQueryZippedFile(result);
        }
        
        /// <summary>
        /// Reads the token from slot 0 and unboxes the Guid from slot 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetPocketQueryZippedFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            System.Guid pocketQueryGuid = ((System.Guid)(inValues[1]));
            return this.BeginGetPocketQueryZippedFile(accessToken, pocketQueryGuid, callback, asyncState);
        }
        
        /// <summary>
        /// One-element array holding the zipped file response for InvokeAsync.
        /// </summary>
        private object[] OnEndGetPocketQueryZippedFile(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetPocketQueryZippedFileResponse retVal = this.EndGetPocketQueryZippedFile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetPocketQueryZippedFileCompletedEventArgs and raises the event if a handler
        /// exists.
        /// </summary>
        private void OnGetPocketQueryZippedFileCompleted(object state) {
            if ((this.GetPocketQueryZippedFileCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPocketQueryZippedFileCompleted(this, new MapSend.GroundSpeakAPI.GetPocketQueryZippedFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void GetPocketQueryZippedFileAsync(string accessToken, System.Guid pocketQueryGuid) {
            this.GetPocketQueryZippedFileAsync(accessToken, pocketQueryGuid, null);
        }
        
        /// <summary>
        /// Event-based start for the zipped file; it reports through
        /// GetPocketQueryZippedFileCompleted.
        /// </summary>
        public void GetPocketQueryZippedFileAsync(string accessToken, System.Guid pocketQueryGuid, object userState) {
            // Delegates are created on first use and shared by later calls.
            if ((this.onBeginGetPocketQueryZippedFileDelegate == null)) {
                this.onBeginGetPocketQueryZippedFileDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetPocketQueryZippedFile);
            }
            if ((this.onEndGetPocketQueryZippedFileDelegate == null)) {
                this.onEndGetPocketQueryZippedFileDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetPocketQueryZippedFile);
            }
            if ((this.onGetPocketQueryZippedFileCompletedDelegate == null)) {
                this.onGetPocketQueryZippedFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPocketQueryZippedFileCompleted);
            }
            // Packs token then Guid, matching OnBeginGetPocketQueryZippedFile.
            base.InvokeAsync(this.onBeginGetPocketQueryZippedFileDelegate, new object[] {
                        accessToken,
                        pocketQueryGuid}, this.onEndGetPocketQueryZippedFileDelegate, this.onGetPocketQueryZippedFileCompletedDelegate, userState);
        }
    #endregion Methods to get zipped files

    #region Methods to get Trackable Items

        /// <summary>
        /// Blocking call that looks up trackables by tracking number; trackableLogCount is passed
        /// to the service unchanged. The three trackable lookups all return GetTrackableResponse.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetTrackableResponse GetTrackablesByTrackingNumber(string accessToken, string trackingNumber, int trackableLogCount) {
            return base.Channel.GetTrackablesByTrackingNumber(accessToken, trackingNumber, trackableLogCount);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for the tracking-number lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrackablesByTrackingNumber(string accessToken, string trackingNumber, int trackableLogCount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrackablesByTrackingNumber(accessToken, trackingNumber, trackableLogCount, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the lookup, returning the GetTrackableResponse or throwing the call's error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetTrackableResponse EndGetTrackablesByTrackingNumber(System.IAsyncResult result) {
            return base.Channel.EndGetTrackablesByTrackingNumber(result);
        }
        
        /// <summary>
        /// Slots 0 and 1 are both strings, so swapping token and tracking number when packing would
        /// not throw; it would send the wrong values. Slot 2 is unboxed to the int log count.
        /// </summary>
        private System.IAsyncResult OnBeginGetTrackablesByTrackingNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string trackingNumber = ((string)(inValues[1]));
            int trackableLogCount = ((int)(inValues[2]));
            return this.BeginGetTrackablesByTrackingNumber(accessToken, trackingNumber, trackableLogCount, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the trackable response in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetTrackablesByTrackingNumber(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetTrackableResponse retVal = this.EndGetTrackablesByTrackingNumber(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTrackablesByTrackingNumberCompleted with its own args type, so handlers for
        /// the three trackable lookups stay separate even though they share a response type.
        /// </summary>
        private void OnGetTrackablesByTrackingNumberCompleted(object state) {
            if ((this.GetTrackablesByTrackingNumberCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrackablesByTrackingNumberCompleted(this, new MapSend.GroundSpeakAPI.GetTrackablesByTrackingNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetTrackablesByTrackingNumberAsync(string accessToken, string trackingNumber, int trackableLogCount) {
            this.GetTrackablesByTrackingNumberAsync(accessToken, trackingNumber, trackableLogCount, null);
        }
        
        /// <summary>
        /// Event-based start for the tracking-number lookup.
        /// </summary>
        public void GetTrackablesByTrackingNumberAsync(string accessToken, string trackingNumber, int trackableLogCount, object userState) {
            // Creates the delegates once and keeps them for reuse.
            if ((this.onBeginGetTrackablesByTrackingNumberDelegate == null)) {
                this.onBeginGetTrackablesByTrackingNumberDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetTrackablesByTrackingNumber);
            }
            if ((this.onEndGetTrackablesByTrackingNumberDelegate == null)) {
                this.onEndGetTrackablesByTrackingNumberDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetTrackablesByTrackingNumber);
            }
            if ((this.onGetTrackablesByTrackingNumberCompletedDelegate == null)) {
                this.onGetTrackablesByTrackingNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrackablesByTrackingNumberCompleted);
            }
            // Order token, trackingNumber, trackableLogCount must match
            // OnBeginGetTrackablesByTrackingNumber.
            base.InvokeAsync(this.onBeginGetTrackablesByTrackingNumberDelegate, new object[] {
                        accessToken,
                        trackingNumber,
                        trackableLogCount}, this.onEndGetTrackablesByTrackingNumberDelegate, this.onGetTrackablesByTrackingNumberCompletedDelegate, userState);
        }
    #endregion Methods to get Trackable Items

    #region Methods to get trackables by Trackable Code

        /// <summary>
        /// Blocking lookup of trackables by tbCode, with the same log count argument as the
        /// tracking-number lookup and the same response type.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetTrackableResponse GetTrackablesByTBCode(string accessToken, string tbCode, int trackableLogCount) {
            return base.Channel.GetTrackablesByTBCode(accessToken, tbCode, trackableLogCount);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for the tbCode lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrackablesByTBCode(string accessToken, string tbCode, int trackableLogCount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrackablesByTBCode(accessToken, tbCode, trackableLogCount, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the tbCode lookup, returning its response or throwing its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetTrackableResponse EndGetTrackablesByTBCode(System.IAsyncResult result) {
            return base.Channel.EndGetTrackablesByTBCode(result);
        }
        
        /// <summary>
        /// Token and tbCode are both strings read from slots 0 and 1, so their order is not checked
        /// at runtime; slot 2 unboxes to the log count.
        /// </summary>
        private System.IAsyncResult OnBeginGetTrackablesByTBCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string tbCode = ((string)(inValues[1]));
            int trackableLogCount = ((int)(inValues[2]));
            return this.BeginGetTrackablesByTBCode(accessToken, tbCode, trackableLogCount, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetTrackablesByTBCode(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetTrackableResponse retVal = this.EndGetTrackablesByTBCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTrackablesByTBCodeCompleted when subscribed; otherwise the result is
        /// discarded.
        /// </summary>
        private void OnGetTrackablesByTBCodeCompleted(object state) {
            if ((this.GetTrackablesByTBCodeCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrackablesByTBCodeCompleted(this, new MapSend.GroundSpeakAPI.GetTrackablesByTBCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void GetTrackablesByTBCodeAsync(string accessToken, string tbCode, int trackableLogCount) {
            this.GetTrackablesByTBCodeAsync(accessToken, tbCode, trackableLogCount, null);
        }
        
        /// <summary>
        /// Event-based start for the tbCode lookup; it returns immediately.
        /// </summary>
        public void GetTrackablesByTBCodeAsync(string accessToken, string tbCode, int trackableLogCount, object userState) {
            // Delegates are built lazily and cached for later calls.
            if ((this.onBeginGetTrackablesByTBCodeDelegate == null)) {
                this.onBeginGetTrackablesByTBCodeDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.BeginOperationDelegate(this.OnBeginGetTrackablesByTBCode);
            }
            if ((this.onEndGetTrackablesByTBCodeDelegate == null)) {
                this.onEndGetTrackablesByTBCodeDelegate = new System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.EndOperationDelegate(this.OnEndGetTrackablesByTBCode);
            }
            if ((this.onGetTrackablesByTBCodeCompletedDelegate == null)) {
                this.onGetTrackablesByTBCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrackablesByTBCodeCompleted);
            }
            // Packing order token, tbCode, trackableLogCount matches the reads in
            // OnBeginGetTrackablesByTBCode.
            base.InvokeAsync(this.onBeginGetTrackablesByTBCodeDelegate, new object[] {
                        accessToken,
                        tbCode,
                        trackableLogCount}, this.onEndGetTrackablesByTBCodeDelegate, this.onGetTrackablesByTBCodeCompletedDelegate, userState);
        }
    #endregion Methods to get trackables by Trackable Code

    #region Methods to get list of trackables in a cache

        /// <summary>
        /// Blocking call listing trackables in one cache, one page at a time: startIndex and
        /// maxPerPage select the page, and trackableLogCount is passed through unchanged.
        /// </summary>
        public MapSend.GroundSpeakAPI.GetTrackableResponse GetTrackablesInCache(string accessToken, string cacheCode, int startIndex, int maxPerPage, int trackableLogCount) {
            return base.Channel.GetTrackablesInCache(accessToken, cacheCode, startIndex, maxPerPage, trackableLogCount);
        }
        
        /// <summary>
        /// Begin half of the Begin/End pair for the in-cache listing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrackablesInCache(string accessToken, string cacheCode, int startIndex, int maxPerPage, int trackableLogCount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrackablesInCache(accessToken, cacheCode, startIndex, maxPerPage, trackableLogCount, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the listing call, returning the GetTrackableResponse or throwing its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MapSend.GroundSpeakAPI.GetTrackableResponse EndGetTrackablesInCache(System.IAsyncResult result) {
            return base.Channel.EndGetTrackablesInCache(result);
        }
        
        /// <summary>
        /// Three int slots follow the two strings: 2 startIndex, 3 maxPerPage, 4 trackableLogCount.
        /// Packing them in a different order would silently swap paging values, not throw.
        /// </summary>
        private System.IAsyncResult OnBeginGetTrackablesInCache(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            int startIndex = ((int)(inValues[2]));
            int maxPerPage = ((int)(inValues[3]));
            int trackableLogCount = ((int)(inValues[4]));
            return this.BeginGetTrackablesInCache(accessToken, cacheCode, startIndex, maxPerPage, trackableLogCount, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the listing response in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetTrackablesInCache(System.IAsyncResult result) {
            MapSend.GroundSpeakAPI.GetTrackableResponse retVal = this.EndGetTrackablesInCache(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTrackablesInCacheCompleted with typed args built from the base completion args
        /// when a handler is attached.
        /// </summary>
        private void OnGetTrackablesInCacheCompleted(object state) {
            if ((this.GetTrackablesInCacheCompleted != null)) {
                System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MapSend.GroundSpeakAPI.ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrackablesInCacheCompleted(this, new MapSend.GroundSpeakAPI.GetTrackablesInCacheCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload: forwards all five arguments with a null userState to the overload
        /// that takes userState.
        /// </summary>
        public void GetTrackablesInCacheAsync(string accessToken, string cacheCode, int startIndex, int maxPerPage, int trackableLogCount) {
            this.GetTrackablesInCacheAsync(accessToken, cacheCode, startIndex, maxPerPage, trackableLogCount, null);
        }
        #endregion Methods to get list of trackables in a cache
    }
}
