/*
 * Modal dialog that runs a Synchronization object through two phases: listing PC and device
 * objects, then transferring what the user selects. On Shown it creates the Synchronization,
 * starts the listing and blocks in a WaitDialog. A 50 ms timer polls CurrentStatus, shows progress
 * in that dialog and closes it when the listing ends, after which SetData fills the two trees. OK
 * starts SynchronizeAsync with the selected objects and shows a new WaitDialog. The timer then
 * calls FinishSynchronization, which reports the outcome and closes the form. An exception from
 * WaitDialog.CheckStatus during any tick turns into AbortSynchronization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MapEngine;

using MapSend;
using MapSend.Utils;

using MapSend.CommonControls;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using MapSend.Properties;

namespace MapSend.MyGPS.NewDBScheme
{
    public class SyncForm : Office2007Form
    {
        #region Variables
        
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread and can touch the dialogs
        /// directly.
        /// </summary>
        private Timer timer = new Timer();

        private MapSendContext mapsendContext;
        /// <summary>
        /// Unknown keeps both panels and means a two-way run. It picks Synchronize for equal
        /// objects and the "sync finished" message, while ToDevice and ToVP hide one panel.
        /// </summary>
        private Synchronization.Direction syncDirection = Synchronization.Direction.Unknown;

        /// <summary>
        /// Kept only so FormClosing can dispose the device objects shown in the tree.
        /// </summary>
        private MapSend.Utils.UserObjectsList remoteObjects;

        private MapSend.CommonControls.ObjectsTreeView localObjectsTree;
        private MapSend.CommonControls.ObjectsTreeView remoteObjectsTree;

        private Synchronization syncMan;

        private MapSend.CommonControls.WaitDialog waitDialog;

        /// <summary>
        /// Set by AbortSynchronization. It keeps SetData from filling the trees and stops further
        /// CheckStatus calls.
        /// </summary>
        private bool isAborted = false;

        #endregion


        #region Constructors, destructors, etc.

        /// <summary>
        /// Constructing the form runs it. The last step is ShowDialog, so the constructor returns
        /// only after the dialog has closed.
        /// </summary>
        public SyncForm(MapSendContext context, Synchronization.Direction dir)
        {
            this.mapsendContext = context;
            this.syncDirection = dir;

            this.InitializeComponent();

            // Init timer
            this.timer.Interval = 50;
            // Every 50 ms the status is polled and the wait dialog is checked, which drives both
            // phases.
            this.timer.Tick += new EventHandler(this.OnTimerTick);


            // The device panel is titled with the model name of the current device. CustomizeView
            // clears this title again in the ToVP direction.
            this.groupPanelDevice.Text = GPSInfoReader.GetModelName(Communication.CurrentDevice.DeviceGUID);

            this.CustomizeView();

			// The trees are built after CustomizeView, and each fills its group panel. A selection
			// change in either tree calls SetOKState.
			this.remoteObjectsTree = new MapSend.CommonControls.ObjectsTreeView(mapsendContext);
			this.remoteObjectsTree.Dock = DockStyle.Fill;
			this.remoteObjectsTree.SelectedObjectsChanged += new EventHandler(this.OnSelectedObjectsChanged);
			this.groupPanelDevice.Controls.Add(this.remoteObjectsTree);

			this.localObjectsTree = new MapSend.CommonControls.ObjectsTreeView(mapsendContext);
			this.localObjectsTree.Dock = DockStyle.Fill;
			this.localObjectsTree.SelectedObjectsChanged += new EventHandler(this.OnSelectedObjectsChanged);
			this.groupPanelVP.Controls.Add(this.localObjectsTree);


            // Run dialog
            this.ShowDialog(MainFrame2007.Instance);
		}

		/// <summary>
		/// Hides the panel for the side that is not used and shrinks the form by the gap between
		/// the two panels. For example, with the device panel at Left 300 and the PC panel at Left
		/// 10, the form loses 290 pixels and each button moves 145 left.
		/// </summary>
		private void CustomizeView()
		{
			if (this.syncDirection == Synchronization.Direction.Unknown)
				return;

			int panelsOffset = this.groupPanelDevice.Left - this.groupPanelVP.Left;

			if (this.syncDirection == Synchronization.Direction.ToDevice)
			{
				this.groupPanelDevice.Visible = false;
                this.Width -= panelsOffset;
                this.buttonOK.Left -= panelsOffset / 2;
                this.buttonCancel.Left -= panelsOffset / 2;

                this.groupPanelVP.Text = "";

                this.Text = Properties.Resources.stringSyncTransfertoGPS;
			}
            if (this.syncDirection == Synchronization.Direction.ToVP)
            {
                this.groupPanelVP.Visible = false;
                this.Width -= panelsOffset;
                this.buttonOK.Left -= panelsOffset / 2;
                this.buttonCancel.Left -= panelsOffset / 2;
                // For ToVP, the device panel moves into the PC panel's position, since that panel
                // is the one hidden.
                this.groupPanelDevice.Left = this.groupPanelVP.Left;
                this.groupPanelDevice.Text = "";

                this.Text = Properties.Resources.stringSyncTransfertoPC;
			}
		}

        /// <summary>
        /// Runs after the enumeration wait dialog returns. It fills only the trees the direction
        /// needs and closes the form when neither side has objects.
        /// </summary>
        private void SetData()
        {
            if (this.isAborted)
            {
                this.Close();
                return;
            }

            bool anyLocalObjects = false;
            bool anyDeviceObjects = false;

            // Fill local objects tree
            if (this.syncDirection == Synchronization.Direction.Unknown ||
                this.syncDirection == Synchronization.Direction.ToDevice)
            {
                anyLocalObjects = (this.syncMan.EnumeratedLocalObjects != null) &&
                    (this.syncMan.EnumeratedLocalObjects.Items.Count > 0);

                if (anyLocalObjects)
                    this.localObjectsTree.SetData(this.syncMan.EnumeratedLocalObjects);
            }

            // Fill device objects tree
            if (this.syncDirection == Synchronization.Direction.Unknown ||
                this.syncDirection == Synchronization.Direction.ToVP)
            {
                anyDeviceObjects = (this.syncMan.EnumeratedDeviceObjects != null) &&
                (this.syncMan.EnumeratedDeviceObjects.Items.Count > 0);

                if (anyDeviceObjects)
                {
                    // The device list is kept so FormClosing can dispose it.
                    this.remoteObjects = this.syncMan.EnumeratedDeviceObjects;
                    this.remoteObjectsTree.SetData(this.remoteObjects);
                }
            }

            // Check for any objects
            if (!anyLocalObjects && !anyDeviceObjects)
            {
                // The wait dialog is already closed at this point, so the reference is only
                // cleared before the form closes.
                this.waitDialog = null;
                MessageBoxEx.Show(this, Resources.stringSyncNoObjects, Resources.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }

            // Set state of OK button
            switch (this.syncDirection)
            {
                case Synchronization.Direction.ToDevice:
                    this.buttonOK.Enabled = anyLocalObjects;
                    break;
                case Synchronization.Direction.ToVP:
                    this.buttonOK.Enabled = anyDeviceObjects;
                    break;
                case Synchronization.Direction.Both:
                    this.buttonOK.Enabled = anyLocalObjects || anyDeviceObjects;
                    break;
            }
        }

        /// <summary>
        /// OK is enabled while at least one object is selected in either tree. For example, 0
        /// selected on the PC plus 2 on the device enables it.
        /// </summary>
        private void SetOKState()
        {
            this.buttonOK.Enabled = (this.localObjectsTree.GetSelectedObjects().Items.Count +
                this.remoteObjectsTree.GetSelectedObjects().Items.Count > 0);
        }

        /// <summary>
        /// Does nothing without a device or a non-empty description. While a percentage is shown it
        /// is also copied to the device's ProgressValue, and otherwise the bar switches to marquee.
        /// </summary>
        private void ShowCurrentState()
		{
			if (Communication.CurrentDevice.Device == null)
				return;

            string stateDescription;
            bool showProgress;
            uint progressValue;
            this.syncMan.GetCurrentStateDescription(out stateDescription,
                out showProgress, out progressValue);
            if (this.waitDialog != null && stateDescription != null && stateDescription.Length > 0)
            {
                this.waitDialog.LabelText = stateDescription;
                if (showProgress)
                {
                    if (this.waitDialog.ProgressType != eProgressItemType.Standard)
                        this.waitDialog.ProgressType = eProgressItemType.Standard;

                    this.waitDialog.ProgressValue = (int)progressValue;

                    if (Communication.CurrentDevice.Device != null)
                        Communication.CurrentDevice.Device.ProgressValue = progressValue;
                }
                else
                {
                    if (this.waitDialog.ProgressType != eProgressItemType.Marquee)
                        this.waitDialog.ProgressType = eProgressItemType.Marquee;
                }
            }
		}

        #endregion

        #region Methods

        /// <summary>
        /// The timer stops first so no later tick can run this again. Closing the wait dialog
        /// releases the ShowDialog that buttonOK_Click is blocked in.
        /// </summary>
        private void FinishSynchronization(Boolean success)
        {
            this.timer.Stop();

            if(Communication.CurrentDevice.Device != null)
                Communication.CurrentDevice.Device.ProgressValue = 0;

            if (success)
            {
                this.waitDialog.LabelText = "";
                this.waitDialog.ProgressType = eProgressItemType.Standard;
                this.waitDialog.ProgressValue = 100;
            }

            this.waitDialog.CloseDialog();
            this.waitDialog = null;

            // A successful run after an abort shows no message. A failure shows the manager's
            // ErrorMessage.
            if (success && !this.isAborted)
            {
                if (this.syncDirection == Synchronization.Direction.Unknown)
                    MessageBoxEx.Show(this, Resources.stringUDSSyncFinished,
                        Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBoxEx.Show(this, Resources.stringUDSTransferFinished,
                        Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!success)
            {
                MessageBoxEx.Show(this, this.syncMan.ErrorMessage, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Update collections
            if (this.syncDirection == Synchronization.Direction.Unknown ||
                this.syncDirection == Synchronization.Direction.ToVP)
            {
                this.mapsendContext.UpdateUserDataDisplayContainer(true);
                this.mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            }

            this.Close();
        }

        /// <summary>
        /// Only asks the manager to stop. The timer keeps polling and finishes the form through the
        /// normal status cases.
        /// </summary>
        private void AbortSynchronization()
        {
            this.isAborted = true;
            this.syncMan.Abort();
        }

        #endregion

        #region Event handlers

        private void OnSelectedObjectsChanged(Object sender, EventArgs e)
        {
            this.SetOKState();
        }

        /// <summary>
        /// The timer is started before the modal wait dialog because ShowDialog blocks until the
        /// EnumerationFinished tick closes it. SetData runs only after that. If the manager cannot
        /// be created, an error is shown and the form closes.
        /// </summary>
        private void SyncForm_Shown(object sender, EventArgs e)
        {
            // Start wait dialog
            this.waitDialog = new WaitDialog();
            this.waitDialog.Title = Resources.stringUpdateInitializing;
            this.waitDialog.ProgressType = eProgressItemType.Marquee;
            this.waitDialog.LabelText = null;

            try
            {
                // Create synchronization manager
                this.syncMan = new Synchronization(this.mapsendContext, Communication.CurrentDevice.Device);
            }
            catch (SyncException ex)
            {
                MessageBoxEx.Show(this, ex.Message, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Start enumeration process
            this.syncMan.EnumerateUserObjects(true, true, null, true);

            // Run first timer
            this.timer.Start();

            // Show wait dialog
            if (this.waitDialog != null && !this.waitDialog.IsDisposed)
                this.waitDialog.ShowDialog(this);

            // Set dialog data
            this.SetData();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Both "started" states only update the progress display. The two "finished" states
            // and Error end a phase.
            switch (this.syncMan.CurrentStatus)
            {
                case Synchronization.SyncStatus.EnumerationStarted:
                case Synchronization.SyncStatus.SynchronizationStarted:
                    this.ShowCurrentState();
                    break;
                // Stopping the timer and closing the dialog lets SyncForm_Shown continue to
                // SetData. The timer starts again only when OK is pressed.
                case Synchronization.SyncStatus.EnumerationFinished:
                    this.timer.Stop();
                    this.waitDialog.CloseDialog();
                    break;
                case Synchronization.SyncStatus.SynchronizationFinished:
                    this.FinishSynchronization(true);
                    break;
                case Synchronization.SyncStatus.Error:
                    this.FinishSynchronization(false);
                    break;
            }

            // Once aborted, the wait dialog is no longer checked, so Abort is not asked for again
            // on later ticks.
            if (!this.isAborted)
                try
                {
                    if (this.waitDialog != null)
                        this.waitDialog.CheckStatus();
                }
                catch
                {
                    this.AbortSynchronization();
                }
        }

        /// <summary>
        /// The images handler is attached after SynchronizeAsync starts. It is detached once the
        /// modal wait dialog returns, which is after FinishSynchronization has closed it.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
			// Get objects to synchronize
			UserObjectsList selectedLocalObjects = this.localObjectsTree.GetSelectedObjects();
			UserObjectsList selectedRemoteObjects = this.remoteObjectsTree.GetSelectedObjects();

            // Start wait dialog
            this.waitDialog = new WaitDialog();
            this.waitDialog.LabelText = null;
            this.waitDialog.ProgressType = eProgressItemType.Standard;
            this.waitDialog.ProgressValue = 0;

            if (this.syncDirection == Synchronization.Direction.Unknown)
                this.waitDialog.Title = Resources.stringSyncSync;
            else
                this.waitDialog.Title = Resources.stringSyncTransfer;

            // Operations over equal objects
            UserObjectsBase.OperationsForEqualObjects opsForEqualObjs = UserObjectsBase.OperationsForEqualObjects.KeepPC;
            // Equal objects keep the PC version in one-way transfers and are synchronized in a
            // two-way run.
            if (this.syncDirection == Synchronization.Direction.Unknown)
                opsForEqualObjs = UserObjectsBase.OperationsForEqualObjects.Synchronize;
			
			// Synchronize
            this.syncMan.SynchronizeAsync(selectedLocalObjects, selectedRemoteObjects, opsForEqualObjs);
            this.syncMan.BeforeDownloadingImages += OnBeforeDownloadingImages;

			// Run timer
            this.timer.Start();

            // Show wait dialog
            if (this.waitDialog != null && !this.waitDialog.IsDisposed)
                this.waitDialog.ShowDialog(this);

            this.syncMan.BeforeDownloadingImages -= OnBeforeDownloadingImages;
        }

        /// <summary>
        /// May be called from the synchronization thread, in which case it re-runs itself on the UI
        /// thread through Invoke. It returns the user's yes or no.
        /// </summary>
        private bool OnBeforeDownloadingImages(int imagesCount)
        {
            if (this.InvokeRequired)
                return (bool)this.Invoke(new TouchSynchronization.BeforeDownloadingImagesHandler(this.OnBeforeDownloadingImages), imagesCount);

            // Estimate time
            int period;
            // For 100 images or fewer the estimate is 10 seconds per full 20 images, at least 10:
            // 50 images gives 10 * 2 = 20, and 10 images gives 0, raised to 10.
            if (imagesCount <= 100)
            {
                period = 10 * (imagesCount / 20);
                if (period < 10)
                    period = 10;
                string timeEst = period.ToString() + " " + Resources.stringTimeSecond;
            }
            else
            {
                // For example, 600 images give 5 minutes, and 101 images give 0, raised to 1.
                period = imagesCount / 120; // ~1 minute per 120 images
                if (period < 1)
                    period = 1;
                string timeEst = period.ToString() + " " + Resources.stringTimeMinute;
            }

            // Show message
            DialogResult dlgRes = MessageBoxEx.Show(this, Resources.stringSyncDownloadImagesQuestion,
                Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return dlgRes == DialogResult.Yes;
        }

        /// <summary>
        /// Disposes the device objects shown in the tree whenever the form closes. Errors while
        /// disposing are ignored so that closing always goes on.
        /// </summary>
        private void SyncForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.remoteObjects != null && this.remoteObjects.Items.Count > 0)
            {
                try
                {
                    this.remoteObjects.DisposeObjects();
                }
                catch
                {
                }
            }
        }

        #endregion


        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup: components are disposed only on an explicit Dispose, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncForm));
            this.groupPanelDevice = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.groupPanelVP = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // groupPanelDevice
            // 
            this.groupPanelDevice.CanvasColor = global::System.Drawing.SystemColors.Control;
            this.groupPanelDevice.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.groupPanelDevice, "groupPanelDevice");
            this.groupPanelDevice.Name = "groupPanelDevice";
            // 
            // 
            // 
            this.groupPanelDevice.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelDevice.Style.BackColorGradientAngle = 90;
            this.groupPanelDevice.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelDevice.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDevice.Style.BorderBottomWidth = 1;
            this.groupPanelDevice.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelDevice.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDevice.Style.BorderLeftWidth = 1;
            this.groupPanelDevice.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDevice.Style.BorderRightWidth = 1;
            this.groupPanelDevice.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDevice.Style.BorderTopWidth = 1;
            this.groupPanelDevice.Style.CornerDiameter = 4;
            this.groupPanelDevice.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelDevice.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelDevice.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelDevice.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // groupPanelVP
            // 
            this.groupPanelVP.CanvasColor = global::System.Drawing.SystemColors.Control;
            this.groupPanelVP.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.groupPanelVP, "groupPanelVP");
            this.groupPanelVP.Name = "groupPanelVP";
            // 
            // 
            // 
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
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // SyncForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupPanelDevice);
            this.Controls.Add(this.groupPanelVP);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.SyncForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.SyncForm_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion

        private IContainer components;
        private GroupPanel groupPanelDevice;
        private GroupPanel groupPanelVP;
        private ButtonX buttonCancel;
        private ButtonX buttonOK;

    }
}
