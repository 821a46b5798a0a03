namespace MapSend.Geocaches
{
    partial class FormDateFound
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
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.labelDateFound = new DevComponents.DotNetBar.LabelX();
            this.dateTimePickerFound = new System.Windows.Forms.DateTimePicker();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(270, 20);
            this.labelName.TabIndex = 0;
            // 
            // labelDateFound
            // 
            this.labelDateFound.Location = new System.Drawing.Point(12, 42);
            this.labelDateFound.Name = "labelDateFound";
            this.labelDateFound.Size = new System.Drawing.Size(100, 20);
            this.labelDateFound.TabIndex = 1;
            this.labelDateFound.Text = "Date found:";
            // 
            // dateTimePickerFound
            // 
            this.dateTimePickerFound.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFound.Location = new System.Drawing.Point(118, 42);
            this.dateTimePickerFound.Name = "dateTimePickerFound";
            this.dateTimePickerFound.Size = new System.Drawing.Size(164, 20);
            this.dateTimePickerFound.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOK.Location = new System.Drawing.Point(126, 78);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(207, 78);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormDateFound
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(294, 113);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelDateFound);
            this.Controls.Add(this.dateTimePickerFound);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDateFound";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Date Found";
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelName;
        private DevComponents.DotNetBar.LabelX labelDateFound;
        private System.Windows.Forms.DateTimePicker dateTimePickerFound;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
