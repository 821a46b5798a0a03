/*
 * Data contracts through which the data contract serializer reads and writes the Live service's
 * messages. Each class maps to an XML element in one shared namespace, and only members marked
 * DataMember travel. Requests carry the caller's access token, and responses pair a StatusResponse
 * with their payload, so a reader checks Status before using the rest. A geocache search is one
 * SearchForGeocachesRequest with one property per filter kind, each typed with its concrete
 * BaseGeocacheFilter subclass; FilterForm builds the same subclasses as a list. Search results,
 * later pages and pocket-query data all come back as GetGeocacheDataResponse, which holds Geocache
 * objects with their logs, attributes, trackables and extra waypoints.
 */
namespace MapSend.GroundSpeakAPI {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    // The rest of the Live service's data contracts: the ones the program reads and writes carry
    // the members it uses; the others are named by ILive's operations only and stay empty.

    #region Status and limits

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class StatusResponse {
        /// <summary>0 means the call succeeded; otherwise StatusMessage says why it did not.</summary>
        [DataMember] public int StatusCode { get; set; }
        [DataMember] public string StatusMessage { get; set; }
    }

    /// <summary>
    /// No contract sets a Name, so each one's wire name is its class name in the attribute's
    /// namespace. Renaming a class or editing the namespace string stops the serializer matching
    /// the service's elements, and the members then read as null or default.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class APILimits {
        [DataMember] public MembershipLevel ForMembershipType { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetAPILimitsResponse {
        /// <summary>
        /// Read Limits only after Status.StatusCode is 0; the two arrive side by side in the one
        /// response.
        /// </summary>
        [DataMember] public StatusResponse Status { get; set; }
        [DataMember] public APILimits Limits { get; set; }
    }

    /// <summary>
    /// Travels inside GetGeocacheDataResponse.CacheLimits, so each search reply tells the account's
    /// remaining full downloads.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class CacheLimit {
        /// <summary>Full geocaches the account may still download today.</summary>
        [DataMember] public int CachesLeft { get; set; }
    }

    #endregion

    #region Geocache searches

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class SearchForGeocachesRequest {
        /// <summary>
        /// No member sets an Order, so the serializer writes and expects members alphabetically
        /// (AccessToken, BookmarksExclude, CacheCode, Difficulty, ...), not in declaration order. A
        /// renamed property therefore also moves in the message, and an element arriving out of
        /// that order is not read. FilterForm refuses a web search while the service's AccessToken
        /// is null.
        /// </summary>
        [DataMember] public string AccessToken { get; set; }
        /// <summary>
        /// True asks for the shorter records, in which the Geocache members below its marker
        /// comment stay unfilled.
        /// </summary>
        [DataMember] public bool IsLite { get; set; }
        /// <summary>
        /// Caps the geocaches in this first reply; GetMoreGeocachesRequest carries its own
        /// MaxPerPage for later pages.
        /// </summary>
        [DataMember] public int MaxPerPage { get; set; }
        /// <summary>
        /// FilterForm fills this from the map centre, negating the camera's y for Latitude, and
        /// from its radius box in kilometres.
        /// </summary>
        [DataMember] public PointRadiusFilter PointRadius { get; set; }
        /// <summary>
        /// A filter left null is still written, as a nil element, because EmitDefaultValue keeps
        /// its default of true.
        /// </summary>
        [DataMember] public NotFoundByUsersFilter NotFoundByUsers { get; set; }
        [DataMember] public TerrainFilter Terrain { get; set; }
        [DataMember] public GeocacheNameFilter GeocacheName { get; set; }
        [DataMember] public DifficultyFilter Difficulty { get; set; }
        [DataMember] public CacheCodeFilter CacheCode { get; set; }
        /// <summary>
        /// Holds ids from FilterForm's GeocacheTypes table, and is set only when some types are
        /// unchecked.
        /// </summary>
        [DataMember] public GeocacheTypeFilter GeocacheType { get; set; }
        [DataMember] public GeocacheContainerSizeFilter GeocacheContainerSize { get; set; }
        /// <summary>
        /// This property and the other properties typed with a one-line empty class below can only
        /// go out as empty or nil elements, since those classes carry no members.
        /// </summary>
        [DataMember] public GeocacheExclusionsFilter GeocacheExclusions { get; set; }
        [DataMember] public FavoritePointsFilter FavoritePoints { get; set; }
        [DataMember] public HiddenByUsersFilter HiddenByUsers { get; set; }
        [DataMember] public NotHiddenByUsersFilter NotHiddenByUsers { get; set; }
        [DataMember] public ViewportFilter Viewport { get; set; }
        [DataMember] public BookmarksExcludeFilter BookmarksExclude { get; set; }
        [DataMember] public TrackableCountFilter TrackableCount { get; set; }
    }

