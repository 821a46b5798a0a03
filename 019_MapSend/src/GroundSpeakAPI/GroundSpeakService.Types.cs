namespace MapSend.GroundSpeakAPI {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserFavoritePointsResponse", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetUserFavoritePointsResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusResponse StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> FavoritePointsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusResponse Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<int> FavoritePoints {
            get {
                return this.FavoritePointsField;
            }
            set {
                if ((this.FavoritePointsField.Equals(value) != true)) {
                    this.FavoritePointsField = value;
                    this.RaisePropertyChanged("FavoritePoints");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUsersWhoFavoritedCacheResponse", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetUsersWhoFavoritedCacheResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusResponse StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Member> UsersWhoFavoritedCacheField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusResponse Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Member> UsersWhoFavoritedCache {
            get {
                return this.UsersWhoFavoritedCacheField;
            }
            set {
                if ((object.ReferenceEquals(this.UsersWhoFavoritedCacheField, value) != true)) {
                    this.UsersWhoFavoritedCacheField = value;
                    this.RaisePropertyChanged("UsersWhoFavoritedCache");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCacheIdsFavoritedByUserResponse", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetCacheIdsFavoritedByUserResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusResponse StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> CacheCodesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusResponse Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<string> CacheCodes {
            get {
                return this.CacheCodesField;
            }
            set {
                if ((object.ReferenceEquals(this.CacheCodesField, value) != true)) {
                    this.CacheCodesField = value;
                    this.RaisePropertyChanged("CacheCodes");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCachesFavoritedByUserResponse", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetCachesFavoritedByUserResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusResponse StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<FavoritePointCacheInfo> GeocachesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusResponse Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<FavoritePointCacheInfo> Geocaches {
            get {
                return this.GeocachesField;
            }
            set {
                if ((object.ReferenceEquals(this.GeocachesField, value) != true)) {
                    this.GeocachesField = value;
                    this.RaisePropertyChanged("Geocaches");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FavoritePointCacheInfo", Namespace="http://schemas.datacontract.org/2004/07/Tucson.Geocaching.WCF.API.Geocaching.Types")]
    public class FavoritePointCacheInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CacheCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CacheTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GeocacheType CacheTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CacheCode {
            get {
                return this.CacheCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CacheCodeField, value) != true)) {
                    this.CacheCodeField = value;
                    this.RaisePropertyChanged("CacheCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CacheTitle {
            get {
                return this.CacheTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.CacheTitleField, value) != true)) {
                    this.CacheTitleField = value;
                    this.RaisePropertyChanged("CacheTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GeocacheType CacheType {
            get {
                return this.CacheTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.CacheTypeField, value) != true)) {
                    this.CacheTypeField = value;
                    this.RaisePropertyChanged("CacheType");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBookmarkListsResponse", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class GetBookmarkListsResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusResponse StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BookmarkListEntry> BookmarkListsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusResponse Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<BookmarkListEntry> BookmarkLists {
            get {
                return this.BookmarkListsField;
            }
            set {
                if ((object.ReferenceEquals(this.BookmarkListsField, value) != true)) {
                    this.BookmarkListsField = value;
                    this.RaisePropertyChanged("BookmarkLists");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BookmarkListEntry", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class BookmarkListEntry : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ListIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ListGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ListNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ListDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ListIsSharedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ListIsPublicField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ListIsArchivedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ListIsSpecialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ListTypeIDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ListID {
            get {
                return this.ListIDField;
            }
            set {
                if ((this.ListIDField.Equals(value) != true)) {
                    this.ListIDField = value;
                    this.RaisePropertyChanged("ListID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Guid ListGUID {
            get {
                return this.ListGUIDField;
            }
            set {
                if ((this.ListGUIDField.Equals(value) != true)) {
                    this.ListGUIDField = value;
                    this.RaisePropertyChanged("ListGUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string ListName {
            get {
                return this.ListNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ListNameField, value) != true)) {
                    this.ListNameField = value;
                    this.RaisePropertyChanged("ListName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string ListDescription {
            get {
                return this.ListDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.ListDescriptionField, value) != true)) {
                    this.ListDescriptionField = value;
                    this.RaisePropertyChanged("ListDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int NumberOfItems {
            get {
                return this.NumberOfItemsField;
            }
            set {
                if ((this.NumberOfItemsField.Equals(value) != true)) {
                    this.NumberOfItemsField = value;
                    this.RaisePropertyChanged("NumberOfItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool ListIsShared {
            get {
                return this.ListIsSharedField;
            }
            set {
                if ((this.ListIsSharedField.Equals(value) != true)) {
                    this.ListIsSharedField = value;
                    this.RaisePropertyChanged("ListIsShared");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool ListIsPublic {
            get {
                return this.ListIsPublicField;
            }
            set {
                if ((this.ListIsPublicField.Equals(value) != true)) {
                    this.ListIsPublicField = value;
                    this.RaisePropertyChanged("ListIsPublic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool ListIsArchived {
            get {
                return this.ListIsArchivedField;
            }
            set {
                if ((this.ListIsArchivedField.Equals(value) != true)) {
                    this.ListIsArchivedField = value;
                    this.RaisePropertyChanged("ListIsArchived");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public bool ListIsSpecial {
            get {
                return this.ListIsSpecialField;
            }
            set {
                if ((this.ListIsSpecialField.Equals(value) != true)) {
                    this.ListIsSpecialField = value;
                    this.RaisePropertyChanged("ListIsSpecial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public int ListTypeID {
            get {
                return this.ListTypeIDField;
            }
            set {
                if ((this.ListTypeIDField.Equals(value) != true)) {
                    this.ListTypeIDField = value;
                    this.RaisePropertyChanged("ListTypeID");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WindowsPhoneTileSearchRequest", Namespace="http://www.geocaching.com/Geocaching.Live/data")]
    public class WindowsPhoneTileSearchRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccessTokenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TileUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsMetricField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PointRadiusFilter PointRadiusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NotFoundByUsersFilter NotFoundByUsersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TerrainFilter TerrainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GeocacheNameFilter GeocacheNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DifficultyFilter DifficultyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CacheCodeFilter CacheCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GeocacheTypeFilter GeocacheTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GeocacheContainerSizeFilter GeocacheContainerSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GeocacheExclusionsFilter GeocacheExclusionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FavoritePointsFilter FavoritePointsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HiddenByUsersFilter HiddenByUsersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NotHiddenByUsersFilter NotHiddenByUsersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ViewportFilter ViewportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BookmarksExcludeFilter BookmarksExcludeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TrackableCountFilter TrackableCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessToken {
            get {
                return this.AccessTokenField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessTokenField, value) != true)) {
                    this.AccessTokenField = value;
                    this.RaisePropertyChanged("AccessToken");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceId {
            get {
                return this.DeviceIdField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceIdField, value) != true)) {
                    this.DeviceIdField = value;
                    this.RaisePropertyChanged("DeviceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TileUrl {
            get {
                return this.TileUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.TileUrlField, value) != true)) {
                    this.TileUrlField = value;
                    this.RaisePropertyChanged("TileUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool IsMetric {
            get {
                return this.IsMetricField;
            }
            set {
                if ((this.IsMetricField.Equals(value) != true)) {
                    this.IsMetricField = value;
                    this.RaisePropertyChanged("IsMetric");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public PointRadiusFilter PointRadius {
            get {
                return this.PointRadiusField;
            }
            set {
                if ((object.ReferenceEquals(this.PointRadiusField, value) != true)) {
                    this.PointRadiusField = value;
                    this.RaisePropertyChanged("PointRadius");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public NotFoundByUsersFilter NotFoundByUsers {
            get {
                return this.NotFoundByUsersField;
            }
            set {
                if ((object.ReferenceEquals(this.NotFoundByUsersField, value) != true)) {
                    this.NotFoundByUsersField = value;
                    this.RaisePropertyChanged("NotFoundByUsers");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public TerrainFilter Terrain {
            get {
                return this.TerrainField;
            }
            set {
                if ((object.ReferenceEquals(this.TerrainField, value) != true)) {
                    this.TerrainField = value;
                    this.RaisePropertyChanged("Terrain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public GeocacheNameFilter GeocacheName {
            get {
                return this.GeocacheNameField;
            }
            set {
                if ((object.ReferenceEquals(this.GeocacheNameField, value) != true)) {
                    this.GeocacheNameField = value;
                    this.RaisePropertyChanged("GeocacheName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public DifficultyFilter Difficulty {
            get {
                return this.DifficultyField;
            }
            set {
                if ((object.ReferenceEquals(this.DifficultyField, value) != true)) {
                    this.DifficultyField = value;
                    this.RaisePropertyChanged("Difficulty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public CacheCodeFilter CacheCode {
            get {
                return this.CacheCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CacheCodeField, value) != true)) {
                    this.CacheCodeField = value;
                    this.RaisePropertyChanged("CacheCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public GeocacheTypeFilter GeocacheType {
            get {
                return this.GeocacheTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.GeocacheTypeField, value) != true)) {
                    this.GeocacheTypeField = value;
                    this.RaisePropertyChanged("GeocacheType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public GeocacheContainerSizeFilter GeocacheContainerSize {
            get {
                return this.GeocacheContainerSizeField;
            }
            set {
                if ((object.ReferenceEquals(this.GeocacheContainerSizeField, value) != true)) {
                    this.GeocacheContainerSizeField = value;
                    this.RaisePropertyChanged("GeocacheContainerSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public GeocacheExclusionsFilter GeocacheExclusions {
            get {
                return this.GeocacheExclusionsField;
            }
            set {
                if ((object.ReferenceEquals(this.GeocacheExclusionsField, value) != true)) {
                    this.GeocacheExclusionsField = value;
                    this.RaisePropertyChanged("GeocacheExclusions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public FavoritePointsFilter FavoritePoints {
            get {
                return this.FavoritePointsField;
            }
            set {
                if ((object.ReferenceEquals(this.FavoritePointsField, value) != true)) {
                    this.FavoritePointsField = value;
                    this.RaisePropertyChanged("FavoritePoints");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public HiddenByUsersFilter HiddenByUsers {
            get {
                return this.HiddenByUsersField;
            }
            set {
                if ((object.ReferenceEquals(this.HiddenByUsersField, value) != true)) {
                    this.HiddenByUsersField = value;
                    this.RaisePropertyChanged("HiddenByUsers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public NotHiddenByUsersFilter NotHiddenByUsers {
            get {
                return this.NotHiddenByUsersField;
            }
            set {
                if ((object.ReferenceEquals(this.NotHiddenByUsersField, value) != true)) {
                    this.NotHiddenByUsersField = value;
                    this.RaisePropertyChanged("NotHiddenByUsers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public ViewportFilter Viewport {
            get {
                return this.ViewportField;
            }
            set {
                if ((object.ReferenceEquals(this.ViewportField, value) != true)) {
                    this.ViewportField = value;
                    this.RaisePropertyChanged("Viewport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public BookmarksExcludeFilter BookmarksExclude {
            get {
                return this.BookmarksExcludeField;
            }
            set {
                if ((object.ReferenceEquals(this.BookmarksExcludeField, value) != true)) {
                    this.BookmarksExcludeField = value;
                    this.RaisePropertyChanged("BookmarksExclude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public TrackableCountFilter TrackableCount {
            get {
                return this.TrackableCountField;
            }
            set {
                if ((object.ReferenceEquals(this.TrackableCountField, value) != true)) {
                    this.TrackableCountField = value;
                    this.RaisePropertyChanged("TrackableCount");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
