using System.Windows.Forms;
using UserObjectsBase;
using MapSend.Utils;
using DevComponents.DotNetBar;

namespace MapSend.Tracks
{
    /// <summary>
    /// Asks for the name and comment of the track the GPS log is saved to, and makes that track.
    /// </summary>
    public partial class GPSLogSaveForm : Office2007Form
    {
        /// <summary>
        /// The instance of MapSend context to access MapSend resources.
        /// </summary>
        private MapSendContext mapsendContext;
        /// <summary>
        /// The track made on Save; null until then.
        /// </summary>
        private Track track;

        /// <summary>
        /// Initializes a new instance of the <see cref="GPSLogSaveForm"/> class.
        /// </summary>
        public GPSLogSaveForm(MapSendContext mapsendContext)
        {
            InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.Text = Properties.Resources.stringGPSLog;
            this.labelX1.Text = Properties.Resources.stringObjInfoName;
            this.labelX2.Text = Properties.Resources.stringObjInfoComment;
            this.textBoxName.Text = UDSAccess.GetDefaultTrackName(mapsendContext.UserObjectsManager, null);
        }

        /// <summary>
        /// The new track, in the user's objects and still without points.
        /// </summary>
        public Track Track
        {
            get { return track; }
        }

        /// <summary>
        /// Called when user clicks on the "Save" button.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            string name = textBoxName.Text.Trim();

            // Name can't be empty and must be unique.
            if (name.Length == 0)
            {
                MessageBoxEx.Show(this, string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringUDSTrack), Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            if (UDSAccess.GetTrackByName(mapsendContext.UserObjectsManager, name) != null)
            {
                string s = string.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName);
                MessageBoxEx.Show(this, s, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            track = new Track();
            track.Name = name;
            track.Comment = textBoxComment.Text.Trim();
            mapsendContext.UserObjectsManager.AddUserObject(track, OperationsForEqualObjects.Duplicate);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
