// Stand-in for the GPX exchange context of the vendor's user-data store engine: a context that
// also imports GPX files into its store and exports waypoints and geocaches to GPX, reading and
// writing the files through 007's GPXParser. It also keeps the media path table (UdsSettings).
using System;
using System.Collections.Generic;
using System.Linq;
using GPXParser;

namespace mgnUds
{
    public class mgnCUdsGpxExchange : mgnUdsContext
    {
        private readonly List<string> m_enabled = new List<string>();
        private readonly List<string> m_disabled = new List<string>();
        private readonly List<UdsSettings> m_settings = new List<UdsSettings>();
        private GPXDocument m_export;
        private string m_exportFile;

        private static string KindOf(mgnUdsObjectTypes type)
        {
            return type == mgnUdsObjectTypes.mgnudtWaypoint ? "WayPoint" : type == mgnUdsObjectTypes.mgnudtGeoCache ? "GeoCache" : "MultiMedia";
        }

        /// <summary>With types enabled, only those are imported and exported; disabled types never are.</summary>
        public void EnableObjectType(mgnUdsObjectTypes type) { m_enabled.Add(KindOf(type)); }
        public void DisableObjectType(mgnUdsObjectTypes type) { m_disabled.Add(KindOf(type)); }

        public void ClearEnabledTypes()
        {
            m_enabled.Clear();
            m_disabled.Clear();
        }

        private bool Enabled(string kind)
        {
            return !m_disabled.Contains(kind) && (m_enabled.Count == 0 || m_enabled.Contains(kind));
        }

        /// <summary>Adds a row to the media path table.</summary>
        public void Add(UdsSettings settings) { m_settings.Add(settings); }
        public void Clear() { m_settings.Clear(); }

        /// <summary>A media file under the PC folder of its type goes to the unit folder of that type.</summary>
        internal override string UnitPath(string name)
        {
            foreach (UdsSettings s in m_settings)
                if (name != null && s.csPcPath != null && name.EndsWith(s.csExt ?? "", StringComparison.OrdinalIgnoreCase)
                    && name.StartsWith(s.csPcPath + "\\", StringComparison.OrdinalIgnoreCase))
                    return s.csUnitPath + name.Substring(s.csPcPath.Length);
            return name;
        }

        private static void Text(mgnUdsObjectBaseRoot rec, string field, string value)
        {
            if (!string.IsNullOrEmpty(value))
                rec.m_fields[field] = value;
        }

        private mgnCUdsWayPoint NewWayPoint(string name, double lat, double lon, double ele, DateTime time)
        {
            mgnCUdsWayPoint wp = new mgnCUdsWayPoint(this);
            mgnCUdsGeoPoint gp = new mgnCUdsGeoPoint(this);
            gp.Latitude = lat;
            gp.Longitude = lon;
            if (ele != double.MinValue)
                new mgnCUdsGpsFix(this) { Altitude = ele }.GeoPoint = gp;
            wp.GeoPoint = gp;
            Text(wp, "Name", name);
            if (time != DateTime.MinValue)
                wp.TimeStamp = time;
            return wp;
        }

        /// <summary>
        /// Stores the waypoints, geocaches (with logs and travel bugs), routes and tracks of a GPX
        /// file, each through Write, so the handlers of OnNotify see every one. The flags select
        /// the native engine's import options and are not used here.
        /// </summary>
        public void ImportGpx(string fileName, uint flags)
        {
            GPXDocument doc = new GPXDocument();
            if (!doc.LoadDataFromFile(UdsVolume.Native(fileName)) || doc.XmlDocument.DocumentElement == null)
            {
                Ask(mgnUdsNotification.mgnUdsNotification_Error, null);
                throw new mgnUdsException(-65558); // EEC_UDS_PARSEFAILED
            }
            BeginTrans();
            try
            {
                if (Enabled("WayPoint"))
                    foreach (GPXWaypoint w in doc.Waypoints)
                    {
                        mgnCUdsWayPoint wp = NewWayPoint(w.Name, w.Latitude, w.Longitude, w.Elevation, w.Time);
                        Text(wp, "Comment", w.Cmt);
                        Text(wp, "Description", w.Desc);
                        Text(wp, "SymbolName", w.Sym);
                        Text(wp, "Type", w.Type);
                        Text(wp, "Source", w.Source);
                        Text(wp, "URL", w.URL);
                        Text(wp, "UrlName", w.URLName);
                        wp.Write();
                    }
                if (Enabled("GeoCache"))
                    foreach (GPXGeocache g in doc.Geocaches)
                        ImportGeoCache(g);
                foreach (GPXRoute r in doc.Routes)
                    ImportRoute(r);
                foreach (GPXTrack t in doc.Tracks)
                    ImportTrack(t);
            }
            finally
            {
                Commit();
            }
        }

