/*
 * Moves user data from the application's old Data folder into the current profile's folders.
 * CanUseOldUserData decides whether a move is wanted, and CopyOldUserData then performs it. The
 * UDS store is copied first, through a record-level synchronization between the old and new store
 * files, and then a fixed set of settings files is copied one by one. Every step catches its own
 * exceptions, so a failure in one step never stops the steps after it.
 */
using System.IO;
using MapSend.Multimedia;
using mgnUds;

namespace MapSend.UserProfile
{
	internal static class UserProfileCopy
	{
		/// <summary>
		/// The path ends with a backslash, so file and subfolder names are added to it by plain
		/// string concatenation.
		/// </summary>
		static string oldDataFolder = System.Windows.Forms.Application.StartupPath + "\\Data\\";


		// Check if we need to copy user data from old folder
		public static bool CanUseOldUserData()
		{
			// An existing UDS volume in the current profile means data is already there, so
			// nothing is copied over it.
			if (File.Exists(CurrentProfile.UDSVolumeName))
			{
				return false;
			}
			// check if old UDS file exists
			string uds = oldDataFolder + "UDS\\uds_base.edb";
			if (!File.Exists(uds))
			{
				return false;
			}
			return true;
		}
///////////////////////////////////events
		private static mgnHandlerResponse NewUDSNotify(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
		{
			// Lets every notification from the new store proceed unchanged.
			return mgnHandlerResponse.AllowOperation;
		}
		private static bool OnBeforeSync(mgnUdsObjectBaseRoot obj, mgnNetSyncDirection direction)
		{
			// Returning true lets every record take part in the synchronization, so no record is
			// filtered out.
			return true;
		}
		private static bool OnRecordComplete(mgnUdsObjectBaseRoot obj, mgnNetSyncDirection direction, uint syncRecords, uint allRecords)
		{
			return true;
		}

		// Do copy old UDS to new place
		private static void CopyOldUDS()
		{
			mgnCUdsNetSynchronization sync = null;
			mgnCUdsGpxExchange oldUds = null;
			mgnCUdsGpxExchange newUds  = null;
			try
			{
				uint syncFlags = 0;
				// The object kinds copied depend on the profile's GPS type: two types get
				// waypoints, geocaches, routes and tracks, and another type gets POIs. Any other
				// type gets only the multimedia flag added below.
				if (CurrentProfile.GPSType == GPSType.Valnotix || CurrentProfile.GPSType == GPSType.Triton)
				{
					syncFlags |= mgnCUdsNetSynchronization.UdsSynchWayPoint;
					syncFlags |= mgnCUdsNetSynchronization.UdsSynchGeoCache;
					syncFlags |= mgnCUdsNetSynchronization.UdsSynchRoute;
					syncFlags |= mgnCUdsNetSynchronization.UdsSynchTrack;
				}
				else if (CurrentProfile.GPSType == GPSType.MiniULC)
				{
					syncFlags |= mgnCUdsNetSynchronization.UdsSynchPOI;
				}
				syncFlags |= mgnCUdsNetSynchronization.UdsSynchMultimedia;
				oldUds = new mgnCUdsGpxExchange();
				newUds = new mgnCUdsGpxExchange();
				oldUds.Open(oldDataFolder + "UDS\\uds_base.edb", oldDataFolder + "UDS\\uds_base.bin",
					4096, 0, null, false, null, null);
				// The new store is opened at the profile's volume path but with the .bin file from
				// the old folder.
				newUds.Open(CurrentProfile.UDSVolumeName,
							oldDataFolder + "UDS\\uds_base.bin",
							4096, 128, null, false, null, null);
				newUds.OnNotify += new mgnUdsContextBase.UDSNotificationHandler(NewUDSNotify);
				MediaUtils.SetConstantsToUDS(oldUds, true);
				sync = new mgnCUdsNetSynchronization();
				sync.BeforeSync += new mgnCUdsNetSynchronization.mgnBeforeSyncObject(OnBeforeSync);
				sync.OnRecordComplete += new mgnCUdsNetSynchronization.mgnProgressHandler(OnRecordComplete);
				// The handlers are attached before Start and Synchronize, so they are in place for
				// every record.
				sync.Start(oldUds, newUds);
				sync.Synchronize(mgnNetSyncDirection.OnlyInput, syncFlags);
			}
			catch (mgnUdsException)
			{
			}
			finally
			{
				// Each object is released only if it was created, because an exception can stop
				// construction partway. The synchronization is completed and disposed before
				// either store is disposed.
				if (sync != null)
				{
					sync.Complete(true);
					sync.Dispose();
				}
				if (oldUds != null)
				{
					oldUds.Dispose();
				}
				if (newUds != null)
				{
					newUds.Dispose();
				}
			}
		}

		// Copy some old settings files to new profile folder
		private static void CopyOldSettingsFile(string fileName, bool commonFile)
		{
			try
			{
				// Common files are shared by profiles, so an existing copy is kept rather than
				// replaced.
				if (commonFile)
				{
					// do not overwrite file if it already exists
					if (!File.Exists(CurrentProfile.CommonDataFolder + fileName))
					{
						File.Copy(oldDataFolder + fileName,
							CurrentProfile.CommonDataFolder + fileName);
					}
				}
				else
				{
					// File.Copy without an overwrite flag throws if the target exists. That
					// exception, and a missing source file, are both swallowed below, so existing
					// per-profile files stay as they are.
					File.Copy(oldDataFolder + fileName,
						CurrentProfile.DataFolder + fileName);
				}
			}
			catch
			{
				// possible, CurrentProfile common settings folder not exists
			}
		}

		// Copy old user settings to CurrentProfile folders
		// Including UDS
		public static void CopyOldUserData()
		{
			CopyOldUDS();
			CopyOldSettingsFile("Layout.xml", false);
			CopyOldSettingsFile("MapRegions.xml", false);
			CopyOldSettingsFile("MapSession.xml", false);
			CopyOldSettingsFile("MyProfile.xml", false);
			CopyOldSettingsFile("search.xml", false);
			CopyOldSettingsFile("user.csl", false);
			CopyOldSettingsFile("Language.xml", true);
			CopyOldSettingsFile("maps.xml", true);
		}
	}
}
