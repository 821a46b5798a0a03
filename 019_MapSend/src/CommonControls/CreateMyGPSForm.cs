using System;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.UserProfile;

namespace MapSend.CommonControls
{
    /// <summary>
    /// Makes sure the user's "My GPS" folder exists before the main window is used.
    /// </summary>
    public static class CreateMyGPSForm
    {
        /// <summary>
        /// Creates the folder when it is missing; a failure is reported, and the program goes on.
        /// </summary>
        public static void CheckAndCreateMyGPS(MapSendContext mapsendContext)
        {
            string folder = CurrentProfile.DataFolder + "My GPS";
            if (Directory.Exists(folder))
                return;
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSFormErrCreateFolder + "\n\n" + folder,
                    Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
