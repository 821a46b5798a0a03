using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace StepWizard
{
    public partial class StepWizardForm : Form, IStepWizardSheet
    {
        #region Constructors
        public StepWizardForm()
        {
            InitializeComponent();
            m_lbPageTitle.DataBindings.Add("Text", this, "Title");

            // because of the button layout
            if (Thread.CurrentThread.CurrentUICulture.Name.ToLower().StartsWith("sk"))
            {
                // Applied after InitializeComponent so that it overrides the location and width
                // loaded from the resources, for UI cultures whose name starts with "sk".
                m_btnWizardBack.Location = new Point(307, 15);
                m_btnWizardBack.Width = 100;
            }
        }
        #endregion

        #region Events and Delegates

        // when the dialog is closed with the Cancel button
        protected event StepWizardPageActionDelegate m_cancelEvent;
        protected delegate void StepWizardPageActionDelegate();
        // when the dialog is closed in any manner (eg. also with the X button in the text bar)
        protected event StepWizardPageActionDelegate m_closeEvent;
        #endregion

        #region Private and protected members
        /// <summary>
        /// The order in this list defines page indexes and the step numbers shown in the banner.
        /// </summary>
        protected List<StepWizardPage> m_pages = new List<StepWizardPage>();
        /// <summary>
        /// -1 while no page has been added; it becomes 0 when the first page is added.
        /// </summary>
        protected int m_idxCurrentPage = -1;
        protected string m_title;
        #endregion

        #region Public properties

        // parameter string that is dispalyed on the form
        public string Title
        {
            // get or set the value in the protected title member
            get { return m_title; }
            set { m_title = value; }
        }
        #endregion

        #region Protected properties
        // pages of the wizard
        protected List<StepWizardPage> Pages
        {
            // get or set the value in the protected pages member
            get { return m_pages; }
        }

        // number of the pages in the wizard
        public int PageCount
        {
            // get the number of pages in the wizard
            get { return Pages.Count; }
        }

        // index of the currently displayed wizard page
        public int CurrentPageIndex
        {
            // get the index of the currently displayed wizard page
            get { return m_idxCurrentPage; }
            // set the index of the wizard page that is going to be displayed
            protected set
            {
                // if there is no need to change the page
                // then do not perform any action
                if ((value == m_idxCurrentPage)
                    || !IsValidPageIndex(value))
                    return;

                // otherwise make the switch
                m_idxCurrentPage = value;
                // Clear only detaches the previous page from the panel; the page stays in Pages
                // with its state, so returning to it shows the same instance.
                m_panPage.Controls.Clear();
                m_panPage.Controls.Add(CurrentPage);
                CurrentPage.Dock = DockStyle.Fill;

                UpdatePageTitle();
            }
        }

        // the currently displayed wizard page
        protected StepWizardPage CurrentPage
        {
            // get the wizard page that is currently displayed
            get
            {
                if (-1 == CurrentPageIndex)
                    return null;
                return Pages[CurrentPageIndex];
            }
        }
        #endregion

        #region Public methods

        public int GetPageIndex(StepWizardPage p_page)
        {
            return Pages.IndexOf(p_page);
        }
        #endregion

        #region Protected methods

        // retrieve a wizard page in the wizard
        protected StepWizardPage GetPage(int p_idxPage)
        {
            if (!IsValidPageIndex(p_idxPage))
                return null;
            return Pages[p_idxPage];
        }

        // update (based on other properties of the wizard) the page title that is displayed in the banner above the currently displayed page
        protected void UpdatePageTitle()
        {
            // if there isn't currently displayed page in the
            // wizard then there is no page title as well
            if (CurrentPage == null)
            {
                Title = null;
                return;
            }

            // Example: the second of three pages without its own title shows "Step 2 of 3".
            m_lbPageTitle.Text = CurrentPage.Title != null
                // in case the currently displayed wizard page has set a title
                // then use that value
                ? CurrentPage.Title
                // otherwise display the page title in the 
                // default "Step Page_Index + 1 of Page_Count" form
                : string.Format(Properties.Resources.RESSTR_STEPWIZ_STEP_OF, (m_idxCurrentPage + 1).ToString(), PageCount);
        }
        #endregion

        #region Public and virtual overriden methods

        public virtual int AddPage(StepWizardPage p_page)
        {
            // it is the caller's responsibility to pass a valid parameter, otherwise perform a defensive parameter check
            if (p_page == null)
                return -1;

            // if the page in the parameter is already in the wizard
            // then do not perform any action and simply return its index
            int idxPage = GetPageIndex(p_page);
            // A page added twice keeps its first index and is not subscribed to the close events
            // again, so its OnCancel and OnClose run once.
            if (-1 != idxPage)
                return idxPage;

            // otherwise add the page to the wizard
            Pages.Add(p_page);

            // register event handlers for the page
            // we are going to call these event handlers when the wizard is closed
            m_cancelEvent += new StepWizardPageActionDelegate(p_page.OnCancel);
            // The page must already be in Pages when its Sheet is set below. That setter calls
            // AddPage again, which then returns the existing index instead of adding a duplicate.
            m_closeEvent += new StepWizardPageActionDelegate(p_page.OnClose);

            // assing the page sheet to the current sheet
            p_page.Sheet = this;

            // in case this is the first page added to the wizard
            if (1 == Pages.Count)
                // make it the one that is displayed on the wizard
                CurrentPageIndex = 0;

            // Runs for every added page because the default title includes PageCount: adding a
            // third page turns "Step 1 of 2" into "Step 1 of 3".
            UpdatePageTitle();

            // finally return the index of the page
            return Pages.Count - 1;
        }

        /// <summary>
        /// Returns true when the page is not, or no longer, in the wizard, and false for the
        /// current page, which is never removed. A null page counts as removed.
        /// </summary>
        public virtual bool RemovePage(StepWizardPage p_page)
        {
            // removing the page is the same as
            // removing a page that is not in the wizard

            // if the method is called from the Property_Null setter
            // of the page sheet then we must silently accept the
            // call in case the caller is not the current sheet
            if (p_page == null)
                return true;

            // if the page to remove is the page that is currently
            // displayed on the wizard
            if (p_page == CurrentPage)
                // then do not allow to remove such a page
                return false;

            // get the index of the page in the wizard
            int idxPage = GetPageIndex(p_page);
            // if the page is not in the wizard (does not belong here)
            if (-1 == idxPage)
                // we are done here (page not found => OK on remove page)
                return true;

            // if the page could not be removed from the wizard then
            // simply forbid the wizard page sheet change
            if (!Pages.Remove(p_page))
                return false;
            if (idxPage < m_idxCurrentPage)
                m_idxCurrentPage--;

            // otherwise we have to remove the event handlers from all the
            // instances of the StepWizardPageActionDelegate delegate, that
            // are associated with OnCancel and OnClose events
            // in order to enable the garbage collector to collect
            // the current page reference otherwise it will lead to a memory leak
            m_cancelEvent -= new StepWizardPageActionDelegate(p_page.OnCancel);
            // Removing a newly created delegate works because delegates compare equal when they
            // share target and method. Setting the page's Sheet to null below re-enters
            // RemovePage, but the page is already gone from Pages, so that inner call just returns
            // true.
            m_closeEvent -= new StepWizardPageActionDelegate(p_page.OnClose);

            // remove the page sheet from the current sheet
            p_page.Sheet = null;
            // Refreshes the page count in the default title after removal.
            UpdatePageTitle();

            return true;
        }
        #endregion

        #region Protected overriden methods

        // check whether the integral parameter is a valid wizard page index
        protected bool IsValidPageIndex(int p_index)
        {
            return 0 <= p_index && p_index < Pages.Count;
        }
        #endregion

        #region Public members of the interface implementation
        // set the wizard page navigation state which is going to be set on the buttons
        public virtual void SetNavigationState(ENavigationState p_navigationState)
        {
            // set back button state
            m_btnWizardBack.Enabled = (0 != ((int)p_navigationState & (int)ENavigationOption.E_NO_BACK));
            // set next button state
            m_btnWizardNext.Visible = (0 != ((int)p_navigationState & (int)ENavigationOption.E_NO_NEXT));
            // set finish button state
            m_btnWizardFinish.Visible = (0 != ((int)p_navigationState & (int)ENavigationOption.E_NO_FINISH));
        }
        #endregion

        #region Event handlers
        
        #region Wizard Next, Back, Cancel, Finish
        
        /// <summary>
        /// A move only happens for a valid index. On the last page the default next target equals
        /// PageCount, which is out of range, so nothing moves.
        /// </summary>
        protected virtual void OnBtnWizardNextClick(object sender, EventArgs e)
        {
            if (CurrentPage != null)
                OnPageChanging(CurrentPage.OnWizardNext());
        }

        protected virtual void OnBtnWizardBackClick(object sender, EventArgs e)
        {
            if (CurrentPage != null)
                OnPageChanging(CurrentPage.OnWizardBack());
        }

        /// <summary>
        /// The current page may refuse to leave, and then the target page may refuse to become
        /// active. The target's OnSetActive sets the buttons before the index changes. Returns true
        /// only when the switch happened.
        /// </summary>
        protected virtual bool OnPageChanging(int p_newPageIndex)
        {
            if (CurrentPage == null || !CurrentPage.OnKillActive())
                return false;
            
            StepWizardPage idxNewPage = GetPage(p_newPageIndex);
            if (idxNewPage == null || !idxNewPage.OnSetActive())
                return false;
            
            CurrentPageIndex = p_newPageIndex;

            return -1 != CurrentPageIndex;
        }
        
        /// <summary>
        /// The first page becomes current in AddPage, usually before the form is shown, so its
        /// OnSetActive runs here to set the buttons for the initial page.
        /// </summary>
        protected virtual void OnLoad(object sender, System.EventArgs e)
        {
            if (CurrentPage != null)
                CurrentPage.OnSetActive();
        }

        protected virtual void OnBtnCancelClick(object sender, System.EventArgs e)
        {
            // set the dialog result which the caller of this dialog might check
            DialogResult = DialogResult.Cancel;

            // close the dialog
            Close();
        }
        
        /// <summary>
        /// Finishing needs both OnKillActive and OnWizardFinish of the current page to return true.
        /// Either false keeps the dialog open.
        /// </summary>
        private void OnBtnWizardFinishClick(object sender, EventArgs e)
        {
            if (CurrentPage == null || !CurrentPage.OnKillActive() || !CurrentPage.OnWizardFinish())
                return;

            DialogResult = DialogResult.OK;
            Close();
        }
        
        #endregion
        
        #region Dialog Close
        
        /// <summary>
        /// Page OnCancel handlers run before OnClose handlers. A form shown with ShowDialog and
        /// closed from the title bar also ends with DialogResult.Cancel, so OnCancel runs then too.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult.Cancel == DialogResult)
            {
                // release the UI resources allocated when the wizard's controls were initialized
                // even when the user has canceled the Wizard

                // call event handlers for all instances of the StepWizardPageActionDelegate delegate
                // that are associated with the m_cancelEvent
                if (m_cancelEvent != null)
                    m_cancelEvent();
            }

            // call event handlers for all instances of the StepWizardPageActionDelegate delegate
            // that are associated with the m_closeEvent
            // in opposition to the m_cancelEvent will be raised even when the user
            // closes the Wizard with the Cancel button
            if (m_closeEvent != null)
                m_closeEvent();
        }
        
        #endregion
        
        #endregion

    }
}
