/*
 * Fills one docked panel with two child views and shows one at a time: the GPS info panel, built
 * from the context and map, until NMEAStart fires, and the satellites view until NMEAStop fires.
 */
using System;
using System.Windows.Forms;
using MapSend.Properties;
using MapSend.Communication;
using DevComponents.DotNetBar;

namespace MapSend.LeftControlPanel {
    public partial class GPSControlNew : UserControl {
        private MapSendContext context;
        private SatellitesControl2 satellitesControl;
        private GPSInfoPanel GPSInfoControl;

        public GPSControlNew(MapSendContext context, MainMapView map)
        {
            this.InitializeComponent();
            this.context = context;

            // These handlers switch Visible on both children, so each change of NMEA state brings
            // one view to the front.
            NMEA.NMEAStart += new EventHandler(NMEAStart);
            NMEA.NMEAStop += new EventHandler(NMEAStop);

            satellitesControl = new SatellitesControl2();
            satellitesControl.Dock = DockStyle.Fill;
            // Hidden at first, so the info panel is what shows until NMEA starts.
            satellitesControl.Visible = false;
            this.panel1.Controls.Add(satellitesControl);

            GPSInfoControl = new GPSInfoPanel(context, map);
            GPSInfoControl.Dock = DockStyle.Fill;
            GPSInfoControl.Visible = true;
            this.panel1.Controls.Add(GPSInfoControl);
        }

        private void NMEAStart(object sender, EventArgs e) {
            satellitesControl.Visible = true;
            GPSInfoControl.Visible = false;

        }

        private void NMEAStop(object sender, EventArgs e) {
            GPSInfoControl.Visible = true;
            satellitesControl.Visible = false;
        }
    }
}
