/*
 * A user control for entering a latitude and longitude in one of three formats: whole degrees,
 * minutes and seconds; degrees and decimal minutes; or decimal degrees. The radio buttons set
 * InputType, which reconfigures the numeric fields and then redisplays currentCoords through the
 * MapPoint setter. Reading MapPoint, or leaving any field, runs ObtainCoordinates, which rebuilds
 * currentCoords from the fields and applies the sign from the two combo boxes. The static
 * lastInputType carries the chosen format from one panel to the next.
 */
using System;
using System.Windows.Forms;
using MapEngine;

namespace MapSend.Search
{  
  public partial class CoordInputGeographic : UserControl, ICoordinatesInput
  {
    /// <summary>
    /// Static, so the format last chosen on any panel is the one each new panel starts with; each
    /// panel displays and reads in its own inputType. The first value comes from the geographic
    /// transform's configured format.
    /// </summary>
    private static GeographicCoordinatesFormat lastInputType = CoordinateTransformFactory.GeographicCT.format;
    private GeographicCoordinatesFormat inputType;
    /// <summary>
    /// The last known signed position: x is longitude and y is latitude. The MapPoint setter and
    /// ObtainCoordinates write it, and InputType redisplays it after a format change.
    /// </summary>
    private MPoint currentCoords;

    public CoordInputGeographic()
    {
      this.InitializeComponent();

      // InitializeComponent must run first so the CheckedChanged handlers are wired. Checking a
      // radio button then routes through its handler into the InputType setter, which sets up the
      // fields.
      switch (lastInputType)
      {
        case GeographicCoordinatesFormat.DegMinSec:
          this.radioButtonDegMinSec.Checked = true;
          break;
        case GeographicCoordinatesFormat.DegMin:
          this.radioButtonDegMin.Checked = true;
          break;
        case GeographicCoordinatesFormat.Deg:
          this.radioButtonDecimalDeg.Checked = true;
          break;
      }
    }

    #region ICoordinatesInput Members

    public GeographicCoordinatesFormat InputType
    {
      get
      {
        return inputType;
      }
      set
      {
        // Also updates the static value, so the next panel created opens in this format.
        lastInputType = inputType = value;

        switch(inputType)
        {
          case GeographicCoordinatesFormat.DegMinSec:
            // Whole-degree and whole-minute mode. Degrees stop at 89 and 179 because minutes and
            // seconds carry the fraction.
            numericLatDeg.DecimalPlaces = numericLongDeg.DecimalPlaces = 0;
            numericLatDeg.Increment = numericLongDeg.Increment = 1;
            numericLatDeg.Maximum = 89;
            numericLongDeg.Maximum = 179;

            numericLatMin.DecimalPlaces = numericLongMin.DecimalPlaces = 0;
            numericLatMin.Increment = numericLongMin.Increment = 1;
            numericLatMin.Maximum = numericLongMin.Maximum = 59;

            numericLatMin.Enabled = true;
            numericLongMin.Enabled = true;
            numericLatSec.Enabled = true;
            numericLongSec.Enabled = true;
            break;

          case GeographicCoordinatesFormat.DegMin:
            numericLatDeg.DecimalPlaces = numericLongDeg.DecimalPlaces = 0;
            numericLatDeg.Increment = numericLongDeg.Increment = 1;
            numericLatDeg.Maximum = 89;
            numericLongDeg.Maximum = 179;

            // Minutes take three decimals and may reach 60. Seconds are zeroed and disabled, and
            // ObtainCoordinates ignores them in this mode.
            numericLatMin.DecimalPlaces = numericLongMin.DecimalPlaces = 3;
            numericLatMin.Increment = numericLongMin.Increment = 0.001m;
            numericLatMin.Maximum = numericLongMin.Maximum = 60;

            numericLatMin.Enabled = true;
            numericLongMin.Enabled = true;

            numericLatSec.Value = 0;
            numericLatSec.Enabled = false;
            numericLongSec.Value = 0;
            numericLongSec.Enabled = false;
            break;

          case GeographicCoordinatesFormat.Deg:
            // Degrees alone carry the whole value, to five decimals, so the maximum rises to the
            // full 90 and 180.
            numericLatDeg.DecimalPlaces = numericLongDeg.DecimalPlaces = 5;
            numericLatDeg.Increment = numericLongDeg.Increment = 0.00001m;
            numericLatDeg.Maximum = 90;
            numericLongDeg.Maximum = 180;

            numericLatMin.Enabled = false;
            numericLatMin.Value = 0;
            numericLongMin.Enabled = false;
            numericLongMin.Value = 0;

            numericLatSec.Enabled = false;
            numericLatSec.Value = 0;
            numericLongSec.Enabled = false;
            numericLongSec.Value = 0;
            break;
        }

        // Redisplays the stored point in the new format. It uses currentCoords as the Leave
        // handlers last left it; it does not reread the fields.
        MapPoint = currentCoords;
      }
    }

