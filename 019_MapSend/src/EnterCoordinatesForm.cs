/*
 * Builds a rectangular place from a name and two typed corners. The constructor fills the name
 * with a default. It also puts one coordinate editor into each panel and presets them to the
 * corners of the visible area. The OK handler checks its input in a fixed order: first the name,
 * then that both corners parse, then a non-zero size, then whether the name may be used and
 * overwritten. Only after all of these pass does it add the place, save the list and move the map.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Properties;
using MapSend.Search;

namespace MapSend
{
    /// <summary>
    /// A region typed in by its corners: it is saved among the places under the name given and
    /// shown on the map. The corners are entered in the current coordinate system and start as
    /// the corners of the area the map shows.
    /// </summary>
    public partial class EnterCoordinatesForm : Office2007Form
    {
        private MainMapView mainMapView;
        private MapPlacesList mapPlaces;
        private ICoordinatesInput topLeftInput;
        private ICoordinatesInput bottomRightInput;

        public EnterCoordinatesForm(MainMapView mainMapView, MapPlacesList mapPlaces)
        {
            InitializeComponent();
            this.mainMapView = mainMapView;
            this.mapPlaces = mapPlaces;
            // The title reuses the menu item's text with its "..." removed.
            Text = Resources.stringMainFrameRegionMenuCoords.Replace("...", "");
            textBoxName.Text = mapPlaces.GetDefaultPlaceName();

            topLeftInput = CreateInput(panelTopLeft);
            bottomRightInput = CreateInput(panelBottomRight);
            // x0,y0 go to the north-west editor and x1,y1 to the south-east one.
            MWorldRect area = mainMapView.MapView.VisibleRect.GetMaxVisibleArea();
            topLeftInput.MapPoint = new MPoint(area.x0, area.y0);
            bottomRightInput.MapPoint = new MPoint(area.x1, area.y1);
        }

        /// <summary>
        /// The coordinate editor of the current coordinate system, filling the panel.
        /// </summary>
        internal static ICoordinatesInput CreateInput(Panel panel)
        {
            UserControl input;
            // Any type other than UTM or Custom gets the geographic editor.
            switch (CoordinateTransformFactory.currentCT.Type)
            {
                case CoordinateTransformType.UTM:
                    input = new CoordInputUTM();
                    break;
                case CoordinateTransformType.Custom:
                    input = new CoordInputCustom();
                    break;
                default:
                    input = new CoordInputGeographic();
                    break;
            }
            input.Dock = DockStyle.Fill;
            panel.Controls.Add(input);
            // The cast relies on each of the three editors implementing ICoordinatesInput.
            return (ICoordinatesInput)input;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBoxEx.Show(this, string.Format(Resources.stringEditEnterName, Resources.stringRegionRegion), Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }
            MPoint a, b;
            try
            {
                // A corner that the editor cannot turn into a point is reported through
                // CoordInputException, and nothing is saved then.
                a = topLeftInput.MapPoint;
                b = bottomRightInput.MapPoint;
            }
            catch (CoordInputException)
            {
                MessageBoxEx.Show(this, Resources.stringRegionErrInvalid, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Min and Max accept the corners in either order: a=(5,2) and b=(1,8) give left 1,
            // right 5, top 2 and bottom 8.
            double left = Math.Min(a.x, b.x), right = Math.Max(a.x, b.x);
            double top = Math.Min(a.y, b.y), bottom = Math.Max(a.y, b.y);
            // A rectangle with zero width or zero height is rejected.
            if (left == right || top == bottom)
            {
                MessageBoxEx.Show(this, Resources.stringRegionErrInvalid, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A name that cannot be used at all is an error, while an existing name only leads to
            // the prompt below.
            if (!mapPlaces.CanUseName(name))
            {
                MessageBoxEx.Show(this, Resources.stringRegionErrOverwriteAttempt, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }
            // The prompt is shown only for an existing name, and any answer but Yes leaves the
            // dialog open.
            if (mapPlaces.IsExist(name) &&
                MessageBoxEx.Show(this, Resources.stringRegionOverwritePrompt, Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // DialogResult becomes OK only here, after the place has been saved and the map moved.
            mapPlaces.Add(new MapPlaceRect(name, true, left, top, right, bottom));
            mapPlaces.Save();
            mainMapView.GoTo(new MWorldRect(left, top, right, bottom));
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer already sets this button's DialogResult to Cancel, so the caller sees
            // Cancel.
            Close();
        }
    }
}
