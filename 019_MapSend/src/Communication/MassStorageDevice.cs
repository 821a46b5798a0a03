using System;
using System.Collections.Generic;
using System.IO;

namespace MapSend.Communication
{
    /// <summary>
    /// Base of the units that the PC sees as a removable drive (Explorist, Compass, Touch,
    /// MiniULC). Every file operation works on the drive "driveLetter:\" through System.IO;
    /// subclasses find the drive, read the unit's identity and name its folders.
    /// </summary>
    abstract class MassStorageDevice : DeviceProtocol
    {
        /// <summary>
        /// Copies move this many bytes per block, as the RAPI units do.
        /// </summary>
        private const int copyBlockSize = 96 * 1024;

        /// <summary>
        /// The unit's drive letter without the colon, e.g. "E".
        /// </summary>
        protected string driveLetter;

        public string DriveLetter
        {
            get { return driveLetter; }
        }

        public override DeviceType Type
        {
            get { return DeviceType.MassStorage; }
        }

        /// <summary>
        /// A mass storage unit has no remote API connection.
        /// </summary>
        public override RAPIWrapper.tnCRemoteAPIWrapper RAPI
        {
            get { return null; }
        }

        public override bool CanDeleteBaseMaps
        {
            get { return false; }
        }

        public override bool CanBackupBaseMaps
        {
            get { return false; }
        }

        public override void CopyFileToDevice(string srcFileName, string dstFileName)
        {
            CopyFile(srcFileName, dstFileName, true);
        }

        public override void CopyFileToPC(string srcFileName, string dstFileName)
        {
            CopyFile(srcFileName, dstFileName, false);
        }

