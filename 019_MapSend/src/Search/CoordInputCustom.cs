/*
 * User control with longitude and latitude text boxes that converts between their text and an
 * MPoint through CoordinateTransformFactory.currentCT. Reading MapPoint parses the text and throws
 * CoordInputException on a parse error or on a point that IsValid rejects; setting it formats the
 * point back into the boxes. The focus methods, like entering a box, select that box's whole text,
 * and FocusOnUTMZone does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using MapEngine;

namespace MapSend.Search
{
    /// <summary>
    /// Custom coordinate input control.
    /// </summary>
    public class CoordInputCustom : System.Windows.Forms.UserControl, ICoordinatesInput
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX1;
        private TextBox textBoxLat;
        private TextBox textBoxLon;
        private DevComponents.DotNetBar.LabelX labelGeoSystemName;
        private DevComponents.DotNetBar.LabelX labelX3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoordInputCustom));
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.textBoxLat = new System.Windows.Forms.TextBox();
            this.textBoxLon = new System.Windows.Forms.TextBox();
            this.labelGeoSystemName = new DevComponents.DotNetBar.LabelX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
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
            // textBoxLat
            // 
            resources.ApplyResources(this.textBoxLat, "textBoxLat");
            this.textBoxLat.Name = "textBoxLat";
            this.textBoxLat.Enter += new System.EventHandler(this.textBoxLat_Enter);
            // 
            // textBoxLon
            // 
            resources.ApplyResources(this.textBoxLon, "textBoxLon");
            this.textBoxLon.Name = "textBoxLon";
            this.textBoxLon.Enter += new System.EventHandler(this.textBoxLon_Enter);
            // 
            // labelGeoSystemName
            // 
            resources.ApplyResources(this.labelGeoSystemName, "labelGeoSystemName");
            this.labelGeoSystemName.Name = "labelGeoSystemName";
            this.labelGeoSystemName.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelGeoSystemName.WordWrap = true;
            // 
            // labelX3
            // 
            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.Name = "labelX3";
            // 
            // CoordInputCustom
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.labelGeoSystemName);
            this.Controls.Add(this.textBoxLon);
            this.Controls.Add(this.textBoxLat);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.Name = "CoordInputCustom";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public CoordInputCustom() : base()
        {
            InitializeComponent();

            // The name is read once at construction, whereas MapPoint uses currentCT on each call.
            labelGeoSystemName.Text = CoordinateTransformFactory.currentCT.Name;
        }

        /// <summary>
        /// User selected position. Parses the entered coordinates.
        /// Throws CoordInputException when it fails.
        /// </summary>
        public MPoint MapPoint
        {
            get
            {
                // x is filled from the longitude text and y from the latitude text, both through
                // ref.
                MPoint mpoint = new MPoint(0, 0);

                CoordinatesError err = CoordinateTransformFactory.currentCT.ParseCoordinates(this.textBoxLon.Text,this.textBoxLat.Text,ref mpoint.x,ref mpoint.y);
                if (err != CoordinatesError.OK)
                {
                    throw new CoordInputException(err);
                }
                // Text that parses can still give a point that IsValid rejects; that case is
                // reported as an error on both coordinates.
                if(!(mpoint.IsValid()))
                {
                    throw new CoordInputException(CoordinatesError.LonAndLatError);
                }

                return mpoint;
            }
            set
            {
                // The first entry goes to longitude and the second to latitude; a list with fewer
                // than two entries throws on indexing.
                List<string> crds = CoordinateTransformFactory.currentCT.GetCoordinatesInfo(value.x,value.y);
                textBoxLon.Text = crds[0];
                textBoxLat.Text = crds[1];
            }
        }

        /// <summary>
        /// Moves focus to latitude input
        /// </summary>
        public void FocusOnLatitude()
        {
            // The control takes focus first, then the inner box; all of its text is selected so
            // typing replaces it.
            this.Focus();
            textBoxLat.Focus();
            textBoxLat.Select(0, textBoxLat.Text.Length);
        }

        /// <summary>
        /// Moves focus to longitude input
        /// </summary>
        public void FocusOnLongitude()
        {
            this.Focus();
            textBoxLon.Focus();
            textBoxLon.Select(0, textBoxLon.Text.Length);
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        public void FocusOnUTMZone()
        {
            return;
        }

        private void textBoxLat_Enter(object sender, EventArgs e)
        {
            // Selecting everything on entry lets a value reached by Tab or click be overwritten by
            // typing.
            textBoxLat.Select(0, textBoxLat.Text.Length);
        }

        private void textBoxLon_Enter(object sender, EventArgs e)
        {
            textBoxLon.Select(0, textBoxLon.Text.Length);
        }
    }
}
