using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend
{
    /// <summary>
    /// Offers the QuickTime download page (media of some kinds play through it). Yes means the
    /// caller opens the page. With askAgainOption the prompt also offers to stop asking, which is
    /// kept in the user's profile.
    /// </summary>
    public partial class QuickTimePrompt : Office2007Form
    {
        private bool askAgainOption;

        public QuickTimePrompt(bool askAgainOption)
        {
            this.askAgainOption = askAgainOption;

            InitializeComponent();

            this.Text = Properties.Resources.ApplicationName;
            this.checkBoxDontAsk.Visible = askAgainOption;
        }

        protected override void OnClosed(EventArgs e)
        {
            if (askAgainOption && this.checkBoxDontAsk.Checked)
                MainFrame2007.Instance.MapsendContext.MyProfile.ShowQuickTimeMessage = false;
            base.OnClosed(e);
        }
    }
}
