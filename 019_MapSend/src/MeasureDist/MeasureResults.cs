/*
 * Displays measurement results: total distance, current leg distance, leg count, and an azimuth or
 * polygon area line. Callers pass ready-formatted strings, and every setter except HideAzimuth
 * repaints at once. HideAzimuth moves the area labels into the azimuth slot and SetAzimuth puts
 * them back in their designed places, so the two can be called in either order.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MapSend.MeasureDist
{
    /// <summary>
    /// A custom user control used for showing measurments results.
    /// </summary>
    public class MeasureResults : UserControl
    {
        /// <summary>
        /// Designed positions of the area caption and value, saved in the constructor so SetAzimuth
        /// can undo the move made by HideAzimuth.
        /// </summary>
        private Point areaLabelLoc;
        private Point areaValLabelLoc;

        private IContainer components = null;
        private LabelX labelX1;
        private LabelX labelTotalDist;
        private LabelX labelX2;
        private LabelX labelLegDist;
        private LabelX labelX3;
        private LabelX labelLegs;
        private LabelX labelAzimuth;
        private LabelX labelAzimuthVal;
        private LabelX labelAreaVal;
        private LabelX labelArea;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeasureResults()
        {
            InitializeComponent();
            // Read after InitializeComponent, once the resources have placed the labels.
            areaLabelLoc = labelArea.Location;
            areaValLabelLoc = labelAreaVal.Location;
        }

        /// <summary>
        /// Sets total distance value.
        /// </summary>
        /// <param name="distance">Total distance representation as string</param>
        public void SetTotalDist(string distance)
        {
            labelTotalDist.Text = distance;
            // Refresh repaints the control immediately instead of waiting for the next paint
            // message.
            this.Refresh();
        }

        /// <summary>
        /// Sets current distance value.
        /// </summary>
        /// <param name="distance">Current distance representation as string</param>
        public void SetLegDist(string distance)
        {
            labelLegDist.Text = distance;
            this.Refresh();
        }

        /// <summary>
        /// Sets current legs number.
        /// </summary>
        /// <param name="count">Legs count</param>
        public void SetLegs(int count)
        {
            labelLegs.Text = count.ToString();
            this.Refresh();
        }

        /// <summary>
        /// Sets current azimuth angle value (situated at the bottom panel)
        /// </summary>
        /// <param name="azimuth">Azimuth representation as string</param>
        public void SetAzimuth(string azimuth)
        {
            labelAzimuthVal.Text = azimuth;
            labelAzimuth.Show();
            labelAzimuthVal.Show();
            // Puts the area labels back below the azimuth line in case HideAzimuth had moved them
            // up.
            labelArea.Location = areaLabelLoc;
            labelAreaVal.Location = areaValLabelLoc;
            this.Refresh();
        }

        /// <summary>
        /// Sets current polygon area value
        /// </summary>
        /// <param name="area">Area representation as string</param>
        public void SetArea(string area)
        {
            labelAreaVal.Text = area;
            // Area labels are shown on each call, and no method here hides them again.
            labelArea.Show();
            labelAreaVal.Show();
            this.Refresh();
        }

        /// <summary>
        /// Hides azimuth angle label and value (for polygon tool)
        /// </summary>
        public void HideAzimuth()
        {
            labelAzimuth.Hide();
            labelAzimuthVal.Hide();
            // The area pair takes over the freed azimuth position; there is no Refresh here, so
            // the move appears on the next repaint.
            labelArea.Location = labelAzimuth.Location;
            labelAreaVal.Location = labelAzimuthVal.Location;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the ten labels and applies their text and layout from the localized resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MeasureResults));
            this.labelX1 = new LabelX();
            this.labelTotalDist = new LabelX();
            this.labelX2 = new LabelX();
            this.labelLegDist = new LabelX();
            this.labelX3 = new LabelX();
            this.labelLegs = new LabelX();
            this.labelAzimuth = new LabelX();
            this.labelAzimuthVal = new LabelX();
            this.labelAreaVal = new LabelX();
            this.labelArea = new LabelX();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // labelTotalDist
            // 
            resources.ApplyResources(this.labelTotalDist, "labelTotalDist");
            this.labelTotalDist.Name = "labelTotalDist";
            // 
            // labelX2
            // 
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            // 
            // labelLegDist
            // 
            resources.ApplyResources(this.labelLegDist, "labelLegDist");
            this.labelLegDist.Name = "labelLegDist";
            // 
            // labelX3
            // 
            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.Name = "labelX3";
            // 
            // labelLegs
            // 
            resources.ApplyResources(this.labelLegs, "labelLegs");
            this.labelLegs.Name = "labelLegs";
            // 
            // labelAzimuth
            // 
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.Name = "labelAzimuth";
            // 
            // labelAzimuthVal
            // 
            resources.ApplyResources(this.labelAzimuthVal, "labelAzimuthVal");
            this.labelAzimuthVal.Name = "labelAzimuthVal";
            // 
            // labelAreaVal
            // 
            resources.ApplyResources(this.labelAreaVal, "labelAreaVal");
            this.labelAreaVal.Name = "labelAreaVal";
            // 
            // labelArea
            // 
            resources.ApplyResources(this.labelArea, "labelArea");
            this.labelArea.Name = "labelArea";
            // 
            // MeasureResults
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.labelAreaVal);
            this.Controls.Add(this.labelArea);
            this.Controls.Add(this.labelAzimuthVal);
            this.Controls.Add(this.labelAzimuth);
            this.Controls.Add(this.labelLegs);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.labelLegDist);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelTotalDist);
            this.Controls.Add(this.labelX1);
            this.Name = "MeasureResults";
            this.ResumeLayout(false);
        }
    }
}
