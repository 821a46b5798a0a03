namespace MapSend.GroundSpeakAPI
{
	partial class SaveToMyCacheCollectionForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveToMyCacheCollectionForm));
			this.labelProgress = new DevComponents.DotNetBar.LabelX();
			this.progressBarDownload = new DevComponents.DotNetBar.Controls.ProgressBarX();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// labelProgress
			// 
			resources.ApplyResources(this.labelProgress, "labelProgress");
			this.labelProgress.Name = "labelProgress";
			// 
			// progressBarDownload
			// 
			resources.ApplyResources(this.progressBarDownload, "progressBarDownload");
			this.progressBarDownload.Name = "progressBarDownload";
			this.progressBarDownload.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
			this.progressBarDownload.TabStop = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SaveToMyCacheCollectionForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.progressBarDownload);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveToMyCacheCollectionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.SaveToMyCacheCollectionForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveToMyCacheCollectionForm_FormClosing);
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.LabelX labelProgress;
		private DevComponents.DotNetBar.Controls.ProgressBarX progressBarDownload;
		private DevComponents.DotNetBar.ButtonX buttonCancel;
	}
}
