/*
 * Asks the user where a named map should be copied and records the choice for the caller. The
 * caller shows the form and then reads CopyDirectionResult once it has closed. Each button handler
 * stores its enum value and then closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MapSend.Properties;
using DevComponents.DotNetBar;

namespace MapSend.MyGPS
{
	public class MapCopyDirection : DevComponents.DotNetBar.Office2007Form
	{
		public enum CopyDirection 
		{ 
			ToMemory, 
			ToSDCard, 
			Cancel 
		};

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.DotNetBar.ButtonX buttonMemory;
		private DevComponents.DotNetBar.ButtonX buttonSDCard;
		private DevComponents.DotNetBar.ButtonX buttonCancel;

		/// <summary>
		/// Starts as Cancel, so closing from the title bar, where no handler runs, still reports
		/// Cancel.
		/// </summary>
		private MapCopyDirection.CopyDirection result = MapCopyDirection.CopyDirection.Cancel;

		public MapCopyDirection(string mapName)
		{
			InitializeComponent();

			// The map name is inserted into the localized question text, which the label
			// word-wraps.
			this.labelX1.Text = string.Format(Resources.stringTransferMapsBMDestQuest, mapName);
		}

		/// <summary>
		/// Property that is need for getting result of dialog
		/// </summary>
		public MapCopyDirection.CopyDirection CopyDirectionResult { get{ return result; } }

		/// <summary>
		/// Copy To Storage
		/// </summary>
		private void buttonMemory_Click(object sender, System.EventArgs e)
		{
			// This is also the Enter-key path, because buttonMemory is the form's AcceptButton.
			result = MapCopyDirection.CopyDirection.ToMemory;
			Close();
		}

		/// <summary>
		/// Copy To SD Card
		/// </summary>
		private void buttonSDCard_Click(object sender, System.EventArgs e)
		{
			result = MapCopyDirection.CopyDirection.ToSDCard;
			Close();
		}

		/// <summary>
		/// Cancel
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Escape reaches this handler too, because buttonCancel is the CancelButton.
			result = MapCopyDirection.CopyDirection.Cancel;
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapCopyDirection));
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.buttonMemory = new DevComponents.DotNetBar.ButtonX();
			this.buttonSDCard = new DevComponents.DotNetBar.ButtonX();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// labelX1
			// 
			resources.ApplyResources(this.labelX1, "labelX1");
			this.labelX1.Name = "labelX1";
			this.labelX1.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.labelX1.WordWrap = true;
			// 
			// buttonMemory
			// 
			this.buttonMemory.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonMemory, "buttonMemory");
			this.buttonMemory.Name = "buttonMemory";
			this.buttonMemory.Click += new System.EventHandler(this.buttonMemory_Click);
			// 
			// buttonSDCard
			// 
			this.buttonSDCard.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonSDCard, "buttonSDCard");
			this.buttonSDCard.Name = "buttonSDCard";
			this.buttonSDCard.Click += new System.EventHandler(this.buttonSDCard_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// MapCopyDirection
			// 
			this.AcceptButton = this.buttonMemory;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSDCard);
			this.Controls.Add(this.buttonMemory);
			this.Controls.Add(this.labelX1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MapCopyDirection";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
