namespace StepWizard
{
    partial class StepWizardForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepWizardForm));
            this.m_panAction = new System.Windows.Forms.Panel();
            this.m_gbAction = new System.Windows.Forms.GroupBox();
            this.m_btnWizardBack = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnWizardNext = new System.Windows.Forms.Button();
            this.m_btnWizardFinish = new System.Windows.Forms.Button();
            this.m_panBanner = new System.Windows.Forms.Panel();
            this.m_lbPageTitle = new System.Windows.Forms.Label();
            this.m_pbLogo = new System.Windows.Forms.PictureBox();
            this.m_gbBanner = new System.Windows.Forms.GroupBox();
            this.m_panPage = new System.Windows.Forms.Panel();
            this.m_panAction.SuspendLayout();
            this.m_panBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panAction
            // 
            this.m_panAction.Controls.Add(this.m_gbAction);
            this.m_panAction.Controls.Add(this.m_btnWizardBack);
            this.m_panAction.Controls.Add(this.m_btnCancel);
            this.m_panAction.Controls.Add(this.m_btnWizardNext);
            this.m_panAction.Controls.Add(this.m_btnWizardFinish);
            resources.ApplyResources(this.m_panAction, "m_panAction");
            this.m_panAction.Name = "m_panAction";
            // 
            // m_gbAction
            // 
            resources.ApplyResources(this.m_gbAction, "m_gbAction");
            this.m_gbAction.Name = "m_gbAction";
            this.m_gbAction.TabStop = false;
            // 
            // m_btnWizardBack
            // 
            resources.ApplyResources(this.m_btnWizardBack, "m_btnWizardBack");
            this.m_btnWizardBack.Name = "m_btnWizardBack";
            this.m_btnWizardBack.UseVisualStyleBackColor = true;
            this.m_btnWizardBack.Click += new System.EventHandler(this.OnBtnWizardBackClick);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnWizardNext
            // 
            resources.ApplyResources(this.m_btnWizardNext, "m_btnWizardNext");
            this.m_btnWizardNext.Name = "m_btnWizardNext";
            this.m_btnWizardNext.UseVisualStyleBackColor = true;
            this.m_btnWizardNext.Click += new System.EventHandler(this.OnBtnWizardNextClick);
            // 
            // m_btnWizardFinish
            // 
            resources.ApplyResources(this.m_btnWizardFinish, "m_btnWizardFinish");
            this.m_btnWizardFinish.Name = "m_btnWizardFinish";
            this.m_btnWizardFinish.UseVisualStyleBackColor = true;
            this.m_btnWizardFinish.Click += new System.EventHandler(this.OnBtnWizardFinishClick);
            // 
            // m_panBanner
            // 
            this.m_panBanner.Controls.Add(this.m_lbPageTitle);
            this.m_panBanner.Controls.Add(this.m_pbLogo);
            this.m_panBanner.Controls.Add(this.m_gbBanner);
            resources.ApplyResources(this.m_panBanner, "m_panBanner");
            this.m_panBanner.Name = "m_panBanner";
            // 
            // m_lbPageTitle
            // 
            this.m_lbPageTitle.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.m_lbPageTitle, "m_lbPageTitle");
            this.m_lbPageTitle.Name = "m_lbPageTitle";
            // 
            // m_pbLogo
            // 
            this.m_pbLogo.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.m_pbLogo, "m_pbLogo");
            this.m_pbLogo.Image = global::StepWizard.Properties.Resources.MapSend;
            this.m_pbLogo.Name = "m_pbLogo";
            this.m_pbLogo.TabStop = false;
            // 
            // m_gbBanner
            // 
            resources.ApplyResources(this.m_gbBanner, "m_gbBanner");
            this.m_gbBanner.Name = "m_gbBanner";
            this.m_gbBanner.TabStop = false;
            // 
            // m_panPage
            // 
            resources.ApplyResources(this.m_panPage, "m_panPage");
            this.m_panPage.Name = "m_panPage";
            // 
            // StepWizardForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panPage);
            this.Controls.Add(this.m_panBanner);
            this.Controls.Add(this.m_panAction);
            this.Name = "StepWizardForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.Load += new System.EventHandler(this.OnLoad);
            this.m_panAction.ResumeLayout(false);
            this.m_panBanner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbLogo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.Panel m_panAction;
        protected System.Windows.Forms.Panel m_panBanner;
        protected System.Windows.Forms.Panel m_panPage;
        protected System.Windows.Forms.Button m_btnCancel;
        protected System.Windows.Forms.Button m_btnWizardFinish;
        protected System.Windows.Forms.Button m_btnWizardNext;
        protected System.Windows.Forms.Button m_btnWizardBack;
        protected System.Windows.Forms.GroupBox m_gbAction;
        protected System.Windows.Forms.GroupBox m_gbBanner;
        protected System.Windows.Forms.PictureBox m_pbLogo;
        protected System.Windows.Forms.Label m_lbPageTitle;
    }
}
