namespace ImportExportUI
{
	public partial class UserDataSaveForm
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
			this.progressBarExport = new DevComponents.DotNetBar.Controls.ProgressBarX();
			this.labelExported = new DevComponents.DotNetBar.LabelX();
			this.labelNotExported = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
			// 
			// progressBarExport
			// 
			this.progressBarExport.Location = new System.Drawing.Point(12, 12);
			this.progressBarExport.Name = "progressBarExport";
			this.progressBarExport.Size = new System.Drawing.Size(300, 20);
			this.progressBarExport.TabIndex = 0;
			// 
			// labelExported
			// 
			this.labelExported.Location = new System.Drawing.Point(12, 40);
			this.labelExported.Name = "labelExported";
			this.labelExported.Size = new System.Drawing.Size(300, 20);
			this.labelExported.TabIndex = 1;
			// 
			// labelNotExported
			// 
			this.labelNotExported.Location = new System.Drawing.Point(12, 64);
			this.labelNotExported.Name = "labelNotExported";
			this.labelNotExported.Size = new System.Drawing.Size(300, 20);
			this.labelNotExported.TabIndex = 2;
			// 
			// UserDataSaveForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 96);
			this.Controls.Add(this.progressBarExport);
			this.Controls.Add(this.labelExported);
			this.Controls.Add(this.labelNotExported);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserDataSaveForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Shown += new System.EventHandler(this.UserDataSaveForm_Shown);
			this.ResumeLayout(false);
		}

		#endregion

		private DevComponents.DotNetBar.Controls.ProgressBarX progressBarExport;
		private DevComponents.DotNetBar.LabelX labelExported;
		private DevComponents.DotNetBar.LabelX labelNotExported;
	}
}
