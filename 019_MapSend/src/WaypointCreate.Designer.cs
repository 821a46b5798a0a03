namespace MapSend
{
	partial class WaypointCreate
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DevComponents.DotNetBar.LabelX labelName;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
		private DevComponents.DotNetBar.LabelX labelSymbol;
		private System.Windows.Forms.Panel panelSymbol;
		private System.Windows.Forms.Panel panelLocation;
		private DevComponents.DotNetBar.LabelX labelComment;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxComment;
		private DevComponents.DotNetBar.ButtonX buttonSave;
		private DevComponents.DotNetBar.ButtonX buttonCancel;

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
			this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelSymbol = new DevComponents.DotNetBar.LabelX();
			this.panelSymbol = new System.Windows.Forms.Panel();
			this.panelLocation = new System.Windows.Forms.Panel();
			this.labelComment = new DevComponents.DotNetBar.LabelX();
			this.textBoxComment = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.buttonSave = new DevComponents.DotNetBar.ButtonX();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(12, 12);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 20);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Border.Class = "TextBoxBorder";
			this.textBoxName.Location = new System.Drawing.Point(100, 12);
			this.textBoxName.MaxLength = 255;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(305, 20);
			this.textBoxName.TabIndex = 1;
			// 
			// labelSymbol
			// 
			this.labelSymbol.Location = new System.Drawing.Point(12, 44);
			this.labelSymbol.Name = "labelSymbol";
			this.labelSymbol.Size = new System.Drawing.Size(80, 20);
			this.labelSymbol.TabIndex = 2;
			this.labelSymbol.Text = "Symbol:";
			// 
			// panelSymbol
			// 
			this.panelSymbol.Location = new System.Drawing.Point(100, 40);
			this.panelSymbol.Name = "panelSymbol";
			this.panelSymbol.Size = new System.Drawing.Size(305, 44);
			this.panelSymbol.TabIndex = 3;
			// 
			// panelLocation
			// 
			this.panelLocation.Location = new System.Drawing.Point(12, 92);
			this.panelLocation.Name = "panelLocation";
			this.panelLocation.Size = new System.Drawing.Size(393, 100);
			this.panelLocation.TabIndex = 4;
			// 
			// labelComment
			// 
			this.labelComment.Location = new System.Drawing.Point(12, 200);
			this.labelComment.Name = "labelComment";
			this.labelComment.Size = new System.Drawing.Size(80, 20);
			this.labelComment.TabIndex = 5;
			this.labelComment.Text = "Comment:";
			// 
			// textBoxComment
			// 
			this.textBoxComment.AcceptsReturn = true;
			this.textBoxComment.Border.Class = "TextBoxBorder";
			this.textBoxComment.Location = new System.Drawing.Point(12, 222);
			this.textBoxComment.Multiline = true;
			this.textBoxComment.Name = "textBoxComment";
			this.textBoxComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxComment.Size = new System.Drawing.Size(393, 60);
			this.textBoxComment.TabIndex = 6;
			// 
			// buttonSave
			// 
			this.buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonSave.Location = new System.Drawing.Point(249, 292);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 23);
			this.buttonSave.TabIndex = 7;
			this.buttonSave.Text = "Save";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(330, 292);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// WaypointCreate
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(417, 327);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.textBoxComment);
			this.Controls.Add(this.labelComment);
			this.Controls.Add(this.panelLocation);
			this.Controls.Add(this.panelSymbol);
			this.Controls.Add(this.labelSymbol);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaypointCreate";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Waypoint";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