        private void ImportGeoCache(GPXGeocache g)
        {
            mgnCUdsWayPoint wp = NewWayPoint(g.WaypointName, g.Latitude, g.Longitude, g.Elevation, g.Time);
            Text(wp, "SymbolName", g.Sym);
            Text(wp, "Type", g.Type);
            Text(wp, "Source", g.Source);
            Text(wp, "URL", g.URL);
            Text(wp, "UrlName", g.URLName);
            mgnCUdsGeoCache gc = new mgnCUdsGeoCache(this);
            gc.WayPoint = wp;
            Text(gc, "CacheID", g.CacheID);
            Text(gc, "CacheName", g.Name);
            Text(gc, "CacheType", g.GroundspeakType);
            Text(gc, "Container", g.ContainerText);
            Text(gc, "PlacedBy", g.PlacedBy);
            Text(gc, "ShortDescription", g.ShortDescription);
            Text(gc, "LongDescription", g.Long_description);
            Text(gc, "Hint", g.EncodedHints);
            Text(gc, "URL", g.URL);
            gc.Archived = g.Archived;
            gc.Available = g.Available;
            if (g.Difficulty != double.MinValue)
                gc.Difficulty = g.Difficulty;
            if (g.Terrain != double.MinValue)
                gc.Terrain = g.Terrain;
            if (g.OwnerText != "" || g.OwnerID != "")
            {
                mgnCUdsGeoCacheOwner owner = new mgnCUdsGeoCacheOwner(this);
                Text(owner, "Name", g.OwnerText);
                Text(owner, "OwnerID", g.OwnerID);
                gc.GeoCacheOwner = owner;
            }
            if (g.Country != "" || g.State != "")
            {
                mgnCUdsAddress address = new mgnCUdsAddress(this);
                Text(address, "Country", g.Country);
                Text(address, "State", g.State);
                gc.Addresses = address;
            }
            gc.Write();
            if (gc.GetOID() == 0)
                return;
            int seqNo = 0;
            foreach (GPXLog l in g.Logs)
            {
                mgnCUdsGeoCacheLog log = new mgnCUdsGeoCacheLog(this);
                Text(log, "LogID", l.LogID);
                Text(log, "Type", l.Type);
                Text(log, "FinderID", l.FinderID);
                Text(log, "FinderText", l.FinderText);
                Text(log, "Text", l.Text);
                if (l.Date != DateTime.MinValue)
                    log.FoundDate = l.Date;
                log.SeqNo = seqNo++;
                log.GeoCache = gc;
                log.Write();
            }
            foreach (GPXTravelBug t in g.TravelBugs)
            {
                mgnCUdsTravelBug tb = new mgnCUdsTravelBug(this);
                Text(tb, "TBSID", t.TBSID);
                Text(tb, "TBReference", t.Ref);
                Text(tb, "Name", t.Name);
                tb.GeoCache = gc;
                tb.Write();
            }
        }

        /// <summary>A route becomes one segment of via points; a point named like a stored waypoint is derived from it.</summary>
        private void ImportRoute(GPXRoute r)
        {
            mgnCUdsRoute route = new mgnCUdsRoute(this);
            Text(route, "Name", r.Name);
            Text(route, "Comment", r.Comment);
            Text(route, "Description", r.Description);
            Text(route, "Source", r.Source);
            route.Write();
            if (route.GetOID() == 0)
                return;
            mgnCUdsRouteSegment seg = new mgnCUdsRouteSegment(this);
            seg.Route = route;
            foreach (GPXRoutePoint p in r.RoutePoints)
            {
                mgnCUdsViaPoint vp = new mgnCUdsViaPoint(this);
                string name = p.gpxWaypoint != null ? p.gpxWaypoint.Name : p.gpxGeocache != null ? p.gpxGeocache.WaypointName : "";
                mgnCUdsWayPoint from = name == "" ? null : mgnCUdsWayPoint.FindByName(this, IndexSeekType.Equal, name).FirstOrDefault();
                if (from != null)
                {
                    vp.DerivedFrom = from;
                    vp.GeoPoint = from.GeoPoint;
                }
                else
                {
                    mgnCUdsGeoPoint gp = new mgnCUdsGeoPoint(this);
                    gp.Latitude = p.Latitude;
                    gp.Longitude = p.Longitude;
                    vp.GeoPoint = gp;
                }
                if (p.Time != DateTime.MinValue)
                    vp.TimeStamp = p.Time;
                if (p.ManeuverType != int.MinValue)
                    vp.Directions = new mgnCUdsDirections(this) { DirectionType = p.ManeuverType };
                seg.ViaPointList.PushBack(vp);
            }
            seg.Write();
        }

