using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MapSend.RMP
{
	public partial class RmpDownloadForm : DevComponents.DotNetBar.Office2007Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;

		private Timer timer;

        #endregion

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RmpDownloadForm));
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // RmpDownloadForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "RmpDownloadForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RmpDownloadForm_FormClosing);
            this.ResumeLayout(false);

        }
#endregion
    }
}
