/*
 * Holds plain data for tile downloads: FileInfo records one tile's X and Y position, level, local
 * file name and source URL, and LevelInfo gathers per-level counters and time.
 */
using System;
using System.IO;
using ManagedTools;
namespace MapEngine
{
    public class FileInfo
    {
        public int TileX;
        public int TileY;
        public int level;
        public String fileName;
        public String url;

        public FileInfo(int xx, int yy, int level, String fileName, String url)
        {
            this.TileX = xx;
            this.TileY = yy;
            this.level = level;
            this.fileName = fileName;
            this.url = url;
        }

        
    }

    public class LevelInfo
    {
        public int level;
        public int tilesCount;
        public int downloadImagesSize;
        public double time;
        public int unavailableCount;
        public int errorInDownload;

        /// <summary>
        /// Only the level is given; all counters and the elapsed time start at zero.
        /// </summary>
        public LevelInfo(int level)
        {
            this.level = level;
            tilesCount = 0;
            time = 0;
            downloadImagesSize = 0;
            unavailableCount = 0;
            errorInDownload = 0;
        }

        

        
    }
}
