/*
 * Event arguments for the Live client's asynchronous calls. One generic base keeps the raw results
 * array along with the call's error, cancel flag and user state, and returns the typed response
 * through Result. Each subclass below only fixes T to one operation's response type and passes its
 * four arguments straight to the base. Many operations share a response type, so a handler written
 * for one args class can read the Result of several others, e.g. the five that yield
 * GetGeocacheDataResponse.
 */
namespace MapSend.GroundSpeakAPI {
    using System;
    using System.ComponentModel;

    /// <summary>
    /// What a LiveClient Completed event carries: the operation's response in Result. Reading
    /// Result after a failed or cancelled call throws, with the call's error as the inner exception.
    /// </summary>
    public class LiveCompletedEventArgs<T> : AsyncCompletedEventArgs {
        /// <summary>
        /// The operation's outputs as the asynchronous call produced them. Result reads element 0
        /// only, so any further entries are not exposed.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The error, cancel flag and user state go to AsyncCompletedEventArgs, which exposes them
        /// as Error, Cancelled and UserState. UserState is the object given when the call was
        /// started, so a handler can tell overlapping calls apart.
        /// </summary>
        public LiveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            // The array is kept by reference, so Result sees whatever sits in slot 0 when it is
            // read.
            this.results = results;
        }

        public T Result {
            get {
                // Throws before touching results. An error wins and comes wrapped in a
                // TargetInvocationException; otherwise a cancelled call gives an
                // InvalidOperationException. Test Error and Cancelled first to avoid the throw.
                base.RaiseExceptionIfNecessary();
                // A null in slot 0 comes out as null for class types such as StatusResponse; an
                // object of another type makes the cast throw InvalidCastException.
                return ((T)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetMembershipTypesResponse has no members, so Result is an object with nothing to read. The
    /// same holds for each args class below whose response is one of the empty contracts.
    /// </summary>
    public class GetMembershipTypesCompletedEventArgs : LiveCompletedEventArgs<GetMembershipTypesResponse> {
        public GetMembershipTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result.Limits holds the APILimits, but only once Result.Status.StatusCode is 0.
    /// </summary>
    public class GetAPILimitsCompletedEventArgs : LiveCompletedEventArgs<GetAPILimitsResponse> {
        public GetAPILimitsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetSiteStatsCompletedEventArgs : LiveCompletedEventArgs<GetSiteStatsResponse> {
        public GetSiteStatsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetServerDetailsCompletedEventArgs : LiveCompletedEventArgs<GetServerDetailsResponse> {
        public GetServerDetailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result is a GetStatusMessageResponse, one of the empty contracts, so apart from Error and
    /// Cancelled it tells nothing.
    /// </summary>
    public class GetStatusMessagesCompletedEventArgs : LiveCompletedEventArgs<GetStatusMessageResponse> {
        public GetStatusMessagesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetImagesForGeocacheCompletedEventArgs : LiveCompletedEventArgs<GetImagesForGeocacheResponse> {
        public GetImagesForGeocacheCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetWptLogTypesCompletedEventArgs : LiveCompletedEventArgs<GetWptLogTypesResponse> {
        public GetWptLogTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetGeocacheTypesCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheTypesResponse> {
        public GetGeocacheTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetGeocacheDataTypesCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheDataTypesResponse> {
        public GetGeocacheDataTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result.PocketQueryList gives each pocket query's GUID, Name and DateLastGenerated, after
    /// Result.Status is checked.
    /// </summary>
    public class GetPocketQueryListCompletedEventArgs : LiveCompletedEventArgs<GetPocketQueryListResponse> {
        public GetPocketQueryListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Despite its name, Result here is a GetGeocacheDataResponse, read like a search reply through
    /// Status, Geocaches and CacheLimits.
    /// </summary>
    public class GetPocketQueryDataCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheDataResponse> {
        public GetPocketQueryDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result is an empty contract, unlike the zipped-file reply below it.
    /// </summary>
    public class GetPocketQueryUrlsCompletedEventArgs : LiveCompletedEventArgs<GetPocketQueryUrlsResponse> {
        public GetPocketQueryUrlsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result.ZippedFile holds the archive as base64 text, to be decoded into bytes before it is
    /// unzipped.
    /// </summary>
    public class GetPocketQueryZippedFileCompletedEventArgs : LiveCompletedEventArgs<GetPocketQueryZippedFileResponse> {
        public GetPocketQueryZippedFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// This and the other trackable operations, by code, in a cache, a user's and owned, all yield
    /// GetTrackableResponse.
    /// </summary>
    public class GetTrackablesByTrackingNumberCompletedEventArgs : LiveCompletedEventArgs<GetTrackableResponse> {
        public GetTrackablesByTrackingNumberCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetTrackablesByTBCodeCompletedEventArgs : LiveCompletedEventArgs<GetTrackableResponse> {
        public GetTrackablesByTBCodeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetTrackablesInCacheCompletedEventArgs : LiveCompletedEventArgs<GetTrackableResponse> {
        public GetTrackablesInCacheCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetTrackableTravelListCompletedEventArgs : LiveCompletedEventArgs<GetTrackableTravelResponse> {
        public GetTrackableTravelListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetAttributeTypesDataCompletedEventArgs : LiveCompletedEventArgs<GetAttributeTypesDataResponse> {
        public GetAttributeTypesDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// GetUserCredentialsResponse is an empty contract, so Result carries no credentials to read.
    /// </summary>
    public class GetUserCredentialsCompletedEventArgs : LiveCompletedEventArgs<GetUserCredentialsResponse> {
        public GetUserCredentialsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Calls that report only success or failure carry a bare StatusResponse: this one,
    /// DeleteUserWaypoint, UpdateCacheNote, AddGeocachesToBookmarkList and one device-tile call. A
    /// StatusCode of 0 means success.
    /// </summary>
    public class DeleteCacheNoteCompletedEventArgs : LiveCompletedEventArgs<StatusResponse> {
        public DeleteCacheNoteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Shares GetGeocacheLogResponse with GetUsersGeocacheLogs further down.
    /// </summary>
    public class GetGeocacheLogsByCacheCodeCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheLogResponse> {
        public GetGeocacheLogsByCacheCodeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetTrackableLogsByTBCodeCompletedEventArgs : LiveCompletedEventArgs<GetTrackableLogsResponse> {
        public GetTrackableLogsByTBCodeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUsersCacheNotesCompletedEventArgs : LiveCompletedEventArgs<GetUsersCacheNotesResponse> {
        public GetUsersCacheNotesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUserWaypointsCompletedEventArgs : LiveCompletedEventArgs<GetUserWaypointsResponse> {
        public GetUserWaypointsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class DeleteUserWaypointCompletedEventArgs : LiveCompletedEventArgs<StatusResponse> {
        public DeleteUserWaypointCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// One of the five args classes carrying GetGeocacheDataResponse, so a search-result handler
    /// can read its Result unchanged.
    /// </summary>
    public class GetCacheByTileGuidCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheDataResponse> {
        public GetCacheByTileGuidCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Adding and removing a favourite point both yield FavoritePointsSummaryResponse, an empty
    /// contract.
    /// </summary>
    public class AddFavoritePointToCacheCompletedEventArgs : LiveCompletedEventArgs<FavoritePointsSummaryResponse> {
        public AddFavoritePointToCacheCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class RemoveFavoritePointFromCacheCompletedEventArgs : LiveCompletedEventArgs<FavoritePointsSummaryResponse> {
        public RemoveFavoritePointFromCacheCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUsersFavoritePointsCompletedEventArgs : LiveCompletedEventArgs<GetUserFavoritePointsResponse> {
        public GetUsersFavoritePointsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUsersWhoFavoritedCacheCompletedEventArgs : LiveCompletedEventArgs<GetUsersWhoFavoritedCacheResponse> {
        public GetUsersWhoFavoritedCacheCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCacheIdsFavoritedByUserCompletedEventArgs : LiveCompletedEventArgs<GetCacheIdsFavoritedByUserResponse> {
        public GetCacheIdsFavoritedByUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCachesFavoritedByUserCompletedEventArgs : LiveCompletedEventArgs<GetCachesFavoritedByUserResponse> {
        public GetCachesFavoritedByUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Shares GetBookmarkListsResponse with GetBookmarkListsByUserID below it.
    /// </summary>
    public class GetBookmarkListsForUserCompletedEventArgs : LiveCompletedEventArgs<GetBookmarkListsResponse> {
        public GetBookmarkListsForUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetBookmarkListsByUserIDCompletedEventArgs : LiveCompletedEventArgs<GetBookmarkListsResponse> {
        public GetBookmarkListsByUserIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Also GetGeocacheDataResponse, read the same way as SearchForGeocaches' Result.
    /// </summary>
    public class WindowsPhoneTileSearchCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheDataResponse> {
        public WindowsPhoneTileSearchCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class RegisterWP7DeviceTileCompletedEventArgs : LiveCompletedEventArgs<StatusResponse> {
        public RegisterWP7DeviceTileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUsersCacheCountsCompletedEventArgs : LiveCompletedEventArgs<GetUserCacheCountsResponse> {
        public GetUsersCacheCountsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUsersTrackablesCompletedEventArgs : LiveCompletedEventArgs<GetTrackableResponse> {
        public GetUsersTrackablesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetOwnedTrackablesCompletedEventArgs : LiveCompletedEventArgs<GetTrackableResponse> {
        public GetOwnedTrackablesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// GetUserGalleryResponse is an empty contract, as are the waypoint-save and image-upload
    /// replies below.
    /// </summary>
    public class GetUserGalleryCompletedEventArgs : LiveCompletedEventArgs<GetUserGalleryResponse> {
        public GetUserGalleryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SaveUserWaypointCompletedEventArgs : LiveCompletedEventArgs<SaveUserWaypointResponse> {
        public SaveUserWaypointCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetUsersGeocacheLogsCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheLogResponse> {
        public GetUsersGeocacheLogsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result is the next page of the search made earlier with the same access token. It is read
    /// the same way as SearchForGeocaches' Result, including CacheLimits.
    /// </summary>
    public class GetMoreGeocachesCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheDataResponse> {
        public GetMoreGeocachesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result.Geocaches holds lite or full records, as the request's IsLite asked, and
    /// Result.CacheLimits.CachesLeft tells how many full downloads remain.
    /// </summary>
    public class SearchForGeocachesCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheDataResponse> {
        public SearchForGeocachesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Both profile calls, for another user's profile and for your own, yield
    /// GetUserProfileResponse.
    /// </summary>
    public class GetAnotherUsersProfileCompletedEventArgs : LiveCompletedEventArgs<GetUserProfileResponse> {
        public GetAnotherUsersProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CreateFieldNoteAndPublishCompletedEventArgs : LiveCompletedEventArgs<CreateFieldNoteAndPublishResponse> {
        public CreateFieldNoteAndPublishCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchForSouvenirsByPublicGuidCompletedEventArgs : LiveCompletedEventArgs<SouvenirResponse> {
        public SearchForSouvenirsByPublicGuidCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Only a StatusResponse comes back; when StatusCode is not 0, StatusMessage gives the reason.
    /// </summary>
    public class UpdateCacheNoteCompletedEventArgs : LiveCompletedEventArgs<StatusResponse> {
        public UpdateCacheNoteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetYourUserProfileCompletedEventArgs : LiveCompletedEventArgs<GetUserProfileResponse> {
        public GetYourUserProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class UploadImageToGeocacheLogCompletedEventArgs : LiveCompletedEventArgs<UploadImageResponse> {
        public UploadImageToGeocacheLogCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CreateTrackableLogCompletedEventArgs : LiveCompletedEventArgs<CreateTrackableLogResponse> {
        public CreateTrackableLogCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetBookmarkListByGuidCompletedEventArgs : LiveCompletedEventArgs<GetBookmarkListResponse> {
        public GetBookmarkListByGuidCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class AddGeocachesToBookmarkListCompletedEventArgs : LiveCompletedEventArgs<StatusResponse> {
        public AddGeocachesToBookmarkListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Fixes T to GetGeocacheStatusResponse, an empty contract, so only Error, Cancelled and
    /// UserState carry anything.
    /// </summary>
    public class GetGeocacheStatusCompletedEventArgs : LiveCompletedEventArgs<GetGeocacheStatusResponse> {
        public GetGeocacheStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