        /// <summary>
        /// Copies block by block, counting BytesCopied and raising BlockCopied after each block.
        /// Setting CopyingCancelled stops the copy with CR_FILE_COPY_TERMINATED. On any failure the
        /// partly written file is deleted and the error is thrown on.
        /// </summary>
        private void CopyFile(string srcFileName, string dstFileName, bool toDevice)
        {
            transactionFinished = false;
            bytesCopied = 0;
            copyingCancelled = false;

            FileStream srcStream = null;
            FileStream dstStream = null;
            try
            {
                try
                {
                    srcStream = File.Open(srcFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (Exception e)
                {
                    throw new DeviceException(toDevice ? CopyResult.CR_PC_FILE_OPEN_ERR : CopyResult.CR_UNIT_FILE_OPEN_ERR, e.Message);
                }
                try
                {
                    dstStream = File.Open(dstFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                }
                catch (Exception e)
                {
                    throw new DeviceException(toDevice ? CopyResult.CR_UNIT_FILE_OPEN_ERR : CopyResult.CR_PC_FILE_OPEN_ERR, e.Message);
                }

                byte[] block = new byte[copyBlockSize];
                while (true)
                {
                    int numRead = srcStream.Read(block, 0, block.Length);
                    if (numRead == 0)
                        break; // EOF reached

                    try
                    {
                        dstStream.Write(block, 0, numRead);
                    }
                    catch (IOException e)
                    {
                        if (!toDevice)
                            throw;
                        throw new DeviceException(CopyResult.CR_UNIT_FILE_WRITE_ERR, e.Message);
                    }
                    bytesCopied += numRead;
                    RaiseBlockCopied();

                    if (copyingCancelled)
                        throw new DeviceException(CopyResult.CR_FILE_COPY_TERMINATED, 0);
                }
            }
            catch
            {
                if (dstStream != null)
                {
                    dstStream.Close();
                    dstStream = null;
                    File.Delete(dstFileName);
                }
                throw;
            }
            finally
            {
                transactionFinished = true;
                if (srcStream != null)
                    srcStream.Close();
                if (dstStream != null)
                    dstStream.Close();
            }
        }

        public override bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            string folderPath = GetSpecialFolderPath(folder);
            if (folderPath == null)
            {
                freeSpace = totalSpace = totalFreeSpace = 0;
                return false;
            }
            return GetDiskFreeSpace(folderPath, out freeSpace, out totalSpace, out totalFreeSpace);
        }

        /// <summary>
        /// The space of the drive that holds the path; false with all sizes zero when the drive
        /// can't be read.
        /// </summary>
        public override bool GetDiskFreeSpace(string pathToDir, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            freeSpace = totalSpace = totalFreeSpace = 0;
            try
            {
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(pathToDir));
                freeSpace = (ulong)drive.AvailableFreeSpace;
                totalSpace = (ulong)drive.TotalSize;
                totalFreeSpace = (ulong)drive.TotalFreeSpace;
            }
            catch
            {
                freeSpace = totalSpace = totalFreeSpace = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Files and folders in the directory, each with its full path; with recursively, the
        /// contents of the subfolders follow those of the directory itself. Null when the
        /// directory is null, missing or can't be read.
        /// </summary>
        public override List<FileInfo> FindFiles(string directory, bool recursively)
        {
            if (directory == null || !Directory.Exists(directory))
                return null;

            List<FileInfo> result = new List<FileInfo>();
            string dir = directory.TrimEnd(new char[] { '\\' }) + "\\";
            try
            {
                foreach (FileSystemInfo entry in new DirectoryInfo(directory).GetFileSystemInfos())
                {
                    FileInfo fi = new FileInfo();
                    fi.filePath = dir + entry.Name;
                    fi.isDirectory = (entry.Attributes & FileAttributes.Directory) != 0;
                    fi.fileSize = fi.isDirectory ? 0 : (ulong)((System.IO.FileInfo)entry).Length;
                    result.Add(fi);
                }
            }
            catch
            {
                return null;
            }

            if (recursively)
            {
                List<FileInfo> subFiles = new List<FileInfo>();
                foreach (FileInfo fi in result)
                {
                    if (fi.isDirectory)
                    {
                        List<FileInfo> r = FindFiles(fi.filePath, true);
                        if (r != null)
                            subFiles.AddRange(r);
                    }
                }
                result.AddRange(subFiles);
            }
            return result;
        }

        public override void DeleteFile(string fileName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch (Exception e)
            {
                throw new DeviceException(CopyResult.CR_UNIT_FILE_WRITE_ERR, e.Message);
            }
        }

        /// <summary>
        /// Creates every missing level of the path; an existing folder is no error.
        /// </summary>
        public override void CreateDirectory(string folderName)
        {
            try
            {
                Directory.CreateDirectory(folderName);
            }
            catch (Exception e)
            {
                throw new DeviceException(CopyResult.CR_UNIT_FILE_OPEN_ERR, e.Message);
            }
        }

        /// <summary>
        /// Failures are swallowed, as on the RAPI units.
        /// </summary>
        public override void SetFileTime(string fileName, DateTime lastWrite)
        {
            try
            {
                File.SetLastWriteTime(fileName, lastWrite);
            }
            catch { }
        }

        /// <summary>
        /// Leaves lastWrite as passed in when the file is missing or can't be read.
        /// </summary>
        public override void GetFileTime(string fileName, ref DateTime lastWrite)
        {
            try
            {
                if (File.Exists(fileName))
                    lastWrite = File.GetLastWriteTime(fileName);
            }
            catch { }
        }

        /// <summary>
        /// Returns -1 when the file is missing or can't be read.
        /// </summary>
        public override long GetFileSize(string fileName)
        {
            try
            {
                return new System.IO.FileInfo(fileName).Length;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Mass storage units keep no user-data store database.
        /// </summary>
        public override UDSDBLocation GetUDSLocation()
        {
            return null;
        }

        /// <summary>
        /// Nothing stays open between calls, so only the unit's identity is dropped.
        /// </summary>
        public override void Disconnect()
        {
            deviceGUID = null;
        }

        public override void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// A drive as the mass storage probes see it: each drive of this machine, then the folder
        /// named by the setting GPS_DRIVE_FOLDER, which poses as a removable drive. The units build
        /// their paths as Letter + ":\...", so the name of that folder ends in a drive and its colon
        /// (for example /tmp/units/E:), and its Letter is the path before that colon.
        /// </summary>
        protected class ProbedDrive
        {
            public string Name;
            public DriveType DriveType;

            /// <summary>
            /// What the units put before ":\": "E" for "E:\", "/tmp/units/E" for "/tmp/units/E:".
            /// A name without a colon gives its first character, as the probes took before.
            /// </summary>
            public string Letter
            {
                get
                {
                    int colon = Name.LastIndexOf(':');
                    return colon > 0 ? Name.Substring(0, colon) : Name.Substring(0, 1);
                }
            }

            public static List<ProbedDrive> GetDrives()
            {
                List<ProbedDrive> drives = new List<ProbedDrive>();
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    ProbedDrive probed = new ProbedDrive();
                    probed.Name = drive.Name;
                    probed.DriveType = drive.DriveType;
                    drives.Add(probed);
                }

                string folder = Environment.GetEnvironmentVariable("GPS_DRIVE_FOLDER");
                if (!String.IsNullOrEmpty(folder) && Directory.Exists(folder))
                {
                    ProbedDrive probed = new ProbedDrive();
                    probed.Name = Path.GetFullPath(folder).TrimEnd('/', '\\');
                    probed.DriveType = DriveType.Removable;
                    drives.Add(probed);
                }
                return drives;
            }
        }
    }
}
