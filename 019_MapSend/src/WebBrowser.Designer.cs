namespace MapSend
{
	partial class WebBrowser
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.WebBrowser webBrowserPage;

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
			this.webBrowserPage = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowserPage
			// 
			this.webBrowserPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserPage.Location = new System.Drawing.Point(0, 0);
			this.webBrowserPage.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserPage.Name = "webBrowserPage";
			this.webBrowserPage.Size = new System.Drawing.Size(640, 480);
			this.webBrowserPage.TabIndex = 0;
			// 
			// WebBrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.webBrowserPage);
			this.MinimizeBox = false;
			this.Name = "WebBrowser";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
