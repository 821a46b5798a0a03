/*
 * A dialog that lets the user pick user objects on the PC and on the device, then runs a
 * TouchSynchronization between them in the direction given at construction. The constructor shows
 * the form modally, so it returns only after the form closes. When the form is shown, it creates
 * the synchronizer and a modal wait dialog while a timer polls the synchronizer's status;
 * InitFinished closes that dialog, and the two trees are filled. OK starts the copy with a second
 * wait dialog that the same timer updates until SyncFinished, when the result is reported and the
 * form closes. Closing releases the synchronizer once it exists.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using MapEngine;
using MapSend.CommonControls;
using UserObjectsBase;
using MapSend.Communication;
using MapSend.Utils;

namespace MapSend.MyGPS
{
	/// <summary>
	/// Summary description for SyncForm.
	/// </summary>
	public class TouchSyncForm : DevComponents.DotNetBar.Office2007Form
	{
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelTouch;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelVP;
		private DevComponents.DotNetBar.ButtonX buttonCancel;
		private DevComponents.DotNetBar.ButtonX buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

        private MapSendContext mapsendContext;
        /// <summary>
        /// Decides which panels are shown, which trees are filled, which titles and messages
        /// appear, and whether local data is refreshed after the sync.
        /// </summary>
        private TouchSynchronization.Direction syncDirection;
        
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread. It polls the synchronizer
        /// during both the initialization phase and the copy phase.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private ObjectsTreeView localObjectsTree;
        private ObjectsTreeView remoteObjectsTree;

        /// <summary>
        /// Set on OK from the selections. The weight is the divisor for copy progress in
        /// ShowCurrentState.
        /// </summary>
        private int allObjectsToSyncCount = 0;
        private int allObjectsToSyncWeight = 0;

        private TouchSynchronization syncMan;
        /// <summary>
        /// The modal wait dialog of the current phase. Most users check it for null, because it is
        /// cleared when a phase ends.
        /// </summary>
        private WaitDialog waitDialog;

        /// <summary>
        /// Remembers that post-processing was reached, so SyncFinished reports that phase's final
        /// state instead of copy progress.
        /// </summary>
        private bool gpxPostProcessing = false;
        /// <summary>
        /// Set when the wait dialog's status check fails. It stops further checks and suppresses
        /// the error message after initialization.
        /// </summary>
        private bool isAborted = false;

        public TouchSyncForm(MapSendContext context, TouchSynchronization.Direction dir)
        {
            mapsendContext = context;
            syncDirection = dir;
            
            InitializeComponent();

            // Status is polled every 200 ms.
            timer.Interval = 200;
            timer.Tick += new EventHandler(this.OnTimerTick);

            // The device panel is titled with the device's model name. CustomizeView clears this
            // title again in ToVP mode.
            groupPanelTouch.Text = Utils.GPSInfoReader.GetModelName(Communication.CurrentDevice.DeviceGUID);

            // Runs before the trees exist. It only hides or moves panels and resizes the form.
            CustomizeView();

            remoteObjectsTree = new ObjectsTreeView(mapsendContext);
            remoteObjectsTree.Dock = DockStyle.Fill;
            remoteObjectsTree.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);
            
            groupPanelTouch.Controls.Add(remoteObjectsTree);

            localObjectsTree = new ObjectsTreeView(mapsendContext);
            localObjectsTree.Dock = DockStyle.Fill;
            localObjectsTree.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);

            groupPanelVP.Controls.Add(localObjectsTree);

            // ShowDialog blocks here, so the whole flow from initialization to the final close
            // runs inside the constructor.
            ShowDialog(MainFrame2007.Instance);
        }


		/// <summary>
        /// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
            if (disposing)
			{
                if (components != null)
				{
                    components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchSyncForm));
            this.groupPanelTouch = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.groupPanelVP = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // groupPanelTouch
            // 
            this.groupPanelTouch.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTouch.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.groupPanelTouch, "groupPanelTouch");
            this.groupPanelTouch.Name = "groupPanelTouch";
            // 
            // 
            // 
            this.groupPanelTouch.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTouch.Style.BackColorGradientAngle = 90;
            this.groupPanelTouch.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTouch.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTouch.Style.BorderBottomWidth = 1;
            this.groupPanelTouch.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTouch.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTouch.Style.BorderLeftWidth = 1;
            this.groupPanelTouch.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTouch.Style.BorderRightWidth = 1;
            this.groupPanelTouch.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTouch.Style.BorderTopWidth = 1;
            this.groupPanelTouch.Style.CornerDiameter = 4;
            this.groupPanelTouch.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTouch.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTouch.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelTouch.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // groupPanelVP
            // 
            this.groupPanelVP.CanvasColor = System.Drawing.SystemColors.Control;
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
            this.groupPanelVP.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelVP.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // TouchSyncForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupPanelTouch);
            this.Controls.Add(this.groupPanelVP);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TouchSyncForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.TouchSyncForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TouchSyncForm_FormClosing);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// For a one-way direction, hides the panel of the unused side and narrows the form by the
        /// distance between the two panels' left edges. The buttons move left by half that distance
        /// to stay centred: panels 300 px apart make the form 300 px narrower and move each button
        /// 150 px left. In ToVP mode the device panel also moves into the local panel's place.
        /// </summary>
        private void CustomizeView()
        {
            if (syncDirection == TouchSynchronization.Direction.Both)
            {
                return;
            }
            int shift = groupPanelTouch.Left - groupPanelVP.Left;

            if (syncDirection == TouchSynchronization.Direction.ToTouch)
            {
                groupPanelTouch.Visible = false;
                this.Width -= shift;

                this.buttonOK.Left -= (shift / 2);
                this.buttonCancel.Left -= (shift / 2);

                this.groupPanelVP.Text = "";

                this.Text = MapSend.Properties.Resources.stringSyncTransfertoGPS;
            }

            if (syncDirection == TouchSynchronization.Direction.ToVP)
            {
                groupPanelVP.Visible = false;
                this.Width -= shift;

                this.buttonOK.Left -= (shift / 2);
                this.buttonCancel.Left -= (shift / 2);

                groupPanelTouch.Left = groupPanelVP.Left;
                this.groupPanelTouch.Text = "";

                this.Text = MapSend.Properties.Resources.stringSyncTransfertoPC;
            }
        }
        
        /// <summary>
        /// Fills only the trees of the shown sides and checks that those sides hold something. If
        /// they hold nothing, it tells the user, closes the form, releases the synchronizer and
        /// returns before touching the OK button.
        /// </summary>
        private void SetData()
        {
            bool haveObjects = false;
            
            if (syncDirection == TouchSynchronization.Direction.Both || syncDirection == TouchSynchronization.Direction.ToTouch)
            {
                haveObjects = (syncMan.LocalObjectsList != null && syncMan.LocalObjectsList.Items.Count > 0);
                localObjectsTree.SetData(syncMan.LocalObjectsList);
            }

            if (syncDirection == TouchSynchronization.Direction.Both || syncDirection == TouchSynchronization.Direction.ToVP)
            {
                if (!haveObjects)
                {
                    haveObjects = (syncMan.RemoteObjectsList != null && syncMan.RemoteObjectsList.Items.Count > 0);
                }
                remoteObjectsTree.SetData(syncMan.RemoteObjectsList);                
            }
            
            if (!haveObjects)
            {
				waitDialog = null;
                MessageBoxEx.Show(this, MapSend.Properties.Resources.stringSyncNoObjects, MapSend.Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
                syncMan.Release();
                return;
            }

            // In a one-way mode, reaching here means that side's list was non-null and non-empty,
            // so the unguarded Items reads below always find a list.
            switch (syncDirection)
            {
                case TouchSynchronization.Direction.Both :                    
                    // Either list may be null here, so a null list counts as empty.
                    buttonOK.Enabled = ((syncMan.LocalObjectsList != null ? syncMan.LocalObjectsList.Items.Count : 0) +
                        (syncMan.RemoteObjectsList != null ? syncMan.RemoteObjectsList.Items.Count : 0) > 0);
                    break;
           
                case TouchSynchronization.Direction.ToTouch :
                    buttonOK.Enabled = (syncMan.LocalObjectsList.Items.Count > 0);
                    break;
                
                case TouchSynchronization.Direction.ToVP : 
                    buttonOK.Enabled = (syncMan.RemoteObjectsList.Items.Count > 0);
                    break;
            }
        }

        /// <summary>
        /// OK is enabled when at least one object is selected in either tree.
        /// </summary>
        private void SetOKState()
        {
            buttonOK.Enabled = (localObjectsTree.GetSelectedObjects().Items.Count + 
                remoteObjectsTree.GetSelectedObjects().Items.Count > 0);
        }


        /// <summary>
        /// Turns the synchronizer's copy counters into a percentage of the total selected weight,
        /// which is also mirrored to the device. For example, a total weight of 20 with 9 copied
        /// gives 100*10/20 = 50; with all 20 copied the formula gives 105, which the cap limits to
        /// 100. Returns early when no device is present.
        /// </summary>
        private void ShowCurrentState()
        {
            if (Communication.CurrentDevice.Device == null)
            {
                return;
            }

            int qtyCopiedToVP = 0;
            int weightCopiedToVP = 0;
            int qtyCopiedFromVP = 0;
            int weightCopiedFromVP = 0;
            syncMan.GetCurrentStatistics(out qtyCopiedToVP, out weightCopiedToVP, out qtyCopiedFromVP, out weightCopiedFromVP);

            int qtyCopied = qtyCopiedToVP + qtyCopiedFromVP;
            int weightCopied = weightCopiedToVP + weightCopiedFromVP;

            int progressValue = (100 * (weightCopied + 1))/allObjectsToSyncWeight;

            if (progressValue > 100)
            {
                progressValue = 100;
            }

            string progressMessage = string.Format(MapSend.Properties.Resources.stringUDSTransferProgress, 
                qtyCopied.ToString(), allObjectsToSyncCount.ToString());

            // The label, the bar and the device progress change only while a wait dialog exists.
            if (waitDialog != null)
            {
                waitDialog.ProgressValue = progressValue;
                waitDialog.LabelText = progressMessage;

                if (Communication.CurrentDevice.Device != null)
                {
                    Communication.CurrentDevice.Device.ProgressValue = (uint)progressValue;
                }
            }
        }

        /// <summary>
        /// Shows the image post-processing phase under its own title. Progress is 0 while idle or
        /// searching for links, copied/total while downloading, and 100 while updating the file or
        /// finished.
        /// </summary>
        private void ShowCurrentPostProcessingState()
        {
            if (waitDialog != null)
            {
                waitDialog.Title = MapSend.Properties.Resources.stringGPSLoadingImages;
            }

            MapEngine.ECopyingImagesState state;
            int total = 0;
            int copied = 0;

            syncMan.GetGPXPostProcessingState(out state, out total, out copied);

            switch (state)
            {
                case MapEngine.ECopyingImagesState.Idle :
                case MapEngine.ECopyingImagesState.Searching_Links :

                    if (waitDialog != null)
                    {
                        waitDialog.ProgressValue = 0;
                        waitDialog.LabelText = MapSend.Properties.Resources.stringGPSSearchImagesLinks;

                        if (Communication.CurrentDevice.Device != null)
                        {
                            Communication.CurrentDevice.Device.ProgressValue = (uint)0;
                        }
                    }
                    break;
                
                case MapEngine.ECopyingImagesState.Downloading_Images :
                    
                    if (waitDialog != null)
                    {
                        // For example, 3 of 12 images gives 25. A total of zero or less shows 100
                        // instead of dividing.
                        int progressValue = (total <= 0) ? 100 : (100 * copied)/total;
                        string progressMessage = string.Format(MapSend.Properties.Resources.stringGPSLoadingImagesProgress, copied.ToString(), total.ToString());
                        
                        waitDialog.ProgressValue = progressValue;
                        waitDialog.LabelText = progressMessage;

                        if (Communication.CurrentDevice.Device != null)
                        {
                            Communication.CurrentDevice.Device.ProgressValue = (uint)progressValue;
                        }            
                    }
                    break;
                
                case MapEngine.ECopyingImagesState.Updating_GPX_File :
                case MapEngine.ECopyingImagesState.Finish :
                    if (waitDialog != null)
                    {
                        waitDialog.ProgressValue = 100;
                        waitDialog.LabelText = MapSend.Properties.Resources.stringGPSUpdatingGPX;

                        if (Communication.CurrentDevice.Device != null)
                        {
                            Communication.CurrentDevice.Device.ProgressValue = (uint)100;
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Ends the copy phase. It stops polling, resets the device progress and closes the wait
        /// dialog, which lets ShowDialog in buttonOK_Click return. It then reports the result,
        /// refreshes local data if the PC side may have changed, and closes the form.
        /// </summary>
        private void FinishSynchronization()
        {
            timer.Stop();
            if (Communication.CurrentDevice.Device != null)
            {
                Communication.CurrentDevice.Device.ProgressValue = 0;
            }
            
            waitDialog.CloseDialog();
            waitDialog = null;

            ulong totalSize;
            ulong totalFreeSize;
            ulong totalBytes;

            // Check if we have no empty space on device
            if (syncMan.Result == TouchSynchronization.SynchResult.UnknownError && Communication.CurrentDevice.Device != null &&
                Communication.CurrentDevice.Device.GetDiskFreeSpace(Communication.DeviceProtocol.SpecialFolder.UDSData, out totalFreeSize, out totalSize, out totalBytes))
            {
                // An unknown error is reported as lack of space when the free-space query succeeds
                // and its free-size value is below 32768.
                if (totalFreeSize < 32768)
                {
                    syncMan.Result = TouchSynchronization.SynchResult.NotEnoughSpace;
                }
            }

            switch (syncMan.Result)
            {
                case TouchSynchronization.SynchResult.OK :
                    // Two-way runs get the "sync finished" text; one-way runs get the "transfer
                    // finished" text.
                    if (syncDirection == TouchSynchronization.Direction.Both)
                    {
                        MessageBoxEx.Show(this, MapSend.Properties.Resources.stringUDSSyncFinished, MapSend.Properties.Resources.ApplicationName, 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBoxEx.Show(this, MapSend.Properties.Resources.stringUDSTransferFinished, MapSend.Properties.Resources.ApplicationName, 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;

                case TouchSynchronization.SynchResult.NotEnoughSpace :
                    MessageBoxEx.Show(this, MapSend.Properties.Resources.stringUDSSyncStatusNoFreeSpace, MapSend.Properties.Resources.StringError, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;

                case TouchSynchronization.SynchResult.UnknownError :
                    string errorMessage = syncMan.ErrorMessage;
                    // An empty message from the synchronizer falls back to the generic
                    // unhandled-error text.
                    if (errorMessage == "")
                    {
                        errorMessage = MapSend.Properties.Resources.stringUDSErrUnhandledEx;
                    }
                    MessageBoxEx.Show(this, errorMessage, MapSend.Properties.Resources.StringError, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;

                case TouchSynchronization.SynchResult.PostProcessingError :

                    string errorDetails = "";
                    // Any result not listed here leaves the details empty, so only the base
                    // image-loading message is shown.
                    switch (syncMan.GPXPostProcessingResult)
                    {
                        case MapEngine.ECopyingImagesResult.Internal_Error :
                        case MapEngine.ECopyingImagesResult.Fail_To_Read_File :
                            errorDetails = MapSend.Properties.Resources.stringUDSErrUnhandledEx;
                            break;
                        
                        case MapEngine.ECopyingImagesResult.No_Internet :
                            errorDetails = MapSend.Properties.Resources.stringLoginNotConnected;
                            break;

                        case MapEngine.ECopyingImagesResult.Fail_To_Write_File :
                            errorDetails = MapSend.Properties.Resources.stringGPSErrNotConnected;
                            break;
                    }

                    string errorMessageex = MapSend.Properties.Resources.stringGPSImagesLoadErr;
                    if (errorDetails != "")
                    {
                        errorMessageex = errorMessageex + "\n\n" + errorDetails;
                    }

                    MessageBoxEx.Show(this, errorMessageex, MapSend.Properties.Resources.StringWarning,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    break;
            }

            // Only directions that copy to the PC refresh the local display and raise a full
            // user-data change.
            if (syncDirection == TouchSynchronization.Direction.Both || syncDirection == TouchSynchronization.Direction.ToVP)
            {
                mapsendContext.UpdateUserDataDisplayContainer(true);
                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            }
            
            Close();
        }

        /// <summary>
        /// Sets isAborted first, so the error box after initialization is skipped and no more
        /// status checks run. Then it asks the synchronizer to stop.
        /// </summary>
        private void AbortSynchronization()
        {
            isAborted = true;
            syncMan.Abort();
        }


        private void OnSelectedObjectsChanged(object sender, EventArgs e)
        {
            SetOKState();
            
        }

        /// <summary>
        /// The synchronizer may raise this from another thread. In that case it re-runs itself on
        /// the UI thread through Invoke and passes back the user's answer, which is true only for
        /// Yes.
        /// </summary>
        private bool OnBeforeDownloadingImages(int imagesCount)
        {
            if (this.InvokeRequired)
            {
                return (bool)this.Invoke(new TouchSynchronization.BeforeDownloadingImagesHandler(this.OnBeforeDownloadingImages), new object[]{imagesCount});
            }

            string question = MapSend.Properties.Resources.stringSyncDownloadImagesQuestion;
            DialogResult res = MessageBoxEx.Show(this, question, MapSend.Properties.Resources.ApplicationName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            
            return res == DialogResult.Yes;
        }

        /// <summary>
        /// The wait dialog is created before the synchronizer, so a tick reporting InitFinished can
        /// close it. ShowDialog then blocks until that close, and afterwards the synchronizer's
        /// result decides between an error box and filling the trees.
        /// </summary>
        private void TouchSyncForm_Shown(object sender, System.EventArgs e)
        {
            waitDialog = new WaitDialog();
            waitDialog.Title = MapSend.Properties.Resources.stringUpdateInitializing;
            waitDialog.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
            waitDialog.LabelText = null;
            gpxPostProcessing = false;

            try
            {
				// Any exception from construction is reported with a generic error, and the form
				// closes.
				syncMan = new TouchSynchronization(mapsendContext, syncDirection);
            }
            catch 
            {
                MessageBoxEx.Show(this, MapSend.Properties.Resources.stringCommonErrorOccur, MapSend.Properties.Resources.StringError, 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
				return;
            }
            // When Initialize fails, an error message is shown and the form closes.
            if (!syncMan.Initialize())
            {
                MessageBoxEx.Show(this, MapSend.Properties.Resources.stringCommonErrorOccur, MapSend.Properties.Resources.StringError, 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            timer.Start();
            
            // The modal wait is skipped when the dialog is already disposed.
            if (waitDialog != null && !waitDialog.IsDisposed)
            {
                waitDialog.ShowDialog(this);
            }
            
            // No message is shown after an abort, but the form closes either way.
            if (syncMan.Result != TouchSynchronization.SynchResult.OK)
            {
                if(!isAborted)
                {
                    MessageBoxEx.Show(this, MapSend.Properties.Resources.stringUDSErrUnhandledEx, MapSend.Properties.Resources.StringError, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Close();
                return;
            }

            SetData();
        }

        /// <summary>
        /// Dispatches on the synchronizer's status. InitFinished stops polling and closes the
        /// initialization dialog. SyncStarted and PostProcessingStarted update progress.
        /// SyncFinished shows the final progress of the current phase and then finishes. Any other
        /// status only runs the cancel check below.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            switch(syncMan.CurrentStatus)
            {
                case TouchSyncStatus.InitFinished :

                    // Stopping the timer keeps later ticks from acting while the form waits for
                    // the user's selection.
                    timer.Stop();
                    waitDialog.CloseDialog();

                    break;
                
                case TouchSyncStatus.SyncStarted :
                    
                    ShowCurrentState();			
                    
                    break;
                
                case TouchSyncStatus.PostProcessingStarted :
                    
                    gpxPostProcessing = true;
                    ShowCurrentPostProcessingState();

                    break;

                case TouchSyncStatus.SyncFinished :
                    
                    if (gpxPostProcessing)
                    {
                        ShowCurrentPostProcessingState();
                    }
                    else
                    {
                        ShowCurrentState();
                    }

                    FinishSynchronization();
                    break;
            }

            // Any exception from CheckStatus is treated as a request to abort. Once aborted, the
            // check is no longer run.
            if (!isAborted)
            {
                try
                {
                    if (waitDialog != null)
                    {
                        waitDialog.CheckStatus();
                    }
                }
                catch
                {
                    AbortSynchronization();
                }
            }
        }

        /// <summary>
        /// Records the count and weight of the selection for progress, starts the copy, and shows a
        /// standard progress dialog that blocks until FinishSynchronization closes it.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            UserObjectsList localObjects = localObjectsTree.GetSelectedObjects();
            UserObjectsList remoteObjects = remoteObjectsTree.GetSelectedObjects();
            allObjectsToSyncCount = localObjects.Items.Count + remoteObjects.Items.Count;
            allObjectsToSyncWeight = localObjects.TotalWeight + remoteObjects.TotalWeight;

            waitDialog = new WaitDialog();
            waitDialog.LabelText = null;
            waitDialog.ProgressType = DevComponents.DotNetBar.eProgressItemType.Standard;
            waitDialog.ProgressValue = 0;

            if (syncDirection == TouchSynchronization.Direction.Both)
            {
                waitDialog.Title = MapSend.Properties.Resources.stringSyncSync;
            }
            else
            {
                waitDialog.Title = MapSend.Properties.Resources.stringSyncTransfer;
            }

            // The image-download question handler is attached only for this call and detached
            // after the wait dialog returns. Removing a new delegate with the same method and
            // target detaches the one that was added.
            syncMan.BeforeDownloadingImages += new TouchSynchronization.BeforeDownloadingImagesHandler(this.OnBeforeDownloadingImages);
            bool ok = syncMan.Synchronize(localObjects, remoteObjects);
            // A false return is reported as a lost device connection, and the form closes without
            // starting the timer.
            if (ok)
            {
                timer.Start();
                if (waitDialog != null && !waitDialog.IsDisposed)
                {
                    waitDialog.ShowDialog(this);
                }
            }
            else
            {

                MessageBoxEx.Show(this, MapSend.Properties.Resources.stringGPSErrNotConnected, MapSend.Properties.Resources.StringError, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }

            syncMan.BeforeDownloadingImages -= new TouchSynchronization.BeforeDownloadingImagesHandler(this.OnBeforeDownloadingImages);
        }

        /// <summary>
        /// Runs on every close path, including those in Shown, SetData and FinishSynchronization.
        /// It releases the synchronizer whenever one was created.
        /// </summary>
        private void TouchSyncForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (syncMan != null)
            {
                syncMan.Release();
            }
        }
    }
}
