namespace MapSend.CommonControls
{
    public partial class WaitDialog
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitDialog));
		    this.labelX1 = new DevComponents.DotNetBar.LabelX();
		    this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
		    this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
		    this.SuspendLayout();
		    // 
		    // labelX1
		    // 
		    resources.ApplyResources(this.labelX1, "labelX1");
		    this.labelX1.Name = "labelX1";
		    // 
		    // progressBarX1
		    // 
		    resources.ApplyResources(this.progressBarX1, "progressBarX1");
		    this.progressBarX1.Name = "progressBarX1";
		    this.progressBarX1.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
		    this.progressBarX1.TabStop = false;
		    // 
		    // buttonCancel
		    // 
		    this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		    this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    resources.ApplyResources(this.buttonCancel, "buttonCancel");
		    this.buttonCancel.Name = "buttonCancel";
		    this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
		    // 
		    // WaitDialog
		    // 
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.CancelButton = this.buttonCancel;
		    this.Controls.Add(this.buttonCancel);
		    this.Controls.Add(this.progressBarX1);
		    this.Controls.Add(this.labelX1);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "WaitDialog";
		    this.ShowIcon = false;
		    this.ShowInTaskbar = false;
		    this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