    public MPoint MapPoint
    {
      get
      {
        // Rereads the fields first, so the result matches what is shown even if no Leave has
        // fired.
        ObtainCoordinates();

        return currentCoords;
      }
      set
      {
        currentCoords = value;

        // Long
        if (value.x > 0)
        {
          // Index 1 for a positive value, index 0 for zero or negative. ObtainCoordinates mirrors
          // this by negating at index 0.
          comboBoxLong.SelectedIndex = 1;
        }
        else
        {
          comboBoxLong.SelectedIndex = 0;
        }

        // Lat
        if (value.y > 0)
        {
          comboBoxLat.SelectedIndex = 1;
        }
        else
        {
          comboBoxLat.SelectedIndex = 0;
        }

        // Only the magnitude goes into the fields; the sign lives in the combo boxes. The round
        // trip through decimal rounds the double to at most 15 significant digits.
        double longitude = (double)(decimal)System.Math.Abs(value.x);
        double latitude = (double)(decimal)System.Math.Abs(value.y);

        // Keeps whole degrees within the 179 and 89 maximums. For example, 180 becomes 179.999999,
        // which shows as 179° 59' 59".
        if (longitude >= 180)
          longitude = 179.999999;
        if (latitude >= 90)
          latitude = 89.999999;

        switch (inputType)
        {
          case GeographicCoordinatesFormat.DegMinSec:
            numericLongDeg.Value = (int)System.Math.Floor(longitude);
            numericLatDeg.Value = (int)System.Math.Floor(latitude);

            // s is the whole seconds in the fractional degree. For example, 12.5 gives 0.5 * 3600
            // = 1800, so 30 minutes and 0 seconds. Any fractional second is dropped by Floor.
            int s = (int)System.Math.Floor(((decimal)longitude - numericLongDeg.Value) * 3600);
            numericLongMin.Value = s / 60;
            numericLongSec.Value = s % 60;

            s = (int)System.Math.Floor(((decimal)latitude - numericLatDeg.Value) * 3600);
            numericLatMin.Value = s / 60;
            numericLatSec.Value = s % 60;
            break;

          case GeographicCoordinatesFormat.DegMin:
            numericLongDeg.Value = (int)System.Math.Floor(longitude);
            numericLatDeg.Value = (int)System.Math.Floor(latitude);

            // For example, 12.5 gives 12 degrees and 0.5 * 60 = 30.000 minutes. Any extra decimals
            // are rounded in the display.
            numericLongMin.Value = (decimal)((longitude - (double)numericLongDeg.Value) * 60);
            numericLatMin.Value = (decimal)((latitude - (double)numericLatDeg.Value) * 60);
            break;

          case GeographicCoordinatesFormat.Deg:
            numericLongDeg.Value = (decimal)longitude;
            numericLatDeg.Value = (decimal)latitude;
            break;
        }
      }
    }

