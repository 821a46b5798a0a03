/*
 * Runs an update of an installed application behind a small progress window that the user cannot
 * close. Loading the form starts a worker thread that waits for the target executable and a second
 * named process to exit, runs a redistributable installer, copies the update files in three passes
 * and installs a driver. The worker reaches the UI only through SetProgressValue and Finish, which
 * both move the call onto the form's thread. Finish sets canClose so FormClosing stops cancelling,
 * and the copyFailed flag decides whether the updated executable is started again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace Update
{
    public partial class AutoUpdateForm : Form
    {
        /// <summary>
        /// Looks up a top-level window by its title; CloseVPLite uses it to find the second tool's
        /// window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Ansi)]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 wparam, Int32 lparam, IntPtr order);
        
        /// <summary>
        /// Message that CloseVPLite sends to ask the found window to close normally.
        /// </summary>
        private int WM_CLOSE = 0x0010;

        private bool needReboot;

        /// <summary>
        /// Set by CopyFiles whenever a single file fails and never reset; UpdateThread reads it to
        /// decide whether to relaunch.
        /// </summary>
        private bool copyFailed;

        private string lang;
        private string srcDir;
        private string exeFile;
        /// <summary>
        /// Stays false until Finish runs, so AutoUpdateForm_FormClosing cancels every earlier
        /// attempt to close the form.
        /// </summary>
        private bool canClose;

        public AutoUpdateForm(string lang, string srcDir, string exeFile)
        {
            InitializeComponent();

            this.lang = lang;
            this.srcDir = srcDir;
            this.exeFile = exeFile;

            // Showing the form here raises Load, which starts the worker thread before
            // Application.Run begins.
            Show();
            Activate();            
        }

        /// <summary>
        /// Runs on the worker thread, and each step gates the next. If the processes do not exit in
        /// time, or the redistributable installer fails, nothing is copied and Finish(false) closes
        /// the form without relaunching.
        /// </summary>
        private void UpdateThread()
        {
            if (!WaitAppFinish(Path.GetFileNameWithoutExtension(exeFile)))
            {
                Finish(false);
                return;
            }
            if (!InstallRedist(srcDir + @"\Redist\"))
            {
                Finish(false);
                return;
            }

            DoUpdate(lang, srcDir, exeFile);
            Finish(!copyFailed);
        }

        private void AutoUpdateForm_Load(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 0;

            // The work runs off the UI thread so the progress bar can repaint. The thread is a
            // foreground thread, so the process stays alive until it ends.
            Thread t = new System.Threading.Thread(UpdateThread);
            t.Start();
        }

        delegate void FinishDelegate(bool success);
        private void Finish(bool success)
        {
            // Called from the worker thread. BeginInvoke queues the call on the UI thread without
            // waiting, and the queued call then does the work.
            if (this.InvokeRequired)
            {
                FinishDelegate d = new FinishDelegate(Finish);
                this.BeginInvoke(d, new object[] { success });
                return;
            }
            if (success)
            {
                Process.Start(exeFile, "update");
            }
            // Must be set before Close, or FormClosing would cancel the close.
            canClose = true;
            Close();
        }

        delegate void SetProgressValueDelegate(int value);
        private void SetProgressValue(int value)
        {
            if (this.InvokeRequired)
            {
                SetProgressValueDelegate d = new SetProgressValueDelegate(SetProgressValue);
                // Invoke blocks the worker until the bar is updated, so progress values are
                // applied in order.
                this.Invoke(d, new object[] { value });
                return;
            }
            progressBar1.Value = value;
        }

        /// <summary>
        /// Polls every 100 ms for processes named processName or named after the second tool. Every
        /// match still running at iteration 50 is killed once. It returns false after more than 200
        /// iterations, and true as soon as no match remains.
        /// </summary>
        private bool WaitAppFinish(string processName)
        {
            // Asks the tool's window to close first, so the kill below serves only as a fallback.
            CloseVPLite();
            int loopNum = 0;
            while (true)
            {
                List<Process> processList = new List<Process>();
                processList.AddRange(Process.GetProcessesByName(processName));
                processList.AddRange(Process.GetProcessesByName("VantagePoint Lite"));
                
                if (processList.Count == 0)
                {
                    break;
                }

                // 20 seconds later.
                if (loopNum > 200)
                {
                    return false;
                }
                // after 5 seconds, try killing
                if (loopNum == 50)
                {
                    foreach(var p in processList)
                    {
                        p.Kill();
                    }
                }
                Thread.Sleep(100);
                loopNum++;
            }
            return true;
        }
        
        /// <summary>
        /// Copies every file under srcDir into the same relative path under dstDir, overwriting
        /// existing files and creating folders as needed. srcDir must end with a separator, because
        /// the relative part is cut off at srcDir.Length and appended to dstDir. If srcDir is
        /// missing or cannot be read, nothing is copied and nothing is reported.
        /// </summary>
        private void CopyFiles(string srcDir, string dstDir, SearchOption options, int minProgress, int maxProgress)
        {
            string[] srcFiles = null;
            try
            {
                srcFiles = Directory.GetFiles(srcDir, "*", options);
            }
            catch
            {
                return;
            }
            int fileNum = srcFiles.Length;
            int completedFileNum = 0;
            foreach (var srcFile in srcFiles)
            {
                string dstFile = srcFile.Substring(srcDir.Length);
                try
                {
                    string dest = dstDir + dstFile;
                    string path = Path.GetDirectoryName(dest);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    File.Copy(srcFile, dest, true);
                    completedFileNum++;
                    // Scales progress into minProgress..maxProgress. For example, with 30..85 and
                    // 10 files, the value after the 4th file is 30 + 55*4/10 = 52 (integer
                    // division). Failed files do not advance the bar.
                    SetProgressValue(minProgress + (maxProgress - minProgress)*completedFileNum/fileNum);
                }
                catch
                {
                    // A failure skips only this file; the remaining files are still tried.
                    copyFailed = true;
                }
            }
        }

        /// <summary>
        /// Starts the executable hidden, blocks until it exits and returns its exit code.
        /// </summary>
        private int LaunchConsoleApp(string exe)
        {
            ProcessStartInfo proInfo = new ProcessStartInfo();
            proInfo.FileName = exe;
            proInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Process p = Process.Start(proInfo);
            p.WaitForExit();
            return p.ExitCode;
        }

        /// <summary>
        /// Does nothing unless the driver folder exists. It removes the old driver, copies the
        /// package into a folder on the Windows drive root, then runs the installer. Every error is
        /// swallowed, so the driver step never affects copyFailed or the relaunch.
        /// </summary>
        private void UpdateDriver(string driverDir)
        {
            if (!Directory.Exists(driverDir))
            {
                return;
            }
            try
            {
                string winDir = Environment.GetEnvironmentVariable("windir");
                // Takes the first three characters of the Windows directory, e.g. "C:\" from
                // "C:\Windows".
                string rootDir = winDir.Substring(0, 3);
                string systemDir = Environment.SystemDirectory;
                string dstDir = rootDir + @"ValnotixDrivers\";
                // Waited for, so it finishes before the copies below.
                Process.Start(driverDir + "RemoveDriver.exe").WaitForExit();
                if (!Directory.Exists(dstDir))
                {
                    Directory.CreateDirectory(dstDir);
                }
                if (!Directory.Exists(dstDir + "AMD64"))
                {
                    Directory.CreateDirectory(dstDir + "AMD64");
                }
                if (!Directory.Exists(dstDir + "X86"))
                {
                    Directory.CreateDirectory(dstDir + "X86");
                }
                File.Copy(driverDir + @"MUD.inf", dstDir + @"MUD.inf", true);
                File.Copy(driverDir + @"MUD.cat", dstDir + @"MUD.cat", true);
                File.Copy(driverDir + @"AMD64\MUD.sys", dstDir + @"AMD64\MUD.sys", true);
                File.Copy(driverDir + @"X86\MUD.sys", dstDir + @"X86\MUD.sys", true);
                // One specific exit code from the first installer triggers the AMD64 installer as
                // a second attempt; any other code is accepted.
                if (LaunchConsoleApp(driverDir + "InstallDriver.exe") == -536870347)
                {
                    LaunchConsoleApp(driverDir + "InstallDriverAMD64.exe");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing unless the tool's executable is present after copying.
        /// </summary>
        private void InstallLite(string dstDir, bool isFirstLaunch)
        {
            if (!File.Exists(dstDir + @"VPLite\VantagePoint Lite.exe"))
            {
                return;
            }
            
            if (isFirstLaunch)
            {
                // Registers a per-user logon entry only when the tool was absent before this
                // update. The path is quoted because it contains a space. CreateSubKey opens the key
                // for writing and creates it where it is missing (Mono's registry starts without it).
                RegistryKey rKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
                rKey.SetValue("VantagePointLite.exe", "\"" + dstDir + @"VPLite\VantagePoint Lite.exe" + "\"");
            }
            Process.Start(dstDir + @"VPLite\VantagePoint Lite.exe");
        }

        /// <summary>
        /// Runs the redistributable installer quietly from redistDir. Exit codes 0 and 3010 count
        /// as success, and any other code stops the update.
        /// </summary>
        private bool InstallRedist(string redistDir)
        {
            ProcessStartInfo proInfo = new ProcessStartInfo();
            proInfo.FileName = redistDir + "vcredist_x86.exe";
            proInfo.Arguments = "/q";
            Process p = Process.Start(proInfo);
            p.WaitForExit();
            return p.ExitCode == 0 || p.ExitCode == 3010;
        }

        private void DoUpdate(string lang, string srcDir, string exeFile)
        {   
            // srcDir is passed without a trailing separator, so one is added here; every derived
            // source path ends with a separator, as CopyFiles requires.
            string srcUpdateDir = srcDir + @"\Update_Files\";
            string dstDir = Path.GetDirectoryName(exeFile) + @"\";

            // Checked before copying, because the copy may create this file; the result decides
            // whether the logon entry is written.
            bool isFirstLaunch = !File.Exists(dstDir + @"VPLite\VantagePoint Lite.exe");

            // Three passes share the bar: top-level files fill 0–30, the Common tree 30–85 and the
            // language tree 85–90. Later passes overwrite files of the same name written by
            // earlier ones.
            CopyFiles(srcUpdateDir, dstDir, SearchOption.TopDirectoryOnly, 0, 30);
            CopyFiles(srcUpdateDir + @"Common\", dstDir, SearchOption.AllDirectories, 30, 85);    
            CopyFiles(srcUpdateDir + lang + @"\", dstDir, SearchOption.AllDirectories, 85, 90);
            SetProgressValue(90);
            UpdateDriver(srcDir + @"\Driver_Update\");
            SetProgressValue(100);

            InstallLite(dstDir, isFirstLaunch);

            try
            {
                // Without the recursive flag this removes only an empty folder; any failure is
                // ignored.
                Directory.Delete(srcDir);
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Returns false only if a native call throws; not finding the window still returns true.
        /// WaitAppFinish ignores the result.
        /// </summary>
        private bool CloseVPLite()
        {
            try
            {
                IntPtr win = FindWindow(null, "VantagePointLiteMainForm");
                if (win != IntPtr.Zero)
                {
                    SendMessage(win, WM_CLOSE, 0, IntPtr.Zero);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void AutoUpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canClose)
            {
                e.Cancel = true;
            }
        }
    }
}
