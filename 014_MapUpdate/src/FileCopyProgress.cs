/*
 * Copies one map file between the PC and a device on a worker thread, while a WinForms timer polls
 * it every 500 ms and raises the static CopyingStateReport event. The constructor starts the
 * timer. The first tick calls PerformMapCopy, which checks free space and then starts the thread.
 * The thread records a CopyResult and then raises the finished flag. Later ticks report a
 * percentage from device.BytesCopied. When the copy ends, a tick stops the timer, turns any error
 * into CopyResult and ErrorMessage, and reports completion. State is shared between the threads
 * through plain fields; only isCurrentMapCopyingFinished is volatile.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using MapUpdate.Communication;

namespace MapUpdate{
	public class TransferMapInfo
	{
		public string name;
		public string srcFullPath;
		public string dstFullPath;
		/// <summary>
		/// In bytes; it is compared with free space and is the divisor for the percentage.
		/// </summary>
		public ulong size;
	}

	public class CopyInfo{
		public string currentAction;
		public int percentage;
		public bool isCopyingFinished;
	}

	public class FileCopyProgress
	{
		/// <summary>
		/// Static, so every instance raises the same event; subscribers tell instances apart by the
		/// sender.
		/// </summary>
		public static event CopyingStateEventHandler CopyingStateReport;

		private DeviceProtocol device;
		/// <summary>
		/// A Forms timer raises Tick on the thread that pumps messages, so reports reach the UI
		/// thread, but only while a message loop runs.
		/// </summary>
		private System.Windows.Forms.Timer             timer = new System.Windows.Forms.Timer();

		private TransferMapInfo                           mapToCopy;
		private string                                    deviceBaseMapsFolder;
		private string                                    deviceDetMapsFolder;
		private bool                                      isToDevice;
		
		private bool isAllMapsCopyingFinished = true; // are all maps copied
		/// <summary>
		/// Written by the worker thread and read by the timer tick.
		/// </summary>
		private volatile bool isCurrentMapCopyingFinished = true; // is the current map copied

		/// <summary>
		/// Needed because isCurrentMapCopyingFinished is true both before the copy starts and after
		/// it ends.
		/// </summary>
		private bool copyingIsStarted = false; //is it the beginning of copying
		/// <summary>
		/// False only while the device copy call is in progress; while it is true, ticks report an
		/// initializing state instead of a percentage.
		/// </summary>
		private bool isFisicalCopyingFinished = true;

		/// <summary>
		/// Set by the worker thread; any value other than OK makes the next tick stop the timer.
		/// </summary>
		private DeviceProtocol.CopyResult intCopyResult = DeviceProtocol.CopyResult.OK;
		private string        errorDescription = "";
		
		private FileCopyResult copyResult;
		private string copyResultMessage = "";

		public FileCopyProgress(DeviceProtocol device, TransferMapInfo mapToCopy, bool isToDevice, string deviceBaseMapsFolder, string deviceDetMapsFolder)
		{
			this.device = device;
			this.mapToCopy                = mapToCopy;
			this.isToDevice               = isToDevice;
			this.deviceBaseMapsFolder     = deviceBaseMapsFolder;
			this.deviceDetMapsFolder      = deviceDetMapsFolder;
			
			this.isAllMapsCopyingFinished = false;
			this.timer.Tick    += new System.EventHandler(this.timer_Tick);
			this.timer.Interval = 500; // 500 msecs
			timer.Start();
		}

		public FileCopyResult CopyResult{
			get{ return copyResult; }
		}

		public string ErrorMessage{
			get{ return copyResultMessage; }
		}
		
		/// <returns>true if copying was started</returns>
		private bool PerformMapCopy(){
			// The flags are set before the space check, so a failed check leaves the copy counted
			// as started and finished, and copyResult is already set by IsEnoughSpace.
			copyingIsStarted  = true;
			isCurrentMapCopyingFinished = false;
			
			if(!IsEnoughSpace()){
				isCurrentMapCopyingFinished = true;
				return false;
			}
			
			Thread fileCopyThread = new Thread(new ThreadStart(this.CopyingThreadHandler));
			fileCopyThread.Start();
			
			return true;
		}
			
		/// <summary>
		/// When copying to the device, a destination that starts with the base maps folder
		/// (case-insensitive) is checked against BaseMaps, and any other destination against
		/// DetailMaps. A null device or a failed query leaves the answer false, which is reported
		/// as NotEnoughSpace. The comparison is strict, so free space equal to the map size is not
		/// enough.
		/// </summary>
		private bool IsEnoughSpace()
		{
			bool isEnough = false;
			if(isToDevice){
				ulong freeSpace, totalspace, totalFreeSpace;
				DeviceProtocol.SpecialFolder folder = DeviceProtocol.SpecialFolder.DetailMaps;
				if(mapToCopy.dstFullPath.ToLower().StartsWith(deviceBaseMapsFolder.ToLower()))
					folder = DeviceProtocol.SpecialFolder.BaseMaps;
				
				if(device != null && device.GetDiskFreeSpace(folder, out freeSpace, out totalspace, out totalFreeSpace)){
					if(folder == DeviceProtocol.SpecialFolder.DetailMaps && totalspace == 0) {
						copyResultMessage = Properties.Resources.stringMapCopyWarnNoSDCard;
						copyResult        = FileCopyResult.NoSDCard;
						return false;
					}
					isEnough = (freeSpace > mapToCopy.size);
				}
			}
			else{
				string drive = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VantagePoint\Maps\");
				// Takes the drive letter, e.g. a root of "C:\" gives "C".
				DriveInfo driveInfo = new DriveInfo(drive.Substring(0,1)); 
				isEnough = ((ulong)driveInfo.AvailableFreeSpace> mapToCopy.size);
			}
			
			if(!isEnough) {
				copyResult        = FileCopyResult.NotEnoughSpace;
				copyResultMessage = String.Format(Properties.Resources.stringMapCopyErrNoSpaceForMap, mapToCopy.name);
			}
			
			return isEnough;
		}
		
		private void CopyingThreadHandler()
		{
			if(isToDevice)
				CopyToDevice();
			else
				CopyToPC();
		}

		/// <summary>
		/// The destination folder is created first. A DeviceException passes on its own code; any
		/// other exception becomes ConnectionErr. The result is assigned before the finished flags
		/// are raised.
		/// </summary>
		private void CopyToDevice() {
			errorDescription = "";
			if(device == null) {
				intCopyResult = DeviceProtocol.CopyResult.ConnectionErr;
				this.isCurrentMapCopyingFinished = true;
				return;
			}
			intCopyResult = DeviceProtocol.CopyResult.OK;

			device.ProgressValue = 0;

			try {
				device.CreateDirectory(Path.GetDirectoryName(mapToCopy.dstFullPath)); // create a folder, if it does not already exist
				isFisicalCopyingFinished = false;
				device.CopyFileToDevice(mapToCopy.srcFullPath, mapToCopy.dstFullPath);
			}catch(DeviceProtocol.DeviceException e){
				intCopyResult = e.Result;
				if(e.Message != null)
					errorDescription = e.Message;
			}catch{
				intCopyResult = DeviceProtocol.CopyResult.ConnectionErr;
			}

			isFisicalCopyingFinished  = true;
			isCurrentMapCopyingFinished = true;
		}

		/// <summary>
		/// Prepares the local folder and removes any existing file first. A failure there is
		/// reported as ConnectionErr with the exception text, and the device is never called.
		/// </summary>
		private void CopyToPC() {
			errorDescription = "";
			if(device == null) {
				intCopyResult = DeviceProtocol.CopyResult.ConnectionErr;
				this.isCurrentMapCopyingFinished = true;
				return;
			}
			intCopyResult = DeviceProtocol.CopyResult.OK;

			try {
				if (!Directory.Exists(Path.GetDirectoryName(mapToCopy.dstFullPath)))
					Directory.CreateDirectory(Path.GetDirectoryName(mapToCopy.dstFullPath));
				if (File.Exists(mapToCopy.dstFullPath))
					File.Delete(mapToCopy.dstFullPath);
			}catch(Exception e){
				intCopyResult = DeviceProtocol.CopyResult.ConnectionErr;
				if(e.Message != null)
					errorDescription = e.Message;
				this.isCurrentMapCopyingFinished = true;
				return;
			}

			if(device == null) {
				intCopyResult = DeviceProtocol.CopyResult.ConnectionErr;
				this.isCurrentMapCopyingFinished = true;
				return;
			}

			isFisicalCopyingFinished = false;
			device.ProgressValue = 0;
			try {
				device.CopyFileToPC(mapToCopy.srcFullPath, mapToCopy.dstFullPath);
			}catch(DeviceProtocol.DeviceException e){
				intCopyResult = e.Result;
				if(e.Message != null)
					errorDescription = e.Message;
			}catch{
				intCopyResult = DeviceProtocol.CopyResult.ConnectionErr;
			}
			isFisicalCopyingFinished  = true;
			isCurrentMapCopyingFinished = true;
		}

		/// <summary>
		/// This only raises the device's flag; the worker thread runs until the device copy call
		/// returns.
		/// </summary>
		private void TerminateCopying()
		{
			if(device != null) {
				device.CopyingCancelled = true;

			}
		}

		/// <summary>
		/// The three device-side codes become ConnectionError, with any description added after a
		/// blank line. Termination only marks the run as finished and leaves copyResult unchanged.
		/// Any other code, such as CannotOpenFileOnPC, becomes UnknownError.
		/// </summary>
		private void ProcessCopyingResult()
		{
			string errMes = Properties.Resources.stringMapCopyErr;
			switch (intCopyResult) 
			{
				case DeviceProtocol.CopyResult.CannotWriteFileOnUnit:
				case DeviceProtocol.CopyResult.CannotOpenFileOnUnit:
				case DeviceProtocol.CopyResult.ConnectionErr:
					if(errorDescription != "")
						errMes += "\n\n" + errorDescription;
					copyResult        = FileCopyResult.ConnectionError;
					copyResultMessage = errMes;
					break;

				case DeviceProtocol.CopyResult.FileCopyingIsTerminated:
					isAllMapsCopyingFinished = true;
					break;

				case DeviceProtocol.CopyResult.OK:
					break;

				default:
					if(errorDescription != "")
						errMes += "\n\n" + errorDescription;
					copyResult        = FileCopyResult.UnknownError;
					copyResultMessage = errMes;
					break;
			}
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			CopyInfo info = new CopyInfo();
			double   perc = 0;

			if(intCopyResult != DeviceProtocol.CopyResult.OK)
			{
				// an error while copying
				timer.Stop();
				ProcessCopyingResult();

				info.isCopyingFinished = true;
				if(CopyingStateReport != null) CopyingStateReport(this, info);
				return;
			}
			
			if(isAllMapsCopyingFinished)
			{
				info.isCopyingFinished = true;
				if(CopyingStateReport != null) CopyingStateReport(this, info);
				return;
			}
			
			if(isCurrentMapCopyingFinished){
				if(!copyingIsStarted){
					if(!PerformMapCopy()){
						info.isCopyingFinished = true;
						if(CopyingStateReport != null) CopyingStateReport(this, info);
					}
					return;
				}
				// An error set just before the flag is handled on the next tick.
				if(intCopyResult != DeviceProtocol.CopyResult.OK)
					return;
				// The worker has finished with OK, so the map was copied.
				timer.Stop();
				
				isAllMapsCopyingFinished = true;
				info.isCopyingFinished = true;
				if(CopyingStateReport != null) CopyingStateReport(this, info);
				return;
			}
			
			if(device != null)
			{
				long copiedSize = device.BytesCopied;
				// A percentage is reported only while the device copy runs and at least one byte
				// has been counted.
				if(!(isFisicalCopyingFinished || copiedSize <= 0))
				{
					// For example, with a size of 2,000,000 and 500,000 bytes copied, perc is
					// 25.0, the report shows 25 and ProgressValue becomes 26.
					perc = ((double) (100) * (double) copiedSize ) / (double) this.mapToCopy.size;
					info.percentage = (int) perc;
					info.currentAction = mapToCopy.name;
					info.isCopyingFinished = false;
					if(CopyingStateReport != null) CopyingStateReport(this, info);
					device.ProgressValue = (uint) Math.Floor(perc) + 1;
					return;
				}
				
				info.currentAction = Properties.Resources.stringInitializing;
				info.percentage = 0;
				info.isCopyingFinished = false;
				if(CopyingStateReport != null) CopyingStateReport(this, info);
			}
		}

		/// <summary>
		/// Cancellation is requested only if the run has not finished. Stopping the timer means no
		/// further reports are raised, including the final one.
		/// </summary>
		public void StopCopying()
		{
			if(!isAllMapsCopyingFinished) this.TerminateCopying();
			timer.Stop();
		}
	}

}
