/*
 * Offers a row of up to ten icon buttons filled from an IconsImageList's recently used icons, plus
 * a More button that opens a full selection dialog. The buttons act as a single-choice group, and
 * the chosen icon is read and set by button name through CurrentIcon. Optional include and exclude
 * name lists filter which recent icons appear, both here and in the dialog. After a choice is made
 * in the dialog, the row is rebuilt and the chosen icon is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MapSend.Utils;
using MapSend.Properties;
using DevComponents.DotNetBar;

namespace MapSend
{
    public class SelectIconControl : UserControl
    {
        #region Components

        private System.ComponentModel.IContainer components;
        private ButtonX buttonIcon1;
        private ButtonX buttonIcon2;
        private ButtonX buttonIcon3;
        private ButtonX buttonIcon4;
        private ButtonX buttonIcon5;
        private ButtonX buttonIcon6;
        private ButtonX buttonIcon7;
        private ButtonX buttonIcon8;
        private ButtonX buttonIcon9;
        private ButtonX buttonIcon10;
        private ButtonX ButtonMore;

        #endregion
        /// <summary>
        /// The ten icon buttons in display order; a filled button's Name holds its icon key.
        /// </summary>
        private List<ButtonX> iconButtons;
        private IconsImageList imageIcons;

        /// <summary>
        /// Both name lists are searched with BinarySearch, so they must be sorted in ascending
        /// default string order, or matches can be missed.
        /// </summary>
        private List<string> excludeIconsList;
        private List<string> onlyIconsList;
        private bool showTooltips = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectIconControl));
            this.buttonIcon1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon2 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon3 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon4 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon5 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon6 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon7 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon8 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon9 = new DevComponents.DotNetBar.ButtonX();
            this.buttonIcon10 = new DevComponents.DotNetBar.ButtonX();
            this.ButtonMore = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // buttonIcon1
            // 
            this.buttonIcon1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon1, "buttonIcon1");
            this.buttonIcon1.Name = "buttonIcon1";
            this.buttonIcon1.TabStop = false;
            // 
            // buttonIcon2
            // 
            this.buttonIcon2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon2, "buttonIcon2");
            this.buttonIcon2.Name = "buttonIcon2";
            this.buttonIcon2.TabStop = false;
            // 
            // buttonIcon3
            // 
            this.buttonIcon3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon3, "buttonIcon3");
            this.buttonIcon3.Name = "buttonIcon3";
            this.buttonIcon3.TabStop = false;
            // 
            // buttonIcon4
            // 
            this.buttonIcon4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon4, "buttonIcon4");
            this.buttonIcon4.Name = "buttonIcon4";
            this.buttonIcon4.TabStop = false;
            // 
            // buttonIcon5
            // 
            this.buttonIcon5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon5, "buttonIcon5");
            this.buttonIcon5.Name = "buttonIcon5";
            this.buttonIcon5.TabStop = false;
            // 
            // buttonIcon6
            // 
            this.buttonIcon6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon6, "buttonIcon6");
            this.buttonIcon6.Name = "buttonIcon6";
            this.buttonIcon6.TabStop = false;
            // 
            // buttonIcon7
            // 
            this.buttonIcon7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon7, "buttonIcon7");
            this.buttonIcon7.Name = "buttonIcon7";
            this.buttonIcon7.TabStop = false;
            // 
            // buttonIcon8
            // 
            this.buttonIcon8.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon8.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon8, "buttonIcon8");
            this.buttonIcon8.Name = "buttonIcon8";
            this.buttonIcon8.TabStop = false;
            // 
            // buttonIcon9
            // 
            this.buttonIcon9.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon9.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon9, "buttonIcon9");
            this.buttonIcon9.Name = "buttonIcon9";
            this.buttonIcon9.TabStop = false;
            // 
            // buttonIcon10
            // 
            this.buttonIcon10.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon10.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.buttonIcon10, "buttonIcon10");
            this.buttonIcon10.Name = "buttonIcon10";
            this.buttonIcon10.TabStop = false;
            // 
            // ButtonMore
            // 
            this.ButtonMore.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.ButtonMore, "ButtonMore");
            this.ButtonMore.Name = "ButtonMore";
            this.ButtonMore.Click += new System.EventHandler(this.ButtonMore_Click);
            // 
            // SelectIconControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ButtonMore);
            this.Controls.Add(this.buttonIcon10);
            this.Controls.Add(this.buttonIcon9);
            this.Controls.Add(this.buttonIcon8);
            this.Controls.Add(this.buttonIcon7);
            this.Controls.Add(this.buttonIcon6);
            this.Controls.Add(this.buttonIcon5);
            this.Controls.Add(this.buttonIcon4);
            this.Controls.Add(this.buttonIcon3);
            this.Controls.Add(this.buttonIcon2);
            this.Controls.Add(this.buttonIcon1);
            this.Name = "SelectIconControl";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Get returns the Name of the first checked button, or null. Set ignores null. Any other
        /// value checks only the button with that name, so a name absent from the row leaves every
        /// button unchecked.
        /// </summary>
        public string CurrentIcon
        {
            get
            {
                foreach (ButtonX button in iconButtons)
                {
                    if (button.Checked)
                        return button.Name;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    foreach (ButtonX button in iconButtons)
                    {
                        button.Checked = (button.Name == value);
                    }
                }
            }
        }

        public SelectIconControl(IconsImageList iconsImageList, string img_name, bool readOnly, List<string> excludeIconsList, List<string> onlyIconsList, bool showTooltips)
        {
            this.InitializeComponent();

            this.excludeIconsList = excludeIconsList;
            this.onlyIconsList = onlyIconsList;
            this.showTooltips = showTooltips;
            imageIcons = iconsImageList;
            // The buttons must be built before CurrentIcon is set, because the setter walks
            // iconButtons.
            InitIconsButtons();

            CurrentIcon = img_name;
            // Every icon button is in this chain, so readOnly disables them all.
            buttonIcon1.Enabled = buttonIcon2.Enabled = buttonIcon3.Enabled = buttonIcon4.Enabled = buttonIcon5.Enabled = buttonIcon6.Enabled
                = buttonIcon7.Enabled = buttonIcon8.Enabled = buttonIcon9.Enabled = buttonIcon10.Enabled = ButtonMore.Enabled = !readOnly;
        }

        /// <summary>
        /// Fills the buttons in order from the recent indices, up to ten. When onlyIconsList is
        /// non-empty it alone decides; otherwise excludeIconsList removes names. A skipped entry
        /// uses up an index but not a button. So with recent indices 5, 2, 9 and icon 2 excluded,
        /// button 0 gets icon 5 and button 1 gets icon 9. The indices then run out, and button 2
        /// keeps its previous image and name.
        /// </summary>
        private void InitIconsButtons()
        {
            iconButtons = new List<ButtonX>();
            iconButtons.Add(buttonIcon1);
            iconButtons.Add(buttonIcon2);
            iconButtons.Add(buttonIcon3);
            iconButtons.Add(buttonIcon4);
            iconButtons.Add(buttonIcon5);
            iconButtons.Add(buttonIcon6);
            iconButtons.Add(buttonIcon7);
            iconButtons.Add(buttonIcon8);
            iconButtons.Add(buttonIcon9);
            iconButtons.Add(buttonIcon10);

            List<int> recentindices = imageIcons.GetRecentIndices();

            int buttonCount = Math.Min(recentindices.Count, 10);

            int index = 0;
            int j = 0;
            while (j < buttonCount)
            {
                if (index >= recentindices.Count)
                    return;

              	int i = recentindices[index];
                // The same index i is used for the ImageList keys, the images and FileNames, so
                // these must line up.
                string name = imageIcons.ImageList.Images.Keys[i];

                if (onlyIconsList != null && onlyIconsList.Count > 0)
                {
                    if (onlyIconsList.BinarySearch(name) < 0)
                    {
                        index++;
                        continue;
                    }
                }
                else
                    if (excludeIconsList != null && excludeIconsList.Count > 0 && excludeIconsList.BinarySearch(name) >= 0)
                    {
                        index++;
                        continue;
                    }

                // File names that begin with Found_ and are longer than those six characters are
                // never offered here.
                if (imageIcons.FileNames[i].Length > 6 && imageIcons.FileNames[i].Substring(0, 6) == "Found_" )
                {
                    index++;
                    continue;
                }

                iconButtons[j].Image = imageIcons.ImageList.Images[i];

                if (showTooltips)
                    iconButtons[j].Tooltip = name;

                iconButtons[j].Name = name;
                // Only the first filled button starts checked.
                iconButtons[j].Checked = (j == 0);

                iconButtons[j].Click += new System.EventHandler(this.buttonIconClick);


                index++;
                j++;
            }
        }


        /// <summary>
        /// Makes the icon buttons behave as one choice: the clicked button is checked and all
        /// others are unchecked.
        /// </summary>
        private void buttonIconClick(object sender, System.EventArgs e)
        {
            ButtonX button = sender as ButtonX;
            if (button == null)
                return;

            foreach (ButtonX button1 in iconButtons)
            {
                if (button1 == button)
                {
                    button1.Checked = true;
                }
                else
                {
                    button1.Checked = false;
                }
            }
        }

        /// <summary>
        /// Opens the dialog on the current icon; a null result means no choice. Otherwise the row
        /// is rebuilt, which checks button 0, and then the chosen name is selected. If that name is
        /// not among the shown buttons, none stays checked.
        /// </summary>
        private void ButtonMore_Click(object sender, EventArgs e)
        {
            SelectIconForm form = new SelectIconForm(imageIcons, excludeIconsList, onlyIconsList, showTooltips);
            string img_name = CurrentIcon;
            img_name = form.SelectIcon(img_name);
            if (img_name != null)
            {
                InitIconsButtons();
                CurrentIcon = img_name;
            }
        }
    }
}
