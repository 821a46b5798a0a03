/*
 * Lays out a geocache's attribute icons as a grid of 30-pixel picture boxes, six per row on a
 * 35-pixel pitch, each with a tooltip. The constructor builds all boxes hidden, pads the last row
 * with blank images and stores in MaxHeight the height every row needs. The SizeChanged handler
 * then shows only the whole rows that fit the current height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using UserObjectsBase;

namespace MapSend.Geocaches
{
    public partial class AttributesControl : UserControl
    {
        public AttributesControl(Geocache geoCache)
        {
            InitializeComponent();
            geoCacheAttributeList = geoCache.Attributes;
            int x = 0, y = 0, visCnt = 0;
            foreach (GeocacheAttribute atr in geoCacheAttributeList)
            {
                // Attributes with no image are skipped and take no grid slot; inc > 0 picks the
                // included variant of the icon.
                Image photo = GeocacheImagesManager.Instance.GetAttributeImage(atr.attributeID, atr.inc > 0);
                if (photo != null)
                {
                    visCnt++;
                    PictureBox pb = new PictureBox();
                    pb.Width = imageWidth;
                    pb.Height = imageWidth;
                    pb.Left = x;
                    pb.Top = y;
                    pb.Visible = false;
                    pb.Image = photo;
                    Controls.Add(pb);
                    attributes.Add(pb);
                    string tooltip = atr.text;
                    // Empty text falls back to the name for the attribute id, with the lookup's
                    // "Unknown" turned into no tooltip.
                    if (tooltip == "")
                    {
                        tooltip = AttributesTypesConverter.GetAttributeTextById(atr.attributeID);
                        if (tooltip == "Unknown")
                        {
                            tooltip = "";
                        }
                    }
                    toolTip.SetToolTip(pb, tooltip);
                    // True when visCnt is a multiple of 6, so after the 6th, 12th, ... icon the
                    // next one starts a new row at x = 0, 35 pixels lower.
                    if (visCnt / 6 == ((double)visCnt / 6))
                    {
                        x = 0;
                        y = y + 35;
                    }
                    else
                    {
                        x = x + 35;
                    }
                }
            }
            {

                // 8 icons give 2 rows and MaxHeight 2 * 35 - 5 = 65, as the last row needs no gap
                // below it; no icons give lastrow 0 and MaxHeight -5.
                int lastrow = (int)Math.Ceiling((double)visCnt / 6);
                this.MaxHeight = lastrow * 35 - 5;

                // Pads the last row to six boxes, carrying on from where the icon loop stopped:
                // for 8 icons, i runs 9 to 12.
                for (int i = visCnt + 1; i <= lastrow * 6; i++)
                {
                    PictureBox pb = new PictureBox();
                    pb.Width = imageWidth;
                    pb.Height = imageWidth;
                    pb.Left = x;
                    pb.Top = y;
                    pb.Visible = false;
                    pb.Image = GeocacheImagesManager.Instance.GetAttributeBlankImage();
                    Controls.Add(pb);
                    attributes.Add(pb);
                    if (i / 6 == ((double)i / 6))
                    {
                        x = 0;
                        y = y + 35;
                    }
                    else
                    {
                        x = x + 35;
                    }
                }
            }
            AttributesControl_SizeChanged(this, null);
        }

        private void AttributesControl_SizeChanged(object sender, EventArgs e)
        {
            // A height of 65 gives (70 / 35) * 6 = 12 visible boxes, a height of 64 only 6; later
            // boxes, in the order added, are hidden.
            int vis = 6 * ((this.Height + 5) / 35);
            int cnt = 1;
            foreach (PictureBox pb in attributes)
            {
                if (cnt > vis)
                {
                    pb.Visible = false;
                }
                else
                {
                    pb.Visible = true;
                }
                cnt++;
            }
        }
        private const int imageWidth = 30;
        private const int imageStep = 5;
        List<PictureBox> attributes = new List<PictureBox>();
        private IList<GeocacheAttribute> geoCacheAttributeList = null;
        public int MaxHeight = 70;
    }
}
