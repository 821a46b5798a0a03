// Stand-in for the record classes of the vendor's user-data store engine (waypoints, geocaches
// and their logs, routes, tracks, POIs, contacts, categories, travel bugs, multimedia) and their
// lists. A record is created in a context (new T(context)) or read from it; its fields are
// nullable (mgnUdsField<T>); fields of record type and list-returning methods are its relations.
// Write stores it with the records it links to; Delete removes it with what it owns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace mgnUds
{
    public class mgnUdsObjectBaseRoot : IDisposable
    {
        internal mgnUdsContext m_context;
        internal uint m_oid;
        internal bool m_dirty;
        internal bool m_writing;
        /// <summary>Field values: plain values, UdsLink or records for relations, List&lt;object&gt; for sequences.</summary>
        internal Dictionary<string, object> m_fields = new Dictionary<string, object>();

        /// <summary>A null record: what a relation gives when it is not set.</summary>
        public mgnUdsObjectBaseRoot() { }

        public mgnUdsObjectBaseRoot(mgnUdsContext context)
        {
            m_context = context;
            m_dirty = true;
        }

        internal static string KindOf(Type type) { return type.Name.Substring("mgnCUds".Length); }
        internal string Kind { get { return KindOf(GetType()); } }

        internal static mgnUdsObjectBaseRoot Create(string kind)
        {
            return (mgnUdsObjectBaseRoot)Activator.CreateInstance(typeof(mgnUdsObjectBaseRoot).Assembly.GetType("mgnUds.mgnCUds" + kind));
        }

        internal void Bind(mgnUdsContext context, uint oid, UdsRow row)
        {
            m_context = context;
            m_oid = oid;
            m_dirty = false;
            m_fields = row.Fields.ToDictionary(f => f.Key, f => f.Value is UdsLink[] ? ((UdsLink[])f.Value).Cast<object>().ToList() : f.Value);
        }

        internal IEnumerable<KeyValuePair<string, object>> StoredFields()
        {
            foreach (KeyValuePair<string, object> f in m_fields)
            {
                mgnUdsObjectBaseRoot r = f.Value as mgnUdsObjectBaseRoot;
                List<object> l = f.Value as List<object>;
                if (r != null)
                {
                    if (r.m_oid != 0)
                        yield return new KeyValuePair<string, object>(f.Key, new UdsLink(r.m_oid));
                }
                else if (l != null)
                    yield return new KeyValuePair<string, object>(f.Key, l.Select(o => o as UdsLink ?? new UdsLink(((mgnUdsObjectBaseRoot)o).m_oid)).Where(k => k.Oid != 0).ToArray());
                else
                    yield return f;
            }
        }

        private mgnUdsContext Context
        {
            get
            {
                if (m_context == null)
                    throw new mgnUdsException(-65557); // EEC_UDS_NOOBJECT
                return m_context;
            }
        }

        public bool IsNull() { return m_context == null; }
        public uint GetOID() { return m_oid; }
        public void Write() { Context.WriteRecord(this); }
        public void Delete() { Context.DeleteRecord(this); }
        public void Dispose() { }

        protected mgnUdsField<T> Get<T>(string name)
        {
            object v;
            mgnUdsField<T> field = !m_fields.TryGetValue(name, out v) ? new mgnUdsField<T>()
                : new mgnUdsField<T>(v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture));
            field.m_owner = this;
            field.m_name = name;
            return field;
        }

        protected void Set<T>(string name, mgnUdsField<T> value) { SetField(name, value); }

        internal void SetField<T>(string name, mgnUdsField<T> value)
        {
            if ((object)value == null || value.IsNull())
                m_fields.Remove(name);
            else
                m_fields[name] = value.Value;
            m_dirty = true;
        }

        /// <summary>The record a relation field points to, read once and kept; null when unset.</summary>
        internal mgnUdsObjectBaseRoot GetLink(string name)
        {
            object v;
            if (!m_fields.TryGetValue(name, out v))
                return null;
            UdsLink link = v as UdsLink;
            if (link == null)
                return (mgnUdsObjectBaseRoot)v;
            mgnUdsObjectBaseRoot r = m_context.Load(link.Oid);
            if (r != null)
                m_fields[name] = r;
            return r;
        }

        protected R Ref<R>(string name) where R : mgnUdsObjectBaseRoot, new()
        {
            return GetLink(name) as R ?? new R();
        }

        internal void SetRef(string name, mgnUdsObjectBaseRoot value)
        {
            if (value == null || value.IsNull())
                m_fields.Remove(name);
            else
                m_fields[name] = value;
            m_dirty = true;
        }

        internal List<object> SequenceField(string name)
        {
            object v;
            if (!m_fields.TryGetValue(name, out v))
                m_fields[name] = v = new List<object>();
            return (List<object>)v;
        }

        /// <summary>The records of a sequence field, in order.</summary>
        internal List<mgnUdsObjectBaseRoot> Sequence(string name)
        {
            List<object> l = m_fields.ContainsKey(name) ? SequenceField(name) : new List<object>();
            for (int i = 0; i < l.Count; i++)
                if (l[i] is UdsLink)
                    l[i] = m_context.Load(((UdsLink)l[i]).Oid) ?? l[i];
            return l.OfType<mgnUdsObjectBaseRoot>().ToList();
        }

        protected L Children<L, R>(string field) where L : mgnUdsList<R>, new() where R : mgnUdsObjectBaseRoot, new()
        {
            return m_context == null ? new L() : m_context.Children<L, R>(this, field);
        }
    }

    /// <summary>A list of records: foreach, or Reset / MoveNext / Get (Get past the end gives a null record).</summary>
    public class mgnUdsList<R> : IEnumerable<R>, IDisposable where R : mgnUdsObjectBaseRoot, new()
    {
        private List<R> m_items = new List<R>();
        private int m_pos = -1;

        internal void Fill(IEnumerable<R> items)
        {
            m_items = items.ToList();
            m_pos = -1;
        }

        public void Reset() { m_pos = -1; }

        public bool MoveNext()
        {
            if (m_pos < m_items.Count)
                m_pos++;
            return m_pos < m_items.Count;
        }

        public R Get() { return m_pos >= 0 && m_pos < m_items.Count ? m_items[m_pos] : new R(); }
        public IEnumerator<R> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }

    public class mgnCUdsWayPointList : mgnUdsList<mgnCUdsWayPoint> { }
    public class mgnCUdsGeoCacheList : mgnUdsList<mgnCUdsGeoCache> { }
    public class mgnCUdsGeoCacheLogList : mgnUdsList<mgnCUdsGeoCacheLog> { }
    public class mgnCUdsTravelBugList : mgnUdsList<mgnCUdsTravelBug> { }
    public class mgnCUdsRouteList : mgnUdsList<mgnCUdsRoute> { }
    public class mgnCUdsRouteSegmentList : mgnUdsList<mgnCUdsRouteSegment> { }
    public class mgnCUdsViaPointList : mgnUdsList<mgnCUdsViaPoint> { }
    public class mgnCUdsTrackList : mgnUdsList<mgnCUdsTrack> { }
    public class mgnCUdsTrackSegmentList : mgnUdsList<mgnCUdsTrackSegment> { }
    public class mgnCUdsTrackPointList : mgnUdsList<mgnCUdsTrackPoint> { }
    public class mgnCUdsPOIList : mgnUdsList<mgnCUdsPOI> { }
    public class mgnCUdsCategoryList : mgnUdsList<mgnCUdsCategory> { }
    public class mgnCUdsAddressList : mgnUdsList<mgnCUdsAddress> { }
    public class mgnCUdsContactList : mgnUdsList<mgnCUdsContact> { }
    public class mgnCUdsMultiMediaList : mgnUdsList<mgnCUdsMultiMedia> { }

    /// <summary>The ordered via points of a route segment; PushBack adds one, stored with the segment.</summary>
    public class mgnCUdsViaPointSequence : IEnumerable<mgnCUdsViaPoint>, IDisposable
    {
        private readonly mgnUdsObjectBaseRoot m_segment;

        internal mgnCUdsViaPointSequence(mgnUdsObjectBaseRoot segment) { m_segment = segment; }

        public void PushBack(mgnCUdsViaPoint point)
        {
            m_segment.SequenceField("ViaPoints").Add(point);
            m_segment.m_dirty = true;
        }

        public IEnumerator<mgnCUdsViaPoint> GetEnumerator() { return m_segment.Sequence("ViaPoints").OfType<mgnCUdsViaPoint>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }

    public class mgnCUdsGeoPoint : mgnUdsObjectBaseRoot
    {
        public mgnCUdsGeoPoint() { }
        public mgnCUdsGeoPoint(mgnUdsContext context) : base(context) { }
        public mgnUdsField<double> Latitude { get { return Get<double>("Latitude"); } set { Set("Latitude", value); } }
        public mgnUdsField<double> Longitude { get { return Get<double>("Longitude"); } set { Set("Longitude", value); } }
        /// <summary>The fix that set this point as its GeoPoint.</summary>
        public mgnCUdsGpsFix Fix { get { return Ref<mgnCUdsGpsFix>("Fix"); } }
    }

    public class mgnCUdsGpsFix : mgnUdsObjectBaseRoot
    {
        public mgnCUdsGpsFix() { }
        public mgnCUdsGpsFix(mgnUdsContext context) : base(context) { }
        public mgnUdsField<double> Altitude { get { return Get<double>("Altitude"); } set { Set("Altitude", value); } }
        public mgnUdsField<double> DGpsAge { get { return Get<double>("DGpsAge"); } set { Set("DGpsAge", value); } }
        public mgnUdsField<int> DGpsId { get { return Get<int>("DGpsId"); } set { Set("DGpsId", value); } }
        public mgnUdsField<int> FixType { get { return Get<int>("FixType"); } set { Set("FixType", value); } }
        public mgnUdsField<double> HDop { get { return Get<double>("HDop"); } set { Set("HDop", value); } }
        public mgnUdsField<double> PDop { get { return Get<double>("PDop"); } set { Set("PDop", value); } }
        public mgnUdsField<double> VDop { get { return Get<double>("VDop"); } set { Set("VDop", value); } }
        public mgnUdsField<int> nSatelites { get { return Get<int>("nSatelites"); } set { Set("nSatelites", value); } }
        /// <summary>Binds this fix to a point; the point keeps it and stores it when written.</summary>
        public mgnCUdsGeoPoint GeoPoint { set { if (value != null && !value.IsNull()) value.SetRef("Fix", this); } }
    }

    public class mgnCUdsWayPoint : mgnUdsObjectBaseRoot
    {
        public mgnCUdsWayPoint() { }
        public mgnCUdsWayPoint(mgnUdsContext context) : base(context) { }
        public uint WPID { get { return m_oid; } }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> Comment { get { return Get<string>("Comment"); } set { Set("Comment", value); } }
        public mgnUdsField<string> Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
        public mgnUdsField<string> SymbolName { get { return Get<string>("SymbolName"); } set { Set("SymbolName", value); } }
        public mgnUdsField<string> Source { get { return Get<string>("Source"); } set { Set("Source", value); } }
        public mgnUdsField<string> Type { get { return Get<string>("Type"); } set { Set("Type", value); } }
        public mgnUdsField<string> URL { get { return Get<string>("URL"); } set { Set("URL", value); } }
        public mgnUdsField<string> UrlName { get { return Get<string>("UrlName"); } set { Set("UrlName", value); } }
        public mgnUdsField<DateTime> TimeStamp { get { return Get<DateTime>("TimeStamp"); } set { Set("TimeStamp", value); } }
        public mgnUdsField<double> GeoidHeight { get { return Get<double>("GeoidHeight"); } set { Set("GeoidHeight", value); } }
        public mgnUdsField<double> MagVar { get { return Get<double>("MagVar"); } set { Set("MagVar", value); } }
        public mgnCUdsGeoPoint GeoPoint { get { return Ref<mgnCUdsGeoPoint>("GeoPoint"); } set { SetRef("GeoPoint", value); } }
        public mgnCUdsGeoCacheList GeoCache() { return Children<mgnCUdsGeoCacheList, mgnCUdsGeoCache>("WayPoint"); }
        public mgnCUdsMultiMediaList MultiMedia() { return Children<mgnCUdsMultiMediaList, mgnCUdsMultiMedia>("WayPoint"); }

        public static mgnCUdsWayPointList FindByName(mgnUdsContext context, IndexSeekType seek, object name)
        {
            return context.Find<mgnCUdsWayPointList, mgnCUdsWayPoint>("Name", Convert.ToString(name, CultureInfo.InvariantCulture));
        }
    }

    public class mgnCUdsGeoCache : mgnUdsObjectBaseRoot
    {
        public mgnCUdsGeoCache() { }
        public mgnCUdsGeoCache(mgnUdsContext context) : base(context) { }
        public uint GCID { get { return m_oid; } }
        public mgnUdsField<string> CacheID { get { return Get<string>("CacheID"); } set { Set("CacheID", value); } }
        public mgnUdsField<string> CacheName { get { return Get<string>("CacheName"); } set { Set("CacheName", value); } }
        public mgnUdsField<string> CacheType { get { return Get<string>("CacheType"); } set { Set("CacheType", value); } }
        public mgnUdsField<string> Container { get { return Get<string>("Container"); } set { Set("Container", value); } }
        public mgnUdsField<bool> Archived { get { return Get<bool>("Archived"); } set { Set("Archived", value); } }
        public mgnUdsField<bool> Available { get { return Get<bool>("Available"); } set { Set("Available", value); } }
        public mgnUdsField<double> Difficulty { get { return Get<double>("Difficulty"); } set { Set("Difficulty", value); } }
        public mgnUdsField<double> Terrain { get { return Get<double>("Terrain"); } set { Set("Terrain", value); } }
        public mgnUdsField<string> Hint { get { return Get<string>("Hint"); } set { Set("Hint", value); } }
        public mgnUdsField<string> ShortDescription { get { return Get<string>("ShortDescription"); } set { Set("ShortDescription", value); } }
        public mgnUdsField<string> LongDescription { get { return Get<string>("LongDescription"); } set { Set("LongDescription", value); } }
        public mgnUdsField<string> PlacedBy { get { return Get<string>("PlacedBy"); } set { Set("PlacedBy", value); } }
        public mgnUdsField<string> URL { get { return Get<string>("URL"); } set { Set("URL", value); } }
        public mgnCUdsWayPoint WayPoint { get { return Ref<mgnCUdsWayPoint>("WayPoint"); } set { SetRef("WayPoint", value); } }
        public mgnCUdsAddress Addresses { get { return Ref<mgnCUdsAddress>("Addresses"); } set { SetRef("Addresses", value); } }
        public mgnCUdsGeoCacheOwner GeoCacheOwner { get { return Ref<mgnCUdsGeoCacheOwner>("GeoCacheOwner"); } set { SetRef("GeoCacheOwner", value); } }
        public mgnCUdsTag Tag { get { return Ref<mgnCUdsTag>("Tag"); } set { SetRef("Tag", value); } }
        public mgnCUdsGeoCacheLogList Log() { return Children<mgnCUdsGeoCacheLogList, mgnCUdsGeoCacheLog>("GeoCache"); }
        public mgnCUdsTravelBugList TravelBug() { return Children<mgnCUdsTravelBugList, mgnCUdsTravelBug>("GeoCache"); }
        public mgnCUdsMultiMediaList MultiMedia() { return Children<mgnCUdsMultiMediaList, mgnCUdsMultiMedia>("GeoCache"); }

        public static mgnCUdsGeoCacheList FindByCacheID(mgnUdsContext context, IndexSeekType seek, object cacheID)
        {
            return context.Find<mgnCUdsGeoCacheList, mgnCUdsGeoCache>("CacheID", Convert.ToString(cacheID, CultureInfo.InvariantCulture));
        }
    }

    public class mgnCUdsGeoCacheLog : mgnUdsObjectBaseRoot
    {
        public mgnCUdsGeoCacheLog() { }
        public mgnCUdsGeoCacheLog(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> LogID { get { return Get<string>("LogID"); } set { Set("LogID", value); } }
        public mgnUdsField<int> SeqNo { get { return Get<int>("SeqNo"); } set { Set("SeqNo", value); } }
        public mgnUdsField<string> Type { get { return Get<string>("Type"); } set { Set("Type", value); } }
        public mgnUdsField<DateTime> FoundDate { get { return Get<DateTime>("FoundDate"); } set { Set("FoundDate", value); } }
        public mgnUdsField<string> FinderID { get { return Get<string>("FinderID"); } set { Set("FinderID", value); } }
        public mgnUdsField<string> FinderText { get { return Get<string>("FinderText"); } set { Set("FinderText", value); } }
        public mgnUdsField<string> Text { get { return Get<string>("Text"); } set { Set("Text", value); } }
        public mgnCUdsGeoPoint GeoPoint { get { return Ref<mgnCUdsGeoPoint>("GeoPoint"); } set { SetRef("GeoPoint", value); } }
        public mgnCUdsGeoCache GeoCache { get { return Ref<mgnCUdsGeoCache>("GeoCache"); } set { SetRef("GeoCache", value); } }
    }

    public class mgnCUdsGeoCacheOwner : mgnUdsObjectBaseRoot
    {
        public mgnCUdsGeoCacheOwner() { }
        public mgnCUdsGeoCacheOwner(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> OwnerID { get { return Get<string>("OwnerID"); } set { Set("OwnerID", value); } }
    }

    public class mgnCUdsTravelBug : mgnUdsObjectBaseRoot
    {
        public mgnCUdsTravelBug() { }
        public mgnCUdsTravelBug(mgnUdsContext context) : base(context) { }
        public uint TBID { get { return m_oid; } }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> TBReference { get { return Get<string>("TBReference"); } set { Set("TBReference", value); } }
        public mgnUdsField<string> TBSID { get { return Get<string>("TBSID"); } set { Set("TBSID", value); } }
        public mgnCUdsGeoCache GeoCache { get { return Ref<mgnCUdsGeoCache>("GeoCache"); } set { SetRef("GeoCache", value); } }
    }

    public class mgnCUdsTag : mgnUdsObjectBaseRoot
    {
        public mgnCUdsTag() { }
        public mgnCUdsTag(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
    }

    public class mgnCUdsRoute : mgnUdsObjectBaseRoot
    {
        public mgnCUdsRoute() { }
        public mgnCUdsRoute(mgnUdsContext context) : base(context) { }
        public uint RID { get { return m_oid; } }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> Comment { get { return Get<string>("Comment"); } set { Set("Comment", value); } }
        public mgnUdsField<string> Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
        public mgnUdsField<string> Source { get { return Get<string>("Source"); } set { Set("Source", value); } }
        public mgnCUdsRouteSegmentList RouteSegments() { return Children<mgnCUdsRouteSegmentList, mgnCUdsRouteSegment>("Route"); }
        public mgnCUdsMultiMediaList MultiMedia() { return Children<mgnCUdsMultiMediaList, mgnCUdsMultiMedia>("Route"); }
    }

    public class mgnCUdsRouteSegment : mgnUdsObjectBaseRoot
    {
        public mgnCUdsRouteSegment() { }
        public mgnCUdsRouteSegment(mgnUdsContext context) : base(context) { }
        public mgnCUdsRoute Route { get { return Ref<mgnCUdsRoute>("Route"); } set { SetRef("Route", value); } }
        public mgnCUdsViaPointSequence ViaPointList { get { return new mgnCUdsViaPointSequence(this); } }
        public mgnCUdsViaPoint Start { get { return ViaPointList.FirstOrDefault() ?? new mgnCUdsViaPoint(); } }
        public mgnCUdsViaPoint End { get { return ViaPointList.LastOrDefault() ?? new mgnCUdsViaPoint(); } }

        public mgnCUdsViaPointList ViaPoints()
        {
            mgnCUdsViaPointList list = new mgnCUdsViaPointList();
            list.Fill(ViaPointList);
            return list;
        }
    }

    public class mgnCUdsViaPoint : mgnUdsObjectBaseRoot
    {
        public mgnCUdsViaPoint() { }
        public mgnCUdsViaPoint(mgnUdsContext context) : base(context) { }
        public mgnUdsField<DateTime> TimeStamp { get { return Get<DateTime>("TimeStamp"); } set { Set("TimeStamp", value); } }
        public mgnCUdsGeoPoint GeoPoint { get { return Ref<mgnCUdsGeoPoint>("GeoPoint"); } set { SetRef("GeoPoint", value); } }
        public mgnCUdsDirections Directions { get { return Ref<mgnCUdsDirections>("Directions"); } set { SetRef("Directions", value); } }
        /// <summary>The waypoint or geocache this point was made from; null if none.</summary>
        public mgnUdsObjectBaseRoot DerivedFrom { get { return GetLink("DerivedFrom"); } set { SetRef("DerivedFrom", value); } }
    }

    public class mgnCUdsDirections : mgnUdsObjectBaseRoot
    {
        public mgnCUdsDirections() { }
        public mgnCUdsDirections(mgnUdsContext context) : base(context) { }
        public mgnUdsField<int> DirectionType { get { return Get<int>("DirectionType"); } set { Set("DirectionType", value); } }
    }

    public class mgnCUdsTrack : mgnUdsObjectBaseRoot
    {
        public mgnCUdsTrack() { }
        public mgnCUdsTrack(mgnUdsContext context) : base(context) { }
        public uint TID { get { return m_oid; } }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> Comment { get { return Get<string>("Comment"); } set { Set("Comment", value); } }
        public mgnUdsField<string> Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
        public mgnUdsField<int> Color { get { return Get<int>("Color"); } set { Set("Color", value); } }
        public mgnUdsField<int> Flags { get { return Get<int>("Flags"); } set { Set("Flags", value); } }
        public mgnCUdsTrackSegmentList TrackSegments() { return Children<mgnCUdsTrackSegmentList, mgnCUdsTrackSegment>("Track"); }
        public mgnCUdsMultiMediaList MultiMedia() { return Children<mgnCUdsMultiMediaList, mgnCUdsMultiMedia>("Track"); }
    }

    public class mgnCUdsTrackSegment : mgnUdsObjectBaseRoot
    {
        public mgnCUdsTrackSegment() { }
        public mgnCUdsTrackSegment(mgnUdsContext context) : base(context) { }
        public mgnCUdsTrack Track { get { return Ref<mgnCUdsTrack>("Track"); } set { SetRef("Track", value); } }
        public mgnCUdsTrackPointList TrackPoints() { return Children<mgnCUdsTrackPointList, mgnCUdsTrackPoint>("TrackSegment"); }
        /// <summary>The last point of the segment.</summary>
        public mgnCUdsTrackPoint End { get { return TrackPoints().LastOrDefault() ?? new mgnCUdsTrackPoint(); } }
    }

    public class mgnCUdsTrackPoint : mgnUdsObjectBaseRoot
    {
        public mgnCUdsTrackPoint() { }
        public mgnCUdsTrackPoint(mgnUdsContext context) : base(context) { }
        public mgnUdsField<double> Latitude { get { return Get<double>("Latitude"); } set { Set("Latitude", value); } }
        public mgnUdsField<double> Longitude { get { return Get<double>("Longitude"); } set { Set("Longitude", value); } }
        public mgnUdsField<double> Altitude { get { return Get<double>("Altitude"); } set { Set("Altitude", value); } }
        public mgnUdsField<double> Speed { get { return Get<double>("Speed"); } set { Set("Speed", value); } }
        public mgnUdsField<DateTime> TimeStamp { get { return Get<DateTime>("TimeStamp"); } set { Set("TimeStamp", value); } }
        public mgnCUdsTrackSegment TrackSegment { get { return Ref<mgnCUdsTrackSegment>("TrackSegment"); } set { SetRef("TrackSegment", value); } }
    }

    public class mgnCUdsPOI : mgnUdsObjectBaseRoot
    {
        public mgnCUdsPOI() { }
        public mgnCUdsPOI(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> Comment { get { return Get<string>("Comment"); } set { Set("Comment", value); } }
        public mgnUdsField<string> Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
        public mgnUdsField<string> Type { get { return Get<string>("Type"); } set { Set("Type", value); } }
        public mgnUdsField<string> URL { get { return Get<string>("URL"); } set { Set("URL", value); } }
        public mgnUdsField<string> UrlName { get { return Get<string>("UrlName"); } set { Set("UrlName", value); } }
        public mgnCUdsGeoPoint GeoPoint { get { return Ref<mgnCUdsGeoPoint>("GeoPoint"); } set { SetRef("GeoPoint", value); } }
        public mgnCUdsAddress Address { get { return Ref<mgnCUdsAddress>("Address"); } set { SetRef("Address", value); } }
        public mgnCUdsCategory Category { get { return Ref<mgnCUdsCategory>("Category"); } set { SetRef("Category", value); } }
        public mgnCUdsTag Tag { get { return Ref<mgnCUdsTag>("Tag"); } set { SetRef("Tag", value); } }
    }

    public class mgnCUdsCategory : mgnUdsObjectBaseRoot
    {
        public mgnCUdsCategory() { }
        public mgnCUdsCategory(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnCUdsPOIList POI() { return Children<mgnCUdsPOIList, mgnCUdsPOI>("Category"); }
    }

    public class mgnCUdsAddress : mgnUdsObjectBaseRoot
    {
        public mgnCUdsAddress() { }
        public mgnCUdsAddress(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> Address { get { return Get<string>("Address"); } set { Set("Address", value); } }
        public mgnUdsField<string> Street { get { return Get<string>("Street"); } set { Set("Street", value); } }
        public mgnUdsField<string> City { get { return Get<string>("City"); } set { Set("City", value); } }
        public mgnUdsField<string> State { get { return Get<string>("State"); } set { Set("State", value); } }
        public mgnUdsField<string> ZipCode { get { return Get<string>("ZipCode"); } set { Set("ZipCode", value); } }
        public mgnUdsField<string> Country { get { return Get<string>("Country"); } set { Set("Country", value); } }
        public mgnUdsField<string> Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
        public mgnUdsField<string> Phone { get { return Get<string>("Phone"); } set { Set("Phone", value); } }
        public mgnUdsField<string> Mobile { get { return Get<string>("Mobile"); } set { Set("Mobile", value); } }
        public mgnUdsField<string> Fax { get { return Get<string>("Fax"); } set { Set("Fax", value); } }
        public mgnUdsField<string> Pager { get { return Get<string>("Pager"); } set { Set("Pager", value); } }
        public mgnUdsField<string> EMail { get { return Get<string>("EMail"); } set { Set("EMail", value); } }
        public mgnUdsField<string> URL { get { return Get<string>("URL"); } set { Set("URL", value); } }
        public mgnCUdsGeoPoint GeoPoint { get { return Ref<mgnCUdsGeoPoint>("GeoPoint"); } set { SetRef("GeoPoint", value); } }
        public mgnCUdsGeoCacheList GeoCache() { return Children<mgnCUdsGeoCacheList, mgnCUdsGeoCache>("Addresses"); }
        public mgnCUdsPOIList POI() { return Children<mgnCUdsPOIList, mgnCUdsPOI>("Address"); }
        public mgnCUdsContactList HomeContacts() { return Children<mgnCUdsContactList, mgnCUdsContact>("HomeAddress"); }
        public mgnCUdsContactList BusinessContacts() { return Children<mgnCUdsContactList, mgnCUdsContact>("BusinessAddress"); }
        public mgnCUdsContactList OtherContacts() { return Children<mgnCUdsContactList, mgnCUdsContact>("OtherAddress"); }
    }

    public class mgnCUdsContact : mgnUdsObjectBaseRoot
    {
        public mgnCUdsContact() { }
        public mgnCUdsContact(mgnUdsContext context) : base(context) { }
        public mgnUdsField<string> UID { get { return Get<string>("UID"); } set { Set("UID", value); } }
        public mgnUdsField<string> Title { get { return Get<string>("Title"); } set { Set("Title", value); } }
        public mgnUdsField<string> FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
        public mgnUdsField<string> MiddleName { get { return Get<string>("MiddleName"); } set { Set("MiddleName", value); } }
        public mgnUdsField<string> LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
        public mgnUdsField<string> Suffix { get { return Get<string>("Suffix"); } set { Set("Suffix", value); } }
        public mgnUdsField<string> NickName { get { return Get<string>("NickName"); } set { Set("NickName", value); } }
        public mgnUdsField<string> Spouse { get { return Get<string>("Spouse"); } set { Set("Spouse", value); } }
        public mgnUdsField<string> Profession { get { return Get<string>("Profession"); } set { Set("Profession", value); } }
        public mgnUdsField<string> JobTitle { get { return Get<string>("JobTitle"); } set { Set("JobTitle", value); } }
        public mgnUdsField<string> Department { get { return Get<string>("Department"); } set { Set("Department", value); } }
        public mgnUdsField<string> Office { get { return Get<string>("Office"); } set { Set("Office", value); } }
        public mgnUdsField<string> IMAddress { get { return Get<string>("IMAddress"); } set { Set("IMAddress", value); } }
        public mgnUdsField<DateTime> BirthDay { get { return Get<DateTime>("BirthDay"); } set { Set("BirthDay", value); } }
        public mgnUdsField<DateTime> Annyversary { get { return Get<DateTime>("Annyversary"); } set { Set("Annyversary", value); } }
        public mgnCUdsAddress HomeAddress { get { return Ref<mgnCUdsAddress>("HomeAddress"); } set { SetRef("HomeAddress", value); } }
        public mgnCUdsAddress BusinessAddress { get { return Ref<mgnCUdsAddress>("BusinessAddress"); } set { SetRef("BusinessAddress", value); } }
        public mgnCUdsAddress OtherAddress { get { return Ref<mgnCUdsAddress>("OtherAddress"); } set { SetRef("OtherAddress", value); } }
    }

    public class mgnCUdsMultiMedia : mgnUdsObjectBaseRoot
    {
        public mgnCUdsMultiMedia() { }
        public mgnCUdsMultiMedia(mgnUdsContext context) : base(context) { }
        /// <summary>Full path of the media file.</summary>
        public mgnUdsField<string> Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public mgnUdsField<string> MimeType { get { return Get<string>("MimeType"); } set { Set("MimeType", value); } }
        public mgnCUdsWayPoint WayPoint { get { return Ref<mgnCUdsWayPoint>("WayPoint"); } set { SetRef("WayPoint", value); } }
        public mgnCUdsGeoCache GeoCache { get { return Ref<mgnCUdsGeoCache>("GeoCache"); } set { SetRef("GeoCache", value); } }
        public mgnCUdsRoute Route { get { return Ref<mgnCUdsRoute>("Route"); } set { SetRef("Route", value); } }
        public mgnCUdsTrack Track { get { return Ref<mgnCUdsTrack>("Track"); } set { SetRef("Track", value); } }
    }
}
