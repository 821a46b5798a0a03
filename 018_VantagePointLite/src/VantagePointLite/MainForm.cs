using System;
using System.Windows.Forms;
using VantagePointLite.Communication;

namespace VantagePointLite
{
    /// <summary>
    /// The program's window. It stays hidden (Update.exe finds it by its title,
    /// VantagePointLiteMainForm, and closes it); the user reaches the program through its tray
    /// icon: check for updates now, check automatically, exit. It checks when a unit connects and
    /// offers what UpdateManager finds.
    /// </summary>
    public partial class MainForm : Form
    {
        // how long the tray icon's notice stays up, in milliseconds
        private const int BalloonTipTimeout = 5000;

        private static MainForm instance;

        private UpdateManager updateManager;
        private bool isNeedToRestart;

        public MainForm()
        {
            InitializeComponent();
            notifyIcon.Icon = Properties.Resources.VantagePoint;
            // The handle exists from the start, so the unit's arrival (reported on a worker
            // thread) can be passed to this thread at once.
            CreateHandle();

            // UpdateManager reaches this form through Instance, also while it loads its settings.
            instance = this;
            updateManager = new UpdateManager(true);
            updateManager.UpdateAvailable += new UpdateAvailableEventHandler(updateManager_UpdateAvailable);
            updateManager.LoadSettings();
            UpdateInterfaceState();

            ConnectHelper.RAPIConnectionEstablished += new RAPIConnectionHandler(ConnectHelper_RAPIConnectionEstablished);
            ConnectHelper.Initialize();
        }

        public static MainForm Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Read by Program after the form has closed: true starts the program again. Nothing in
        /// this version asks for it.
        /// </summary>
        public bool IsNeedToRestart
        {
            get { return isNeedToRestart; }
        }

        /// <summary>
        /// Enables or disables "check for updates now" (disabled while updates are offered or
        /// installed). May be set from a worker thread.
        /// </summary>
        public bool CheckUpdatesEnabled
        {
            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(delegate { toolStripMenuItemCheckNow.Enabled = value; }));
                    return;
                }
                toolStripMenuItemCheckNow.Enabled = value;
            }
        }

        /// <summary>
        /// Shows the current settings in the menu.
        /// </summary>
        public void UpdateInterfaceState()
        {
            toolStripMenuItemCheckAutomatically.Checked = updateManager.CheckAutomatically;
        }

        /// <summary>
        /// The window is hidden once Application.Run has shown it (minimized); under Mono a form
        /// that is never shown gets no timer ticks.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            Hide();
        }

        private void updateManager_UpdateAvailable(object sender, UpdateAvailableEventArgs e)
        {
            updateManager.OfferToUpdate();
        }

        private void ConnectHelper_RAPIConnectionEstablished(object sender, ConnectionData data)
        {
            BeginInvoke(new RAPIConnectionHandler(OnUnitConnected), sender, data);
        }

        /// <summary>
        /// A unit has connected: checks for its updates, when checking automatically.
        /// </summary>
        private void OnUnitConnected(object sender, ConnectionData data)
        {
            if (!updateManager.CheckAutomatically || updateManager.IsBusy)
                return;
            if (updateManager.CheckUpdatesAvailability(data.gpsGUID, data.mapsGUIDs) == LookForUpdateResult.Available)
                updateManager.OfferToUpdate();
        }

        private void toolStripMenuItemCheckNow_Click(object sender, EventArgs e)
        {
            if (updateManager.IsBusy)
                return;
            Cursor.Current = Cursors.WaitCursor;
            ConnectionData data = ConnectHelper.Connect();
            bool connected = data.status == ConnectionResult.ConnectedSuccessfully;
            LookForUpdateResult result = updateManager.CheckUpdatesAvailability(connected ? data.gpsGUID : null,
                connected ? data.mapsGUIDs : null);
            Cursor.Current = Cursors.Default;

            if (result == LookForUpdateResult.Available)
                updateManager.OfferToUpdate();
            else if (result == LookForUpdateResult.NotAvailable)
                notifyIcon.ShowBalloonTip(BalloonTipTimeout);
        }

        private void toolStripMenuItemCheckAutomatically_Click(object sender, EventArgs e)
        {
            updateManager.CheckAutomatically = !updateManager.CheckAutomatically;
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
