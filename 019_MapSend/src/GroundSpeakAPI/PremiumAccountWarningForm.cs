/*
 * A modal choice dialog that reports the user's pick through DialogResult: Yes when the full
 * option is selected, No for the lite option, and Cancel for the cancel path. The full option is
 * checked by default, and the form's accept and cancel buttons are mapped to Continue and Cancel,
 * so Enter and Escape also reach those two buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MapSend.GroundSpeakAPI
{
  public class PremiumAccountWarningForm : DevComponents.DotNetBar.Office2007Form
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private PictureBox pictureBox1;
    private Panel panel1;
    private DevComponents.DotNetBar.ButtonX buttonCancel;
    private DevComponents.DotNetBar.ButtonX buttonContinue;
    private RadioButton radioButtonLite;
    private RadioButton radioButtonFull;
    private Label label1;
    private Label label2;

    public PremiumAccountWarningForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Preset to Cancel, the same value the cancel handler assigns.
      DialogResult = DialogResult.Cancel;
    }

    private void buttonContinue_Click(object sender, EventArgs e)
    {
      // Exactly one of the two radio buttons is checked, so any state other than full maps to No.
      if (radioButtonFull.Checked)
        DialogResult = DialogResult.Yes;
      else
        DialogResult = DialogResult.No;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PremiumAccountWarningForm));
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
      this.buttonContinue = new DevComponents.DotNetBar.ButtonX();
      this.radioButtonLite = new System.Windows.Forms.RadioButton();
      this.radioButtonFull = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // panel1
      // 
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // buttonCancel
      // 
      this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.buttonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonContinue
      // 
      this.buttonContinue.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.buttonContinue.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.buttonContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonContinue, "buttonContinue");
      this.buttonContinue.Name = "buttonContinue";
      this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
      // 
      // radioButtonLite
      // 
      resources.ApplyResources(this.radioButtonLite, "radioButtonLite");
      this.radioButtonLite.Name = "radioButtonLite";
      this.radioButtonLite.UseVisualStyleBackColor = true;
      // 
      // radioButtonFull
      // 
      this.radioButtonFull.Checked = true;
      resources.ApplyResources(this.radioButtonFull, "radioButtonFull");
      this.radioButtonFull.Name = "radioButtonFull";
      this.radioButtonFull.TabStop = true;
      this.radioButtonFull.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // PremiumAccountWarningForm
      // 
      this.AcceptButton = this.buttonContinue;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.radioButtonFull);
      this.Controls.Add(this.radioButtonLite);
      this.Controls.Add(this.buttonContinue);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pictureBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PremiumAccountWarningForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
