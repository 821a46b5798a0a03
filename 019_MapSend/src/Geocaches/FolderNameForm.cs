/*
 * Asks for a new folder name under a given tree node, proposing a default that no existing child
 * uses. The constructor records the lowercased text of every child node, and the OK handler checks
 * the trimmed, edited name against that list. The handler sets canClose, which FormClosing reads
 * to cancel an OK close that failed the check. Callers read FolderName once the dialog has closed
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MapSend.Geocaches
{
    public partial class FolderNameForm : DevComponents.DotNetBar.Office2007Form
    {
        private string folderName;
        /// <summary>
        /// Becomes true only when the OK check passes or Cancel is clicked.
        /// </summary>
        private bool canClose = false;
        /// <summary>
        /// Stored lowercased, so every name comparison ignores case.
        /// </summary>
        private List<string> existingFolders = new List<string>();

        public FolderNameForm(TreeNode parent)
        {
            InitializeComponent();         


            foreach (TreeNode node in parent.Nodes)
            {
                existingFolders.Add(node.Text.ToLower());
            }

           
            string foldName = Properties.Resources.stringNewFolder;
            // If the resource name X and "X 1" are taken, i=1 moves to "X 1", i=2 moves to "X 2",
            // and i=3 finds "X 2" free and breaks; a candidate made on the last pass is used
            // without a check.
            for (int i = 1; i < 10000; i++)
            {
                if (!existingFolders.Contains(foldName.ToLower())) break;
                foldName = Properties.Resources.stringNewFolder + " " + i.ToString();            
            }

            textBoxFolderName.Text = foldName;

        }

      
        public string FolderName
        {
            get 
            {
                return folderName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A backslash becomes an underscore, so "a\b" is stored and checked as "a_b".
            folderName = textBoxFolderName.Text.Trim().Replace('\\', '_');

            // Whitespace-only input leaves the dialog open without a message.
            if (folderName.Length == 0)
            {
                canClose = false;
                return;
            }

            if (existingFolders.Contains(folderName.ToLower()))
            {
                MessageBoxEx.Show(MapSend.MainFrame2007.Instance, String.Format(
                    Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName),
                    Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                canClose = false;
                return;
            }

            canClose = true;
            // Mono asks FormClosing as soon as the button sets the dialog's result, before this
            // handler runs; set again, the result closes the dialog now that the name is checked.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            canClose = true;
        }

        private void FolderNameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
          // Only OK closes are blocked, so Cancel and the close box still close the dialog.
          if (this.DialogResult == DialogResult.OK && !canClose)
          e.Cancel = true;
        }

        private void textBoxFolderName_TextChanged(object sender, EventArgs e)
        {
            // Keeps OK disabled while the text is blank after trimming.
            buttonOK.Enabled = (textBoxFolderName.Text.Trim().Length > 0);
        }
    }
}
