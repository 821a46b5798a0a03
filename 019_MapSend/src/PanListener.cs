using System.Windows.Forms;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The pan tool: the left button drags the map (through a PawListener, which brings this tool
    /// back on release); double clicks open nothing.
    /// </summary>
    public class PanListener : BaseInstrumentListener
    {
        public PanListener(MainMapView view, MapSendContext context)
            : base(view, context)
        {
        }

        public override Cursor MouseCursor
        {
            get { return CustomCursors.Paw; }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mainMapView.InputListener = new PawListener(mainMapView, mapsendContext, e.Location);
                return;
            }
            base.OnMouseDown(sender, e);
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
    }
}
