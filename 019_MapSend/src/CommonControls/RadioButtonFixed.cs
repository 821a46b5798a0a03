/*
 * Keeps a checked box from being unchecked with the Space key. OnPreviewKeyDown marks a Space
 * press on a box that is already checked, and OnCheckedChanging cancels the next state change and
 * clears the mark.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace MapSend.CommonControls
{
    public class RadioButtonFixed : CheckBoxX
    {
        /// <summary>
        /// Set only by a Space press on a checked box, and cleared by the next CheckedChanging,
        /// which it cancels.
        /// </summary>
        private bool doNotChangeState;

        #region Constructor


        public RadioButtonFixed()
        {
            PreviewKeyDown += OnPreviewKeyDown;
            CheckedChanging += OnCheckedChanging;
        }

        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Space && Checked)
            {
                doNotChangeState = true;
            }
        }

        private void OnCheckedChanging(object sender, CheckBoxXChangeEventArgs e)
        {
            if (doNotChangeState)
            {
                e.Cancel = true;
                doNotChangeState = false;
            }
        }
        #endregion
    }
}
