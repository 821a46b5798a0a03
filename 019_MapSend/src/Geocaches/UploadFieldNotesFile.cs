using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.Geocaches
{
    /// <summary>
    /// Opens the geocaching site's field notes upload page for the logs file read from the unit.
    /// A web page's file field cannot be filled from outside, so the file's path is shown above
    /// the page for the user to pick it there.
    /// </summary>
    public partial class UploadFieldNotesFile : Office2007Form
    {
        private string url = "http://www.geocaching.com/my/uploadfieldnotes.aspx";

        public UploadFieldNotesFile(string fieldNotesFile)
        {
            InitializeComponent();

            textBoxFile.Text = fieldNotesFile;

            // Stops script errors on the page from showing dialogs over this form.
            webBrowser.ScriptErrorsSuppressed = true;
            webBrowser.Navigate(url);
        }

        /// <summary>
        /// Any exception while the dialog runs ends it as Cancel instead of reaching the caller, as
        /// for the other pages of the site.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            try
            {
                return base.ShowDialog(owner);
            }
            catch
            {
                return DialogResult.Cancel;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
