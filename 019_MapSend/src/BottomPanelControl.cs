using System.Windows.Forms;

namespace MapSend
{
    /// <summary>
    /// Base class for bottom-panel controls.
    /// </summary>
    public class BottomPanelControl : UserControl
    {
        /// <summary>
        /// Empty by default so panels with no state to release need not override; called when the
        /// panel is hidden.
        /// </summary>
        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// Initialization after the first time the panel is shown.
        /// Sub-classes should override with their own implementation.
        /// </summary>
        public virtual void FirstShown()
        {
        }
    }
}
