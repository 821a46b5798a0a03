namespace MapSend.Geocaches
{
  partial class ViewPhotos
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPhotos));
      this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
      this.buttonClose = new DevComponents.DotNetBar.ButtonX();
      this.SuspendLayout();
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
      this.itemPanel1.LicenseKey = "00000000-0000-0000-0000-000000000000";
      this.itemPanel1.MultiLine = true;
      this.itemPanel1.Name = "itemPanel1";
      // 
      // buttonClose
      // 
      this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Name = "buttonClose";
      // 
      // ViewPhotos
      // 
      this.AcceptButton = this.buttonClose;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.itemPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ViewPhotos";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
    }

    #endregion

    private DevComponents.DotNetBar.ItemPanel itemPanel1;
    private DevComponents.DotNetBar.ButtonX buttonClose;
  }
}
