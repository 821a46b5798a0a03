/*
 * Reads a UI culture name, a path and a type from the command line and opens the main form with
 * them, or shows an error box when they are unusable.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MapUpdate
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // All three arguments are read by index inside the try, so fewer than three or an
            // unknown culture name throws and is reported as wrong parameters.
            bool isGoodParams = args.Length > 0;

            string path = "";
            string type = "";
            if (isGoodParams)
            {
                try
                {
                    // The culture is set first, so when it parses, the error box and the form use
                    // resources in that culture.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(args[0]);
                    path = args[1];
                    type = args[2];
                }
                catch
                {
                    isGoodParams = false;
                }
            }

            if (!isGoodParams)
            {
                MessageBox.Show(MapUpdate.Properties.Resources.stringErrWrongParams,
                                MapUpdate.Properties.Resources.stringError,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(path, type));
        }
    }
}
