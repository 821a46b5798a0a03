/*
 * Edits one geocache held in the remote unit data store, identified by its ID. The constructor
 * reads the cache once to fill the name, comment, coordinates and icon picker, then disposes it.
 * Save reads the same ID again, applies the edited values, writes the geo point, fix and cache,
 * reports the update to the unit data manager and closes. Callers check IsSavedSuccessfully after
 * the dialog closes, because the error paths in Save close the form too.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using static MapSend.Communication.DeviceProtocol;
using mgnUds;
using MapSend.Utils;

namespace MapSend.MyGPS.UserDataForms {
    public partial class GeocacheRemoteEdit : Office2007Form {
        private LocCoordsControl m_location_control;

        private MapSendContext mapsendContext;
        private uint cacheID;
        private SelectIconControl iconControl;
        private bool isSaved;

        /// <summary>
        /// The cache object is only used during construction; Save fetches a fresh one by cacheID.
        /// </summary>
        public GeocacheRemoteEdit(uint id, MapSendContext context) {
            cacheID = id;
            mapsendContext = context;
            mgnCUdsGeoCache geocache = UDSAccess.GetGeocacheByID(mapsendContext.UnitDataManager.RemoteUds.RemoteUds, id);
            mapsendContext.GeocacheIcons.ImageSelected(geocache.CacheType);

            InitializeComponent();
            textBoxName.Focus();

            if (!geocache.CacheName.IsNull()) {
                textBoxName.Text = geocache.CacheName;
            }

            // Latitude goes in negated as y, and Save negates it back. For example, 45.5 becomes y
            // = -45.5, then -(-45.5) = 45.5. Altitude falls back to 0 when there is no fix or no
            // altitude.
            var mPoint3D = new MPoint3D(
                geocache.WayPoint.GeoPoint.Longitude,
                -geocache.WayPoint.GeoPoint.Latitude,
                geocache.WayPoint.GeoPoint.Fix.IsNull() ||
                geocache.WayPoint.GeoPoint.Fix.Altitude.IsNull() ? 0 : (int)geocache.WayPoint.GeoPoint.Fix.Altitude);

            m_location_control = new LocCoordsControl(
                mPoint3D,
                true, true, false, false);

            m_location_control.Dock = DockStyle.Top;

            // This is the amount the location control is taller than its placeholder panel. For
            // example, a 120-pixel control in an 80-pixel panel gives 40, so the controls below
            // move down 40 and the comment box shrinks 40, keeping its bottom edge in place.
            var newHeight = m_location_control.Height - panelLocation.Height;
            panelLocation.Height = m_location_control.Height;
            panelLocation.Controls.Add(m_location_control);

            iconPanel.Top += newHeight;
            labelComment.Top += newHeight;
            richTextBoxComment.Top += newHeight;
            richTextBoxComment.Height -= newHeight;

            if (!geocache.ShortDescription.IsNull()) {
                richTextBoxComment.Text = geocache.ShortDescription;
            }

            iconControl = new SelectIconControl(
                mapsendContext.GeocacheIcons, geocache.CacheType.IsNull() ? null : (string)geocache.CacheType,
                false, null, null, true);
            iconControl.Dock = DockStyle.Fill;
            iconPanel.Controls.Add(iconControl);
            geocache.Dispose();
        }

        /// <summary>
        /// True only after the cache was written and the update was reported. It stays false after
        /// a cancel, a validation failure or a store or device error.
        /// </summary>
        public bool IsSavedSuccessfully {
            get { return isSaved; }
        }

        /// <summary>
        /// Puts the geocache object name into the shared write-error message.
        /// </summary>
        private void PrintErrorMessage() {
            string msg;
            msg = string.Format(Properties.Resources.stringUDSErrWrite, Properties.Resources.stringUDSGeocache);
            MessageBoxEx.Show(this, msg, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        private void buttonSave_Click(object sender, EventArgs e) {
            var name = textBoxName.Text.Trim();
            // Names made only of whitespace count as empty, and the dialog stays open.
            if (name.Length == 0) {
                string msg =
                    string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringUDSGeocache);
                MessageBoxEx.Show(this, msg, Properties.Resources.StringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }
            mgnCUdsGeoCache geocache = null;

            try {
                geocache = UDSAccess.GetGeocacheByID(
                    mapsendContext.UnitDataManager.RemoteUds.RemoteUds, cacheID);

                var currentIcon = iconControl.CurrentIcon;

                if (currentIcon != null) {
                    geocache.CacheType = currentIcon;
                }

                try {
                    var position = m_location_control.Position;

                    double newLat = -position.y;
                    double newLon = position.x;

                    var geoPoint = geocache.WayPoint.GeoPoint;
                    // A coordinate is assigned only when it moved by more than 1e-7 degrees, so
                    // round-trip noise leaves the stored value unchanged.
                    if (Math.Abs(geoPoint.Latitude - newLat) > 1e-7) {
                        geoPoint.Latitude = newLat;
                    }

                    if (Math.Abs(geoPoint.Longitude - newLon) > 1e-7) {
                        geoPoint.Longitude = newLon;
                    }

                    // The elevation must lie between -457 and 9144. Returning here happens before
                    // any Write, and the dialog stays open.
                    if ((m_location_control.Elevation < -457) || (m_location_control.Elevation > 9144)) {
                        MessageBoxEx.Show(this, Properties.Resources.stringCoordsErrWrongElevation, Properties.Resources.StringError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_location_control.FocusElevation();
                        geocache.Dispose();
                        return;
                    }

                    // A geo point without a fix gets a new fix bound to it and written. Otherwise
                    // the existing fix's altitude is updated.
                    if (geoPoint.Fix.IsNull()) {
                        (new mgnCUdsGpsFix(mapsendContext.UnitDataManager.RemoteUds.RemoteUds)
                        {
                            Altitude = m_location_control.Elevation,
                            GeoPoint = geoPoint
                        }).Write();
                    }
                    else {
                        var fix = geoPoint.Fix;
                        fix.Altitude = m_location_control.Elevation;
                        fix.Write();
                    }

                    geoPoint.Write();
                }
                catch (LocControlException ex) {
                    MessageBoxEx.Show(this, ex.Message, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_location_control.Focus();
                    geocache.Dispose();
                    return;
                }

                geocache.CacheName = name;
                geocache.ShortDescription = richTextBoxComment.Text;

                mapsendContext.GeocacheIcons.ImageSelected(geocache.CacheType);

                geocache.Write();
                mapsendContext.UnitDataManager.ObjectWasUpdated(geocache);
                isSaved = true;

            }
            catch (mgnUdsException) {
                PrintErrorMessage();
            }
            catch (DeviceException) {
                PrintErrorMessage();
            }
            // If the lookup threw, geocache is still null. The empty catch lets Close run anyway.
            try {
                geocache.Dispose();
            }
            catch {
                // ignored
            }

            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            Close();
        }
    }
}
