namespace StepWizard
{
    #region Public enumerations

    /// <summary>
    /// Bit flags; each navigation state is the OR of the options it shows.
    /// </summary>
    public enum ENavigationOption
    {
        E_NO_BACK       = 0x00000001,
        E_NO_NEXT       = 0x00000002,
        E_NO_FINISH     = 0x00000004
    };

    /// <summary>
    /// Example: E_NS_BACKFINISH is 5, back (1) plus finish (4), so back is enabled, next hidden and
    /// finish shown.
    /// </summary>
    public enum ENavigationState
    {
        E_NS_NONE       = 0x00000000,
        E_NS_NEXT       = 0x00000002,
        E_NS_BACKNEXT   = 0x00000003,
        E_NS_BACKFINISH = 0x00000005,
        E_NS_FINISH     = 0x00000004
    };
    #endregion

    public interface IStepWizardSheet
    {
        // total number of pages in the wizard
        int PageCount { get; }
        // the index of the current page
        int CurrentPageIndex { get; }
        // get the index of the specified page
        int GetPageIndex(StepWizardPage p_page);
        // adds a page to the sheet
        int AddPage(StepWizardPage p_page);
        // remove a page from the sheet
        bool RemovePage(StepWizardPage p_page);
        // set the page navigation state
        void SetNavigationState(ENavigationState p_navigationState);
    }
}
