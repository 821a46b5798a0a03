namespace MapSend
{
    partial class WelcomeWindow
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
            this.labelWelcome = new DevComponents.DotNetBar.LabelX();
            this.labelText = new DevComponents.DotNetBar.LabelX();
            this.checkBoxShowAtStartup = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelWelcome
            // 
            this.labelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.labelWelcome.Location = new System.Drawing.Point(12, 12);
            this.labelWelcome.Name = "labelWelcome";
            this.labelWelcome.Size = new System.Drawing.Size(420, 28);
            this.labelWelcome.TabIndex = 0;
            this.labelWelcome.Text = "Welcome to Vantage Point";
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(12, 48);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(420, 96);
            this.labelText.TabIndex = 1;
            this.labelText.Text = "Open maps and your waypoints, geocaches, routes and tracks with the ribbon above the map. " +
                "Plan routes, find geocaches online and exchange data with your GPS unit when it is connected.";
            this.labelText.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelText.WordWrap = true;
            // 
            // checkBoxShowAtStartup
            // 
            this.checkBoxShowAtStartup.Location = new System.Drawing.Point(12, 156);
            this.checkBoxShowAtStartup.Name = "checkBoxShowAtStartup";
            this.checkBoxShowAtStartup.Size = new System.Drawing.Size(260, 22);
            this.checkBoxShowAtStartup.TabIndex = 2;
            this.checkBoxShowAtStartup.Text = "Show this window at startup";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(357, 154);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // WelcomeWindow
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(444, 190);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxShowAtStartup);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.labelWelcome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WelcomeWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelWelcome;
        private DevComponents.DotNetBar.LabelX labelText;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxShowAtStartup;
        private DevComponents.DotNetBar.ButtonX buttonOK;
    }
}
