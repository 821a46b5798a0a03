namespace MapSend.Geocaches
{
    partial class TravelBugDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TravelBugDetails));
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.labelID = new DevComponents.DotNetBar.LabelX();
            this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.textBoxTravelBugID = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonSave = new DevComponents.DotNetBar.ButtonX();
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
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelID
            // 
            resources.ApplyResources(this.labelID, "labelID");
            this.labelID.Name = "labelID";
            // 
            // textBoxName
            // 
            this.textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // textBoxTravelBugID
            // 
            this.textBoxTravelBugID.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxTravelBugID, "textBoxTravelBugID");
            this.textBoxTravelBugID.Name = "textBoxTravelBugID";
            // 
            // buttonSave
            // 
            this.buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // TravelBugDetails
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.textBoxTravelBugID);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TravelBugDetails";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.LabelX labelName;
        private DevComponents.DotNetBar.LabelX labelID;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTravelBugID;
        private DevComponents.DotNetBar.ButtonX buttonSave;
    }
}
