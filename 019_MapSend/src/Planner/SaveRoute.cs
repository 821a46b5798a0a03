/*
 * Modal dialog for naming and commenting a route and attaching media before the route is written.
 * The constructor fills the name field and copies the old route's media into a holder shown by a
 * MediaControl. Save validates the name, writes the route, saves the media only after that write
 * succeeds and records the outcome in IsWritten.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MapSend.Utils;

using MapSend.Multimedia;

using UserObjectsBase;

namespace MapSend.Planner
{
    public class SaveRoute : DevComponents.DotNetBar.Office2007Form
    {
        private MapSendContext mapsendContext;
        private MediaControl mediaControl;
        private RouteHolder2 route;
        private bool isWritten;
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX labelName;
        private DevComponents.DotNetBar.LabelX labelComment;
        private DevComponents.DotNetBar.ButtonX buttonXSave;
        private DevComponents.DotNetBar.ButtonX buttonXCancel;
        private System.Windows.Forms.Panel panelMedia;
        private DevComponents.DotNetBar.Controls.TextBoxX richTextBoxComment;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
        /// <summary>
        /// The name is chosen in this order: a non-empty newRouteName, then a generated default
        /// when duplicating or when the route has no name, then the route's current name.
        /// </summary>
        public SaveRoute(MapSendContext context, RouteHolder2 route, bool duplicate, string title, string newRouteName, UserObjectsBase.Route oldRoute)
        {
            InitializeComponent();
            Text = title;
            mapsendContext = context;
            this.route = route;
            MultimediaHolder mmHolder = new MultimediaHolder(mapsendContext.UserObjectsManager, false, route.Route);
            // Media of oldRoute are added to the new holder by path and type, so a saved copy
            // starts with the same attachments.
            if (oldRoute != null)
            {
                foreach (UserObjectsBase.Media m in oldRoute.MediaList)
                {
                    mmHolder.AddMultimedia(m.path, m.type);
                }
            }
            mediaControl = new MediaControl(mmHolder, mapsendContext, false);
            mediaControl.Dock = DockStyle.Fill;
            panelMedia.Controls.Add(mediaControl);
            if (newRouteName != null && newRouteName != "")
            {
                textBoxName.Text = newRouteName;
            }
            else if (duplicate || route.Route.Name == "")
            {
                // Если "Сохранить как", то предлагаем не старое название, а новое,
                // то же если у маршрута нет имени.
                textBoxName.Text = MapSend.Utils.UDSAccess.GetDefaultRouteName(context.UserObjectsManager, null);
            }
            else
            {
                textBoxName.Text = route.Route.Name;
            }
            richTextBoxComment.Text = route.Route.Comment;
        }
        /// <summary>
        /// False after Cancel, after a failed write, or when the window is closed without saving,
        /// so callers can tell whether anything was stored.
        /// </summary>
        public bool IsWritten
        {
            get
            {
                return isWritten;
            }
        }
        private void Save()
        {
            string routeName = textBoxName.Text.Trim();
            if (routeName.Length == 0)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(
                    this, string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringUDSRoute),
                    Properties.Resources.StringError, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }
            // A route with the same name is accepted only when it is this route itself. Re-saving
            // route 5 under its own name passes, while giving it route 7's name is refused and the
            // dialog stays open.
            UserObjectsBase.Route oldRoute = MapSend.Utils.UDSAccess.GetRouteByName(mapsendContext.UserObjectsManager, routeName);
            if (oldRoute != null && oldRoute.ID != route.Route.ID)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(this,
                    string.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName),
                    Properties.Resources.StringError, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }
            route.Route.Name = routeName;
            route.Route.Comment = richTextBoxComment.Text.Trim();
            // Media are saved only after the route write succeeds. On failure the dialog still
            // closes, with IsWritten false.
            if (!route.Write())
            {
                isWritten = false;
            }
            else
            {
                mediaControl.Save();
                isWritten = true;
            }
            this.Close();
        }
        private void buttonXSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void buttonXCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SaveRoute));
            labelName = new DevComponents.DotNetBar.LabelX();
            labelComment = new DevComponents.DotNetBar.LabelX();
            buttonXSave = new DevComponents.DotNetBar.ButtonX();
            buttonXCancel = new DevComponents.DotNetBar.ButtonX();
            panelMedia = new Panel();
            richTextBoxComment = new DevComponents.DotNetBar.Controls.TextBoxX();
            textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(labelName, "labelName");
            labelName.Name = "labelName";
            // 
            // labelComment
            // 
            resources.ApplyResources(labelComment, "labelComment");
            labelComment.Name = "labelComment";
            // 
            // buttonXSave
            // 
            buttonXSave.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(buttonXSave, "buttonXSave");
            buttonXSave.Name = "buttonXSave";
            buttonXSave.Click += new EventHandler(buttonXSave_Click);
            // 
            // buttonXCancel
            // 
            buttonXCancel.AccessibleRole = AccessibleRole.PushButton;
            buttonXCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonXCancel, "buttonXCancel");
            buttonXCancel.Name = "buttonXCancel";
            buttonXCancel.Click += new EventHandler(buttonXCancel_Click);
            // 
            // panelMedia
            // 
            resources.ApplyResources(panelMedia, "panelMedia");
            panelMedia.Name = "panelMedia";
            // 
            // richTextBoxComment
            // 
            richTextBoxComment.AcceptsReturn = true;
            richTextBoxComment.Border.Class = "TextBoxBorder";
            resources.ApplyResources(richTextBoxComment, "richTextBoxComment");
            richTextBoxComment.Name = "richTextBoxComment";
            // 
            // textBoxName
            // 
            textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(textBoxName, "textBoxName");
            textBoxName.Name = "textBoxName";
            // 
            // SaveRoute
            // 
            AcceptButton = buttonXSave;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonXCancel;
            Controls.Add(textBoxName);
            Controls.Add(richTextBoxComment);
            Controls.Add(panelMedia);
            Controls.Add(buttonXCancel);
            Controls.Add(buttonXSave);
            Controls.Add(labelComment);
            Controls.Add(labelName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SaveRoute";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
