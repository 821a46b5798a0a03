using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend
{
    /// <summary>
    /// Greets the user at start-up until "Show at startup" is cleared (kept in the user's profile).
    /// </summary>
    public partial class WelcomeWindow : Office2007Form
    {
        private MapSendContext mapsendContext;

        public WelcomeWindow(MapSendContext mapsendContext)
        {
            this.mapsendContext = mapsendContext;

            InitializeComponent();

            this.Text = Properties.Resources.ApplicationName;
            this.checkBoxShowAtStartup.Checked = mapsendContext.MyProfile.WelcomeWindow;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            mapsendContext.MyProfile.WelcomeWindow = this.checkBoxShowAtStartup.Checked;
            Close();
        }
    }
}
