using System;
using System.Windows.Forms;
using MapSend.UserProfile;

namespace MapSend
{
    static class Program
    {
        /// <summary>
        /// Check if current process already running
        /// </summary>
        static bool CheckIfProcessAlreadyRunning()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);

            foreach (System.Diagnostics.Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The main entry point for the application. The arguments are files to open (maps, user
        /// data or media), as on a drop onto the window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Runs before any form is created, so every window uses the language chosen in the
            // language dialog.
            SetLanguageFromXml();

            // Waits up to about 5 seconds so that a copy restarting itself (switch profile) lets
            // the previous instance exit first.
            bool prevProcessExited = true;
            for (int i = 0; i < 10; i++)
            {
                prevProcessExited = !CheckIfProcessAlreadyRunning();
                if (prevProcessExited)
                {
                    break;
                }
                System.Threading.Thread.Sleep(500);
            }
            if (!prevProcessExited)
            {
                MessageBox.Show(Properties.Resources.stringVPRunWarn, Properties.Resources.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The profile decides every data folder, so it is chosen before the window exists.
            if (!CurrentProfile.ActivateProfile())
            {
                return;
            }

            // The service addresses (Data\UrlSettings.xml) replace the built-in ones before any
            // service is asked.
            MapSend.Utils.URLSettings.Load();

            MainFrame2007 mainFrame = new MainFrame2007();
            // The window disposes itself when the 3-D device or the user data cannot be set up.
            if (mainFrame.IsDisposed)
            {
                return;
            }
            if (args.Length > 0)
            {
                mainFrame.AddFilesToOpeningFilesQueue(args);
            }
            Application.Run(mainFrame);

            // Restart if need
            if (mainFrame.IsNeedRestartVP)
            {
                System.Diagnostics.Process.Start(Application.ExecutablePath);
            }
        }

        /// <summary>
        /// Reads the culture name written by the language dialog; any failure keeps the system's
        /// language.
        /// </summary>
        private static void SetLanguageFromXml()
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(CurrentProfile.CommonDataFolder + "Language.xml");
                string val = xmlDoc.SelectSingleNode("/Language/Value").InnerText;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(val);
            }
            catch
            {
                // If failed - don't change culture
            }
        }
    }
}
