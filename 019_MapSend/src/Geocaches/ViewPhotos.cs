/*
 * Shows the non-deleted pictures of a MultimediaHolder as picture buttons in a multi-line panel,
 * built once when the dialog is created; Escape or the Close button shuts it.
 */
using System.Windows.Forms;
using System.IO;

using MapSend.Multimedia;

namespace MapSend.Geocaches
{
  public partial class ViewPhotos : DevComponents.DotNetBar.Office2007Form
  {
    MultimediaHolder multimediaHolder;
    private MapSendContext mapsendContext;

    public ViewPhotos(MultimediaHolder media, MapSendContext mapsendContext)
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();

      this.multimediaHolder = media;
        this.mapsendContext = mapsendContext;
      SetMediaData();
    }

    /// <summary>
    /// Rebuilds the panel from scratch, so calling it again never duplicates buttons.
    /// </summary>
    void SetMediaData()
    {
      itemPanel1.Items.Clear();
      foreach (MultimediaHolder.MultimediaItem pi in multimediaHolder.Multimedia)
      {
        if (!pi.isDeleted)
        {
            // Entries whose file is missing on disk are left out, and any failure while building a
            // PictureButton3 drops only that one picture.
            if (!File.Exists(pi.name))
            {
                continue;
            }
            try
            {
                PictureButton3 pb3 = new PictureButton3(pi.name, false, mapsendContext.UserObjectsManager);
                itemPanel1.Items.Add(pb3);
            }
            catch
            {
            }
        }
      }
    }

    /// <summary>
    /// Handles Escape here so the dialog closes even when a child control has focus.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
      if (keyData == Keys.Escape)
      {
        this.Close();
        return true;
      }

      return base.ProcessDialogKey(keyData);
    }
  }
}