    /// <summary>
    /// Asks for the next page of the last search made with the same access token.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetMoreGeocachesRequest : IExtensibleDataObject {
        /// <summary>
        /// Keeps any elements this class does not know when it is read, so they are written back if
        /// the same object is serialized again; it is not itself a DataMember.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string AccessToken { get; set; }
        [DataMember] public bool IsLite { get; set; }
        [DataMember] public int StartIndex { get; set; }
        [DataMember] public int MaxPerPage { get; set; }
    }

    /// <summary>
    /// The one reply type for searches, later pages and pocket-query data: LiveClient's args for
    /// SearchForGeocaches, GetMoreGeocaches, GetPocketQueryData, GetCacheByTileGuid and
    /// WindowsPhoneTileSearch all carry it.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetGeocacheDataResponse : IExtensibleDataObject {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public StatusResponse Status { get; set; }
        /// <summary>
        /// Read only after Status.StatusCode is 0. The serializer runs no constructors or
        /// initializers, so an absent element leaves null here, not an empty list.
        /// </summary>
        [DataMember] public List<Geocache> Geocaches { get; set; }
        [DataMember] public CacheLimit CacheLimits { get; set; }
    }

    /// <summary>
    /// Plain degrees as doubles. FilterForm writes Latitude as the negated map y and Longitude as
    /// the map x, e.g. a centre of (13.4, -52.5) becomes latitude 52.5, longitude 13.4.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class LatLngPoint {
        [DataMember] public double Latitude { get; set; }
        [DataMember] public double Longitude { get; set; }
    }

    /// <summary>
    /// The common base of the search filters. It carries no members itself, so a subclass's own
    /// DataMembers are all that travel. The request types each filter property with its concrete
    /// subclass, so the serializer never has to resolve a base-typed filter there.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class BaseGeocacheFilter {
    }

    /// <summary>Geocaches within DistanceInMeters of Point.</summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class PointRadiusFilter : BaseGeocacheFilter {
        [DataMember] public LatLngPoint Point { get; set; }
        /// <summary>
        /// FilterForm sets this to the radius box times 1000, cut toward zero to a whole metre: 2.5
        /// km gives 2500, and 1.2345 km gives 1234.
        /// </summary>
        [DataMember] public long DistanceInMeters { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class CacheCodeFilter : BaseGeocacheFilter {
        [DataMember] public List<string> CacheCodes { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class GeocacheTypeFilter : BaseGeocacheFilter {
        /// <summary>
        /// Filled in the checked list's order, e.g. Traditional and Multi-cache checked give [2,
        /// 3]. With nothing checked, FilterForm still adds this filter, carrying an empty list.
        /// </summary>
        [DataMember] public List<long> GeocacheTypeIds { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class GeocacheContainerSizeFilter : BaseGeocacheFilter {
        /// <summary>
        /// Micro and Regular checked give [2, 3]; with all six checked, FilterForm sends no size
        /// filter at all.
        /// </summary>
        [DataMember] public List<long> GeocacheContainerSizeIds { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class TerrainFilter : BaseGeocacheFilter {
        /// <summary>
        /// FilterForm adds a TerrainFilter only when its min box is above its lowest value or its
        /// max box below its highest, converting both bounds from decimal.
        /// </summary>
        [DataMember] public double MinTerrain { get; set; }
        [DataMember] public double MaxTerrain { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    [Serializable]
    public class DifficultyFilter : BaseGeocacheFilter {
        /// <summary>
        /// Set the same way as TerrainFilter from FilterForm's two difficulty boxes.
        /// </summary>
        [DataMember] public double MinDifficulty { get; set; }
        [DataMember] public double MaxDifficulty { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class GeocacheExclusionsFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class NotFoundByUsersFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class GeocacheNameFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class FavoritePointsFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class HiddenByUsersFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class NotHiddenByUsersFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class ViewportFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class BookmarksExcludeFilter : BaseGeocacheFilter { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] [Serializable] public class TrackableCountFilter : BaseGeocacheFilter { }

    #endregion

    #region Geocache

    /// <summary>
    /// One geocache as the service returns it in GetGeocacheDataResponse.Geocaches, keyed by Code
    /// rather than ID.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class Geocache {
        [DataMember] public long ID { get; set; }
        /// <summary>The cache code (GC...), the key of a geocache.</summary>
        [DataMember] public string Code { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Url { get; set; }
        [DataMember] public string PlacedBy { get; set; }
        [DataMember] public GeocacheType CacheType { get; set; }
        [DataMember] public ContainerType ContainerType { get; set; }
        /// <summary>
        /// Nullable, so a coordinate that the service leaves out or sends as nil reads as null. A 0
        /// would place the geocache at a real point where the equator meets the prime meridian.
        /// </summary>
        [DataMember] public double? Latitude { get; set; }
        [DataMember] public double? Longitude { get; set; }
        /// <summary>
        /// Not nullable, so a missing element leaves 0 here, as it also does for Terrain.
        /// </summary>
        [DataMember] public double Difficulty { get; set; }
        [DataMember] public double Terrain { get; set; }
        /// <summary>
        /// Null when no value comes, so neither flag defaults to false; a reader has to decide what
        /// null means.
        /// </summary>
        [DataMember] public bool? Available { get; set; }
        [DataMember] public bool? Archived { get; set; }
        [DataMember] public string Country { get; set; }
        [DataMember] public string State { get; set; }
        [DataMember] public DateTime DateCreated { get; set; }
        [DataMember] public DateTime UTCPlaceDate { get; set; }
        // Left out of lite results:
        [DataMember] public string ShortDescription { get; set; }
        [DataMember] public string LongDescription { get; set; }
        [DataMember] public string EncodedHints { get; set; }
        /// <summary>
        /// In a lite result these lists stay null rather than empty, since no constructor runs on
        /// read. Test them for null before iterating.
        /// </summary>
        [DataMember] public List<GeocacheLog> GeocacheLogs { get; set; }
        [DataMember] public List<Attribute> Attributes { get; set; }
        [DataMember] public List<Trackable> Trackables { get; set; }
        [DataMember] public List<AdditionalWaypoint> AdditionalWaypoints { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GeocacheType {
        /// <summary>
        /// Only the name is read from the service's type record; any other elements it sends are
        /// skipped.
        /// </summary>
        [DataMember] public string GeocacheTypeName { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class ContainerType {
        [DataMember] public string ContainerTypeName { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GeocacheLog {
        [DataMember] public long ID { get; set; }
        [DataMember] public DateTime VisitDate { get; set; }
        [DataMember] public WptLogType LogType { get; set; }
        [DataMember] public Member Finder { get; set; }
        [DataMember] public string LogText { get; set; }
        [DataMember] public bool LogIsEncoded { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class WptLogType {
        [DataMember] public string WptLogTypeName { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class Member {
        /// <summary>
        /// Nullable, so a finder sent without an id reads as null rather than 0.
        /// </summary>
        [DataMember] public long? Id { get; set; }
        [DataMember] public string UserName { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class Attribute {
        [DataMember] public int AttributeTypeID { get; set; }
        [DataMember] public bool IsOn { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class Trackable {
        [DataMember] public string Name { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class AdditionalWaypoint {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>"type|symbol", e.g. "Waypoint|Parking Area".</summary>
        [DataMember] public string Type { get; set; }
        /// <summary>
        /// Nullable for the same reason as Geocache.Latitude; a waypoint with no position keeps
        /// null.
        /// </summary>
        [DataMember] public double? Latitude { get; set; }
        [DataMember] public double? Longitude { get; set; }
        [DataMember] public string Comment { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string Url { get; set; }
        [DataMember] public string UrlName { get; set; }
        [DataMember] public DateTime UTCEnteredDate { get; set; }
    }

    #endregion

    #region Pocket queries

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class PQData {
        [DataMember] public Guid GUID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public DateTime DateLastGenerated { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetPocketQueryListResponse {
        [DataMember] public StatusResponse Status { get; set; }
        /// <summary>
        /// Each PQData gives the GUID and Name that identify one of the account's pocket queries.
        /// </summary>
        [DataMember] public List<PQData> PocketQueryList { get; set; }
    }

    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetPocketQueryZippedFileResponse {
        [DataMember] public StatusResponse Status { get; set; }
        /// <summary>A ZIP archive holding the query's GPX file, in base64.</summary>
        [DataMember] public string ZippedFile { get; set; }
    }

    #endregion

    #region Named by the operations only

    /// <summary>
    /// The classes from here on serialize as empty elements and, on read, skip every field the
    /// service sends. A reply such as GetMembershipTypesResponse therefore arrives as an object
    /// with nothing to read, even though LiveClient's args classes still type Result with these
    /// classes.
    /// </summary>
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class AddGeocachesToBookmarkListRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class CreateFieldNoteAndPublishRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class CreateFieldNoteAndPublishResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class CreateTrackableLogRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class CreateTrackableLogResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class FavoritePointsSummaryResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetAnotherUsersProfileRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetAttributeTypesDataResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetBookmarkListByGuidRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetBookmarkListResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetGeocacheDataTypesResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetGeocacheLogResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetGeocacheStatusRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetGeocacheStatusResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetGeocacheTypesResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetImagesForGeocacheResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetMembershipTypesResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetPocketQueryUrlsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetServerDetailsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetSiteStatsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetStatusMessageResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetTrackableLogsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetTrackableResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetTrackableTravelResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetTrackablesByOwnerRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetTrackablesByUserRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUserCacheCountsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUserCredentialsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUserGalleryRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUserGalleryResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUserProfileResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUserWaypointsResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUsersCacheCountsRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUsersCacheNotesResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetUsersGeocacheLogsRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetWptLogTypesResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class GetYourUserProfileRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class RegisterWP7DeviceTileRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class SaveUserWaypointRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class SaveUserWaypointResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class SearchForSouvenirsByPublicGuidRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class SouvenirResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class UpdateCacheNoteRequest { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class UploadImageResponse { }
    [DataContract(Namespace="http://www.geocaching.com/Geocaching.Live/data")] public class UploadImageToGeocacheLogRequest { }

    #endregion
}
