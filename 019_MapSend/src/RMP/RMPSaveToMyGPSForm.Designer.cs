namespace MapSend.RMP
{
    partial class RMPSaveToMyGPSForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RMPSaveToMyGPSForm));
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.progressBarCopy = new ExtendedDotNET.Controls.ProgressBarEx();
            this.labelTime = new DevComponents.DotNetBar.LabelX();
            this.labelLeft = new DevComponents.DotNetBar.LabelX();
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
            // timer
            // 
            this.timer.Interval = 500;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // progressBarCopy
            // 
            this.progressBarCopy.BarOffset = 1;
            this.progressBarCopy.Caption = "";
            this.progressBarCopy.CaptionColor = System.Drawing.Color.Black;
            this.progressBarCopy.CaptionMode = ExtendedDotNET.Controls.ProgressCaptionMode.Custom;
            this.progressBarCopy.CaptionShadowColor = System.Drawing.Color.White;
            this.progressBarCopy.ChangeByMouse = false;
            this.progressBarCopy.DashSpace = 2;
            this.progressBarCopy.DashWidth = 5;
            this.progressBarCopy.Edge = ExtendedDotNET.Controls.ProgressBarEdge.Rounded;
            this.progressBarCopy.EdgeColor = System.Drawing.Color.Gray;
            this.progressBarCopy.EdgeLightColor = System.Drawing.Color.LightGray;
            this.progressBarCopy.EdgeWidth = 1;
            this.progressBarCopy.FloodPercentage = 0.2F;
            this.progressBarCopy.FloodStyle = ExtendedDotNET.Controls.ProgressFloodStyle.Horizontal;
            this.progressBarCopy.Invert = false;
            resources.ApplyResources(this.progressBarCopy, "progressBarCopy");
            this.progressBarCopy.MainColor = System.Drawing.Color.LimeGreen;
            this.progressBarCopy.Maximum = 100;
            this.progressBarCopy.Minimum = 0;
            this.progressBarCopy.Name = "progressBarCopy";
            this.progressBarCopy.Orientation = ExtendedDotNET.Controls.ProgressBarDirection.Horizontal;
            this.progressBarCopy.ProgressBackColor = System.Drawing.Color.White;
            this.progressBarCopy.ProgressBarStyle = ExtendedDotNET.Controls.ProgressStyle.Solid;
            this.progressBarCopy.SecondColor = System.Drawing.Color.White;
            this.progressBarCopy.Shadow = true;
            this.progressBarCopy.ShadowOffset = 1;
            this.progressBarCopy.Step = 1;
            this.progressBarCopy.TabStop = false;
            this.progressBarCopy.TextAntialias = true;
            this.progressBarCopy.Value = 0;
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.Name = "labelTime";
            this.labelTime.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelLeft
            // 
            resources.ApplyResources(this.labelLeft, "labelLeft");
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.TextAlignment = System.Drawing.StringAlignment.Far;
            this.labelLeft.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // RMPSaveToMyGPSForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelLeft);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.progressBarCopy);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RMPSaveToMyGPSForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RMPCreateForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private System.Windows.Forms.Timer timer;
        private ExtendedDotNET.Controls.ProgressBarEx progressBarCopy;
        private DevComponents.DotNetBar.LabelX labelTime;
        private DevComponents.DotNetBar.LabelX labelLeft;
    }
}
