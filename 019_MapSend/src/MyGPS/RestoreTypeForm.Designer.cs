namespace MapSend.MyGPS
{
    partial class RestoreTypeForm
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
            this.labelQuestion = new DevComponents.DotNetBar.LabelX();
            this.buttonRestore = new DevComponents.DotNetBar.ButtonX();
            this.buttonClear = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // labelQuestion
            this.labelQuestion.Location = new System.Drawing.Point(12, 12);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(330, 40);
            this.labelQuestion.TabIndex = 0;
            this.labelQuestion.Text = "Restore the GPS unit's files from the backup, or delete them from the unit?";
            this.labelQuestion.WordWrap = true;
            // buttonRestore
            this.buttonRestore.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRestore.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonRestore.Location = new System.Drawing.Point(12, 64);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(100, 23);
            this.buttonRestore.TabIndex = 1;
            this.buttonRestore.Text = "Restore";
            // buttonClear
            this.buttonClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClear.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonClear.Location = new System.Drawing.Point(127, 64);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(100, 23);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.Text = "Delete";
            // buttonCancel
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(242, 64);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // RestoreTypeForm
            this.AcceptButton = this.buttonRestore;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(354, 99);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.buttonRestore);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestoreTypeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore";
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelQuestion;
        private DevComponents.DotNetBar.ButtonX buttonRestore;
        private DevComponents.DotNetBar.ButtonX buttonClear;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