        private void ImportTrack(GPXTrack t)
        {
            mgnCUdsTrack track = new mgnCUdsTrack(this);
            Text(track, "Name", t.Name);
            Text(track, "Comment", t.Comment);
            Text(track, "Description", t.Description);
            track.Color = t.Color;
            if (t.Flags != int.MinValue)
                track.Flags = t.Flags;
            track.Write();
            if (track.GetOID() == 0)
                return;
            foreach (GPXTrackSegment s in t.TrackSegments)
            {
                mgnCUdsTrackSegment seg = new mgnCUdsTrackSegment(this);
                seg.Track = track;
                seg.Write();
                foreach (GPXTrackPoint p in s.TrackPoints)
                {
                    mgnCUdsTrackPoint pt = new mgnCUdsTrackPoint(this);
                    pt.Latitude = p.Latitude;
                    pt.Longitude = p.Longitude;
                    if (p.Elevation != double.MinValue)
                        pt.Altitude = p.Elevation;
                    if (p.Speed != double.MinValue)
                        pt.Speed = p.Speed;
                    if (p.Time != DateTime.MinValue)
                        pt.TimeStamp = p.Time;
                    pt.TrackSegment = seg;
                    pt.Write();
                }
            }
        }

        /// <summary>Begins a GPX file; the Export calls add to it and EndExport writes it.</summary>
        public void StartExport(formatType format, string fileName)
        {
            m_export = new GPXDocument();
            m_export.FillGpxDocument(false);
            m_exportFile = fileName;
        }

        private static void FillWayPoint(mgnCUdsWayPoint wp, Action<double, double> position, Action<double> elevation,
            Action<DateTime> time, Action<string> name)
        {
            mgnCUdsGeoPoint gp = wp.GeoPoint;
            position(gp.Latitude.IsNull() ? double.MinValue : gp.Latitude, gp.Longitude.IsNull() ? double.MinValue : gp.Longitude);
            if (!gp.Fix.Altitude.IsNull())
                elevation(gp.Fix.Altitude);
            if (!wp.TimeStamp.IsNull())
                time(wp.TimeStamp);
            name(wp.Name);
        }

        public void ExportWayPoint(mgnCUdsWayPoint wp)
        {
            if (m_export == null || !Enabled("WayPoint"))
                return;
            GPXWaypoint w = new GPXWaypoint(m_export.XmlDocument, null);
            FillWayPoint(wp, (lat, lon) => { w.Latitude = lat; w.Longitude = lon; }, e => w.Elevation = e, t => w.Time = t, n => w.Name = n);
            w.Cmt = wp.Comment;
            w.Desc = wp.Description;
            w.Source = wp.Source;
            w.URL = wp.URL;
            w.URLName = wp.UrlName;
            w.Sym = wp.SymbolName;
            w.Type = wp.Type;
        }

        public void ExportGeoCache(mgnCUdsGeoCache gc)
        {
            if (m_export == null || !Enabled("GeoCache"))
                return;
            GPXGeocache g = new GPXGeocache(m_export.XmlDocument, null);
            mgnCUdsWayPoint wp = gc.WayPoint;
            FillWayPoint(wp, (lat, lon) => { g.Latitude = lat; g.Longitude = lon; }, e => g.Elevation = e, t => g.Time = t, n => g.WaypointName = n);
            g.Source = wp.Source;
            g.URL = gc.URL.IsNull() ? (string)wp.URL : gc.URL;
            g.URLName = wp.UrlName;
            g.Sym = wp.SymbolName;
            g.Type = wp.Type;
            g.CacheID = gc.CacheID;
            g.Available = gc.Available;
            g.Archived = gc.Archived;
            g.Name = gc.CacheName;
            g.PlacedBy = gc.PlacedBy;
            g.OwnerText = gc.GeoCacheOwner.Name;
            g.GroundspeakType = gc.CacheType;
            g.ContainerText = gc.Container;
            if (!gc.Difficulty.IsNull())
                g.Difficulty = gc.Difficulty;
            if (!gc.Terrain.IsNull())
                g.Terrain = gc.Terrain;
            g.Country = (string)gc.Addresses.Country ?? "";
            g.State = (string)gc.Addresses.State ?? "";
            g.ShortDescription = (string)gc.ShortDescription ?? "";
            g.Long_description = (string)gc.LongDescription ?? "";
            g.EncodedHints = (string)gc.Hint ?? "";
            foreach (mgnCUdsGeoCacheLog l in gc.Log().OrderBy(l => l.SeqNo.IsNull() ? 0 : (int)l.SeqNo))
            {
                GPXLog log = new GPXLog(m_export.XmlDocument);
                log.LogID = l.LogID;
                if (!l.FoundDate.IsNull())
                    log.Date = l.FoundDate;
                log.Type = l.Type;
                log.FinderID = l.FinderID;
                log.FinderText = l.FinderText;
                log.Text = l.Text;
                g.AddGPXLog(log);
            }
            foreach (mgnCUdsTravelBug t in gc.TravelBug())
            {
                GPXTravelBug tb = new GPXTravelBug(m_export.XmlDocument);
                tb.TBSID = t.TBSID;
                tb.Ref = t.TBReference;
                tb.Name = t.Name;
                g.AddGPXTravelBug(tb);
            }
        }

        public void EndExport()
        {
            if (m_export == null)
                return;
            m_export.Save(UdsVolume.Native(m_exportFile));
            m_export = null;
        }
    }
}
