/*
 * Defines the abstract base for a connection to a navigation device, which subclasses implement
 * for mass storage, RAPI or MUT access. Callers use it to copy files each way, list and delete
 * files, create folders and look up special folders and free space. The base class holds shared
 * state that subclasses and callers exchange while a copy runs: a byte counter, a cancel flag, a
 * progress value and a transaction flag. Failures are reported by throwing DeviceException with a
 * CopyResult code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using RAPIWrapper;

namespace MapUpdate.Communication
{
	public abstract class DeviceProtocol : IDisposable
	{
		/// <summary>
		/// Message is overridden to return the stored string instead of the base Exception text, so
		/// passing a null message gives a null Message; callers check for this.
		/// </summary>
		public class DeviceException : Exception
		{
			private CopyResult result;
			private string     message;

			public DeviceException(CopyResult res, string mes)
			{
				result  = res;
				message = mes;
			}

			public CopyResult Result
			{
				get{ return result; }
			}

			public override string Message
			{
				get{ return message; }
			}
		}
		

		/// <summary>
		/// OK is zero and every failure code is negative; FileCopyProgress turns these codes into
		/// its own result and message.
		/// </summary>
		public enum CopyResult{
			OK = 0,
			ConnectionErr = -1,
			CannotOpenFileOnUnit = -2,
			CannotOpenFileOnPC = -3,
			CannotWriteFileOnUnit = -4,
			FileCopyingIsTerminated = -5
		}
		
		public enum DeviceModel{
			 explorist_210 = 0,
			 explorist_400 = 1,
			 explorist_500 = 2,
			 explorist_XL = 3,
			 Neptune_0 = 4,
			 Neptune_1 = 5,
			 LCH_0 = 6,
			 LCH_1 = 7,
			 LCH_2 = 8,
			 MiniULC = 10,
			 Venus4 = 11,
			 Unknown = 99
		}
		
		public enum DeviceType{
			MassStorage,
			RAPI,
			MUT
		}

		public struct FileInfo
		{
			public string filePath;
			public bool   isDirectory;
			public ulong  fileSize;
		}

		public enum SpecialFolder
		{
			DetailMaps,
			BaseMaps,
			USBUpdate,
			UDSData,
			AppData,
			Multimedia, 
			POIs,
			SpeedTraps
		}

		public abstract DeviceType Type
		{ 
			get; 
		}

		public abstract bool CanTransferMaps 
		{ 
			get; 
		}
		
		public abstract bool CanDeleteBaseMaps
		{ 
			get; 
		}
		
		protected XmlDocument deviceGUID;
		public XmlDocument GUID
		{
			get{ return deviceGUID; }
		}
		
		/// <summary>
		/// Stays Unknown until a subclass sets it.
		/// </summary>
		protected DeviceModel model = DeviceModel.Unknown;
		public DeviceModel Model
		{
			get{ return model; }
		}
		
		/// <summary>
		/// Only subclasses can write this; FileCopyProgress reads it on each timer tick to work out
		/// the copy percentage.
		/// </summary>
		protected long bytesCopied;
		public long BytesCopied{
			get{ return bytesCopied; }
		}
		
		/// <summary>
		/// The public setter lets another thread ask for a running copy to stop;
		/// FileCopyProgress.TerminateCopying sets it to true.
		/// </summary>
		protected bool copyingCancelled = false;
		public bool CopyingCancelled{
			get{ return copyingCancelled; }
			set{ copyingCancelled = value; }
		}
		
		protected bool transactionFinished = true;
		public bool TransactionFinished{
			get{ return transactionFinished; }
		}
		
		public abstract void CopyFileToDevice(string srcFileName, string dstFileName);
		public abstract void CopyFileToPC(string srcFileName, string dstFileName);
		public abstract string GetSpecialFolderPath(SpecialFolder folder);
		public abstract bool GetDiskFreeSpace(SpecialFolder folder, out ulong freeSpace, out ulong totalSpace, out ulong totalFreeSpace);
		public abstract List<FileInfo> FindFiles(string directory, bool recursively);
		public abstract void Disconnect();
		public abstract void Dispose();
		public abstract void DeleteFile(string fileName);
		public abstract void CreateDirectory(string folderName);
		/// <summary>
		/// FileCopyProgress resets this to zero before each copy and then writes the current
		/// percentage plus one from its timer.
		/// </summary>
		public abstract uint ProgressValue{ get; set; }

		public abstract tnCRemoteAPIWrapper RAPI { get; }
	}
}
