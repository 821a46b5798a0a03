/*
 * Drives a connected device through the remote API wrapper. The constructor copies a unit
 * description XML from the device to pick the model and whether base maps may be deleted, and any
 * failure there closes the connection. Transfers in both directions go in 96 KB chunks; they
 * update the inherited bytesCopied, transactionFinished and copyingCancelled fields and delete a
 * partial destination before rethrowing. Folder lookups map each SpecialFolder to a fixed
 * special-folder id, and the detail-map folder depends on the model the constructor set.
 * CloseConnection releases and nulls the wrapper, so calls to the other wrapper-using members must
 * come before Dispose or Disconnect.
 */
using System;
using System.Collections.Generic;
using RAPIWrapper;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

namespace MapUpdate.Communication
{
    class TritonDevice : DeviceProtocol
    {
        /// <summary>
        /// Static, so the last progress value is shared by every instance and a new device starts
        /// from whatever value the previous one left; the setter compares against it to skip
        /// repeated values.
        /// </summary>
        private static uint currentProgressValue = 0;
        private bool canDeleteBaseMaps = false;

        protected tnCRemoteAPIWrapper rapiWrapper = null;

        public TritonDevice(tnCRemoteAPIWrapper rapiWrapper)
        {
            this.rapiWrapper = rapiWrapper;

            // parsing Unit.xml file
            string SdmmcPath = GetSpecialFolderPath(SpecialFolder.AppData);

            // Without this folder path the description file cannot be located, so the wrapper is
            // released and the object is left with a null wrapper; no temp file has been created
            // yet at this point.
            if (SdmmcPath == null)
            {
                CloseConnection();
                return;
            }

            string filePath = SdmmcPath + "\\UNIT.xml";
            // GetTempFileName creates an empty unique file on the PC; the device file is copied
            // over it, and it is removed at the end whether or not parsing succeeded.
            string randomFileName = System.IO.Path.GetTempFileName();
            try
            {
                CopyFileToPC(filePath, randomFileName);

                deviceGUID = new XmlDocument();
                deviceGUID.Load(randomFileName);

                if (deviceGUID != null)
                {
                    // SelectSingleNode returns null when the ID element is absent, so InnerText
                    // then throws and the catch closes the connection.
                    String deviceId = deviceGUID.SelectSingleNode("/ValnotixGPS/ID").InnerText;
                    // The ID text is matched both with and without a leading zero, so "0138" and
                    // "138" give the same model; any other value leaves model as it was.
                    switch (deviceId)
                    {
                        case "137":
                        case "0137":
                            model = DeviceModel.Neptune_0;
                            break;
                        case "138":
                        case "0138":
                            model = DeviceModel.Neptune_1;
                            break;
                        case "139":
                        case "0139":
                            model = DeviceModel.LCH_0;
                            break;
                        case "140":
                        case "0140":
                            model = DeviceModel.LCH_1;
                            break;
                        case "141":
                        case "0141":
                            model = DeviceModel.LCH_2;
                            break;
                    }

                    XmlNode allowDeleteBaseMaps = deviceGUID.SelectSingleNode("/ValnotixGPS/Capabilities/AllowDeleteBM");
                    // True only when the element exists and its text is "true" in any letter case,
                    // such as "True" or "TRUE"; a missing element leaves deletion disallowed.
                    canDeleteBaseMaps = (allowDeleteBaseMaps != null) && (allowDeleteBaseMaps.InnerText.ToLower() == "true");
                }
            }
            catch
            {
                // Any failure in the copy, the load or the XML lookup releases the wrapper and
                // clears deviceGUID.
                CloseConnection();
            }
            // Removing the temp copy is best effort; an error here is ignored so it cannot undo a
            // setup that already succeeded.
            try
            {
                File.Delete(randomFileName);
            }
            catch { }
        }

        public override void Dispose()
        {
            CloseConnection();
        }

        /// <summary>
        /// Shuts the wrapper down in the order close, uninit, terminate, dispose and then drops the
        /// reference, so a second call skips the wrapper and only clears deviceGUID again.
        /// </summary>
        protected void CloseConnection()
        {
            if (rapiWrapper != null)
            {
                rapiWrapper.CloseConnection();
                rapiWrapper.RapiUninit();
                rapiWrapper.Terminate();
                rapiWrapper.Dispose();
                rapiWrapper = null;
            }

            deviceGUID = null;
        }

        public override DeviceType Type
        {
            get { return DeviceType.RAPI; }
        }

