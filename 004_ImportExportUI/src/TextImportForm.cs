/*
 * Hosts the two-step text import wizard and acts as its ITextImportSheet. The file page's settings
 * (lines, first line, separator) and the field page's column choices are exposed through this
 * form, so each page can read the other's results through its Sheet. The file page is created with
 * the form and the field page in the constructor with the importUserPOI flag; both are added, in
 * that order, on load.
 */
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace ImportExportUI
{
    public class TextImportForm : StepWizard.StepWizardForm, ITextImportSheet
    {
        #region Fields

        protected string m_fileName = string.Empty;
        protected TextImportFilePage m_filePage = new TextImportFilePage();
        protected TextImportFieldPage m_fieldPage;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        public TextImportForm(string p_fileName, bool importUserPOI)
        {
            InitializeComponent();

            FileName = p_fileName;
            m_fieldPage = new TextImportFieldPage(importUserPOI);
        }

        #endregion

        #region Properties

        public string FileName
        {
            get { return m_fileName; }
            // Null becomes empty, so FileName never returns null to the pages.
            set { m_fileName = (null != value) ? value : string.Empty; }
        }

        public string[] Lines
        {
            get { return FilePage.Lines; }
        }

        public decimal FirstLine
        {
            get { return FilePage.FirstLine; }
        }

        public char Separator
        {
            get { return FilePage.Separator; }
        }

        /// <summary>
        /// Largest number of fields any line splits into, or 0 when there are no lines; for lines
        /// "a,b" and "c,d,e" with separator ',' it is 3. Each line is split again on every read.
        /// </summary>
        public int FieldCount
        {
            get
            {
                int l_maxFieldCnt = 0;

                if (null == Lines) return 0;

                foreach (string l_line in Lines)
                {
                    l_maxFieldCnt = System.Math.Max(l_maxFieldCnt, TextImportTools.Split(l_line, Separator).Count);
                }

                return l_maxFieldCnt;
            }
        }

        public string[] Fields
        {
            get { return FieldPage.Fields; }
        }

        public string FieldsLine
        {
            get { return FieldPage.FieldsLine; }
        }

        protected TextImportFilePage FilePage
        {
            get { return m_filePage; }
        }

        protected TextImportFieldPage FieldPage
        {
            get { return m_fieldPage; }
        }

        #endregion

        #region Methods

        public override int AddPage(StepWizard.StepWizardPage p_page)
        {
            // Only TextImportPage instances are accepted; any other page is rejected with -1 and
            // not added.
            if (!(p_page is TextImportPage)) return -1;

            return base.AddPage(p_page);
        }

        /// <summary>
        /// The add order sets the step order: the field page needs the lines and separator that the
        /// file page supplies.
        /// </summary>
        protected override void OnLoad(object sender, System.EventArgs e)
        {
            // Import Text Page
            AddPage(FilePage);

            // Import Text Field Page
            AddPage(FieldPage);

            base.OnLoad(sender, e);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextImportForm));
            this.m_panAction.SuspendLayout();
            this.m_panBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pbLogo
            // 
            resources.ApplyResources(this.m_pbLogo, "m_pbLogo");
            // 
            // TextImportForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_btnCancel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_panAction.ResumeLayout(false);
            this.m_panBanner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
