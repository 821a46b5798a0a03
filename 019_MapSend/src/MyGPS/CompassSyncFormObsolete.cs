/*
 * Shows a modal dialog where the user picks objects to transfer between the connected device and
 * local user data, in one direction or both, and then shows transfer progress. The constructor
 * builds two object trees and shows the form. The Shown handler creates the synchronization
 * manager, starts a 50 ms timer and holds a modal wait dialog open until initialization finishes,
 * then fills the trees. Pressing OK hands the selected objects to the manager and shows a second
 * wait dialog while each timer tick polls the manager's status and updates progress. When the sync
 * finishes, the tick closes the wait dialog, reports the result and closes the form. The wait
 * dialog, timer, manager and abort flag are shared by these handlers, and the modal wait dialogs
 * return only when a tick closes them.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.CommonControls;
using MapSend.Utils;
using MapEngine;
using MapSend.Properties;

namespace MapSend.MyGPS
{
	public class CompassSyncFormObsolete : Office2007Form
	{
		/// <summary>
		/// Polls the synchronization manager on the UI thread; every progress update and the move
		/// to finishing happen in its Tick handler.
		/// </summary>
		private Timer timer = new Timer();

		private MapSendContext mapsendContext;

		/// <summary>
		/// Decides which panels are visible, which lists are loaded into the trees, and whether
		/// user data is refreshed after the sync.
		/// </summary>
		private CompassSynchronizationObsolete.Direction syncDirection;

		private ObjectsTreeView localObjectsTree;

		private ObjectsFromGPXTreeView remoteObjectsTree;

		/// <summary>
		/// Set when OK is pressed; the weight is the denominator of the transfer percentage in
		/// ShowCurrentState.
		/// </summary>
		private int allObjectsToSyncCount;

		private int allObjectsToSyncWeight;

		/// <summary>
		/// Created in the Shown handler, so it is null until the form has been shown.
		/// </summary>
		private CompassSynchronizationObsolete syncMan;

		/// <summary>
		/// A new instance is made for the initialization phase and another for the transfer phase;
		/// it is set to null after closing so progress code skips it.
		/// </summary>
		private WaitDialog waitDialog;

		/// <summary>
		/// Latched once the manager reports post-processing, so the final tick shows image-loading
		/// progress instead of transfer progress.
		/// </summary>
		private bool gpxPostProcessing;

		/// <summary>
		/// Set when the wait dialog's status check throws; SetData then closes the form instead of
		/// loading data, and status checks stop.
		/// </summary>
		private bool isAborted;

		private System.ComponentModel.IContainer components;

		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelCompass;

		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelVP;

		private DevComponents.DotNetBar.ButtonX buttonCancel;

		private DevComponents.DotNetBar.ButtonX buttonOK;

		/// <summary>
		/// ShowDialog at the end makes construction block until the form closes, so the trees must
		/// be built and added first, because the Shown handler fills them through SetData.
		/// </summary>
		public CompassSyncFormObsolete(MapSendContext context, CompassSynchronizationObsolete.Direction dir)
		{
			this.mapsendContext = context;
			this.syncDirection = dir;
			this.InitializeComponent();
			this.timer.Interval = 50;
			this.timer.Tick += new EventHandler(this.OnTimerTick);
			// Titles the device panel with the connected model's name; for ToVP, CustomizeView
			// clears this title again.
			this.groupPanelCompass.Text = GPSInfoReader.GetModelName(Communication.CurrentDevice.DeviceGUID);
			this.CustomizeView();
			this.remoteObjectsTree = new ObjectsFromGPXTreeView(this.mapsendContext);
			this.remoteObjectsTree.Dock = DockStyle.Fill;
			this.remoteObjectsTree.SelectedObjectsChanged += new EventHandler(this.OnSelectedObjectsChanged);
			this.groupPanelCompass.Controls.Add(this.remoteObjectsTree);
			this.localObjectsTree = new ObjectsTreeView(this.mapsendContext);
			this.localObjectsTree.Dock = DockStyle.Fill;
			this.localObjectsTree.SelectedObjectsChanged += new EventHandler(this.OnSelectedObjectsChanged);
			this.groupPanelVP.Controls.Add(this.localObjectsTree);
			base.ShowDialog(MainFrame2007.Instance);
		}

		/// <summary>
		/// For a one-way transfer, hides the unused panel and shrinks the form by the horizontal
		/// gap between the two panels. Each button moves left by half that gap: panels at Left 12
		/// and 300 give dist 288, so the width drops by 288 and each button moves 144 left. Both
		/// keeps the designer layout.
		/// </summary>
		private void CustomizeView()
		{
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.Both)
			{
				return;
			}
			int dist = this.groupPanelCompass.Left - this.groupPanelVP.Left;
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.ToCompass)
			{
				this.groupPanelCompass.Visible = false;
				base.Width -= dist;
				this.buttonOK.Left -= dist / 2;
				this.buttonCancel.Left -= dist / 2;
				// One-way layouts clear the remaining panel's caption and use the window title to
				// state the direction.
				this.groupPanelVP.Text = "";
				this.Text = Resources.stringSyncTransfertoGPS;
				return;
			}
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.ToVP)
			{
				this.groupPanelVP.Visible = false;
				base.Width -= dist;
				this.buttonOK.Left -= dist / 2;
				this.buttonCancel.Left -= dist / 2;
				// The device panel takes the hidden panel's left position, so it fills the space
				// that is left.
				this.groupPanelCompass.Left = this.groupPanelVP.Left;
				this.groupPanelCompass.Text = "";
				this.Text = Resources.stringSyncTransfertoPC;
			}
		}

		/// <summary>
		/// Loads the manager's lists into the trees for the active direction. If no loaded list has
		/// an item, it tells the user, closes the form and releases the manager; otherwise it sets
		/// OK's initial enabled state.
		/// </summary>
		private void SetData()
		{
			if (this.isAborted)
			{
				base.Close();
				return;
			}
			// Becomes true once any loaded list has at least one item; the remote check is skipped
			// when the local list already had data.
			bool syncVPDataExists = false;
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.Both || this.syncDirection == CompassSynchronizationObsolete.Direction.ToCompass)
			{
				syncVPDataExists = (this.syncMan.LocalObjectsList != null && this.syncMan.LocalObjectsList.Items.Count > 0);
				this.localObjectsTree.SetData(this.syncMan.LocalObjectsList);
			}
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.Both || this.syncDirection == CompassSynchronizationObsolete.Direction.ToVP)
			{
				if (!syncVPDataExists)
				{
					syncVPDataExists = (this.syncMan.RemoteObjectsList != null && this.syncMan.RemoteObjectsList.Items.Count > 0);
				}
				this.remoteObjectsTree.SetData(this.syncMan.RemoteObjectsList);
			}
			if (!syncVPDataExists)
			{
				this.waitDialog = null;
				MessageBoxEx.Show(this, Resources.stringSyncNoObjects, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				base.Close();
				this.syncMan.Release();
				return;
			}
			// In the one-way cases the flag came only from that direction's list, so reaching here
			// means that list is non-null and non-empty.
			switch (this.syncDirection)
			{
				case CompassSynchronizationObsolete.Direction.ToCompass:
					this.buttonOK.Enabled = (this.syncMan.LocalObjectsList.Items.Count > 0);
					return;
				case CompassSynchronizationObsolete.Direction.ToVP:
					this.buttonOK.Enabled = (this.syncMan.RemoteObjectsList.Items.Count > 0);
					return;
				case CompassSynchronizationObsolete.Direction.Both:
					this.buttonOK.Enabled = ((this.syncMan.LocalObjectsList != null ? this.syncMan.LocalObjectsList.Items.Count : 0) + (this.syncMan.RemoteObjectsList != null ? this.syncMan.RemoteObjectsList.Items.Count : 0) > 0);
					return;
				default:
					return;
			}
		}

		/// <summary>
		/// Enables OK only while at least one object is selected in either tree; it runs on every
		/// selection change in both trees.
		/// </summary>
		private void SetOKState()
		{
			this.buttonOK.Enabled = (this.localObjectsTree.GetSelectedObjects().Items.Count + this.remoteObjectsTree.GetSelectedObjects().Items.Count > 0);
		}

		/// <summary>
		/// Turns the summed uploaded weight into a percentage of the total selected weight, adding
		/// 1 before the division and capping at 100. For 49 of 200 units, 100*50/200 gives 25. The
		/// same value is sent to the wait dialog and to the device's own progress.
		/// </summary>
		private void ShowCurrentState()
		{
			if (Communication.CurrentDevice.Device == null)
			{
				return;
			}
			int ui_count2;
			int ui_weight2;
			int ui_count3;
			int ui_weight3;
			this.syncMan.GetCurrentStatistics(out ui_count2, out ui_weight2, out ui_count3, out ui_weight3);
			int uploadedObjectsCount = ui_count2 + ui_count3;
			int uploadedObjectsWeight = ui_weight2 + ui_weight3;
			int progressValue = 100 * (uploadedObjectsWeight + 1) / this.allObjectsToSyncWeight;
			if (progressValue > 100)
			{
				progressValue = 100;
			}
			string labelText = string.Format(Resources.stringUDSTransferProgress, uploadedObjectsCount.ToString(), this.allObjectsToSyncCount.ToString());
			if (this.waitDialog != null)
			{
				this.waitDialog.ProgressValue = progressValue;
				this.waitDialog.LabelText = labelText;
				if (Communication.CurrentDevice.Device != null)
				{
					Communication.CurrentDevice.Device.ProgressValue = (uint)progressValue;
				}
			}
		}

		/// <summary>
		/// Reports the image phase: 0 while idle or searching for links, curr of total while
		/// downloading, and 100 while updating the GPX file or finished.
		/// </summary>
		private void ShowCurrentPostProcessingState()
		{
			if (this.waitDialog != null)
			{
				this.waitDialog.Title = Resources.stringGPSLoadingImages;
			}
			ECopyingImagesState state;
			int total;
			int curr;
			this.syncMan.GetGPXPostProcessingState(out state, out total, out curr);
			ECopyingImagesState eCopyingImagesState = state;
			switch (eCopyingImagesState)
			{
				case ECopyingImagesState.Idle:
				case ECopyingImagesState.Searching_Links:
					if (this.waitDialog != null)
					{
						this.waitDialog.ProgressValue = 0;
						this.waitDialog.LabelText = Resources.stringGPSSearchImagesLinks;
						if (Communication.CurrentDevice.Device != null)
						{
							Communication.CurrentDevice.Device.ProgressValue = 0u;
							return;
						}
					}
					break;
				case ECopyingImagesState.Downloading_Images:
					if (this.waitDialog != null)
					{
						// With no images to fetch (total 0) the phase counts as complete; 3 of 12
						// gives 25.
						int percentComplete = (total > 0) ? (100 * curr / total) : 100;
						string labelText = string.Format(Resources.stringGPSLoadingImagesProgress, curr.ToString(), total.ToString());
						this.waitDialog.ProgressValue = percentComplete;
						this.waitDialog.LabelText = labelText;
						if (Communication.CurrentDevice.Device != null)
						{
							Communication.CurrentDevice.Device.ProgressValue = (uint)percentComplete;
							return;
						}
					}
					break;
				case ECopyingImagesState.Updating_GPX_File:
				case ECopyingImagesState.Finish:
					if (this.waitDialog != null)
					{
						this.waitDialog.ProgressValue = 100;
						this.waitDialog.LabelText = Resources.stringGPSUpdatingGPX;
						if (Communication.CurrentDevice.Device != null)
						{
							Communication.CurrentDevice.Device.ProgressValue = 100u;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Stops polling, resets device progress and closes the wait dialog so its modal ShowDialog
		/// call returns, then reports the manager's result. The manager is released here only in
		/// the OK case.
		/// </summary>
		private void FinishSynchronization()
		{
			this.timer.Stop();
			if (Communication.CurrentDevice.Device != null)
			{
				Communication.CurrentDevice.Device.ProgressValue = 0u;
			}
			this.waitDialog.CloseDialog();
			this.waitDialog = null;
			switch (this.syncMan.Result)
			{
				case CompassSynchronizationObsolete.SynchResult.NotEnoughSpace:
					MessageBoxEx.Show(this, Resources.stringUDSSyncStatusNoFreeSpace, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					break;
				case CompassSynchronizationObsolete.SynchResult.UnknownError:
					{
						string message = this.syncMan.ErrorMessage;
						// An empty error message from the manager falls back to the generic
						// unhandled-error text.
						if (message == "")
						{
							message = Resources.stringUDSErrUnhandledEx;
						}
						MessageBoxEx.Show(this, message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						break;
					}
				case CompassSynchronizationObsolete.SynchResult.OK:
					this.syncMan.Release();
					if (this.syncDirection == CompassSynchronizationObsolete.Direction.Both)
					{
						MessageBoxEx.Show(this, Resources.stringUDSSyncFinished, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						MessageBoxEx.Show(this, Resources.stringUDSTransferFinished, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					break;
				case CompassSynchronizationObsolete.SynchResult.PostProcessingError:
					{
						// Result kinds not listed leave the detail empty, so only the generic
						// image-load warning is shown.
						string message2 = "";
						ECopyingImagesResult gpxPostProcessingResult = this.syncMan.GPXPostProcessingResult;
						ECopyingImagesResult eCopyingImagesResult = gpxPostProcessingResult;
						switch (eCopyingImagesResult)
						{
							case ECopyingImagesResult.Internal_Error:
							case ECopyingImagesResult.Aborted:
								message2 = Resources.stringUDSErrUnhandledEx;
								break;
							case ECopyingImagesResult.Fail_To_Write_File:
								message2 = Resources.stringGPSErrNotConnected;
								break;
							case ECopyingImagesResult.No_Internet:
								message2 = Resources.stringLoginNotConnected;
								break;
						}
						string message3 = Resources.stringGPSImagesLoadErr;
						if (message2 != "")
						{
							 message3 += "\n\n" + message2;
						}
						MessageBoxEx.Show(this, message3, Resources.StringWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;
					}
			}
			// Runs for every result, errors included, before the form closes.
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.Both || this.syncDirection == CompassSynchronizationObsolete.Direction.ToVP)
			{
				this.mapsendContext.UpdateUserDataDisplayContainer(true);
				this.mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
			}
			base.Close();
		}

		/// <summary>
		/// Sets the flag before telling the manager to stop, so SetData and later ticks see the
		/// abort.
		/// </summary>
		private void AbortSynchronization()
		{
			this.isAborted = true;
			this.syncMan.Abort();
		}

		private void OnSelectedObjectsChanged(object sender, EventArgs e)
		{
			this.SetOKState();
		}

		/// <summary>
		/// Runs the initialization phase. A marquee wait dialog stays modal until the timer sees
		/// InitFinished and closes it, and then SetData fills the trees. If Initialize returns
		/// false, nothing more is done here.
		/// </summary>
		private void CompassSyncForm_Shown(object sender, EventArgs e)
		{
			this.waitDialog = new WaitDialog();
			this.waitDialog.Title = Resources.stringUpdateInitializing;
			this.waitDialog.ProgressType = eProgressItemType.Marquee;
			this.waitDialog.LabelText = null;
			this.gpxPostProcessing = false;
			this.syncMan = new CompassSynchronizationObsolete(this.mapsendContext, this.syncDirection);
			if (this.syncMan.Initialize())
			{
				this.timer.Start();
				if (this.waitDialog != null && !this.waitDialog.IsDisposed)
				{
					this.waitDialog.ShowDialog(this);
				}
				this.SetData();
			}
		}

		/// <summary>
		/// Dispatches on the manager's status every 50 ms. On SyncFinished, one last progress
		/// update runs before FinishSynchronization, so the final figures are shown before the
		/// dialog closes.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			switch (this.syncMan.CurrentStatus)
			{
				case CompassSyncStatus.InitFinished:
					this.timer.Stop();
					this.waitDialog.CloseDialog();
					break;
				case CompassSyncStatus.SyncStarted:
					this.ShowCurrentState();
					break;
				case CompassSyncStatus.PostProcessingStarted:
					this.gpxPostProcessing = true;
					this.ShowCurrentPostProcessingState();
					break;
				case CompassSyncStatus.SyncFinished:
					if (this.gpxPostProcessing)
					{
						this.ShowCurrentPostProcessingState();
					}
					else
					{
						this.ShowCurrentState();
					}
					this.FinishSynchronization();
					break;
			}
			// Any exception from CheckStatus aborts the synchronization, and once aborted no
			// further checks are made.
			if (!this.isAborted)
			{
				try
				{
					if (this.waitDialog != null)
					{
						this.waitDialog.CheckStatus();
					}
				}
				catch
				{
					this.AbortSynchronization();
				}
			}
		}

		/// <summary>
		/// Records the selection's count and weight for progress, then starts the transfer with a
		/// standard progress bar. On success the wait dialog stays modal until
		/// FinishSynchronization closes it. If Synchronize returns false, a not-connected error is
		/// shown and the form closes.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			UserObjectsList localObjsList = this.localObjectsTree.GetSelectedObjects();
			GPXObjectsList remObjsList = this.remoteObjectsTree.GetSelectedObjects();
			// 3 local objects weighing 40 and 2 remote ones weighing 60 give count 5 and weight
			// 100.
			this.allObjectsToSyncCount = localObjsList.Items.Count + remObjsList.Items.Count;
			this.allObjectsToSyncWeight = localObjsList.TotalWeight + remObjsList.TotalWeight;
			this.waitDialog = new WaitDialog();
			this.waitDialog.LabelText = null;
			this.waitDialog.ProgressType = eProgressItemType.Standard;
			this.waitDialog.ProgressValue = 0;
			if (this.syncDirection == CompassSynchronizationObsolete.Direction.Both)
			{
				this.waitDialog.Title = Resources.stringSyncSync;
			}
			else
			{
				this.waitDialog.Title = Resources.stringSyncTransfer;
			}
			if (this.syncMan.Synchronize(localObjsList, remObjsList))
			{
				this.timer.Start();
				if (this.waitDialog != null && !this.waitDialog.IsDisposed)
				{
					this.waitDialog.ShowDialog(this);
					return;
				}
			}
			else
			{
				MessageBoxEx.Show(this, Resources.stringGPSErrNotConnected, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				base.Close();
			}
		}

		/// <summary>
		/// Only releases the manager; the button's Cancel DialogResult is what closes the modal
		/// form.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.syncMan.Release();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: panel and button positions and sizes come from the form's resources, OK
		/// is the accept button, Cancel is the cancel button, and Shown starts the initialization
		/// phase.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompassSyncFormObsolete));
			this.groupPanelCompass = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.groupPanelVP = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.buttonOK = new DevComponents.DotNetBar.ButtonX();
			base.SuspendLayout();
			this.groupPanelCompass.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelCompass.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			resources.ApplyResources(this.groupPanelCompass, "groupPanelCompass");
			this.groupPanelCompass.Name = "groupPanelCompass";
			this.groupPanelCompass.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelCompass.Style.BackColorGradientAngle = 90;
			this.groupPanelCompass.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelCompass.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCompass.Style.BorderBottomWidth = 1;
			this.groupPanelCompass.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelCompass.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCompass.Style.BorderLeftWidth = 1;
			this.groupPanelCompass.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCompass.Style.BorderRightWidth = 1;
			this.groupPanelCompass.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCompass.Style.BorderTopWidth = 1;
			this.groupPanelCompass.Style.CornerDiameter = 4;
			this.groupPanelCompass.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelCompass.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelCompass.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelCompass.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelVP.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelVP.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			resources.ApplyResources(this.groupPanelVP, "groupPanelVP");
			this.groupPanelVP.Name = "groupPanelVP";
			this.groupPanelVP.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelVP.Style.BackColorGradientAngle = 90;
			this.groupPanelVP.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelVP.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelVP.Style.BorderBottomWidth = 1;
			this.groupPanelVP.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelVP.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelVP.Style.BorderLeftWidth = 1;
			this.groupPanelVP.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelVP.Style.BorderRightWidth = 1;
			this.groupPanelVP.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelVP.Style.BorderTopWidth = 1;
			this.groupPanelVP.Style.CornerDiameter = 4;
			this.groupPanelVP.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelVP.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelVP.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelVP.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupPanelCompass);
			this.Controls.Add(this.groupPanelVP);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompassSyncForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.CompassSyncForm_Shown);
			base.ResumeLayout(false);
		}
	}
}
