// Stand-in for the storage layer of the vendor's user-data store engine: the volume files
// (uds_base.sql / uds_base.edb) that the native engine keeps on the PC and on the units.
// Here a volume is one XML file: a journal of elements, one per change, replayed on open.
//   <r id="5" k="WayPoint"><f n="Name" t="String" v="..."/><f n="GeoPoint" t="Link" v="4"/></r>
//   <d id="5"/>                       record 5 deleted
//   <x k="WayPoint" v="name"/>        a named record deleted (read by the deletion pass of a sync)
// Inside BeginTrans..Commit the changes reach the file at Commit. The journal is rewritten with
// the current records only on Flush and when the last context on the file closes it.
// Contexts that open the same file share one in-memory copy, so what one writes the other reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace mgnUds
{
    /// <summary>A stored reference to another record of the same volume.</summary>
    internal sealed class UdsLink
    {
        public readonly uint Oid;
        public UdsLink(uint oid) { Oid = oid; }
    }

    /// <summary>One stored record: its kind (WayPoint, GeoCache, ...) and its non-null fields.</summary>
    internal sealed class UdsRow
    {
        public string Kind;
        public Dictionary<string, object> Fields = new Dictionary<string, object>();
    }

    internal sealed class UdsVolume
    {
        private static readonly Dictionary<string, UdsVolume> s_open = new Dictionary<string, UdsVolume>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Record kinds that stand on their own, with the field that names them (null: unnamed).</summary>
        internal static readonly Dictionary<string, string> TopLevel = new Dictionary<string, string>
        {
            { "WayPoint", "Name" }, { "GeoCache", "CacheID" }, { "Route", "Name" }, { "Track", "Name" },
            { "POI", "Name" }, { "MultiMedia", "Name" }, { "Category", "Name" }, { "Contact", null }
        };

        private readonly string m_path;
        private int m_users;
        private int m_trans;
        private readonly List<string> m_buffer = new List<string>();

        public SortedDictionary<uint, UdsRow> Rows = new SortedDictionary<uint, UdsRow>();
        /// <summary>For each record, the records that link to it.</summary>
        private readonly Dictionary<uint, HashSet<uint>> m_linkedFrom = new Dictionary<uint, HashSet<uint>>();
        public HashSet<string> Deleted = new HashSet<string>();
        public uint NextOid = 1;

        private UdsVolume(string path) { m_path = path; }

        /// <summary>Turns the program's Windows-style path into one this machine can open.</summary>
        internal static string Native(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        public static UdsVolume Open(string path)
        {
            string full = Path.GetFullPath(Native(path));
            if (!Directory.Exists(Path.GetDirectoryName(full)))
                throw new mgnUdsException(-65575); // EEC_UDS_ENVFAILURE
            lock (s_open)
            {
                UdsVolume v;
                if (!s_open.TryGetValue(full, out v))
                {
                    v = new UdsVolume(full);
                    if (File.Exists(full))
                        v.Load();
                    else
                        File.WriteAllText(full, "");
                    s_open[full] = v;
                }
                v.m_users++;
                return v;
            }
        }

        public void Close()
        {
            lock (s_open)
            {
                if (--m_users > 0)
                    return;
                Flush();
                s_open.Remove(m_path);
            }
        }

        private void Load()
        {
            XmlReaderSettings settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlReader r = XmlReader.Create(m_path, settings))
            {
                r.MoveToContent();
                while (!r.EOF)
                {
                    if (r.NodeType == XmlNodeType.Element)
                        Apply((XElement)XNode.ReadFrom(r));
                    else
                        r.Read();
                }
            }
        }

        public static string KeyOf(UdsRow row)
        {
            string field;
            object v;
            if (TopLevel.TryGetValue(row.Kind, out field) && field != null && row.Fields.TryGetValue(field, out v))
                return v as string;
            return null;
        }

        public static IEnumerable<uint> Links(UdsRow row)
        {
            foreach (object v in row.Fields.Values)
            {
                if (v is UdsLink)
                    yield return ((UdsLink)v).Oid;
                else if (v is UdsLink[])
                    foreach (UdsLink l in (UdsLink[])v)
                        yield return l.Oid;
            }
        }

        /// <summary>The records that link to record oid, in oid order.</summary>
        public List<uint> LinkedFrom(uint oid)
        {
            HashSet<uint> from;
            return m_linkedFrom.TryGetValue(oid, out from) ? from.OrderBy(o => o).ToList() : new List<uint>();
        }

        private void Index(uint id, UdsRow row, bool add)
        {
            if (row == null)
                return;
            foreach (uint target in Links(row))
            {
                HashSet<uint> from;
                if (!m_linkedFrom.TryGetValue(target, out from))
                    m_linkedFrom[target] = from = new HashSet<uint>();
                if (add)
                    from.Add(id);
                else
                    from.Remove(id);
            }
        }

        /// <summary>The one place that changes the records, both live and when the journal is replayed.</summary>
        private void Apply(XElement e)
        {
            uint id = (uint?)e.Attribute("id") ?? 0;
            if (e.Name.LocalName == "r")
            {
                UdsRow row = new UdsRow { Kind = (string)e.Attribute("k") };
                foreach (XElement f in e.Elements())
                    row.Fields[(string)f.Attribute("n")] = Decode((string)f.Attribute("t"), (string)f.Attribute("v"));
                UdsRow old;
                Rows.TryGetValue(id, out old);
                Index(id, old, false);
                Rows[id] = row;
                Index(id, row, true);
                NextOid = Math.Max(NextOid, id + 1);
                string key = KeyOf(row);
                if (key != null)
                    Deleted.Remove(row.Kind + "\t" + key);
            }
            else if (e.Name.LocalName == "d")
            {
                UdsRow old;
                if (Rows.TryGetValue(id, out old))
                    Index(id, old, false);
                Rows.Remove(id);
            }
            else if (e.Name.LocalName == "x")
                Deleted.Add((string)e.Attribute("k") + "\t" + (string)e.Attribute("v"));
        }

        /// <summary>A change outside a transaction that can't be written is not made.</summary>
        private void Change(XElement e)
        {
            string line = e.ToString(SaveOptions.DisableFormatting) + "\n";
            if (m_trans > 0)
                m_buffer.Add(line);
            else
                Append(line);
            Apply(e);
        }

        /// <summary>Stores a row under oid (0: a new record) and returns its oid.</summary>
        public uint Put(uint oid, string kind, IEnumerable<KeyValuePair<string, object>> fields)
        {
            if (oid == 0)
                oid = NextOid;
            Change(RowElement(oid, kind, fields));
            return oid;
        }

        private static XElement RowElement(uint oid, string kind, IEnumerable<KeyValuePair<string, object>> fields)
        {
            return new XElement("r", new XAttribute("id", oid), new XAttribute("k", kind), fields.Select(f => Encode(f.Key, f.Value)));
        }

        public void Remove(uint oid)
        {
            UdsRow row;
            if (!Rows.TryGetValue(oid, out row))
                return;
            string key = KeyOf(row);
            Change(new XElement("d", new XAttribute("id", oid)));
            if (key != null)
                Change(new XElement("x", new XAttribute("k", row.Kind), new XAttribute("v", key)));
        }

        public void BeginTrans() { m_trans++; }

        public void Commit()
        {
            if (m_trans > 0 && --m_trans > 0)
                return;
            Append(string.Concat(m_buffer));
            m_buffer.Clear();
        }

        /// <summary>
        /// Adds to the volume's file. On a full disk the part written is taken back and the engine's
        /// status -65594 (no free space) is thrown.
        /// </summary>
        private void Append(string text)
        {
            long length = File.Exists(m_path) ? new FileInfo(m_path).Length : 0;
            try
            {
                Write(m_path, FileMode.Append, text);
            }
            catch (mgnUdsException)
            {
                using (FileStream file = new FileStream(m_path, FileMode.Open))
                    file.SetLength(length);
                throw;
            }
        }

        /// <summary>
        /// Writes unbuffered, so that a write that fails leaves nothing to write when the file
        /// closes; a full disk is the engine's status -65594 (no free space).
        /// </summary>
        private static void Write(string path, FileMode mode, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            try
            {
                using (FileStream file = new FileStream(path, mode, FileAccess.Write, FileShare.Read, 1))
                    file.Write(bytes, 0, bytes.Length);
            }
            catch (IOException e) when ((e.HResult & 0xFFFF) == 39 || (e.HResult & 0xFFFF) == 112) // ERROR_HANDLE_DISK_FULL, ERROR_DISK_FULL
            {
                throw new mgnUdsException(-65594);
            }
        }

        /// <summary>Rewrites the file with the current records only.</summary>
        public void Flush()
        {
            m_buffer.Clear();
            m_trans = 0;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<uint, UdsRow> r in Rows)
                text.Append(RowElement(r.Key, r.Value.Kind, r.Value.Fields).ToString(SaveOptions.DisableFormatting) + "\n");
            foreach (string d in Deleted)
            {
                string[] p = d.Split('\t');
                text.Append(new XElement("x", new XAttribute("k", p[0]), new XAttribute("v", p[1])).ToString(SaveOptions.DisableFormatting) + "\n");
            }
            // The new file is written beside the old one, which it then replaces.
            string temp = m_path + ".tmp";
            try
            {
                Write(temp, FileMode.Create, text.ToString());
            }
            catch (mgnUdsException)
            {
                File.Delete(temp);
                throw;
            }
            File.Delete(m_path);
            File.Move(temp, m_path);
        }

        /// <summary>A copy of the records to go back to (Restore) when a synchronisation fails.</summary>
        public object Snapshot()
        {
            return Tuple.Create(new SortedDictionary<uint, UdsRow>(Rows), new HashSet<string>(Deleted));
        }

        public void Restore(object snapshot)
        {
            Tuple<SortedDictionary<uint, UdsRow>, HashSet<string>> s = (Tuple<SortedDictionary<uint, UdsRow>, HashSet<string>>)snapshot;
            Rows = new SortedDictionary<uint, UdsRow>(s.Item1);
            Deleted = new HashSet<string>(s.Item2);
            m_linkedFrom.Clear();
            foreach (KeyValuePair<uint, UdsRow> r in Rows)
                Index(r.Key, r.Value, true);
            Flush();
        }

        private static XElement Encode(string name, object value)
        {
            string type, text;
            if (value is UdsLink)
            {
                type = "Link";
                text = ((UdsLink)value).Oid.ToString(CultureInfo.InvariantCulture);
            }
            else if (value is UdsLink[])
            {
                type = "List";
                text = string.Join(" ", ((UdsLink[])value).Select(l => l.Oid.ToString(CultureInfo.InvariantCulture)));
            }
            else
            {
                type = value.GetType().Name;
                // Doubles are written so they read back exactly (double.MinValue too).
                text = value is DateTime ? ((DateTime)value).ToString("o", CultureInfo.InvariantCulture)
                    : value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return new XElement("f", new XAttribute("n", name), new XAttribute("t", type), new XAttribute("v", text));
        }

        private static object Decode(string type, string text)
        {
            switch (type)
            {
                case "Link":
                    return new UdsLink(uint.Parse(text, CultureInfo.InvariantCulture));
                case "List":
                    return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => new UdsLink(uint.Parse(s, CultureInfo.InvariantCulture))).ToArray();
                case "DateTime":
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                default:
                    return Convert.ChangeType(text, Type.GetType("System." + type), CultureInfo.InvariantCulture);
            }
        }
    }
}
