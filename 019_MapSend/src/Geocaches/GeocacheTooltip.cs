/*
 * Builds a small tooltip panel for one geocache. The constructor stores the cache and context,
 * SetData fills the name label and icons from GeocacheImagesManager, and AdjustSizes moves and
 * widens controls from the measured text and from whether a travel bug image exists. The name
 * becomes a markup link when the cache has a URL, and clicking it opens the target through the
 * shell only if it is http or https, then closes the tooltip. The details link closes the tooltip
 * and shows a modal details form owned by the main frame.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;

namespace MapSend.Geocaches
{
    public class GeocacheTooltip : MapSend.Map.ExtTooltipBase
    {
        private System.ComponentModel.IContainer components;
        private LabelX labelName;
        private System.Windows.Forms.PictureBox pictureBoxType;
        private System.Windows.Forms.PictureBox pictureBoxAvail;
        private System.Windows.Forms.PictureBox pictureBoxTravelBug;
        private System.Windows.Forms.PictureBox pictureBoxStar;
        private LabelX labelDiffTerr;
        private System.Windows.Forms.PictureBox pictureBoxContSize;
        private System.Windows.Forms.LinkLabel linkLabelDetails;

        /// <summary>
        /// Set once in the constructor and read by SetData and the details link.
        /// </summary>
        private UserObjectsBase.Geocache geoCache;
        private MapSendContext mapsendContext;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocacheTooltip));
            this.labelName = new LabelX();
            this.pictureBoxType = new System.Windows.Forms.PictureBox();
            this.pictureBoxAvail = new System.Windows.Forms.PictureBox();
            this.pictureBoxTravelBug = new System.Windows.Forms.PictureBox();
            this.pictureBoxStar = new System.Windows.Forms.PictureBox();
            this.labelDiffTerr = new LabelX();
            this.pictureBoxContSize = new System.Windows.Forms.PictureBox();
            this.linkLabelDetails = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAvail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTravelBug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxContSize)).BeginInit();
            this.SuspendLayout();
            // labelName
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            this.labelName.MarkupLinkClick += new MarkupLinkClickEventHandler(this.labelName_MarkupLinkClick);
            // pictureBoxType
            resources.ApplyResources(this.pictureBoxType, "pictureBoxType");
            this.pictureBoxType.Name = "pictureBoxType";
            this.pictureBoxType.TabStop = false;
            // pictureBoxAvail
            resources.ApplyResources(this.pictureBoxAvail, "pictureBoxAvail");
            this.pictureBoxAvail.Name = "pictureBoxAvail";
            this.pictureBoxAvail.TabStop = false;
            // pictureBoxTravelBug
            resources.ApplyResources(this.pictureBoxTravelBug, "pictureBoxTravelBug");
            this.pictureBoxTravelBug.Name = "pictureBoxTravelBug";
            this.pictureBoxTravelBug.TabStop = false;
            // pictureBoxStar
            resources.ApplyResources(this.pictureBoxStar, "pictureBoxStar");
            this.pictureBoxStar.Name = "pictureBoxStar";
            this.pictureBoxStar.TabStop = false;
            // labelDiffTerr
            resources.ApplyResources(this.labelDiffTerr, "labelDiffTerr");
            this.labelDiffTerr.Name = "labelDiffTerr";
            // pictureBoxContSize
            resources.ApplyResources(this.pictureBoxContSize, "pictureBoxContSize");
            this.pictureBoxContSize.Name = "pictureBoxContSize";
            this.pictureBoxContSize.TabStop = false;
            // linkLabelDetails
            resources.ApplyResources(this.linkLabelDetails, "linkLabelDetails");
            this.linkLabelDetails.Name = "linkLabelDetails";
            this.linkLabelDetails.TabStop = true;
            this.linkLabelDetails.MouseClick += new System.Windows.Forms.MouseEventHandler(this.linkLabelDetails_MouseClick);
            // GeocacheTooltip
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabelDetails);
            this.Controls.Add(this.pictureBoxContSize);
            this.Controls.Add(this.labelDiffTerr);
            this.Controls.Add(this.pictureBoxStar);
            this.Controls.Add(this.pictureBoxTravelBug);
            this.Controls.Add(this.pictureBoxAvail);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.pictureBoxType);
            this.Name = "GeocacheTooltip";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAvail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTravelBug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxContSize)).EndInit();
            this.ResumeLayout(false);

        }


        public GeocacheTooltip(UserObjectsBase.Geocache cache, MapSendContext context)
        {
            InitializeComponent();

            geoCache = cache;
            mapsendContext = context  ;

            // SetData must run before AdjustSizes, which measures the texts it sets and checks the
            // travel bug image.
            SetData();

            AdjustSizes();
        }

        private void SetData()
        {
            pictureBoxType.Image = GeocacheImagesManager.Instance.GetTypeImage(mapsendContext, geoCache);

            if (geoCache.Url != "")
            {
               // Ampersands are doubled in the shown name, while Tag keeps the raw URL for the
               // click handler.
               labelName.Text = "<a href = \"" + geoCache.Url + "\">" + geoCache.Name.Replace("&", "&&") + "</a>";
               labelName.Tag = geoCache.Url;
            }
            else
            {
                labelName.Text = geoCache.Name.Replace("&", "&&");
            }

            pictureBoxAvail.Image = GeocacheImagesManager.Instance.GetAvailableImage(geoCache, true);
            pictureBoxTravelBug.Image = GeocacheImagesManager.Instance.GetTravelBugImage(geoCache, true);
            pictureBoxStar.Image = GeocacheImagesManager.Instance.GetStarImage();

            // With Difficulty and Terrain printing as 2 and 3, the text is "(2 / 3)".
            labelDiffTerr.Text = String.Format("({0:S} / {1:S})", geoCache.Difficulty.ToString(), geoCache.Terrain.ToString()); 

            pictureBoxContSize.Image = GeocacheImagesManager.Instance.GetContainerImage(geoCache);
        }

        private void AdjustSizes()
        {
            // With no travel bug, the star slides into its slot, the rating label into the star's
            // slot, and the empty box is hidden.
            if (pictureBoxTravelBug.Image == null)
            {
                labelDiffTerr.Location = new Point(pictureBoxStar.Location.X, labelDiffTerr.Location.Y);
                pictureBoxStar.Location = new Point(pictureBoxTravelBug.Location.X, pictureBoxStar.Location.Y);
                pictureBoxTravelBug.Visible = false;
            }

            Graphics graphics1 = labelDiffTerr.CreateGraphics();
            int widthLabelDiffTerr = (int)graphics1.MeasureString(labelDiffTerr.Text, labelDiffTerr.Font).Width;
            labelDiffTerr.Size = new Size(widthLabelDiffTerr, labelDiffTerr.Size.Height);
            pictureBoxContSize.Location = new Point(labelDiffTerr.Location.X + labelDiffTerr.Width + 3, pictureBoxContSize.Location.Y);

            Graphics graphics2 = labelName.CreateGraphics();
            // Measures the plain name, not the markup text held by the label.
            int widthLabelName = (int)graphics2.MeasureString(geoCache.Name, labelName.Font).Width;
            labelName.Size = new Size(widthLabelName, labelName.Size.Height);

            Graphics graphics3 = linkLabelDetails.CreateGraphics();
            int linkLabelWidth = (int)graphics3.MeasureString(linkLabelDetails.Text, linkLabelDetails.Font).Width;

            // Example: container icon at X=100 with width 20 gives 128; a name of width 90 with a
            // 16-wide type icon gives 121; a link width of 60 leaves 128 as the tooltip width.
            int size1 = Math.Max(pictureBoxContSize.Location.X + pictureBoxContSize.Width + 8, widthLabelName + pictureBoxType.Width + 15);
            size1 = Math.Max(size1, linkLabelWidth);

            Size = new Size(size1, Size.Height);
        }

        private void labelName_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
             LabelX label = sender as LabelX;
             // Tag is a string only when the cache had a URL; otherwise the link's HRef is
             // checked.
             if (label != null && label.Tag is string)
             {
                 if (IsWebUrl(label.Tag as string))
                 {
                     MapSend.Utils.Common.ShellExecute((label.Tag as string));
                 }
             }
             else
             {
                 if (IsWebUrl(e.HRef))
                 {
                     MapSend.Utils.Common.ShellExecute(e.HRef);
                 }
             }

             // Closes whether or not anything was opened.
             Close();
        }

        private static bool IsWebUrl(string url)
        {
            Uri uri;
            // True only for a trimmed absolute URI whose scheme is http or https; a value with no
            // scheme or with another scheme returns false.
            return !String.IsNullOrEmpty(url)
                && Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private void linkLabelDetails_MouseClick(object sender, MouseEventArgs e)
        {
            // The tooltip closes before the modal form opens, and any exception from creating or
            // showing the form is swallowed.
            Close();

            try
            {
                GeocacheDetails2 frmGeocacheDetails2 = new GeocacheDetails2(geoCache, mapsendContext);
                frmGeocacheDetails2.ShowDialog(MapSend.MainFrame2007.Instance);
            }
            catch
            {};
        }
    }
}
