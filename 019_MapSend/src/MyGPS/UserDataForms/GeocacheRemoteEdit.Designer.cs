namespace MapSend.MyGPS.UserDataForms {
    public partial class GeocacheRemoteEdit {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonSave;
        private DevComponents.DotNetBar.LabelX labelComment;
        private DevComponents.DotNetBar.Controls.TextBoxX richTextBoxComment;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
        private System.Windows.Forms.Panel iconPanel;
        private System.Windows.Forms.Panel panelLocation;
        private DevComponents.DotNetBar.LabelX labelName;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GeocacheRemoteEdit));
            buttonCancel = new DevComponents.DotNetBar.ButtonX();
            buttonSave = new DevComponents.DotNetBar.ButtonX();
            labelComment = new DevComponents.DotNetBar.LabelX();
            richTextBoxComment = new DevComponents.DotNetBar.Controls.TextBoxX();
            textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            iconPanel = new System.Windows.Forms.Panel();
            panelLocation = new System.Windows.Forms.Panel();
            labelName = new DevComponents.DotNetBar.LabelX();
            SuspendLayout();
            buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(buttonSave, "buttonSave");
            buttonSave.Name = "buttonSave";
            buttonSave.Click += new System.EventHandler(buttonSave_Click);
            resources.ApplyResources(labelComment, "labelComment");
            labelComment.Name = "labelComment";
            richTextBoxComment.AcceptsReturn = true;
            richTextBoxComment.Border.Class = "TextBoxBorder";
            resources.ApplyResources(richTextBoxComment, "richTextBoxComment");
            richTextBoxComment.Name = "richTextBoxComment";
            textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(textBoxName, "textBoxName");
            textBoxName.Name = "textBoxName";
            resources.ApplyResources(iconPanel, "iconPanel");
            iconPanel.Name = "iconPanel";
            resources.ApplyResources(panelLocation, "panelLocation");
            panelLocation.Name = "panelLocation";
            resources.ApplyResources(labelName, "labelName");
            labelName.Name = "labelName";
            AcceptButton = buttonSave;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(labelName);
            Controls.Add(buttonCancel);
            Controls.Add(buttonSave);
            Controls.Add(labelComment);
            Controls.Add(richTextBoxComment);
            Controls.Add(textBoxName);
            Controls.Add(iconPanel);
            Controls.Add(panelLocation);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GeocacheRemoteEdit";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
