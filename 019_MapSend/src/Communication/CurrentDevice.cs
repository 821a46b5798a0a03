/*
 * Keeps the one connected GPS device in a static field and announces each change through
 * GPSConnectionChanged, always raised on the main frame's UI thread. A background thread polls
 * once a second for a RAPI (JCP) device while checkForJCPDevice is set. When it finds one, it
 * swaps that device in and pauses polling. FindMassStorage instead tries four mass storage device
 * types and, if one is found, replaces the current device and pauses JCP polling.
 * CheckDeviceConnection drops a device whose folder query comes back empty. A running firmware
 * update process blocks the JCP search, and when it exits the matching search runs again if no
 * device is set.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Windows.Forms;
using System.Threading;

using RAPIWrapper;

using MapSend.Multimedia;
using MapSend.Utils;

namespace MapSend.Communication
{
	class CurrentDevice
	{
		#region Fields

		// Текущее подключенное устройство
		static DeviceProtocol currentProtocol = null;
		/// <summary>
		/// Raised with a null sender and empty args whenever a device is set or dropped, through
		/// RaiseGPSConnectionChanged.
		/// </summary>
		public static event EventHandler GPSConnectionChanged;

		// Поток проверки подключения JCP устройств
		static Thread checkJCPThread = null;
		/// <summary>
		/// Pauses polling without ending the thread. It is cleared when a JCP device connects,
		/// after repeated busy errors, on DisconnectDevice and when mass storage is found.
		/// </summary>
		static bool checkForJCPDevice = true;
		/// <summary>
		/// Ends the polling loop at its next check, after the current one-second sleep.
		/// </summary>
		static bool cancelCheckJCPThread = false;

		// Update flags and values
		static Process jcpFWUpdateProcess = null;
		/// <summary>
		/// Each process field is non-null only between the Started call and the process's Exited
		/// handler.
		/// </summary>
		static Process massstorageFWUpdateProcess = null;

		// Serial number for Touch reconnection
		static string prevSerialNumber = null;

		// Timer to pause disconnection
		static System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		#endregion

		#region Properties

		public static DeviceProtocol Device
		{
			get { return currentProtocol; }
		}

		public static INewUserObjects DeviceWithNewObjectsSupport
		{
			// Null both when no device is connected and when the device does not implement
			// INewUserObjects.
			get { return currentProtocol as INewUserObjects; }
		}

		public static XmlDocument DeviceGUID
		{
			get { return currentProtocol != null ? currentProtocol.GUID : null; }
		}

		public static bool CanLoadGPX
		{
			get { return currentProtocol != null ? currentProtocol.CanLoadGPX : false; }
		}

		public static bool CanSyncData
		{
			get { return currentProtocol != null ? currentProtocol.CanSyncData : false; }
		}

		public static bool CanTransferData
		{
			get { return currentProtocol != null ? currentProtocol.CanTransferData : false; }
		}

		public static bool CanTransferMaps
		{
			get { return currentProtocol != null ? currentProtocol.CanTransferMaps : false; }
		}

		public static bool CanDisplayRMP
		{
			get { return currentProtocol != null ? currentProtocol.CanDisplayRMP : false; }
		}

        public static bool CanTransferMedia
        {
            get { return currentProtocol != null ? currentProtocol.CanTransferMedia : false; }
        }

		public static bool CanDisconnect
		{
            // True only for a connected RAPI device. Mass storage devices report false.
            get { return currentProtocol != null ? currentProtocol.Type == DeviceProtocol.DeviceType.RAPI ? true : false : false; }
		}

		public static bool CanBackupData
		{
            get { return currentProtocol != null ? currentProtocol.CanBackupData : false; }
		}

		public static DeviceProtocol.DeviceModel DeviceModel
		{
			get { return currentProtocol != null ? currentProtocol.Model : DeviceProtocol.DeviceModel.Unknown; }
		}
		#endregion

		#region Events

		public static event EventHandler DeviceContentIsChanged;

		#endregion

		#region Delegates

		private delegate void OnJCPConnectionBusyDelegate();

		#endregion

		#region Methods

		/// <summary>
		/// Calls itself again through Invoke when called from the polling thread. Nothing is shown
		/// if the main frame is disposed or has no handle yet.
		/// </summary>
		private static void OnJCPConnectionBusy()
		{
			// Show message about busy device
			if (!MainFrame2007.Instance.IsDisposed && MainFrame2007.Instance.IsHandleCreated && MainFrame2007.Instance.InvokeRequired)
			{
				MainFrame2007.Instance.Invoke(new OnJCPConnectionBusyDelegate(OnJCPConnectionBusy));
			}
			else if (!MainFrame2007.Instance.IsDisposed && MainFrame2007.Instance.IsHandleCreated)
			{
                // Show message only one time, after failing to establish connection
                DevComponents.DotNetBar.MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSErrPortBusy, Properties.Resources.StringWarning,
                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MainFrame2007.Instance.OnJCPConnectionBusy();
			}
		}

		/// <summary>
		/// Each pass sleeps, then opens a fresh RAPI connection. A device with a GUID is kept;
		/// otherwise the connection is torn down at the end of the pass.
		/// </summary>
		private static void CheckForJCPDeviceHandler()
		{
			int portBusy = 0;
			while (!cancelCheckJCPThread)
			{
				// Sleeping first means the first attempt comes one second after the thread starts.
				Thread.Sleep(1000);

				if (!checkForJCPDevice || cancelCheckJCPThread)
				{
					// The busy count restarts from zero whenever polling is paused.
					portBusy = 0;
					continue;
				}
				tnCRemoteAPIWrapper jcpAPI = new tnCRemoteAPIWrapper();
				if (jcpAPI.RapiInitEx() == 0)
				{
					portBusy = 0;
					TritonDevice newDevice = new TritonDevice(jcpAPI);
					if (newDevice.GUID != null)
					{
						if (currentProtocol != null)
						{
							currentProtocol.Dispose();
						}
						currentProtocol = newDevice;

						CompleteDeviceSearch();
						checkForJCPDevice = false;
						// Skips the teardown below, so the open connection stays with the new
						// TritonDevice.
						continue;
					}
				}
				else
				{
					uint error = jcpAPI.GetLastError();
					// Only error 5 counts toward the busy message. Any other error resets the
					// count.
					if (error == 5)
					{
						// Wait 5 seconds of connecting and show message
						portBusy++;
						// Needs five busy results in a row, about five seconds of one-second
						// polls: counts 1 to 4 wait, and count 5 triggers the message.
						if (portBusy > 4)
						{
							portBusy = 0;
							checkForJCPDevice = false; //disable auto reconnect
							OnJCPConnectionBusy();
						}
					}
					else
					{
						portBusy = 0;
					}
				}
				jcpAPI.CloseConnection();
				jcpAPI.Terminate();
				jcpAPI.RapiUninit();
				jcpAPI.Dispose();
			}
		}

		/// <summary>
		/// Does nothing while a JCP firmware update process is still running. The thread is created
		/// once; later calls only resume polling by setting the flag.
		/// </summary>
		public static void StartCheckForJCPDevice()
		{
			if (jcpFWUpdateProcess != null && !jcpFWUpdateProcess.HasExited)
			{ // JCP firmware being updated now
				return;
			}
			// Clears the reference to an update process that has already exited.
			jcpFWUpdateProcess = null;

			if (checkJCPThread == null)
			{
				checkJCPThread = new Thread(new ThreadStart(CheckForJCPDeviceHandler));
				checkJCPThread.Name = "Check JCP Thread";
				checkJCPThread.Start();
			}

			checkForJCPDevice = true;
		}

		public static bool CheckForJCPDevice
		{
			get { return checkForJCPDevice; }
			set { checkForJCPDevice = value; }
		}

		public static void CancelCheckForJCPDevice()
		{
			cancelCheckJCPThread = true;
			checkForJCPDevice = false;
		}

		/// <summary>
		/// Drops the lost device, notifies listeners and resumes JCP polling.
		/// </summary>
		private static void OnJCPConnectionFailed()
		{
			if (currentProtocol != null)
			{
				currentProtocol.Dispose();
				currentProtocol = null;
			}
			RaiseGPSConnectionChanged(null, EventArgs.Empty);

			StartCheckForJCPDevice();
		}

		/// <summary>
		/// Returns false both when no device is set and when the current device has just been
		/// dropped.
		/// </summary>
		public static bool CheckDeviceConnection()
		{
			if (currentProtocol == null)
			{
				return false;
			}

			// A mass storage device is checked through its root folder, and a RAPI device through
			// AppData. An empty or null path means the link is lost. Only the RAPI path restarts
			// the search.
			if (currentProtocol.Type != DeviceProtocol.DeviceType.RAPI)
			{
				string rootFolder = currentProtocol.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.RootFolder);
				if (rootFolder == null || rootFolder.Length == 0)
				{
					currentProtocol.Dispose();
					currentProtocol = null;
					RaiseGPSConnectionChanged(null, EventArgs.Empty);
					return false;
				}
			}
			else
			{
				string rootFolder = currentProtocol.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.AppData);
				if (rootFolder == null || rootFolder.Length == 0)
				{
					OnJCPConnectionFailed();
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Re-invokes itself on the UI thread. If the main frame is disposed, the event is dropped.
		/// </summary>
		private static void RaiseGPSConnectionChanged(object sender, EventArgs e)
		{
			if (MainFrame2007.Instance.IsDisposed)
			{
				return;
			}
			if (MainFrame2007.Instance.InvokeRequired)
			{
				MainFrame2007.Instance.Invoke(new EventHandler(RaiseGPSConnectionChanged), new object[] { sender, e });
				return;
			}
			if (GPSConnectionChanged != null)
				GPSConnectionChanged(sender, e);
		}

		/// <summary>
		/// Stops the timer and detaches itself, so each subscription fires once.
		/// </summary>
		private static void timer_Tick(object sender, EventArgs e)
		{
			// Stop the timer
			timer.Stop();

			// Remove handlers
			timer.Tick -= new EventHandler(timer_Tick);
		}

		/// <summary>
		/// Polling is paused before disposal so the polling thread does not reconnect. The event
		/// fires only if a device was actually removed.
		/// </summary>
		public static void DisconnectDevice()
		{
			// Remove device
			CheckForJCPDevice = false;
			bool invokeEventType = currentProtocol != null;
			if (currentProtocol != null)
			{
				currentProtocol.Dispose();
				currentProtocol = null;
			}
			if (invokeEventType)
				RaiseGPSConnectionChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// The notification is skipped when the new device has no GUID.
		/// </summary>
		private static void CompleteDeviceSearch()
		{
			XmlDocument deviceGuid = DeviceGUID;
			if (deviceGuid == null)
				return;

			// Notify
			RaiseGPSConnectionChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// The creators are tried in a fixed order and the first non-null result wins. If none
		/// returns a device, the current device stays as it is.
		/// </summary>
		public static void FindMassStorage()
		{
            MassStorageDevice msDevice = ExploristDevice.Create();
			if (msDevice == null)
				msDevice = CompassDevice.Create();
            if (msDevice == null)
                msDevice = TouchDevice.Create();
            if (msDevice == null)
                msDevice = MiniULCDevice.Create();
			if (msDevice == null)
				return;

			if (currentProtocol != null)
			{
                // The same mass storage drive is already current, so nothing changes and no event
                // is raised.
                if (currentProtocol is MassStorageDevice && (currentProtocol as MassStorageDevice).DriveLetter == msDevice.DriveLetter)
					return;

				// Saves the serial number of the outgoing device before it is disposed.
				prevSerialNumber = GPSInfoReader.GetSerialNumber(currentProtocol.GUID);

				currentProtocol.Dispose(); // This disconnects device
				currentProtocol = null;
			}
			currentProtocol = msDevice;

			CompleteDeviceSearch();
			CheckForJCPDevice = false; // Stop searching for JCP device
		}

		#region Update Firmware

		/// <summary>
		/// Runs when the JCP update process exits. It restarts the JCP search only if no device has
		/// appeared meanwhile.
		/// </summary>
		private static void JCPFWUpdateExited(object sender, EventArgs e)
		{
			jcpFWUpdateProcess = null;

			if (Device == null) // No device in USB mode yet, start looking for JCP again
			{
				StartCheckForJCPDevice();
			}
		}

		/// <summary>
		/// Detaches the handler from any earlier process so its exit can no longer clear the new
		/// reference.
		/// </summary>
		public static void JCPFWUpdateStarted(Process updateProcess)
		{
			// unsubscribe from previous process
			if (jcpFWUpdateProcess != null)
			{
				jcpFWUpdateProcess.Exited -= new EventHandler(JCPFWUpdateExited);
			}

			jcpFWUpdateProcess = updateProcess;
			jcpFWUpdateProcess.Exited += new EventHandler(JCPFWUpdateExited);
		}

		/// <summary>
		/// Runs when the mass storage update exits. It searches for mass storage again only if no
		/// device is set.
		/// </summary>
		private static void MassStorageUpdateExited(object sender, EventArgs e)
		{
			massstorageFWUpdateProcess = null;

			if (Device == null) // No device yet, look for mass storage device again
			{
				FindMassStorage();
			}
		}

		public static void MassStorageUpdateStarted(Process updateProcess)
		{
			// unsubscribe from previous process
			if (massstorageFWUpdateProcess != null)
			{
				massstorageFWUpdateProcess.Exited -= new EventHandler(MassStorageUpdateExited);
			}

			massstorageFWUpdateProcess = updateProcess;
			massstorageFWUpdateProcess.Exited += new EventHandler(MassStorageUpdateExited);
		}

		#endregion


		/// <summary>
		/// Returns fixed device-side folders under the SD card root, or null for any other media
		/// type.
		/// </summary>
		public static string GetMediaFolderPath(MediaType folderType)
		{
			switch (folderType)
			{
				case MediaType.Audio:
					{
						return "\\SDMMC\\My Music\\";
					}
				case MediaType.Recording:
					{
                        return "\\SDMMC\\My Music\\Recordings\\";
					}
				case MediaType.Image:
					{
                        return "\\SDMMC\\My Pictures\\";
					}
				case MediaType.Video:
					{
                        return "\\SDMMC\\My Video\\";
					}
				default:
					{
						return null;
					}
			}
		}

		/// <summary>
		/// Unlike GPSConnectionChanged, this event is raised directly on the caller's thread.
		/// </summary>
		public static void RiseDeviceContentIsChangedEvent(object sender, EventArgs args)
		{
			if (DeviceContentIsChanged != null)
				DeviceContentIsChanged(sender, args);
		}
		#endregion
	}
}
