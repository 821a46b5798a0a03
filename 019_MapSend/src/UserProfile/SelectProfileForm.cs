/*
 * A modal profile picker. SetData fills the combo box from the UserProfilesList in list order, so
 * a combo index is also a profile index, and it preselects the list's stored selection. OK writes
 * the chosen index and the auto-login flag back to the list, makes that profile current, offers to
 * copy old user data, then closes. OnClosing turns the isOK flag into DialogResult OK or Cancel,
 * so any other way of closing yields Cancel. New opens CreateProfileForm and rebuilds the combo
 * when it returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using MapSend.CommonControls;
using MapSend.Utils;
using MapSend.Properties;

namespace MapSend.UserProfile
{
    /// <summary>
    /// Summary description for SelectProfileForm.
    /// </summary>
    public class SelectProfileForm : DevComponents.DotNetBar.Office2007Form
    {
        private UserProfilesList profiles;
        /// <summary>
        /// Set only by a completed OK click; OnClosing reads it to choose the dialog result.
        /// </summary>
        private bool isOK = false;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX buttonNew;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxDefault;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxProfile;

        #region Constructor

        public SelectProfileForm(UserProfilesList profiles)
        {
            this.profiles = profiles;

            InitializeComponent();
            SetData();
        }

        #endregion Constructor

        private void SetData()
        {
            // Clearing first lets SetData run again after a profile is created without duplicating
            // entries.
            this.comboBoxProfile.Items.Clear();

            DevComponents.Editors.ComboItem item;
            foreach (UserProfile profile in this.profiles.Items)
            {
                item = new DevComponents.Editors.ComboItem();
                item.Text = profile.displayName;
                this.comboBoxProfile.Items.Add(item);
            }

            // A stored index outside the item range, for example -1 or an index into an empty
            // list, leaves nothing selected, so OK stays disabled until the user picks an entry.
            if (this.profiles.SelectedIndex >= 0 && this.profiles.SelectedIndex < this.comboBoxProfile.Items.Count)
            {
                this.comboBoxProfile.SelectedIndex = this.profiles.SelectedIndex;
            }
            else
            {
                this.buttonOK.Enabled = false;
            }
        }

        #region Events

        private void buttonNew_Click(object sender, EventArgs e)
        {
            CreateProfileForm frm = new CreateProfileForm(this.profiles);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // Only a successful creation reloads the list; a cancelled creation leaves the
                // combo untouched.
                SetData();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no selection the click does nothing and the form stays open.
            if (this.comboBoxProfile.SelectedIndex >= 0)
            {
                profiles.SelectedIndex = this.comboBoxProfile.SelectedIndex;
                profiles.AutoLogin = this.checkBoxDefault.Checked;
                // The current profile is set before the old-data check, which may depend on it;
                // declining the copy still completes the login.
                CurrentProfile.Profile = profiles.SelectedProfile;

                // 检查是否可以从原数据目录copy数据
                if (UserProfileCopy.CanUseOldUserData())
                {
                    DialogResult dr = DevComponents.DotNetBar.MessageBoxEx.Show(this, Resources.stringUserProfileUseOldDataPrompt, Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        UserProfileCopy.CopyOldUserData();
                    }
                }
                this.isOK = true;
                this.Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.isOK)
            {
                // Setting DialogResult here covers closing by the title bar or by Close, not only
                // by the OK button.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
            base.OnClosing(e);
        }

        private void comboBoxProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps OK usable only while an entry is selected, matching the check in
            // buttonOK_Click.
            this.buttonOK.Enabled = this.comboBoxProfile.SelectedIndex >= 0;
        }

        #endregion Events

        #region Dispose & InitializeComponent

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectProfileForm));
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.comboBoxProfile = new MapSend.CommonControls.ComboBoxExFixed();
            this.buttonNew = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.checkBoxDefault = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.SuspendLayout();
            // labelX1
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // comboBoxProfile
            this.comboBoxProfile.DisplayMember = "Text";
            this.comboBoxProfile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProfile.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxProfile, "comboBoxProfile");
            this.comboBoxProfile.Name = "comboBoxProfile";
            this.comboBoxProfile.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfile_SelectedIndexChanged);
            // buttonNew
            this.buttonNew.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // buttonOK
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // checkBoxDefault
            resources.ApplyResources(this.checkBoxDefault, "checkBoxDefault");
            this.checkBoxDefault.Name = "checkBoxDefault";
            // SelectProfileForm
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxDefault);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.comboBoxProfile);
            this.Controls.Add(this.labelX1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectProfileForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Dispose & InitializeComponent

    }
}
