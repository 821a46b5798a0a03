/*
 * Runs a modal dialog in which the user picks PC-side and device-side user objects (waypoints,
 * geocaches, routes, tracks and media files) and then transfers or synchronizes them. The
 * constructor lays out the trees and shows the form. OnShown starts a worker thread that
 * enumerates both sides behind a marquee wait dialog, and InitFinished then fills the trees. OK
 * snapshots the selections and starts a second worker that drives mgnCUdsNetSynchronization and
 * copies media, marshalling progress and conflict prompts to the UI thread with Invoke.
 * SyncFinished disposes the enumerated objects, tells the application its user data changed,
 * reports the outcome and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using mgnUds;

using MapSend.Utils;

using MapSend.Multimedia;
using MapSend.CommonControls;
using MapSend.Communication;
using MapSend.Properties;

using DevComponents.DotNetBar;

namespace MapSend.MyGPS
{
	public partial class TritonSyncForm : DevComponents.DotNetBar.Office2007Form
	{
        /// <summary>
        /// Which sides take part: Both shows both trees; ToTriton shows only the PC tree, whose
        /// entries are copied with ToTriton; ToVP shows only the device tree, whose entries are
        /// copied with ToVP.
        /// </summary>
        public enum Direction
        {
            Both,
            ToTriton,
            ToVP
        }

		/// <summary>
		/// Signatures used with Control.Invoke so worker-thread code can run form methods on the UI
		/// thread.
		/// </summary>
		private delegate void ConflictResolveDelegate(mgnUdsObjectBaseRoot source, bool remote);
		private delegate void EmptyDelegate();
		private delegate void SyncConflictResolveDelegate(mgnUdsObjectBaseRoot desktop, mgnUdsObjectBaseRoot device);
		private delegate void ThreadFinishedDelegate(Exception e);

		private MapSendContext mapsendContext;

		/// <summary>
		/// Passed to netSyncContext.Start as local and remote; the remote one is read from the unit
		/// data manager in InitializeThreadHandler, and both get OnNotify handlers only while a
		/// synchronization runs.
		/// </summary>
		private mgnUdsContext localContext;
		private mgnUdsContext remoteContext;

		/// <summary>
		/// Everything enumerated for each side; a side not used by the direction stays null. These
		/// lists are disposed on cancel, on failed or empty initialization and after
		/// synchronization.
		/// </summary>
		private UserObjectsList localObjects;
		private UserObjectsList remoteObjects;

		/// <summary>
		/// The subsets selected in the trees when OK is clicked; their items drive the copy loops
		/// and the progress totals.
		/// </summary>
		private UserObjectsList localObjectsToSync;
		private UserObjectsList remoteObjectsToSync;

        Direction syncDirection;

		/// <summary>
		/// Shared by the UI thread and the workers; worker loops call CheckStatus on it, and an
		/// exception thrown there ends the loop, with WaitDialog.CancelException reported silently.
		/// </summary>
		private WaitDialog waitDialog;
		/// <summary>
		/// Written by the enumeration worker and read on the UI thread only after the wait dialog
		/// has closed.
		/// </summary>
		private Exception lastException;

		private ObjectsTreeView localObjectsTree;
		private ObjectsTreeView remoteObjectsTree;

		private bool dataSynced;

		/// <summary>
		/// notHandled and cancel act as sentinels: a worker resets the field, invokes the UI
		/// handler and sleeps in 100 ms steps until the handler has stored another value.
		/// </summary>
		private mgnHandlerResponse conflictResolveResult = mgnHandlerResponse.notHandled;
		private mgnNetConflictResolution syncConflictResolveResult = mgnNetConflictResolution.cancel;

		/// <summary>
		/// Set once the user answers SkipAll; from then on every named-object conflict in this form
		/// is skipped without asking.
		/// </summary>
		private bool forceSkipForConflicts = false;

		/// <summary>
		/// Cleared in Initialize when the device cannot transfer media or reports zero total bytes
		/// for its multimedia folder.
		/// </summary>
		private bool syncMedia = true;

		/// <summary>
		/// Progress counters: weights come from TotalWeight and the per-item Weight and drive the
		/// percentage, while counts are the item numbers shown in the label.
		/// </summary>
		private int allObjectsWeight = 0;
		private int allObjectsCount = 0;
		private int completeObjectsWeight = 0;
		private int completeObjectsCount = 0;

		/// <summary>
		/// ShowDialog is called at the end, so the constructor blocks until the form closes;
		/// DataSynced can be read once it returns.
		/// </summary>
		public TritonSyncForm(MapSendContext context, Direction dir)
		{
			mapsendContext = context;
            syncDirection = dir;

			InitializeComponent();
			// The device panel is titled with the model name of the connected unit.
			groupPanelTriton.Text = GPSInfoReader.GetModelName(CurrentDevice.DeviceGUID);

            // Runs before the trees are added, so each tree fills whichever panel is left visible.
            CustomizeView();

			remoteObjectsTree = new ObjectsTreeView(mapsendContext);
			remoteObjectsTree.Dock = DockStyle.Fill;
			remoteObjectsTree.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);
			groupPanelTriton.Controls.Add(remoteObjectsTree);

			localObjectsTree = new ObjectsTreeView(mapsendContext);
			localObjectsTree.Dock = DockStyle.Fill;
			localObjectsTree.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);
			groupPanelVP.Controls.Add(localObjectsTree);

			ShowDialog(MainFrame2007.Instance);
		}

        /// <summary>
        /// In the one-way modes, hides the unused panel and narrows the form by the distance
        /// between the two panels, moving each button left by half of that so the buttons stay
        /// centred. Example: panels at Left 10 and 310 give delta 300, so the form loses 300 pixels
        /// and each button moves 150 left. For ToVP the device panel also moves into the PC panel's
        /// slot.
        /// </summary>
        private void CustomizeView()
        {
            if (syncDirection == Direction.Both)
                return;

            int delta = groupPanelTriton.Left - groupPanelVP.Left;

            if (syncDirection == Direction.ToTriton)
            {
                groupPanelTriton.Visible = false;

                this.Width -= delta;
                buttonOK.Left -= delta / 2;
                buttonCancel.Left -= delta / 2;

                groupPanelVP.Text = "";
                this.Text = Resources.stringSyncTransfertoGPS;
            }

            if (syncDirection == Direction.ToVP)
            {
                groupPanelVP.Visible = false;

                this.Width -= delta;
                buttonOK.Left -= delta / 2;
                buttonCancel.Left -= delta / 2;

                groupPanelTriton.Left = groupPanelVP.Left;
                groupPanelTriton.Text = "";
                this.Text = Resources.stringSyncTransfertoPC;
            }
        }
				
		public bool DataSynced
		{
			get { return dataSynced; }
		}

		/// <summary>
		/// Enumeration starts only after the form is visible, so the wait dialog has a shown owner.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Initialize();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Set before the transfer runs and left true even if the transfer later fails or is
			// cancelled.
			dataSynced = true;
			Synchronize();
		}

		/// <summary>
		/// The designer gives this button DialogResult.Cancel, which closes the dialog; this
		/// handler only frees the enumerated objects.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			dataSynced = false;

			if (localObjects != null)
				localObjects.DisposeObjects();
			if (remoteObjects != null)
				remoteObjects.DisposeObjects();
		}

		private void OnSelectedObjectsChanged(object sender, EventArgs e)
		{
			SetOKState();
		}

		private void SetOKState()
		{
			// OK stays disabled until at least one tree has a selection.
			buttonOK.Enabled = localObjectsTree.AreObjectsSelected() || remoteObjectsTree.AreObjectsSelected();
		}

		/// <summary>
		/// Lists files under the profile media folder and, when it exists, an Attach folder in the
		/// application directory; if listing throws, no media are added. Only extensions MediaUtils
		/// recognises are kept, each with its file size.
		/// </summary>
		private void EnumerateLocalMedia(ref UserObjectsList objectsList)
		{
			List<string> mediaList = null;
			try
			{
				mediaList = new List<string>(Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder, "*.*", SearchOption.AllDirectories));
				if (Directory.Exists(Application.StartupPath + "\\Attach\\"))
				{
					mediaList.AddRange(Directory.GetFiles(
						Application.StartupPath + "\\Attach\\", "*.*", SearchOption.AllDirectories));
				}
			}
			catch
			{
				return;
			}

			foreach (string media in mediaList)
			{
                if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(media)) != MediaType.Unknown)
				   objectsList.Add(media, Common.GetFileSize(media));
				// Checking per file lets the user cancel a long scan.
				waitDialog.CheckStatus();
			}
		}

		/// <summary>
		/// Lists the device card recursively from \SDMMC\ and keeps recognised media types, using
		/// the size the device reports.
		/// </summary>
		private void EnumerateRemoteMedia(ref UserObjectsList objectsList)
		{
			string baseDir = "\\SDMMC\\";
            List<MapSend.Communication.DeviceProtocol.FileInfo> mediaList = CurrentDevice.Device.FindFiles(baseDir, true);

            foreach (MapSend.Communication.DeviceProtocol.FileInfo media in mediaList)
            {
                if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(media.filePath)) != MediaType.Unknown)
                    objectsList.Add(media.filePath, media.fileSize);
                waitDialog.CheckStatus();
            }
		}

		/// <summary>
		/// Adds waypoints, geocaches, routes and tracks in that order, checking for cancel after
		/// each object. A waypoint with any geocache attached is not listed on its own; geocaches
		/// are listed in the second loop.
		/// </summary>
		private void EnumerateUDSObjects(mgnUdsContext srcContext, ref UserObjectsList objectsList)
		{
			using(mgnCUdsWayPointList localWayPoints = srcContext.WayPoint())
			{
				foreach (mgnCUdsWayPoint wp in localWayPoints)
				{
					using (mgnCUdsGeoCacheList gcl = wp.GeoCache())
					{
						// MoveNext returning false means no geocache belongs to this waypoint.
						if (gcl.MoveNext() != true)
							objectsList.Add(wp);
						else
							wp.Dispose(); // нужно дл€ правильной обработки группы
                    }

                    waitDialog.CheckStatus();
				}
			}

			using (mgnCUdsGeoCacheList localGeoCaches = srcContext.GeoCache())
			{
				foreach (mgnCUdsGeoCache gc in localGeoCaches)
				{
					objectsList.Add(gc);
                    waitDialog.CheckStatus();
				}
			}

			using (mgnCUdsRouteList localRoutes = srcContext.Route())
			{
				foreach (mgnCUdsRoute route in localRoutes)
				{
					objectsList.Add(route);
                    waitDialog.CheckStatus();
				}
			}

			using (mgnCUdsTrackList localTracks = srcContext.Track())
			{
				foreach (mgnCUdsTrack track in localTracks)
				{
					objectsList.Add(track);
                    waitDialog.CheckStatus();
				}
			}
		}

		/// <summary>
		/// Fills only the sides the direction needs; the other list stays null, and later code
		/// treats null as nothing on that side. Each list is sorted after its media files are
		/// appended.
		/// </summary>
		private void EnumerateAllObjects()
		{
			localObjects = null;
			remoteObjects = null;

            if (syncDirection == Direction.Both || syncDirection == Direction.ToTriton)
            {
                localObjects = new UserObjectsList();
                EnumerateUDSObjects(localContext, ref localObjects);
                if (syncMedia)
                    EnumerateLocalMedia(ref localObjects);
                localObjects.Sort();
            }

			if (syncDirection == Direction.Both || syncDirection == Direction.ToVP)
			{
				remoteObjects = new UserObjectsList();
				EnumerateUDSObjects(remoteContext, ref remoteObjects);
				if (syncMedia)
					EnumerateRemoteMedia(ref remoteObjects);
				remoteObjects.Sort();
			}
		}

		/// <summary>
		/// Worker body: errors are stored instead of thrown, and the wait dialog is closed through
		/// Invoke on every path, so ShowDialog in Initialize can return.
		/// </summary>
		private void InitializeThreadHandler()
		{
			lastException = null;
			try
			{
                localContext = null;
				remoteContext = mapsendContext.UnitDataManager.RemoteUds.RemoteUds;
				
				EnumerateAllObjects();
			}
			catch (Exception e)
			{
				lastException = e;
			}
			Invoke(new EmptyDelegate(CloseInitWaitDialog));
		}

		/// <summary>
		/// Runs on the UI thread; closing the dialog ends the modal loop in Initialize.
		/// </summary>
		private void CloseInitWaitDialog()
		{
			waitDialog.CloseDialog();
			waitDialog = null;
		}

		/// <summary>
		/// On error, frees both lists, shows a message unless the user cancelled, and closes the
		/// form. When the combined weight is zero it reports that there is nothing to synchronize
		/// and closes; for example, a local weight of 0 with no remote list gives 0. Otherwise it
		/// loads each non-null list into its tree and refreshes the OK state.
		/// </summary>
		private void InitFinished(Exception e)
		{
			if (e != null)
			{
				if (localObjects != null)
					localObjects.DisposeObjects();
				if (remoteObjects != null)
					remoteObjects.DisposeObjects();

                if (!(e is WaitDialog.CancelException))
                    MessageBoxEx.Show(this, Resources.stringUDSErrUnhandledEx, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
				Close();
				return;
			}

			int localCount = 0;
			int remoteCount = 0;
			if (localObjects != null)
				localCount = localObjects.TotalWeight;
			if (remoteObjects != null)
				remoteCount = remoteObjects.TotalWeight;

			if (localCount + remoteCount == 0)
			{
				if (localObjects != null)
					localObjects.DisposeObjects();
				if (remoteObjects != null)
					remoteObjects.DisposeObjects();

				MessageBoxEx.Show(this, Resources.stringSyncNoObjects, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				Close();
				return;
			}
			
			if (remoteObjectsTree != null && remoteObjects != null)
                remoteObjectsTree.SetData(remoteObjects);
			if (localObjectsTree != null && localObjects != null)
                localObjectsTree.SetData(localObjects);

			SetOKState();
		}

		/// <summary>
		/// Decides whether media take part, starts the enumeration worker, blocks in the modal wait
		/// dialog, then finishes on the UI thread with whatever exception the worker stored.
		/// </summary>
		private void Initialize()
		{
			syncMedia = CurrentDevice.CanTransferMedia;
			if (syncMedia)
			{
				ulong freeBytesAvailableToCaller;
				ulong totalNumberOfBytes;
				ulong totalNumberOfFreeBytes;
				CurrentDevice.Device.GetDiskFreeSpace(Communication.DeviceProtocol.SpecialFolder.Multimedia, out freeBytesAvailableToCaller, out totalNumberOfBytes, out totalNumberOfFreeBytes);

				// disable media sync
				if (totalNumberOfBytes == 0)
					syncMedia = false;
			}

			waitDialog = new WaitDialog();
			waitDialog.Title = Resources.stringUpdateInitializing;
            waitDialog.ProgressType = eProgressItemType.Marquee;
            waitDialog.LabelText = null;

			Thread t = new Thread(InitializeThreadHandler);
			t.Start();
			// The worker closes the dialog on the UI thread, which runs only once the modal loop
			// below is pumping messages.
			if (waitDialog != null && !waitDialog.IsDisposed)
				waitDialog.ShowDialog(this);
			InitFinished(lastException);
		}

		/// <summary>
		/// Lets every object through to synchronization.
		/// </summary>
		private bool OnBeforeSync(mgnUdsObjectBaseRoot obj, mgnNetSyncDirection direction)
		{
			return true;
		}

		/// <summary>
		/// Returns false when CheckStatus throws, as on a cancel request, and true otherwise.
		/// </summary>
		private bool OnRecordComplete(mgnUdsObjectBaseRoot obj, mgnNetSyncDirection direction, uint syncRecords, uint allRecords)
		{
			try
			{
				waitDialog.CheckStatus();
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs on the sync worker. Invokes the resolution dialog on the UI thread, passing the
		/// pair as desktop then device for syncFromServer and swapped for syncToServer, then waits
		/// until the answer is no longer the cancel sentinel. For syncToServer the two replace
		/// answers are swapped back; for example, replaceFromServer from the dialog is returned as
		/// replaceToServer.
		/// </summary>
		private mgnNetConflictResolution OnSyncConflict(mgnNetSyncDirection direction, mgnUdsObjectBaseRoot desktop, mgnUdsObjectBaseRoot device)
		{
			syncConflictResolveResult = mgnNetConflictResolution.cancel;
			
			if (direction == mgnNetSyncDirection.syncFromServer)
				this.Invoke(new SyncConflictResolveDelegate(SyncConflictResolve), new object[] { desktop, device });
			else if (direction == mgnNetSyncDirection.syncToServer)
				this.Invoke(new SyncConflictResolveDelegate(SyncConflictResolve), new object[] { device, desktop });
			else
				throw new Exception("Incorrect direction in conflict");
			
			while (syncConflictResolveResult == mgnNetConflictResolution.cancel)
				Thread.Sleep(100);

			if (direction == mgnNetSyncDirection.syncToServer)
			{
				if (syncConflictResolveResult == mgnNetConflictResolution.replaceFromServer)
					syncConflictResolveResult = mgnNetConflictResolution.replaceToServer;
				else if (syncConflictResolveResult == mgnNetConflictResolution.replaceToServer)
					syncConflictResolveResult = mgnNetConflictResolution.replaceFromServer;

			}
			
			return syncConflictResolveResult;
		}
		
		/// <summary>
		/// Runs on the UI thread through Invoke; the dialog's answer is what releases the waiting
		/// worker.
		/// </summary>
		private void SyncConflictResolve(mgnUdsObjectBaseRoot desktop, mgnUdsObjectBaseRoot device)
		{
			SyncConflictResolveForm resolveDlg = new SyncConflictResolveForm();
			syncConflictResolveResult = resolveDlg.ResolveConflict(this, desktop, device);
		}

		/// <summary>
		/// Notification handler for the local context. A name clash (preNamedObjectUpdate) is
		/// skipped if SkipAll was chosen; otherwise the user is asked on the UI thread while this
		/// thread waits for the answer. On preAddRecord, a geocache whose waypoint is null or has
		/// OID 0 is skipped; everything else is handled.
		/// </summary>
		private mgnHandlerResponse UDSNotifyLocal(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
		{
			if (nc == mgnUdsNotification.preNamedObjectUpdate)
			{
				if (forceSkipForConflicts)
					return mgnHandlerResponse.skipObject;
				
				conflictResolveResult = mgnHandlerResponse.notHandled;
				this.Invoke(new ConflictResolveDelegate(UDSNotifySync), new object[] { source, false });

				while (conflictResolveResult == mgnHandlerResponse.notHandled)
					Thread.Sleep(100);

				return conflictResolveResult;
			}

			// в VP геокэши не пишем без waypoints
			if (nc == mgnUdsNotification.preAddRecord)
			{
				mgnCUdsGeoCache gc = source as mgnCUdsGeoCache;
				if (gc != null)
				{
					if (gc.WayPoint.IsNull())
						return mgnHandlerResponse.skipObject;
					if (gc.WayPoint.GetOID() == 0)
						return mgnHandlerResponse.skipObject;
				}
			}

			return mgnHandlerResponse.handled;
		}

		/// <summary>
		/// Same rules as UDSNotifyLocal for the device context, and it also edits waypoints before
		/// they are added: symbol names the device does not support become "Crossed Square", and
		/// names that contain coordinates have them removed.
		/// </summary>
		private mgnHandlerResponse UDSNotifyRemote(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
		{			
			if (nc == mgnUdsNotification.preNamedObjectUpdate)
			{
				if (forceSkipForConflicts)
					return mgnHandlerResponse.skipObject;
				
				conflictResolveResult = mgnHandlerResponse.notHandled;
				this.Invoke(new ConflictResolveDelegate(UDSNotifySync), new object[] { source, true });

				while (conflictResolveResult == mgnHandlerResponse.notHandled)
					Thread.Sleep(100);

				return conflictResolveResult;
			}

			// в VP геокэши не пишем без waypoints
			if (nc == mgnUdsNotification.preAddRecord)
			{
				mgnCUdsGeoCache gc = source as mgnCUdsGeoCache;
				if (gc != null)
				{
					if (gc.WayPoint.IsNull())
						return mgnHandlerResponse.skipObject;
					if (gc.WayPoint.GetOID() == 0)
						return mgnHandlerResponse.skipObject;
				}

                // заоданное значение имени символа
                mgnCUdsWayPoint wp = source as mgnCUdsWayPoint;
                if (wp != null)
                {
                    // A null symbol name is treated as empty, and the name is lower-cased before
                    // the support check.
                    string iconName = wp.SymbolName.IsNull() ? "" : (string)wp.SymbolName;
                    if (!IconsTypes.IsIconSupportedInTriton(iconName.ToLower()))
                        wp.SymbolName = (mgnUdsField<string>)"Crossed Square";

                    if (UDSAccess.ContainsCoords((string)wp.Name))
                        wp.Name = (mgnUdsField<string>)UDSAccess.GetWaypointNameWithoutCoords((string)wp.Name);
                }
			}

			return mgnHandlerResponse.handled;
		}

		/// <summary>
		/// Runs on the UI thread. Builds ConflictResolveSimple for the side being written and maps
		/// its answer: Cancel to cancel, Skip to skipObject, SkipAll to skipObject plus the sticky
		/// skip flag, and Rename or anything else to handled. Every branch stores a value other
		/// than notHandled, which releases the waiting worker.
		/// </summary>
		private void UDSNotifySync(mgnUdsObjectBaseRoot source, bool remote)
		{
			ConflictResolveSimple conflict = null;
			if (remote)
				conflict = new ConflictResolveSimple(mapsendContext.UserObjectsManager, remoteContext, ConflictResolveSimple.ConflictSource.SyncToRemote);
			else
                conflict = new ConflictResolveSimple(mapsendContext.UserObjectsManager, localContext, ConflictResolveSimple.ConflictSource.SyncToLocal);

			switch (conflict.ResolveConflict(source))
			{
				case ConflictResolveSimple.ResolveResult.Cancel:
					conflictResolveResult = mgnHandlerResponse.cancel;
					break;
				case ConflictResolveSimple.ResolveResult.Skip:
					conflictResolveResult = mgnHandlerResponse.skipObject;
					break;
				case ConflictResolveSimple.ResolveResult.SkipAll:
					forceSkipForConflicts = true;
					conflictResolveResult = mgnHandlerResponse.skipObject;
					break;
				case ConflictResolveSimple.ResolveResult.Rename:
				default:
					conflictResolveResult = mgnHandlerResponse.handled;
					break;
			}
		}

		/// <summary>
		/// Runs on the UI thread through Invoke. The percentage uses the completed weight plus one
		/// over the total weight with integer division: 40 of 200 gives 100 * 41 / 200 = 20. The
		/// device progress value is set only while a wait dialog is open.
		/// </summary>
		private void UpdateProgress()
		{
            int totalProgress = 100 * (completeObjectsWeight + 1) / allObjectsWeight;
			string txt = string.Format(Resources.stringUDSTransferProgress, completeObjectsCount.ToString(), allObjectsCount.ToString());
			if (waitDialog != null)
			{
				waitDialog.ProgressValue = totalProgress;
				waitDialog.LabelText = txt;

				if (CurrentDevice.Device != null)
					CurrentDevice.Device.ProgressValue = (uint)totalProgress;
			}
        }

		/// <summary>
		/// Accepts only one-way directions, throwing for Both; the object is wrapped in a
		/// UserObjectHolder to read its type, and the holder is disposed before returning.
		/// </summary>
		private void CopyUDSObject(mgnCUdsNetSynchronization udsSync, mgnUdsObjectBaseRoot obj, Direction dir)
		{
            if (dir == Direction.Both)
                throw new Exception();

			UserObjectHolder uoh = new UserObjectHolder(obj);
			switch (uoh.Type)
			{
				case MapEngine.UserDataType.Waypoint:

					break;
				case MapEngine.UserDataType.Route:

					break;
				case MapEngine.UserDataType.Track:

					break;
			}
			uoh.Dispose();
		}

		/// <summary>
		/// Walks the selected lists, handling only entries that carry a UDS object: local entries
		/// go with ToTriton, remote entries with ToVP. After each entry it adds the weight and
		/// count and refreshes progress on the UI thread.
		/// </summary>
		private void SyncUDSObjects(mgnCUdsNetSynchronization udsSync)
		{
			if (localObjectsToSync != null)
			{
				foreach (UserObjectsList.UserObjectInfo objInfo in localObjectsToSync.Items)
				{
					if (objInfo.udsObject != null)
					{
						CopyUDSObject(udsSync, objInfo.udsObject, Direction.ToTriton);
						completeObjectsWeight += objInfo.Weight;
						completeObjectsCount++;
						Invoke(new EmptyDelegate(UpdateProgress));
					}
				}
			}

			if (remoteObjectsToSync != null)
			{
				foreach (UserObjectsList.UserObjectInfo objInfo in remoteObjectsToSync.Items)
				{
					if (objInfo.udsObject != null)
					{
						CopyUDSObject(udsSync, objInfo.udsObject, Direction.ToVP);
						completeObjectsWeight += objInfo.Weight;
						completeObjectsCount++;
						Invoke(new EmptyDelegate(UpdateProgress));
					}
				}
			}
		}
		
		/// <summary>
		/// The target path is the device folder for the media type plus the file name. The copy is
		/// skipped when the device file is at least as new as the PC file; if reading either time
		/// throws, the error is ignored and the file is copied. After copying, the device file is
		/// stamped with pcLastContent, so when both times were read the next run sees equal times
		/// and skips the file.
		/// </summary>
		private void CopyMediaToDevice(MediaObject media)
		{
            string remoteFolder = MediaUtils.GetRemoteMediaFolder(media.Type);
			string remoteFile = remoteFolder + Path.GetFileName(media.fileName);

            CurrentDevice.Device.CreateDirectory(remoteFolder);

            DateTime pcLastContent = DateTime.MinValue;
            DateTime deviceLastContent = DateTime.MinValue;

            try
            {
                CurrentDevice.Device.GetFileTime(remoteFile, ref deviceLastContent);
                pcLastContent = MapEngine.FileOperationWrapper.GetLastWriteTime(media.fileName);
                if (deviceLastContent >= pcLastContent)
                    return;
            }
            catch
            {
            }

			CurrentDevice.Device.CopyFileToDevice(media.fileName, remoteFile);
            CurrentDevice.Device.SetFileTime(remoteFile, pcLastContent);
		}
		
		/// <summary>
		/// Mirror of CopyMediaToDevice: the file is copied into the local folder for its media type
		/// unless the PC copy is at least as new, and the PC file then takes the device time so a
		/// later comparison sees it as current.
		/// </summary>
		private void CopyMediaToPC(MediaObject media)
		{
            string localFolder = MediaUtils.GetLocalMediaFolder(media.Type);

			if (!Directory.Exists(localFolder))
				Directory.CreateDirectory(localFolder);

            string localFile = localFolder + Path.GetFileName(media.fileName);

            DateTime pcLastContent = DateTime.MinValue;
            DateTime deviceLastContent = DateTime.MinValue;

            try
            {
                CurrentDevice.Device.GetFileTime(media.fileName, ref deviceLastContent);
                pcLastContent = MapEngine.FileOperationWrapper.GetLastWriteTime(localFile);
                if (pcLastContent >= deviceLastContent)
                    return;
            }
            catch
            {
            }
			
            CurrentDevice.Device.CopyFileToPC(media.fileName, localFile);
            if (File.Exists(localFile))
                MapEngine.FileOperationWrapper.SetLastWriteTime(localFile, deviceLastContent);
		}

		/// <summary>
		/// Copies the selected media entries, PC to device and device to PC, checking for cancel
		/// between files so a cancel stops the transfer part-way.
		/// </summary>
		private void SyncMedia()
		{
            if (localObjectsToSync != null)
            {
                foreach (UserObjectsList.UserObjectInfo objInfo in localObjectsToSync.Items)
                {
                    if (objInfo.mediaObject != null)
                    {
                        CopyMediaToDevice(objInfo.mediaObject);
                        completeObjectsWeight += objInfo.Weight;
                        completeObjectsCount++;
                        waitDialog.CheckStatus();
                        Invoke(new EmptyDelegate(UpdateProgress));
                    }
                }
            }

            if (remoteObjectsToSync != null)
            {
                foreach (UserObjectsList.UserObjectInfo objInfo in remoteObjectsToSync.Items)
                {
                    if (objInfo.mediaObject != null)
                    {
                        CopyMediaToPC(objInfo.mediaObject);
                        completeObjectsWeight += objInfo.Weight;
                        completeObjectsCount++;
                        waitDialog.CheckStatus();
                        Invoke(new EmptyDelegate(UpdateProgress));
                    }
                }
            }
		}

		/// <summary>
		/// Worker body for OK. Totals are computed first so UpdateProgress has its denominators. It
		/// hooks the engine and context events, starts the session, copies objects and then media,
		/// and completes with true. On any exception it completes with false, ignores errors from
		/// that call and keeps the first exception.
		/// </summary>
		private void SynchronizeThreadHandler()
		{
			Exception exception = null;

			allObjectsWeight = 0;
			allObjectsCount = 0;
			completeObjectsWeight = 0;
			completeObjectsCount = 0;
			if (remoteObjectsToSync != null)
			{
                allObjectsWeight += remoteObjectsToSync.TotalWeight;
				allObjectsCount += remoteObjectsToSync.Items.Count;
			}
			if (localObjectsToSync != null)
			{
                allObjectsWeight += localObjectsToSync.TotalWeight;
				allObjectsCount += localObjectsToSync.Items.Count;
			}
			
			mgnCUdsNetSynchronization netSyncContext = new mgnCUdsNetSynchronization();

			netSyncContext.BeforeSync += new mgnCUdsNetSynchronization.mgnBeforeSyncObject(OnBeforeSync);
			netSyncContext.OnRecordComplete += new mgnCUdsNetSynchronization.mgnProgressHandler(OnRecordComplete);
			netSyncContext.OnConflict += new mgnCUdsNetSynchronization.mgnSyncOnConflictHandler(OnSyncConflict);
							
			localContext.OnNotify += new mgnUdsContextBase.UDSNotificationHandler(UDSNotifyLocal);
			remoteContext.OnNotify += new mgnUdsContextBase.UDSNotificationHandler(UDSNotifyRemote);

			try
			{
				netSyncContext.Start(localContext, remoteContext);

                // Only the two-way mode runs a syncFromServer pass with UdsSynchDelete before
                // anything is copied.
                if (syncDirection == Direction.Both)
                    netSyncContext.Synchronize(mgnNetSyncDirection.syncFromServer, mgnCUdsNetSynchronization.UdsSynchDelete);

                SyncUDSObjects(netSyncContext);

				if (syncMedia)
				{
					SyncMedia();

                    // Multimedia pass mode by direction: ToTriton uses syncFromServer, ToVP uses
                    // syncToServer, and Both uses syncSlow.
                    if (syncDirection == Direction.ToTriton)
                        netSyncContext.Synchronize(mgnNetSyncDirection.syncFromServer, mgnCUdsNetSynchronization.UdsSynchMultimedia);
                    else if (syncDirection == Direction.ToVP)
                        netSyncContext.Synchronize(mgnNetSyncDirection.syncToServer, mgnCUdsNetSynchronization.UdsSynchMultimedia);
                    else
                        netSyncContext.Synchronize(mgnNetSyncDirection.syncSlow, mgnCUdsNetSynchronization.UdsSynchMultimedia);
				}

				netSyncContext.Complete(true);
			}
			catch (Exception e)
			{
				try
				{
					netSyncContext.Complete(false);
				}
				catch
				{

				}
				exception = e;
			}

			// Handlers are removed on both the success and the failure path, so later
			// notifications on these contexts no longer reach this form.
			netSyncContext.BeforeSync -= new mgnCUdsNetSynchronization.mgnBeforeSyncObject(OnBeforeSync);
			netSyncContext.OnRecordComplete -= new mgnCUdsNetSynchronization.mgnProgressHandler(OnRecordComplete);
			netSyncContext.OnConflict -= new mgnCUdsNetSynchronization.mgnSyncOnConflictHandler(OnSyncConflict);

			localContext.OnNotify -= new mgnUdsContextBase.UDSNotificationHandler(UDSNotifyLocal);
			remoteContext.OnNotify -= new mgnUdsContextBase.UDSNotificationHandler(UDSNotifyRemote);

			Invoke(new ThreadFinishedDelegate(SyncFinished), new object[] { exception });
		}

		/// <summary>
		/// Runs on the UI thread. Resets device progress and closes the wait dialog, which lets
		/// ShowDialog in Synchronize return. It then frees both lists and signals a full user-data
		/// update. Cancel and UDS status -65573 end silently; statuses -65579 and -65594, and a
		/// device write error with code 112, get their own messages, and any other error shows the
		/// generic text with the exception message. The form closes in every case.
		/// </summary>
		private void SyncFinished(Exception e)
		{
			if (CurrentDevice.Device != null)
				CurrentDevice.Device.ProgressValue = 0;

			waitDialog.CloseDialog();
			waitDialog = null;
	
			if (localObjects != null)
				localObjects.DisposeObjects();
			if (remoteObjects != null)
				remoteObjects.DisposeObjects();

			mapsendContext.UpdateUserDataDisplayContainer(true);
			mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

			if (e != null)
			{
				bool skip = false;
				if (e is WaitDialog.CancelException)
					skip = true;

				mgnUdsException udsException = e as mgnUdsException;
				if (udsException != null && udsException.GetStatus() == -65573)
					skip = true;

                MapSend.Communication.DeviceProtocol.DeviceException devException = e as MapSend.Communication.DeviceProtocol.DeviceException;

				if (!skip)
				{
                    if (udsException != null && udsException.GetStatus() == -65579)
                    {
                        MessageBoxEx.Show(this, Resources.stringUDSSyncStatusLimitReached, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (udsException != null && udsException.GetStatus() == -65594)
                    {
                        MessageBoxEx.Show(this, Resources.stringUDSSyncStatusNoFreeSpace, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (devException != null && devException.Result == MapSend.Communication.DeviceProtocol.CopyResult.CR_UNIT_FILE_WRITE_ERR && devException.ErrorCode == 112)
                    {
						MessageBoxEx.Show(this, Resources.stringUDSSyncStatusNoFreeSpace, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBoxEx.Show(this, Resources.stringUDSErrUnhandledEx + "\n\n" + e.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
                if (syncDirection == Direction.Both)
    				MessageBoxEx.Show(this, Resources.stringUDSSyncFinished, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBoxEx.Show(this, Resources.stringUDSTransferFinished, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
			Close();
		}

		/// <summary>
		/// Runs on the UI thread from OK. Snapshots the tree selections, prepares a standard
		/// progress dialog titled for synchronize or transfer, starts the worker and blocks in
		/// ShowDialog until SyncFinished closes it.
		/// </summary>
		private void Synchronize()
		{
			if (localObjectsTree != null)
				localObjectsToSync = localObjectsTree.GetSelectedObjects();
			else
				localObjectsToSync = null;

			if (remoteObjectsTree != null)
				remoteObjectsToSync = remoteObjectsTree.GetSelectedObjects();
			else
				remoteObjectsToSync = null;

			waitDialog = new WaitDialog();
            waitDialog.LabelText = null;
            waitDialog.ProgressType = eProgressItemType.Standard;
            if (syncDirection == Direction.Both)
                waitDialog.Title = Resources.stringSyncSync;
            else
                waitDialog.Title = Resources.stringSyncTransfer;
		
			Thread t = new Thread(SynchronizeThreadHandler);
			t.Start();
			waitDialog.ShowDialog(this);
		}
	}
}
