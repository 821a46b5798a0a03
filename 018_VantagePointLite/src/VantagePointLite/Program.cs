/*
 * Starts the application: it sets the UI culture from VPLiteLang.xml, waits for any other process
 * with the same name to exit, runs MainForm, and relaunches the executable when the form asks for
 * a restart. The wait loop is what lets a restart go through, since the relaunched process starts
 * while this one is still exiting.
 */
using System;
using System.Windows.Forms;

namespace VantagePointLite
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

            foreach (System.Diagnostics.Process process in processes) {
                // Processes match by name only, so any other process with the same name counts;
                // the current one is excluded by Id.
                if (process.Id != current.Id) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs before any form or message box, so resource strings load in the chosen culture.
            SetLanguageFromXml();

            // Restart flag
            bool prevProcessExited = true;
            // Polls up to 10 times, 500 ms apart, giving another instance about 5 seconds to exit.
            for (int i = 0; i < 10; i++) {
                prevProcessExited = !CheckIfProcessAlreadyRunning();
                if (prevProcessExited) {
                    break;
                }
                System.Threading.Thread.Sleep(500);
            }
            if (!prevProcessExited) {
                MessageBox.Show(VantagePointLite.Properties.Resources.stringVPLiteRunWarn,
                                VantagePointLite.Properties.Resources.stringVPLite,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainForm mainForm = new MainForm();
            Application.Run(mainForm);

            // Restart if need
            if (mainForm.IsNeedToRestart) {
                // Runs after the message loop ends; the new process then waits in the loop above
                // until this one has exited.
                System.Diagnostics.Process.Start(Application.ExecutablePath);
            }
        }

        private static void SetLanguageFromXml()
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

            try {
                string xmlFilePath = null;
                try {
                    xmlFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\VantagePoint\\Common\\";
                    // Tries the user's Documents\VantagePoint\Common copy first; only a load
                    // failure falls back to the Data folder beside the executable.
                    xmlDoc.Load(xmlFilePath + "VPLiteLang.xml");
                }
                catch {
                    // If failed to load from user folder
                    xmlDoc.Load(Application.StartupPath + "\\Data\\VPLiteLang.xml");
                }

                // A Value such as "de-DE" selects German resources; a missing node or an invalid
                // culture name reaches the outer catch and leaves the culture unchanged.
                string val = xmlDoc.SelectSingleNode("/Language/Value").InnerText;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(val);
            }
            catch { 
                // If failed - don't change culture
            }
        }
    }
}
