using System.Windows.Forms;
using UserObjectsBase;
using MapSend.Utils;
using DevComponents.DotNetBar;

namespace MapSend.Tracks
{
    /// <summary>
    /// Represents a form for inspection and editing of track attributes.
    /// </summary>
    public partial class TrackDetails : Office2007Form
    {
        /// <summary>
        /// The instance of track being edited.
        /// </summary>
        private Track track;
        /// <summary>
        /// The instance of MapSend context to access MapSend resources.
        /// </summary>
        private MapSendContext mapsendContext;
        /// <summary>
        /// Media-control for viewing/editing linked multimedia objects.
        /// </summary>
        private MediaControl mediaControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackDetails"/> class.
        /// </summary>
        /// <param name="track">Track to edit.</param>
        public TrackDetails(Track track, MapSendContext mapsendContext)
        {
            InitializeComponent();
            this.track = track;
            this.mapsendContext = mapsendContext;
            this.textBoxName.Text = track.Name;
            this.textBoxComment.Text = track.Comment;
            mediaControl = new MediaControl(new MapSend.Multimedia.MultimediaHolder(mapsendContext.UserObjectsManager, false, track), mapsendContext, false);
            mediaControl.Dock = DockStyle.Fill;
            panelMedia.Controls.Add(mediaControl);
        }

        /// <summary>
        /// Called when user clicks on the "Ok" button.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            // Surrounding whitespace is dropped before checking, so a name of only spaces counts
            // as empty.
            string name = textBoxName.Text.Trim();
            string comment = textBoxComment.Text.Trim();

            // Find a track by entered name. Name can't be empty and must be unique.
            if (name.Length == 0)
            {
                // An empty name is refused and focus goes back to the name box. The dialog stays
                // open so nothing is saved.
                MessageBoxEx.Show(this, string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringUDSTrack), Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            // The track's own current name is allowed. Only a different track with the same name
            // (different ID) is refused.
            Track track2 = UDSAccess.GetTrackByName(mapsendContext.UserObjectsManager, name);
            if (track2 != null && track2.ID != track.ID)
            {
                string s = string.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName);
                MessageBoxEx.Show(this, s, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            // Name, comment and media are written only after both checks pass, so a refused save
            // leaves the track unchanged.
            track.Name = name;
            track.Comment = comment;
            mediaControl.Save();

            // A full update is raised because the name, the comment and the linked media may all
            // have changed.
            this.mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

            this.Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
