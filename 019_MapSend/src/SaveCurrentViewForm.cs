/*
 * Dialog that names a new saved map place taken from the main map view's camera, or renames an
 * existing place in a MapPlacesList. The constructor used picks the mode: without a place it
 * proposes the list's default name and creates a MapPlaceCameraParams on OK, while with a place it
 * shows the edit title and renames that place. DialogResult becomes OK only after validation
 * passes and the list or the place has been changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;
using Microsoft.Win32;
using MapEngine;
using MapSend.Properties;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace MapSend
{
	public class SaveCurrentViewForm : DevComponents.DotNetBar.Office2007Form
	{
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.LabelX labelName;
        private MapPlacesList mapPlacesList;
        /// <summary>
        /// Null in create mode; in edit mode it holds the place being renamed, which sends
        /// buttonOK_Click to the rename branch.
        /// </summary>
        private MapPlaceBase mapPlace;
        private TextBoxX textBoxName;
        private ButtonX buttonCancel;
        private ButtonX buttonOK;

		public SaveCurrentViewForm(MapPlacesList mapPlacesList)
		{
            InitializeComponent();
            this.mapPlacesList = mapPlacesList;
            textBoxName.Text = mapPlacesList.GetDefaultPlaceName();
		}
        public SaveCurrentViewForm(MapPlacesList mapPlacesList, MapPlaceBase mapPlace)
        {
            InitializeComponent();
            this.mapPlacesList = mapPlacesList;
            this.mapPlace = mapPlace;
            this.Text = Resources.EditRegion; 
            textBoxName.Text = mapPlace.Name;
        }

        #region Event Handlers
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The name is trimmed before every check, so a name made only of spaces counts as
            // empty and is rejected.
            string name = textBoxName.Text.Trim();
            if(name.Length == 0)
            {
                MessageBoxEx.Show(this, string.Format(Resources.stringEditEnterName, Resources.stringRegionRegion), Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            if (mapPlace == null)
            {
                //new name
                if (!mapPlacesList.CanUseName(name))
                {
                    //can't use such name
                    MessageBoxEx.Show(this, Resources.stringRegionErrOverwriteAttempt, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxName.Focus();
                    return;
                }
                //If already exists ,ask for overwrite
                if (mapPlacesList.IsExist(name))
                {
                    DialogResult res = MessageBoxEx.Show(this, Resources.stringRegionOverwritePrompt, Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res != DialogResult.Yes)
                    {
                        return;
                    }
                }
                // The new place captures the main map view's camera parameters and center as they
                // are when OK is pressed.
                MapPlaceCameraParams m_pMapPlace = new MapPlaceCameraParams(name, true,
                    MainFrame2007.Instance.MainWindowControl.MainView.MapView.coordinateSystem.cameraParams,
                    MainFrame2007.Instance.MainWindowControl.MainView.MapView.coordinateSystem.Center);
                mapPlacesList.Add(m_pMapPlace);
            }
            else
            {
                //"save changes" - edit  name
                if ((mapPlacesList.IsExist(name)) && (name != mapPlace.Name))
                {
                    //name already used
                    MessageBoxEx.Show(this, String.Format(Resources.stringEditAlreadyUsed, Resources.stringCommonName), Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxName.Focus();
                    return;
                }
                // The new name is also copied to the place's button text and tooltip.
                mapPlace.Name = name;
                mapPlace.Button.Text = name;
                mapPlace.Button.Tooltip = name;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveCurrentViewForm));
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            this.labelName.TextLineAlignment = System.Drawing.StringAlignment.Far;
            // 
            // textBoxName
            // 
            this.textBoxName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // SaveCurrentViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveCurrentViewForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}

}
