/*
 * Builds a grid of toggle buttons, one for each recent geocache-type icon, and tags each button
 * with a numeric type id. Icons whose key starts with "Found_" are skipped. The id 2 type is
 * placed first and is the only one checked initially. GeocacheTypeIds reads or sets the checked
 * set, and every click toggles a button and raises ButtonCheckedChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend
{
    public partial class GeocachesLegendControl : UserControl
    {
        /// <summary>
        /// The gap in pixels between buttons, both horizontally and vertically.
        /// </summary>
        const int buttonStep = 6;

        List<ButtonX> iconButtons;
        Utils.IconsImageList imageIcons;

        /// <summary>
        /// The backing delegate for ButtonCheckedChanged. Subscribing and unsubscribing lock on the
        /// control instance.
        /// </summary>
        EventHandler gh;
        public event EventHandler ButtonCheckedChanged
        {
          add
          {
            lock (this)
              gh += value;
          }
          remove
          {
            lock (this)
              gh -= value;
          }
        }
        private bool showTooltips = true; 

        /// <summary>
        /// The getter returns a new list of checked tags in button order. The setter checks exactly
        /// the buttons whose tag is in value, so value must not be null. Tags are boxed longs,
        /// which the (long) casts unbox.
        /// </summary>
        public List<long> GeocacheTypeIds
        {
            get
            {
                List<long> idTypes = new List<long>();
                foreach (ButtonX button in iconButtons)
                {
                    if (button.Checked)
                        idTypes.Add((long)button.Tag);
                }
                return idTypes;
            }
            set
            {
                foreach (ButtonX button in iconButtons)
                {
                    if (value.Contains((long)button.Tag))
                        button.Checked = true;
                    else
                        button.Checked = false;
                }
            }

        }

        /// <summary>
        /// Layout uses Width and Height as they are right after InitializeComponent, so later
        /// resizing does not reflow the buttons.
        /// </summary>
        public GeocachesLegendControl(Utils.IconsImageList iconsImageList, bool showTooltips)
        {
            InitializeComponent();
            imageIcons = iconsImageList;
            this.showTooltips = showTooltips;
            InitIconsButtons();
        }

        void InitIconsButtons()
        {
            iconButtons = new List<ButtonX>();
            // Buttons start at (3,0) and take the size of the first image, or 40x40 when the list
            // is empty.
            Point loc = new Point(3, 0);
            Size size = new Size(40, 40);
            if (imageIcons.ImageList != null && imageIcons.ImageList.Images.Count > 0)
                size = imageIcons.ImageList.Images[0].Size;

            List<int> recentIndices = imageIcons.GetRecentIndices();
            List<int> moveRecentIndices = new List<int>();

            // The reordering moves the id 2 icon to the front and keeps the others in recent
            // order. For example, [Multi-cache, Traditional Cache, Found_x] becomes [Traditional
            // Cache, Multi-cache].
            foreach (int index in recentIndices)
            {
                string key = imageIcons.ImageList.Images.Keys[index];
                if (key.StartsWith("Found_")) continue;
                long id = GetGeocacheIdByGeocacheType(key);
                if (id == 2)
                    moveRecentIndices.Insert(0, index);
                else
                    moveRecentIndices.Add(index);
            }
            foreach (int index in moveRecentIndices)
            {
                string key = imageIcons.ImageList.Images.Keys[index];
                ButtonX button = new ButtonX();
                button.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
                button.Location = loc;
                button.Size = size;
                button.Image = imageIcons.ImageList.Images[index];
                long geocacheId = GetGeocacheIdByGeocacheType(key);
                button.Tag = geocacheId;
                button.Checked = (geocacheId == 2);
                if (showTooltips)
                    button.Tooltip = key;
                button.Click += buttonIconClick;
                iconButtons.Add(button);
                this.Controls.Add(button);
                // The row wraps when the next button's right edge would pass Width-3, and it moves
                // down by the button width plus the gap. If the new row would pass the bottom,
                // layout stops and the remaining icons get no button.
                loc.X = loc.X + size.Width + buttonStep;

                if (loc.X + size.Width > this.Width - 3)
                {
                    loc.X = 3;
                    loc.Y = loc.Y + size.Width + buttonStep;
                    if (loc.Y + size.Height > this.Height)
                        break;
                }
            }
        }

        /// <summary>
        /// The comparison ignores case. Any unlisted name gets 8, the same id as "unknown cache".
        /// </summary>
        long GetGeocacheIdByGeocacheType(string name)
        {
            switch (name.ToLower())
            {
                case "cache in trash out event":
                    return 13;
                case "earthcache":
                    return 137;
                case "event cache":
                    return 6;
                case "gps adventures exhibit":
                    return 1304;
                case "letterbox hybrid":
                    return 5;
                case "locationless (reverse) cache":
                    return 12;
                case "mega-event cache":
                    return 453;
                case "multi-cache":
                    return 3;
                case "project ape cache":
                    return 9;
                case "traditional cache":
                    return 2;
                case "unknown cache":
                    return 8;
                case "virtual cache":
                    return 4;
                case "webcam cache":
                    return 11;
                case "wherigo caches":
                    return 1858;
                default:
                    return 8;
            }
        }

        /// <summary>
        /// The Checked state is toggled here in code, then subscribers are notified with null event
        /// args.
        /// </summary>
        private void buttonIconClick(object sender, EventArgs e)
        {
          ButtonX button = sender as ButtonX;
          if (button == null)
            return;
          button.Checked = !button.Checked;

          if (gh != null)
            gh(this, null);
        }
    }
}
