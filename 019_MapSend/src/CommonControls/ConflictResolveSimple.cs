/*
 * A dialog that resolves a name conflict for one user object: ResolveConflict wraps the object in
 * a UserObjectHolder, SetData fills in the prompt and a proposed default name for its type, and
 * the dialog is then shown modally over the main frame. The button handlers store a ResolveResult
 * and close the form, and that value is what ResolveConflict returns. For geocaches SetData
 * assigns a new cache ID itself and reports Rename without waiting for input. The conflict source
 * only changes the window title.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using UserObjectsBase;
using MapEngine;
using MapSend.CommonControls;
using MapSend.Utils;
using mgnUds;
using System.Drawing;
using MapSend.Properties;

namespace MapSend.CommonControls
{
    /// <summary>
    /// 冲突解决窗口（简易版）
    /// </summary>
    public class ConflictResolveSimple : DevComponents.DotNetBar.Office2007Form
    {
        #region enums

        /// <summary>
        /// Outcome returned to the caller; Cancel is also the value whenever no button sets
        /// anything else.
        /// </summary>
        public enum ResolveResult
        {
            Rename,
            Skip,
            SkipAll,
            Cancel
        }

        /// <summary>
        /// Where the conflict arose; SyncToLocal and SyncToRemote each append a suffix to the
        /// title, while LocalData leaves it unchanged.
        /// </summary>
        public enum ConflictSource
        {
            LocalData,      // 由本地数据库添加对象引起
            SyncToRemote,   // 由同步到远端数据库引起
            SyncToLocal     // 从远端同步到本地引起
        }

        #endregion

        #region Private members

        private UserObjectsManager userObjectsManager;
        private mgnUdsContext udsContext;
        /// <summary>
        /// Wrapper around the object being resolved; it is set per ResolveConflict call and
        /// disposed when the dialog returns, so SetData may only run in between.
        /// </summary>
        private UserObjectHolder holder;
        private ResolveResult result = ResolveResult.Cancel;

        private string objectTypeName = Resources.stringUDSWaypoint;
        private string objectKeyFieldName = Resources.stringCommonName;
        private string objectName = "";
        private ConflictSource conflictSource;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.LabelX labelDescription;
        private DevComponents.DotNetBar.LabelX labelName;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonSkip;
        private DevComponents.DotNetBar.ButtonX buttonSkipAll;

        #endregion private members

        #region Constructor & Dispose

        public ConflictResolveSimple(UserObjectsManager userObjectsManager, mgnUdsContext context,
           ConflictSource source)
        {
            this.userObjectsManager = userObjectsManager;
            this.udsContext = context;
            this.conflictSource = source;

            InitializeComponent();

            // This runs after InitializeComponent so the suffix is added to the title loaded from
            // resources rather than being overwritten.
            if (this.conflictSource == ConflictSource.SyncToLocal)
            {
                this.Text += " " + Resources.stringConflictResolveLocalDB;
            }
            else if (this.conflictSource == ConflictSource.SyncToRemote)
            {
                this.Text += " " + Resources.stringConflictResolveRemoteDB;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// 解决冲突
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>返回解决结果</returns>
        public ResolveResult ResolveConflict(mgnUdsObjectBaseRoot obj)
        {
            // Reset first so a dialog instance used for several objects never returns the answer
            // given for the previous one.
            this.result = ResolveResult.Cancel;

            this.holder = new UserObjectHolder(obj);
            SetData();
            // ShowDialog is skipped once the form is disposed; SetData calls Close for geocaches
            // and for unknown types, and in those cases the result stays as SetData left it
            // (Rename or Cancel).
            if (!this.IsDisposed)
            {
                ShowDialog(MainFrame2007.Instance);
            }
            this.holder.Dispose();

            return this.result;
        }

        #endregion

        #region Private Methods

        private void SetData()
        {
            string format = Resources.stringConflictResolveFormat;

            // These fields supply the three arguments of the description text, in the order type
            // name, object name, key field name.
            objectTypeName = UDSAccess.GetUITypeName(holder.Type);
            objectName = holder.Name;
            objectKeyFieldName = Resources.stringCommonName;

            switch (holder.Type)
            {
                case UserDataType.Waypoint:
                    if (conflictSource == ConflictSource.SyncToRemote)
                    {
                        this.textBoxName.Text = UDSAccess.GetDefaultWPTName(userObjectsManager, objectName);
                    }
                    else
                    {
                        this.textBoxName.Text = UDSAccess.GetDefaultWPTName(userObjectsManager, objectName);
                    }
                    break;
                // No name is asked for: the object gets a fresh cache ID and the conflict counts
                // as renamed.
                case UserDataType.Geocache:
                    this.holder.Geocache.CacheID = UDSAccess.GetDefaultGeocacheIDInt(userObjectsManager);
                    result = ConflictResolveSimple.ResolveResult.Rename;
                    this.Close();
                    break;
                case UserDataType.Route:
                    this.textBoxName.Text = UDSAccess.GetDefaultRouteName(userObjectsManager, objectName);
                    break;
                case UserDataType.Track:
                    this.textBoxName.Text = UDSAccess.GetDefaultTrackName(userObjectsManager, objectName);
                    break;
                // Unhandled types close the dialog with result still Cancel.
                default:
                    this.Close();
                    break;
            }

            this.labelDescription.Text = string.Format(format, objectTypeName, objectName, objectKeyFieldName);
            // Selecting the proposed name lets the user replace it by just typing.
            this.textBoxName.SelectAll();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConflictResolveSimple));
            this.labelDescription = new DevComponents.DotNetBar.LabelX();
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonSkip = new DevComponents.DotNetBar.ButtonX();
            this.buttonSkipAll = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // labelDescription
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelDescription.UseMnemonic = false;
            this.labelDescription.WordWrap = true;
            // labelName
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // textBoxName
            this.textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // buttonOK
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // buttonCancel
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // buttonSkip
            this.buttonSkip.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonSkip, "buttonSkip");
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            // buttonSkipAll
            this.buttonSkipAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonSkipAll, "buttonSkipAll");
            this.buttonSkipAll.Name = "buttonSkipAll";
            this.buttonSkipAll.Click += new System.EventHandler(this.buttonSkipAll_Click);
            // ConflictResolveSimple
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonSkipAll);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConflictResolveSimple";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion Private Methods

        #region Events

        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // This button is also the form's CancelButton, so Escape reaches this handler and
            // yields Cancel.
            result = ResolveResult.Cancel;
            this.Close();
        }

        private void buttonSkip_Click(object sender, EventArgs e)
        {
            result = ResolveResult.Skip;
            this.Close();
        }

        /// <summary>
        /// SkipAll is only reported here; skipping later conflicts is up to the caller.
        /// </summary>
        private void buttonSkipAll_Click(object sender, EventArgs e)
        {
            result = ResolveResult.SkipAll;
            this.Close();
        }
        #endregion
    }
}
