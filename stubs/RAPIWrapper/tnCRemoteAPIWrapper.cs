// Stands in for the vendor's device-link wrapper (RAPI over the USB link to a connected unit).
// The unit is a folder on this machine named by the environment variable GPS_UNIT_FOLDER: unit
// paths such as \SDMMC\x.mgi are files under that folder, and every call does its work there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("mgnUds")]

namespace RAPIWrapper
{
    /// <summary>
    /// One connection to the unit. Handles returned by CreateFileA index the open files; memory
    /// that ReadFile (given a zero buffer) and RegQueryValueExW hand out belongs to this object and
    /// is freed by Dispose.
    /// </summary>
    public class tnCRemoteAPIWrapper : IDisposable
    {
        public const int invalid_nandle_value = -1;
        /// <summary>
        /// The unit's registry key of the vendor's settings (see RegQueryValueExW).
        /// </summary>
        public const uint hkey_valnotix_root = 0x80000002;

        /// <summary>
        /// Names the folder that poses as the connected unit.
        /// </summary>
        private const string UnitFolderVariable = "GPS_UNIT_FOLDER";

        private const int E_FAIL = unchecked((int)0x80004005);
        private const uint ERROR_FILE_NOT_FOUND = 2;
        private const uint ERROR_PATH_NOT_FOUND = 3;
        private const uint ERROR_ACCESS_DENIED = 5;
        private const uint ERROR_INVALID_HANDLE = 6;
        private const uint ERROR_NO_MORE_FILES = 18;
        private const uint ERROR_GEN_FAILURE = 31;
        private const uint ERROR_ALREADY_EXISTS = 183;
        private const uint ERROR_DEVICE_NOT_CONNECTED = 1167;
        private const int REG_SZ = 1;

        private string unitFolder;
        private uint lastError;

        private uint nextHandle = 1;
        private Dictionary<uint, FileStream> files = new Dictionary<uint, FileStream>();
        private Dictionary<uint, Queue<FileSystemInfo>> searches = new Dictionary<uint, Queue<FileSystemInfo>>();

        private IntPtr readBuffer = IntPtr.Zero;
        private int readBufferSize;
        private IntPtr registryBuffer = IntPtr.Zero;

        #region connection

        /// <summary>
        /// Returns 0 when the unit folder exists, a negative code otherwise.
        /// </summary>
        public int RapiInitEx()
        {
            string folder = Environment.GetEnvironmentVariable(UnitFolderVariable);
            if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                unitFolder = null;
                lastError = ERROR_DEVICE_NOT_CONNECTED;
                return E_FAIL;
            }
            unitFolder = Path.GetFullPath(folder);
            lastError = 0;
            return 0;
        }

        /// <summary>
        /// Closes every file and search still open on the unit.
        /// </summary>
        public void CloseConnection()
        {
            foreach (FileStream stream in files.Values)
            {
                stream.Close();
            }
            files.Clear();
            searches.Clear();
        }

        public void RapiUninit()
        {
            CloseConnection();
            unitFolder = null;
        }

        public void Terminate()
        {
            RapiUninit();
        }

        public void Dispose()
        {
            Terminate();
            if (readBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(readBuffer);
                readBuffer = IntPtr.Zero;
            }
            if (registryBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(registryBuffer);
                registryBuffer = IntPtr.Zero;
            }
        }

        public uint GetLastError()
        {
            return lastError;
        }

        #endregion

        #region files

        public uint CreateFileA(string fileName, FileAccess access, FileShare share, FileMode mode, FileOptions options)
        {
            try
            {
                string path = LocalPath(fileName);
                // A name with a colon is a stream inside a file of the unit (map.mgi:cvg_map.msf, the
                // map's description, lies beside the map here): it is opened, never made.
                if (Path.GetFileName(path).IndexOf(':') >= 0 && !File.Exists(path))
                {
                    throw new FileNotFoundException(fileName);
                }
                FileStream stream = new FileStream(path, mode, access, share, 4096, options);
                uint handle = nextHandle++;
                files[handle] = stream;
                lastError = 0;
                return handle;
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return UInt32.MaxValue;
            }
        }

        /// <summary>
        /// The numeric form: the values are those of FileAccess, FileShare, FileMode and
        /// FileOptions (the same as the device's own constants).
        /// </summary>
        public uint CreateFileA(string fileName, uint access, uint share, uint mode, uint options)
        {
            return CreateFileA(fileName, (FileAccess)access, (FileShare)share, (FileMode)mode, (FileOptions)options);
        }