        /// <summary>
        /// Returns false only when no path is known or an exception occurs; if the wrapper call
        /// reports failure with 0, the method still returns true with all three sizes set to zero.
        /// </summary>
        public override bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            freeSpace = totalSpace = totalFreeSpace = 0;
            try
            {
                string deviceStoragePath = null;
                deviceStoragePath = GetSpecialFolderPath(folder);

                // Multimedia has no case in GetSpecialFolderPath, so whatever that lookup returned
                // is replaced by the fixed card root here.
                if (folder == SpecialFolder.Multimedia)
                {
                    deviceStoragePath = @"\SDMMC\";
                }
                if (deviceStoragePath == null)
                {
                    return false;
                }
                if (rapiWrapper.GetDiskFreeSpaceExW(deviceStoragePath, ref freeSpace, ref totalSpace, ref totalFreeSpace) == 0)
                {
                    freeSpace = totalSpace = totalFreeSpace = 0;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public override void DeleteFile(string fileName)
        {
            rapiWrapper.DeleteFile(fileName);
        }

        /// <summary>
        /// Creates one directory level; a zero result, including one left by an exception from the
        /// call, is checked against the last error, so an existing directory is accepted and every
        /// other failure throws CannotOpenFileOnUnit.
        /// </summary>
        private void CreateDirectoryInternal(string folderName)
        {
            int result = 0;
            try
            {
                result = rapiWrapper.CreateDirectory(folderName);
            }
            catch { }
            if (result == 0)
            {
                uint lastError = rapiWrapper.GetLastError();
                const uint ERROR_ALREADY_EXISTS = 0xB7; //183 
                if (lastError != ERROR_ALREADY_EXISTS)
                {
                    throw new DeviceException(CopyResult.CannotOpenFileOnUnit, "");
                }
            }
        }

        /// <summary>
        /// Creates each level of the path in turn: for "\SDMMC\Maps\Europe" the parts are SDMMC,
        /// Maps and Europe, and "\SDMMC\Maps" then "\SDMMC\Maps\Europe" are created. The first part
        /// is never passed for creation, so a one-part path creates nothing, and doubled or
        /// trailing backslashes add no empty parts.
        /// </summary>
        public override void CreateDirectory(string folderName)
        {
            string[] dirs = folderName.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (dirs == null || dirs.Length == 0)
            {
                return;
            }
            string curPath = "\\" + dirs[0];
            for (int i = 1; i < dirs.Length; ++i)
            {
                string dir = dirs[i];
                curPath = curPath + "\\" + dir;
                CreateDirectoryInternal(curPath);
            }
        }

        public override bool CanTransferMaps
        {
            get { return true; }
        }

        public override bool CanDeleteBaseMaps
        {
            get { return canDeleteBaseMaps; }
        }

        /// <summary>
        /// Reads the device file into one reused 96 KB native buffer, copies each read into a
        /// managed array and appends it to the PC file; a read returning zero bytes marks the end.
        /// </summary>
        public override void CopyFileToPC(string srcFileName, string dstFileName)
        {
            transactionFinished = false;
            bytesCopied = 0;
            copyingCancelled = false;

            FileStream dstFileStream = null;
            BinaryWriter binaryWriter = null;

            const int readBufferCapacity = 96 * 1024;
            IntPtr ptrBuffer = Marshal.AllocHGlobal(readBufferCapacity);

            // UInt32.MaxValue stands for an invalid handle, both as the open-failure result and as
            // the sign in finally that there is no handle to close.
            uint srcFile = UInt32.MaxValue;
            try
            {
                srcFile = rapiWrapper.CreateFileA(srcFileName, FileAccess.Read, FileShare.Read, FileMode.Open, FileOptions.None);
                if (srcFile == UInt32.MaxValue)
                {
                    throw new DeviceException(CopyResult.CannotOpenFileOnUnit, "");
                }

                dstFileStream = File.Open(dstFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                if (dstFileStream == null)
                {
                    rapiWrapper.CloseHandle(srcFile);
                    throw new DeviceException(CopyResult.CannotOpenFileOnPC, "");
                }
                binaryWriter = new BinaryWriter(dstFileStream);

                while (true)
                {
                    uint readBytes = 0;
                    if (!rapiWrapper.ReadFile(srcFile, ref ptrBuffer, readBufferCapacity, ref readBytes))
                    {
                        throw new DeviceException(CopyResult.ConnectionErr, "");
                    }
                    if (readBytes == 0)
                    {
                        break;
                    }
                    byte[] bytes = new byte[readBytes];
                    Marshal.Copy(ptrBuffer, bytes, 0, (int)readBytes);
                    binaryWriter.Write(bytes, 0, (int)readBytes);

                    // Running total of bytes written during this copy, reset to zero at the start
                    // of each call.
                    bytesCopied += (int)readBytes;

                    // Cancellation is checked only after a whole chunk is written, so setting
                    // copyingCancelled stops the copy at the next chunk boundary and the catch
                    // deletes the partial file.
                    if (copyingCancelled)
                    {
                        throw new DeviceException(CopyResult.FileCopyingIsTerminated, null);
                    }
                }

                rapiWrapper.CloseHandle(srcFile);
            }
            catch
            {
                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                }
                if (dstFileStream != null)
                {
                    dstFileStream.Close();
                }

                // Any failure, cancellation included, removes the partial PC file before the
                // exception is rethrown unchanged.
                if (File.Exists(dstFileName))
                {
                    File.Delete(dstFileName);
                }

                throw;
            }
            finally
            {
                // Set on success and on failure alike, once the copy attempt is over.
                transactionFinished = true;

                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                }
                if (dstFileStream != null)
                {
                    dstFileStream.Close();
                }

                if (srcFile != UInt32.MaxValue)
                {
                    rapiWrapper.CloseHandle(srcFile);
                }

                Marshal.FreeHGlobal(ptrBuffer);
            }
        }

        /// <summary>
        /// Copies a PC file to the device in chunks bounded by the remaining source length: a
        /// 204800-byte file goes as 98304, 98304 and 8192 bytes, each chunk through its own native
        /// buffer.
        /// </summary>
        public override void CopyFileToDevice(string srcFileName, string dstFileName)
        {
            transactionFinished = false;
            bytesCopied = 0;
            copyingCancelled = false;

            bool dstFileOpened = false;
            FileStream srcFileStream = null;

            uint dstFile = UInt32.MaxValue;
            try
            {
                dstFile = rapiWrapper.CreateFileA(dstFileName,
                    FileAccess.ReadWrite,
                    FileShare.None,
                    FileMode.Create,
                    FileOptions.None);
                if (dstFile == UInt32.MaxValue)
                {
                    throw new DeviceException(CopyResult.CannotOpenFileOnUnit, "");
                }
                // Set only after this call has opened the device file, so the catch tries to
                // remove a device file only in that case.
                dstFileOpened = true;

                srcFileStream = File.Open(srcFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (srcFileStream == null)
                {
                    throw new DeviceException(CopyResult.CannotOpenFileOnPC, "");
                }
                BinaryReader binaryReader = new BinaryReader(srcFileStream);

                const int readBufSize = 96 * 1024;
                long srcFileSize = srcFileStream.Length;
                while (srcFileSize > 0)
                {
                    int chunkSize = Math.Min((int)srcFileSize, readBufSize);
                    byte[] bytes = binaryReader.ReadBytes(chunkSize);
                    int readBytes = bytes.Length;
                    // ReadBytes returns an empty array at end of stream, which ends the loop even
                    // if fewer bytes arrived than Length reported.
                    if (readBytes == 0)
                    {
                        break;
                    }

                    uint writeBytes = 0;
                    IntPtr ptrBuffer = Marshal.AllocHGlobal(readBytes);
                    Marshal.Copy(bytes, 0, ptrBuffer, readBytes);
                    if (!rapiWrapper.WriteFile(dstFile, ref ptrBuffer, (uint)readBytes, ref writeBytes))
                    {
                        throw new DeviceException(CopyResult.CannotWriteFileOnUnit, "");
                    }
                    srcFileSize -= readBytes;
                    bytesCopied += readBytes;
                    Marshal.FreeHGlobal(ptrBuffer);

                    if (copyingCancelled)
                    {
                        throw new DeviceException(CopyResult.FileCopyingIsTerminated, null);
                    }
                }

                // The close result is checked because a failed close fails the write; clearing
                // dstFileOpened first keeps the catch and finally from closing the handle again,
                // which also skips the delete step in the catch.
                if (!rapiWrapper.CloseHandle(dstFile))
                {
                    dstFileOpened = false;
                    throw new DeviceException(CopyResult.CannotWriteFileOnUnit, "");
                }

                srcFileStream.Close();
            }
            catch
            {
                if (dstFileOpened)
                {
                    try
                    {
                        rapiWrapper.CloseHandle(dstFile);
                        dstFileOpened = false;
                    }
                    catch { }

                    // The device file is deleted only when a search for it finds it.
                    FindData findData = new FindData();
                    IntPtr findHandle = rapiWrapper.FindFirstFileW(dstFileName, findData);
                    if (findHandle.ToInt64() != tnCRemoteAPIWrapper.invalid_nandle_value)
                    {
                        rapiWrapper.DeleteFile(dstFileName);
                    }
                }

                throw;
            }
            finally
            {
                transactionFinished = true;

                if (srcFileStream != null)
                {
                    srcFileStream.Close();
                }
                if (dstFileOpened)
                {
                    rapiWrapper.CloseHandle(dstFile);
                }
            }
        }

        /// <summary>
        /// Lists the direct entries of one device directory; null means a null argument or an
        /// exception during the search, while an empty list means nothing was found.
        /// </summary>
        private List<FileInfo> FindFilesInSingleDir(string directory)
        {
            if (directory == null)
            {
                return null;
            }
            List<FileInfo> files = new List<FileInfo>();

            FindData findData = new FindData();
            // Trailing backslashes are trimmed and exactly one is added, so "\SDMMC\\" and
            // "\SDMMC" both give "\SDMMC\" and the pattern "\SDMMC\*.*".
            string searchDirectory = directory.TrimEnd(new char[] { '\\' }) + "\\";
            string searchPattern = searchDirectory + "*.*";
            try
            {
                IntPtr findHandle = rapiWrapper.FindFirstFileW(searchPattern, findData);
                if ((int)findHandle != tnCRemoteAPIWrapper.invalid_nandle_value)
                {
                    do
                    {
                        DeviceProtocol.FileInfo info = new DeviceProtocol.FileInfo();
                        info.filePath = searchDirectory + findData.fileName;
                        // The size joins the two 32-bit halves: high 1 and low 16 give 4294967312.
                        info.fileSize = ((UInt64)(findData.nFileSizeHigh) << 32) + findData.nFileSizeLow;
                        info.isDirectory = (findData.fileAttributes & (UInt32)FileAttributes.Directory) > 0;
                        files.Add(info);
                    } while (rapiWrapper.FindNextFileW(findHandle, findData));
                    rapiWrapper.FindClose(findHandle);
                }
            }
            catch
            {
                return null;
            }

            return files;
        }

        /// <summary>
        /// With recursion, a directory's own entries come first, followed by the results for each
        /// subdirectory in order, found depth first; directory entries themselves stay in the list.
        /// </summary>
        public override List<FileInfo> FindFiles(string directory, bool recursively)
        {
            List<FileInfo> files = new List<FileInfo>();
            files = FindFilesInSingleDir(directory);
            if (recursively)
            {
                List<FileInfo> filesInSubdir = new List<FileInfo>();
                foreach (FileInfo item in files)
                {
                    if (item.isDirectory)
                    {
                        List<FileInfo> f = FindFiles(item.filePath + "\\", true);
                        filesInSubdir.AddRange(f);
                    }
                }
                files.AddRange(filesInSubdir);
            }

            return files;
        }

        public override uint ProgressValue
        {
            get { return currentProgressValue; }
            // Values above 100 are clamped, so 150 becomes 100; a value equal to the stored one is
            // not sent, so repeated sets cost no wrapper call.
            set
            {
                if (value > 100)
                {
                    value = 100;
                }
                if (value == currentProgressValue)
                {
                    return;
                }
                currentProgressValue = value;

                rapiWrapper.SetProgress(value);
            }
        }

        /// <summary>
        /// Maps the folder to a special-folder id and asks the wrapper for its path; a folder
        /// without a case keeps id -1, which is passed on as it is. A zero result or an exception
        /// gives null.
        /// </summary>
        public override string GetSpecialFolderPath(SpecialFolder folder)
        {
            int csidl = -1;
            string folderPath = null;

            switch (folder)
            {
                case SpecialFolder.BaseMaps:
                    csidl = 0x7000; // My Device
                    break;
                // The answer depends on model, which the constructor sets from the unit ID, so it
                // reflects the device only after construction.
                case SpecialFolder.DetailMaps:
                    if (model == DeviceModel.LCH_0)
                    {
                        csidl = 0x7000; // My Device
                    }
                    else
                    {
                        csidl = 0x7005; // Sdmmc
                    }
                    break;
                case SpecialFolder.UDSData:
                    csidl = 0x7001; // My Documents
                    break;
                case SpecialFolder.USBUpdate:
                    csidl = 0x7002; // Program Files
                    break;
                case SpecialFolder.AppData:
                    csidl = 0x7004; // Windows
                    break;
            }

            folderPath = null;
            bool res = false;
            try
            {
                res = (rapiWrapper.GetSpecialFolderPath(csidl, ref folderPath) != 0);
            }
            catch
            {
            }

            if (!res)
            {
                return null;
            }
            return folderPath;
        }

        public override void Disconnect()
        {
            if (rapiWrapper == null)
            {
                return;
            }

            CloseConnection();
        }

        /// <summary>
        /// Exposes the wrapper, which is null after CloseConnection.
        /// </summary>
        public override tnCRemoteAPIWrapper RAPI
        {
            get { return rapiWrapper; }
        }
    }
}
