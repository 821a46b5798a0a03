/*
 * Modal picker that shows one toggle button per icon image, grouped so that only one can be
 * checked. SelectIcon checks the current name and shows the dialog. It returns the name checked
 * when OK or a double-click closed the dialog, or the incoming name after Escape. A non-null
 * result is also reported to the icon list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Utils;

namespace MapSend
{
	class SelectIconForm : Office2007Form
    {
        IContainer components;
        ItemPanel itemPanel1;
        string selectedIcon;
		IconsImageList iconsImageList;
        ButtonX buttonOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectIconForm));
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // itemPanel1
            // 
            resources.ApplyResources(this.itemPanel1, "itemPanel1");
            this.itemPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.itemPanel1.BackgroundStyle.BackColor2 = System.Drawing.SystemColors.Window;
            this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel1.BackgroundStyle.PaddingRight = 1;
            this.itemPanel1.BackgroundStyle.PaddingTop = 1;
            this.itemPanel1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.itemPanel1.MultiLine = true;
            this.itemPanel1.Name = "itemPanel1";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // SelectIconForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.itemPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectIconForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Both lists are searched with BinarySearch, so they must be sorted in default string
		/// order; a non-empty onlyIcons takes precedence, and excludeIcons is then ignored.
		/// </summary>
		public SelectIconForm(IconsImageList icons, List<string> excludeIcons, List<string> onlyIcons, bool showTooltips)
		{
			iconsImageList = icons;
            InitializeComponent();
			int index = 0;
			foreach (Image img in iconsImageList.ImageList.Images)
			{
				// Keys is read through a counter kept in step with the image enumeration.
				string name = iconsImageList.ImageList.Images.Keys[index];
				++index;
                // Names longer than six characters that start with Found_ are never offered, but a
                // name of exactly Found_ is.
                if (name.Length > 6 && name.Substring(0, 6) == "Found_")
                    continue;
                if (onlyIcons != null && onlyIcons.Count > 0)
				{
					if (onlyIcons.BinarySearch(name) < 0)
					{
						continue;
					}
				}
				else
				{
					if (excludeIcons != null && excludeIcons.Count > 0 && excludeIcons.BinarySearch(name) >= 0)
					{
						continue;
					}
				}
				ButtonItem it = new ButtonItem();
                // A shared option group makes the buttons mutually exclusive.
                it.OptionGroup = "WaypointIcon";
                it.FixedSize = new Size(40, 40);
				it.Image = img;
				it.Name = name;
				if (showTooltips)
				{
					it.Tooltip = name;
				}
                it.ImagePosition = eImagePosition.Top;
                it.DoubleClick += new EventHandler(OnIconDoubleClick);
                itemPanel1.Items.Add(it);
			}
		}

		public string SelectIcon(string selected)
		{
			selectedIcon = selected;
			SetCheck();
			ShowDialog();
			if (selectedIcon != null)
			{
				iconsImageList.ImageSelected(selectedIcon);
			}
			return selectedIcon;
		}

		private void SetCheck()
		{
            foreach (BaseItem it in itemPanel1.Items)
            {
                ButtonItem bi = it as ButtonItem;
                if (bi != null)
                {
                    bi.Checked = selectedIcon == bi.Name;
                }
            }
		}

		private void OnIconDoubleClick(Object sender, EventArgs e)
		{
			buttonOK_Click(sender, e);
		}

		/// <summary>
		/// The first checked button wins; if none is checked, selectedIcon keeps the value passed
		/// to SelectIcon.
		/// </summary>
		private void buttonOK_Click(Object sender, EventArgs e)
		{
            foreach (BaseItem it in itemPanel1.Items)
            {
                ButtonItem bi = it as ButtonItem;
                if (bi != null && bi.Checked)
                {
                    selectedIcon = bi.Name;
                    break;
                }
            }
            Close();
		}

        /// <summary>
        /// Escape closes the dialog without reading the buttons.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                base.Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
