using System.Windows.Forms;

namespace MapEngine
{
    /// <summary>
    /// Holds no state, and its constructor does nothing.
    /// </summary>
    public class SkinLibHelper
    {
        public SkinLibHelper()
        {

        }
    }
}
