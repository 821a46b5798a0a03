/*
 * Imports user data files in a modal dialog, either into a device's UDS database through RemoteUDS
 * or into the local UserObjectsManager, counting objects as they arrive. Each constructor builds
 * the file list, lays out the count labels and calls ShowDialog, so construction blocks until the
 * form closes. When the form is shown, a background thread imports the files. Per-object
 * notifications update the static counters and Invoke a label refresh, and OnLoadFinished reports
 * the outcome on the UI thread and then closes. Callers read the totals afterwards through
 * ImportedObjectsCount.
 */
namespace MapSend.MyGPS
{
	using System;
	using System.Threading;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using MapSend.Utils;
	using MapSend.Communication;

	using DevComponents.DotNetBar;

	using mgnUds;

	using UserObjectsBase;

	using ImportExportUI;

	public class UDSUploadFile : DevComponents.DotNetBar.Office2007Form
	{
		/// <summary>
		/// Per-type tallies filled by the CalculateObjectCount overloads and read back through
		/// ImportedObjectsCount after the dialog closes.
		/// </summary>
		public class ObjectsCount
		{
			public int waypoints = 0;
			public int geocaches = 0;
			public int routes = 0;
			public int tracks = 0;
			public int POIs = 0;
			public int TotalCount
			{
				get { return waypoints + geocaches + routes + tracks + POIs; }
			}
		};
		/// <summary>
		/// Picks the import routine in LoadDataHandler; the device path imports every file through
		/// ImportGpx whatever this value is.
		/// </summary>
		public enum FormatType
		{
			GpxFormat = 0,
			GsFormat,
			CALDARELFormat,
			GPXSpeedTrapsFormat,
			GPXPOIFormat,
			KMLFormat,
			LOCFormat
		};
		public class UserDataInfo
		{
			string fileName;
			public FormatType format;
			/// <summary>
			/// Leaves format at its default, GpxFormat, the first enum member.
			/// </summary>
			public UserDataInfo(string fileName)
			{
				this.fileName = fileName;
			}
			public UserDataInfo(string fileName, FormatType format)
			{
				this.fileName = fileName;
				this.format = format;
			}
			public string FileName
			{
				get { return fileName; }
			}
		};
		private List<UserDataInfo> userDataInfos;
		private MapSendContext context;
		private RemoteUDS remoteUDS;
		/// <summary>
		/// When true, the device path re-initialises the device database before importing, and a
		/// successful run ends with the restore message.
		/// </summary>
		private bool clearDB;

		private bool isError = false;
		private string errorText;
		/// <summary>
		/// Set by the Cancel button or a close attempt. The worker checks it before each file, and
		/// NotifyRemote turns it into a cancel response.
		/// </summary>
		private bool cancelled = false;
		/// <summary>
		/// Set by OnLoadFinished; until then OnClosing refuses to close the form.
		/// </summary>
		private bool finished = false;

		private delegate void ShowObjectsCountDelegate();
		private delegate void UpdateProgressDelegate(double progress);
		/// <summary>
		/// Static so callers can still read the counts after the constructor returns. Each
		/// constructor replaces it, so only the latest import's counts remain.
		/// </summary>
		static private ObjectsCount objectsCount;

		/// <summary>
		/// Label captions captured at construction. ShowObjectsCount appends the current count to
		/// these, so repeated refreshes never pile numbers onto the text.
		/// </summary>
		private string textWaypoints;
		private string textGeocaches;
		private string textRoutes;
		private string textTracks;
		private string textPOIs;

		/// <summary>
		/// Object types to import on the local GPX path; the device path does not read them.
		/// </summary>
		private bool loadWaypoints;
		private bool loadGeocaches;
		private bool loadRoutes;
		private bool loadTracks;

