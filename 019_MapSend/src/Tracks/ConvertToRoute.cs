/*
 * Dialog that turns a track into a named route after the point count is reduced to a user-chosen
 * maximum. The constructor rejects tracks with fewer than two points by throwing, then fills a
 * default name and comment and sets the allowed range for the point count. The convert button
 * checks the name, simplifies the line, copies its points into a route holder, writes it, and
 * tells the context that user data changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapSend.Planner;
using MapSend.Utils;
using DevComponents.DotNetBar;
using MapEngine;

namespace MapSend.Tracks
{
    public class ConvertToRoute : Office2007Form
    {
        #region Private Fields

        private MapSendContext mapsendContext = null;
        /// <summary>
        /// Working copy of the track that is simplified on convert; the original track object is
        /// kept in the field below.
        /// </summary>
        private MemoryLine memoryLine = null;
        private UserObjectsBase.Track track = null;

        #endregion

        #region Construcctor
        public ConvertToRoute(MapSendContext mapsendContext, UserObjectsBase.Track track)
        {
            // Point total across all segments; a segment whose point list throws is skipped, so it
            // counts as zero.
            int n = 0;

            foreach (UserObjectsBase.TrackSegment tss in track.TrackSegments)
            {
                try
                {
                    n += tss.trackPoints.Count;
                }
                catch { };
            }

            if (n < 2)
            {
                string s = string.Format(Properties.Resources.stringTrackConvertErr, track.Name);
                MessageBoxEx.Show(MainFrame2007.Instance, s, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Throwing stops construction, so callers get no dialog for such a track after the
                // error box is shown.
                throw new Exception(Properties.Resources.stringIncorrectTrackPointsNumber);
            }

            InitializeComponent();

            this.mapsendContext = mapsendContext;
            
            memoryLine = new MemoryLine(track);

            this.track = track;

            textBoxName.Text = UDSAccess.GetDefaultRouteName(mapsendContext.UserObjectsManager, memoryLine.Name);
            richTextBoxComment.Text = memoryLine.Comment;

            int ptsCnt = 0, limit = 0;

            // Each segment with two or more points adds 2 to the limit and a one-point segment
            // adds 1; the limit becomes the smallest value the user may choose.
            for (int s=0;s<memoryLine.GetSegmentsCount();s++)
            {
                ptsCnt += memoryLine.GetLineSegment(s).GetPointsCount();

                if (memoryLine.GetLineSegment(s).GetPointsCount() > 1)
                {
                    limit += 2;
                }
                else if (memoryLine.GetLineSegment(s).GetPointsCount() == 1)
                {
                    limit++;
                }
            }

            // NumericUpDown raises Maximum to match when Minimum goes above it, so this works
            // against the designer's Maximum of 0 before the real Maximum is set.
            numericMaxOfNumber.Minimum = limit;
            int maxValue = 100;

            // Maximum is 100, raised to the limit when the limit is higher, or lowered to the
            // point total when that is under 100. For example, segments of 40 and 1 points give
            // total 41, limit 3, maximum 41 and a start value of 30.
            if (limit > 100)
            {
                maxValue = limit;
            }
            else
            {
                if (ptsCnt < 100)
                {
                    maxValue = ptsCnt;
                }
            }

            numericMaxOfNumber.Maximum = maxValue;

            // Start value is the maximum when it is under 30, otherwise 30 or the limit if that is
            // higher.
            if (maxValue < 30)
            {
                numericMaxOfNumber.Value = maxValue;
            }
            else
            {
                if (limit > 30)
                {
                    numericMaxOfNumber.Value = limit;
                }
                else
                {
                    numericMaxOfNumber.Value = 30;
                }
            }
        }
        #endregion

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// An empty trimmed name, or a name used by a different route ID, shows an error and keeps
        /// the dialog open. Otherwise the line is simplified, copied point by point into the
        /// holder, and written, then the display is refreshed.
        /// </summary>
        private void buttonConvert_Click(object sender, EventArgs e)
        {
            string s = textBoxName.Text.Trim();

            if (s.Length == 0)
            {
                MessageBoxEx.Show(this, string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringUDSRoute), Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            UserObjectsBase.Route exists = UDSAccess.GetRouteByName(mapsendContext.UserObjectsManager, s);
            RouteHolder2 holder = new RouteHolder2(s, mapsendContext, null);
         
            if (exists != null && exists.ID != holder.Route.ID)
            {
                MessageBoxEx.Show(this, string.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName), Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            int maxOfNum = (int)numericMaxOfNumber.Value;
            // Simplification changes the working copy, so a second convert from the same dialog
            // starts from the already reduced line.
            memoryLine.Simplify(maxOfNum);
            
            holder.Route.Comment = richTextBoxComment.Text;

            for (int s2=0;s2<memoryLine.GetSegmentsCount();s2++)
            {
                MemoryLineSegment mls = memoryLine.GetLineSegment(s2);

                for (int p=0;p<mls.GetPointsCount();p++)
                {
                    MemoryPoint mp = mls.GetLinePoint(p);

                    RouteVpt rv = new RouteVpt();

                    rv.geoPoint.Longitude = mp.longitude;
                    rv.geoPoint.Latitude = mp.latitude;

                    // A timestamp in year 1601 is stored as DateTime.MinValue rather than copied.
                    if (mp.timeStamp.Year != 1601)
                    {
                        rv.timeStamp = mp.timeStamp;
                    }
                    else
                    {
                        rv.timeStamp = DateTime.MinValue;
                    }

                    holder.RouteVpts.Add(rv);
                }
            }

            holder.Route.Name = s;
            // Replaces the earlier comment with the trimmed text, which is what gets written.
            holder.Route.Comment = richTextBoxComment.Text.Trim();

            holder.Write();
          
            // The refresh and full-update event run only after Write, so listeners see the new
            // route.
            mapsendContext.UpdateUserDataDisplayContainer(true);
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Dispose

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonConvert;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
        private DevComponents.DotNetBar.Controls.TextBoxX richTextBoxComment;
        private DevComponents.DotNetBar.LabelX labelComment;
        private DevComponents.DotNetBar.LabelX labelName;
        private System.Windows.Forms.NumericUpDown numericMaxOfNumber;
        private DevComponents.DotNetBar.LabelX labelMaxOfNumber;

        /// <summary>
        /// Designer layout; Enter triggers convert and Escape triggers cancel through AcceptButton
        /// and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertToRoute));
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonConvert = new DevComponents.DotNetBar.ButtonX();
            this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.richTextBoxComment = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelComment = new DevComponents.DotNetBar.LabelX();
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.numericMaxOfNumber = new System.Windows.Forms.NumericUpDown();
            this.labelMaxOfNumber = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxOfNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonConvert
            // 
            this.buttonConvert.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonConvert, "buttonConvert");
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // richTextBoxComment
            // 
            this.richTextBoxComment.AcceptsReturn = true;
            this.richTextBoxComment.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.richTextBoxComment, "richTextBoxComment");
            this.richTextBoxComment.Name = "richTextBoxComment";
            // 
            // labelComment
            // 
            resources.ApplyResources(this.labelComment, "labelComment");
            this.labelComment.Name = "labelComment";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // numericMaxOfNumber
            // 
            resources.ApplyResources(this.numericMaxOfNumber, "numericMaxOfNumber");
            this.numericMaxOfNumber.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericMaxOfNumber.Name = "numericMaxOfNumber";
            // 
            // labelMaxOfNumber
            // 
            resources.ApplyResources(this.labelMaxOfNumber, "labelMaxOfNumber");
            this.labelMaxOfNumber.Name = "labelMaxOfNumber";
            // 
            // ConvertToRoute
            // 
            this.AcceptButton = this.buttonConvert;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelMaxOfNumber);
            this.Controls.Add(this.numericMaxOfNumber);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.richTextBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonConvert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertToRoute";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxOfNumber)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
