/*
 * Fills the about dialog's title, logo and labels from the program's resources and version when it
 * is built.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend
{
    /// <summary>
    /// Name, version and copyright of the program and of the tools it uses.
    /// </summary>
    public partial class AboutDialog : Office2007Form
    {
        public AboutDialog()
        {
            // Must run first, because the lines below append to the text it sets.
            InitializeComponent();

            this.Text = this.Text + " " + Properties.Resources.ApplicationName;
            this.pictureBoxLogo.Image = Properties.Resources.ValnotixLogo;
            this.labelName.Text = Properties.Resources.ApplicationName;
            // Appends the version after the label's existing text.
            this.labelVersion.Text = this.labelVersion.Text + " " + Utils.Common.ApplicationVersion;
            this.labelCopyright.Text = Properties.Resources.Copyright;
            this.labelGPSBabel.Text = Properties.Resources.stringGPSBabelCopyright;
        }
    }
}
