namespace MapSend
{
    partial class QuickTimePrompt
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
            this.checkBoxDontAsk = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.buttonYes = new DevComponents.DotNetBar.ButtonX();
            this.buttonNo = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(12, 12);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(360, 60);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "Some videos and sounds play through QuickTime. Do you want to open the QuickTime download page?";
            this.labelText.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelText.WordWrap = true;
            // 
            // checkBoxDontAsk
            // 
            this.checkBoxDontAsk.Location = new System.Drawing.Point(12, 78);
            this.checkBoxDontAsk.Name = "checkBoxDontAsk";
            this.checkBoxDontAsk.Size = new System.Drawing.Size(360, 22);
            this.checkBoxDontAsk.TabIndex = 1;
            this.checkBoxDontAsk.Text = "Don't ask again";
            // 
            // buttonYes
            // 
            this.buttonYes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonYes.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Location = new System.Drawing.Point(216, 110);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 24);
            this.buttonYes.TabIndex = 2;
            this.buttonYes.Text = "Yes";
            // 
            // buttonNo
            // 
            this.buttonNo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonNo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(297, 110);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 24);
            this.buttonNo.TabIndex = 3;
            this.buttonNo.Text = "No";
            // 
            // QuickTimePrompt
            // 
            this.AcceptButton = this.buttonYes;
            this.CancelButton = this.buttonNo;
            this.ClientSize = new System.Drawing.Size(384, 146);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.checkBoxDontAsk);
            this.Controls.Add(this.labelText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickTimePrompt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelText;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxDontAsk;
        private DevComponents.DotNetBar.ButtonX buttonYes;
        private DevComponents.DotNetBar.ButtonX buttonNo;
    }
}
