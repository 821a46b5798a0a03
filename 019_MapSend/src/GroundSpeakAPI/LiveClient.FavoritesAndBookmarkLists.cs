/*
 * Forwards service calls on LiveClient to the ILive channel held by ClientBase, for operations on
 * favorite points, bookmark lists, tile search, tile registration and user cache counts. An
 * operation can appear here in up to three forms: a blocking call that returns base.Channel's
 * response, a Begin/End pair on the channel's IAsyncResult pattern, and an event-based XAsync
 * method. The event form runs through ClientBase.InvokeAsync. XAsync packs its arguments into an
 * object array, and OnBeginX unpacks them by position and calls BeginX. OnEndX wraps EndX's
 * response in a one-element array, and OnXCompleted raises the XCompleted event with the results,
 * error, cancellation flag and user state. Each operation's three delegates live in instance
 * fields, are built on first use and are reused by every later call on the same client.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services;

namespace MapSend.GroundSpeakAPI
{
    public partial class LiveClient : System.ServiceModel.ClientBase<ILive>, ILive
    {

        /// <summary>
        /// InvokeAsync calls this as the BeginOperationDelegate with the array built in
        /// AddFavoritePointToCacheAsync. Index 0 must be the access token and index 1 the cache
        /// code. Both are strings, so if that array were reordered without changing these reads, no
        /// cast would fail and the two values would simply be sent swapped.
        /// </summary>
        private System.IAsyncResult OnBeginAddFavoritePointToCache(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            return this.BeginAddFavoritePointToCache(accessToken, cacheCode, callback, asyncState);
        }

        /// <summary>
        /// InvokeAsync calls this as the EndOperationDelegate once the Begin call has finished. The
        /// single response is wrapped in a one-element array because InvokeAsync carries results
        /// only as object[]. If EndAddFavoritePointToCache throws, InvokeAsync catches the
        /// exception and reports it as the Error of the completion args, so it does not escape to
        /// the caller.
        /// </summary>
        private object[] OnEndAddFavoritePointToCache(System.IAsyncResult result)
        {
            FavoritePointsSummaryResponse retVal = this.EndAddFavoritePointToCache(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// This SendOrPostCallback is posted by InvokeAsync through the AsyncOperation created when
        /// the call started. Handlers therefore run on the synchronization context captured at that
        /// moment, such as a UI thread, or on a thread-pool thread when none was current. With no
        /// handler attached nothing is raised and the response is dropped, although the service
        /// call itself has already run.
        /// </summary>
        private void OnAddFavoritePointToCacheCompleted(object state)
        {
            if ((this.AddFavoritePointToCacheCompleted != null))
            {
                // On this path state is the InvokeAsyncCompletedEventArgs built by InvokeAsync.
                // Its Results is the one-element array from OnEndAddFavoritePointToCache, and it
                // stays null when the Begin or End step threw and Error is set.
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.AddFavoritePointToCacheCompleted(this, new AddFavoritePointToCacheCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState, so handlers see UserState as null and cannot use it to tell
        /// overlapping add calls apart.
        /// </summary>
        public void AddFavoritePointToCacheAsync(string accessToken, string cacheCode)
        {
            this.AddFavoritePointToCacheAsync(accessToken, cacheCode, null);
        }

        /// <summary>
        /// Returns at once, and the outcome arrives only through AddFavoritePointToCacheCompleted.
        /// userState is handed back untouched as UserState on the completion args. This lets a
        /// caller match each result to its request when several calls are in flight on one client.
        /// </summary>
        public void AddFavoritePointToCacheAsync(string accessToken, string cacheCode, object userState)
        {
            // Each delegate is created on the first call and kept in its field. Later calls reuse
            // the same instances, so the binding to the private OnBegin, OnEnd and completion
            // methods is set once per client.
            if ((this.onBeginAddFavoritePointToCacheDelegate == null))
            {
                this.onBeginAddFavoritePointToCacheDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginAddFavoritePointToCache);
            }
            if ((this.onEndAddFavoritePointToCacheDelegate == null))
            {
                this.onEndAddFavoritePointToCacheDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndAddFavoritePointToCache);
            }
            if ((this.onAddFavoritePointToCacheCompletedDelegate == null))
            {
                this.onAddFavoritePointToCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddFavoritePointToCacheCompleted);
            }
            // The order here, accessToken then cacheCode, is the positional contract that
            // OnBeginAddFavoritePointToCache reads back by index.
            this.InvokeAsync(this.onBeginAddFavoritePointToCacheDelegate, new object[] {
                        accessToken,
                        cacheCode}, this.onEndAddFavoritePointToCacheDelegate, this.onAddFavoritePointToCacheCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks the calling thread until the reply arrives. Faults and communication exceptions
        /// raised by the channel propagate straight to the caller instead of going through an
        /// event.
        /// </summary>
        public FavoritePointsSummaryResponse RemoveFavoritePointFromCache(string accessToken, string cacheCode)
        {
            return base.Channel.RemoveFavoritePointFromCache(accessToken, cacheCode);
        }

        /// <summary>
        /// EditorBrowsableState.Advanced hides this Begin/End pair from default member listings in
        /// the editor. It is still public, and OnBeginRemoveFavoritePointFromCache and
        /// OnEndRemoveFavoritePointFromCache route the event-based call through it.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveFavoritePointFromCache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState)
        {
            // The returned IAsyncResult must be passed to EndRemoveFavoritePointFromCache, which
            // then yields the response or throws the call's error.
            return base.Channel.BeginRemoveFavoritePointFromCache(accessToken, cacheCode, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public FavoritePointsSummaryResponse EndRemoveFavoritePointFromCache(System.IAsyncResult result)
        {
            return base.Channel.EndRemoveFavoritePointFromCache(result);
        }

        /// <summary>
        /// Uses the same positional contract as the add variant: index 0 is the token and index 1
        /// is the cache code, matching the array built in RemoveFavoritePointFromCacheAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveFavoritePointFromCache(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            return this.BeginRemoveFavoritePointFromCache(accessToken, cacheCode, callback, asyncState);
        }

        /// <summary>
        /// Add and remove both return FavoritePointsSummaryResponse. Each has its own End wrapper,
        /// so the response is read from the IAsyncResult of the matching Begin call.
        /// </summary>
        private object[] OnEndRemoveFavoritePointFromCache(System.IAsyncResult result)
        {
            FavoritePointsSummaryResponse retVal = this.EndRemoveFavoritePointFromCache(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Add and remove share a response type, but each raises its own event with its own
        /// event-args type. A handler on AddFavoritePointToCacheCompleted therefore never receives
        /// a remove result.
        /// </summary>
        private void OnRemoveFavoritePointFromCacheCompleted(object state)
        {
            if ((this.RemoveFavoritePointFromCacheCompleted != null))
            {
                // InvokeAsync catches exceptions thrown by the Begin step, including a failed
                // argument cast in OnBeginRemoveFavoritePointFromCache. They also arrive here as
                // e.Error rather than being thrown from RemoveFavoritePointFromCacheAsync.
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveFavoritePointFromCacheCompleted(this, new RemoveFavoritePointFromCacheCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RemoveFavoritePointFromCacheAsync(string accessToken, string cacheCode)
        {
            this.RemoveFavoritePointFromCacheAsync(accessToken, cacheCode, null);
        }

        /// <summary>
        /// Uses the same three-delegate setup as AddFavoritePointToCacheAsync but with separate
        /// fields. Each operation's callbacks therefore stay bound to its own Begin, End and
        /// completion methods.
        /// </summary>
        public void RemoveFavoritePointFromCacheAsync(string accessToken, string cacheCode, object userState)
        {
            if ((this.onBeginRemoveFavoritePointFromCacheDelegate == null))
            {
                this.onBeginRemoveFavoritePointFromCacheDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginRemoveFavoritePointFromCache);
            }
            if ((this.onEndRemoveFavoritePointFromCacheDelegate == null))
            {
                this.onEndRemoveFavoritePointFromCacheDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndRemoveFavoritePointFromCache);
            }
            if ((this.onRemoveFavoritePointFromCacheCompletedDelegate == null))
            {
                this.onRemoveFavoritePointFromCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveFavoritePointFromCacheCompleted);
            }
            // accessToken goes at index 0 and cacheCode at index 1, the order
            // OnBeginRemoveFavoritePointFromCache expects.
            this.InvokeAsync(this.onBeginRemoveFavoritePointFromCacheDelegate, new object[] {
                        accessToken,
                        cacheCode}, this.onEndRemoveFavoritePointFromCacheDelegate, this.onRemoveFavoritePointFromCacheCompletedDelegate, userState);
        }

        /// <summary>
        /// Only the access token is sent with this call, unlike the calls that also take a cache
        /// code.
        /// </summary>
        public GetUserFavoritePointsResponse GetUsersFavoritePoints(string accessToken)
        {
            return base.Channel.GetUsersFavoritePoints(accessToken);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsersFavoritePoints(string accessToken, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUsersFavoritePoints(accessToken, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetUserFavoritePointsResponse EndGetUsersFavoritePoints(System.IAsyncResult result)
        {
            return base.Channel.EndGetUsersFavoritePoints(result);
        }

        /// <summary>
        /// Reads only index 0 because GetUsersFavoritePointsAsync packs a one-element array.
        /// Reading index 1 here would throw IndexOutOfRangeException, which InvokeAsync would
        /// report as the completion Error.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersFavoritePoints(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetUsersFavoritePoints(accessToken, callback, asyncState);
        }

        /// <summary>
        /// The one-element array built here becomes e.Results in OnGetUsersFavoritePointsCompleted,
        /// which hands it to GetUsersFavoritePointsCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetUsersFavoritePoints(System.IAsyncResult result)
        {
            GetUserFavoritePointsResponse retVal = this.EndGetUsersFavoritePoints(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs only after the End step or a failure. Cancelled and UserState come from the
        /// AsyncOperation created when GetUsersFavoritePointsAsync called InvokeAsync.
        /// </summary>
        private void OnGetUsersFavoritePointsCompleted(object state)
        {
            if ((this.GetUsersFavoritePointsCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersFavoritePointsCompleted(this, new GetUsersFavoritePointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetUsersFavoritePointsAsync(string accessToken)
        {
            // With a null userState, UserState on the completion args is null.
            this.GetUsersFavoritePointsAsync(accessToken, null);
        }

        /// <summary>
        /// InvokeAsync creates an AsyncOperation from userState through AsyncOperationManager. That
        /// is where the synchronization context used to raise GetUsersFavoritePointsCompleted is
        /// captured. For example, a call made on a UI thread gets its event back on that thread.
        /// </summary>
        public void GetUsersFavoritePointsAsync(string accessToken, object userState)
        {
            if ((this.onBeginGetUsersFavoritePointsDelegate == null))
            {
                this.onBeginGetUsersFavoritePointsDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUsersFavoritePoints);
            }
            if ((this.onEndGetUsersFavoritePointsDelegate == null))
            {
                this.onEndGetUsersFavoritePointsDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUsersFavoritePoints);
            }
            if ((this.onGetUsersFavoritePointsCompletedDelegate == null))
            {
                this.onGetUsersFavoritePointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersFavoritePointsCompleted);
            }
            // One-element array holding the token, read back at index 0 by
            // OnBeginGetUsersFavoritePoints.
            this.InvokeAsync(this.onBeginGetUsersFavoritePointsDelegate, new object[] {
                        accessToken}, this.onEndGetUsersFavoritePointsDelegate, this.onGetUsersFavoritePointsCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes the same token and cache code pair as the add and remove calls but returns a
        /// GetUsersWhoFavoritedCacheResponse.
        /// </summary>
        public GetUsersWhoFavoritedCacheResponse GetUsersWhoFavoritedCache(string accessToken, string cacheCode)
        {
            return base.Channel.GetUsersWhoFavoritedCache(accessToken, cacheCode);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsersWhoFavoritedCache(string accessToken, string cacheCode, System.AsyncCallback callback, object asyncState)
        {
            // The same callback and asyncState that InvokeAsync passed to
            // OnBeginGetUsersWhoFavoritedCache are forwarded here. The channel later invokes that
            // callback, and that is how InvokeAsync learns the call has finished.
            return base.Channel.BeginGetUsersWhoFavoritedCache(accessToken, cacheCode, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetUsersWhoFavoritedCacheResponse EndGetUsersWhoFavoritedCache(System.IAsyncResult result)
        {
            return base.Channel.EndGetUsersWhoFavoritedCache(result);
        }

        private System.IAsyncResult OnBeginGetUsersWhoFavoritedCache(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Index 0 is the token and index 1 is the cache code, the order
            // GetUsersWhoFavoritedCacheAsync uses when building the array.
            string accessToken = ((string)(inValues[0]));
            string cacheCode = ((string)(inValues[1]));
            return this.BeginGetUsersWhoFavoritedCache(accessToken, cacheCode, callback, asyncState);
        }

        /// <summary>
        /// Called by InvokeAsync, either from its completion callback or directly when the Begin
        /// step reports CompletedSynchronously; in either case the response comes back as a
        /// one-element array.
        /// </summary>
        private object[] OnEndGetUsersWhoFavoritedCache(System.IAsyncResult result)
        {
            GetUsersWhoFavoritedCacheResponse retVal = this.EndGetUsersWhoFavoritedCache(result);
            return new object[] {
                    retVal};
        }

        private void OnGetUsersWhoFavoritedCacheCompleted(object state)
        {
            // Reading the event field and testing it for null skips raising the event when no
            // handler is attached.
            if ((this.GetUsersWhoFavoritedCacheCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersWhoFavoritedCacheCompleted(this, new GetUsersWhoFavoritedCacheCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetUsersWhoFavoritedCacheAsync(string accessToken, string cacheCode)
        {
            this.GetUsersWhoFavoritedCacheAsync(accessToken, cacheCode, null);
        }

        /// <summary>
        /// Uses the same lazy delegate setup as the other XAsync methods; the three fields for this
        /// operation are filled on the first call only.
        /// </summary>
        public void GetUsersWhoFavoritedCacheAsync(string accessToken, string cacheCode, object userState)
        {
            if ((this.onBeginGetUsersWhoFavoritedCacheDelegate == null))
            {
                this.onBeginGetUsersWhoFavoritedCacheDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetUsersWhoFavoritedCache);
            }
            if ((this.onEndGetUsersWhoFavoritedCacheDelegate == null))
            {
                this.onEndGetUsersWhoFavoritedCacheDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetUsersWhoFavoritedCache);
            }
            if ((this.onGetUsersWhoFavoritedCacheCompletedDelegate == null))
            {
                this.onGetUsersWhoFavoritedCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersWhoFavoritedCacheCompleted);
            }
            // The array order, token then cache code, must stay in step with
            // OnBeginGetUsersWhoFavoritedCache.
            this.InvokeAsync(this.onBeginGetUsersWhoFavoritedCacheDelegate, new object[] {
                        accessToken,
                        cacheCode}, this.onEndGetUsersWhoFavoritedCacheDelegate, this.onGetUsersWhoFavoritedCacheCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes only a token, like GetCachesFavoritedByUser. The two differ in response type:
        /// GetCacheIdsFavoritedByUserResponse here, GetCachesFavoritedByUserResponse there.
        /// </summary>
        public GetCacheIdsFavoritedByUserResponse GetCacheIdsFavoritedByUser(string accessToken)
        {
            return base.Channel.GetCacheIdsFavoritedByUser(accessToken);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCacheIdsFavoritedByUser(string accessToken, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCacheIdsFavoritedByUser(accessToken, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetCacheIdsFavoritedByUserResponse EndGetCacheIdsFavoritedByUser(System.IAsyncResult result)
        {
            return base.Channel.EndGetCacheIdsFavoritedByUser(result);
        }

        /// <summary>
        /// Single-argument unpacking, mirroring the one-element array from
        /// GetCacheIdsFavoritedByUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetCacheIdsFavoritedByUser(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetCacheIdsFavoritedByUser(accessToken, callback, asyncState);
        }

        private object[] OnEndGetCacheIdsFavoritedByUser(System.IAsyncResult result)
        {
            GetCacheIdsFavoritedByUserResponse retVal = this.EndGetCacheIdsFavoritedByUser(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetCacheIdsFavoritedByUserCompleted with event args of its own type, separate
        /// from the GetCachesFavoritedByUser event even though both calls take only a token.
        /// </summary>
        private void OnGetCacheIdsFavoritedByUserCompleted(object state)
        {
            if ((this.GetCacheIdsFavoritedByUserCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCacheIdsFavoritedByUserCompleted(this, new GetCacheIdsFavoritedByUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCacheIdsFavoritedByUserAsync(string accessToken)
        {
            this.GetCacheIdsFavoritedByUserAsync(accessToken, null);
        }

        /// <summary>
        /// Same pattern as the other token-only XAsync methods. The outcome, including any error,
        /// is delivered only through GetCacheIdsFavoritedByUserCompleted.
        /// </summary>
        public void GetCacheIdsFavoritedByUserAsync(string accessToken, object userState)
        {
            if ((this.onBeginGetCacheIdsFavoritedByUserDelegate == null))
            {
                this.onBeginGetCacheIdsFavoritedByUserDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetCacheIdsFavoritedByUser);
            }
            if ((this.onEndGetCacheIdsFavoritedByUserDelegate == null))
            {
                this.onEndGetCacheIdsFavoritedByUserDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetCacheIdsFavoritedByUser);
            }
            if ((this.onGetCacheIdsFavoritedByUserCompletedDelegate == null))
            {
                this.onGetCacheIdsFavoritedByUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCacheIdsFavoritedByUserCompleted);
            }
            this.InvokeAsync(this.onBeginGetCacheIdsFavoritedByUserDelegate, new object[] {
                        accessToken}, this.onEndGetCacheIdsFavoritedByUserDelegate, this.onGetCacheIdsFavoritedByUserCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends only the token and returns GetCachesFavoritedByUserResponse, not the id response
        /// returned by GetCacheIdsFavoritedByUser.
        /// </summary>
        public GetCachesFavoritedByUserResponse GetCachesFavoritedByUser(string accessToken)
        {
            return base.Channel.GetCachesFavoritedByUser(accessToken);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCachesFavoritedByUser(string accessToken, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCachesFavoritedByUser(accessToken, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetCachesFavoritedByUserResponse EndGetCachesFavoritedByUser(System.IAsyncResult result)
        {
            return base.Channel.EndGetCachesFavoritedByUser(result);
        }

        /// <summary>
        /// Reads the one token that GetCachesFavoritedByUserAsync placed at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetCachesFavoritedByUser(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetCachesFavoritedByUser(accessToken, callback, asyncState);
        }

        private object[] OnEndGetCachesFavoritedByUser(System.IAsyncResult result)
        {
            GetCachesFavoritedByUserResponse retVal = this.EndGetCachesFavoritedByUser(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// When no handler is attached, the response wrapped by OnEndGetCachesFavoritedByUser is
        /// not delivered anywhere.
        /// </summary>
        private void OnGetCachesFavoritedByUserCompleted(object state)
        {
            if ((this.GetCachesFavoritedByUserCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCachesFavoritedByUserCompleted(this, new GetCachesFavoritedByUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCachesFavoritedByUserAsync(string accessToken)
        {
            this.GetCachesFavoritedByUserAsync(accessToken, null);
        }

        /// <summary>
        /// userState is passed through to the completion args unchanged, so callers can tag each
        /// request and recognize its result.
        /// </summary>
        public void GetCachesFavoritedByUserAsync(string accessToken, object userState)
        {
            if ((this.onBeginGetCachesFavoritedByUserDelegate == null))
            {
                this.onBeginGetCachesFavoritedByUserDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetCachesFavoritedByUser);
            }
            if ((this.onEndGetCachesFavoritedByUserDelegate == null))
            {
                this.onEndGetCachesFavoritedByUserDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetCachesFavoritedByUser);
            }
            if ((this.onGetCachesFavoritedByUserCompletedDelegate == null))
            {
                this.onGetCachesFavoritedByUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCachesFavoritedByUserCompleted);
            }
            this.InvokeAsync(this.onBeginGetCachesFavoritedByUserDelegate, new object[] {
                        accessToken}, this.onEndGetCachesFavoritedByUserDelegate, this.onGetCachesFavoritedByUserCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns GetBookmarkListsResponse from only a token. GetBookmarkListsByUserID returns the
        /// same type but also takes a userID.
        /// </summary>
        public GetBookmarkListsResponse GetBookmarkListsForUser(string accessToken)
        {
            return base.Channel.GetBookmarkListsForUser(accessToken);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBookmarkListsForUser(string accessToken, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBookmarkListsForUser(accessToken, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetBookmarkListsResponse EndGetBookmarkListsForUser(System.IAsyncResult result)
        {
            return base.Channel.EndGetBookmarkListsForUser(result);
        }

        /// <summary>
        /// Reads only index 0, matching the one-element array from GetBookmarkListsForUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetBookmarkListsForUser(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            return this.BeginGetBookmarkListsForUser(accessToken, callback, asyncState);
        }

        private object[] OnEndGetBookmarkListsForUser(System.IAsyncResult result)
        {
            GetBookmarkListsResponse retVal = this.EndGetBookmarkListsForUser(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// GetBookmarkListsForUser and GetBookmarkListsByUserID share a response type but have
        /// separate completion events and event-args types, so a handler attached to one does not
        /// receive results of the other.
        /// </summary>
        private void OnGetBookmarkListsForUserCompleted(object state)
        {
            if ((this.GetBookmarkListsForUserCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBookmarkListsForUserCompleted(this, new GetBookmarkListsForUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetBookmarkListsForUserAsync(string accessToken)
        {
            this.GetBookmarkListsForUserAsync(accessToken, null);
        }

        /// <summary>
        /// Same three-delegate setup as the other XAsync methods, using this operation's own
        /// fields.
        /// </summary>
        public void GetBookmarkListsForUserAsync(string accessToken, object userState)
        {
            if ((this.onBeginGetBookmarkListsForUserDelegate == null))
            {
                this.onBeginGetBookmarkListsForUserDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetBookmarkListsForUser);
            }
            if ((this.onEndGetBookmarkListsForUserDelegate == null))
            {
                this.onEndGetBookmarkListsForUserDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetBookmarkListsForUser);
            }
            if ((this.onGetBookmarkListsForUserCompletedDelegate == null))
            {
                this.onGetBookmarkListsForUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBookmarkListsForUserCompleted);
            }
            this.InvokeAsync(this.onBeginGetBookmarkListsForUserDelegate, new object[] {
                        accessToken}, this.onEndGetBookmarkListsForUserDelegate, this.onGetBookmarkListsForUserCompletedDelegate, userState);
        }

        /// <summary>
        /// The only operation here with a non-string scalar argument. userID is a long and goes to
        /// the channel unchanged, next to the token.
        /// </summary>
        public GetBookmarkListsResponse GetBookmarkListsByUserID(string accessToken, long userID)
        {
            return base.Channel.GetBookmarkListsByUserID(accessToken, userID);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBookmarkListsByUserID(string accessToken, long userID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBookmarkListsByUserID(accessToken, userID, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetBookmarkListsResponse EndGetBookmarkListsByUserID(System.IAsyncResult result)
        {
            return base.Channel.EndGetBookmarkListsByUserID(result);
        }

        /// <summary>
        /// inValues holds the token at index 0 and a boxed long at index 1, as built by
        /// GetBookmarkListsByUserIDAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetBookmarkListsByUserID(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string accessToken = ((string)(inValues[0]));
            // Unboxing needs the exact boxed type. The value was boxed as a long, so this cast
            // succeeds; casting the same object to int, or boxing an int there and casting it to
            // long, would throw InvalidCastException, which InvokeAsync would report as the
            // completion Error.
            long userID = ((long)(inValues[1]));
            return this.BeginGetBookmarkListsByUserID(accessToken, userID, callback, asyncState);
        }

        private object[] OnEndGetBookmarkListsByUserID(System.IAsyncResult result)
        {
            GetBookmarkListsResponse retVal = this.EndGetBookmarkListsByUserID(result);
            return new object[] {
                    retVal};
        }

        private void OnGetBookmarkListsByUserIDCompleted(object state)
        {
            if ((this.GetBookmarkListsByUserIDCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBookmarkListsByUserIDCompleted(this, new GetBookmarkListsByUserIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetBookmarkListsByUserIDAsync(string accessToken, long userID)
        {
            this.GetBookmarkListsByUserIDAsync(accessToken, userID, null);
        }

        /// <summary>
        /// userID is boxed into the argument array below, and OnBeginGetBookmarkListsByUserID
        /// unboxes it.
        /// </summary>
        public void GetBookmarkListsByUserIDAsync(string accessToken, long userID, object userState)
        {
            if ((this.onBeginGetBookmarkListsByUserIDDelegate == null))
            {
                this.onBeginGetBookmarkListsByUserIDDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginGetBookmarkListsByUserID);
            }
            if ((this.onEndGetBookmarkListsByUserIDDelegate == null))
            {
                this.onEndGetBookmarkListsByUserIDDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndGetBookmarkListsByUserID);
            }
            if ((this.onGetBookmarkListsByUserIDCompletedDelegate == null))
            {
                this.onGetBookmarkListsByUserIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBookmarkListsByUserIDCompleted);
            }
            // userID is boxed as Int64 here. For example, a userID of 42 becomes a boxed long at
            // index 1, which the (long) unbox in OnBeginGetBookmarkListsByUserID accepts.
            this.InvokeAsync(this.onBeginGetBookmarkListsByUserIDDelegate, new object[] {
                        accessToken,
                        userID}, this.onEndGetBookmarkListsByUserIDDelegate, this.onGetBookmarkListsByUserIDCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes one request object instead of separate arguments and returns a
        /// GetGeocacheDataResponse. This class never reads the request's fields; it only forwards
        /// the object.
        /// </summary>
        public GetGeocacheDataResponse WindowsPhoneTileSearch(WindowsPhoneTileSearchRequest request)
        {
            return base.Channel.WindowsPhoneTileSearch(request);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginWindowsPhoneTileSearch(WindowsPhoneTileSearchRequest request, System.AsyncCallback callback, object asyncState)
        {
            // Forwards the request object as given, together with the callback and state supplied
            // by the caller or by InvokeAsync.
            return base.Channel.BeginWindowsPhoneTileSearch(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetGeocacheDataResponse EndWindowsPhoneTileSearch(System.IAsyncResult result)
        {
            return base.Channel.EndWindowsPhoneTileSearch(result);
        }

        private System.IAsyncResult OnBeginWindowsPhoneTileSearch(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The whole request travels as the single element of the argument array. A null
            // request passes this cast unchanged and is handed on to BeginWindowsPhoneTileSearch.
            WindowsPhoneTileSearchRequest request = ((WindowsPhoneTileSearchRequest)(inValues[0]));
            return this.BeginWindowsPhoneTileSearch(request, callback, asyncState);
        }

        private object[] OnEndWindowsPhoneTileSearch(System.IAsyncResult result)
        {
            GetGeocacheDataResponse retVal = this.EndWindowsPhoneTileSearch(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises WindowsPhoneTileSearchCompleted with WindowsPhoneTileSearchCompletedEventArgs,
        /// built from the one-element result array, the error, the cancellation flag and the user
        /// state.
        /// </summary>
        private void OnWindowsPhoneTileSearchCompleted(object state)
        {
            if ((this.WindowsPhoneTileSearchCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.WindowsPhoneTileSearchCompleted(this, new WindowsPhoneTileSearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void WindowsPhoneTileSearchAsync(WindowsPhoneTileSearchRequest request)
        {
            this.WindowsPhoneTileSearchAsync(request, null);
        }

        /// <summary>
        /// Same lazy setup as the other operations. The request object is held by reference in the
        /// argument array until the Begin step runs, so changes made to it before then would be
        /// what gets sent.
        /// </summary>
        public void WindowsPhoneTileSearchAsync(WindowsPhoneTileSearchRequest request, object userState)
        {
            if ((this.onBeginWindowsPhoneTileSearchDelegate == null))
            {
                this.onBeginWindowsPhoneTileSearchDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginWindowsPhoneTileSearch);
            }
            if ((this.onEndWindowsPhoneTileSearchDelegate == null))
            {
                this.onEndWindowsPhoneTileSearchDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndWindowsPhoneTileSearch);
            }
            if ((this.onWindowsPhoneTileSearchCompletedDelegate == null))
            {
                this.onWindowsPhoneTileSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnWindowsPhoneTileSearchCompleted);
            }
            // One-element array holding the request, read back at index 0 by
            // OnBeginWindowsPhoneTileSearch.
            this.InvokeAsync(this.onBeginWindowsPhoneTileSearchDelegate, new object[] {
                        request}, this.onEndWindowsPhoneTileSearchDelegate, this.onWindowsPhoneTileSearchCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes a single request object and returns a StatusResponse.
        /// </summary>
        public StatusResponse RegisterWP7DeviceTile(RegisterWP7DeviceTileRequest request)
        {
            return base.Channel.RegisterWP7DeviceTile(request);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterWP7DeviceTile(RegisterWP7DeviceTileRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRegisterWP7DeviceTile(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public StatusResponse EndRegisterWP7DeviceTile(System.IAsyncResult result)
        {
            return base.Channel.EndRegisterWP7DeviceTile(result);
        }

        /// <summary>
        /// Same single-request unpacking as OnBeginWindowsPhoneTileSearch, with a
        /// RegisterWP7DeviceTileRequest at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginRegisterWP7DeviceTile(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RegisterWP7DeviceTileRequest request = ((RegisterWP7DeviceTileRequest)(inValues[0]));
            return this.BeginRegisterWP7DeviceTile(request, callback, asyncState);
        }

        /// <summary>
        /// The StatusResponse is wrapped in a one-element array for InvokeAsync, like every other
        /// End wrapper here.
        /// </summary>
        private object[] OnEndRegisterWP7DeviceTile(System.IAsyncResult result)
        {
            StatusResponse retVal = this.EndRegisterWP7DeviceTile(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// With no handler attached, the StatusResponse is dropped and only the service-side effect
        /// of the call remains.
        /// </summary>
        private void OnRegisterWP7DeviceTileCompleted(object state)
        {
            if ((this.RegisterWP7DeviceTileCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterWP7DeviceTileCompleted(this, new RegisterWP7DeviceTileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RegisterWP7DeviceTileAsync(RegisterWP7DeviceTileRequest request)
        {
            this.RegisterWP7DeviceTileAsync(request, null);
        }

        /// <summary>
        /// userState is carried through InvokeAsync and returned as UserState on
        /// RegisterWP7DeviceTileCompletedEventArgs.
        /// </summary>
        public void RegisterWP7DeviceTileAsync(RegisterWP7DeviceTileRequest request, object userState)
        {
            if ((this.onBeginRegisterWP7DeviceTileDelegate == null))
            {
                this.onBeginRegisterWP7DeviceTileDelegate = new System.ServiceModel.ClientBase<ILive>.BeginOperationDelegate(this.OnBeginRegisterWP7DeviceTile);
            }
            if ((this.onEndRegisterWP7DeviceTileDelegate == null))
            {
                this.onEndRegisterWP7DeviceTileDelegate = new System.ServiceModel.ClientBase<ILive>.EndOperationDelegate(this.OnEndRegisterWP7DeviceTile);
            }
            if ((this.onRegisterWP7DeviceTileCompletedDelegate == null))
            {
                this.onRegisterWP7DeviceTileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterWP7DeviceTileCompleted);
            }
            // The request goes as the only element, the layout that OnBeginRegisterWP7DeviceTile
            // expects.
            this.InvokeAsync(this.onBeginRegisterWP7DeviceTileDelegate, new object[] {
                        request}, this.onEndRegisterWP7DeviceTileDelegate, this.onRegisterWP7DeviceTileCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes a GetUsersCacheCountsRequest and returns a GetUserCacheCountsResponse.
        /// </summary>
        public GetUserCacheCountsResponse GetUsersCacheCounts(GetUsersCacheCountsRequest request)
        {
            return base.Channel.GetUsersCacheCounts(request);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsersCacheCounts(GetUsersCacheCountsRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUsersCacheCounts(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public GetUserCacheCountsResponse EndGetUsersCacheCounts(System.IAsyncResult result)
        {
            return base.Channel.EndGetUsersCacheCounts(result);
        }

        /// <summary>
        /// Reads the request object from index 0, the single slot of this operation's argument
        /// array.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersCacheCounts(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            GetUsersCacheCountsRequest request = ((GetUsersCacheCountsRequest)(inValues[0]));
            return this.BeginGetUsersCacheCounts(request, callback, asyncState);
        }

        /// <summary>
        /// EndGetUsersCacheCounts returns the response or throws; a throw here is caught by
        /// InvokeAsync and becomes the completion Error.
        /// </summary>
        private object[] OnEndGetUsersCacheCounts(System.IAsyncResult result)
        {
            GetUserCacheCountsResponse retVal = this.EndGetUsersCacheCounts(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetUsersCacheCountsCompleted with GetUsersCacheCountsCompletedEventArgs, which
        /// carry the results, error, cancellation flag and user state of the InvokeAsync call.
        /// </summary>
        private void OnGetUsersCacheCountsCompleted(object state)
        {
            if ((this.GetUsersCacheCountsCompleted != null))
            {
                System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILive>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersCacheCountsCompleted(this, new GetUsersCacheCountsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState to the overload that takes one, so the completion args for this
        /// call carry a null UserState.
        /// </summary>
        public void GetUsersCacheCountsAsync(GetUsersCacheCountsRequest request)
        {
            this.GetUsersCacheCountsAsync(request, null);
        }
    }
}
