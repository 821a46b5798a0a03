/*
 * Detects new objects and log files that a mobile device exposes and imports them into the
 * application's user data. For objects, EnumerateNewObjects gathers the device's file names into
 * the shared sync instance. CopyNewObjectsToVP then starts an asynchronous synchronization over
 * sync.EnumeratedDeviceObjects and opens a modal wait dialog. A 200 ms timer polls
 * sync.CurrentStatus, updates the dialog, and on finish or error hands off to ProcessCopyResult.
 * That method closes the dialog, refreshes the display and, on success without cancel, deletes the
 * device files and shows the publish form. Log files are handled one by one in PublishNewLogs:
 * convert, load, refresh, offer upload, then offer deletion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using System.IO;

namespace MapSend.MyGPS.NewDBScheme
{
	public class DeviceNewObjectsMan : DeviceNewObjectsBase
	{
		// Main aplication context
		private MapSendContext context;
		// Current mobile device
		private Communication.INewUserObjects device;

		// Synchronization
		private Synchronization sync;

		// Desktop computer timer for synchronization process waiting
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		// Wait dialog
		private CommonControls.WaitDialog waitDialog;

		// Has a synchronization been aborted by user?
		private bool isAborted = false;

		public DeviceNewObjectsMan(MapSendContext context, Communication.INewUserObjects device)
		{
			this.context = context;
			this.device = device;
            // The same sync instance carries the enumerated objects from EnumerateNewObjects into
            // CopyNewObjectsToVP, so enumeration must run before a copy.
            sync = new Synchronization(context, device as Communication.DeviceProtocol);

			// The dialog is built once and reused. It starts in marquee mode with no label until
			// ShowCurrentState gets a description.
			waitDialog = new CommonControls.WaitDialog();
			waitDialog.Title = MapSend.Properties.Resources.stringUpdateInitializing;
			waitDialog.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
			waitDialog.LabelText = null;

			// A Windows Forms timer ticks on the UI thread, and ticks still arrive while the modal
			// dialog's message loop runs, so OnTimerTick can poll and close it.
			timer.Interval = 200;
			timer.Tick += new EventHandler(OnTimerTick);
		}

		public override bool IsNewObjectsExist()
		{
			// Each call runs a full enumeration, which also replaces sync.EnumeratedDeviceObjects.
			return (EnumerateNewObjects() > 0);
		}

        public override bool IsNewLogsExist()
        {
            try
            {
                List<string> files = new List<string>();
                foreach (Communication.DeviceSupportedType type in device.SupportedNewLogs)
                {
                    string[] logFiles = device.NewLogFiles(type);
                    if (logFiles != null)
                    {
                        files.AddRange(logFiles);
                    }
                }
                if (files.Count == 0)
                {
                    return false;
                }

                // Check log files for empty
                foreach (string logFile in files)
                {
                    if (File.Exists(logFile))
                    {
                        FileStream fs = new FileStream(logFile, FileMode.Open);
                        long length = fs.Length;
                        fs.Close();
                        fs.Dispose();
                        // Files of 2 bytes or fewer count as empty: a 2-byte file is skipped,
                        // while a 3-byte file returns true. Any I/O exception falls through to the
                        // catch and yields false.
                        if (length > 2)
                        {
                            // Found non-empty log
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

		public override void PublishNewObjects(bool skipQuestion)
		{
			// Re-enumerating here makes the objects handed to the copy match the device's current
			// files. A count of 0, including a failed enumeration, ends quietly.
			if (EnumerateNewObjects() == 0)
			{
				return;
			}

			DialogResult res = DialogResult.Yes;
			if (!skipQuestion)
			{
				string question = Properties.Resources.stringGPSOfferToPublishGeocaches;
				res = MessageBoxEx.Show(MainFrame2007.Instance, question, Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			if (res == DialogResult.Yes)
			{
				CopyNewObjectsToVP();
			}
		}
        
        public override void PublishNewLogs(bool skipQuestion)
        {
            try
            {
                Communication.DeviceSupportedType[] supportedTypes = device.SupportedNewLogs;
                if (supportedTypes == null)
                {
                    return;
                }
                foreach (Communication.DeviceSupportedType type in supportedTypes)
                {
                    string[] logFiles = device.NewLogFiles(type);
                    if (logFiles != null)
                    {
                        foreach (string logFile in logFiles)
                        {
                            if (File.Exists(logFile))
                            {
                                FileStream fs = new FileStream(logFile, FileMode.Open);
                                long length = fs.Length;
                                fs.Close();
                                fs.Dispose();
                                if (length > 2)
                                {
                                    // Each non-empty log file is handled separately and gets its
                                    // own question unless skipQuestion is set.
                                    DialogResult questionSyncMetaCache = DialogResult.Yes;
                                    if (!skipQuestion)
                                    {
                                        string question = Properties.Resources.stringGPSOfferToPublishLogs;
                                        questionSyncMetaCache = MessageBoxEx.Show(MainFrame2007.Instance, question, Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    }
                                    if (questionSyncMetaCache == DialogResult.Yes)
                                    {
                                        try
                                        {
                                            SyncErrorChecker.CheckDeviceConnection();
                                        }
                                        catch (SyncException se)
                                        {
                                            MessageBoxEx.Show(MainFrame2007.Instance, se.Message, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            // A failed connection check shows the error and
                                            // returns, so any remaining log files are left
                                            // unprocessed.
                                            return;
                                        }
                                        // The file is converted before it is loaded into the user
                                        // objects manager. The display is refreshed before the
                                        // upload form opens, so the loaded logs are already
                                        // visible.
                                        Utils.UDSAccess.ConvertLogsFileToUnicode(logFile);
                                        Utils.UDSAccess.LoadLogsFromFile(context.UserObjectsManager, logFile);

                                        context.UpdateUserDataDisplayContainer(true);
                                        context.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
                                        Geocaches.UploadFieldNotesFile uploadForm = new Geocaches.UploadFieldNotesFile(logFile);
                                        uploadForm.ShowDialog(MainFrame2007.Instance);

                                        // Delete log file from mobile device
                                        questionSyncMetaCache = MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSOfferToDeleteLogs, Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                        // The deletion question is asked even when skipQuestion is
                                        // true.
                                        if (questionSyncMetaCache == DialogResult.Yes)
                                        {
                                            File.Delete(logFile);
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
            }
        }

		private int EnumerateNewObjects()
		{
			try
			{
				// File names from every supported type are merged and enumerated in one call. Any
				// exception returns 0, which callers treat as no new objects.
				List<string> files = new List<string>();
				foreach (Communication.DeviceSupportedType type in device.SupportedNewObjects)
				{
					string[] newFiles = device.NewObjectsFiles(type);
					if (newFiles != null)
					{
						files.AddRange(newFiles);
					}
				}
				if (files.Count == 0)
				{
					return 0;
				}

				sync.EnumerateUserObjects(false, true, files.ToArray(), false);
				return sync.EnumeratedDeviceObjects.Items.Count;
			}
			catch
			{
				return 0;
			}
		}

		private void CopyNewObjectsToVP()
		{
			try
			{
				// The connection is checked before anything starts; on failure no synchronization
				// runs and the timer stays off.
				SyncErrorChecker.CheckDeviceConnection();
			}
			catch (SyncException se)
			{
				MessageBoxEx.Show(se.Message, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Start synchronization
			sync.SynchronizeAsync(null, sync.EnumeratedDeviceObjects, UserObjectsBase.OperationsForEqualObjects.Duplicate);

			// Start synchronization process checking timer
			timer.Start();

			// Show modal wait dialog
			if (waitDialog != null && !waitDialog.IsDisposed)
			{
				// The timer is started before ShowDialog because ShowDialog blocks here. Polling
				// in OnTimerTick is what later closes the dialog through ProcessCopyResult. Equal
				// objects are handled with the Duplicate operation.
				waitDialog.ShowDialog(MainFrame2007.Instance);
			}
		}

		private void AbortSynchronization()
		{
			// The flag is set before Abort, so a status that still reports finished later does not
			// delete the device files.
			isAborted = true;
			sync.Abort();
		}

		// Process notifications from synchronization
		private void ShowCurrentState()
		{
			if (Communication.CurrentDevice.Device == null)
			{
				return;
			}
			string str;
			bool isPercent;
			UInt32 progress;
			sync.GetCurrentStateDescription(out str, out isPercent, out progress);
			// A null or empty description leaves the dialog untouched. The progress type is only
			// reassigned when it changes.
			if (waitDialog != null && str != null && str != "")
			{
				waitDialog.LabelText = str;
				
				if (isPercent)
				{
					// Percent progress
					if (waitDialog.ProgressType != eProgressItemType.Standard)
					{
						waitDialog.ProgressType = eProgressItemType.Standard;
					}
					// In percent mode the value is copied to both the dialog and the current
					// device's ProgressValue; the device value is reset to 0 in ProcessCopyResult.
					waitDialog.ProgressValue = (int)progress;
					if (Communication.CurrentDevice.Device != null)
					{
						Communication.CurrentDevice.Device.ProgressValue = progress;
					}
				}
				else
				{
					// Marquee progress
					if (waitDialog.ProgressType != eProgressItemType.Marquee)
					{
						waitDialog.ProgressType = eProgressItemType.Marquee;
					}
				}
			}
		}

		// Process result of copy operation
		private void ProcessCopyResult(bool success)
		{
			// The timer is stopped first, so no later tick handles the same final status again.
			timer.Stop();
			if (Communication.CurrentDevice.Device != null)
			{
				Communication.CurrentDevice.Device.ProgressValue = 0;
			}
			waitDialog.LabelText = "";
			waitDialog.ProgressType = DevComponents.DotNetBar.eProgressItemType.Standard;
			waitDialog.ProgressValue = 100;
			waitDialog.CloseDialog();

			// The refresh runs for success, error and aborted runs alike.
			context.UpdateUserDataDisplayContainer(true);
			context.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

			// Device files are deleted only after a successful, non-aborted run. A delete failure
			// shows the unhandled-error message and skips the publish form. A successful but
			// aborted run shows no message at all.
			if (success && !isAborted)
			{
				try
				{
					// Delete new geocaches from device
					foreach (Communication.DeviceSupportedType type in device.SupportedNewObjects)
					{
						string[] files = device.NewObjectsFiles(type);
						if (files != null)
						{
							foreach (string filename in files)
							{
								File.Delete(filename);
							}
						}
					}
                    ShowObjectsForPublish();
				}
				catch 
				{
                    MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringUDSErrUnhandledEx, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				if (!success)
				{
					MessageBox.Show(MainFrame2007.Instance, sync.ErrorMessage, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void ShowObjectsForPublish()
		{
			// The form receives the objects the synchronization reports as copied.
			PublishNewObjectsForm form = new PublishNewObjectsForm(context, sync.ObjectsCopiedToVP);
			form.ShowDialog(MainFrame2007.Instance);
		}

		//
		// Timer tick
		//
		private void OnTimerTick(object sender, EventArgs e)
		{
			// Check synchronization status
			switch (sync.CurrentStatus)
			{
				// Statuses other than the three handled here leave the dialog as it is.
				case Synchronization.SyncStatus.SynchronizationStarted:
					// Synchronization is started, but not finished precess
					// Show part of processed data
					ShowCurrentState();
					break;
				case Synchronization.SyncStatus.SynchronizationFinished:
					// Synchronization is finished
					ProcessCopyResult(true);
					break;

				case Synchronization.SyncStatus.Error:
					// Synchronization error
					ProcessCopyResult(false);
					break;
			}

			// Check a wait dialog status for cancel button
			if (!isAborted)
			{
				// An exception from CheckStatus is treated as the user's cancel and triggers the
				// abort. The isAborted check keeps the abort from being requested again on later
				// ticks.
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
	}
}
