namespace MapSend.Contacts
{
    public partial class AddressDetails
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
            this.labelStreetNumber = new DevComponents.DotNetBar.LabelX();
            this.textBoxStreetNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelStreet = new DevComponents.DotNetBar.LabelX();
            this.textBoxStreet = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelCity = new DevComponents.DotNetBar.LabelX();
            this.textBoxCity = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelState = new DevComponents.DotNetBar.LabelX();
            this.textBoxState = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelZipCode = new DevComponents.DotNetBar.LabelX();
            this.textBoxZipCode = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelCountry = new DevComponents.DotNetBar.LabelX();
            this.textBoxCountry = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelStreetNumber
            // 
            this.labelStreetNumber.Location = new System.Drawing.Point(12, 12);
            this.labelStreetNumber.Name = "labelStreetNumber";
            this.labelStreetNumber.Size = new System.Drawing.Size(80, 23);
            this.labelStreetNumber.TabIndex = 0;
            this.labelStreetNumber.Text = "Number";
            // 
            // textBoxStreetNumber
            // 
            this.textBoxStreetNumber.Border.Class = "TextBoxBorder";
            this.textBoxStreetNumber.Location = new System.Drawing.Point(98, 12);
            this.textBoxStreetNumber.Name = "textBoxStreetNumber";
            this.textBoxStreetNumber.Size = new System.Drawing.Size(220, 20);
            this.textBoxStreetNumber.TabIndex = 1;
            // 
            // labelStreet
            // 
            this.labelStreet.Location = new System.Drawing.Point(12, 41);
            this.labelStreet.Name = "labelStreet";
            this.labelStreet.Size = new System.Drawing.Size(80, 23);
            this.labelStreet.TabIndex = 2;
            this.labelStreet.Text = "Street";
            // 
            // textBoxStreet
            // 
            this.textBoxStreet.Border.Class = "TextBoxBorder";
            this.textBoxStreet.Location = new System.Drawing.Point(98, 41);
            this.textBoxStreet.Name = "textBoxStreet";
            this.textBoxStreet.Size = new System.Drawing.Size(220, 20);
            this.textBoxStreet.TabIndex = 3;
            // 
            // labelCity
            // 
            this.labelCity.Location = new System.Drawing.Point(12, 70);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(80, 23);
            this.labelCity.TabIndex = 4;
            this.labelCity.Text = "City";
            // 
            // textBoxCity
            // 
            this.textBoxCity.Border.Class = "TextBoxBorder";
            this.textBoxCity.Location = new System.Drawing.Point(98, 70);
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(220, 20);
            this.textBoxCity.TabIndex = 5;
            // 
            // labelState
            // 
            this.labelState.Location = new System.Drawing.Point(12, 99);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(80, 23);
            this.labelState.TabIndex = 6;
            this.labelState.Text = "State";
            // 
            // textBoxState
            // 
            this.textBoxState.Border.Class = "TextBoxBorder";
            this.textBoxState.Location = new System.Drawing.Point(98, 99);
            this.textBoxState.Name = "textBoxState";
            this.textBoxState.Size = new System.Drawing.Size(220, 20);
            this.textBoxState.TabIndex = 7;
            // 
            // labelZipCode
            // 
            this.labelZipCode.Location = new System.Drawing.Point(12, 128);
            this.labelZipCode.Name = "labelZipCode";
            this.labelZipCode.Size = new System.Drawing.Size(80, 23);
            this.labelZipCode.TabIndex = 8;
            this.labelZipCode.Text = "ZIP code";
            // 
            // textBoxZipCode
            // 
            this.textBoxZipCode.Border.Class = "TextBoxBorder";
            this.textBoxZipCode.Location = new System.Drawing.Point(98, 128);
            this.textBoxZipCode.Name = "textBoxZipCode";
            this.textBoxZipCode.Size = new System.Drawing.Size(220, 20);
            this.textBoxZipCode.TabIndex = 9;
            // 
            // labelCountry
            // 
            this.labelCountry.Location = new System.Drawing.Point(12, 157);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(80, 23);
            this.labelCountry.TabIndex = 10;
            this.labelCountry.Text = "Country";
            // 
            // textBoxCountry
            // 
            this.textBoxCountry.Border.Class = "TextBoxBorder";
            this.textBoxCountry.Location = new System.Drawing.Point(98, 157);
            this.textBoxCountry.Name = "textBoxCountry";
            this.textBoxCountry.Size = new System.Drawing.Size(220, 20);
            this.textBoxCountry.TabIndex = 11;
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(162, 192);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(243, 192);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            // 
            // AddressDetails
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(330, 227);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxStreetNumber);
            this.Controls.Add(this.labelStreetNumber);
            this.Controls.Add(this.textBoxStreet);
            this.Controls.Add(this.labelStreet);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.textBoxZipCode);
            this.Controls.Add(this.labelZipCode);
            this.Controls.Add(this.textBoxCountry);
            this.Controls.Add(this.labelCountry);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddressDetails";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelStreetNumber;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxStreetNumber;
        private DevComponents.DotNetBar.LabelX labelStreet;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxStreet;
        private DevComponents.DotNetBar.LabelX labelCity;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxCity;
        private DevComponents.DotNetBar.LabelX labelState;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxState;
        private DevComponents.DotNetBar.LabelX labelZipCode;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxZipCode;
        private DevComponents.DotNetBar.LabelX labelCountry;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxCountry;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
