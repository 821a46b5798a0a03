/*
 * Runs the built Update.exe under Mono as a child process against a temporary tree, with
 * executable shell scripts at the installers' and the program's paths, and judges the result only
 * by the files left behind. Each test builds an update folder and a program folder under a unique
 * root, waits up to a minute for Update.exe to exit, then checks the copied files and whether the
 * program wrote its marker file. The root is deleted in finally whether the asserts pass or not.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Update.Tests
{
    public class AutoUpdateFormTests
    {
        /// <summary>
        /// Writes a shell script with a shebang line and marks it executable, waiting for chmod to
        /// finish so the script can be run as soon as the method returns.
        /// </summary>
        private static void WriteScript(string path, string body)
        {
            // CreateDirectory also makes missing parents, so a path such as upd/Redist/x.exe needs
            // no separate folder setup.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        /// <summary>
        /// A file named Data in the program's folder, where the update puts its folder Data, makes
        /// that copy fail (a locked file can't be had here): the program is then not started.
        /// </summary>
        [Fact]
        public void UpdateWithAFailedCopyDoesNotStartProgram()
        {
            string root = Path.Combine(Path.GetTempPath(), "UpdateTest" + Guid.NewGuid().ToString("N"));
            try
            {
                WriteScript(Path.Combine(root, "upd/Redist/vcredist_x86.exe"), "exit 0");
                WriteScript(Path.Combine(root, "upd/Redist/dotnetfx35setup.exe"), "exit 0");
                Directory.CreateDirectory(Path.Combine(root, "upd/Update_Files/Common/Data"));
                File.WriteAllText(Path.Combine(root, "upd/Update_Files/Common/Data/a.txt"), "new");
                WriteScript(Path.Combine(root, "app/Prog.exe"), "touch \"$(dirname \"$0\")/started.txt\"");
                // A plain file where the update's Common/Data folder would be copied, so that copy
                // fails.
                File.WriteAllText(Path.Combine(root, "app/Data"), "old");
                // The arguments are the language "de", the update folder and the program's path;
                // Update.exe is found five folders above the test output folder.
                ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" de \"{1}/upd\" \"{1}/app/Prog.exe\"",
                    Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../001_Update/bin/Debug/net48/Update.exe")), root));
                info.UseShellExecute = false;
                // MONO_IOMAP=all makes Mono ignore case and accept backslashes in file paths.
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process p = Process.Start(info))
                    Assert.True(p.WaitForExit(60000), "Update.exe did not finish");
                // Gives a program start time to write started.txt before its absence is taken as
                // proof that the program was not run.
                Thread.Sleep(2000);
                Assert.False(File.Exists(Path.Combine(root, "app/started.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Runs Update.exe under Mono, as run.sh does, on an update folder whose installers are
        /// scripts that exit 0: the top-level and Common files are copied, the language files
        /// over them, and the program is then started with "update".
        /// </summary>
        [Fact]
        public void UpdateCopiesCommonThenLanguageFilesAndStartsProgram()
        {
            string root = Path.Combine(Path.GetTempPath(), "UpdateTest" + Guid.NewGuid().ToString("N"));
            string src = Path.Combine(root, "upd");
            string app = Path.Combine(root, "app");
            try
            {
                WriteScript(Path.Combine(src, "Redist/vcredist_x86.exe"), "exit 0");
                WriteScript(Path.Combine(src, "Redist/dotnetfx35setup.exe"), "exit 0");
                Directory.CreateDirectory(Path.Combine(src, "Update_Files/Common/Data"));
                Directory.CreateDirectory(Path.Combine(src, "Update_Files/de/Data"));
                File.WriteAllText(Path.Combine(src, "Update_Files/readme.txt"), "top");
                File.WriteAllText(Path.Combine(src, "Update_Files/Common/Data/a.txt"), "common");
                File.WriteAllText(Path.Combine(src, "Update_Files/Common/Data/b.txt"), "common");
                File.WriteAllText(Path.Combine(src, "Update_Files/de/Data/a.txt"), "de");
                string exe = Path.Combine(app, "Prog.exe");
                WriteScript(exe, "echo \"$@\" > \"$(dirname \"$0\")/started.txt\"");

                string updateExe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    "../../../../../001_Update/bin/Debug/net48/Update.exe"));
                ProcessStartInfo info = new ProcessStartInfo("mono",
                    "\"" + updateExe + "\" de \"" + src + "\" \"" + exe + "\"");
                info.UseShellExecute = false;
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process p = Process.Start(info))
                {
                    Assert.True(p.WaitForExit(60000), "Update.exe did not finish");
                }

                string started = Path.Combine(app, "started.txt");
                // Polls for at most 100 × 100 ms = 10 s until the marker exists and is non-empty,
                // since the script may write it after Update.exe has exited.
                for (int i = 0; i < 100 && !(File.Exists(started) && new FileInfo(started).Length > 0); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("top", File.ReadAllText(Path.Combine(app, "readme.txt")));
                // a.txt exists in both Common and de, and the de copy wins; b.txt exists only in
                // Common and keeps "common".
                Assert.Equal("de", File.ReadAllText(Path.Combine(app, "Data/a.txt")));
                Assert.Equal("common", File.ReadAllText(Path.Combine(app, "Data/b.txt")));
                // The script echoes its arguments followed by a newline, which Trim removes.
                Assert.Equal("update", File.ReadAllText(started).Trim());
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