		/// <summary>
		/// Device-path constructor for a single file. The load flags stay false because
		/// LoadDataHandlerTriton does not use them.
		/// </summary>
		public UDSUploadFile(RemoteUDS remoteUDS, string fileName, bool clearDB, Form parent)
		{
			InitializeComponent();

			this.remoteUDS = remoteUDS;

			userDataInfos = new List<UserDataInfo>();
			userDataInfos.Add(new UserDataInfo(fileName));

			this.clearDB = clearDB;

			textWaypoints = labelWaypoints.Text;
			textGeocaches = labelGeocaches.Text;
			textRoutes = labelRoutes.Text;
			textTracks = labelTracks.Text;
			textPOIs = labelMyPOIs.Text;
			
			objectsCount = new ObjectsCount();

			progressBarX1.Value = 0;
			progressBarX1.ProgressType = eProgressItemType.Marquee;

			labelWaypoints.Visible = true;
			labelGeocaches.Visible = true;
			labelRoutes.Visible = true;
			labelTracks.Visible = true;
			labelMyPOIs.Visible = false;

			// Hides the POI row: the form shrinks by the vertical gap between the POI and tracks
			// labels, and Cancel moves up by the same amount.
			int deltaHeight = labelMyPOIs.Top - labelTracks.Top;
			Size = new Size(Size.Width, Size.Height - deltaHeight);
			buttonCancel.Top -= deltaHeight;

			// Sets the device progress value to 50 during the import; OnLoadFinished resets it to
			// 0.
			if (Communication.CurrentDevice.Device != null)
				Communication.CurrentDevice.Device.ProgressValue = 50;

			// Blocks here until the dialog closes; the import itself starts from the Shown event.
			ShowDialog(parent);
		}

		public UDSUploadFile(MapSendContext context, List<UserDataInfo> userDataInfos, Form parent, List<ExportWizard.ObjectsTypes> mgnTypes)
		{
			InitializeComponent();

			this.context = context;
			this.userDataInfos = userDataInfos;
			// A null type list means every object type is imported.
			if (mgnTypes != null)
			{
				loadWaypoints = mgnTypes.Contains(ExportWizard.ObjectsTypes.WaypointType);
				loadGeocaches = mgnTypes.Contains(ExportWizard.ObjectsTypes.GeocacheType);
				loadRoutes = mgnTypes.Contains(ExportWizard.ObjectsTypes.RouteType);
				loadTracks = mgnTypes.Contains(ExportWizard.ObjectsTypes.TrackType);
			}
			else
			{
				loadWaypoints = true;
				loadGeocaches = true;
				loadRoutes = true;
				loadTracks = true;
			}
			progressBarX1.Value = 0;

			textWaypoints = labelWaypoints.Text;
			textGeocaches = labelGeocaches.Text;
			textRoutes = labelRoutes.Text;
			textTracks = labelTracks.Text;
			textPOIs = labelMyPOIs.Text;
			
			objectsCount = new ObjectsCount();

			progressBarX1.ProgressType = eProgressItemType.Marquee;

			// Layout depends on the device type. eXplorist and Triton show the four object rows;
			// MiniULC shows only the POI row, moved up to the waypoint row's place; any other type
			// keeps the designer layout.
			switch (UserProfile.CurrentProfile.GPSType)
			{
			case UserProfile.GPSType.eXplorist:
			case UserProfile.GPSType.Triton:
				labelWaypoints.Visible = true;
				labelGeocaches.Visible = true;
				labelRoutes.Visible = true;
				labelTracks.Visible = true;
				labelMyPOIs.Visible = false;

				int deltaHeight = labelMyPOIs.Top - labelTracks.Top;
				Size = new Size(Size.Width, Size.Height - deltaHeight);
				buttonCancel.Top -= deltaHeight;
				break;
			case UserProfile.GPSType.MiniULC:
				labelWaypoints.Visible = false;
				labelGeocaches.Visible = false;
				labelRoutes.Visible = false;
				labelTracks.Visible = false;
				labelMyPOIs.Visible = true;

				int deltaHeightMiniULC = labelMyPOIs.Top - labelWaypoints.Top;
				Size = new Size(Size.Width, Size.Height - deltaHeightMiniULC);
				labelMyPOIs.Top -= deltaHeightMiniULC;
				buttonCancel.Top -= deltaHeightMiniULC;
				break;
			}


			ShowDialog(parent);
		}

