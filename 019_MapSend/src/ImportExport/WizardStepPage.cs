using System;
using System.ComponentModel;

namespace ImportExportUI
{
    /// <summary>
    /// A page of the import and export wizards. The wizard lays out the page's controls in its own
    /// designer code and answers the page's events.
    /// </summary>
    public class WizardStepPage : StepWizard.StepWizardPage
    {
        /// <summary>
        /// Raised when the page is shown, after the navigation buttons are set for it.
        /// </summary>
        public event EventHandler SetActive;

        /// <summary>
        /// Raised by Next; setting Cancel keeps the wizard on this page.
        /// </summary>
        public event CancelEventHandler WizardNext;

        public override bool OnSetActive()
        {
            bool result = base.OnSetActive();
            if (SetActive != null)
                SetActive(this, EventArgs.Empty);
            return result;
        }

        public override int OnWizardNext()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (WizardNext != null)
                WizardNext(this, e);
            return e.Cancel ? -1 : base.OnWizardNext();
        }
    }
}