    public void FocusOnLatitude()
    {
      this.Focus();
      // Focuses the control itself before moving focus to the combo box inside it.
      this.comboBoxLat.Focus();
    }

    public void FocusOnLongitude()
    {
      this.Focus();
      this.comboBoxLong.Focus();
    }

    /// <summary>
    /// Left empty because this panel has no zone field.
    /// </summary>
    public void FocusOnUTMZone()
    {
    }

    #endregion

    /// <summary>
    /// Builds the unsigned value for the current format, then applies the sign. For example, in
    /// DegMinSec mode 12° 30' 15" gives 12 + (30 * 60 + 15) / 3600 = 12.504167. In DegMin mode 12°
    /// 30.5' gives 12 + 30.5 / 60 = 12.508333.
    /// </summary>
    private void ObtainCoordinates()
    {
      switch (inputType)
      {
        case GeographicCoordinatesFormat.DegMinSec:
          currentCoords.x = (double)numericLongDeg.Value +
                            ((double)(numericLongMin.Value * 60 + numericLongSec.Value) / 3600.0);
          currentCoords.y = (double)numericLatDeg.Value +
                            ((double)(numericLatMin.Value * 60 + numericLatSec.Value) / 3600.0);
          break;

        case GeographicCoordinatesFormat.DegMin:
          currentCoords.x = (double)numericLongDeg.Value + (double)numericLongMin.Value / 60;
          currentCoords.y = (double)numericLatDeg.Value + (double)numericLatMin.Value / 60;
          break;

        case GeographicCoordinatesFormat.Deg:
          currentCoords.x = (double)numericLongDeg.Value;
          currentCoords.y = (double)numericLatDeg.Value;
          break;
      }

      // Index 0 means negative, matching how the MapPoint setter chooses the index.
      if (this.comboBoxLong.SelectedIndex == 0)
      {
        currentCoords.x = -currentCoords.x;
      }

      if (this.comboBoxLat.SelectedIndex == 0)
      {
        currentCoords.y = -currentCoords.y;
      }
    }

    /// <summary>
    /// Each Leave handler keeps currentCoords in step with the fields, so a later format switch
    /// redisplays the latest edits.
    /// </summary>
    private void comboBoxLat_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void comboBoxLong_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLatDeg_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLongDeg_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLatMin_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLongMin_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLatSec_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLongSec_Leave(object sender, EventArgs e)
    {
      ObtainCoordinates();
    }

    private void numericLatDeg_Enter(object sender, EventArgs e)
    {
      // Selects the field's text on entry, so typing replaces it. Ten characters covers the
      // longest value shown, such as "179.99999".
      numericLatDeg.Select(0, 10);
    }

    private void numericLongDeg_Enter(object sender, EventArgs e)
    {
      numericLongDeg.Select(0, 10);
    }

    private void numericLatMin_Enter(object sender, EventArgs e)
    {
      numericLatMin.Select(0, 10);
    }

    private void numericLongMin_Enter(object sender, EventArgs e)
    {
      numericLongMin.Select(0, 10);
    }

    private void numericLatSec_Enter(object sender, EventArgs e)
    {
      numericLatSec.Select(0, 10);
    }

    private void numericLongSec_Enter(object sender, EventArgs e)
    {
      numericLongSec.Select(0, 10);
    }

    private void radioButtonDegMinSec_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged also fires on the button being unchecked, so only the newly checked one
      // changes the format.
      if (radioButtonDegMinSec.Checked == true)
        InputType = GeographicCoordinatesFormat.DegMinSec;
    }

    private void radioButtonDegMin_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButtonDegMin.Checked == true)
        InputType = GeographicCoordinatesFormat.DegMin;
    }

    private void radioButtonDecimalDeg_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButtonDecimalDeg.Checked == true)
        InputType = GeographicCoordinatesFormat.Deg;
    }
  }
}