		private void LoadDataHandlerTriton()
		{
			foreach (UserDataInfo userDataInf in userDataInfos)
			{
				if (cancelled) // Если операция прервана пользователем
					break;

				try
				{
					// This runs inside the loop, so with several files the database is
					// re-initialised before each one. The user-file object type is disabled after
					// the clear.
					if (clearDB)
					{
						remoteUDS.Init(true, CurrentDevice.Device.RAPI);
						remoteUDS.RemoteUds.ClearEnabledTypes();
						remoteUDS.RemoteUds.DisableObjectType(mgnUdsObjectTypes.mgnUdsObjectType_UserFile);
					}

					// Attached per file and removed in finally. Removing it with a new delegate
					// works because delegates with the same target and method compare equal.
					remoteUDS.RemoteUds.OnNotify += new mgnUdsContextBase.UDSNotificationHandler(NotifyRemote);
					remoteUDS.RemoteUds.ImportGpx(userDataInf.FileName, 0);
				}
				catch (DeviceProtocol.DeviceException ex)
				{
					// Досрочное return делать нельзя т.к. финальную операцию делать необходимо.
					this.isError = true;
					// The loop carries on to the next file, and the last stored message is the one
					// OnLoadFinished shows.
					this.errorText = ex.Message;
				}
				catch (mgnUdsException ex)
				{
					// The memory case stores its own message. The interrupted case flags an error
					// but keeps any earlier errorText, so with no earlier text no box appears.
					// Status 0 is ignored, and any other status gets the generic text.
					int nStatus = ex.GetStatus();
					if (-65579 == nStatus)
					{
						// недостаточно памяти на устройстве
						isError = true;
						errorText = Properties.Resources.stringUDSSyncStatusLimitReached;
						continue;
					}
					else
					{
						if (-65573 == nStatus)
						{
							// если операция была прервана по какой-либо причине
							isError = true;
							continue;
						}
						else
						{
							// всего остального, что указывает на ошибки в работе этого UDS API модуля
							if (0 == nStatus)
								continue;

							isError = true;
							errorText = Properties.Resources.stringUDSErrUnhandledEx;
						}
					}
				}
				catch
				{
					// неизвестная ошибка
					isError = true;
					errorText = Properties.Resources.stringUDSErrUnhandledEx;
				}
				finally
				{
					// Detaches even after a failure, so the next file's attach does not add a
					// second handler.
					if (remoteUDS != null && remoteUDS.RemoteUds != null)
						remoteUDS.RemoteUds.OnNotify -= new mgnUdsContextBase.UDSNotificationHandler(NotifyRemote);
				}
			}
			// Reached after all files or after a cancel; the dialog is always finished through
			// OnLoadFinished.
			OnLoadFinished(this, EventArgs.Empty);
		}

