using System;
using System.Collections.Generic;

using MapEngine;

namespace MapSend.MyGPS
{
    /// <summary>
    /// One row of the map transfer lists: a map with all its files (a product's files and skins,
    /// or a single file), their total size and the map's kind. Rows sort by name.
    /// </summary>
    public class TransferMapInfo : IComparable<TransferMapInfo>
    {
        /// <summary>
        /// One file of the map, with its full path on the PC or on the unit.
        /// </summary>
        public class FileInfo
        {
            public string path;
            public ulong size;

            public FileInfo(string path, ulong size)
            {
                this.path = path;
                this.size = size;
            }
        }

        public string name;
        public List<FileInfo> files = new List<FileInfo>();
        public ulong size;
        public MapType type;
        /// <summary>
        /// A copy of a unit's base map kept on the PC (the maps folder's Backup).
        /// </summary>
        public bool isBackup;
        /// <summary>
        /// name is a product name (otherwise the file name).
        /// </summary>
        public bool hasProductName;

        /// <summary>
        /// Whether one of the map's files has this path (case does not matter).
        /// </summary>
        public bool IsContain(string path)
        {
            foreach (FileInfo file in files)
                if (String.Compare(file.path, path, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            return false;
        }

        public int CompareTo(TransferMapInfo other)
        {
            return String.Compare(name, other.name, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
