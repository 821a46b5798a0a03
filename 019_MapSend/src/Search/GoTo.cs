/*
 * A dialog that hosts a coordinate input built in its panel and filled with the map's present
 * centre, so pressing OK without edits keeps the same spot. OK reads the point back through the
 * input, whose getter throws CoordInputException for an entry it cannot read. The catch turns the
 * exception's status into a message and returns with the dialog still open. Only a readable point
 * moves the pointer and the view and closes the dialog with OK. Cancel closes it without touching
 * the map.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Properties;

namespace MapSend.Search
{
    /// <summary>
    /// Go to a position typed in the current coordinate system (geographic, UTM or a custom
    /// system): the map centres on it and the pointer marks it. An entry the input cannot read is
    /// refused with the reason and the faulty field gets the focus.
    /// </summary>
    public partial class GoTo : Office2007Form
    {
        private MainMapView mainView;
        private ICoordinatesInput input;

        public GoTo(MainMapView mainView)
        {
            InitializeComponent();
            this.mainView = mainView;

            input = EnterCoordinatesForm.CreateInput(panelCoordinates);
            input.MapPoint = mainView.MapView.coordinateSystem.Center.pos;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            MPoint point;
            try
            {
                point = input.MapPoint;
            }
            catch (CoordInputException ex)
            {
                string text;
                // Under UTM the two fields hold easting and northing, so longitude and latitude
                // errors are worded as east and north.
                bool isUTM = CoordinateTransformFactory.currentCT.Type == CoordinateTransformType.UTM;
                switch (ex.Status)
                {
                    case CoordinatesError.LongitudeError:
                        text = isUTM ? Resources.stringCoordsErrWrongEast : Resources.stringCoordsErrWrongLong;
                        input.FocusOnLongitude();
                        break;
                    case CoordinatesError.LatitudeError:
                        text = isUTM ? Resources.stringCoordsErrWrongNorth : Resources.stringCoordsErrWrongLat;
                        input.FocusOnLatitude();
                        break;
                    case CoordinatesError.UTMZoneError:
                        text = Resources.stringCoordsErrWrongZoneName;
                        input.FocusOnUTMZone();
                        break;
                    // Any other status points to no single field, so the focus is left where it
                    // is.
                    default:
                        text = Resources.stringCoordsErrWrongCoords;
                        break;
                }
                MessageBoxEx.Show(this, text, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            mainView.MapView.Pointer.Position = point;
            mainView.GoTo(point, 500d);
            // OK tells the caller that the map was moved to the entered point.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
