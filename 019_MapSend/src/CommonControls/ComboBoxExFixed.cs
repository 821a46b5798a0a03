using DevComponents.DotNetBar.Controls;

namespace MapSend.CommonControls
{
    /// <summary>
    /// The combo box of the program's forms and panels: the control suite's ComboBoxEx, under the
    /// program's own name so that every form uses the same combo box.
    /// </summary>
    public class ComboBoxExFixed : ComboBoxEx
    {
    }
}