        public bool CloseHandle(uint handle)
        {
            FileStream stream = OpenFile(handle);
            if (stream == null)
            {
                return false;
            }
            files.Remove(handle);
            try
            {
                stream.Close();
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads up to size bytes into buffer; 0 bytes read means end of file. A zero buffer gets
        /// memory owned by this object, valid until the next such read or Dispose.
        /// </summary>
        public bool ReadFile(uint handle, ref IntPtr buffer, uint size, ref uint bytesRead)
        {
            bytesRead = 0;
            FileStream stream = OpenFile(handle);
            if (stream == null)
            {
                return false;
            }
            try
            {
                if (buffer == IntPtr.Zero)
                {
                    if (readBufferSize < (int)size)
                    {
                        if (readBuffer != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(readBuffer);
                        }
                        readBuffer = Marshal.AllocHGlobal((int)size);
                        readBufferSize = (int)size;
                    }
                    buffer = readBuffer;
                }
                byte[] bytes = new byte[size];
                int count = stream.Read(bytes, 0, (int)size);
                Marshal.Copy(bytes, 0, buffer, count);
                bytesRead = (uint)count;
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return false;
            }
            return true;
        }

        public bool ReadFile(uint handle, ref IntPtr buffer, int size, ref uint bytesRead)
        {
            return ReadFile(handle, ref buffer, (uint)size, ref bytesRead);
        }

        public bool WriteFile(uint handle, ref IntPtr buffer, uint size, ref uint bytesWritten)
        {
            bytesWritten = 0;
            FileStream stream = OpenFile(handle);
            if (stream == null)
            {
                return false;
            }
            try
            {
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, (int)size);
                stream.Write(bytes, 0, (int)size);
                bytesWritten = size;
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return false;
            }
            return true;
        }

        public bool WriteFile(uint handle, ref IntPtr buffer, int size, ref uint bytesWritten)
        {
            return WriteFile(handle, ref buffer, (uint)size, ref bytesWritten);
        }

        public uint GetFileSize(uint handle, ref uint fileSizeHigh)
        {
            FileStream stream = OpenFile(handle);
            if (stream == null)
            {
                fileSizeHigh = 0;
                return UInt32.MaxValue;
            }
            long length = stream.Length;
            fileSizeHigh = (uint)(length >> 32);
            return (uint)(length & 0xFFFFFFFF);
        }

        /// <summary>
        /// File times on the unit are kept in UTC.
        /// </summary>
        public bool GetFileTime(uint handle, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime)
        {
            FileStream stream = OpenFile(handle);
            if (stream == null)
            {
                return false;
            }
            creationTime = File.GetCreationTimeUtc(stream.Name);
            lastAccessTime = File.GetLastAccessTimeUtc(stream.Name);
            lastWriteTime = File.GetLastWriteTimeUtc(stream.Name);
            return true;
        }

        public bool SetFileTime(uint handle, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            FileStream stream = OpenFile(handle);
            if (stream == null)
            {
                return false;
            }
            try
            {
                stream.Flush();
                File.SetCreationTimeUtc(stream.Name, DateTime.SpecifyKind(creationTime, DateTimeKind.Utc));
                File.SetLastAccessTimeUtc(stream.Name, DateTime.SpecifyKind(lastAccessTime, DateTimeKind.Utc));
                File.SetLastWriteTimeUtc(stream.Name, DateTime.SpecifyKind(lastWriteTime, DateTimeKind.Utc));
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return false;
            }
            return true;
        }

        public bool DeleteFile(string fileName)
        {
            string path = null;
            try
            {
                path = LocalPath(fileName);
                if (!File.Exists(path))
                {
                    lastError = ERROR_FILE_NOT_FOUND;
                    return false;
                }
                File.Delete(path);
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates one level only: the parent must exist. Returns 0 on failure.
        /// </summary>
        public int CreateDirectory(string folderName)
        {
            try
            {
                string path = LocalPath(folderName);
                if (Directory.Exists(path) || File.Exists(path))
                {
                    lastError = ERROR_ALREADY_EXISTS;
                    return 0;
                }
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    lastError = ERROR_PATH_NOT_FOUND;
                    return 0;
                }
                Directory.CreateDirectory(path);
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return 0;
            }
            return 1;
        }

        #endregion

        #region search

        /// <summary>
        /// Finds the entries of one unit folder whose names match the pattern's last part (* and ?
        /// wildcards, case ignored, "*.*" matches every name). Returns invalid_nandle_value when
        /// nothing matches.
        /// </summary>
        public IntPtr FindFirstFileW(string fileName, FindData findData)
        {
            try
            {
                int split = fileName.LastIndexOf('\\');
                string folder = LocalPath(split < 0 ? "" : fileName.Substring(0, split));
                string pattern = fileName.Substring(split + 1);
                if (pattern == "*.*")
                {
                    pattern = "*";
                }
                Regex match = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);

                List<FileSystemInfo> found = new List<FileSystemInfo>();
                foreach (FileSystemInfo info in new DirectoryInfo(folder).GetFileSystemInfos())
                {
                    // Streams inside a file (names with a colon) are no entries of the folder.
                    if (match.IsMatch(info.Name) && info.Name.IndexOf(':') < 0)
                    {
                        found.Add(info);
                    }
                }
                if (found.Count == 0)
                {
                    lastError = ERROR_FILE_NOT_FOUND;
                    return new IntPtr(invalid_nandle_value);
                }
                found.Sort(delegate (FileSystemInfo a, FileSystemInfo b) { return String.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });

                uint handle = nextHandle++;
                searches[handle] = new Queue<FileSystemInfo>(found);
                FindNextFileW(new IntPtr(handle), findData);
                return new IntPtr(handle);
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return new IntPtr(invalid_nandle_value);
            }
        }

        public bool FindNextFileW(IntPtr findHandle, FindData findData)
        {
            Queue<FileSystemInfo> found;
            if (!searches.TryGetValue((uint)findHandle.ToInt64(), out found))
            {
                lastError = ERROR_INVALID_HANDLE;
                return false;
            }
            if (found.Count == 0)
            {
                lastError = ERROR_NO_MORE_FILES;
                return false;
            }
            FileSystemInfo info = found.Dequeue();
            ulong size = (info is System.IO.FileInfo) ? (ulong)((System.IO.FileInfo)info).Length : 0;
            findData.fileName = info.Name;
            findData.nFileSizeHigh = (uint)(size >> 32);
            findData.nFileSizeLow = (uint)(size & 0xFFFFFFFF);
            findData.fileAttributes = (uint)info.Attributes;
            return true;
        }

        public bool FindClose(IntPtr findHandle)
        {
            return searches.Remove((uint)findHandle.ToInt64());
        }

        #endregion

        #region unit

        /// <summary>
        /// Gives the unit path of a special folder (eCommonFolder), creating it when missing.
        /// Returns nonzero when found, 0 for an unknown folder.
        /// </summary>
        public int GetSpecialFolderPath(int folder, ref string folderPath)
        {
            string path;
            switch ((eCommonFolder)folder)
            {
                case eCommonFolder.QUERYANDCREATE_BASEMAPSDIR:
                    path = @"\HDD\MAP_DATA";
                    break;
                case eCommonFolder.QUERYANDCREATE_UDSDATADIR:
                    path = @"\My Documents";
                    break;
                case eCommonFolder.QUERYANDCREATE_USBUPDATEDIR:
                    path = @"\Program Files";
                    break;
                case eCommonFolder.QUERYANDCREATE_APPDATADIR:
                    path = @"\Windows";
                    break;
                case eCommonFolder.QUERYANDCREATE_DETAILMAPSDIR:
                    path = @"\SDMMC";
                    break;
                default:
                    lastError = ERROR_PATH_NOT_FOUND;
                    return 0;
            }
            try
            {
                Directory.CreateDirectory(LocalPath(path));
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return 0;
            }
            folderPath = path;
            return 1;
        }

        /// <summary>
        /// Space of the disk that holds the unit folder. Returns 0 on failure.
        /// </summary>
        public int GetDiskFreeSpaceExW(string directoryName, ref ulong freeBytesAvailable, ref ulong totalNumberOfBytes, ref ulong totalNumberOfFreeBytes)
        {
            try
            {
                string path = LocalPath(directoryName).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!Directory.Exists(path))
                {
                    lastError = ERROR_PATH_NOT_FOUND;
                    return 0;
                }
                // The disk is the mounted volume whose root is the longest prefix of the path.
                DriveInfo disk = null;
                int diskRootLength = 0;
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    string root = drive.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (path.StartsWith(root, StringComparison.OrdinalIgnoreCase) && root.Length > diskRootLength)
                    {
                        disk = drive;
                        diskRootLength = root.Length;
                    }
                }
                freeBytesAvailable = (ulong)disk.AvailableFreeSpace;
                totalNumberOfBytes = (ulong)disk.TotalSize;
                totalNumberOfFreeBytes = (ulong)disk.TotalFreeSpace;
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// The unit's progress display (0..100) is the file Progress.txt at the unit's root.
        /// </summary>
        public void SetProgress(uint percent)
        {
            try
            {
                File.WriteAllText(LocalPath(@"\Progress.txt"), percent.ToString());
            }
            catch (Exception e)
            {
                lastError = ErrorOf(e);
            }
        }

        /// <summary>
        /// The unit keeps the time zone of the PC it is connected to.
        /// </summary>
        public void GetTimeZoneTime(out MGN_TIME_ZONE_INFORMATION timeZone)
        {
            TimeZoneInfo local = TimeZoneInfo.Local;
            timeZone = new MGN_TIME_ZONE_INFORMATION();
            timeZone.Bias = -(int)local.BaseUtcOffset.TotalMinutes;
            timeZone.DaylightBias = -(int)(local.GetUtcOffset(DateTime.Now) - local.BaseUtcOffset).TotalMinutes;
        }

        /// <summary>
        /// Reads a string value of the unit's registry key. The values of hkey_valnotix_root are
        /// the lines "Name=Value" of \Windows\Registry.txt on the unit. The data (UTF-16 with its
        /// terminator) is memory owned by this object. Returns 0 on success.
        /// </summary>
        public int RegQueryValueExW(uint key, string valueName, ref int type, ref IntPtr data, ref int size)
        {
            if (key != hkey_valnotix_root)
            {
                return (int)ERROR_INVALID_HANDLE;
            }
            try
            {
                string registry = LocalPath(@"\Windows\Registry.txt");
                if (File.Exists(registry))
                {
                    foreach (string line in File.ReadAllLines(registry))
                    {
                        int equals = line.IndexOf('=');
                        if (equals > 0 && String.Equals(line.Substring(0, equals).Trim(), valueName, StringComparison.OrdinalIgnoreCase))
                        {
                            byte[] bytes = Encoding.Unicode.GetBytes(line.Substring(equals + 1).Trim() + "\0");
                            if (registryBuffer != IntPtr.Zero)
                            {
                                Marshal.FreeHGlobal(registryBuffer);
                            }
                            registryBuffer = Marshal.AllocHGlobal(bytes.Length);
                            Marshal.Copy(bytes, 0, registryBuffer, bytes.Length);
                            type = REG_SZ;
                            data = registryBuffer;
                            size = bytes.Length;
                            return 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return (int)ErrorOf(e);
            }
            return (int)ERROR_FILE_NOT_FOUND;
        }

        #endregion

        #region private methods

        /// <summary>
        /// The local path of a unit path: "\SDMMC\x.mgi" is "SDMMC/x.mgi" under the unit folder.
        /// The user-data store stand-in opens the unit's store through it.
        /// </summary>
        internal string LocalPath(string unitPath)
        {
            if (unitFolder == null)
            {
                throw new IOException("The unit is not connected.");
            }
            string relative = unitPath.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
            return Path.Combine(unitFolder, relative);
        }

        /// <summary>
        /// The file open under a handle; null (with the error set) for an unknown handle.
        /// </summary>
        private FileStream OpenFile(uint handle)
        {
            FileStream stream;
            if (!files.TryGetValue(handle, out stream))
            {
                lastError = ERROR_INVALID_HANDLE;
            }
            return stream;
        }

        private uint ErrorOf(Exception e)
        {
            if (unitFolder == null)
            {
                return ERROR_DEVICE_NOT_CONNECTED;
            }
            if (e is FileNotFoundException)
            {
                return ERROR_FILE_NOT_FOUND;
            }
            if (e is DirectoryNotFoundException)
            {
                return ERROR_PATH_NOT_FOUND;
            }
            if (e is UnauthorizedAccessException)
            {
                return ERROR_ACCESS_DENIED;
            }
            return ERROR_GEN_FAILURE;
        }

        #endregion
    }
}
