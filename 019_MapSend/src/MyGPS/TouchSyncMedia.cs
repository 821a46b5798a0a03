/*
 * Synchronises media files and their links to waypoints, geocaches, routes and tracks between the
 * PC and a Touch device's drive. EnumerateMedia must run first: it fills the local and remote
 * media path lists and two maps from lowercased media path to the objects that reference it.
 * PreprocessObjectsToSync then builds lookup sets of the objects chosen for sync. Each copy pass
 * copies the media entries and carries associations across for objects in those sets.
 * FlushAttachAssociationsOnPC writes the local map back into the PC object store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using MapEngine;
using MapSend.Communication;
using static MapSend.Communication.DeviceProtocol;
using MapSend.Multimedia;
using MapSend.Utils;
using FileInfo = MapSend.Communication.DeviceProtocol.FileInfo;

namespace MapSend.MyGPS
	{
	public class TouchSyncMedia
		{
		/// <summary>
		/// Identifies an object only by its type and its ID string, so a PC object and a device
		/// object match when both carry the same type and ID.
		/// </summary>
		private class UserObject
			{
			public class UserObjectCmp : IEqualityComparer<UserObject>
				{
				#region IEqualityComparer<UserObject> Members

				/// <summary>
				/// Two objects are equal only when both type and ID agree, so a route and a track
				/// with the same name stay distinct.
				/// </summary>
				public bool Equals(UserObject obj1, UserObject obj2)
					{
					return (obj1.type == obj2.type) && (obj1.uniqID == obj2.uniqID);
					}

				/// <summary>
				/// Hashes the same two fields that Equals compares, joined as "type ID", so equal
				/// objects always hash alike.
				/// </summary>
				public int GetHashCode(UserObject obj)
					{
					string udsType = (obj.type).ToString();
					string str = udsType + " " + obj.uniqID;
					return str.GetHashCode();
					}

				#endregion
				}
			
			public UserDataType					type;
			public string						uniqID;

			public UserObject() { }
			
			public UserObject(UserDataType type, string uniqID)
				{
				this.type = type;
				this.uniqID = uniqID;
				}
			}

		// Members
		private MapSendContext							context;
		/// <summary>
		/// Set from outside by Abort and polled in every enumeration and copy loop, which then
		/// return Aborted at the next item.
		/// </summary>
		private bool									abort = false;

		List<string>									localMediaPaths = new List<string>();
		List<string>									remoteMediaPaths = new List<string>();

		/// <summary>
		/// Keyed by lowercased PC media path; each list holds the objects on the PC that reference
		/// that file. Duplicate entries are possible because plain lists are used here without the
		/// comparer.
		/// </summary>
		Dictionary<string, List<UserObject>>			localAttachesInfo = new Dictionary<string, List<UserObject>>();
		/// <summary>
		/// Keyed by lowercased drive-letter path, converted by GetActualPath from the paths stored
		/// in device GPX files.
		/// </summary>
		Dictionary<string, List<UserObject>>			remoteAttachesInfo = new Dictionary<string, List<UserObject>>();

		/// <summary>
		/// Replaced by PreprocessObjectsToSync with sets that use UserObjectCmp; the initial empty
		/// dictionaries use reference equality.
		/// </summary>
		Dictionary<UserObject, int>						remoteObjsToSyncSet = new Dictionary<UserObject, int>();
		Dictionary<UserObject, int>						localObjsToSyncSet = new Dictionary<UserObject, int>();

		// Functions
		public TouchSyncMedia(MapSendContext context)
			{
			this.context = context;
			}

		public List<string> LocalMedia
			{
			get { return localMediaPaths; }
			}

		public List<string> RemoteMedia
			{
			get { return remoteMediaPaths; }
			}

		public void Abort()
			{
			abort = true;
			}

		public TouchSynchronization.SynchResult EnumerateMedia()
			{
			// Only the abort flag is reset here; the path lists and association maps keep whatever
			// earlier calls added.
			abort = false;

			// Stops at the first step that does not return OK and hands back that result, so later
			// steps never run after a failure or abort.
			TouchSynchronization.SynchResult result;

			// Enumerate all local media
			result = EnumerateLocalMedia();
			if (result != TouchSynchronization.SynchResult.OK)
				return result;

			// Enumerate all remote media
			result = EnumerateRemoteMedia();
			if (result != TouchSynchronization.SynchResult.OK)
				return result;
			
			// Enumerate all local media-objects associations
			result = EnumerateLocalMediaAssociations();
			if (result != TouchSynchronization.SynchResult.OK)
				return result;

			// Enumerate all remote media-objects associations
			result = EnumerateRemoteMediaAssociations();
			if (result != TouchSynchronization.SynchResult.OK)
				return result;

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Must run after EnumerateMedia and before either copy pass, because
		/// UpdateAttachAssociations filters by these sets.
		/// </summary>
		public void PreprocessObjectsToSync(UserObjectsList localObjectsToSync, UserObjectsList remoteObjectsToSync)
			{
			localObjsToSyncSet = CreateObjectsToSyncSet(localObjectsToSync);
			remoteObjsToSyncSet = CreateObjectsToSyncSet(remoteObjectsToSync);
			}

		/// <summary>
		/// Copies the device media entries in the list to the PC and adds to the two ref counters,
		/// which the caller may pass in already non-zero. Entries of other types are skipped. A
		/// failure or abort returns at once, and the counters keep the items counted so far.
		/// </summary>
		public TouchSynchronization.SynchResult CopyMediaFromTouchToPC(UserObjectsList remoteObjectsToSync, ref int objectsCopiedQty, ref int objectsCopiedWeight)
			{
			// Picks the drive whose name starts with the same letter as the media folder; pcDrive
			// stays null when no drive matches.
			string str = UserProfile.CurrentProfile.MediaFolder.Substring(0, 1).ToLower();
			DriveInfo pcDrive = null;
			foreach (DriveInfo info in DriveInfo.GetDrives())
				if (info.Name.Substring(0, 1).ToLower() == str)
					{
					pcDrive = info;
					break;
					}

			try
				{
				foreach (UserObjectsList.UserObjectInfo info in remoteObjectsToSync.Items)
					{
					if (abort)
						return TouchSynchronization.SynchResult.Aborted;

					if (info.Type == UserDataType.Media)
						{
						// Copy remote file to PC
						string remoteFilePath = "";
						TouchSynchronization.SynchResult res = CopyMediaFileToPC(info.mediaObject.fileName, info.mediaObject.fileSize, info.MediaType, pcDrive, ref remoteFilePath);
						if (res != TouchSynchronization.SynchResult.OK)
							return res;

						// Update attachment associations
						UpdateAttachAssociations(info.mediaObject.fileName, remoteFilePath, remoteObjsToSyncSet, true);

						objectsCopiedQty += 1;
						objectsCopiedWeight += info.Weight;
						}
					}
				}
			catch
				{
				return TouchSynchronization.SynchResult.UnknownError;
				}

			return TouchSynchronization.SynchResult.OK;
			}

		public TouchSynchronization.SynchResult CopyMediaFromPCToTouch(UserObjectsList localObjectsToSync, ref int objectsCopiedQty, ref int objectsCopiedWeight)
			{
			// Matches the device's drive letter, case-insensitively, against the first character
			// of each drive name.
			string str = (Communication.CurrentDevice.Device as TouchDevice).DriveLetter.ToLower();
			DriveInfo deviceDrive = null;
			foreach (DriveInfo info in DriveInfo.GetDrives())
				if (info.Name.Substring(0, 1).ToLower() == str)
					{
					deviceDrive = info;
					break;
					}

			try
				{
				foreach (UserObjectsList.UserObjectInfo info in localObjectsToSync.Items)
					{
					if (abort)
						return TouchSynchronization.SynchResult.Aborted;

					if (info.Type == UserDataType.Media)
						{
						// Copy file to device
						string remoteFilePath = "";
						// The destination subfolder comes from the media type; an unsupported type
						// makes this return UnknownError and ends the whole pass.
						TouchSynchronization.SynchResult res = CopyMediaFileToTouch(info.mediaObject.fileName, info.mediaObject.fileSize, info.MediaType, deviceDrive, ref remoteFilePath);
						if (res != TouchSynchronization.SynchResult.OK)
							return res;
							
						// Update attachment associations
						UpdateAttachAssociations(info.mediaObject.fileName, remoteFilePath, localObjsToSyncSet, false);

						objectsCopiedQty += 1;
						objectsCopiedWeight += info.Weight;
						}
					}
				}
			catch
				{
				return TouchSynchronization.SynchResult.UnknownError;
				}

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Builds localAttachesInfo from every PC media entry and the objects attached to it. Any
		/// exception while walking the store gives UnknownError.
		/// </summary>
		private TouchSynchronization.SynchResult EnumerateLocalMediaAssociations()
			{
			try
				{
				foreach (UserObjectsBase.Media media in context.UserObjectsManager.MediaList)
					{
					if (abort)
						return TouchSynchronization.SynchResult.Aborted;

					// Lowercased so lookups by file name later in UpdateAttachAssociations and
					// FlushAttachAssociationsOnPC ignore case.
					string fileName = media.path.ToLower();

					UserDataType type = UserDataType.Waypoint;
					string uniqID = "";

					UserObjectsBase.Waypoint wpt = null;
					UserObjectsBase.Geocache gc = null;
					UserObjectsBase.Route rte = null;
					UserObjectsBase.Track trk = null;

					// Each user object attached to a media entry is recorded with its own type and ID.
					foreach (UserObjectsBase.UserObject usrObj in media.UserObjects)
						{
						wpt = usrObj as UserObjectsBase.Waypoint;
						gc = usrObj as UserObjectsBase.Geocache;
						rte = usrObj as UserObjectsBase.Route;
						trk = usrObj as UserObjectsBase.Track;

					// Waypoint IDs get coordinates appended when the name lacks them, the same
					// rule CreateObjectsToSyncSet uses, so both sides produce identical keys.
					if (wpt != null)
						{
						type = UserDataType.Waypoint;
						string wptName = wpt.Name;
						if (!UDSAccess.ContainsCoords(wptName))
							wptName = UDSAccess.AddCoordsToWaypointName(wpt);
						uniqID = wptName;
						}
					else if (gc != null)
						{
						type = UserDataType.Geocache;
						uniqID = gc.WaypointName;
						}
					else if (rte != null)
						{
						type = UserDataType.Route;
						uniqID = rte.Name;
						}
					else if (trk != null)
						{
						type = UserDataType.Track;
						uniqID = trk.Name;
						}
					else
						continue;

					UserObject mediaUsrObj = new UserObject(type, uniqID);
					if (localAttachesInfo.ContainsKey(fileName))
						localAttachesInfo[fileName].Add(mediaUsrObj);
					else
						{
						List<UserObject> list = new List<UserObject>();
						list.Add(mediaUsrObj);
						localAttachesInfo.Add(fileName, list);
						}
						}
					}
				}
			catch
				{
				return TouchSynchronization.SynchResult.UnknownError;
				}

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Scans GPX files under the device's waypoint, geocache, route and track folders,
		/// searching each recursively, and records every non-media object's attached media paths.
		/// Folders that do not exist are skipped silently.
		/// </summary>
		private TouchSynchronization.SynchResult EnumerateRemoteMediaAssociations()
			{
			List<string> dirList = new List<string>(4);

			try
				{
				dirList.Add(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints));
				dirList.Add(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches));
				dirList.Add(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Routes));
				dirList.Add(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Tracks));

				foreach (string str in dirList)
					if (Directory.Exists(str))
						{
						List<FileInfo> gpxFiles = CurrentDevice.Device.FindFiles(str, true);

						foreach (FileInfo info in gpxFiles)
							{
							// Files without a .gpx extension, matched case-insensitively, are
							// ignored.
							if (Path.GetExtension(info.filePath).ToLower() != ".gpx")
								continue;

							List<GPXObjectInfo> objs = MapSend.Utils.GPXParser.GetBriefContent(info.filePath);
							foreach (GPXObjectInfo oInfo in objs)
								{
								if (abort)
									return TouchSynchronization.SynchResult.Aborted;

								if (oInfo.Type != UserDataType.Media)
									{
									// One instance is shared by every attachment of this object,
									// so the same reference may sit in several lists.
									UserObject usrObj = new UserObject(oInfo.Type, oInfo.udsObject.uniqID);
									if (oInfo.udsObject.attachedMedia != null)
										{
										foreach (string filePath in oInfo.udsObject.attachedMedia)
											{
											// Device-relative paths become drive-letter paths
											// before lowercasing, so they compare with file names
											// taken from remote media copies.
											string localFilePath = GetActualPath(filePath).ToLower();
											if (remoteAttachesInfo.ContainsKey(localFilePath))
												remoteAttachesInfo[localFilePath].Add(usrObj);
											else
												{
												List<UserObject> list = new List<UserObject>();
												list.Add(usrObj);
												remoteAttachesInfo.Add(localFilePath, list);
												}
											}
										}
									}
								}
							}
						}
				}
			catch
				{
				return TouchSynchronization.SynchResult.UnknownError;
				}

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Collects PC media from the profile media folder and, if present, an Attach folder under
		/// the application directory, both searched recursively. Only failures while listing files
		/// give UnknownError. The extension filter runs outside the try.
		/// </summary>
		private TouchSynchronization.SynchResult EnumerateLocalMedia()
			{
			List<string> allLocalMediaFiles = null;
			try
				{
				allLocalMediaFiles = new List<string>(Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder, "*.*", SearchOption.AllDirectories));

				if (Directory.Exists(Application.StartupPath + "\\Attach\\"))
					allLocalMediaFiles.AddRange(Directory.GetFiles(Application.StartupPath + "\\Attach\\", "*.*", SearchOption.AllDirectories));
				}
			catch
				{
				return TouchSynchronization.SynchResult.UnknownError;
				}

			foreach (string fileName in allLocalMediaFiles)
				{
				if (abort)
					return TouchSynchronization.SynchResult.Aborted;

				// A file is kept only when its extension maps to a known media type; "notes.txt",
				// for example, would be dropped if .txt maps to Unknown.
				if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(fileName)) != MediaType.Unknown)
					localMediaPaths.Add(fileName);
				}

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Lists known-type media files under the device multimedia folder and all its subfolders.
		/// A missing multimedia folder is not an error and leaves the list empty.
		/// </summary>
		private TouchSynchronization.SynchResult EnumerateRemoteMedia()
			{
			try
				{
				string mediaPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia);

				if (!Directory.Exists(mediaPath))
					return TouchSynchronization.SynchResult.OK;
				
				List<string> searchDirs = new List<string>();
				searchDirs.Add(mediaPath);
				// Every subdirectory is listed explicitly and each is then searched
				// non-recursively, so each folder is visited exactly once.
				searchDirs.AddRange(Directory.GetDirectories(mediaPath, "*", SearchOption.AllDirectories));

				foreach (string searchDir in searchDirs)
					{
					// Only the folder whose path ends in "\geocaches" is skipped; its own
					// subfolders, such as "...\geocaches\abc", are still listed and scanned.
					if (searchDir.ToLower().EndsWith("\\geocaches"))
						continue;
					List<FileInfo> allRemoteMediaFiles = CurrentDevice.Device.FindFiles(searchDir, false);

					foreach (FileInfo info in allRemoteMediaFiles)
						{
						if (abort)
							return TouchSynchronization.SynchResult.Aborted;

						if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(info.filePath)) != MediaType.Unknown)
							remoteMediaPaths.Add(info.filePath);
						}
					}
				}
			catch
				{
				return TouchSynchronization.SynchResult.UnknownError;
				}

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Maps a device path starting with "\hdd\" or "hdd\" onto the device drive letter. For
		/// example, "\HDD\Images\a.jpg" with drive E becomes "E:\images\a.jpg". The remainder is
		/// lowercased, and the substring keeps its leading backslash. Any other path is returned
		/// unchanged and not lowercased.
		/// </summary>
		private string GetActualPath(string device_path)
			{
			if (device_path.ToLower().StartsWith("\\hdd\\"))
				{
				TouchDevice device = Communication.CurrentDevice.Device as TouchDevice;
				return device.DriveLetter + ":" + device_path.ToLower().Substring(4);
				}
			else if (device_path.ToLower().StartsWith("hdd\\"))
				{
				TouchDevice device = Communication.CurrentDevice.Device as TouchDevice;
				return device.DriveLetter + ":" + device_path.ToLower().Substring(3);
				}

			return device_path;
			}

		private TouchSynchronization.SynchResult CopyMediaFileToTouch(string srcFileName, long fileSize, MediaType mediaType, DriveInfo deviceDrive, ref string dstFileName)
			{
			// Each case appends a trailing backslash because CopyFile joins folder and file name
			// by plain concatenation.
			string dstDir = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia);
			switch (mediaType)
				{
				case MediaType.Image:
					dstDir += "\\Images\\";
					break;
				case MediaType.Audio:
				// Audio and recordings share one device folder.
				case MediaType.Recording:
					dstDir += "\\Audio\\";
					break;
				case MediaType.Video:
					dstDir += "\\Video\\";
					break;
				default:
					return TouchSynchronization.SynchResult.UnknownError;
				}

			return CopyFile(srcFileName, fileSize, dstDir, ref dstFileName);
			}

		private TouchSynchronization.SynchResult CopyMediaFileToPC(string srcFileName, long fileSize, MediaType mediaType, DriveInfo pcDrive, ref string dstFileName)
			{
			// The PC folder comes from the media type; CopyFile appends the file name directly, so
			// the folder string needs its trailing separator.
			string dstDir = MediaUtils.GetLocalMediaFolder(mediaType);
			return CopyFile(srcFileName, fileSize, dstDir, ref dstFileName);
			}

		/// <summary>
		/// Copies associations from the source map to the destination map for one copied file. Only
		/// objects present in the chosen sync set carry over. onPC true means device to PC: remote
		/// associations flow into the local map. Objects already present under the destination key,
		/// by type and ID, are not added twice.
		/// </summary>
		private void UpdateAttachAssociations(string srcFile, string dstFile, Dictionary<UserObject, int> srcObjsToSyncSet, bool onPC)
			{
			string srcFileLower = srcFile.ToLower();
			string dstFileLower = dstFile.ToLower();

			Dictionary<string, List<UserObject>> tmpSrcAttachInfos = onPC ? remoteAttachesInfo : localAttachesInfo;
			Dictionary<string, List<UserObject>> tmpDstAttachInfos = onPC ? localAttachesInfo : remoteAttachesInfo;

			if (tmpSrcAttachInfos.ContainsKey(srcFileLower))
				{
				foreach (UserObject obj in tmpSrcAttachInfos[srcFileLower])
					if (srcObjsToSyncSet.ContainsKey(obj))
						{
						if (tmpDstAttachInfos.ContainsKey(dstFileLower))
							{
							bool found = false;
							foreach (UserObject obj2 in tmpDstAttachInfos[dstFileLower])
								if ((obj2.type == obj.type) && (obj2.uniqID == obj.uniqID))
									{
									found = true;
									break;
									}

							if (!found)
								tmpDstAttachInfos[dstFileLower].Add(obj);
							}
						else
							{
							List<UserObject> list = new List<UserObject>();
							list.Add(obj);
							tmpDstAttachInfos.Add(dstFileLower, list);
							}
						}
				}
			}

		/// <summary>
		/// Applies every entry in localAttachesInfo, both pre-existing and copied ones, to the
		/// matching PC object. The holder's add-if-missing call keeps files already attached from
		/// being added again.
		/// </summary>
		public void FlushAttachAssociationsOnPC()
			{
			foreach (string srcFileLower in localAttachesInfo.Keys)
				{
				foreach (UserObject obj in localAttachesInfo[srcFileLower])
					{
					MultimediaHolder mediaHolder = null;

					// Media-type and other entries create no holder, as does an object that can no
					// longer be found by name, so nothing is saved for them.
					switch (obj.type)
						{
						case UserDataType.Waypoint:
							UserObjectsBase.Waypoint wpt = UDSAccess.GetWaypointByName(context.UserObjectsManager, obj.uniqID);
							if (wpt != null)
								mediaHolder = new MultimediaHolder(context.UserObjectsManager, true, wpt);
							break;
						case UserDataType.Geocache:
							UserObjectsBase.Geocache gc = UDSAccess.GetGeocacheByWaypointName(context.UserObjectsManager, obj.uniqID);
							if (gc != null)
								mediaHolder = new MultimediaHolder(context.UserObjectsManager, true, gc, true);
							break;
						case UserDataType.Route:
							UserObjectsBase.Route route = UDSAccess.GetRouteByName(context.UserObjectsManager, obj.uniqID);
							if (route != null)
								mediaHolder = new MultimediaHolder(context.UserObjectsManager, true, route);
							break;
						case UserDataType.Track:
							UserObjectsBase.Track track = UDSAccess.GetTrackByName(context.UserObjectsManager, obj.uniqID);
							if (track != null)
								mediaHolder = new MultimediaHolder(context.UserObjectsManager, true, track);
							break;
						}

					if (mediaHolder != null)
						{
						// The path is stored lowercased, and the MIME type is derived from its
						// extension.
						mediaHolder.AddMultimediaIfNotExist(srcFileLower, MediaUtils.GetMimeType(Path.GetExtension(srcFileLower)));
						// Saved once per object and file pair, so an object with three attachments
						// is saved three times.
						mediaHolder.Save();
						}
					}
				}
			}

		/// <summary>
		/// Caches loaded XML documents by file name, so each GPX file is parsed at most once per
		/// dictionary. A load failure throws before the entry is added.
		/// </summary>
		private XmlDocument GetXmlFromDict(Dictionary<string, XmlDocument> dict, string gpxFileName)
			{
			if (dict.ContainsKey(gpxFileName))
				return dict[gpxFileName];
			
			XmlDocument doc = new XmlDocument();
			doc.Load(gpxFileName);

			dict.Add(gpxFileName, doc);
			return doc;
			}

		/// <summary>
		/// Copies one file into dstDir and always sets dstFileName, even when the copy is skipped.
		/// Exceptions from creating the folder or deleting the old file are not caught here and
		/// reach the caller's catch.
		/// </summary>
		private TouchSynchronization.SynchResult CopyFile(string srcFileName, long fileSize, string dstDir, ref string dstFileName)
			{
			if (!Directory.Exists(dstDir))
				Directory.CreateDirectory(dstDir);
			
			dstFileName = dstDir + Path.GetFileName(srcFileName);
			bool copyNeeded = true;

			if (File.Exists(dstFileName))
				{
				// An existing destination at least as new as the source is kept, and the result is
				// still OK. An older destination is deleted, after read-only is cleared, so
				// File.Copy can write without overwrite.
				if (File.GetLastWriteTime(dstFileName) >= File.GetLastWriteTime(srcFileName))
					copyNeeded = false;
				else
					{
					// Remove the old files
					if ((File.GetAttributes(dstFileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						File.SetAttributes(dstFileName, FileAttributes.Normal);
					File.Delete(dstFileName);
					}
				}

			if (copyNeeded)
				{
				long available, total, free;
				Common.GetDiskFreeSpace(dstDir, out available, out total, out free);

				// The size is compared with the space available on the destination drive.
				if (available < fileSize)
					return TouchSynchronization.SynchResult.NotEnoughSpace;

				try
					{
					File.Copy(srcFileName, dstFileName);
					}
				catch
					{
					return TouchSynchronization.SynchResult.UnknownError;
					}
				}

			return TouchSynchronization.SynchResult.OK;
			}

		/// <summary>
		/// Converts the selected objects into a comparer-backed set keyed the same way as the
		/// association maps. Media entries are left out, and duplicates are added once. The int
		/// values are always 0, because only key lookups are made.
		/// </summary>
		private Dictionary<UserObject, int> CreateObjectsToSyncSet(UserObjectsList objectsToSync)
			{
			Dictionary<UserObject, int> set = new Dictionary<UserObject, int>(objectsToSync.Items.Count, new UserObject.UserObjectCmp());
			
			foreach (UserObjectsList.UserObjectInfo info in objectsToSync.Items)
				{
				if (info.Type == UserDataType.Media)
					continue;

				string uniqID;				
				switch (info.Type)
					{
					case UserDataType.Waypoint:
						UserObjectsBase.Waypoint wpt = info.userObject as UserObjectsBase.Waypoint;
						// Waypoint keys must match EnumerateLocalMediaAssociations exactly, so
						// coordinates are appended unless the name already carries them.
						if (UDSAccess.ContainsCoords(wpt.Name))
							uniqID = wpt.Name;
						else
							uniqID = UDSAccess.AddCoordsToWaypointName(wpt);
						break;
					case UserDataType.Geocache:
						uniqID = (info.userObject as UserObjectsBase.Geocache).WaypointName;
						break;
					default:
						// Routes, tracks and any other non-media type use the list's display name
						// as the ID.
						uniqID = info.Name;
						break;
					}

				UserObject usrObj = new UserObject(info.Type, uniqID);
				if (!set.ContainsKey(usrObj))
					set.Add(usrObj, 0);
				}

			return set;
			}
		}
	}
