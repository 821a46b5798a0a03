using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.GroundSpeakAPI
{
    /// <summary>
    /// Asks a user with a Basic geocaching membership which geocache download to use. Callers read
    /// Yes for full, No for lite, and Cancel to abort.
    /// </summary>
    public partial class BasicAccountWarningForm : Office2007Form
    {
        public BasicAccountWarningForm()
        {
            InitializeComponent();

            this.Text = Properties.Resources.ApplicationName;
            // Cancel is the answer unless Continue replaces it.
            DialogResult = DialogResult.Cancel;
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            if (radioButtonFull.Checked)
                DialogResult = DialogResult.Yes;
            else
                DialogResult = DialogResult.No;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
