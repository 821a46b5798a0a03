/*
 * Base for right-panel user controls; Deactivate is an empty hook that subclasses may override.
 */
using System.Windows.Forms;

namespace MapSend
{
    public class RightPanelControl : UserControl
    {
        public virtual void Deactivate()
        {
        }
    }
}
