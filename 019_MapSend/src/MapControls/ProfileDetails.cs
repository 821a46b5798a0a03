/*
 * A dialog that hosts a ProfileDetailsControl in panelProfile and mirrors its state into readout
 * labels. The control raises InspectedPointChanged for the point under inspection and
 * InspectedSectionChanged for section statistics. The handlers rebuild each label from a resource
 * caption plus a MeasureSystem-formatted value, and after each section change they also refresh
 * which ribbon buttons are enabled. The move and zoom buttons work as press-and-hold: MouseDown
 * starts motion with -1 or 1 and MouseUp stops it with 0. Geometry and Track are passed straight
 * through to the hosted control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using MapEngine;
using UserObjectsBase;
using MapSend.Utils;

namespace MapSend.MapControls
{
  public class ProfileDetails : DevComponents.DotNetBar.Office2007Form
  {
    /// <summary>
    /// Created in the constructor after InitializeComponent, so it is null while the designer code
    /// runs.
    /// </summary>
    private ProfileDetailsControl profileDetailsControl;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Panel panelInfo;
    private DevComponents.DotNetBar.LabelX labelDistance;
    private DevComponents.DotNetBar.LabelX labelLatitude;
    private DevComponents.DotNetBar.LabelX labelElevation;
    private DevComponents.DotNetBar.LabelX labelLongitude;
    private DevComponents.DotNetBar.LabelX labelSpeed;
    private DevComponents.DotNetBar.LabelX labelTime;
    private DevComponents.DotNetBar.LabelX labelUTMZone;
    private DevComponents.DotNetBar.LabelX labelMaxSpeed;
    private DevComponents.DotNetBar.LabelX labelMinElevation;
    private DevComponents.DotNetBar.LabelX labelAverageElevation;
    private DevComponents.DotNetBar.LabelX labelMaxDistance;
    private DevComponents.DotNetBar.LabelX labelMinDistance;
    private DevComponents.DotNetBar.LabelX labelMinSpeed;
    private DevComponents.DotNetBar.LabelX labelMaxElevation;
    private DevComponents.DotNetBar.LabelX labelMaxTime;
    private DevComponents.DotNetBar.LabelX labelMinTime;
    private DevComponents.DotNetBar.RibbonBar ribbonBar1;
    private DevComponents.DotNetBar.ButtonItem buttonItemFullExtent;
    private DevComponents.DotNetBar.ButtonItem buttonItemLeft;
    private DevComponents.DotNetBar.ButtonItem buttonItemRight;
    private Panel panelProfile;
    private DevComponents.DotNetBar.ButtonItem buttonItemZoomOut;
    private DevComponents.DotNetBar.ButtonItem buttonItemZoomIn;
    private DevComponents.DotNetBar.ButtonItem buttonItemPrintPreview;

    public ProfileDetails()
    {
      InitializeComponent();
      // Strips any "..." from the designer tooltip text.
      buttonItemPrintPreview.Tooltip = buttonItemPrintPreview.Tooltip.Replace("...", "");
      // A node whose time is -1 makes InspectedPointChanged write only the captions and return
      // before adding values. That handler does not use profileDetailsControl, so it can run
      // before the control is created.
      ProfileDetailsControl.ProfileNode tp = new ProfileDetailsControl.ProfileNode();
      tp.time = -1;
      InspectedPointChanged(tp);

      profileDetailsControl = new ProfileDetailsControl();
      profileDetailsControl.Dock = DockStyle.Fill;
      panelProfile.Controls.Add(profileDetailsControl);
      profileDetailsControl.Focus();

      // From here on, every inspection change in the control rewrites the labels through these two
      // handlers.
      profileDetailsControl.InspectedPointChanged += new ProfileDetailsControl.InspectedPointChangedEventHandler(InspectedPointChanged);
      profileDetailsControl.InspectedSectionChanged += new ProfileDetailsControl.InspectedSectionChangedEventHandler(InspectedSectionChanged);

      // For non-UTM transforms, the time label moves to the speed label's slot and the speed label
      // moves to the zone label's slot. The zone label's visibility is set again on each point
      // change.
      if (CoordinateTransformFactory.currentCT.Type != CoordinateTransformType.UTM)
      {
        labelUTMZone.Visible = true;
        labelTime.Top = labelSpeed.Top;
        labelSpeed.Top = labelUTMZone.Top;
      }
    }

    /// <summary>
    /// Truncates toward zero to two decimals and appends the hour unit. For example, 1.23456
    /// becomes (int)123.456 = 123, which gives 1.23. Likewise, -1.239 becomes -123, which gives
    /// -1.23.
    /// </summary>
    private string GetTimeStringFromDouble(double hours)
    {
      return ((int)(hours * 100) / 100.0).ToString() + " " + Properties.Resources.stringTimeHour;
    }
    private void InspectedSectionChanged(
      double averageElevation,
      double minElevation, double maxElevation,
      double minDistance, double maxDistance,
      double minSpeed, double maxSpeed,
      double minTime, double maxTime)
    {
      // A maxTime of 0 is taken as "no time data", which hides the speed and time statistics. The
      // point handler copies this visibility onto its own speed and time labels.
      labelMinTime.Visible = (maxTime != 0);
      labelMaxTime.Visible = (maxTime != 0);
      labelMinSpeed.Visible = (maxTime != 0);
      labelMaxSpeed.Visible = (maxTime != 0);

      // Captions are reset on every call, and the values are appended afterward, so the text never
      // accumulates across events.
      labelAverageElevation.Text = Properties.Resources.stringProfileAverageElevation + Common.Colon;
      labelMinElevation.Text = Properties.Resources.stringProfileMinElevation + Common.Colon;
      labelMaxElevation.Text = Properties.Resources.stringProfileMaxElevation + Common.Colon;
      labelMinDistance.Text = Properties.Resources.stringProfileMinDistance + Common.Colon;
      labelMaxDistance.Text = Properties.Resources.stringProfileMaxDistance + Common.Colon;
      labelMinSpeed.Text = Properties.Resources.stringProfileMinSpeed + Common.Colon;
      labelMaxSpeed.Text = Properties.Resources.stringProfileMaxSpeed + Common.Colon;
      labelMinTime.Text = Properties.Resources.stringProfileMinTime + Common.Colon;
      labelMaxTime.Text = Properties.Resources.stringProfileMaxTime + Common.Colon;

      labelAverageElevation.Text +=
        MeasureSystem.GetElevationString(averageElevation);
      labelMinElevation.Text +=
        MeasureSystem.GetElevationString(minElevation);
      labelMaxElevation.Text +=
        MeasureSystem.GetElevationString(maxElevation);
      labelMinDistance.Text +=
        MeasureSystem.GetDistanceString(minDistance);
      labelMaxDistance.Text +=
        MeasureSystem.GetDistanceString(maxDistance);
      labelMinSpeed.Text +=
        MeasureSystem.GetSpeedString(minSpeed, true);
      labelMaxSpeed.Text +=
        MeasureSystem.GetSpeedString(maxSpeed, true);
      labelMinTime.Text +=
        GetTimeStringFromDouble(minTime);
      labelMaxTime.Text +=
        GetTimeStringFromDouble(maxTime);

      // Navigation availability is read back from the control after each section change. All of
      // these buttons start disabled in the designer.
      buttonItemFullExtent.Enabled = profileDetailsControl.ResetEnabled();
      buttonItemLeft.Enabled = profileDetailsControl.LeftEnabled();
      buttonItemRight.Enabled = profileDetailsControl.RightEnabled();
      buttonItemZoomOut.Enabled = profileDetailsControl.ZoomOutEnabled();
      buttonItemZoomIn.Enabled = profileDetailsControl.ZoomInEnabled();
    }
    private void InspectedPointChanged(ProfileDetailsControl.ProfileNode point)
    {
      // Follows whatever visibility the last section change left on labelMinTime. On the first
      // call, that is the designer's value.
      labelTime.Visible = labelMinTime.Visible;
      labelSpeed.Visible = labelMinTime.Visible;

      labelElevation.Text = Properties.Resources.stringCommonElevation + Common.Colon;
      labelDistance.Text = Properties.Resources.stringCommonDistance + Common.Colon;
      labelSpeed.Text = Properties.Resources.stringCommonSpeed + Common.Colon;
      labelTime.Text = Properties.Resources.stringCommonTime + Common.Colon;

      // Geographic transforms label the axes longitude/latitude, and every other transform uses
      // easting/northing.
      if (CoordinateTransformFactory.currentCT.Type == CoordinateTransformType.Geographic)
      {
        labelLongitude.Text = Properties.Resources.stringCoordsLongitude + Common.Colon;
        labelLatitude.Text = Properties.Resources.stringCoordsLatitude + Common.Colon;
      }
      else
      {
        labelLongitude.Text = Properties.Resources.stringCoordsEasting + Common.Colon;
        labelLatitude.Text = Properties.Resources.stringCoordsNorthing + Common.Colon;
      }
      if (CoordinateTransformFactory.currentCT.Type == CoordinateTransformType.UTM)
      {
        labelUTMZone.Text = Properties.Resources.stringProfileUTMZone + Common.Colon;
        labelUTMZone.Visible = true;
      }
      else
      {
        labelUTMZone.Visible = false;
      }

      // The -1 time sentinel means there is no inspected point, so the labels keep their bare
      // captions.
      if (point.time == -1)
        return;

      labelDistance.Text +=
        MeasureSystem.GetDistanceString(point.distance);
      labelTime.Text +=
        GetTimeStringFromDouble(point.time);
      labelElevation.Text +=
        MeasureSystem.GetElevationString(point.elevation);
      labelSpeed.Text +=
        MeasureSystem.GetSpeedString(point.speed, true);

      // Index 0 of the returned list goes to the longitude/easting label and index 1 to the
      // latitude/northing label. An optional index 2 is appended to the zone label.
      List<string> s = CoordinateTransformFactory.currentCT.
        GetCoordinatesInfo(point.longitude, point.latitude);
      // If current coordinate transformation is not valid for this point than
      // try with geo coordinate transformation
      if (s.Count == 0)
      {
        // An empty result from the current transform falls back to geographic coordinates for this
        // point.
        s = CoordinateTransformFactory.GeographicCT.
          GetCoordinatesInfo(point.longitude, point.latitude);
      }
      labelLongitude.Text += s[0];
      labelLatitude.Text += s[1];

      // Without a third entry, the zone label keeps its caption, and a null text becomes an empty
      // string.
      if (s.Count > 2)
        labelUTMZone.Text += s[2];
      else
        labelUTMZone.Text = labelUTMZone.Text ?? "";
    }

    /// <summary>
    /// Returns whatever the hosted control reports for the new geometry.
    /// </summary>
    public bool SetGeometry(List<PointF> coords, UserObjectDesc objectDesc)
    {
      return profileDetailsControl.SetGeometry(coords, objectDesc);
    }

    /// <summary>
    /// Reads and writes the hosted control's track directly; the form keeps no copy.
    /// </summary>
    public Track Track
    {
      get { return profileDetailsControl.Track; }
      set { profileDetailsControl.Track = value; }
    }

    /// <summary>
    /// Holding the left button passes -1 to the control, and releasing it passes 0 to stop. The
    /// right button uses 1 in the same way.
    /// </summary>
    private void buttonItemLeft_MouseDown(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetMoving(-1);
    }

    private void buttonItemLeft_MouseUp(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetMoving(0);
    }

    private void buttonItemRight_MouseDown(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetMoving(1);
    }

    private void buttonItemRight_MouseUp(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetMoving(0);
    }

    /// <summary>
    /// Zoom works like panning but calls SetScaling: -1 while zoom-out is held, 1 for zoom-in, and
    /// 0 on release.
    /// </summary>
    private void buttonItemZoomOut_MouseDown(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetScaling(-1);
    }

    private void buttonItemZoomOut_MouseUp(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetScaling(0);
    }

    private void buttonItemZoomIn_MouseDown(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetScaling(1);
    }

    private void buttonItemZoomIn_MouseUp(object sender, MouseEventArgs e)
    {
      profileDetailsControl.SetScaling(0);
    }

    private void buttonItemPrintPreview_Click(object sender, EventArgs e)
    {
      profileDetailsControl.ShowPrintPreview();
    }

    private void buttonItemFullExtent_Click(object sender, EventArgs e)
    {
      profileDetailsControl.FullExtent();
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
      // Escape closes the form, and returning true marks the key as handled so the base class does
      // not process it further.
      if (keyData == Keys.Escape)
      {
        this.Close();
        return true;
      }
      return base.ProcessDialogKey(keyData);
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileDetails));
      this.panelInfo = new System.Windows.Forms.Panel();
      this.labelMaxTime = new DevComponents.DotNetBar.LabelX();
      this.labelMinTime = new DevComponents.DotNetBar.LabelX();
      this.labelMinSpeed = new DevComponents.DotNetBar.LabelX();
      this.labelMaxElevation = new DevComponents.DotNetBar.LabelX();
      this.labelMaxSpeed = new DevComponents.DotNetBar.LabelX();
      this.labelMinElevation = new DevComponents.DotNetBar.LabelX();
      this.labelAverageElevation = new DevComponents.DotNetBar.LabelX();
      this.labelMaxDistance = new DevComponents.DotNetBar.LabelX();
      this.labelMinDistance = new DevComponents.DotNetBar.LabelX();
      this.labelUTMZone = new DevComponents.DotNetBar.LabelX();
      this.labelLatitude = new DevComponents.DotNetBar.LabelX();
      this.labelElevation = new DevComponents.DotNetBar.LabelX();
      this.labelLongitude = new DevComponents.DotNetBar.LabelX();
      this.labelSpeed = new DevComponents.DotNetBar.LabelX();
      this.labelTime = new DevComponents.DotNetBar.LabelX();
      this.labelDistance = new DevComponents.DotNetBar.LabelX();
      this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
      this.buttonItemFullExtent = new DevComponents.DotNetBar.ButtonItem();
      this.buttonItemLeft = new DevComponents.DotNetBar.ButtonItem();
      this.buttonItemRight = new DevComponents.DotNetBar.ButtonItem();
      this.buttonItemZoomOut = new DevComponents.DotNetBar.ButtonItem();
      this.buttonItemZoomIn = new DevComponents.DotNetBar.ButtonItem();
      this.buttonItemPrintPreview = new DevComponents.DotNetBar.ButtonItem();
      this.panelProfile = new System.Windows.Forms.Panel();
      this.panelInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelInfo
      // 
      this.panelInfo.Controls.Add(this.labelMaxTime);
      this.panelInfo.Controls.Add(this.labelMinTime);
      this.panelInfo.Controls.Add(this.labelMinSpeed);
      this.panelInfo.Controls.Add(this.labelMaxElevation);
      this.panelInfo.Controls.Add(this.labelMaxSpeed);
      this.panelInfo.Controls.Add(this.labelMinElevation);
      this.panelInfo.Controls.Add(this.labelAverageElevation);
      this.panelInfo.Controls.Add(this.labelMaxDistance);
      this.panelInfo.Controls.Add(this.labelMinDistance);
      this.panelInfo.Controls.Add(this.labelUTMZone);
      this.panelInfo.Controls.Add(this.labelLatitude);
      this.panelInfo.Controls.Add(this.labelElevation);
      this.panelInfo.Controls.Add(this.labelLongitude);
      this.panelInfo.Controls.Add(this.labelSpeed);
      this.panelInfo.Controls.Add(this.labelTime);
      this.panelInfo.Controls.Add(this.labelDistance);
      resources.ApplyResources(this.panelInfo, "panelInfo");
      this.panelInfo.Name = "panelInfo";
      // 
      // labelMaxTime
      // 
      resources.ApplyResources(this.labelMaxTime, "labelMaxTime");
      this.labelMaxTime.Name = "labelMaxTime";
      // 
      // labelMinTime
      // 
      resources.ApplyResources(this.labelMinTime, "labelMinTime");
      this.labelMinTime.Name = "labelMinTime";
      // 
      // labelMinSpeed
      // 
      resources.ApplyResources(this.labelMinSpeed, "labelMinSpeed");
      this.labelMinSpeed.Name = "labelMinSpeed";
      // 
      // labelMaxElevation
      // 
      resources.ApplyResources(this.labelMaxElevation, "labelMaxElevation");
      this.labelMaxElevation.Name = "labelMaxElevation";
      // 
      // labelMaxSpeed
      // 
      resources.ApplyResources(this.labelMaxSpeed, "labelMaxSpeed");
      this.labelMaxSpeed.Name = "labelMaxSpeed";
      // 
      // labelMinElevation
      // 
      resources.ApplyResources(this.labelMinElevation, "labelMinElevation");
      this.labelMinElevation.Name = "labelMinElevation";
      // 
      // labelAverageElevation
      // 
      resources.ApplyResources(this.labelAverageElevation, "labelAverageElevation");
      this.labelAverageElevation.Name = "labelAverageElevation";
      // 
      // labelMaxDistance
      // 
      resources.ApplyResources(this.labelMaxDistance, "labelMaxDistance");
      this.labelMaxDistance.Name = "labelMaxDistance";
      // 
      // labelMinDistance
      // 
      resources.ApplyResources(this.labelMinDistance, "labelMinDistance");
      this.labelMinDistance.Name = "labelMinDistance";
      // 
      // labelUTMZone
      // 
      resources.ApplyResources(this.labelUTMZone, "labelUTMZone");
      this.labelUTMZone.Name = "labelUTMZone";
      // 
      // labelLatitude
      // 
      resources.ApplyResources(this.labelLatitude, "labelLatitude");
      this.labelLatitude.Name = "labelLatitude";
      // 
      // labelElevation
      // 
      resources.ApplyResources(this.labelElevation, "labelElevation");
      this.labelElevation.Name = "labelElevation";
      // 
      // labelLongitude
      // 
      resources.ApplyResources(this.labelLongitude, "labelLongitude");
      this.labelLongitude.Name = "labelLongitude";
      // 
      // labelSpeed
      // 
      resources.ApplyResources(this.labelSpeed, "labelSpeed");
      this.labelSpeed.Name = "labelSpeed";
      // 
      // labelTime
      // 
      resources.ApplyResources(this.labelTime, "labelTime");
      this.labelTime.Name = "labelTime";
      // 
      // labelDistance
      // 
      resources.ApplyResources(this.labelDistance, "labelDistance");
      this.labelDistance.Name = "labelDistance";
      // 
      // ribbonBar1
      // 
      this.ribbonBar1.AutoOverflowEnabled = true;
      resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
      this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemFullExtent,
            this.buttonItemLeft,
            this.buttonItemRight,
            this.buttonItemZoomOut,
            this.buttonItemZoomIn,
            this.buttonItemPrintPreview});
      this.ribbonBar1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
      this.ribbonBar1.Name = "ribbonBar1";
      this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.ribbonBar1.TabStop = false;
      this.ribbonBar1.TitleVisible = false;
      // 
      // buttonItemFullExtent
      // 
      this.buttonItemFullExtent.Enabled = false;
      this.buttonItemFullExtent.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemFullExtent.Image")));
      this.buttonItemFullExtent.ImagePaddingHorizontal = 8;
      this.buttonItemFullExtent.Name = "buttonItemFullExtent";
      resources.ApplyResources(this.buttonItemFullExtent, "buttonItemFullExtent");
      this.buttonItemFullExtent.Click += new System.EventHandler(this.buttonItemFullExtent_Click);
      // 
      // buttonItemLeft
      // 
      this.buttonItemLeft.BeginGroup = true;
      this.buttonItemLeft.Enabled = false;
      this.buttonItemLeft.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemLeft.Image")));
      this.buttonItemLeft.ImagePaddingHorizontal = 8;
      this.buttonItemLeft.Name = "buttonItemLeft";
      resources.ApplyResources(this.buttonItemLeft, "buttonItemLeft");
      this.buttonItemLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonItemLeft_MouseDown);
      this.buttonItemLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonItemLeft_MouseUp);
      // 
      // buttonItemRight
      // 
      this.buttonItemRight.Enabled = false;
      this.buttonItemRight.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemRight.Image")));
      this.buttonItemRight.ImagePaddingHorizontal = 8;
      this.buttonItemRight.Name = "buttonItemRight";
      resources.ApplyResources(this.buttonItemRight, "buttonItemRight");
      this.buttonItemRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonItemRight_MouseDown);
      this.buttonItemRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonItemRight_MouseUp);
      // 
      // buttonItemZoomOut
      // 
      this.buttonItemZoomOut.BeginGroup = true;
      this.buttonItemZoomOut.Enabled = false;
      this.buttonItemZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemZoomOut.Image")));
      this.buttonItemZoomOut.ImagePaddingHorizontal = 8;
      this.buttonItemZoomOut.Name = "buttonItemZoomOut";
      this.buttonItemZoomOut.SubItemsExpandWidth = 14;
      resources.ApplyResources(this.buttonItemZoomOut, "buttonItemZoomOut");
      this.buttonItemZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonItemZoomOut_MouseDown);
      this.buttonItemZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonItemZoomOut_MouseUp);
      // 
      // buttonItemZoomIn
      // 
      this.buttonItemZoomIn.Enabled = false;
      this.buttonItemZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemZoomIn.Image")));
      this.buttonItemZoomIn.ImagePaddingHorizontal = 8;
      this.buttonItemZoomIn.Name = "buttonItemZoomIn";
      this.buttonItemZoomIn.SubItemsExpandWidth = 14;
      resources.ApplyResources(this.buttonItemZoomIn, "buttonItemZoomIn");
      this.buttonItemZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonItemZoomIn_MouseDown);
      this.buttonItemZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonItemZoomIn_MouseUp);
      // 
      // buttonItemPrintPreview
      // 
      this.buttonItemPrintPreview.BeginGroup = true;
      this.buttonItemPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPrintPreview.Image")));
      this.buttonItemPrintPreview.ImagePaddingHorizontal = 8;
      this.buttonItemPrintPreview.Name = "buttonItemPrintPreview";
      this.buttonItemPrintPreview.SubItemsExpandWidth = 14;
      resources.ApplyResources(this.buttonItemPrintPreview, "buttonItemPrintPreview");
      this.buttonItemPrintPreview.Click += new System.EventHandler(this.buttonItemPrintPreview_Click);
      // 
      // panelProfile
      // 
      resources.ApplyResources(this.panelProfile, "panelProfile");
      this.panelProfile.Name = "panelProfile";
      this.panelProfile.TabStop = true;
      // 
      // ProfileDetails
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelProfile);
      this.Controls.Add(this.ribbonBar1);
      this.Controls.Add(this.panelInfo);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ProfileDetails";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.panelInfo.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
