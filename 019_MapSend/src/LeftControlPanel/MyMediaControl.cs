using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MapSend.Multimedia;
using MapSend.Utils;

namespace MapSend.LeftControlPanel
{
    /// <summary>
    /// The "Media" tab of the left pane: the media library by kind, in small pictures. A double
    /// click or Enter opens the file; Delete removes it.
    /// </summary>
    public class MyMediaControl : UserControl
    {
        private ListOfMedia listOfMedia;

        public MyMediaControl(MapSendContext context)
        {
            listOfMedia = new ListOfMedia(context, false);
            listOfMedia.Dock = DockStyle.Fill;
            listOfMedia.DblClickOrEnter += new DblClickOrEnterEventHandler(listOfMedia_DblClickOrEnter);
            Controls.Add(listOfMedia);

            // The list follows the media container until it is released.
            Disposed += delegate { listOfMedia.Release(); };
        }

        private void listOfMedia_DblClickOrEnter(object sender, List<string> selectedMedia)
        {
            foreach (string file in selectedMedia)
            {
                Common.OpenFile(file);
            }
        }
    }
}
