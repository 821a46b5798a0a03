/*
 * Modal dialog that asks how to settle one sync conflict between a local and a remote user-data
 * object, returning PC, Device or Skip. ResolveConflict wraps both objects in UserObjectHolder,
 * fills the label with the type name and the object name (geocaches use GetCacheNameWithID), then
 * shows itself modally. A button handler stores the choice and closes the dialog. If only one side
 * is initialized, the text reports the other side as deleted and Skip is disabled. If neither side
 * is initialized, Skip is returned without showing the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapSend.Utils;
using MapSend.Properties;
using MapEngine;
using DevComponents.DotNetBar;
using mgnUds;

namespace MapSend.MyGPS
{
	public class SyncConflictResolveForm : Office2007Form
	{
		private bool canClose = false;

		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.DotNetBar.ButtonX buttonPC;
		private DevComponents.DotNetBar.ButtonX buttonDevice;
		private DevComponents.DotNetBar.ButtonX buttonSkip;

		/// <summary>
		/// ResolveConflict returns this default when the dialog closes without a button press.
		/// </summary>
		private mgnUds.mgnNetConflictResolution resolveResult = mgnUds.mgnNetConflictResolution.ResolutionSkip;

		public SyncConflictResolveForm()
		{
            InitializeComponent();
		}

		public mgnUds.mgnNetConflictResolution ResolveConflict(
			Control parent,
			mgnUds.mgnUdsObjectBaseRoot local,
			mgnUds.mgnUdsObjectBaseRoot remote)
		{
			UserObjectHolder localHolder = new UserObjectHolder(local);
			UserObjectHolder remoteHolder = new UserObjectHolder(remote);

		    if (localHolder.Initialized && remoteHolder.Initialized)
			{
				string stype = UDSAccess.GetUITypeName(localHolder.Type);
				string sname = localHolder.Name;
				if (localHolder.Type == UserDataType.Geocache)
					sname = UDSAccess.GetCacheNameWithID(localHolder.Geocache);

				string fmt = Resources.stringSyncConflictResolveFormat;
				this.labelX1.Text = string.Format(fmt, stype, "\"" + sname + "\"");
				
				// With both objects present, closing from the title bar is allowed and yields the
				// default Skip; in the deleted-side cases canClose stays false, so only PC or
				// Device can end the dialog.
				canClose = true;
			}
		    else if (!localHolder.Initialized && !remoteHolder.Initialized)
		    {
		        return mgnUds.mgnNetConflictResolution.ResolutionSkip;
		    }
		    else if (localHolder.Initialized)
			{
			    UserDataType type = localHolder.Type;
				string stype = UDSAccess.GetUITypeName(localHolder.Type);
				string sname = localHolder.Name;
				if (localHolder.Type == UserDataType.Geocache)
					sname = UDSAccess.GetCacheNameWithID(localHolder.Geocache);

				string fmt = Resources.stringSyncConflictResolveFormatDeletedRemote;
				this.labelX1.Text = string.Format(fmt, stype, "\"" + sname + "\"");

				// Only the local copy exists, so Skip is disabled.
				this.buttonSkip.Enabled = false;
			}
			else
			{
			    UserDataType type = remoteHolder.Type;
				string stype = UDSAccess.GetUITypeName(remoteHolder.Type);
				string sname = remoteHolder.Name;
				if (remoteHolder.Type == UserDataType.Geocache)
					sname = UDSAccess.GetCacheNameWithID(remoteHolder.Geocache);
				
				string fmt = Resources.stringSyncConflictResolveFormatDeletedLocal;
				this.labelX1.Text = string.Format(fmt, stype, "\"" + sname + "\"");

				this.buttonSkip.Enabled = false;
			}

			// Blocks until a button closes the dialog, or until a close that OnClosing allows.
			this.ShowDialog(parent);

			return this.resolveResult;
		}

		private void buttonPC_Click(object sender, EventArgs e)
		{
			this.resolveResult = mgnUds.mgnNetConflictResolution.ResolutionPc;
			this.canClose = true;
			this.Close();
		}

		private void buttonDevice_Click(object sender, EventArgs e)
		{
			this.resolveResult = mgnUds.mgnNetConflictResolution.ResolutionDevice;
			this.canClose = true;
			this.Close();
		}

		private void buttonSkip_Click(object sender, EventArgs e)
		{
			this.resolveResult = mgnUds.mgnNetConflictResolution.ResolutionSkip;
			this.canClose = true;
			this.Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancelling keeps the dialog open; base.OnClosing, which raises Closing, runs only
			// when closing is permitted.
			if (!canClose)
			{
				e.Cancel = true;
			}
			else
			{
				base.OnClosing(e);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncConflictResolveForm));
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.buttonPC = new DevComponents.DotNetBar.ButtonX();
			this.buttonDevice = new DevComponents.DotNetBar.ButtonX();
			this.buttonSkip = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// labelX1
			// 
			resources.ApplyResources(this.labelX1, "labelX1");
			this.labelX1.Name = "labelX1";
			this.labelX1.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.labelX1.UseMnemonic = false;
			this.labelX1.WordWrap = true;
			// 
			// buttonPC
			// 
			this.buttonPC.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonPC, "buttonPC");
			this.buttonPC.Name = "buttonPC";
			this.buttonPC.Click += new System.EventHandler(this.buttonPC_Click);
			// 
			// buttonDevice
			// 
			this.buttonDevice.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonDevice, "buttonDevice");
			this.buttonDevice.Name = "buttonDevice";
			this.buttonDevice.Click += new System.EventHandler(this.buttonDevice_Click);
			// 
			// buttonSkip
			// 
			this.buttonSkip.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonSkip, "buttonSkip");
			this.buttonSkip.Name = "buttonSkip";
			this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
			// 
			// SyncConflictResolveForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonSkip);
			this.Controls.Add(this.buttonDevice);
			this.Controls.Add(this.buttonPC);
			this.Controls.Add(this.labelX1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SyncConflictResolveForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}

		#endregion
	}
}
