/*
 * Lists the available updates as checkable items, all checked at first, and records which ones the
 * user picked and which button closed the form. The constructor adds one item per product present
 * in the UpdateAvailableInfo, storing each ProductVersionInfo in the item's Tag; the button
 * handlers read those tags back, set result and close. Callers read WhatToDo and ProductsToInstall
 * after the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace VantagePointLite

{
    /// <summary>
    /// Shows list of software updates and allows user to choose which of them to install.
    /// </summary>
    public class UpdatesListForm : Form
    {
        private System.ComponentModel.IContainer components;


        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView listViewUpdates;
        private System.Windows.Forms.ColumnHeader columnHeader1;
      
        private System.Windows.Forms.RichTextBox richTextBoxDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonDontRemind;
        private System.Windows.Forms.Button buttonInstall;
        /// <summary>
        /// Releases all resources used by this Form.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, that is when called from Dispose
            // rather than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults to Close, so closing by the title bar or by Escape also reports Close.
        /// </summary>
        private UpdateListFormResult result = UpdateListFormResult.Close;

        /// <summary>
        /// Displays a form which allows user to choose which updates to apply
        /// and then after closing the form
        /// returns result of user action (see "WhatToDo" property).
        /// </summary>
        /// <param name="updateInfo"></param>
        public UpdatesListForm(UpdateAvailableInfo updateInfo)
        {
            // Items are added after InitializeComponent because they look up the list's groups by
            // name, and those groups are created there from resources.
            InitializeComponent();
            Icon = Properties.Resources.VantagePoint;
            if (updateInfo.firmware != null)
            {
                ListViewItem item = new ListViewItem(updateInfo.firmware.name + " v." + updateInfo.firmware.version,
                    listViewUpdates.Groups["listViewGroupFirmware"]);
                item.Tag = updateInfo.firmware;
                item.Checked = true;
                listViewUpdates.Items.Add(item);
            }
            if (updateInfo.VantagePoint != null)
            {
                ListViewItem item = new ListViewItem(updateInfo.VantagePoint.name + " v." + updateInfo.VantagePoint.version,
                    listViewUpdates.Groups["listViewGroupVP"]);
                item.Tag = updateInfo.VantagePoint;
                item.Checked = true;
                listViewUpdates.Items.Add(item);
            }
            if (updateInfo.VPLite != null)
            {
                ListViewItem item = new ListViewItem(updateInfo.VPLite.name + " v." + updateInfo.VPLite.version,
                    listViewUpdates.Groups["listViewGroupLite"]);
                item.Tag = updateInfo.VPLite;
                item.Checked = true;
                listViewUpdates.Items.Add(item);
            }
            // Every map gets its own item in the maps group.
            if (updateInfo.maps != null)
            {
                ListViewItem item;
                foreach(ProductVersionInfo map in updateInfo.maps)
                {
                    item = new ListViewItem(map.name + " v."+map.version,
                    listViewUpdates.Groups["listViewGroupMaps"]);
                    item.Tag = map;
                    item.Checked = true;
                    listViewUpdates.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// What user has chosen to do. One of three options:
        /// close form without installation, 
        /// install products chosen,
        /// disable update checking for this version of the product.
        /// </summary>
        public UpdateListFormResult WhatToDo
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// Updates that user have chosen to install. 
        /// This is null if user has no chosen to Install updates.
        /// </summary>
        public UpdateAvailableInfo ProductsToInstall
        {
            get
            {
                // Null until Install is clicked with at least one checked item, and reset to null
                // when none is.
                return chosenItems;
            }

        }

        private UpdateAvailableInfo chosenItems;
        #region events
        void buttonClose_Click(object sender, EventArgs e)
        {
            result = UpdateListFormResult.Close;
            Close();

        }

        void buttonDontRemind_Click(object sender, EventArgs e)
        {
            result = UpdateListFormResult.DontRemind;
            Close();
        }

        void buttonInstall_Click(object sender, EventArgs e)
        {
            // Each slot stays null when its product is unchecked; maps stays null rather than
            // empty when no map is checked.
            ProductVersionInfo firmware = null;
            ProductVersionInfo vantage = null;
            ProductVersionInfo lite = null;
            List<ProductVersionInfo> maps = null;
            foreach (ListViewItem item in listViewUpdates.Items)
            {
                if (item.Checked)
                {
                    ProductVersionInfo pInfo = item.Tag as ProductVersionInfo;
                    // Items whose Tag is not a ProductVersionInfo are skipped.
                    if (pInfo != null)
                    {
                        switch (pInfo.type)
                        {
                            case ProductType.Firmware:
                                firmware = pInfo;
                                break;
                            case ProductType.VantagePoint:
                                vantage = pInfo;
                                break;
                            case ProductType.VantagePointLite:
                                lite = pInfo;
                                break;
                            case ProductType.Map:
                                if (maps == null)
                                {
                                    maps = new List<ProductVersionInfo>();
                                }
                                maps.Add(pInfo);
                                break;
                        }
                    }
                }
            }
            // An Install click with nothing checked is treated as Close.
            if (firmware != null || vantage != null || lite != null || maps != null)
            {
                chosenItems = new UpdateAvailableInfo(firmware, vantage, lite, maps);
                result = UpdateListFormResult.Install;
            }
            else
            {
                chosenItems = null;
                result = UpdateListFormResult.Close;
            }
            Close();
        }

        void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            richTextBoxDescription.Clear();
            // MultiSelect is off, so the first selected item is the only one.
            if (listViewUpdates.SelectedItems.Count > 0)
            {

                ListViewItem item = listViewUpdates.SelectedItems[0];
                ProductVersionInfo pInfo = item.Tag as ProductVersionInfo;
                if (pInfo == null) return;
                richTextBoxDescription.Text = "";
                // Each description line is appended followed by a newline, so lines a and b give
                // a, newline, b, newline.
                foreach (var descr in pInfo.description)
                {
                    richTextBoxDescription.Text += descr + "\n";
                }
                
            }
        }

        void listViewUpdates_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Install is enabled only while at least one item is checked.
            buttonInstall.Enabled = (listViewUpdates.CheckedItems.Count > 0);

        }


        #endregion

        private void UpdatesListForm_Shown(object sender, EventArgs e)
        {
            
            // The form is created minimized, then restored here before being centred on the
            // primary screen's working area: for 1280 by 800 and a 400 by 300 form the location is
            // (440, 250).
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            int width, height;
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            width = workingArea.Width - this.Width;
            height = Screen.PrimaryScreen.WorkingArea.Height-this.Height;
            Location = new Point(width / 2, height / 2);

        }

        /// <summary>
        /// Builds the controls; texts, sizes and the four list groups come from the form's
        /// resources, Close doubles as the cancel button and Install is the accept button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdatesListForm));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.richTextBoxDescription = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listViewUpdates = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonDontRemind = new System.Windows.Forms.Button();
            this.buttonInstall = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.richTextBoxDescription);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.listViewUpdates);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // richTextBoxDescription
            // 
            resources.ApplyResources(this.richTextBoxDescription, "richTextBoxDescription");
            this.richTextBoxDescription.Name = "richTextBoxDescription";
            this.richTextBoxDescription.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listViewUpdates
            // 
            this.listViewUpdates.CheckBoxes = true;
            this.listViewUpdates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewUpdates.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewUpdates.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewUpdates.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewUpdates.Groups2"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewUpdates.Groups3")))});
            this.listViewUpdates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.listViewUpdates, "listViewUpdates");
            this.listViewUpdates.MultiSelect = false;
            this.listViewUpdates.Name = "listViewUpdates";
            this.listViewUpdates.UseCompatibleStateImageBehavior = false;
            this.listViewUpdates.View = System.Windows.Forms.View.Details;
            this.listViewUpdates.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewUpdates_ItemChecked);
            this.listViewUpdates.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonDontRemind
            // 
            resources.ApplyResources(this.buttonDontRemind, "buttonDontRemind");
            this.buttonDontRemind.Name = "buttonDontRemind";
            this.buttonDontRemind.UseVisualStyleBackColor = true;
            this.buttonDontRemind.Click += new System.EventHandler(this.buttonDontRemind_Click);
            // 
            // buttonInstall
            // 
            resources.ApplyResources(this.buttonInstall, "buttonInstall");
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.UseVisualStyleBackColor = true;
            this.buttonInstall.Click += new System.EventHandler(this.buttonInstall_Click);
            // 
            // UpdatesListForm
            // 
            this.AcceptButton = this.buttonInstall;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonInstall);
            this.Controls.Add(this.buttonDontRemind);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdatesListForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Shown += new System.EventHandler(this.UpdatesListForm_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
  
    }
}
