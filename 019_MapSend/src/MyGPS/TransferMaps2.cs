/*
 * A WinForms screen that lists maps on the PC and maps on the connected GPS device side by side,
 * and lets the user copy selected maps in either direction and delete maps on the device. The
 * constructor creates a TransferMapsManager, registers the list groups and subscribes to the
 * device-connection and maps-container events. ActivateTransferMaps creates the control and calls
 * Start, which pauses unit data updates, opens the connection and then fills both lists through
 * SetData. Each list is built in two stages: InitPCMapsList or InitGPSMapsList gathers files into
 * a MapsList, and UpdatePCMapList or UpdateDeviceMapList turns those entries into ListViewItems.
 * Each item's Tag holds its TransferMapInfo, which the copy and delete handlers read back. Dispose
 * unsubscribes the events and resumes updates through FreeResources.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using MapEngine;
using MapInfoAccess;
using MapSend.Communication;
using MapSend.Properties;
using MapSend.Utils;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using FileInfo = MapSend.Communication.DeviceProtocol.FileInfo;

namespace MapSend.MyGPS
{
	public class TransferMaps2 : MapSend.PrintableControl
	{
		MapSendContext mapsendContext;
		/// <summary>
		/// Performs the connection, device listing, copying and deleting; its CopiedMaps list is
		/// read after every copy to decide where focus goes.
		/// </summary>
		TransferMapsManager manager;

		public TransferMaps2(MapSendContext context)
		{
			InitializeComponent();
			mapsendContext = context;
			// The manager must exist before the IsTriton checks below and before Start calls
			// OpenConnection.
			manager = new TransferMapsManager(mapsendContext);

			SetPanelsSize();

			// On this model the Refresh button stays disabled, but the lists are still loaded by
			// Start and reloaded by OnGPSConnected.
			if (CurrentDevice.DeviceModel == DeviceProtocol.DeviceModel.LCH_0)
				buttonRefresh.Enabled = false;

			// Groups appear in the order they are added here; the field initializers that create
			// them run before this constructor body, so they already exist.
			listViewPC.Groups.Add(VPBaseGroup);
			listViewPC.Groups.Add(VPBackupBaseGroup);
			listViewPC.Groups.Add(VPDetailedGroup);
			listViewPC.Groups.Add(VPPOIGroup);
			listViewPC.Groups.Add(VPRasterGroup);
			listViewPC.Groups.Add(VPUnknownGroup);

			listViewDevice.Groups.Add(GPSBaseGroup);
			listViewDevice.Groups.Add(GPSDetailedGroup);
			listViewDevice.Groups.Add(GPSPOIGroup);
			listViewDevice.Groups.Add(GPSRasterGroup);
			listViewDevice.Groups.Add(GPSUnknownGroup);

			// The memory and SD-card labels are shown only for Triton devices, although
			// UpdateDeviceMapList writes their text in every case.
			if (manager.IsTriton)
			{
				labelDeviceFreeSpaceMemory.Visible = true;
				labelDeviceTotalSpaceMemory.Visible = true;
				labelMemory.Visible = true;
				labelSDCard.Visible = true;
			}
			else
			{
				labelDeviceFreeSpaceMemory.Visible = false;
				labelDeviceTotalSpaceMemory.Visible = false;
				labelMemory.Visible = false;
				labelSDCard.Visible = false;
			}

			// Both subscriptions are removed in FreeResources; until then the handlers check
			// IsDisposed before they touch the UI.
			CurrentDevice.GPSConnectionChanged += OnGPSConnected;
			mapsendContext.MapsContainerChanged += OnMapsContainerChanged;
		}

		public bool Start(bool displayMessAboutSDCard)
		{
			// Pauses unit data updates while this screen is active; FreeResources resumes them
			// with UpdateData(false) when the control is disposed.
			mapsendContext.UnitDataManager.StopUpdate();
		
			// Because of short-circuit evaluation, SetData runs only after the connection opens
			// successfully.
			bool result = OpenConnection() && SetData();

			if (!result)
				CurrentDevice.CheckDeviceConnection();
			return result;
		}

		/// <summary>
		/// Works as a toggle. If the screen is already active, it switches back to the main window
		/// control and returns the existing instance. Otherwise it requires a connected device,
		/// builds the control, and makes it active only when Start succeeds and the control has not
		/// been disposed in the meantime. The new instance is returned even when Start fails.
		/// </summary>
		public static TransferMaps2 ActivateTransferMaps(MapSendContext mapsendContext, bool forbidNoSDWarning)
		{
			MainFrame2007 mainFrame = MainFrame2007.Instance;
			TransferMaps2 transferMaps = mainFrame.ActiveMainControl as TransferMaps2;

			if (transferMaps == null)
			{
				if (CurrentDevice.Device == null)
				{
					MessageBoxEx.Show(mainFrame, Resources.stringGPSErrNotConnected, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}

				transferMaps = new TransferMaps2(mapsendContext);

				transferMaps.Dock = DockStyle.Fill;

				if (!transferMaps.IsDisposed)
					if (transferMaps.Start(!forbidNoSDWarning))
						if (!transferMaps.IsDisposed)
							mainFrame.ActiveMainControl = transferMaps;
			}
			else
				mainFrame.ActiveMainControl = mainFrame.MainWindowControl;

			return transferMaps;
		}

		/// <summary>
		/// Does not dispose the control; it only asks the main frame to switch back to its main
		/// view.
		/// </summary>
		private void Close()
		{
			MainFrame2007.Instance.SwitchToMainView();
		}

		/// <summary>
		/// Selects the first device base map and runs the copy-to-PC handler directly; that handler
		/// ignores its sender and event arguments, so nulls are passed. Items that were already
		/// selected in the device list stay selected and are copied as well. Returns false when no
		/// base map is listed.
		/// </summary>
		public bool CopyBaseMapFromDeviceToVP()
		{
			if (GPSBaseGroup.Items.Count == 0)
				return false;
			GPSBaseGroup.Items[0].Selected = true;
			buttonCopyToVantagePoint_Click(null, null);
			return true;
		}

		private void FreeResources()
		{
			CurrentDevice.GPSConnectionChanged -= OnGPSConnected;
			mapsendContext.MapsContainerChanged -= OnMapsContainerChanged;
			mapsendContext.UnitDataManager.UpdateData(false);
		}

		private void SetPanelsSize()
		{
			// Example: with a width of 920, each panel gets (920 - 120) / 2 = 400 px, which leaves
			// 120 px in the middle. A 100 px button centred at 460 gets Left = 410. All three
			// buttons share that Left value, so they form a column.
			int width = ClientSize.Width;
			groupPanelPC.Width = (width - 120) / 2;
			groupPanelDevice.Width = (width - 120) / 2;

            int centerOffsetX = width / 2;
            int buttonWidth = buttonCopyToMyGPS.Width;

            buttonCopyToMyGPS.Left = centerOffsetX - buttonWidth / 2;
			buttonCopyToVantagePoint.Left = buttonCopyToMyGPS.Left;
			buttonDeleteOnDevice.Left = buttonCopyToMyGPS.Left;
		}

		/// <summary>
		/// If the user cancels, the screen stays open. Any other failure switches back to the main
		/// view. On success, all action buttons are disabled and both selections are cleared,
		/// because the lists are about to be rebuilt.
		/// </summary>
		bool OpenConnection()
		{
			bool isCancelled;
			if (!manager.OpenConnection(out isCancelled))
			{
				if (!isCancelled)
					Close();
				return false;
			}

			buttonCopyToMyGPS.Enabled = false;
			buttonCopyToVantagePoint.Enabled = false;
			buttonDeleteOnDevice.Enabled = false;
			listViewPC.SelectedItems.Clear();
			listViewDevice.SelectedItems.Clear();
			groupPanelDevice.Text = Resources.stringMapCopyMyGPS;
			// The model name read from the device GUID is the title the device panel ends up with.
			groupPanelDevice.Text = Utils.GPSInfoReader.GetModelName(CurrentDevice.Device.GUID);
			return true;
		}

		/// <summary>
		/// Removes container entries whose local file no longer exists; web-service maps are exempt
		/// because they have no local file. After each deletion the scan restarts from index 0,
		/// since DeleteMap shifts the indices. It stops only when a full pass finds nothing to
		/// remove. MapsContainerChanged is raised once after all removals. This control is itself
		/// subscribed to that event, so raising it can lead back into UpdatePCMapList. Returns
		/// false if anything was removed.
		/// </summary>
		bool CheckMapsContainer()
		{
			bool completed = false;
			bool result = false;
			while (!completed)
			{
				completed = true;
				MapsContainer mapsContainer = mapsendContext.MapsContainer;
				for (int i = 0; i < mapsContainer.Size; i++)
				{
					MapInfo mapInfo = mapsContainer.At(i);
					if (!File.Exists(mapInfo.map_path) && !mapInfo.IsWebService())
					{
						mapsendContext.DeleteMap(mapInfo, false);
						result = true;
						completed = false;
						break;
					}
				}
			}

			if (result)
				mapsendContext.RaiseMapsContainerChanged(this);

			return !result;
		}

		/// <summary>
		/// FileInfo.Length throws when the file does not exist, so every caller checks File.Exists
		/// first.
		/// </summary>
		private ulong GetFileSize(string path)
		{
			System.IO.FileInfo info = new System.IO.FileInfo(path);
			return (ulong)info.Length;
		}

		/// <summary>
		/// Groups files into list entries. Files that share a product name become one entry whose
		/// size is the sum of their sizes. Sort relies on TransferMapInfo's own comparison.
		/// </summary>
		class MapsList : List<TransferMapInfo>
		{
			/// <summary>
			/// Linear search with a case-sensitive name match; returns the first match, or null
			/// when there is none.
			/// </summary>
			public TransferMapInfo GetByName(string name)
			{
				foreach (TransferMapInfo map in this)
					if (map.name == name)
						return map;
				return null;
			}

			/// <summary>
			/// POI and LightLayer files are folded into Detailed. Base maps never merge, because
			/// their product name is cleared, so each base file becomes its own entry named after
			/// the file. Example: two Detailed files with product "X" of 3 MB and 2 MB produce one
			/// entry "X" of 5 MB. The entry keeps the type and isBackup value of its first file.
			/// </summary>
			public void AddMap(string product, string path, MapType type, ulong size, bool isBackup)
			{
				if (type == MapType.POI || type == MapType.LightLayer)
					type = MapType.Detailed;
				if (type == MapType.Base)
					product = "";

				if (product != "")
				{
						TransferMapInfo info = GetByName(product);
						if (info != null)
						{
							info.files.Add(new TransferMapInfo.FileInfo(path, size));
							info.size += size;
							return;
						}
				}

				TransferMapInfo newInfo = new TransferMapInfo();
				newInfo.files.Add(new TransferMapInfo.FileInfo(path, size));

				newInfo.isBackup = isBackup;

					if (product != "")
					{
						newInfo.name = product;
						newInfo.hasProductName = true;
					}
					else
					{
						newInfo.name = Path.GetFileName(path);
						newInfo.hasProductName = false;
					}

				newInfo.size = size;
				newInfo.type = type;

				Add(newInfo);
			}

			/// <summary>
			/// Precondition: an entry whose name equals the product must already exist, so AddMap
			/// for that product has to run first; otherwise this throws. A path that is already
			/// listed (compared case-insensitively) is ignored, so a skin shared by several map
			/// files is counted once.
			/// </summary>
			public void AddSkinFile(string product, string path, ulong size)
			{
				if (product == null || product == "")
					throw new Exception("To add a skin file you should specify the product name");

				TransferMapInfo info = GetByName(product);
				if (info == null)
					throw new Exception("The product name \"" + product + "\" is absent");

				foreach (TransferMapInfo.FileInfo fileInfo in info.files)
					if (fileInfo.path.ToLower() == path.ToLower())
						return;
				info.files.Add(new TransferMapInfo.FileInfo(path, size));
				info.size += size;
			}
		}

		/// <summary>
		/// Rebuilt on every refresh; the entries become the Tags of the list items.
		/// </summary>
		MapsList pcMaps = new MapsList();
		MapsList gpsMaps = new MapsList();

		ListViewGroup VPBaseGroup = new ListViewGroup(Resources.stringMapsBackground);
		ListViewGroup VPBackupBaseGroup = new ListViewGroup(Resources.stringMapsBackgroundBackup);
		ListViewGroup VPDetailedGroup = new ListViewGroup(Resources.stringMapsDetailed);
		ListViewGroup VPPOIGroup = new ListViewGroup(Resources.stringMapsPOI);
		ListViewGroup VPRasterGroup = new ListViewGroup(Resources.stringMapsRaster);
		ListViewGroup VPUnknownGroup = new ListViewGroup(Resources.stringCommonUnknown);

		ListViewGroup GPSBaseGroup = new ListViewGroup(Resources.stringMapsBackground);
		ListViewGroup GPSDetailedGroup = new ListViewGroup(Resources.stringMapsDetailed);
		ListViewGroup GPSPOIGroup = new ListViewGroup(Resources.stringMapsPOI);
		ListViewGroup GPSRasterGroup = new ListViewGroup(Resources.stringMapsRaster);
		ListViewGroup GPSUnknownGroup = new ListViewGroup(Resources.stringCommonUnknown);

		/// <summary>
		/// Clears the list first. If CheckMapsContainer removes stale entries, it returns false
		/// before anything is added. The Empty.mgi file in the application folder is never listed.
		/// </summary>
		bool InitPCMapsList()
		{
			pcMaps.Clear();

			if (!CheckMapsContainer())
				return false;

			MapsContainer mapsContainer = mapsendContext.MapsContainer;
			for (int i = 0; i < mapsContainer.Size; i++)
			{
				MapInfo mapInfo = mapsContainer.At(i);

				if (File.Exists(mapInfo.map_path) && mapInfo.map_path != (Application.StartupPath + @"\Empty.mgi"))
				{
					pcMaps.AddMap(mapInfo.Product, mapInfo.map_path, mapInfo.map_type, GetFileSize(mapInfo.map_path), false);

					// Skin files are attached only for non-Triton devices, and only for maps that
					// have a product name.
					if (!manager.IsTriton && mapInfo.Product != "" && mapInfo.SkinDay != "")
					{
						string skinPath = Path.GetDirectoryName(mapInfo.map_path) + @"\" + mapInfo.SkinDay;
						if (File.Exists(skinPath))
							pcMaps.AddSkinFile(mapInfo.Product, skinPath, GetFileSize(skinPath));
					}
					if (!manager.IsTriton && mapInfo.Product != "" && mapInfo.SkinNight != "")
					{
						string skinPath = Path.GetDirectoryName(mapInfo.map_path) + @"\" + mapInfo.SkinNight;
						if (File.Exists(skinPath))
							pcMaps.AddSkinFile(mapInfo.Product, skinPath, GetFileSize(skinPath));
					}
				}
			}

			// The folder path is built by plain concatenation, so it names a subfolder only when
			// MapsFolder ends with a separator. On Triton, every .mgi file found there is listed
			// as a backup base map.
			if (manager.IsTriton && Directory.Exists(UserProfile.CurrentProfile.MapsFolder + "Backup"))
			{
				string[] files = Directory.GetFiles(UserProfile.CurrentProfile.MapsFolder + "Backup");
				foreach (string file in files)
					if (Path.GetExtension(file).ToLower() == ".mgi")
						pcMaps.AddMap(ImageManager.GetProductName(file), file, MapType.Base, GetFileSize(file), true);
			}

			pcMaps.Sort();

			return true;
		}

		/// <summary>
		/// Returns false and leaves gpsMaps untouched if the device listing fails. Pass 0 reads
		/// internal memory and pass 1 reads the SD card; a null list is skipped.
		/// </summary>
		bool InitGPSMapsList()
		{
			List<FileInfo> mapsList;
			List<FileInfo> mapsListOnSD;
			if (!manager.GetMapsFromDevice(out mapsList, out mapsListOnSD))
				return false;

			gpsMaps.Clear();

			for (int listID = 0; listID < 2; listID++)
			{
				bool isMemoryMap = listID == 0;
				List<FileInfo> maps = isMemoryMap ? mapsList : mapsListOnSD;
				if (maps != null)
				{
					foreach (FileInfo fileInfo in maps)
					{
						string fileExt = Path.GetExtension(fileInfo.filePath).ToLower();

						string productName = "";
						string dayFileName = "";
						string nightFileName = "";

						// On Triton the product and skin names stay empty, so each device file
						// becomes its own entry named after the file.
						if (!manager.IsTriton)
						{
							productName = ImageManager.GetProductName(fileInfo.filePath);
							dayFileName = ImageManager.GetSkinFileName(fileInfo.filePath, MapSkinType.Day);
							nightFileName = ImageManager.GetSkinFileName(fileInfo.filePath, MapSkinType.Night);
						}

						switch (fileExt)
						{
							case ".mgi":
								// по какой-то причине устройство иногда выдает пустую карту и, главное, в первом разделе памяти...
								// ни в коем случае её нельзя показывать пользователю, только ошибки вызывает
								if (isMemoryMap && fileInfo.filePath.ToLower().EndsWith(@"hdd\map_data\empty.mgi"))
									break;

								gpsMaps.AddMap(productName, fileInfo.filePath, MapType.Base, fileInfo.fileSize, false);

								break;
							// These four extensions are all shown as detailed maps; files with any
							// other extension are not listed.
							case ".tpo":
							case ".imi":
							case ".poi":
							case ".lgt":
								gpsMaps.AddMap(productName, fileInfo.filePath, MapType.Detailed, fileInfo.fileSize, false);

								break;
							case ".rmp":
								gpsMaps.AddMap(productName, fileInfo.filePath, MapType.Raster, fileInfo.fileSize, false);

								break;
						}

						if (!manager.IsTriton && productName != "" && dayFileName != "")
						{
							string skinPath = Path.GetDirectoryName(fileInfo.filePath) + @"\" + dayFileName;
							if (File.Exists(skinPath))
								gpsMaps.AddSkinFile(productName, skinPath, GetFileSize(skinPath));
						}
						if (!manager.IsTriton && productName != "" && nightFileName != "")
						{
							string skinPath = Path.GetDirectoryName(fileInfo.filePath) + @"\" + nightFileName;
							if (File.Exists(skinPath))
								gpsMaps.AddSkinFile(productName, skinPath, GetFileSize(skinPath));
						}
					}
				}
			}

			gpsMaps.Sort();

			PostProcessGPSMapsList();

			return true;
		}

		void PostProcessGPSMapsList()
		{
		}

		void UpdatePCMapList()
		{
			// The result of InitPCMapsList is ignored, so the view always shows whatever pcMaps
			// holds afterwards.
			InitPCMapsList();

			// BeginUpdate and EndUpdate prevent the list from redrawing once per added item.
			listViewPC.BeginUpdate();
			listViewPC.Items.Clear();

			foreach (TransferMapInfo info in pcMaps)
			{
				// The Tag links the row back to its entry for the copy handlers and for
				// SetFocusAfterCopying.
				ListViewItem item = new ListViewItem(new string[] { info.name, Common.FormateFileSize(info.size) });
				item.Tag = info;

				switch (info.type)
				{
					case MapType.Base:
						item.Group = info.isBackup ? VPBackupBaseGroup : VPBaseGroup;
						break;
					case MapType.Detailed:
						item.Group = VPDetailedGroup;
						break;
					case MapType.POI:
						item.Group = VPPOIGroup;
						break;
					case MapType.Raster:
						item.Group = VPRasterGroup;
						break;
				}

				listViewPC.Items.Add(item);
			}
			listViewPC.EndUpdate();

			long freeSpace, totalSpace, totalBytes;
			// The PC space labels describe the disk that holds the profile's maps folder.
			Common.GetDiskFreeSpace(UserProfile.CurrentProfile.MapsFolder, out freeSpace, out totalSpace, out totalBytes);
			labelPCTotalSpace.Text = Common.FormateFileSize((ulong)totalSpace);
			labelPCFreeSpace.Text = Common.FormateFileSize((ulong)freeSpace);

			// The rebuilt list has no selection, so copying to the device is disabled until the
			// user selects a map again.
			buttonCopyToMyGPS.Enabled = false;
		}

		/// <summary>
		/// Returns false in two cases: when the device listing fails, the list view is left as it
		/// was; when the space query fails, the list has already been rebuilt but the space labels
		/// are blanked.
		/// </summary>
		bool UpdateDeviceMapList()
		{
			if (!InitGPSMapsList())
				return false;

			listViewDevice.BeginUpdate();
			listViewDevice.Items.Clear();

			foreach (TransferMapInfo info in gpsMaps)
			{
				ListViewItem item = new ListViewItem(new string[] { info.name, Common.FormateFileSize(info.size) });
				item.Tag = info;

				switch (info.type)
				{
					case MapType.Base:
						item.Group = GPSBaseGroup;
						break;
					case MapType.Detailed:
						item.Group = GPSDetailedGroup;
						break;
					case MapType.POI:
						item.Group = GPSPOIGroup;
						break;
					case MapType.Raster:
						item.Group = GPSRasterGroup;
						break;
				}

				listViewDevice.Items.Add(item);
			}
			listViewDevice.EndUpdate();

			ulong availableMemory;
			ulong availableStorageMemory;
			ulong memorySize;
			ulong storageMemorySize;

			if (!manager.GetDeviceSpaceInfo(out availableMemory, out availableStorageMemory, out memorySize, out storageMemorySize))
			{
				labelDeviceTotalSpace.Text = "";
				labelDeviceFreeSpace.Text = "";
				return false;
			}

			// The first label pair shows availableMemory and availableStorageMemory, and the
			// memory pair shows memorySize and storageMemorySize, in the order the manager returns
			// them.
			labelDeviceTotalSpace.Text = Common.FormateFileSize(availableMemory);
			labelDeviceFreeSpace.Text = Common.FormateFileSize(availableStorageMemory);

			labelDeviceTotalSpaceMemory.Text = Common.FormateFileSize(memorySize);
			labelDeviceFreeSpaceMemory.Text = Common.FormateFileSize(storageMemorySize);

			buttonCopyToVantagePoint.Enabled = false;
			buttonDeleteOnDevice.Enabled = false;

			return true;
		}

		bool SetData()
		{
			// The PC list is always rebuilt; only a failure on the device side closes the screen.
			UpdatePCMapList();
			if (!UpdateDeviceMapList())
			{
				Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// When something was copied, focus goes to the first item in the target list whose entry
		/// contains the last copied path. If nothing matches, focus is left as it was. When nothing
		/// was copied, focus returns to the source list.
		/// </summary>
		void SetFocusAfterCopying(bool toDevice, List<string> copiedMaps)
		{
			GroupPanel groupPanel = toDevice ? groupPanelDevice : groupPanelPC;
			ListView listView = toDevice ? listViewDevice : listViewPC;
			bool pass = copiedMaps.Count > 0;
			if (pass && listView.Items.Count > 0)
			{
				for (int i = 0; i < listView.Items.Count; i++)
				{
					TransferMapInfo info = listView.Items[i].Tag as TransferMapInfo;
					if (info.IsContain(copiedMaps[copiedMaps.Count - 1]))
					{
						groupPanel.Focus();
						listView.Focus();
						listView.Items[i].Selected = true;
						listView.Items[i].Focused = true;
						break;
					}
				}
			}

			if (!pass)
			{
				if (toDevice)
				{
					groupPanelPC.Focus();
					listViewPC.Focus();
				}
				else
				{
					groupPanelDevice.Focus();
					listViewDevice.Focus();
				}
			}
		}

		/// <summary>
		/// Only the MapIsNotExist and NoSDCard statuses are handled; any other status is ignored
		/// without a message.
		/// </summary>
		void ProcessCopyingException(TransferMapException ex)
		{
			switch (ex.status)
			{
				case TransferMapResult.MapIsNotExist:
					MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringMapCopyErrNotExist, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					if (ex.isMapOnDevice)
					{
						if (!UpdateDeviceMapList())
							Close();
					}
					else
					{
						// A missing PC map is removed from the container. Raising the change event
						// then lets subscribers such as this control refresh the PC list.
						MapInfo mapInfo = mapsendContext.MapsContainer.FindByPath(ex.mapPath);
						if (mapInfo != null)
						{
							mapsendContext.DeleteMap(mapInfo, false);
							mapsendContext.RaiseMapsContainerChanged(this);
						}
					}
					return;
				case TransferMapResult.NoSDCard:
					MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringMapCopyWarnNoSDCard, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
			}
		}

		private void TransferMaps_Resize(object sender, EventArgs e)
		{
			SetPanelsSize();
		}

		/// <summary>
		/// Gathers the selected PC entries. The device list is refreshed only when CopyMaps reports
		/// success, and a failed refresh closes the screen. Focus is adjusted even after an
		/// exception.
		/// </summary>
		private void buttonCopyToMyGPS_Click(object sender, EventArgs e)
		{
			List<TransferMapInfo> mapsToCopy = new List<TransferMapInfo>();

			foreach (ListViewItem item in listViewPC.SelectedItems)
			{
				TransferMapInfo info = item.Tag as TransferMapInfo;
				if (info != null)
					mapsToCopy.Add(info);
			}

			try
			{
				if (manager.CopyMaps(mapsToCopy, true))
					if (!UpdateDeviceMapList())
						Close();
			}
			catch (TransferMapException e1)
			{
				ProcessCopyingException(e1);
			}

			SetFocusAfterCopying(true, manager.CopiedMaps);
		}

		/// <summary>
		/// A successful copy from the device refreshes only the PC list.
		/// </summary>
		private void buttonCopyToVantagePoint_Click(object sender, EventArgs e)
		{
			List<TransferMapInfo> mapsToCopy = new List<TransferMapInfo>();

			foreach (ListViewItem item in listViewDevice.SelectedItems)
			{
				TransferMapInfo info = item.Tag as TransferMapInfo;
				if (info != null)
					mapsToCopy.Add(info);
			}

			try
			{
				 if (manager.CopyMaps(mapsToCopy, false))
					UpdatePCMapList();
			}
			catch (TransferMapException e1)
			{
				ProcessCopyingException(e1);
			}

			SetFocusAfterCopying(false, manager.CopiedMaps);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Runs on every connection change. It sets CopyingCancelled on any current device so that
		/// a copy in progress stops, then reconnects and reloads; the failure paths call Close
		/// themselves.
		/// </summary>
		private void OnGPSConnected(object sender, EventArgs e)
		{
			if (!IsDisposed)
			{
				if (CurrentDevice.Device != null)
					CurrentDevice.Device.CopyingCancelled = true;

				OpenConnection();
				SetData();
			}
		}

		private void OnMapsContainerChanged(object sender, EventArgs e)
		{
			if (!IsDisposed)
				UpdatePCMapList();
		}

		/// <summary>
		/// Only one side appears active at a time: selecting on the device side hides the PC
		/// selection and disables copying to the device.
		/// </summary>
		private void listViewDevice_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			buttonCopyToVantagePoint.Enabled = listViewDevice.SelectedItems.Count > 0;
			buttonDeleteOnDevice.Enabled = listViewDevice.SelectedItems.Count > 0;
			if (e.IsSelected)
			{
				listViewPC.HideSelection = true;
				buttonCopyToMyGPS.Enabled = false;
				listViewDevice.HideSelection = false;
			}
		}

		private void listViewPC_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Copying to the device also requires a connected device, not just a selection.
			buttonCopyToMyGPS.Enabled = CurrentDevice.Device != null && listViewPC.SelectedItems.Count > 0;
			if (e.IsSelected)
			{
				listViewDevice.HideSelection = true;
				buttonCopyToVantagePoint.Enabled = false;
				buttonDeleteOnDevice.Enabled = false;
				listViewPC.HideSelection = false;
			}
		}

		/// <summary>
		/// Precondition: at least one device item is selected; otherwise selected[count - 1]
		/// throws. Selected items are ordered by index. If the last selected item is not the list's
		/// last item, the item after it is chosen. Example: six items with 1 and 2 selected gives
		/// 3. If the selection ends at the last item and has gaps, the item just below its highest
		/// contiguous block is chosen: {1,4,5} gives 3. A contiguous selection such as {3,4,5}
		/// gives 2. A name is returned because indices change when the list is rebuilt.
		/// </summary>
		private string ObtainMapToSelectAfterDeleting()
		{
			int indexToSelect = -1;
			ListView.SelectedListViewItemCollection selected = listViewDevice.SelectedItems;
			int count = selected.Count;
			int lowerIndex = selected[count - 1].Index;
			if (lowerIndex < listViewDevice.Items.Count - 1)
				indexToSelect = lowerIndex + 1;
			else
			{
				if (selected[count - 1].Index - selected[0].Index >= count)
				{
					for (int i = count - 2; i >= 0; --i)
						if (selected[i + 1].Index != selected[i].Index + 1)
						{
							indexToSelect = selected[i + 1].Index - 1;
							break;
						}
				}
				else
					indexToSelect = selected[0].Index - 1;
			}

			if (indexToSelect >= 0 && indexToSelect < listViewDevice.Items.Count)
			{
				TransferMapInfo mapInfo = listViewDevice.Items[indexToSelect].Tag as TransferMapInfo;
				if (mapInfo != null)
					return mapInfo.name;
			}
			return null;
		}

		/// <summary>
		/// The neighbour is picked before deleting, because the refresh afterwards clears the
		/// selection.
		/// </summary>
		private void buttonDeleteOnDevice_Click(object sender, EventArgs e)
		{
			bool listUpdated = false;
			bool pcListUpdated = false;

			string mapNameToSelectAfterDeleting = null;

			List<TransferMapInfo> mapsToDelete = new List<TransferMapInfo>(listViewDevice.SelectedItems.Count);
			foreach(ListViewItem selectedItem in listViewDevice.SelectedItems)
			{
				TransferMapInfo map = selectedItem.Tag as TransferMapInfo;
				if (map != null)
					mapsToDelete.Add(map);
			}

			mapNameToSelectAfterDeleting = ObtainMapToSelectAfterDeleting();

			try
			{
				manager.DeleteMapsOnDevice(mapsToDelete, out listUpdated, out pcListUpdated);
			}
			catch (TransferMapException e1)
			{
				ProcessCopyingException(e1);
				// Both handled statuses can leave the device list out of date, so it is reloaded
				// here.
				if (e1.status == TransferMapResult.MapIsNotExist || e1.status == TransferMapResult.NoSDCard)
					UpdateDeviceMapList();
			}

			if (pcListUpdated)
				UpdatePCMapList();

			if (listUpdated)
			{
				UpdateDeviceMapList();
				// Raised only when the manager reports that the device list changed.
				CurrentDevice.RiseDeviceContentIsChangedEvent(this, null);

				if (listViewDevice.Items.Count > 0 && mapNameToSelectAfterDeleting != null)
				{
					groupPanelDevice.Focus();
					listViewDevice.Focus();
					// There is no break, so every item with a matching name ends up selected.
					for (int i = 0; i < listViewDevice.Items.Count; i++)
					{
						TransferMapInfo info = listViewDevice.Items[i].Tag as TransferMapInfo;
						if (info != null && info.name == mapNameToSelectAfterDeleting)
						{
							listViewDevice.Items[i].Selected = true;
							listViewDevice.Items[i].Focused = true;
						}
					}
				}
			}
			else
			{
				groupPanelDevice.Focus();
				listViewDevice.Focus();
			}
		}

		/// <summary>
		/// Mirrors the selection handler, so that entering either list by keyboard or mouse updates
		/// the buttons the same way.
		/// </summary>
		private void listViewPC_Enter(object sender, EventArgs e)
		{
			listViewPC.HideSelection = false;
			buttonCopyToMyGPS.Enabled = CurrentDevice.Device != null && listViewPC.SelectedItems.Count > 0;
			listViewDevice.HideSelection = true;
			buttonCopyToVantagePoint.Enabled = false;
			buttonDeleteOnDevice.Enabled = false;
		}

		private void listViewDevice_Enter(object sender, EventArgs e)
		{
			listViewDevice.HideSelection = false;
			buttonCopyToVantagePoint.Enabled = listViewDevice.SelectedItems.Count > 0;
			buttonDeleteOnDevice.Enabled = listViewDevice.SelectedItems.Count > 0;
			listViewPC.HideSelection = true;
			buttonCopyToMyGPS.Enabled = false;
		}

		/// <summary>
		/// Reloads both lists over the existing connection without reopening it.
		/// </summary>
		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			SetData();
		}

		/// <summary>
		/// FreeResources runs only on an explicit Dispose, so the event subscriptions and the
		/// paused updates are undone on that path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				FreeResources();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferMaps2));
            this.labelMemory = new DevComponents.DotNetBar.LabelX();
            this.labelDeviceFreeSpaceMemory = new DevComponents.DotNetBar.LabelX();
            this.labelDeviceTotalSpaceMemory = new DevComponents.DotNetBar.LabelX();
            this.columnHeaderGPSMapSize = new System.Windows.Forms.ColumnHeader();
            this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
            this.listViewDevice = new System.Windows.Forms.ListView();
            this.columnHeaderGPSMapName = new System.Windows.Forms.ColumnHeader();
            this.labelSDCard = new DevComponents.DotNetBar.LabelX();
            this.buttonDeleteOnDevice = new DevComponents.DotNetBar.ButtonX();
            this.buttonCopyToVantagePoint = new DevComponents.DotNetBar.ButtonX();
            this.buttonCopyToMyGPS = new DevComponents.DotNetBar.ButtonX();
            this.labelDeviceFreeSpace = new DevComponents.DotNetBar.LabelX();
            this.labelDeviceTotalSpace = new DevComponents.DotNetBar.LabelX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.listViewPC = new System.Windows.Forms.ListView();
            this.columnHeaderPCMapName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPCMapSize = new System.Windows.Forms.ColumnHeader();
            this.buttonRefresh = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.panelPCSizes = new DevComponents.DotNetBar.PanelEx();
            this.labelPCFreeSpace = new DevComponents.DotNetBar.LabelX();
            this.labelPCTotalSpace = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.groupPanelDevice = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.groupPanelPC = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
            this.panelEx3.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.panelPCSizes.SuspendLayout();
            this.groupPanelDevice.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.groupPanelPC.SuspendLayout();
            this.panelExHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMemory
            // 
            resources.ApplyResources(this.labelMemory, "labelMemory");
            this.labelMemory.Name = "labelMemory";
            // 
            // labelDeviceFreeSpaceMemory
            // 
            resources.ApplyResources(this.labelDeviceFreeSpaceMemory, "labelDeviceFreeSpaceMemory");
            this.labelDeviceFreeSpaceMemory.Name = "labelDeviceFreeSpaceMemory";
            // 
            // labelDeviceTotalSpaceMemory
            // 
            resources.ApplyResources(this.labelDeviceTotalSpaceMemory, "labelDeviceTotalSpaceMemory");
            this.labelDeviceTotalSpaceMemory.Name = "labelDeviceTotalSpaceMemory";
            // 
            // columnHeaderGPSMapSize
            // 
            resources.ApplyResources(this.columnHeaderGPSMapSize, "columnHeaderGPSMapSize");
            // 
            // panelEx3
            // 
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx3.Controls.Add(this.listViewDevice);
            resources.ApplyResources(this.panelEx3, "panelEx3");
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx3.Style.GradientAngle = 90;
            // 
            // listViewDevice
            // 
            this.listViewDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderGPSMapName,
            this.columnHeaderGPSMapSize});
            resources.ApplyResources(this.listViewDevice, "listViewDevice");
            this.listViewDevice.FullRowSelect = true;
            this.listViewDevice.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDevice.HideSelection = false;
            this.listViewDevice.Name = "listViewDevice";
            this.listViewDevice.UseCompatibleStateImageBehavior = false;
            this.listViewDevice.View = System.Windows.Forms.View.Details;
            this.listViewDevice.Enter += new System.EventHandler(this.listViewDevice_Enter);
            this.listViewDevice.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewDevice_ItemSelectionChanged);
            // 
            // columnHeaderGPSMapName
            // 
            resources.ApplyResources(this.columnHeaderGPSMapName, "columnHeaderGPSMapName");
            // 
            // labelSDCard
            // 
            resources.ApplyResources(this.labelSDCard, "labelSDCard");
            this.labelSDCard.Name = "labelSDCard";
            // 
            // buttonDeleteOnDevice
            // 
            this.buttonDeleteOnDevice.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonDeleteOnDevice.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteOnDevice.Image")));
            resources.ApplyResources(this.buttonDeleteOnDevice, "buttonDeleteOnDevice");
            this.buttonDeleteOnDevice.Name = "buttonDeleteOnDevice";
            this.buttonDeleteOnDevice.Click += new System.EventHandler(this.buttonDeleteOnDevice_Click);
            // 
            // buttonCopyToVantagePoint
            // 
            this.buttonCopyToVantagePoint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCopyToVantagePoint.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyToVantagePoint.Image")));
            resources.ApplyResources(this.buttonCopyToVantagePoint, "buttonCopyToVantagePoint");
            this.buttonCopyToVantagePoint.Name = "buttonCopyToVantagePoint";
            this.buttonCopyToVantagePoint.Click += new System.EventHandler(this.buttonCopyToVantagePoint_Click);
            // 
            // buttonCopyToMyGPS
            // 
            this.buttonCopyToMyGPS.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCopyToMyGPS.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyToMyGPS.Image")));
            resources.ApplyResources(this.buttonCopyToMyGPS, "buttonCopyToMyGPS");
            this.buttonCopyToMyGPS.Name = "buttonCopyToMyGPS";
            this.buttonCopyToMyGPS.Click += new System.EventHandler(this.buttonCopyToMyGPS_Click);
            // 
            // labelDeviceFreeSpace
            // 
            resources.ApplyResources(this.labelDeviceFreeSpace, "labelDeviceFreeSpace");
            this.labelDeviceFreeSpace.Name = "labelDeviceFreeSpace";
            // 
            // labelDeviceTotalSpace
            // 
            resources.ApplyResources(this.labelDeviceTotalSpace, "labelDeviceTotalSpace");
            this.labelDeviceTotalSpace.Name = "labelDeviceTotalSpace";
            // 
            // labelX5
            // 
            resources.ApplyResources(this.labelX5, "labelX5");
            this.labelX5.Name = "labelX5";
            // 
            // labelX6
            // 
            resources.ApplyResources(this.labelX6, "labelX6");
            this.labelX6.Name = "labelX6";
            // 
            // listViewPC
            // 
            this.listViewPC.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPCMapName,
            this.columnHeaderPCMapSize});
            resources.ApplyResources(this.listViewPC, "listViewPC");
            this.listViewPC.FullRowSelect = true;
            this.listViewPC.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewPC.HideSelection = false;
            this.listViewPC.Name = "listViewPC";
            this.listViewPC.UseCompatibleStateImageBehavior = false;
            this.listViewPC.View = System.Windows.Forms.View.Details;
            this.listViewPC.Enter += new System.EventHandler(this.listViewPC_Enter);
            this.listViewPC.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewPC_ItemSelectionChanged);
            // 
            // columnHeaderPCMapName
            // 
            resources.ApplyResources(this.columnHeaderPCMapName, "columnHeaderPCMapName");
            // 
            // columnHeaderPCMapSize
            // 
            resources.ApplyResources(this.columnHeaderPCMapSize, "columnHeaderPCMapSize");
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.listViewPC);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx1.Style.GradientAngle = 90;
            // 
            // panelPCSizes
            // 
            this.panelPCSizes.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelPCSizes.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelPCSizes.Controls.Add(this.labelPCFreeSpace);
            this.panelPCSizes.Controls.Add(this.labelPCTotalSpace);
            this.panelPCSizes.Controls.Add(this.labelX2);
            this.panelPCSizes.Controls.Add(this.labelX1);
            resources.ApplyResources(this.panelPCSizes, "panelPCSizes");
            this.panelPCSizes.Name = "panelPCSizes";
            this.panelPCSizes.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelPCSizes.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelPCSizes.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelPCSizes.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelPCSizes.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelPCSizes.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelPCSizes.Style.GradientAngle = 90;
            // 
            // labelPCFreeSpace
            // 
            resources.ApplyResources(this.labelPCFreeSpace, "labelPCFreeSpace");
            this.labelPCFreeSpace.Name = "labelPCFreeSpace";
            // 
            // labelPCTotalSpace
            // 
            resources.ApplyResources(this.labelPCTotalSpace, "labelPCTotalSpace");
            this.labelPCTotalSpace.Name = "labelPCTotalSpace";
            // 
            // labelX2
            // 
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // groupPanelDevice
            // 
            this.groupPanelDevice.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelDevice.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelDevice.Controls.Add(this.panelEx3);
            this.groupPanelDevice.Controls.Add(this.panelEx2);
            resources.ApplyResources(this.groupPanelDevice, "groupPanelDevice");
            this.groupPanelDevice.Name = "groupPanelDevice";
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
            this.groupPanelDevice.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelDevice.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx2.Controls.Add(this.labelMemory);
            this.panelEx2.Controls.Add(this.labelDeviceFreeSpaceMemory);
            this.panelEx2.Controls.Add(this.labelDeviceTotalSpaceMemory);
            this.panelEx2.Controls.Add(this.labelSDCard);
            this.panelEx2.Controls.Add(this.labelDeviceFreeSpace);
            this.panelEx2.Controls.Add(this.labelDeviceTotalSpace);
            this.panelEx2.Controls.Add(this.labelX5);
            this.panelEx2.Controls.Add(this.labelX6);
            resources.ApplyResources(this.panelEx2, "panelEx2");
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx2.Style.GradientAngle = 90;
            // 
            // groupPanelPC
            // 
            this.groupPanelPC.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelPC.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelPC.Controls.Add(this.panelEx1);
            this.groupPanelPC.Controls.Add(this.panelPCSizes);
            resources.ApplyResources(this.groupPanelPC, "groupPanelPC");
            this.groupPanelPC.Name = "groupPanelPC";
            this.groupPanelPC.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelPC.Style.BackColorGradientAngle = 90;
            this.groupPanelPC.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelPC.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelPC.Style.BorderBottomWidth = 1;
            this.groupPanelPC.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelPC.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelPC.Style.BorderLeftWidth = 1;
            this.groupPanelPC.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelPC.Style.BorderRightWidth = 1;
            this.groupPanelPC.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelPC.Style.BorderTopWidth = 1;
            this.groupPanelPC.Style.CornerDiameter = 4;
            this.groupPanelPC.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelPC.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelPC.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelPC.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // panelExHeader
            // 
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.buttonRefresh);
            this.panelExHeader.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panelExHeader, "panelExHeader");
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExHeader.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelExHeader.Style.GradientAngle = 90;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonDeleteOnDevice);
            this.Controls.Add(this.buttonCopyToVantagePoint);
            this.Controls.Add(this.buttonCopyToMyGPS);
            this.Controls.Add(this.groupPanelDevice);
            this.Controls.Add(this.groupPanelPC);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelExHeader);
            this.Name = "TransferMaps2";
            this.Resize += new System.EventHandler(this.TransferMaps_Resize);
            this.panelEx3.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.panelPCSizes.ResumeLayout(false);
            this.groupPanelDevice.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.groupPanelPC.ResumeLayout(false);
            this.panelExHeader.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// These three labels are shown only for Triton devices; UpdateDeviceMapList fills their
		/// text.
		/// </summary>
		private LabelX labelMemory;
		private LabelX labelDeviceFreeSpaceMemory;
		private LabelX labelDeviceTotalSpaceMemory;

		private ColumnHeader columnHeaderGPSMapSize;

		private PanelEx panelEx3;
		private ListView listViewDevice;
		private ColumnHeader columnHeaderGPSMapName;
		/// <summary>
		/// Shown only for Triton devices, together with the memory labels.
		/// </summary>
		private LabelX labelSDCard;
		private ButtonX buttonDeleteOnDevice;
		private ButtonX buttonCopyToVantagePoint;
		private ButtonX buttonCopyToMyGPS;
		private LabelX labelDeviceFreeSpace;
		private LabelX labelDeviceTotalSpace;
		private LabelX labelX5;
		private LabelX labelX6;
		private ListView listViewPC;
		private ColumnHeader columnHeaderPCMapName;
		private ColumnHeader columnHeaderPCMapSize;
		private ButtonX buttonRefresh;
		private ButtonX buttonClose;
		private PanelEx panelEx1;
		private PanelEx panelPCSizes;
		private LabelX labelPCFreeSpace;
		private LabelX labelPCTotalSpace;
		private LabelX labelX2;
		private LabelX labelX1;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelDevice;
		private PanelEx panelEx2;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelPC;
		private System.Windows.Forms.Panel panelBottom;
		private DevComponents.DotNetBar.PanelEx panelExHeader;
	}
}
