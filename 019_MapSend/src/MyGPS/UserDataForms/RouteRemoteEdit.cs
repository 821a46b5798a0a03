/*
 * Dialog that edits the name and comment of one route held in the remote unit data store: the
 * constructor fills the fields from the cached copy of that route, and Save validates the name,
 * writes the route through the device and tells UnitDataManager about the change. The dialog
 * closes after a save attempt whether it succeeded or not, so callers check IsSavedSuccessfully
 * afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using static MapSend.Communication.DeviceProtocol;
using MapSend.Utils;
using mgnUds;

namespace MapSend.MyGPS.UserDataForms
{
    public class RouteRemoteEdit : Office2007Form
    {
        private MapSend.MapSendContext mapsendContext;
        private uint routeID;
        private bool isSaved;

        private IContainer components;
        private ButtonX buttonCancel;
        private ButtonX buttonSave;
        private LabelX labelComment;
        private LabelX labelName;
        private TextBoxX richTextBoxComment;
        private TextBoxX textBoxName;

        public RouteRemoteEdit(uint id, MapSendContext mapsendContext)
        {
            this.mapsendContext = mapsendContext;
            this.routeID = id;
            InitializeComponent();
            // Reads the cached copy, not the device, so opening the dialog does no device traffic;
            // the id must already be a key of CachedRemoteUDSObjects.
            var data = mapsendContext.UnitDataManager.CachedRemoteUDSObjects[id].cachedData;
            textBoxName.Focus();
            textBoxName.Text = data.Name;
            if (data.Comment != null)
                richTextBoxComment.Text = data.Comment;
        }

        public bool IsSavedSuccessfully
        {
            get
            {
                return isSaved;
            }
        }

        private void PrintErrorMessage()
        {
            string format = "";
            format = String.Format(MapSend.Properties.Resources.stringUDSErrWrite, MapSend.Properties.Resources.stringUDSRoute);
            MessageBoxEx.Show(this, format, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Trimmed, so a name of only spaces counts as empty; on rejection the dialog stays
            // open with focus back in the name box.
            String name = textBoxName.Text.Trim();
            if (name.Length == 0)
            {
                string msg = String.Format(MapSend.Properties.Resources.stringEditEnterName, MapSend.Properties.Resources.stringUDSRoute);
                MessageBoxEx.Show(this, msg, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }
            mgnCUdsRoute obj = null;
            try
            {
                UnitDataManager dataManager = mapsendContext.UnitDataManager;
                obj = UDSAccess.GetRouteByID(dataManager.RemoteUds.RemoteUds, this.routeID);

                // Rejects a name already in use; this path disposes obj itself and returns before
                // the shared dispose below, leaving the dialog open.
                if (!dataManager.CanRenameObject(obj, name))
                {
                    string msg = String.Format(MapSend.Properties.Resources.stringEditAlreadyUsed, MapSend.Properties.Resources.stringCommonName);
                    MessageBoxEx.Show(this, msg, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxName.Focus();
                    obj.Dispose();
                    return;
                }

                obj.Comment.Value = richTextBoxComment.Text.Trim();
                obj.Name.Value = name;

                // Write goes first so the manager is told only after the device accepted the
                // change, and isSaved is set only when both steps finished.
                obj.Write();
                dataManager.ObjectWasUpdated(obj);
                isSaved = true;
            }
            catch (mgnUds.mgnUdsException)
            {
                PrintErrorMessage();
            }
            catch (DeviceException)
            {
                PrintErrorMessage();
            }
            // The empty catch also covers obj still being null when GetRouteByID threw.
            try { obj.Dispose(); } catch { }
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers Save through AcceptButton and Escape triggers Cancel; AcceptsReturn lets
        /// the comment box keep Enter for a line break when it is multiline.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RouteRemoteEdit));
            this.buttonCancel = new ButtonX();
            this.buttonSave = new ButtonX();
            this.labelComment = new LabelX();
            this.labelName = new LabelX();
            this.richTextBoxComment = new TextBoxX();
            this.textBoxName = new TextBoxX();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // labelComment
            // 
            resources.ApplyResources(this.labelComment, "labelComment");
            this.labelComment.Name = "labelComment";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // richTextBoxComment
            // 
            this.richTextBoxComment.AcceptsReturn = true;
            this.richTextBoxComment.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.richTextBoxComment, "richTextBoxComment");
            this.richTextBoxComment.Name = "richTextBoxComment";
            // 
            // textBoxName
            // 
            this.textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // RouteRemoteEdit
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.richTextBoxComment);
            this.Controls.Add(this.textBoxName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RouteRemoteEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
