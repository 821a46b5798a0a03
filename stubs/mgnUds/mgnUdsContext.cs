// Stand-in for the contexts of the vendor's user-data store engine: a context opens one volume
// file (see UdsVolume), stores and deletes records, finds them by id, name or relation, tells
// its OnNotify handlers about each new record, and copies records from another context.
// The schema file given to Open (uds_base.bin) is not read: the stand-in knows its record kinds.
// A store on a unit is opened over the device link (the link given to Open, see RAPIWrapper).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace mgnUds
{
    public class mgnUdsContextBase : IDisposable
    {
        public delegate mgnHandlerResponse UDSNotificationHandler(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source);

        public event UDSNotificationHandler OnNotify;

        internal UdsVolume m_volume;

        /// <summary>
        /// Opens (or creates) the volume file: on the PC, or on the unit when deviceLink is the device
        /// link (a tnCRemoteAPIWrapper) and volumeName a path on the unit. Cluster size and count,
        /// and the other arguments, are the native engine's tuning and are not used here.
        /// </summary>
        public void Open(string volumeName, string schemaName, int clusterSize, int clusters,
            object deviceLink = null, bool arg6 = false, object arg7 = null, object arg8 = null)
        {
            if (m_volume != null)
                m_volume.Close();
            RAPIWrapper.tnCRemoteAPIWrapper link = deviceLink as RAPIWrapper.tnCRemoteAPIWrapper;
            m_volume = UdsVolume.Open(link != null ? link.LocalPath(volumeName) : volumeName);
        }

        internal UdsVolume Volume
        {
            get
            {
                if (m_volume == null)
                    throw new mgnUdsException(-65582); // EEC_UDS_NO_CTXT
                return m_volume;
            }
        }

        public void BeginTrans() { Volume.BeginTrans(); }
        public void Commit() { Volume.Commit(); }
        public void Flush() { Volume.Flush(); }

        public void Dispose()
        {
            if (m_volume != null)
                m_volume.Close();
            m_volume = null;
        }

        /// <summary>Asks the handlers; false means skip the record, a stop answer throws.</summary>
        internal bool Ask(mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
        {
            UDSNotificationHandler handler = OnNotify;
            if (handler == null)
                return true;
            mgnHandlerResponse r = handler(this, nc, source);
            if (r == mgnHandlerResponse.cancel)
                throw new mgnUdsException((int)mgnUdsError.mgnError_Abort);
            return r != mgnHandlerResponse.skipObject;
        }
    }

    public class mgnUdsContext : mgnUdsContextBase
    {
        /// <summary>Records being written whose links are being written first.</summary>
        private readonly List<mgnUdsObjectBaseRoot> m_pending = new List<mgnUdsObjectBaseRoot>();

        public mgnCUdsWayPointList WayPoint() { return All<mgnCUdsWayPointList, mgnCUdsWayPoint>(); }
        public mgnCUdsGeoCacheList GeoCache() { return All<mgnCUdsGeoCacheList, mgnCUdsGeoCache>(); }
        public mgnCUdsRouteList Route() { return All<mgnCUdsRouteList, mgnCUdsRoute>(); }
        public mgnCUdsTrackList Track() { return All<mgnCUdsTrackList, mgnCUdsTrack>(); }
        public mgnCUdsPOIList POI() { return All<mgnCUdsPOIList, mgnCUdsPOI>(); }
        public mgnCUdsCategoryList Category() { return All<mgnCUdsCategoryList, mgnCUdsCategory>(); }
        public mgnCUdsTravelBugList TravelBug() { return All<mgnCUdsTravelBugList, mgnCUdsTravelBug>(); }
        public mgnCUdsMultiMediaList MultiMedia() { return All<mgnCUdsMultiMediaList, mgnCUdsMultiMedia>(); }
        public mgnCUdsAddressList Address() { return All<mgnCUdsAddressList, mgnCUdsAddress>(); }

        /// <summary>Fills obj with record oid; false if there is none of obj's kind.</summary>
        public bool GetObject<T>(uint oid, ref T obj) where T : mgnUdsObjectBaseRoot
        {
            UdsRow row;
            if (!Volume.Rows.TryGetValue(oid, out row) || row.Kind != mgnUdsObjectBaseRoot.KindOf(typeof(T)))
                return false;
            if (obj == null)
                obj = (T)mgnUdsObjectBaseRoot.Create(row.Kind);
            obj.Bind(this, oid, row);
            return true;
        }

        internal mgnUdsObjectBaseRoot Load(uint oid)
        {
            UdsRow row;
            if (!Volume.Rows.TryGetValue(oid, out row))
                return null;
            mgnUdsObjectBaseRoot r = mgnUdsObjectBaseRoot.Create(row.Kind);
            r.Bind(this, oid, row);
            return r;
        }

        internal L All<L, R>() where L : mgnUdsList<R>, new() where R : mgnUdsObjectBaseRoot, new()
        {
            string kind = mgnUdsObjectBaseRoot.KindOf(typeof(R));
            L list = new L();
            list.Fill(Volume.Rows.Where(r => r.Value.Kind == kind).Select(r => (R)Load(r.Key)).ToList());
            return list;
        }

        /// <summary>Records whose field 'field' holds key (exact match): the name index.</summary>
        internal L Find<L, R>(string field, string key) where L : mgnUdsList<R>, new() where R : mgnUdsObjectBaseRoot, new()
        {
            string kind = mgnUdsObjectBaseRoot.KindOf(typeof(R));
            object v;
            L list = new L();
            list.Fill(Volume.Rows.Where(r => r.Value.Kind == kind && r.Value.Fields.TryGetValue(field, out v) && (v as string) == key)
                .Select(r => (R)Load(r.Key)).ToList());
            return list;
        }

        /// <summary>Records of kind R that link to parent through their field 'field'.</summary>
        internal L Children<L, R>(mgnUdsObjectBaseRoot parent, string field) where L : mgnUdsList<R>, new() where R : mgnUdsObjectBaseRoot, new()
        {
            string kind = mgnUdsObjectBaseRoot.KindOf(typeof(R));
            List<R> items = new List<R>();
            object v;
            if (parent.m_oid != 0)
                items.AddRange(Volume.LinkedFrom(parent.m_oid).Where(o => Links(o, field, parent.m_oid, kind)).Select(o => (R)Load(o)));
            items.AddRange(m_pending.OfType<R>().Where(p => p.m_fields.TryGetValue(field, out v) && v == parent));
            L list = new L();
            list.Fill(items);
            return list;
        }

        internal uint FindKey(string kind, string key)
        {
            return Volume.Rows.Where(r => r.Value.Kind == kind && UdsVolume.KeyOf(r.Value) == key).Select(r => r.Key).FirstOrDefault();
        }

        /// <summary>Whether record oid is of kind (any kind if null) and links to target through field.</summary>
        private bool Links(uint oid, string field, uint target, string kind)
        {
            UdsRow row = Volume.Rows[oid];
            object v;
            return (kind == null || row.Kind == kind) && row.Fields.TryGetValue(field, out v) && v is UdsLink && ((UdsLink)v).Oid == target;
        }

        private static bool IsTopLevel(string kind) { return UdsVolume.TopLevel.ContainsKey(kind); }

        /// <summary>Fields through which a record belongs to another: a log to its geocache, a point to its segment...</summary>
        private static readonly string[] s_ownerFields = { "GeoCache", "Route", "Track", "TrackSegment" };

        /// <summary>The records that belong to record oid.</summary>
        private List<uint> OwnedBy(uint oid)
        {
            return Volume.LinkedFrom(oid).Where(o => !IsTopLevel(Volume.Rows[o].Kind) && s_ownerFields.Any(f => Links(o, f, oid, null))).ToList();
        }

        /// <summary>
        /// Stores rec: first the records it links to that are new or changed, then, for a new
        /// record of a top-level kind, asks the handlers (name taken, add, write), then rec itself.
        /// A skipped record keeps oid 0. A name still taken after the handlers gets a suffix.
        /// </summary>
        internal void WriteRecord(mgnUdsObjectBaseRoot rec)
        {
            if (rec.m_writing)
                return;
            rec.m_writing = true;
            m_pending.Add(rec);
            try
            {
                foreach (string name in rec.m_fields.Keys.ToList())
                {
                    object v = rec.m_fields[name];
                    if (v is mgnUdsObjectBaseRoot)
                        rec.m_fields[name] = WriteLink((mgnUdsObjectBaseRoot)v);
                    else if (v is List<object>)
                    {
                        List<object> l = (List<object>)v;
                        for (int i = 0; i < l.Count; i++)
                            if (l[i] is mgnUdsObjectBaseRoot)
                                l[i] = WriteLink((mgnUdsObjectBaseRoot)l[i]);
                    }
                }
                m_pending.Remove(rec);
                string keyField;
                if (rec.m_oid == 0 && UdsVolume.TopLevel.TryGetValue(rec.Kind, out keyField))
                {
                    if (keyField != null && rec.m_fields.ContainsKey(keyField) && FindKey(rec.Kind, rec.m_fields[keyField] as string) != 0)
                    {
                        if (!Ask(mgnUdsNotification.preNamedObjectUpdate, rec))
                            return;
                        if (rec.m_fields.ContainsKey(keyField) && FindKey(rec.Kind, rec.m_fields[keyField] as string) != 0)
                            rec.m_fields[keyField] = rec.m_fields[keyField] + "_" + Volume.NextOid;
                    }
                    if (!Ask(mgnUdsNotification.preAddRecord, rec) || !Ask(mgnUdsNotification.mgnudnAfterInsert, rec))
                        return;
                }
                rec.m_oid = Volume.Put(rec.m_oid, rec.Kind, rec.StoredFields());
                rec.m_dirty = false;
            }
            finally
            {
                rec.m_writing = false;
                m_pending.Remove(rec);
            }
        }

        private mgnUdsObjectBaseRoot WriteLink(mgnUdsObjectBaseRoot r)
        {
            if (r.m_context != this)
                return ImportLink(r, new Dictionary<uint, mgnUdsObjectBaseRoot>());
            if (r.m_oid == 0 || r.m_dirty)
                WriteRecord(r);
            return r;
        }

        /// <summary>
        /// Deletes a record with the records it owns: those that belong to it (OwnedBy), and
        /// those of other than top-level kinds that it links to and nothing else links to.
        /// </summary>
        internal void DeleteRecord(mgnUdsObjectBaseRoot rec)
        {
            Drop(rec.m_oid, false);
            rec.m_oid = 0;
        }

        private void Drop(uint oid, bool keepSelf)
        {
            HashSet<uint> doomed = new HashSet<uint>();
            Stack<uint> todo = new Stack<uint>(new[] { oid });
            while (todo.Count > 0)
            {
                uint o = todo.Pop();
                if (!Volume.Rows.ContainsKey(o) || !doomed.Add(o))
                    continue;
                foreach (uint child in OwnedBy(o))
                    todo.Push(child);
                foreach (uint target in UdsVolume.Links(Volume.Rows[o]))
                    if (!doomed.Contains(target) && Volume.Rows.ContainsKey(target) && !IsTopLevel(Volume.Rows[target].Kind)
                        && Volume.LinkedFrom(target).All(doomed.Contains))
                        todo.Push(target);
            }
            Volume.BeginTrans();
            foreach (uint o in doomed)
                if (o != oid || !keepSelf)
                    Volume.Remove(o);
            Volume.Commit();
        }

        /// <summary>
        /// Copies src (a record of another context) here with what it owns: into a new record, or
        /// over 'into', whose owned records go. Top-level records it links to are matched by name,
        /// and copied when missing. map holds the copies made so far, by source oid.
        /// </summary>
        internal mgnUdsObjectBaseRoot Import(mgnUdsObjectBaseRoot src, mgnUdsObjectBaseRoot into, Dictionary<uint, mgnUdsObjectBaseRoot> map)
        {
            mgnUdsContext from = src.m_context;
            mgnUdsObjectBaseRoot copy = into ?? mgnUdsObjectBaseRoot.Create(src.Kind);
            if (into != null)
            {
                Drop(into.m_oid, true);
                into.m_fields.Clear();
            }
            copy.m_context = this;
            copy.m_dirty = true;
            map[src.m_oid] = copy;
            foreach (string name in src.m_fields.Keys.ToList())
            {
                object v = src.m_fields[name];
                if (v is UdsLink || v is mgnUdsObjectBaseRoot)
                {
                    mgnUdsObjectBaseRoot r = ImportLink(src.GetLink(name), map);
                    if (r != null)
                        copy.m_fields[name] = r;
                }
                else if (v is List<object>)
                    copy.m_fields[name] = src.Sequence(name).Select(o => ImportLink(o, map)).Where(o => o != null).Cast<object>().ToList();
                else
                    copy.m_fields[name] = v;
            }
            if (copy is mgnCUdsMultiMedia && copy.m_fields.ContainsKey("Name"))
                copy.m_fields["Name"] = from.UnitPath(copy.m_fields["Name"] as string);
            WriteRecord(copy);
            if (copy.m_oid == 0 || src.m_oid == 0)
                return copy;
            foreach (uint child in from.OwnedBy(src.m_oid))
                if (!map.ContainsKey(child))
                    Import(from.Load(child), null, map);
            return copy;
        }

        private mgnUdsObjectBaseRoot ImportLink(mgnUdsObjectBaseRoot r, Dictionary<uint, mgnUdsObjectBaseRoot> map)
        {
            mgnUdsObjectBaseRoot done;
            if (r == null || r.IsNull())
                return null;
            if (r.m_oid != 0 && map.TryGetValue(r.m_oid, out done))
                return done;
            string keyField;
            if (UdsVolume.TopLevel.TryGetValue(r.Kind, out keyField) && keyField != null && r.m_fields.ContainsKey(keyField))
            {
                uint oid = FindKey(r.Kind, r.m_fields[keyField] as string);
                if (oid != 0)
                    return Load(oid);
            }
            return Import(r, null, map);
        }

        /// <summary>What a record holds, with what it owns; two records with equal content are the same.</summary>
        internal string Content(uint oid, HashSet<uint> seen)
        {
            UdsRow row;
            if (!Volume.Rows.TryGetValue(oid, out row) || !seen.Add(oid))
                return "^";
            StringBuilder sb = new StringBuilder(row.Kind).Append('{');
            foreach (KeyValuePair<string, object> f in row.Fields.OrderBy(f => f.Key, StringComparer.Ordinal))
            {
                sb.Append(f.Key).Append('=');
                IEnumerable<UdsLink> links = f.Value is UdsLink ? new[] { (UdsLink)f.Value } : f.Value as UdsLink[];
                if (links == null)
                    sb.Append(f.Value is DateTime ? ((DateTime)f.Value).ToString("o") : Convert.ToString(f.Value, System.Globalization.CultureInfo.InvariantCulture));
                foreach (UdsLink l in links ?? new UdsLink[0])
                {
                    UdsRow t;
                    if (Volume.Rows.TryGetValue(l.Oid, out t) && IsTopLevel(t.Kind))
                        sb.Append('#').Append(UdsVolume.KeyOf(t));
                    else
                        sb.Append(Content(l.Oid, seen));
                }
                sb.Append(';');
            }
            foreach (uint child in OwnedBy(oid))
                sb.Append(Content(child, seen));
            return sb.Append('}').ToString();
        }

        /// <summary>Media path of a record copied out of this context; see mgnCUdsGpxExchange.</summary>
        internal virtual string UnitPath(string name) { return name; }
    }
}
