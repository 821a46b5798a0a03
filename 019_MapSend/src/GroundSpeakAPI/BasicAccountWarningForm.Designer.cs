namespace MapSend.GroundSpeakAPI
{
    partial class BasicAccountWarningForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.labelText = new DevComponents.DotNetBar.LabelX();
            this.radioButtonLite = new System.Windows.Forms.RadioButton();
            this.radioButtonFull = new System.Windows.Forms.RadioButton();
            this.buttonContinue = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(12, 12);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(360, 60);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "You are logged in with a Basic membership, which gives full geocache details (descriptions, " +
                "hints and logs) for a limited number of geocaches only. Choose how to download the geocaches.";
            this.labelText.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelText.WordWrap = true;
            // 
            // radioButtonLite
            // 
            this.radioButtonLite.Checked = true;
            this.radioButtonLite.Location = new System.Drawing.Point(12, 80);
            this.radioButtonLite.Name = "radioButtonLite";
            this.radioButtonLite.Size = new System.Drawing.Size(360, 21);
            this.radioButtonLite.TabIndex = 1;
            this.radioButtonLite.TabStop = true;
            this.radioButtonLite.Text = "Lite: position, type, size, difficulty and terrain";
            this.radioButtonLite.UseVisualStyleBackColor = true;
            // 
            // radioButtonFull
            // 
            this.radioButtonFull.Location = new System.Drawing.Point(12, 104);
            this.radioButtonFull.Name = "radioButtonFull";
            this.radioButtonFull.Size = new System.Drawing.Size(360, 21);
            this.radioButtonFull.TabIndex = 2;
            this.radioButtonFull.Text = "Full: with descriptions, hints and logs";
            this.radioButtonFull.UseVisualStyleBackColor = true;
            // 
            // buttonContinue
            // 
            this.buttonContinue.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonContinue.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonContinue.Location = new System.Drawing.Point(216, 138);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new System.Drawing.Size(75, 24);
            this.buttonContinue.TabIndex = 3;
            this.buttonContinue.Text = "Continue";
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(297, 138);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // BasicAccountWarningForm
            // 
            this.AcceptButton = this.buttonContinue;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 174);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.radioButtonFull);
            this.Controls.Add(this.radioButtonLite);
            this.Controls.Add(this.labelText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasicAccountWarningForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelText;
        private System.Windows.Forms.RadioButton radioButtonLite;
        private System.Windows.Forms.RadioButton radioButtonFull;
        private DevComponents.DotNetBar.ButtonX buttonContinue;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
