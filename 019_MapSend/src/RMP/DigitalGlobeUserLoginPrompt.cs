/*
 * Shows a fixed-size dialog with three wrapped labels and Yes/No buttons whose DialogResult values
 * close it with that answer; Enter maps to Yes and Escape to No. Clicking a link in the first
 * label opens the subscription page through Common.OpenMyValnotixURL.
 */
using MapSend.CommonControls;
using DevComponents.DotNetBar;
using MapSend.Utils;

namespace MapSend.RMP
{
    public class DigitalGlobeUserLoginPrompt : Office2007Form
    {
        #region Member's variables

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX buttonYes;
        private DevComponents.DotNetBar.ButtonX buttonNo;
        private DevComponents.DotNetBar.LabelX label1;
        private DevComponents.DotNetBar.LabelX label2;
        private DevComponents.DotNetBar.LabelX label3;

        #endregion

        #region Public methods

        public DigitalGlobeUserLoginPrompt()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Components designer code

        /// <summary>
        /// Every markup link in label1 goes to the same page, whichever link was clicked.
        /// </summary>
        private void label1_MarkupLinkClick(object sender, DevComponents.DotNetBar.MarkupLinkClickEventArgs e)
        {
            Common.OpenMyValnotixURL(URLSettings.DGSubscription, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalGlobeUserLoginPrompt));
            this.buttonYes = new DevComponents.DotNetBar.ButtonX();
            this.buttonNo = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new DevComponents.DotNetBar.LabelX();
            this.label2 = new DevComponents.DotNetBar.LabelX();
            this.label3 = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // buttonYes
            // 
            this.buttonYes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.buttonYes, "buttonYes");
            this.buttonYes.Name = "buttonYes";
            // 
            // buttonNo
            // 
            this.buttonNo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            resources.ApplyResources(this.buttonNo, "buttonNo");
            this.buttonNo.Name = "buttonNo";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.label1.WordWrap = true;
            this.label1.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.label1_MarkupLinkClick);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.label2.WordWrap = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // DigitalGlobeUserLoginPrompt
            // 
            this.AcceptButton = this.buttonYes;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonNo;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DigitalGlobeUserLoginPrompt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
