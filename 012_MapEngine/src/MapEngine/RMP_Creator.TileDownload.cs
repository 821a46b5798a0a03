/*
 * Builds RMP raster packages from web tiles. DownloadTiles runs on a thread and walks the
 * geographic tile grid of an area level by level. For each tile it asks GetTileUrl for the address
 * and saves the tile to a cache file through WebTools.DownloadFile, collecting the tiles that end
 * up on disk. WriteRMP then packs that list with RMPCreator.WritePackage. Subclasses choose the
 * provider by name and may change the URL: the NG one appends a key, and the OSM one fetches the
 * web-Mercator tile under the cell's centre and has DownloadData remap it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using ManagedTools;

namespace MapEngine
{
    public partial class RMPCreator
    {
        /// <summary>
        /// Number of tiles covering wr over the levels minLevel..maxLevel. Level L cuts the world
        /// into 2^L columns of 360/2^L degrees and 2^L rows of 180/2^L degrees.
        /// </summary>
        public static double CalculateImagesCount(MWorldRect wr, int minLevel, int maxLevel)
        {
            // The count is kept in double, and the per-level product is also taken in double, so
            // the sum over many levels does not overflow int. Example: a box from -10 to 10 in x
            // and -5 to 5 in y at level 1 gives columns 0..1 and rows 0..1, which is 4 tiles.
            double count = 0;
            for (int level = minLevel; level <= maxLevel; level++)
            {
                int x0, y0, x1, y1;
                GetTileRange(wr, level, out x0, out y0, out x1, out y1);
                count += (double)(x1 - x0 + 1) * (y1 - y0 + 1);
            }
            return count;
        }

        /// <summary>
        /// Rows count down from the north: row 0 starts at latitude 90, so the larger y gives the
        /// lower row number.
        /// </summary>
        internal static void GetTileRange(MWorldRect wr, int level, out int x0, out int y0, out int x1, out int y1)
        {
            int n = 1 << level;
            x0 = Clamp((int)Math.Floor((Math.Min(wr.x0, wr.x1) + 180.0) / 360.0 * n), n);
            x1 = Clamp((int)Math.Floor((Math.Max(wr.x0, wr.x1) + 180.0) / 360.0 * n), n);
            y0 = Clamp((int)Math.Floor((90.0 - Math.Max(wr.y0, wr.y1)) / 180.0 * n), n);
            y1 = Clamp((int)Math.Floor((90.0 - Math.Min(wr.y0, wr.y1)) / 180.0 * n), n);
        }

        /// <summary>
        /// Keeps an index in 0..n-1; an edge at longitude 180 or latitude -90 computes to exactly n
        /// and lands in the last tile.
        /// </summary>
        private static int Clamp(int value, int n)
        {
            return Math.Max(0, Math.Min(n - 1, value));
        }

        /// <summary>
        /// Writes an RMP package: a directory of named entries (name, offset, length) followed by
        /// the entries, which are the package description (rmp.ini), the map description
        /// (cvg_map.msf), the tile index (a00.tlm: for each tile its bounding box, offset and
        /// length in a00.a00) and the JPEG tiles themselves (a00.a00).
        /// </summary>
        internal static void WritePackage(string fileName, string description, List<RmpTile> tiles)
        {
            // The tile index holds a count, then for each tile its level, the four box values, the
            // int offset into a00.a00 and the byte length.
            MemoryStream index = new MemoryStream();
            MemoryStream data = new MemoryStream();
            BinaryWriter indexWriter = new BinaryWriter(index);
            indexWriter.Write(tiles.Count);
            foreach (RmpTile tile in tiles)
            {
                // The cached file is copied whole into the data stream, in list order.
                byte[] bytes = File.ReadAllBytes(tile.fileName);
                indexWriter.Write(tile.level);
                indexWriter.Write(tile.bbox.x0);
                indexWriter.Write(tile.bbox.y0);
                indexWriter.Write(tile.bbox.x1);
                indexWriter.Write(tile.bbox.y1);
                // The offset is taken before the write, so it points at this tile's first byte.
                indexWriter.Write((int)data.Position);
                indexWriter.Write(bytes.Length);
                data.Write(bytes, 0, bytes.Length);
            }
            // Flushed so that everything written reaches index before ToArray.
            indexWriter.Flush();

            List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
            // Declares one layer, a00, which is the pair of entries added below.
            entries.Add(new KeyValuePair<string, byte[]>("rmp.ini", Encoding.ASCII.GetBytes("[T_Layers]\r\n0=a00\r\n")));
            entries.Add(new KeyValuePair<string, byte[]>("cvg_map.msf", Encoding.GetEncoding(1252).GetBytes(description)));
            entries.Add(new KeyValuePair<string, byte[]>("a00.tlm", index.ToArray()));
            entries.Add(new KeyValuePair<string, byte[]>("a00.a00", data.ToArray()));

            string directory = Path.GetDirectoryName(fileName);
            if (directory != "" && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            using (BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Create)))
            {
                writer.Write(entries.Count);
                // Each directory entry is 24 bytes (16 name, 4 offset, 4 length) after the 4-byte
                // count. With four entries, rmp.ini starts at 100, and its 19 bytes put
                // cvg_map.msf at 119.
                int offset = 4 + entries.Count * 24;
                foreach (KeyValuePair<string, byte[]> entry in entries)
                {
                    // Names are zero-padded to 16 bytes; a longer name is cut at 16 characters.
                    byte[] name = new byte[16];
                    Encoding.ASCII.GetBytes(entry.Key, 0, Math.Min(entry.Key.Length, 16), name, 0);
                    writer.Write(name);
                    writer.Write(offset);
                    writer.Write(entry.Value.Length);
                    offset += entry.Value.Length;
                }
                // Written in directory order so the offsets computed above match.
                foreach (KeyValuePair<string, byte[]> entry in entries)
                    writer.Write(entry.Value);
            }
        }
    }

    /// <summary>A downloaded tile: its level, area and cache file.</summary>
    internal class RmpTile
    {
        public int level;
        /// <summary>
        /// In degrees, x is longitude and y is latitude with y0 the south edge; the OSM downloader
        /// replaces it with the Mercator tile's area.
        /// </summary>
        public MWorldRect bbox;
        public string fileName;
    }

    public abstract partial class RmpDownloaderBase
    {
        /// <summary>
        /// Holds the tiles present on disk after DownloadTiles, in download order; WriteRMP packs
        /// this list.
        /// </summary>
        private protected readonly List<RmpTile> downloadedTiles = new List<RmpTile>();

        protected static double CalculateImagesCount(MWorldRect wr, int minLevel, int maxLevel)
        {
            return RMPCreator.CalculateImagesCount(wr, minLevel, maxLevel);
        }

        /// <summary>Name of the web provider whose tiles this downloader fetches.</summary>
        protected abstract string ProviderName { get; }

        /// <summary>
        /// Address of a tile of the geographic grid; web-Mercator providers override it and ask
        /// for the remap through mercatorZoom.
        /// </summary>
        protected virtual string GetTileUrl(int level, int x, int y, ref MWorldRect bbox, out int mercatorY, out int mercatorZoom)
        {
            // Zoom 0 tells DownloadData to keep the bytes unchanged.
            mercatorY = 0;
            mercatorZoom = 0;
            return WebProviderUrl(level, x, y);
        }

        protected string WebProviderUrl(int level, int x, int y)
        {
            WebProvider provider = NativeMethods.FindWebProvider(ProviderName);
            return provider.GetTileUrl(level, x, y);
        }

        /// <summary>
        /// Thread body: fetches every tile of the area level by level into the cache, skipping
        /// tiles already cached, then writes the package; stops early on Cancel and waits while
        /// paused.
        /// </summary>
        protected void DownloadTiles(object @object)
        {
            RMPMapInfo info = (RMPMapInfo)@object;
            // This total drives progress and is computed from the same ranges the loops walk.
            imagesCount = (int)CalculateImagesCount(info.wr, info.minLevel, info.maxLevel);
            levelInfos = new LevelInfo[info.maxLevel - info.minLevel + 1];
            // Cleared so that a second run on this downloader does not pack the previous run's
            // tiles.
            downloadedTiles.Clear();
            // Counts every visited tile across all levels, failed ones included, and is passed to
            // GetCurrentFileName for each tile's cache file.
            int fileNumber = 0;
            for (int level = info.minLevel; level <= info.maxLevel && !cancel; level++)
            {
                LevelInfo levelInfo = levelInfos[level - info.minLevel] = new LevelInfo(level);
                Stopwatch watch = Stopwatch.StartNew();
                int x0, y0, x1, y1;
                RMPCreator.GetTileRange(info.wr, level, out x0, out y0, out x1, out y1);
                int n = 1 << level;
                for (int y = y0; y <= y1 && !cancel; y++)
                {
                    for (int x = x0; x <= x1 && !cancel; x++)
                    {
                        // While paused, the thread polls every 100 ms; Cancel ends the wait.
                        while (pause && !cancel)
                            Thread.Sleep(100);
                        RmpTile tile = new RmpTile();
                        tile.level = level;
                        // Example: level 1 (n = 2), x = 0, y = 0 gives longitude -180..0 and
                        // latitude 0..90.
                        tile.bbox = new MWorldRect(x * 360.0 / n - 180.0, 90.0 - (y + 1) * 180.0 / n, (x + 1) * 360.0 / n - 180.0, 90.0 - y * 180.0 / n);
                        tile.fileName = GetCurrentFileName(info.cachePath, fileNumber++, "jpg");
                        levelInfo.tilesCount++;
                        // A file already in the cache is used without downloading; it adds nothing
                        // to the download sizes but is still counted and packed below.
                        if (!File.Exists(tile.fileName))
                        {
                            int mercatorY, mercatorZoom, size = 0;
                            string url = GetTileUrl(level, x, y, ref tile.bbox, out mercatorY, out mercatorZoom);
                            DownloadResult result = WebTools.DownloadFile(url, tile.fileName, ref size, mercatorY, mercatorZoom);
                            // No file is written for these results; the tile is counted as
                            // unavailable and left out of the package.
                            if (result == DownloadResult.Unavailable || result == DownloadResult.Forbidden)
                            {
                                levelInfo.unavailableCount++;
                                continue;
                            }
                            if (result != DownloadResult.Ok)
                            {
                                levelInfo.errorInDownload++;
                                continue;
                            }
                            // size is the byte count DownloadFile wrote, after any Mercator remap.
                            downloadImagesSize += size;
                            internetImagesSize += size;
                            levelInfo.downloadImagesSize += size;
                        }
                        // This is the size on disk, so cached tiles count too.
                        imagesSize += (int)new System.IO.FileInfo(tile.fileName).Length;
                        downloadImagesCount++;
                        downloadedTiles.Add(tile);
                    }
                }
                // The level's time includes any pause taken within it.
                levelInfo.time = watch.Elapsed.TotalSeconds;
            }
            // A cancelled run writes no package and raises no CacheIsEmpty, but it still marks
            // completion below.
            if (!cancel)
            {
                if (downloadedTiles.Count == 0)
                    raise_CacheIsEmpty();
                else
                    CreateRMP(info);
            }
            downloadComplete = true;
            raise_CreateComplete();
        }

        /// <summary>Writes the downloaded tiles into the package file, with its description.</summary>
        protected void WriteRMP(RMPMapInfo info)
        {
            StringBuilder description = new StringBuilder();
            description.Append("PRODUCT=" + localizationProductName + "\r\n");
            description.Append("PROVIDER=" + localizationProviderName + "\r\n");
            description.Append("COPYRIGHT=" + localizationCopyright + "\r\n");
            description.Append("CONTACT=" + contact + "\r\n");
            description.Append("UNIT_ID=" + info.unitID + "\r\n");
            // The invariant culture keeps the date text the same whatever the machine's culture.
            description.Append("IMG_DATE=" + DateTime.Today.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\r\n");
            RMPCreator.WritePackage(info.rmpFileName, description.ToString(), downloadedTiles);
            packageCount++;
        }
    }

    public partial class RmpDownloaderDG
    {
        /// <summary>
        /// Uses the base geographic-grid URL, so its tiles are not remapped.
        /// </summary>
        protected override string ProviderName { get { return "DigitalGlobeDataProvider"; } }
        protected override void Download(object @object) { DownloadTiles(@object); }
        protected override void CreateRMP(RMPMapInfo rmpMapInfo) { WriteRMP(rmpMapInfo); }
    }

    public partial class RmpDownloaderNG
    {
        protected override string ProviderName { get { return "NGDataProvider"; } }
        protected override void Download(object @object) { DownloadTiles(@object); }
        protected override void CreateRMP(RMPMapInfo rmpMapInfo) { WriteRMP(rmpMapInfo); }

        /// <summary>The NG service wants its authorisation key with each tile.</summary>
        protected override string GetTileUrl(int level, int x, int y, ref MWorldRect bbox, out int mercatorY, out int mercatorZoom)
        {
            // The key is escaped and joined with & when the URL already has a query, and with ?
            // otherwise.
            string url = base.GetTileUrl(level, x, y, ref bbox, out mercatorY, out mercatorZoom);
            return url + (url.Contains("?") ? "&" : "?") + "key=" + Uri.EscapeDataString(WebTools.NGAuthKey);
        }
    }

    public partial class RmpDownloaderOSM
    {
        protected override string ProviderName { get { return "OSMDataProvider"; } }
        protected override void Download(object @object) { DownloadTiles(@object); }
        protected override void CreateRMP(RMPMapInfo rmpMapInfo) { WriteRMP(rmpMapInfo); }

        /// <summary>
        /// Web-Mercator tiles: the one holding the centre of the grid tile is fetched and remapped
        /// to linear latitude; the tile keeps the Mercator tile's own area.
        /// </summary>
        protected override string GetTileUrl(int level, int x, int y, ref MWorldRect bbox, out int mercatorY, out int mercatorZoom)
        {
            int n = 1 << level;
            // Example: at level 1, grid tile 0,0 has its centre at latitude 45, longitude -90.
            // That gives mx 0 and my 0, so the box becomes longitude -180..0 and latitude 0..about
            // 85.05.
            double lat = (bbox.y0 + bbox.y1) / 2, lon = (bbox.x0 + bbox.x1) / 2;
            double rad = lat * Math.PI / 180.0;
            int mx = Math.Max(0, Math.Min(n - 1, (int)Math.Floor((lon + 180.0) / 360.0 * n)));
            // Web-Mercator row, floor((1 - ln(tan φ + 1/cos φ)/π)/2 · n), clamped so that extreme
            // latitudes stay in the grid.
            int my = Math.Max(0, Math.Min(n - 1, (int)Math.Floor((1.0 - Math.Log(Math.Tan(rad) + 1.0 / Math.Cos(rad)) / Math.PI) / 2.0 * n)));
            bbox = new MWorldRect(mx * 360.0 / n - 180.0, MercatorLatitude(my + 1, n), (mx + 1) * 360.0 / n - 180.0, MercatorLatitude(my, n));
            mercatorY = my;
            // At level 0 this zoom is 0, so DownloadData keeps that tile as it came.
            mercatorZoom = level;
            return WebProviderUrl(level, mx, my);
        }

        /// <summary>
        /// Inverse of the row formula: row 0 gives about 85.05, row n/2 gives 0 and row n gives
        /// about -85.05.
        /// </summary>
        private static double MercatorLatitude(int row, int n)
        {
            return Math.Atan(Math.Sinh(Math.PI * (1.0 - 2.0 * row / n))) * 180.0 / Math.PI;
        }
    }

    public partial class RmpDownloaderOCM
    {
        /// <summary>
        /// The name under which WebProviderUrl looks up the provider.
        /// </summary>
        protected override string ProviderName { get { return "OCMDataProvider"; } }
    }
}
