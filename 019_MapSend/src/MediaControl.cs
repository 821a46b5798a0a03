/*
 * Shows the media files of a MultimediaHolder as picture buttons in an item panel and lets the
 * user attach or remove them. The constructor fills the panel from the holder, then starts a
 * MediaItemsChecker that works on the same item collection and triggers a relayout when it reports
 * removals. Add and remove go through the holder first and then update the panel. SetButtonsState
 * keeps the remove button in step with the selection after each change. Save writes out the
 * holder, and disposal stops the checker.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using MapSend.Multimedia;
using MapSend.Utils;
using DevComponents.DotNetBar;
using MapSend.Properties;

namespace MapSend
{
    public class MediaControl : UserControl
    {
        #region Components

        private System.ComponentModel.IContainer components;
        private ButtonX buttonAdd;
        private ButtonX buttonRemove;
        private System.Windows.Forms.Panel panelType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private ItemPanel itemPanel1;
        private LabelX labelMedia;

        #endregion

        /// <summary>
        /// Source of the media list; all adds, deletes and Save go through it, and the panel only
        /// mirrors it.
        /// </summary>
        MultimediaHolder multimediaHolder;
        MapSendContext mapsendContext;
        MediaItemsChecker existanceChecker;
        /// <summary>
        /// When true, both add and remove stay disabled: add in the constructor, remove in
        /// SetButtonsState.
        /// </summary>
        bool readOnly = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaControl));
            this.buttonAdd = new DevComponents.DotNetBar.ButtonX();
            this.buttonRemove = new DevComponents.DotNetBar.ButtonX();
            this.panelType = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelMedia = new DevComponents.DotNetBar.LabelX();
            this.panelType.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            this.buttonAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panelType
            // 
            this.panelType.Controls.Add(this.buttonRemove);
            this.panelType.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.panelType, "panelType");
            this.panelType.Name = "panelType";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.itemPanel1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // itemPanel1
            // 
            resources.ApplyResources(this.itemPanel1, "itemPanel1");
            this.itemPanel1.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.itemPanel1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.itemPanel1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel1.BackgroundStyle.PaddingRight = 1;
            this.itemPanel1.BackgroundStyle.PaddingTop = 1;
            this.itemPanel1.ItemSpacing = 10;
            this.itemPanel1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.itemPanel1.MultiLine = true;
            this.itemPanel1.Name = "itemPanel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelMedia);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // labelMedia
            // 
            resources.ApplyResources(this.labelMedia, "labelMedia");
            this.labelMedia.Name = "labelMedia";
            // 
            // MediaControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelType);
            this.Name = "MediaControl";
            this.panelType.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public MediaControl(MultimediaHolder media, MapSendContext mapsendContext, bool readOnly)
        {
            multimediaHolder = media;
            this.mapsendContext = mapsendContext;
            this.readOnly = readOnly;
            this.Disposed += new EventHandler(MediaControl_Disposed);
            InitializeComponent();
            // Created after InitializeComponent because it takes itemPanel1.Items, which does not
            // exist before that call; the checker and the panel share this one collection.
            this.existanceChecker = new MediaItemsChecker(itemPanel1.Items);
            existanceChecker.SomeItemsWereRemoved += new ItemsRemovedEventHandler(existanceChecker_SomeItemsWereRemoved);
            // The panel is filled before StartChecking, so the checker begins on the populated
            // list.
            SetMediaData();

            // Set buttons state
            this.buttonAdd.Enabled = !readOnly;

            existanceChecker.StartChecking();
        }

        /// <summary>
        /// Persists only the holder; the panel keeps no state of its own that needs saving.
        /// </summary>
        public void Save()
        {
            multimediaHolder.Save();
        }

        /// <summary>
        /// Rebuilds the panel from scratch. Items marked deleted, or whose file is missing on disk,
        /// are skipped, and a file whose button cannot be built is dropped silently. Afterwards the
        /// first button is checked, so after any rebuild the selection is the first listed item, or
        /// none when the list is empty.
        /// </summary>
        private void SetMediaData()
        {
            this.itemPanel1.Items.Clear();
            
            foreach (MultimediaHolder.MultimediaItem item in multimediaHolder.Multimedia)
            {
                if (item.isDeleted || !File.Exists(item.name))
                    continue;

                try
                {
                    PictureButton3 button = new PictureButton3(item.name, false, mapsendContext.UserObjectsManager);
                    itemPanel1.Items.Add(button);
                }
                catch
                { }

            }

            this.Refresh();

            PictureButton3 firstButton = GetFirstItem();
            if(firstButton != null)
                firstButton.Checked = true;

            SetButtonsState();
        }

        /// <summary>
        /// Returns the first PictureButton3 in the panel, skipping other item types; null when
        /// there is none.
        /// </summary>
        private PictureButton3 GetFirstItem()
        {
            foreach (DevComponents.DotNetBar.BaseItem aItem in itemPanel1.Items)
            {
                PictureButton3 item = aItem as PictureButton3;
                if (item != null)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Returns the first checked PictureButton3, or null; the remove button's state depends on
        /// this.
        /// </summary>
        private PictureButton3 GetCheckedItem()
        {
            foreach (DevComponents.DotNetBar.BaseItem aItem in itemPanel1.Items)
            {
                PictureButton3 item = aItem as PictureButton3;
                if (item != null && item.Checked)
                    return item;
            }
            return null;
        }

        private void SetButtonsState()
        {
            this.buttonRemove.Enabled = !readOnly && GetCheckedItem() != null;
        }

        private void UncheckAllButtons()
        {
            foreach (DevComponents.DotNetBar.BaseItem aItem in itemPanel1.Items)
            {
                PictureButton3 item = aItem as PictureButton3;
                if (item != null && item.Checked)
                    item.Checked = false;
            }
        }

        /// <summary>
        /// Opens the attach dialog modally; a null or empty MediaToAttach means nothing to do. Each
        /// file's MIME type comes from its extension, and a button is added only when the holder
        /// accepts the file as new, so duplicates are ignored.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            AttachMediaForm form = new AttachMediaForm(mapsendContext);
            form.ShowDialog(this);

            if (form.MediaToAttach != null)
                if (form.MediaToAttach.Count > 0)
                {
                    this.UncheckAllButtons();

                    foreach (string fileName in form.MediaToAttach)
                    {
                        String mimeType = MediaUtils.GetMimeType(Path.GetExtension(fileName));
                        if (multimediaHolder.AddMultimediaIfNotExist(fileName, mimeType))
                        {
                            PictureButton3 button = new PictureButton3(fileName, false, mapsendContext.UserObjectsManager);
                            button.Checked = true;
                            itemPanel1.Items.Add(button);
                        }
                    }
                    // The panel is then rebuilt from the holder, which replaces the buttons just
                    // added and leaves the first listed item checked rather than the new ones.
                    SetMediaData();
                    this.Refresh();
                    SetButtonsState();
                }
        }


        /// <summary>
        /// Removes the first checked button whose deletion the holder accepts, then checks a
        /// neighbour. firstotherbtn tracks the last button passed before it. With A, B, C and B
        /// checked, B is removed and A becomes checked. With A checked, firstotherbtn stays null
        /// and GetFirstItem picks B. When nothing is removed, the loop runs to the end and the last
        /// button gets checked.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            PictureButton3 firstotherbtn = null;
            // Find checked button
            for(int i = 0;i < itemPanel1.Items.Count;i ++)
            {
                PictureButton3 button = itemPanel1.Items[i] as PictureButton3;

                if(button != null)
                {
                    if(button.Checked && multimediaHolder.DeleteMultimedia(button.MediaName, false))
                    {
                        // Remove from the items
                        itemPanel1.Items.Remove(button);
                        itemPanel1.RecalcLayout();
                        this.Refresh();
                        break;
                    }
                    firstotherbtn = button;
                }
            }

            if(firstotherbtn == null)
                firstotherbtn = GetFirstItem();

            if(firstotherbtn != null)
                firstotherbtn.Checked = true;
            SetButtonsState();
        }


        /// <summary>
        /// Stops the checker before disposing it, since the checker lives exactly as long as this
        /// control.
        /// </summary>
        private void MediaControl_Disposed(object sender, EventArgs e)
        {
            this.existanceChecker.StopChecking();
            this.existanceChecker.Dispose();
        }

        /// <summary>
        /// When the checker reports removed items, the panel recalculates its layout and repaints
        /// so the remaining buttons close up.
        /// </summary>
        private void existanceChecker_SomeItemsWereRemoved(object sender, EventArgs e)
        {
            this.itemPanel1.RecalcLayout();
            this.Refresh();
        }
    }

}
