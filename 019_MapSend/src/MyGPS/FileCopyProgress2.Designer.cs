namespace MapSend.MyGPS
{
  partial class FileCopyProgress2
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileCopyProgress2));
      this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
      this.labelX1 = new DevComponents.DotNetBar.LabelX();
      this.progressBarCurrent = new DevComponents.DotNetBar.Controls.ProgressBarX();
      this.labelX2 = new DevComponents.DotNetBar.LabelX();
      this.progressBarTotal = new DevComponents.DotNetBar.Controls.ProgressBarX();
      this.labelX3 = new DevComponents.DotNetBar.LabelX();
      this.labelTimeElapsed = new DevComponents.DotNetBar.LabelX();
      this.labelX4 = new DevComponents.DotNetBar.LabelX();
      this.labelTimeLeft = new DevComponents.DotNetBar.LabelX();
      this.labelX6 = new DevComponents.DotNetBar.LabelX();
      this.labelSpeed = new DevComponents.DotNetBar.LabelX();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      // 
      // labelX1
      // 
      resources.ApplyResources(this.labelX1, "labelX1");
      this.labelX1.Name = "labelX1";
      this.labelX1.UseMnemonic = false;
      // 
      // progressBarCurrent
      // 
      resources.ApplyResources(this.progressBarCurrent, "progressBarCurrent");
      this.progressBarCurrent.Name = "progressBarCurrent";
      // 
      // labelX2
      // 
      resources.ApplyResources(this.labelX2, "labelX2");
      this.labelX2.Name = "labelX2";
      // 
      // progressBarTotal
      // 
      resources.ApplyResources(this.progressBarTotal, "progressBarTotal");
      this.progressBarTotal.Name = "progressBarTotal";
      // 
      // labelX3
      // 
      resources.ApplyResources(this.labelX3, "labelX3");
      this.labelX3.Name = "labelX3";
      // 
      // labelTimeElapsed
      // 
      resources.ApplyResources(this.labelTimeElapsed, "labelTimeElapsed");
      this.labelTimeElapsed.Name = "labelTimeElapsed";
      // 
      // labelX4
      // 
      resources.ApplyResources(this.labelX4, "labelX4");
      this.labelX4.Name = "labelX4";
      // 
      // labelTimeLeft
      // 
      resources.ApplyResources(this.labelTimeLeft, "labelTimeLeft");
      this.labelTimeLeft.Name = "labelTimeLeft";
      // 
      // labelX6
      // 
      resources.ApplyResources(this.labelX6, "labelX6");
      this.labelX6.Name = "labelX6";
      // 
      // labelSpeed
      // 
      resources.ApplyResources(this.labelSpeed, "labelSpeed");
      this.labelSpeed.Name = "labelSpeed";
      // 
      // FileCopyProgress2
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.labelSpeed);
      this.Controls.Add(this.labelX6);
      this.Controls.Add(this.labelTimeLeft);
      this.Controls.Add(this.labelX4);
      this.Controls.Add(this.labelTimeElapsed);
      this.Controls.Add(this.labelX3);
      this.Controls.Add(this.progressBarTotal);
      this.Controls.Add(this.labelX2);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.labelX1);
      this.Controls.Add(this.progressBarCurrent);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FileCopyProgress2";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Shown += new System.EventHandler(this.FileCopyProgress_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileCopyProgress2_FormClosing);
      this.ResumeLayout(false);
    }

    #endregion

    private DevComponents.DotNetBar.ButtonX buttonCancel;
    private DevComponents.DotNetBar.LabelX labelX1;
    private DevComponents.DotNetBar.Controls.ProgressBarX progressBarCurrent;
    private DevComponents.DotNetBar.LabelX labelX2;
    private DevComponents.DotNetBar.Controls.ProgressBarX progressBarTotal;
    private DevComponents.DotNetBar.LabelX labelX3;
    private DevComponents.DotNetBar.LabelX labelTimeElapsed;
    private DevComponents.DotNetBar.LabelX labelX4;
    private DevComponents.DotNetBar.LabelX labelTimeLeft;
    private DevComponents.DotNetBar.LabelX labelSpeed;
    private DevComponents.DotNetBar.LabelX labelX6;
  }
}
