namespace MapSend.Communication
{
	public partial class ComPortSelectForm
	{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComPortSelectForm));
		    this.labelX1 = new DevComponents.DotNetBar.LabelX();
		    this.comboBoxPorts = new MapSend.CommonControls.ComboBoxExFixed();
		    this.buttonOK = new DevComponents.DotNetBar.ButtonX();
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
		    // comboBoxPorts
		    // 
		    this.comboBoxPorts.DisplayMember = "Text";
		    this.comboBoxPorts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		    this.comboBoxPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.comboBoxPorts.FormattingEnabled = true;
		    resources.ApplyResources(this.comboBoxPorts, "comboBoxPorts");
		    this.comboBoxPorts.Name = "comboBoxPorts";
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
		    // 
		    // ComPortSelectForm
		    // 
		    this.AcceptButton = this.buttonOK;
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.CancelButton = this.buttonCancel;
		    this.Controls.Add(this.buttonCancel);
		    this.Controls.Add(this.buttonOK);
		    this.Controls.Add(this.comboBoxPorts);
		    this.Controls.Add(this.labelX1);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "ComPortSelectForm";
		    this.ShowIcon = false;
		    this.ShowInTaskbar = false;
		    this.ResumeLayout(false);
		}
		#endregion

		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.DotNetBar.ButtonX buttonOK;
		private DevComponents.DotNetBar.ButtonX buttonCancel;
		private MapSend.CommonControls.ComboBoxExFixed comboBoxPorts;
	}
}
