/*
 * A user control for picking a range of map scales on a 21-step slider, shown against a world
 * rectangle, with a running estimate of the resulting .rmp size. The constructor stores its
 * collaborators, settles the rectangle, hooks the slider and measure-system events and computes a
 * first estimate. Each slider change updates its scale label and recomputes the estimate. Create
 * asks for a file name and passes the rectangle and slider range to RMPCreateForm. Clear must be
 * called to detach the event handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MapEngine;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MapSend
{
  public partial class RMPCreate : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Holds 21 entries, indices 0 to 20, matching the slider's Length of 21 so that MinValue and
    /// MaxValue index straight into it.
    /// </summary>
    private string[] scales = { "1 : 250", "1 : 500", "1 : 1 000", "1 : 2 000",
                                "1 : 4 000", "1 : 8 000", "1 : 15 000", "1 : 30 000", "1 : 60 000", "1 : 120 000",
                                "1 : 250 000", "1 : 500 000", "1 : 1 000 000", "1 : 2 000 000", "1 : 4 000 000",
                                "1 : 8 000 000", "1 : 15 000 000", "1 : 30 000 000", "1 : 60 000 000",
                                "1 : 120 000 000", "1 : 250 000 000"
                              };

    MWorldRect worldRect;
    private RMPManager rmpManager;

    MainMapView mainMapView;
 
    MapSendContext context;

    public RMPCreate(RMPManager rmpManager, MainMapView mainMap, MapSendContext context, MWorldRect worldRect)
    {
    	// This call is required by the Windows.Forms Designer.
    	InitializeComponent();

        // In raster-only mode the map/raster toggle is hidden.
        if (context.MapEngine.RasterDataProviderUseOnlyRasterModeForRMP()  )
        {
            checkBoxShowMap.Visible = false;
        }

      this.rmpManager = rmpManager;
      this.mainMapView = mainMap;
      this.context = context;

      labelMinScale.Text = scales[0];
      labelMaxScale.Text = scales[20];

      // Must follow the field assignments above, since SetVisibleRect may fall back to mainMapView
      // and UpdateRmpSize reads context.
      SetVisibleRect(worldRect);

      MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);

      newSlider.MinValueChanged += new EventHandler(OnMinValueChanged);
      newSlider.MaxValueChanged += new EventHandler(OnMaxValueChanged);

      newSlider.Length = 21;

      UpdateRmpSize();

    }

    private void UpdateRmpSize()
    {
      int startScaleId = newSlider.MinValue;
      int endScaleId = newSlider.MaxValue;

      // Estimated size is image count times the provider's image size, shown in decimal units with
      // one truncated decimal.
      double count = MapEngine.RMPCreator.CalculateImagesCount(worldRect, startScaleId, endScaleId);
      int averageImageSize = context.MapEngine.RasterDataProviderImageSize();

      double size = count * averageImageSize;


      if (size < 1000000)
      {
        // For example 456789 becomes "456.0 Kb".
        labelRmpSize.Text = ((int)(size / 1000)).ToString() + ".0 Kb";
      }
      else if (size < 1000000000)
      {
        int a = (int)(size / 1000000);
        // For example 1234567 gives a = 1 and 12.3 - 10 = 2, so "1.2 Mb".
        labelRmpSize.Text = a.ToString() + "." + ((int)(size / 100000 - a * 10)).ToString() + " Mb";
      }
      else
      {
        int a = (int)(size / 1000000000);
        labelRmpSize.Text = a.ToString() + "." + ((int)(size / 100000000 - a * 10)).ToString() + " Gb";
      }
    }


    public void SetVisibleRect(MWorldRect worldRect)
    {
        // Falls back to the map's maximum visible area when the rectangle is invalid or collapses
        // to a single point; a rectangle with zero width but nonzero height still passes.
        if (!worldRect.IsValid() || (worldRect.x0 == worldRect.x1 && worldRect.y0 == worldRect.y1) )
        {
            worldRect = mainMapView.MapView.VisibleRect.GetMaxVisibleArea();
        }
      this.worldRect = worldRect;
      UpdateRmpSize();
    }
    

    private void OnMeasureSystemChanged(object sender, EventArgs e)
    {
    }

    private void OnMinValueChanged(object sender, EventArgs e)
    {
      labelMinScale.Text = scales[newSlider.MinValue];

      UpdateRmpSize();
    }

    private void OnMaxValueChanged(object sender, EventArgs e)
    {
      labelMaxScale.Text = scales[newSlider.MaxValue];

      UpdateRmpSize();
    }

	
    private void buttonCreate_Click(object sender, System.EventArgs e)
	{
      // collecting needed data
	  int startScaleId = newSlider.MinValue;
	  int endScaleId = newSlider.MaxValue;

      string name;

      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Filter = MapSend.Properties.Resources.stringFileFormatRMP + "|*.rmp";

      // Cancelling the dialog creates nothing.
      if (dialog.ShowDialog() != DialogResult.OK)
      {
        return;
      }

      name = dialog.FileName;

      // ShowDialog blocks until the form closes.
      RMPCreateForm form = new RMPCreateForm(name, worldRect, startScaleId, endScaleId);
      form.ShowDialog(); 
    }

    public void Clear()
    {
      // clearing
      MeasureSystem.MeasureSystemChanged -= new EventHandler(OnMeasureSystemChanged);

      // Removing a new delegate works because delegates compare equal by target and method;
      // without this the static MeasureSystem event keeps a reference to this control.
      newSlider.MinValueChanged -= new EventHandler(OnMinValueChanged);
      newSlider.MaxValueChanged -= new EventHandler(OnMaxValueChanged);
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      rmpManager.HideRMPControl();
      // Replaces whatever input listener was active with navigation.
      mainMapView.InputListener = new NavigationListener(mainMapView, context);

        MainFrame2007.Instance.SetInstrumentStates();
    }

      private void checkBoxShowMap_CheckedChanged(object sender, EventArgs e)
      {
          if (checkBoxShowMap.Checked)
          {
              // Checked selects map mode, unchecked selects raster mode.
              context.MapEngine.ActiveMapMode = MapMode.modeMap;
          }
          else
          {
              context.MapEngine.ActiveMapMode = MapMode.modeRaster;
          }
      }

      private void buttonItemPan_Click(object sender, EventArgs e)
      {

      }

      private void buttonItemMultiSelect_Click(object sender, EventArgs e)
      {

      }
    }
}
