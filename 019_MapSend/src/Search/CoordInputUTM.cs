/*
 * An input control that implements ICoordinatesInput for UTM positions. It uses three text boxes:
 * two coordinate values and a zone name. Reading MapPoint sets the zone on the shared
 * CoordinateTransformFactory.currentCT, lets it parse the two boxes, and throws
 * CoordInputException on any failure. Writing MapPoint fills the boxes from the same transform's
 * formatted output.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MapEngine;
using DevComponents.DotNetBar;

namespace MapSend.Search
{
    public class CoordInputUTM : UserControl, ICoordinatesInput
    {
        private IContainer components;
        private TextBox textBoxLon;
        private TextBox textBoxLat;
        private LabelX labelX2;
        private LabelX labelX1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private LabelX labelX3;
        private TextBox textBoxUTMZoneName;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoordInputUTM));
            this.textBoxLon = new System.Windows.Forms.TextBox();
            this.textBoxLat = new System.Windows.Forms.TextBox();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.textBoxUTMZoneName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxLon
            // 
            resources.ApplyResources(this.textBoxLon, "textBoxLon");
            this.textBoxLon.Name = "textBoxLon";
            // 
            // textBoxLat
            // 
            resources.ApplyResources(this.textBoxLat, "textBoxLat");
            this.textBoxLat.Name = "textBoxLat";
            // 
            // labelX2
            // 
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            this.labelX2.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            this.labelX1.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelX3
            // 
            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.Name = "labelX3";
            this.labelX3.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // textBoxUTMZoneName
            // 
            resources.ApplyResources(this.textBoxUTMZoneName, "textBoxUTMZoneName");
            this.textBoxUTMZoneName.Name = "textBoxUTMZoneName";
            // 
            // CoordInputUTM
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.textBoxUTMZoneName);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.textBoxLon);
            this.Controls.Add(this.textBoxLat);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.Name = "CoordInputUTM";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Constructor

        public CoordInputUTM()
        {
            InitializeComponent();
        }

        #endregion


        #region ICoordinatesInput Members

        /// <summary>
        /// Focuses the control and then the box, selecting all of its text so typing replaces it.
        /// </summary>
        public void FocusOnLatitude()
        {
            Focus();
            textBoxLat.Focus();
            textBoxLat.Select(0, textBoxLat.Text.Length);
        }

        public void FocusOnLongitude()
        {
            Focus();
            textBoxLon.Focus();
            textBoxLon.Select(0, textBoxLon.Text.Length);
        }

        public void FocusOnUTMZone()
        {
            Focus();
            textBoxUTMZoneName.Focus();
            textBoxUTMZoneName.Select(0, textBoxUTMZoneName.Text.Length);
        }

        public MPoint MapPoint
        {
            // The zone is set first because ParseCoordinates reads with the shared transform's
            // current zone. Reading this property therefore also changes that zone for all other
            // users of currentCT.
            get
            {
                MPoint point;
                point.x = point.y = 0;
                CoordinatesError error;
                                    
                
                // Set current utm zone
                if (!CoordinateTransformFactory.currentCT.SetCurrentUTMZone(textBoxUTMZoneName.Text))
                    throw new CoordInputException(CoordinatesError.UTMZoneError);

                // Parse coordinates
                error = CoordinateTransformFactory.currentCT.ParseCoordinates(textBoxLon.Text, textBoxLat.Text, ref point.x, ref point.y);
                    
                // Any parse error code other than OK is passed to the caller through the
                // exception.
                if (error != CoordinatesError.OK)
                    throw new CoordInputException(error);
                
                // Validate coordinates
                if(!point.IsValid())
                    throw new CoordInputException(CoordinatesError.LonAndLatError);

                return point;
            }
            set
            {
                // Fills only as many boxes as entries are returned: longitude, then latitude, then
                // zone. Boxes without an entry keep their old text.
                List<string> coords = CoordinateTransformFactory.currentCT.GetCoordinatesInfo(value.x, value.y);                
                if(coords.Count > 0)
                    textBoxLon.Text = coords[0];
                if (coords.Count > 1)
                    textBoxLat.Text = coords[1];
                if (coords.Count > 2)
                    textBoxUTMZoneName.Text = coords[2];
            }
        }
        #endregion
    }
}
