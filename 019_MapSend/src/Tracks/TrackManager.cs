using System;
using System.Windows.Forms;
using UserObjectsBase;
using DevComponents.DotNetBar;

namespace MapSend.Tracks
{
    /// <summary>
    /// Shows the track player in the map window's left panel and plays tracks in it.
    /// </summary>
    public class TrackManager
    {
        private MapWindowControl mapWindow;
        private TrackPlayer trackPlayer;

        public TrackManager(MapSendContext context, MapWindowControl mapWindow, MainMapView mainView)
        {
            this.mapWindow = mapWindow;

            trackPlayer = new TrackPlayer(context, this, mainView);
            trackPlayer.Dock = DockStyle.Fill;

            // The left panel holds one tool at a time: another one shown there (the route
            // planner) closes the player.
            mapWindow.LeftPanel.ControlAdded += new ControlEventHandler(OnLeftPanelControlAdded);
        }

        /// <summary>
        /// True while a track is played.
        /// </summary>
        public bool IsPlaying
        {
            get { return IsShown && trackPlayer.IsPlaying; }
        }

        private bool IsShown
        {
            get { return mapWindow.LeftPanel.Controls.Contains(trackPlayer); }
        }

        /// <summary>
        /// Opens the player (after the route planner, if open, agrees to close) and plays the
        /// track from its start.
        /// </summary>
        public void PlayTrack(Track track)
        {
            if (!IsShown)
            {
                if (mapWindow.LeftPanel.Controls.Count > 0 &&
                    !MainFrame2007.Instance.MainWindowControl.PlannerManager.ClosePlanner())
                {
                    return;
                }

                mapWindow.LeftPanel.Width = trackPlayer.Width;
                mapWindow.LeftPanel.Controls.Add(trackPlayer);
                mapWindow.LeftPanel.Visible = true;
                mapWindow.LeftSplitter.Visible = true;
            }

            // A track without times of its points, or with fewer than two points, can't be played.
            if (!trackPlayer.PlayTrack(track))
            {
                CloseTrackPlayer();
                MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringTrackPlayerErr, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stops playing and closes the player.
        /// </summary>
        public void CloseTrackPlayer()
        {
            if (!IsShown)
            {
                return;
            }

            trackPlayer.Clear();
            mapWindow.LeftPanel.Controls.Remove(trackPlayer);
            mapWindow.LeftPanel.Visible = false;
            mapWindow.LeftSplitter.Visible = false;
        }

        private void OnLeftPanelControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control != trackPlayer)
            {
                CloseTrackPlayer();
            }
        }
    }
}
