/*
 * Copies a list of map files between the PC and the connected device on a background thread, while
 * the dialog shows per-file and total progress, elapsed and remaining time, and speed. Showing the
 * form starts a 500 ms UI timer that polls the device's byte counter and launches the copying
 * thread. That thread checks existence and free space, raises the static FileCopyEvent on the UI
 * thread before and after each file and when a file already exists, then copies. Handlers steer
 * the loop by calling ResumeCopying or CloseCopying, which move curFileToCopyInd. Every end path
 * goes through ProcessCopyingResult and CopyInterrupted, which set canBeClosed so the refused
 * close can finally succeed, with ErrorInfo left null on success.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Threading;

namespace MapSend.MyGPS
{
  public partial class FileCopyProgress2 : DevComponents.DotNetBar.Office2007Form
  {
    public class CopyInfo
    {
      public string srcFullPath;
      public string dstFullPath;
      public ulong fileSize;
    }

    /// <summary>
    /// Success is zero and every failure is negative; UnknownError covers device results not mapped
    /// to a specific code.
    /// </summary>
    public enum FileCopyResult
    {
        Success = 0,
        NoSDCard = -1,
        ConnectionError = -2,
        NotEnoughSpace = -3,
        UnknownError = -100,
    }

    public enum EventType
    {
        BeforeCopying,
        AfterCopying,
        FileAlreadyExist,
    }

    public class FileCopyError
    {
        internal FileCopyResult status;
        internal string mapPath;
        internal Communication.DeviceProtocol.DeviceException devException;

        internal FileCopyError(FileCopyResult status, string mapPath,
            Communication.DeviceProtocol.DeviceException devException)
        {
            this.status = status;
            this.mapPath = mapPath;
            this.devException = devException;
        }
    }

    public class FileCopyEventArgs
    {
        public CopyInfo fileInfo;
        public bool onDevice;
        public EventType eventType;

        public FileCopyEventArgs(CopyInfo fileInfo, bool onDevice, EventType eventType)
        {
            this.fileInfo = fileInfo;
            this.onDevice = onDevice;
            this.eventType = eventType;
        }
    }

    public delegate void FileCopyEventHandler(object sender, FileCopyEventArgs e);

    private List<CopyInfo> filesToCopy;
    private List<CopyInfo> copiedFiles = new List<CopyInfo>();
    private bool isToDevice;
    private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
    /// <summary>
    /// False from the moment the copying thread starts until an outcome is reached; while false,
    /// FormClosing cancels any close request.
    /// </summary>
    private bool canBeClosed = true;

    private FileCopyError errorInfo;

    /// <summary>
    /// Shared between the copying thread and UI-thread event handlers; a handler that changes it
    /// during an event is read by AskUser as "skip this file".
    /// </summary>
    private int curFileToCopyInd;
    private CopyInfo curFile;

    /// <summary>
    /// Bytes of the current file copied so far, taken from the device; zero between files so
    /// UpdateProgress draws nothing new for a file that has not started.
    /// </summary>
    private long bytesCopied;

    private ulong totalFilesSize;
    private ulong copiedFilesSize;

    private int timeElapsedCur;
    private int timeElapsedTotal;

    /// <summary>
    /// Set only when a close is actually allowed; the copying loop and AskUser check it to stop the
    /// thread once the form is gone.
    /// </summary>
    private bool isClosed;

    public FileCopyProgress2(List<CopyInfo> filesToCopy, bool isToDevice)
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();

      labelX1.Text = "";
      if (isToDevice)
      {
        Text = Properties.Resources.stringMapCopyToDevice;
      }
      else
      {
        Text = Properties.Resources.stringMapCopyToPC;
      }
      this.filesToCopy = filesToCopy;
      this.isToDevice = isToDevice;

      // Total bytes of all files, used as the denominator of the overall percentage and for the
      // remaining-time estimate.
      totalFilesSize = 0;
      foreach (CopyInfo file in filesToCopy)
      {
        totalFilesSize += file.fileSize;
      }

      timer.Tick += new System.EventHandler(timer_Tick);
    }

    public List<CopyInfo> CopiedFiles
    {
        get { return copiedFiles; }
    }

    public FileCopyError ErrorInfo
    {
      get { return errorInfo; }
    }

    /// <summary>
    /// Lets an event handler advance past the current file; when the index runs past the end, the
    /// timer stops and the form closes with canBeClosed already true.
    /// </summary>
    public void ResumeCopying(bool skipCurrentFile)
    {
        if (skipCurrentFile)
        {
            curFileToCopyInd++;
        }
        if (curFileToCopyInd >= filesToCopy.Count)
        {
            timer.Stop();
            canBeClosed = true;
            this.Close();
        }
    }

    /// <summary>
    /// Setting the index to Count ends the copying loop; AskUser also sees the changed index and
    /// treats it as a skip.
    /// </summary>
    public void CloseCopying()
    {
        timer.Stop();
        canBeClosed = true;
        curFileToCopyInd = filesToCopy.Count;
        this.Close();
    }

    private delegate void CopyingInterruptDelegate(FileCopyError err);

    /// <summary>
    /// Runs on the UI thread via Invoke; a null error means a normal finish. Connection errors
    /// trigger a recheck of the device connection before the form closes.
    /// </summary>
    private void CopyInterrupted(FileCopyError err)
    {
      canBeClosed = true;

      if (err != null)
      {
        errorInfo = err;
        if (err.status == FileCopyResult.ConnectionError)
        {
          Communication.CurrentDevice.CheckDeviceConnection();
        }
      }

      this.Close();
    }

    private delegate void FileCopyEventDelegate(EventType eventType);
    /// <summary>
    /// Static, so subscribers receive events from every instance; the sender is the form, which
    /// lets a handler call ResumeCopying or CloseCopying on it.
    /// </summary>
    public static event FileCopyEventHandler FileCopyEvent;

    private void Report(EventType eventType)
    {
      if (FileCopyEvent != null)
      {
        FileCopyEventArgs e = new FileCopyEventArgs(curFile, isToDevice, eventType);
        FileCopyEvent(this, e);
      }
    }

    /// <summary>
    /// On failure this closes the form itself through CopyInterrupted, so callers only need to
    /// return. If the device is missing or the free-space query fails, the result stays false and
    /// is reported as NotEnoughSpace.
    /// </summary>
    private bool IsEnoughSpace(ulong sizeOfExistingFile)
    {
      bool res = false;
      FileCopyError fcError = null;

      if (isToDevice)
      {
        Communication.DeviceProtocol dev = Communication.CurrentDevice.Device;
        ulong diskFreeSpace, totalDiskSpace, freeClusters;
        string devPath = curFile.dstFullPath.Substring(0, curFile.dstFullPath.LastIndexOf('\\'));
        if (dev != null && dev.GetDiskFreeSpace(devPath, out diskFreeSpace, out totalDiskSpace, out freeClusters))
        {
          // A device volume reporting zero total size is treated as having no SD card rather than
          // as full.
          if (totalDiskSpace == 0)
          {
            res = false;
            fcError = new FileCopyError(FileCopyResult.NoSDCard, curFile.dstFullPath, null);
          }
          else
          {
            // The existing file's size counts as free because it will be overwritten, e.g. 10 MB
            // free plus 5 MB existing against a 12 MB file gives 15 > 12, so the copy proceeds.
            res = diskFreeSpace + sizeOfExistingFile > curFile.fileSize;
          }
        }
      }
      else
      {
        long diskFreeSpace, totalDiskSpace, freeClusters;
        Utils.Common.GetDiskFreeSpace(UserProfile.CurrentProfile.MapsFolder,
          out diskFreeSpace, out totalDiskSpace, out freeClusters);
        res = (ulong)(diskFreeSpace + (long)sizeOfExistingFile) > curFile.fileSize;
      }
      if (!res)
      {
        if (fcError == null)
        {
          fcError = new FileCopyError(FileCopyResult.NotEnoughSpace, curFile.dstFullPath, null);
        }
        Invoke(new CopyingInterruptDelegate(CopyInterrupted), new object[] { fcError });
      }
      return res;
    }

    /// <summary>
    /// On the device, the destination folder is listed and paths are compared case-insensitively;
    /// any exception while listing leaves the result false and fileSize zero.
    /// </summary>
    private bool IsFileAlreadyExist(out ulong fileSize)
    {
      bool res = false;
      fileSize = 0;
      if (isToDevice)
      {
        string mapName = curFile.dstFullPath.Substring(0, curFile.dstFullPath.LastIndexOf('\\'));
        mapName = mapName.TrimEnd(new char[] { '\\' }) + "\\";
        try
        {
          List<Communication.DeviceProtocol.FileInfo> files =
          Communication.CurrentDevice.Device.FindFiles(mapName, false);
          foreach (Communication.DeviceProtocol.FileInfo file in files)
          {
            if (file.filePath.ToLower() == curFile.dstFullPath.ToLower())
            {
              fileSize = file.fileSize;
              res = true;
              break;
            }
          }
        }
        catch { }
      }
      else
      {
        res = System.IO.File.Exists(curFile.dstFullPath);
        if (res)
        {
          System.IO.FileInfo fi = new System.IO.FileInfo(curFile.dstFullPath);
          fileSize = (ulong)fi.Length;
        }
      }

      return res;
    }
    
    /// <summary>
    /// Raises the event synchronously on the UI thread, then compares the index with its value from
    /// before the event to detect a skip. When skipping before the copy, the file's size leaves the
    /// total so the overall percentage can still reach 100. Returns false when the thread must
    /// stop.
    /// </summary>
    private bool AskUser(EventType eType, out bool skipCurFile)
    {
      skipCurFile = false;
      int currentFileInd = curFileToCopyInd;
      Invoke(new FileCopyEventDelegate(Report), new object[] { eType });
      if (isClosed)
      {
        return false;
      }
      if (curFileToCopyInd != currentFileInd)
      {
          if (eType != EventType.AfterCopying)
          {
              totalFilesSize -= curFile.fileSize;
          }
          skipCurFile = true;
      }
      // A device lost during the handler ends copying with a connection error, unless the file is
      // being skipped anyway.
      if (Communication.CurrentDevice.Device == null && !skipCurFile)
      {
          ProcessCopyingResult(Communication.DeviceProtocol.CopyResult.CR_CONNECTION_ERR, null);
          return false;
      }

      return true;
    }

    /// <summary>
    /// Entry point of the copying thread started from the Shown handler; each early return has
    /// already routed its outcome through ProcessCopyingResult or CopyInterrupted.
    /// </summary>
    private void CopyingThreadHandler()
    {
      errorInfo = null;
      canBeClosed = false;

      bytesCopied = 0;
      curFile = null;

      if (Communication.CurrentDevice.Device == null)
      {
        ProcessCopyingResult(Communication.DeviceProtocol.CopyResult.CR_CONNECTION_ERR, null);
        return;
      }
      //
      // Copying...
      //
      while (!isClosed && curFileToCopyInd < filesToCopy.Count)
      {
        timeElapsedCur = 0;
        curFile = filesToCopy[curFileToCopyInd];
        if (Communication.CurrentDevice.Device == null)
        {
          ProcessCopyingResult(Communication.DeviceProtocol.CopyResult.CR_CONNECTION_ERR, null);
          return;
        }
        ulong fileSizeExisted = 0;
        bool fileAlreadyExist = IsFileAlreadyExist(out fileSizeExisted);
        if (!IsEnoughSpace(fileSizeExisted))
        {
            return;
        }
        bool skipCurrentFile = false;
        if (!AskUser(EventType.BeforeCopying, out skipCurrentFile))
        {
          return;
        }
        if (!skipCurrentFile)
        {
        // The overwrite question is asked only after BeforeCopying let the file through.
        if (fileAlreadyExist)
        {
          if (!AskUser(EventType.FileAlreadyExist, out skipCurrentFile))
          {
            return;
          }
          if (skipCurrentFile)
          {
            // No increment here: the handler has already moved the index, so the loop continues
            // from wherever it was left.
            continue;
          }
        }

        if (isToDevice)
        {
          CopyToDevice();
        }
        else
        {
          CopyToPC();
        }
        if (isClosed)
        {
          return;
        }
        // Takes the final byte count and redraws once, so the bars show this file as complete
        // before its size moves into copiedFilesSize.
        bytesCopied = Communication.CurrentDevice.Device.BytesCopied;
        Invoke(new CopyFinishedDelegate(UpdateProgress));
        copiedFilesSize += curFile.fileSize;
        bytesCopied = 0;

        copiedFiles.Add(curFile);
        if (!AskUser(EventType.AfterCopying, out skipCurrentFile))
        {
          return;
        }
        // The index advances only when the handler did not move it during AfterCopying, which
        // keeps a file from being skipped twice.
        if (!skipCurrentFile)
        {
          curFileToCopyInd++;
        }
        }
      }

      if (!isClosed)
      {
        ProcessCopyingResult(Communication.DeviceProtocol.CopyResult.CR_OK, null);
      }
    }

    private void CopyToDevice()
    {
      // Folder part of the destination, with one trailing backslash, created on the device before
      // the file is copied.
      string mapName = curFile.dstFullPath.Substring(0, curFile.dstFullPath.LastIndexOf('\\'));
      mapName = mapName.TrimEnd(new char[] { '\\' }) + "\\";

      try
      {
          Communication.CurrentDevice.Device.CreateDirectory(mapName);
        Communication.CurrentDevice.Device.CopyFileToDevice(curFile.srcFullPath, curFile.dstFullPath);
      }
      catch (Communication.DeviceProtocol.DeviceException dex)
      {
        ProcessCopyingResult(dex.Result, dex);
      }
      catch
      {
        ProcessCopyingResult(Communication.DeviceProtocol.CopyResult.CR_CONNECTION_ERR, null);
      }
    }

    private void CopyToPC()
    {
      string mapName = curFile.dstFullPath.Substring(0, curFile.dstFullPath.LastIndexOf('\\'));
      try
      {
        if (!System.IO.Directory.Exists(mapName))
        {
          System.IO.Directory.CreateDirectory(mapName);
        }

        // Any existing destination file is deleted first; the overwrite choice has already been
        // made through the FileAlreadyExist event.
        if (System.IO.File.Exists(curFile.dstFullPath))
        {
          System.IO.File.Delete(curFile.dstFullPath);
        }

        Communication.CurrentDevice.Device.CopyFileToPC(curFile.srcFullPath, curFile.dstFullPath);
      }
      catch (Communication.DeviceProtocol.DeviceException dex)
      {
        ProcessCopyingResult(dex.Result, dex);
      }
      catch
      {
        ProcessCopyingResult(Communication.DeviceProtocol.CopyResult.CR_CONNECTION_ERR, null);
      }
    }

    /// <summary>
    /// Maps a device result to a FileCopyError: open, write and connection failures become
    /// ConnectionError, while OK and user termination produce no error. The path falls back to an
    /// empty string when no file has started yet.
    /// </summary>
    private void ProcessCopyingResult(Communication.DeviceProtocol.CopyResult copyResult,
      Communication.DeviceProtocol.DeviceException devException)
    {
      timer.Stop();
      FileCopyError fcError = null;
      switch (copyResult)
      {
        case Communication.DeviceProtocol.CopyResult.CR_CONNECTION_ERR:
        case Communication.DeviceProtocol.CopyResult.CR_UNIT_FILE_OPEN_ERR:
        case Communication.DeviceProtocol.CopyResult.CR_UNIT_FILE_WRITE_ERR:
          fcError = new FileCopyError(FileCopyResult.ConnectionError,
            curFile != null ? curFile.dstFullPath : "", devException);
          break;
        case Communication.DeviceProtocol.CopyResult.CR_FILE_COPY_TERMINATED:
          break;
        case Communication.DeviceProtocol.CopyResult.CR_OK:
          break;
        default:
          fcError = new FileCopyError(FileCopyResult.UnknownError,
            curFile != null ? curFile.dstFullPath : "", devException);
          break;
      }
      Invoke(new CopyingInterruptDelegate(CopyInterrupted), new object[] { fcError });
    }

    private delegate void CopyFinishedDelegate();

    /// <summary>
    /// Runs on the UI thread from each timer tick and once after each file. Elapsed counters grow
    /// only while a device transaction is running.
    /// </summary>
    private void UpdateProgress()
    {
      double copiedCurrentPercent = 0;
      double copiedTotalPercent = 0;

      if (Communication.CurrentDevice.Device != null)
      {
        if (!Communication.CurrentDevice.Device.TransactionFinished)
        {
          bytesCopied = Communication.CurrentDevice.Device.BytesCopied;
          timeElapsedTotal += timer.Interval;
          timeElapsedCur += timer.Interval;
        }

        if (curFile != null)
        {
            this.labelX1.Text = System.IO.Path.GetFileNameWithoutExtension(curFile.dstFullPath);
        }

        if (bytesCopied > 0)
        {
          // E.g. 3 MB of a 12 MB file gives 25; with 20 MB of earlier files out of a 46 MB total,
          // (20+3)/46 gives 50.
          copiedCurrentPercent = 100.0 * bytesCopied / curFile.fileSize;
          this.progressBarCurrent.Value = (int)copiedCurrentPercent;
          copiedTotalPercent = 100.0 * ((ulong)copiedFilesSize + (ulong)bytesCopied) / totalFilesSize;
          this.progressBarTotal.Value = (int)copiedTotalPercent;
          
          TimeSpan ts = new TimeSpan(0, 0, 0, 0, timeElapsedTotal);
          string s = ts.ToString();
          int dotPos = s.LastIndexOf('.');
          // Cuts the fractional seconds after the last dot that TimeSpan.ToString adds, leaving
          // hh:mm:ss.
          labelTimeElapsed.Text = dotPos > 0 ? s.Substring(0, dotPos) : s;
          if (timeElapsedCur > 0)
          {
            double speed = (double)bytesCopied/timeElapsedCur;
            // Speed is bytes per millisecond: 3,000,000 bytes in 1,500 ms gives 2,000 bytes/ms, so
            // 23,000,000 remaining bytes take 11,500 ms, shown as 00:00:11 and as 2,000,000 bytes
            // per second.
            TimeSpan tsLeft = new TimeSpan(0, 0, 0, 0, (int)((double)(totalFilesSize - copiedFilesSize - (ulong)bytesCopied)/speed));
            string s1 = tsLeft.ToString();
            dotPos = s1.LastIndexOf('.');
            labelTimeLeft.Text = dotPos > 0 ? s1.Substring(0, dotPos) : s1;
            labelSpeed.Text = Utils.Common.FormateFileSize((ulong)(1000 * speed)) + "/s";
          }
          // Sends the floor of the current percent plus one to the device, e.g. 25.7 becomes 26.
          Communication.CurrentDevice.Device.ProgressValue = (uint)Math.Floor(copiedCurrentPercent) + 1;
        }
      }
    }

    private void FileCopyProgress_Shown(object sender, EventArgs e)
    {
      labelX1.Text = Properties.Resources.stringUpdateInitializing;
      progressBarCurrent.Value = 0;
      progressBarTotal.Value = 0;
      labelTimeElapsed.Text = "00:00:00";
      labelTimeLeft.Text = "00:00:00";
      labelSpeed.Text = Utils.Common.FormateFileSize(0) + "/s";
      this.Refresh();
      copiedFilesSize = 0;
      timeElapsedTotal = 0;
      timeElapsedCur = 0;
      // The same 500 ms interval is added to the elapsed counters on each tick, so the elapsed
      // time is counted from ticks rather than read from a clock.
      timer.Interval = 500;
      timer.Start();
      Thread copyingThread = new Thread(new ThreadStart( CopyingThreadHandler));
      copyingThread.Start();
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      UpdateProgress();
    }

    /// <summary>
    /// While copying is in progress, the close is refused and the device is asked to stop; once an
    /// outcome has set canBeClosed, the next close goes through and sets isClosed.
    /// </summary>
    void FileCopyProgress2_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!canBeClosed)
      {
        if (Communication.CurrentDevice.Device != null)
        {
          Communication.CurrentDevice.Device.CopyingCancelled = true;
        }
        timer.Stop();

        e.Cancel = true;
      }
      else
      {
        isClosed = true;
      }
    }
  }
}
