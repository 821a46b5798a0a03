using System;
using System.Windows.Forms;

namespace MapSend.MyGPS
{
    /// <summary>
    /// Asks what Restore does on a unit without a data sync: put a backup back (Yes), or delete
    /// the unit's files (Retry); Cancel does nothing.
    /// </summary>
    public partial class RestoreTypeForm : DevComponents.DotNetBar.Office2007Form
    {
        public RestoreTypeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the question over owner and returns the answer.
        /// </summary>
        public static new DialogResult Show(IWin32Window owner)
        {
            using (RestoreTypeForm form = new RestoreTypeForm())
            {
                return form.ShowDialog(owner);
            }
        }
    }
}