		/// <summary>
		/// Called for each import notification. Returning the cancel response is how a user cancel
		/// reaches an ImportGpx call that is already running.
		/// </summary>
		private mgnHandlerResponse NotifyRemote(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
		{
			if (cancelled)
				return mgnHandlerResponse.mgnUdsRespCancelOperation;
			if (nc == mgnUdsNotification.mgnUdsNotification_Error)
				return mgnHandlerResponse.mgnUdsRespStopOperation;
			else if (nc == mgnUdsNotification.mgnUdsNotification_Finished)
			{
				// Поскольку tblAttribute.Waypoint FK на tblEntity.EntityID, то WP
				// указывающий на несуществующую сущность нельзя сохранить в БД
				// (операция Save выбросит исключение)
				// Поэтому, представляем тот случай, когда какой-то файл
				// будет содержать WP без coords
				if (source is mgnCUdsGeoCache)
				{
					// A geocache whose waypoint is missing or has OID 0 is answered with Continue
					// and is not counted.
					mgnCUdsWayPoint gcCUdsWp = ((mgnCUdsGeoCache)source).WayPoint;
					if (gcCUdsWp.IsNull() || gcCUdsWp.GetOID() == 0)
						return mgnHandlerResponse.mgnUdsRespContinue;
				}
				if (source is mgnCUdsWayPoint)
				{
					mgnCUdsWayPoint mgnCUdsWP = (mgnCUdsWayPoint)source;

					// A null symbol name is checked as an empty string.
					string symbolName = mgnCUdsWP.SymbolName.IsNull() ? "" : (string)mgnCUdsWP.SymbolName;
					if (!IconsTypes.IsIconSupportedInTriton(symbolName.ToLower()))
						mgnCUdsWP.SymbolName = "Crossed Square";

					// Waypoint names carrying embedded coordinates have them removed.
					if (UDSAccessOld.ContainsCoords(mgnCUdsWP.Name))
						mgnCUdsWP.Name = UDSAccessOld.GetWaypointNameWithoutCoords(mgnCUdsWP.Name);
				}
				CalculateObjectCount(source);
				// Invoke blocks this thread until the UI thread has updated the labels.
				Invoke(new ShowObjectsCountDelegate(ShowObjectsCount));
			}
			return mgnHandlerResponse.mgnUdsRespOK;
		}

		private void CalculateObjectCount(mgnUdsObjectBaseRoot source)
		{
			if (source is mgnCUdsWayPoint)
			{
				// A waypoint linked to at least one geocache counts as a geocache, otherwise as a
				// waypoint. Only the first MoveNext is needed before the list is disposed.
				mgnCUdsGeoCacheList geoCacheList = ((mgnCUdsWayPoint)source).GeoCache();
				if (geoCacheList.MoveNext())
					objectsCount.geocaches++;
				else
					objectsCount.waypoints++;
				geoCacheList.Dispose();
			}
			if (source is mgnCUdsRoute)
			{
				objectsCount.routes++;
			}
			if (source is mgnCUdsTrack)
			{
				objectsCount.tracks++;
			}
		}

		private void LoadDataHandler()
		{
			foreach (UserDataInfo userDataInf in userDataInfos)
			{
				if (cancelled) // Если операция прервана пользователем
					break;

				try
				{
					// Attached and detached per file, as on the device path.
					context.UserObjectsManager.OnNotify += new UserObjectsManager.NotificationHandler(NotifyLocal);
					// The GS and LOC imports ignore the type flags; the KML import honours only
					// the waypoint and route flags.
					switch (userDataInf.format)
					{
					case FormatType.GpxFormat:
						// The flags are passed in the order geocaches, waypoints, tracks, routes.
						context.UserObjectsManager.Import(userDataInf.FileName, ImportDirection.FromGPXFile, false, loadGeocaches, loadWaypoints, loadTracks, loadRoutes);
						break;
					case FormatType.GsFormat:
						ImportExportGS.ImportGS.Import(userDataInf.FileName, context.UserObjectsManager);
						break;
					case FormatType.KMLFormat:
						ImportExportKML.ImportKML.Import(userDataInf.FileName, context.UserObjectsManager, loadWaypoints, loadRoutes);
						break;
					case FormatType.LOCFormat:
						ImportExportLOC.ImportExportLOC.Import(userDataInf.FileName, context.UserObjectsManager);
						break;
					default:
						break;
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					context.UserObjectsManager.OnNotify -= new UserObjectsManager.NotificationHandler(NotifyLocal);
				}
			}
			// An exception from one file ends only that file's import. This path never sets
			// isError, so OnLoadFinished closes without an error box.
			OnLoadFinished(this, EventArgs.Empty);
		}

		private void NotifyLocal(UserObject userObject)
		{
			CalculateObjectCount(userObject, 1);
			Invoke(new ShowObjectsCountDelegate(ShowObjectsCount));
		}

		/// <summary>
		/// The checks are independent ifs rather than else-if, so an object matching several types
		/// adds step to each matching counter.
		/// </summary>
		private void CalculateObjectCount(UserObject userObject, int step)
		{
			if (userObject is UserObjectsBase.Waypoint)
			{
				objectsCount.waypoints += step;
			}
			if (userObject is UserObjectsBase.Geocache)
			{
				objectsCount.geocaches += step;
			}
			if (userObject is UserObjectsBase.Route)
			{
				objectsCount.routes += step;
			}
			if (userObject is UserObjectsBase.Track)
			{
				objectsCount.tracks += step;
			}
		}

		static public ObjectsCount ImportedObjectsCount
		{
			get { return objectsCount; }
		}

		private void OnLoadFinished(object sender, EventArgs e)
		{
			// Called from the worker thread, so it re-enters on the UI thread before touching any
			// controls.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(OnLoadFinished), new object[] { sender, e });
				return;
			}

			progressBarX1.ProgressType = eProgressItemType.Standard;
			// Resets the device progress value that the single-file constructor set to 50.
			if (remoteUDS != null && Communication.CurrentDevice.Device != null)
				Communication.CurrentDevice.Device.ProgressValue = 0;

			ShowObjectsCount();

			// Result out state 
			progressBarX1.Value = 100;
			// Pauses the UI thread for 100 ms with the bar at 100 before any message box appears.
			Thread.Sleep(100);

			buttonCancel.Text = Properties.Resources.stringCommonClose;
			// Must be set before Close so that OnClosing lets the close go through.
			finished = true;
			if (isError)
			{
				// An error with no stored text closes the dialog without a message.
				if (errorText != null)
					MessageBoxEx.Show(this, errorText, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// A success message appears only for a device import with clearDB; other imports
				// simply close.
				if (remoteUDS != null && clearDB)
					MessageBoxEx.Show(this, Properties.Resources.stringUDSRestoreSuccess,
						Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			Close();
		}

		private void ShowObjectsCount()
		{
			// Rebuilt from the captured captions each time, so the text is always caption plus
			// current count.
			labelWaypoints.Text = textWaypoints + objectsCount.waypoints;
			labelGeocaches.Text = textGeocaches + objectsCount.geocaches;
			labelRoutes.Text = textRoutes + objectsCount.routes;
			labelTracks.Text = textTracks + objectsCount.tracks;
			labelMyPOIs.Text = textPOIs + objectsCount.POIs;
		}
		/// <summary>
		/// The button's DialogResult also starts a close, which OnClosing refuses until finished.
		/// StopImport is sent on the local path.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			if (context != null)
				context.UserObjectsManager.StopImport();

			if (finished)
			{
				Close();
				return;
			}
			cancelled = true;
		}
	 
		/// <summary>
		/// Every close before the end becomes a cancel request instead. Once OnLoadFinished sets
		/// finished, the base handling runs.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (context != null)
				context.UserObjectsManager.StopImport();

			if (!finished)
			{
				cancelled = true;
				e.Cancel = true;
			}
			else
				base.OnClosing(e);
		}

		private void UDSUploadFile_Shown(object sender, EventArgs e)
		{
			ShowObjectsCount();
			// The device path is taken whenever a RemoteUDS was supplied, which happens only in
			// the single-file constructor.
			if (remoteUDS != null)
			{
				ThreadStart threadStarter = LoadDataHandlerTriton;
				Thread thread = new Thread(threadStarter);
				thread.Priority = ThreadPriority.BelowNormal;
				// Copies the UI culture so that resource strings read on the worker, such as
				// errorText, come out in the interface language.
				thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
				thread.Start();
			}
			else
			{
				ThreadStart threadStarter = LoadDataHandler;
				Thread thread = new Thread(threadStarter);
				thread.Priority = ThreadPriority.BelowNormal;
				thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
				thread.Start();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
		private DevComponents.DotNetBar.ButtonX buttonCancel;
		private DevComponents.DotNetBar.LabelX labelWaypoints;
		private DevComponents.DotNetBar.LabelX labelGeocaches;
		private DevComponents.DotNetBar.LabelX labelRoutes;
		private DevComponents.DotNetBar.LabelX labelTracks;
		private DevComponents.DotNetBar.LabelX labelMyPOIs;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDSUploadFile));
			this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.labelWaypoints = new DevComponents.DotNetBar.LabelX();
			this.labelGeocaches = new DevComponents.DotNetBar.LabelX();
			this.labelRoutes = new DevComponents.DotNetBar.LabelX();
			this.labelTracks = new DevComponents.DotNetBar.LabelX();
			this.labelMyPOIs = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
			// 
			// progressBarX1
			// 
			resources.ApplyResources(this.progressBarX1, "progressBarX1");
			this.progressBarX1.Name = "progressBarX1";
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelWaypoints
			// 
			resources.ApplyResources(this.labelWaypoints, "labelWaypoints");
			this.labelWaypoints.Name = "labelWaypoints";
			// 
			// labelGeocaches
			// 
			resources.ApplyResources(this.labelGeocaches, "labelGeocaches");
			this.labelGeocaches.Name = "labelGeocaches";
			// 
			// labelRoutes
			// 
			resources.ApplyResources(this.labelRoutes, "labelRoutes");
			this.labelRoutes.Name = "labelRoutes";
			// 
			// labelTracks
			// 
			resources.ApplyResources(this.labelTracks, "labelTracks");
			this.labelTracks.Name = "labelTracks";
			// 
			// labelMyPOIs
			// 
			resources.ApplyResources(this.labelMyPOIs, "labelMyPOIs");
			this.labelMyPOIs.Name = "labelMyPOIs";
			// 
			// UDSUploadFile
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.labelMyPOIs);
			this.Controls.Add(this.labelTracks);
			this.Controls.Add(this.labelRoutes);
			this.Controls.Add(this.labelGeocaches);
			this.Controls.Add(this.labelWaypoints);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.progressBarX1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UDSUploadFile";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.UDSUploadFile_Shown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
