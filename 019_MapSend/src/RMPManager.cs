/*
 * Owns the RMPCreate control shown in the map window's top panel and forwards the areas chosen by
 * the listener to it. IsShow reports true from ShowRMPControl until HideRMPControl, which also
 * clears the rectangle drawn on the map.
 */
using System.Drawing;
using System.Windows.Forms;
using MapEngine;

namespace MapSend
{
  /// <summary>
  /// Class to manage Reference map insert, update and delete
  /// </summary>
  public class RMPManager
  {
    RMPCreate rmpCreate;
    MapWindowControl mapWindowControl;
    MainMapView mainMapView;
    MapSendContext context;

    public bool IsShow()
    {
      return (rmpCreate != null);
    }

    public RMPManager(MapWindowControl mapWindowControl, MainMapView mainMapView, MapSendContext context)
    {
      this.mapWindowControl = mapWindowControl;
      this.mainMapView = mainMapView;
      this.context = context;
    }

    /// <summary>
    /// Shows the RMPCreate control
    /// </summary>
    public void ShowRMPControl()
    {
      // Each call creates a fresh control and replaces whatever the top panel held before.
      rmpCreate = new RMPCreate(this, mainMapView, context, new MWorldRect(0, 0, 0, 0));
      mapWindowControl.TopPanel.Controls.Clear();
      mapWindowControl.TopPanel.Controls.Add(rmpCreate);
      mapWindowControl.TopPanel.Height = rmpCreate.Height;
      mapWindowControl.TopPanel.Visible = true;
    }

    /// <summary>
    /// Hides the RMPCreate control
    /// </summary>
    public void HideRMPControl()
    {
      if (rmpCreate != null && !rmpCreate.IsDisposed)
      {
        // The panel is cleared and hidden only if it still hosts this control, so other content
        // placed there is left alone.
        if (mapWindowControl.TopPanel.Visible && object.ReferenceEquals(mapWindowControl.TopPanel.Controls[0], rmpCreate))
        {
          mapWindowControl.TopPanel.Controls.Clear();
          mapWindowControl.TopPanel.Visible = false;
        }

        rmpCreate.Clear();
        rmpCreate = null;
      }
      mainMapView.MapView.rmpScreenRect = Rectangle.Empty;
    }

    /// <summary>
    /// Requires ShowRMPControl to have been called first, because rmpCreate is null after
    /// HideRMPControl.
    /// </summary>
    public void SetVisibleRect(MWorldRect worldRect)
    {
      rmpCreate.SetVisibleRect(worldRect);
    }

  }
}
