namespace StepWizard
{
    public partial class StepWizardPage : System.Windows.Forms.UserControl
    {
        #region Constructors

        public StepWizardPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Protected data members
        protected string m_title;
        protected IStepWizardSheet m_sheet;
        #endregion

        #region Public properties

        public string Title
        {
            // get or set the value in the protected title member
            get { return m_title; }
            set { m_title = value; }
        }

        public virtual IStepWizardSheet Sheet
        {
            get { return m_sheet; }
            // Assigning a sheet re-enters that sheet's AddPage or RemovePage, which set Sheet back
            // on this page. The early return for an unchanged value and clearing m_sheet before
            // AddPage limit this to one nested call. If the old sheet refuses removal because this
            // is its current page, the page keeps the old sheet.
            set
            {
                // if there is no change do not do anything
                if (value == m_sheet)
                    return;

                // remove this page from the old sheet
                // when a NULL sheet is set as the owner of this page, the
                // m_sheet.RemovePage() might not be called as regular, because the call was invoked by the
                // StepWizardForm.RemovePage() which will refuse to remove the page when it is the current one
                // by passing this we can ensure the new sheet will be set
                if (m_sheet == null || m_sheet.RemovePage(this))
                {
                    // we have to remove the sheet but only if it we could also remove this
                    // page from the old sheet
                    m_sheet = null;

                    // assign this page to the new sheet, only if the
                    // new sheet is not NULL and has successfully added this page
                    if (value != null && -1 != value.AddPage(this))
                        m_sheet = value;
                }
            }
        }
        #endregion

        #region Virtual methods
        /// <summary>
        /// The only page gets finish alone, the first page gets next, the last gets back and
        /// finish, and the others get back and next.
        /// </summary>
        public virtual bool OnSetActive()
        {
            // this method returns true when the sheet is null,
            // however in such case it is the callers responsibility to handle such
            // a value correctly
            if (Sheet == null)
                return true;
            
            // get the index of the page
            int idxPage = Sheet.GetPageIndex(this);
            // determine whether the page is the first page
            bool bIsFirstPage = (0 == idxPage);
            // determine whether the page is the last page
            bool bIsLastPage = (Sheet.PageCount - 1 == idxPage);

            // pick the appropriate navigation state based on
            // whether its the first page or not and whether it is the last page or not
            if (bIsFirstPage && bIsLastPage != false)
                Sheet.SetNavigationState(ENavigationState.E_NS_FINISH);
            else if (bIsFirstPage && !bIsLastPage)
                Sheet.SetNavigationState(ENavigationState.E_NS_NEXT);
            else if (!bIsFirstPage && bIsLastPage != false)
                Sheet.SetNavigationState(ENavigationState.E_NS_BACKFINISH);
            else if (!bIsFirstPage && !bIsLastPage)
                Sheet.SetNavigationState(ENavigationState.E_NS_BACKNEXT);

            // by default we accept this page setting
            return true;
        }
        /// <summary>
        /// Return false to keep the wizard on this page, both for moves and for finishing.
        /// </summary>
        public virtual bool OnKillActive() 
        {
            // accept the new page change
            return true;
        }
        public virtual void OnCancel() {}
        public virtual void OnClose() {}
        /// <summary>
        /// Override to skip pages; any out-of-range index leaves the wizard on the current page.
        /// </summary>
        public virtual int OnWizardNext()
        {
            return Sheet == null
                ? -1
                : Sheet.CurrentPageIndex + 1;
        }

        public virtual int OnWizardBack()
        {
            return Sheet == null
                ? -1
                : Sheet.CurrentPageIndex - 1;
        }

        public virtual bool OnWizardFinish()
        {
            // by default accept the wizard finish event
            return true;
        }
        #endregion

	}
}
