// Stand-in for the two-store synchronisation of the vendor's user-data store engine (PC store
// and unit store). Start(server, client) pairs two contexts; each Synchronize pass copies the
// top-level records of the kinds in its flags that the target lacks or holds otherwise (matched
// by name), asking OnConflict which side wins where both hold a record with different content,
// and propagates deletions with UdsSynchDelete. Complete(false) puts both stores back as they
// were at Start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace mgnUds
{
    public class mgnCUdsNetSynchronization : IDisposable
    {
        public const uint UdsSynchWayPoint = 0x01;
        public const uint UdsSynchGeoCache = 0x02;
        public const uint UdsSynchRoute = 0x04;
        public const uint UdsSynchTrack = 0x08;
        public const uint UdsSynchPOI = 0x10;
        public const uint UdsSynchMultimedia = 0x20;
        /// <summary>Deletes from the target the named records deleted from the source.</summary>
        public const uint UdsSynchDelete = 0x100;

        private static readonly Dictionary<uint, string> s_kinds = new Dictionary<uint, string>
        {
            { UdsSynchWayPoint, "WayPoint" }, { UdsSynchGeoCache, "GeoCache" }, { UdsSynchRoute, "Route" },
            { UdsSynchTrack, "Track" }, { UdsSynchPOI, "POI" }, { UdsSynchMultimedia, "MultiMedia" }
        };

        /// <summary>False leaves the record out of the pass.</summary>
        public delegate bool mgnBeforeSyncObject(mgnUdsObjectBaseRoot obj, mgnNetSyncDirection direction);
        /// <summary>Called after each record; false stops the synchronisation.</summary>
        public delegate bool mgnProgressHandler(mgnUdsObjectBaseRoot obj, mgnNetSyncDirection direction, uint syncRecords, uint allRecords);
        /// <summary>Both sides hold a record of that name with different content: source's first, target's second.</summary>
        public delegate mgnNetConflictResolution mgnSyncOnConflictHandler(mgnNetSyncDirection direction, mgnUdsObjectBaseRoot desktop, mgnUdsObjectBaseRoot device);

        public event mgnBeforeSyncObject BeforeSync;
        public event mgnProgressHandler OnRecordComplete;
        public event mgnSyncOnConflictHandler OnConflict;

        private mgnUdsContext m_server;
        private mgnUdsContext m_client;
        private object m_serverSnapshot;
        private object m_clientSnapshot;

        public void Start(mgnUdsContext server, mgnUdsContext client)
        {
            m_server = server;
            m_client = client;
            m_serverSnapshot = server.Volume.Snapshot();
            m_clientSnapshot = client.Volume.Snapshot();
        }

        public void Synchronize(mgnNetSyncDirection direction, uint flags)
        {
            if (m_server == null)
                throw new mgnUdsException(-65539); // EEC_UDS_NOINIT
            if (direction == mgnNetSyncDirection.syncToServer)
                Pass(m_client, m_server, direction, flags, false);
            else if (direction == mgnNetSyncDirection.syncSlow)
            {
                Pass(m_server, m_client, mgnNetSyncDirection.syncFromServer, flags, true);
                Pass(m_client, m_server, mgnNetSyncDirection.syncToServer, flags, true);
            }
            else
                Pass(m_server, m_client, direction, flags, false);
        }

        /// <summary>
        /// Copies from src to dst. In a two-way pass the losing side of a conflict takes the
        /// winner's record; in a one-way pass only dst changes.
        /// </summary>
        private void Pass(mgnUdsContext src, mgnUdsContext dst, mgnNetSyncDirection direction, uint flags, bool twoWay)
        {
            src.BeginTrans();
            dst.BeginTrans();
            try
            {
                List<string> kinds = s_kinds.Where(k => (flags & k.Key) != 0).Select(k => k.Value).ToList();
                if ((flags & UdsSynchDelete) != 0)
                {
                    foreach (string[] d in src.Volume.Deleted.Select(d => d.Split('\t')).ToList())
                    {
                        uint oid = dst.FindKey(d[0], d[1]);
                        if ((kinds.Count == 0 || kinds.Contains(d[0])) && src.FindKey(d[0], d[1]) == 0 && oid != 0)
                        {
                            mgnUdsObjectBaseRoot gone = dst.Load(oid);
                            if (BeforeSync == null || BeforeSync(gone, direction))
                                dst.DeleteRecord(gone);
                        }
                    }
                }
                List<uint> oids = src.Volume.Rows.Where(r => kinds.Contains(r.Value.Kind)).Select(r => r.Key).ToList();
                uint done = 0;
                foreach (uint oid in oids)
                {
                    mgnUdsObjectBaseRoot rec = src.Load(oid);
                    if (rec != null && (BeforeSync == null || BeforeSync(rec, direction)))
                        Copy(src, rec, dst, direction, twoWay);
                    done++;
                    if (OnRecordComplete != null && !OnRecordComplete(rec, direction, done, (uint)oids.Count))
                        throw new mgnUdsException((int)mgnUdsError.mgnError_Abort);
                }
            }
            finally
            {
                dst.Commit();
                src.Commit();
            }
        }

        private void Copy(mgnUdsContext src, mgnUdsObjectBaseRoot rec, mgnUdsContext dst, mgnNetSyncDirection direction, bool twoWay)
        {
            string key = UdsVolume.KeyOf(src.Volume.Rows[rec.m_oid]);
            uint match = key == null ? 0 : dst.FindKey(rec.Kind, key);
            if (match == 0)
            {
                dst.Import(rec, null, new Dictionary<uint, mgnUdsObjectBaseRoot>());
                return;
            }
            if (src.Content(rec.m_oid, new HashSet<uint>()) == dst.Content(match, new HashSet<uint>()))
                return;
            mgnUdsObjectBaseRoot other = dst.Load(match);
            mgnNetConflictResolution answer = OnConflict == null ? mgnNetConflictResolution.replaceFromServer : OnConflict(direction, rec, other);
            if (answer == mgnNetConflictResolution.cancel)
                throw new mgnUdsException((int)mgnUdsError.mgnError_Abort);
            if (answer == mgnNetConflictResolution.replaceFromServer)
                dst.Import(rec, other, new Dictionary<uint, mgnUdsObjectBaseRoot>());
            else if (answer == mgnNetConflictResolution.replaceToServer && twoWay)
                src.Import(other, rec, new Dictionary<uint, mgnUdsObjectBaseRoot>());
        }

        /// <summary>Ends the synchronisation: true keeps what it did, false undoes it.</summary>
        public void Complete(bool commit)
        {
            if (m_server == null)
                return;
            if (commit)
            {
                m_server.Flush();
                m_client.Flush();
            }
            else
            {
                m_server.Volume.Restore(m_serverSnapshot);
                m_client.Volume.Restore(m_clientSnapshot);
            }
            m_server = m_client = null;
        }

        public void Dispose() { }
    }
}
