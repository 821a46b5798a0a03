using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.GroundSpeakAPI
{
    /// <summary>
    /// Tells a user who logged in with a Basic geocaching membership that live results are
    /// limited for that membership.
    /// </summary>
    public partial class BasicAccountUpgradeForm : Office2007Form
    {
        public BasicAccountUpgradeForm()
        {
            InitializeComponent();

            this.Text = Properties.Resources.ApplicationName;
        }
    }
}
