/*
 * Base for the text import wizard pages. It accepts only a sheet that implements ITextImportSheet
 * and exposes that sheet, typed, to derived pages. It also gives them one resource manager, shared
 * by all pages, for looking up messages by name.
 */
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace ImportExportUI
{
    public class TextImportPage : StepWizard.StepWizardPage
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        public TextImportPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        protected static ResourceManager ResManager
        {
            get { return m_resManager; }
        }

        public override StepWizard.IStepWizardSheet Sheet
        {
            get { return base.Sheet; }
            // Values not implementing ITextImportSheet, null included, are ignored, so the
            // previous sheet stays in place.
            set
            {
                if (!(value is ITextImportSheet)) return;
                base.Sheet = value;
            }
        }

        public ITextImportSheet TextImportSheet
        {
            // Returns null when no suitable sheet has been set; the field page checks for this
            // before building its grid.
            get
            {
                if (!(Sheet is ITextImportSheet)) return null;

                return (ITextImportSheet)Sheet;
            }
        }

        #endregion

        #region Methods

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextImportPage));
            SuspendLayout();
            resources.ApplyResources(this, "$this");

            Name = "TextImportPage";
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Static, so every page shares one manager loading strings by name from this assembly's
        /// Properties.Resources.
        /// </summary>
        protected static ResourceManager m_resManager = new ResourceManager("ImportExportUI.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
    }
}
