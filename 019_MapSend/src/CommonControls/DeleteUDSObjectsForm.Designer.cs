namespace MapSend.CommonControls
{
    partial class DeleteUDSObjectsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteUDSObjectsForm));
            this.progressBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.labelDeleted = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // labelDeleted
            // 
            resources.ApplyResources(this.labelDeleted, "labelDeleted");
            this.labelDeleted.Name = "labelDeleted";
            this.labelDeleted.WordWrap = true;
            // 
            // DeleteUDSObjectsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.labelDeleted);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteUDSObjectsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.DeleteUDSObjectsForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeleteUDSObjectsForm_FormClosing);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.Controls.ProgressBarX progressBar;
        private DevComponents.DotNetBar.LabelX labelDeleted;
    }
}
