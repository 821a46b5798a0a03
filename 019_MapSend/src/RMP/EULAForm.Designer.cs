namespace MapSend.RMP
{
    partial class EULAForm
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
            this.textBoxAgreement = new System.Windows.Forms.TextBox();
            this.checkBoxDontShow = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.buttonAccept = new DevComponents.DotNetBar.ButtonX();
            this.buttonDecline = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // textBoxAgreement
            // 
            this.textBoxAgreement.Location = new System.Drawing.Point(12, 12);
            this.textBoxAgreement.Multiline = true;
            this.textBoxAgreement.Name = "textBoxAgreement";
            this.textBoxAgreement.ReadOnly = true;
            this.textBoxAgreement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxAgreement.Size = new System.Drawing.Size(416, 160);
            this.textBoxAgreement.TabIndex = 0;
            this.textBoxAgreement.Text = "The National Geographic maps are licensed to you for your own use on this computer and on your GPS unit. "
                + "You may not copy, sell or pass on the maps or the images made from them.\r\n\r\n"
                + "Do you accept the terms of this licence agreement?";
            // 
            // checkBoxDontShow
            // 
            this.checkBoxDontShow.Location = new System.Drawing.Point(12, 180);
            this.checkBoxDontShow.Name = "checkBoxDontShow";
            this.checkBoxDontShow.Size = new System.Drawing.Size(416, 23);
            this.checkBoxDontShow.TabIndex = 1;
            this.checkBoxDontShow.Text = "Do not show this agreement again";
            // 
            // buttonAccept
            // 
            this.buttonAccept.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAccept.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonAccept.Location = new System.Drawing.Point(272, 212);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 23);
            this.buttonAccept.TabIndex = 2;
            this.buttonAccept.Text = "Accept";
            // 
            // buttonDecline
            // 
            this.buttonDecline.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonDecline.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonDecline.Location = new System.Drawing.Point(353, 212);
            this.buttonDecline.Name = "buttonDecline";
            this.buttonDecline.Size = new System.Drawing.Size(75, 23);
            this.buttonDecline.TabIndex = 3;
            this.buttonDecline.Text = "Decline";
            // 
            // EULAForm
            // 
            this.AcceptButton = this.buttonAccept;
            this.CancelButton = this.buttonDecline;
            this.ClientSize = new System.Drawing.Size(440, 247);
            this.Controls.Add(this.textBoxAgreement);
            this.Controls.Add(this.checkBoxDontShow);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.buttonDecline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EULAForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "National Geographic Licence Agreement";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxAgreement;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxDontShow;
        private DevComponents.DotNetBar.ButtonX buttonAccept;
        private DevComponents.DotNetBar.ButtonX buttonDecline;
    }
}
