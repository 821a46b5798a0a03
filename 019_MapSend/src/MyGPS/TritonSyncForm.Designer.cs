using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MapSend;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MapSend.MyGPS
{
	partial class TritonSyncForm : DevComponents.DotNetBar.Office2007Form
	{
		private ButtonX buttonOK;
		private ButtonX buttonCancel;
		private GroupPanel groupPanelVP;
		private GroupPanel groupPanelTriton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TritonSyncForm));
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.groupPanelVP = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.groupPanelTriton = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupPanelVP
            // 
            this.groupPanelVP.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelVP.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.groupPanelVP, "groupPanelVP");
            this.groupPanelVP.Name = "groupPanelVP";
            // 
            // 
            // 
            this.groupPanelVP.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelVP.Style.BackColorGradientAngle = 90;
            this.groupPanelVP.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelVP.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelVP.Style.BorderBottomWidth = 1;
            this.groupPanelVP.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelVP.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelVP.Style.BorderLeftWidth = 1;
            this.groupPanelVP.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelVP.Style.BorderRightWidth = 1;
            this.groupPanelVP.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelVP.Style.BorderTopWidth = 1;
            this.groupPanelVP.Style.CornerDiameter = 4;
            this.groupPanelVP.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelVP.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelVP.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelVP.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // groupPanelTriton
            // 
            this.groupPanelTriton.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTriton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.groupPanelTriton, "groupPanelTriton");
            this.groupPanelTriton.Name = "groupPanelTriton";
            // 
            // 
            // 
            this.groupPanelTriton.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTriton.Style.BackColorGradientAngle = 90;
            this.groupPanelTriton.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTriton.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTriton.Style.BorderBottomWidth = 1;
            this.groupPanelTriton.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTriton.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTriton.Style.BorderLeftWidth = 1;
            this.groupPanelTriton.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTriton.Style.BorderRightWidth = 1;
            this.groupPanelTriton.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTriton.Style.BorderTopWidth = 1;
            this.groupPanelTriton.Style.CornerDiameter = 4;
            this.groupPanelTriton.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTriton.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTriton.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelTriton.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // TritonSyncForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupPanelTriton);
            this.Controls.Add(this.groupPanelVP);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TritonSyncForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
		#endregion
	}
}
