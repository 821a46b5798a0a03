using System;

namespace VantagePointLite
{
    /// <summary>
    /// Outcome of a check for updates.
    /// </summary>
    public enum LookForUpdateResult
    {
        Available,
        NotAvailable,
        ServerFail,
        InternalError
    }

    /// <summary>
    /// What the user chose in UpdatesListForm.
    /// </summary>
    public enum UpdateListFormResult
    {
        Close,
        DontRemind,
        Install
    }

    public delegate void UpdateAvailableEventHandler(object sender, UpdateAvailableEventArgs e);
}
