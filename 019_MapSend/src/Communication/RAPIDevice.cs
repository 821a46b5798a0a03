/*
 * Implements the device contract over a remote API wrapper, which every operation reaches through
 * the rapiWrapper field. It stays abstract, leaving folder paths, capability flags and the SD card
 * ID to subclasses. File work follows one pattern: open a handle with CreateFileA, treat
 * uint.MaxValue as failure and read the error with GetLastError, do the work, then close the
 * handle. The two copy methods move data in 96 KB blocks while updating the base class progress,
 * cancel and finished state. Device file times are shifted by the unit's time zone, which is read
 * once and cached, and CloseConnection releases the wrapper and clears the GUID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;

using MapInfoAccess;
using System.Runtime.CompilerServices;
using RAPIWrapper;

namespace MapSend.Communication
{
    abstract class RAPIDevice : DeviceProtocol
    {
        /// <summary>
        /// Static, so one handler list serves every RAPI device instance. It is raised at the start
        /// of CloseConnection, while the wrapper is still open, with the closing device as sender
        /// and null arguments.
        /// </summary>
        public static event BeforeConnectionClosedDelegate BeforeConnectionClosed;

        /// <summary>
        /// Tears down in a fixed order: listeners first, then the wrapper is closed, uninitialised,
        /// terminated and disposed, and the field is nulled so a second call skips the teardown.
        /// The GUID is cleared even when no wrapper was open.
        /// </summary>
        protected void CloseConnection()
        {
            if( BeforeConnectionClosed!=null )BeforeConnectionClosed( this, null );
            if ( this.rapiWrapper != null)
            {
                this.rapiWrapper.CloseConnection();
                this.rapiWrapper.RapiUninit();
                this.rapiWrapper.Terminate();
                this.rapiWrapper.Dispose();
                this.rapiWrapper = null;
            }
            deviceGUID = null;
        }
        public override void Dispose()
        {
            CloseConnection();
        }

        public override DeviceType Type
        {
            get { return DeviceType.RAPI; }
        }
        public override bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            freeSpace = totalSpace = totalFreeSpace = 0;
            try
            {
                string fullPath;

                fullPath = GetSpecialFolderPath(folder);
                // The Multimedia folder is measured on the fixed \SDMMC\ path instead of its own
                // folder path. GetSpecialFolderPath is still called first, so a throw there still
                // makes the method return false.
                if (folder == SpecialFolder.Multimedia)
                {
                    fullPath = @"\SDMMC\";
                }
                
                // A zero return from the API zeroes all three outputs, yet the method still
                // returns true. False comes only from an exception, for example a null rapiWrapper
                // after the connection was closed.
                if ( this.rapiWrapper.GetDiskFreeSpaceExW( fullPath, ref freeSpace, ref totalSpace, ref totalFreeSpace ) == 0 )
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
        public override bool GetDiskFreeSpace(string directoryName, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace)
        {
            freeSpace = totalSpace = totalFreeSpace = 0;
            try
            {
            	// Same rules as the folder overload, but the caller's path is passed to the API
            	// unchanged.
            	if ( this.rapiWrapper.GetDiskFreeSpaceExW( directoryName, ref freeSpace, ref totalSpace, ref totalFreeSpace ) == 0 )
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
            if( !this.rapiWrapper.DeleteFile( fileName ) )
        	{
        		uint error = this.rapiWrapper.GetLastError();
        		// A failed delete throws only when the device reports a non-zero error code; a
        		// failure with code zero returns as if the delete had succeeded.
        		if ( error != 0)
					throw new DeviceException(CopyResult.CR_UNIT_FILE_WRITE_ERR,error);
        	}
        }
        // creates the directory. A directory that already exists is not treated as an error.
        private void CreateDirectoryInternal( string folderName )
        {
            int result = 0;
            try
            {
                // An exception from the wrapper is swallowed and leaves result at 0, so that case
                // also falls through to the last-error check below.
                result = this.rapiWrapper.CreateDirectory(folderName);
            }
            catch {}
            if ( result == 0 )
            {
                uint error = this.rapiWrapper.GetLastError();
                if (error != 183 && error != 0) // 183 = ERROR_ALREADY_EXISTS
                    throw new DeviceException(CopyResult.CR_UNIT_FILE_OPEN_ERR, error); 
            }
        }

        public override void CreateDirectory(string folderName)
        {
            // Builds the path one level at a time, so each intermediate directory is requested
            // before its child; empty segments from doubled or trailing backslashes are dropped.
            // The first segment only seeds the path and is never passed to
            // CreateDirectoryInternal: for \A\B\C the calls are \A\B and then \A\B\C.
            string[] names = folderName.Split( new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if ( names == null || names.Length == 0 )
                return;

            string path = "\\" + names[0];
            for ( int i = 1; i < names.Length; ++i )
            {
                string subdir = names[i];
                path = path + "\\" + subdir;
				CreateDirectoryInternal(path);
            }
        }

        /// <summary>
        /// Cached device time zone: null until the first time conversion reads it from the unit,
        /// and not read again for the rest of this instance's life.
        /// </summary>
        private MGN_TIME_ZONE_INFORMATION unitTimeZone;

        protected virtual DateTime ConvertGPSTimeToLocal( DateTime gpsTime )
        {
            if(unitTimeZone==null)
            {
                // read time zone
                this.rapiWrapper.GetTimeZoneTime( out this.unitTimeZone );
            }
            // The result is the input minus the sum of Bias and DaylightBias in minutes; for
            // example, Bias 60 and DaylightBias 0 turn 12:00 into 11:00.
            return gpsTime - TimeSpan.FromMinutes(unitTimeZone.Bias + unitTimeZone.DaylightBias);
        }
        protected virtual DateTime ConvertLocalTimeToGPS( DateTime localTime )
        {
            if(unitTimeZone==null)
            {
                // read time zone
                this.rapiWrapper.GetTimeZoneTime( out this.unitTimeZone );
            }
            // Inverse of ConvertGPSTimeToLocal: the same minute sum is added instead, so 11:00
            // with Bias 60 and DaylightBias 0 becomes 12:00.
            return localTime + TimeSpan.FromMinutes(unitTimeZone.Bias + unitTimeZone.DaylightBias);
        }
        public override void SetFileTime(string fileName, DateTime lastWrite)
        {
            // Every exception, including the open failure thrown below, is caught by the empty
            // catch, so this method returns normally whether or not the time was set.
            try
            {
            	// The caller's time is converted to device time before the file is opened.
            	lastWrite = ConvertLocalTimeToGPS(lastWrite);
            	
            	uint destFile = this.rapiWrapper.CreateFileA( fileName,
        			 System.IO.FileAccess.ReadWrite, System.IO.FileShare.None,
            		System.IO.FileMode.Open, System.IO.FileOptions.None );
            			            	
            	if (destFile == uint.MaxValue)
            	{
            		uint error = this.rapiWrapper.GetLastError();
            		throw new DeviceException(CopyResult.CR_UNIT_FILE_OPEN_ERR,error);
            	}
            	
           		// The single converted value is stored as the creation, last-access and last-write
           		// time alike.
           		this.rapiWrapper.SetFileTime(destFile,lastWrite,lastWrite,lastWrite);
    	    	this.rapiWrapper.CloseHandle(destFile);

            }
            catch { }
        }
        public override void GetFileTime(string fileName, ref DateTime lastWrite)
        {
            try
            {
        	    uint file = this.rapiWrapper.CreateFileA( fileName,
        			 System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite,
            		System.IO.FileMode.Open, System.IO.FileOptions.None );

				uint error;
				
				if (file == uint.MaxValue)
            	{
            		error = this.rapiWrapper.GetLastError();
            		throw new DeviceException(CopyResult.CR_UNIT_FILE_OPEN_ERR,error);
            	}
				
            	// get time
            	DateTime gpsCreationTime = new DateTime();
            	DateTime gpsLastAccess = new DateTime();
        		this.rapiWrapper.GetFileTime(file, ref gpsCreationTime, ref gpsLastAccess, ref lastWrite);
        		this.rapiWrapper.CloseHandle(file);

				// The raw device value is converted only after the handle is closed. If opening
				// fails, the catch returns and lastWrite keeps the caller's value.
				lastWrite = ConvertGPSTimeToLocal( lastWrite );
            }
            catch { }
        }
        public override long GetFileSize(string fileName)
        {
            try
            {
        		uint file = this.rapiWrapper.CreateFileA( fileName, System.IO.FileAccess.Read,
        			 System.IO.FileShare.ReadWrite, System.IO.FileMode.Open, System.IO.FileOptions.None );
        			
        		if (file == uint.MaxValue)
        		{
        			return -1;
        		}
        			
        		uint fileSizeHi = 0;
        		uint fileSizeLow = this.rapiWrapper.GetFileSize( file, ref fileSizeHi );
        			
        		this.rapiWrapper.CloseHandle(file);
        			
        		// The 64-bit size is the low word plus the high word shifted left by 32; high 1
        		// and low 16 give 4294967312. A failed open or any exception returns -1 instead.
        		return (Int64)fileSizeLow + ((Int64)fileSizeHi << 32);


            }
            catch { return -1; }
        }

        /// <summary>
        /// Copies a device file to the PC through one unmanaged buffer that is reused for every
        /// read. On failure or cancel, the partial PC file is deleted and the same exception is
        /// rethrown. On every path, the finally block restores transactionFinished, closes whatever
        /// is still open and frees the buffer.
        /// </summary>
        public override void CopyFileToPC(string srcFileName, string dstFileName)
        {
            transactionFinished = false;
            bytesCopied = 0;
            copyingCancelled = false;

            FileStream destFileStream = null;
            BinaryWriter binWriter = null;

            // 96 * 1024 = 98304 bytes per read, and the unmanaged buffer has the same size. It is
            // allocated before the try so the finally block can always free it.
            uint fileBlockSize = 96 * 1024;
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)fileBlockSize);


            uint srcFile = uint.MaxValue;

            try
            {
                srcFile = this.rapiWrapper.CreateFileA(srcFileName, System.IO.FileAccess.Read, System.IO.FileShare.Read, System.IO.FileMode.Open, System.IO.FileOptions.None);
                if (srcFile == uint.MaxValue)
            	{
            		uint error = this.rapiWrapper.GetLastError();
            		throw new DeviceException(CopyResult.CR_UNIT_FILE_OPEN_ERR,error);
            	}
            	
            	
            	destFileStream = File.Open(dstFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            	if (destFileStream == null)
            	{
            		this.rapiWrapper.CloseHandle(srcFile);
            		uint error = this.rapiWrapper.GetLastError();
            		throw new DeviceException(CopyResult.CR_PC_FILE_OPEN_ERR,error);
            	}
            	
            	binWriter = new BinaryWriter(destFileStream);
            	
           	do
				{
					uint numRead = 0;
					
					if ( !this.rapiWrapper.ReadFile( srcFile, ref buffer, (uint)fileBlockSize, ref numRead ) )
					{
						uint error = this.rapiWrapper.GetLastError();
						throw new DeviceException(CopyResult.CR_CONNECTION_ERR,error);
					}
					
					if(numRead==0)break;// EOF reached

					// Each block is copied out of the unmanaged buffer into a managed array of
					// exactly numRead bytes, so a short final read writes no leftover bytes from
					// an earlier block.
					byte[] buf = new byte[numRead];
					Marshal.Copy(buffer, buf, 0, (int)numRead);
					binWriter.Write(buf, 0, (int)numRead);
					
					bytesCopied += (int)numRead;

					if (copyingCancelled)
						throw new DeviceException(CopyResult.CR_FILE_COPY_TERMINATED, 0);

				}
				while (true);// until EOF reached

				this.rapiWrapper.CloseHandle(srcFile);
				// Marking the handle as closed keeps the finally block from closing it a second
				// time.
				srcFile = uint.MaxValue;

            }
            catch
            {
                // The writer and stream are closed before the delete because the stream was opened
                // with FileShare.None and would hold the file; the finally block closes them
                // again, which has no further effect.
                if (binWriter != null)
                    binWriter.Close();
                if (destFileStream != null)
                    destFileStream.Close();
                if (File.Exists(dstFileName))
                    File.Delete(dstFileName);
                
                throw; // rethrow same error
            }
            finally
            {
                transactionFinished = true;

                if (binWriter != null)
                    binWriter.Close();
                if (destFileStream != null)
                    destFileStream.Close();
                if (srcFile != uint.MaxValue)
    				this.rapiWrapper.CloseHandle(srcFile);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);

            }

        }
        /// <summary>
        /// Copies a PC file to the device: the device file is created or truncated first, and the
        /// PC file is opened for reading after that. If the copy fails or is cancelled while the
        /// device handle is open, the handle is closed and the partial device file is deleted
        /// before the exception is rethrown.
        /// </summary>
        public override void CopyFileToDevice(string srcFileName, string dstFileName)
        {
            transactionFinished = false;
            bytesCopied = 0;
            copyingCancelled = false;
            // Tracks whether destFile still needs closing. It is set only after a successful open
            // and cleared once the handle is closed, so the catch and finally blocks act only on
            // an open handle.
            bool closeHandle = false;
            FileStream srcFileStream = null;
            uint destFile = uint.MaxValue;

            try
            {
		        destFile = 
		        	this.rapiWrapper.CreateFileA( dstFileName, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None,
		            	System.IO.FileMode.Create, System.IO.FileOptions.None );
			
				if (destFile == uint.MaxValue)
				{
					uint error = this.rapiWrapper.GetLastError();
					throw new DeviceException(CopyResult.CR_UNIT_FILE_OPEN_ERR,error);
				}
				closeHandle = true;

				// copy source file
				srcFileStream = File.Open(srcFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (srcFileStream == null)
				{
					uint error = this.rapiWrapper.GetLastError();
					throw new DeviceException(CopyResult.CR_PC_FILE_OPEN_ERR,error);
				}

				BinaryReader binReader = new BinaryReader(srcFileStream);
				uint fileBlockSize = 96 * 1024;
				long bytesLeft = srcFileStream.Length;

				while (bytesLeft > 0)
				{
					// Reads at most 98304 bytes per pass; a 200000-byte file is sent as 98304,
					// 98304 and 3392.
					int bytesToRead = Math.Min((int)bytesLeft, (int)fileBlockSize);
					byte[] dataBlock = binReader.ReadBytes(bytesToRead);
					
					int bytesRead = dataBlock.Length;
					if (bytesRead == 0)// EOF reached
						break;
						
					uint numWrite = 0;
					// Each block gets its own unmanaged buffer holding a copy of the managed
					// bytes, which is freed after the write and the progress update.
					IntPtr buffer = Marshal.AllocHGlobal(bytesRead);
					Marshal.Copy(dataBlock, 0, buffer, bytesRead);
					
					if ( !this.rapiWrapper.WriteFile( destFile, ref buffer, (uint)bytesRead, ref numWrite ) )
					{
						uint error = this.rapiWrapper.GetLastError();
						throw new DeviceException(CopyResult.CR_UNIT_FILE_WRITE_ERR,error);
					}
					
					bytesLeft -= bytesRead;
					bytesCopied += bytesRead;
					
					Marshal.FreeHGlobal(buffer);

					if (copyingCancelled)
						throw new DeviceException(CopyResult.CR_FILE_COPY_TERMINATED, 0);
				}

				// The device handle is closed here rather than in finally, so a close failure can
				// be reported as CR_UNIT_FILE_WRITE_ERR.
				if ( !this.rapiWrapper.CloseHandle(destFile) )
				{
					// closeHandle is cleared before throwing, so neither the catch nor the finally
					// block touches the handle again, and the written device file is not deleted.
					closeHandle = false;
					uint error = this.rapiWrapper.GetLastError();
					throw new DeviceException(CopyResult.CR_UNIT_FILE_WRITE_ERR,error);
				}
				closeHandle = false;

				srcFileStream.Close();
            }
            catch
            {
                // Runs only when the handle was still open, meaning the copy stopped between open
                // and close. The handle is closed quietly, then the device file is deleted if
                // FindFirstFileW finds it. If the device file could not be created, closeHandle is
                // still false and nothing is deleted.
                if (closeHandle)
                {
                    try
                    {
                        this.rapiWrapper.CloseHandle( destFile);
                        closeHandle = false;
                    }
                    catch { }
                    // check is file exists
                    FindData fd = new FindData();

                    if ( this.rapiWrapper.FindFirstFileW(dstFileName, fd).ToInt64() != (Int64)tnCRemoteAPIWrapper.invalid_nandle_value)
                    {
                        this.rapiWrapper.DeleteFile(dstFileName);
                    }
                }

                throw; // rethrow same error
            }
            finally
            {
                transactionFinished = true;

                if (srcFileStream != null)
                    srcFileStream.Close();
                if (closeHandle)
    				this.rapiWrapper.CloseHandle(destFile);
            }

        }

		private List<FileInfo> FindFilesInSingleDir(string directory)
		{
			// A null directory returns null, the same value used for a failed search, and
			// FindFiles passes that on to its caller.
			if (directory == null)
				return null;

			List<FileInfo> fileInfo = new List<FileInfo>();
			FindData find = new FindData();
			// Trailing backslashes are trimmed and exactly one is added back, so \Dir, \Dir\ and
			// \Dir\\ all search \Dir\*.* and give entry paths such as \Dir\name.
			string dir = directory.TrimEnd(new char[] { '\\' }) + "\\";

			string search = dir + "*.*";
			try
			{
				IntPtr h = this.rapiWrapper.FindFirstFileW(search, find);
				if (h != (IntPtr)tnCRemoteAPIWrapper.invalid_nandle_value)
				{
					do
					{
						FileInfo fi = new FileInfo();
						fi.filePath = dir + find.fileName;
						// The size is rebuilt from the two 32-bit halves, and the directory flag
						// is true when the directory attribute bit is set.
						fi.fileSize = ((UInt64)find.nFileSizeHigh << 32) + (UInt64)find.nFileSizeLow;
						fi.isDirectory = (find.fileAttributes & (int)FindData.FileAttribute.FILE_ATTRIBUTE_DIRECTORY) > 0;
						fileInfo.Add(fi);
					} while (this.rapiWrapper.FindNextFileW(h, find));
					this.rapiWrapper.FindClose(h);
				}
			}
			catch
			{
				// Any exception during the search discards the partial results and returns null.
				return null;
			}

			return fileInfo;
        }

        public override List<FileInfo> FindFiles(string directory, bool recursively)
        {
            // Subdirectory listings are gathered in a separate list and appended after all entries
            // of this directory. The result therefore holds this level first, then each
            // subdirectory's full subtree in listing order. A subdirectory that fails or is empty
            // adds nothing, but a failure at the top level returns null.
            List<FileInfo> result = FindFilesInSingleDir(directory);
            if (result == null)
                return null;

            if (recursively)
            {
                List<FileInfo> r = new List<FileInfo>();
                foreach (FileInfo fi in result)
                {
                    if (fi.isDirectory)
                    {
                        List<FileInfo> r1 = FindFiles(fi.filePath + "\\", true);
                        if (r1!=null && r1.Count > 0)
                            r.AddRange(r1);
                    }
                }
                result.AddRange(r);
            }

            return result;
        }
		
		protected string QueryValue( string valueName )
		{
			Int32 type = 0;
			IntPtr dataPtr = IntPtr.Zero;
			int size = 0;
			
			// get UDS file location
			try
			{
				// A non-zero return means the value could not be read and yields null, as does any
				// exception from the wrapper.
				if ( this.rapiWrapper.RegQueryValueExW( RAPIWrapper.tnCRemoteAPIWrapper.hkey_valnotix_root, valueName, ref type, ref dataPtr, ref size ) != 0 )
					return null; // device software was not installed
			}
			catch { return null; }
			
			byte[] bytes = new byte[size];
			Marshal.Copy(dataPtr, bytes, 0, size);
			// The data is UTF-16 with a terminating null character, so the last 2 bytes are
			// dropped: a 6-byte value holding AB is decoded from 4 bytes as AB.
			string value = Encoding.Unicode.GetString(bytes, 0, size - 2);

			return value;
		}
        public override UDSDBLocation GetUDSLocation()
        {
            // Any failing step returns null: the folder lookup throwing or returning null, or
            // either registry value being unreadable.
            string platformDir = null;
            try
            {
                platformDir = GetSpecialFolderPath(SpecialFolder.UDSData);
            }
            catch
            {
                return null;
            }
            if (platformDir == null)
                return null;
            
            string schemeName  = QueryValue("SchemaName");
            if (schemeName == null)
                return null;
            
            string volumeName = QueryValue("VolumeName");
            if (volumeName == null)
                return null;

            // Both names are joined to the UDSData folder with one backslash; a folder \P and a
            // scheme name S give \P\S.
            return new UDSDBLocation()
            {
                udsSchemeName = platformDir + "\\" + schemeName,
                udsVolumeName = platformDir + "\\" + volumeName
            };
        }

        public override void Disconnect()
        {
            // Returns at once when the connection is already closed, so the GUID is not cleared
            // and BeforeConnectionClosed is not raised again.
            if (this.rapiWrapper == null)
                return;
            CloseConnection();
        }

		/// <summary>
		/// Exposes the wrapper object itself; it is null after Disconnect or Dispose.
		/// </summary>
		public override RAPIWrapper.tnCRemoteAPIWrapper RAPI {
			get {
				return this.rapiWrapper;
			}
		}
		
        protected RAPIWrapper.tnCRemoteAPIWrapper rapiWrapper;
    }
}
