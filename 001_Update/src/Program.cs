/*
 * Entry point of the updater. It checks for three arguments (language, source folder and target
 * executable, in that order), makes sure the required framework version is present by installing
 * it from the source folder's Redist subfolder if needed, and then runs the progress form.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// Reports whether the registry lists a v3.5 subkey, compared case-insensitively. When the
        /// key is missing, rKey is null and the resulting exception is caught, giving false.
        /// </summary>
        private static bool IsDotNetInstalled()
        {
            try
            {
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP");
                foreach (string sName in rKey.GetSubKeyNames())
                {
                    if (sName.ToLower() == "v3.5")
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Skips the installer when the framework is already present. Exit codes 0 and 3010 count
        /// as success; any other code falls back to checking the registry again.
        /// </summary>
        private static bool InstallDotNet(string redistDir)
        {
            if (IsDotNetInstalled())
            {
                return true;
            }
            ProcessStartInfo proInfo = new ProcessStartInfo();
            proInfo.FileName = redistDir + "dotnetfx35setup.exe";
            proInfo.Arguments = "/qb /norestart";
            Process p = Process.Start(proInfo);
            p.WaitForExit();
            if (p.ExitCode == 0 || p.ExitCode == 3010)
            {
                return true;
            }
            return IsDotNetInstalled();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                MessageBox.Show("Incorrect parameters!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // If the framework cannot be installed, the updater quits without a message and
            // without touching any files.
            if (!InstallDotNet(args[1] + @"\Redist\"))
            {
                return;
            }
            Application.Run(new AutoUpdateForm(args[0], args[1], args[2]));
        }
    }
}
