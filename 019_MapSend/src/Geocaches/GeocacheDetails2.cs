using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using UserObjectsBase;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    /// <summary>
    /// Shows one geocache: type, name, owner, code, position, ratings, container, availability,
    /// the user's found status, attributes, description and logs. "Edit" opens the geocache editor
    /// (GeocacheDetails) and the page is shown again from the saved cache.
    /// </summary>
    public partial class GeocacheDetails2 : Office2007Form
    {
        private Geocache geoCache;
        private MapSendContext mapsendContext;
        private AttributesControl attributesControl;

        public GeocacheDetails2(Geocache geoCache, MapSendContext context)
        {
            InitializeComponent();

            this.geoCache = geoCache;
            this.mapsendContext = context;

            Text = Properties.Resources.stringGeocacheDetailsTitle;
            tabPageLogs.Text = Properties.Resources.stringlLogs;
            linkLabelHint.Text = Properties.Resources.stringGeocacheControlHintShow;

            SetData();
        }

        private void SetData()
        {
            pictureBoxType.Image = GeocacheImagesManager.Instance.GetTypeImage(mapsendContext, geoCache);
            labelName.Text = geoCache.Name.Replace("&", "&&");
            labelOwner.Text = (Properties.Resources.StringCacheBy + " " + geoCache.PlacedBy).Replace("&", "&&");
            labelCode.Text = geoCache.WaypointName + "   " + geoCache.GeocacheType;
            labelCoordinates.Text = CoordinateTransformFactory.currentCT.GetCoordinatesString(
                geoCache.Longitude, -geoCache.Latitude);

            pictureBoxDifficulty.Image = GeocacheImagesManager.Instance.GetDifficultyImage(geoCache);
            pictureBoxTerrain.Image = GeocacheImagesManager.Instance.GetTerrainImage(geoCache);
            pictureBoxContainer.Image = GeocacheImagesManager.Instance.GetContainerImage(geoCache);
            pictureBoxAvailable.Image = GeocacheImagesManager.Instance.GetAvailableImage(geoCache, true);
            labelAvailable.Text = UDSAccess.GetCacheAdditionalInfo(geoCache);

            UDSAccess.FoundStatus foundStatus = UDSAccess.GetFoundStatus(geoCache);
            pictureBoxFound.Image = GeocacheImagesManager.Instance.GetFoundStatusImage(foundStatus);
            switch (foundStatus)
            {
                case UDSAccess.FoundStatus.Found:
                    labelFound.Text = Properties.Resources.stringObjInfoFound + " " +
                        UDSAccess.GetFoundDate(geoCache).ToShortDateString();
                    break;
                case UDSAccess.FoundStatus.NotFound:
                    labelFound.Text = Properties.Resources.stringUDSGeocacheNotFound;
                    break;
                case UDSAccess.FoundStatus.NeedsMaintenance:
                    labelFound.Text = Properties.Resources.stringCommonNeedsMaintenance;
                    break;
                default:
                    labelFound.Text = Properties.Resources.stringCommonNotAttempted;
                    break;
            }

            // Attributes get their own strip above the tabs, as high as their rows need.
            if (attributesControl != null)
            {
                panelAttributes.Controls.Remove(attributesControl);
                attributesControl.Dispose();
                attributesControl = null;
            }
            attributesControl = new AttributesControl(geoCache);
            attributesControl.Dock = DockStyle.Fill;
            // Attributes without a picture are not drawn, so the strip shows only with a row.
            panelAttributes.Visible = attributesControl.MaxHeight > 0;
            panelAttributes.Height = attributesControl.MaxHeight + panelAttributes.Padding.Vertical;
            panelAttributes.Controls.Add(attributesControl);

            // A hint that is only a line break counts as empty, as in the geocaches list.
            linkLabelHint.Enabled = geoCache.Hint != "" && geoCache.Hint != "\r\n";

            webBrowserDescription.DocumentText = UDSAccess.GetCacheDescription(geoCache);
            webBrowserLogs.DocumentText = "<html>\n<body>\n" + GeocachesControl.DumpCurrentPointLogs(geoCache) +
                "\n</body>\n</html>";
        }

        private void linkLabelHint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBoxEx.Show(this, geoCache.Hint.Replace("&", "&&"), Properties.Resources.stringGeocacheControlHint);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            GeocacheDetails gcDts = new GeocacheDetails(geoCache, mapsendContext, false);
            if (gcDts.ShowDialog(this) == DialogResult.OK)
                SetData();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Links in the description and logs open in the system browser, and only http and https
        /// addresses are passed on; the page itself (no host) loads in place.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.Host == "") return;
            e.Cancel = true;

            if (e.Url.Scheme != Uri.UriSchemeHttp && e.Url.Scheme != Uri.UriSchemeHttps)
                return;

            Common.ShellExecute(e.Url.AbsoluteUri);
        }
    }
}
