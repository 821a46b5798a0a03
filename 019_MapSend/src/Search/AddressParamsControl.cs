/*
 * An address search panel with five text boxes (number, street, city, state, postal code).
 * Pressing Enter anywhere inside it sends all five raw values to the SearchManager given at
 * construction, and read-only properties expose the same texts to other code. SetInputFocus places
 * the caret in the number box.
 */
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using MapEngine;
using MapSend.CommonControls;
using MapSend.Utils;
using MapSend.Properties;

namespace MapSend.Search
{
    /// <summary>
    /// 搜索参数控制：地址
    /// </summary>
    public class AddressParamsControl : UserControl
    {

        /// <summary>
        /// Receives the search request on Enter; it is stored after InitializeComponent, so the
        /// controls exist before a search can start.
        /// </summary>
        private SearchManager manager;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxNumber;
        private DevComponents.DotNetBar.LabelX labelNumber;
        private DevComponents.DotNetBar.LabelX labelStreet;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxStreet;
        private DevComponents.DotNetBar.LabelX labelCity;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxCity;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxState;
        private DevComponents.DotNetBar.LabelX labelState;
        private DevComponents.DotNetBar.LabelX labelPostalCode;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxPostalCode;

        #region 构造函数 & Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // 初始化组件
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressParamsControl));
            this.textBoxNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelNumber = new DevComponents.DotNetBar.LabelX();
            this.labelStreet = new DevComponents.DotNetBar.LabelX();
            this.textBoxStreet = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelCity = new DevComponents.DotNetBar.LabelX();
            this.textBoxCity = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.textBoxState = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelState = new DevComponents.DotNetBar.LabelX();
            this.labelPostalCode = new DevComponents.DotNetBar.LabelX();
            this.textBoxPostalCode = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            // textBoxNumber
            this.textBoxNumber.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
            this.textBoxNumber.Name = "textBoxNumber";
            // labelNumber
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.Name = "labelNumber";
            // labelStreet
            resources.ApplyResources(this.labelStreet, "labelStreet");
            this.labelStreet.Name = "labelStreet";
            // textBoxStreet
            this.textBoxStreet.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxStreet, "textBoxStreet");
            this.textBoxStreet.Name = "textBoxStreet";
            // labelCity
            resources.ApplyResources(this.labelCity, "labelCity");
            this.labelCity.Name = "labelCity";
            // textBoxCity
            this.textBoxCity.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxCity, "textBoxCity");
            this.textBoxCity.Name = "textBoxCity";
            // textBoxState
            this.textBoxState.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxState, "textBoxState");
            this.textBoxState.Name = "textBoxState";
            // labelState
            resources.ApplyResources(this.labelState, "labelState");
            this.labelState.Name = "labelState";
            // labelPostalCode
            resources.ApplyResources(this.labelPostalCode, "labelPostalCode");
            this.labelPostalCode.Name = "labelPostalCode";
            // textBoxPostalCode
            this.textBoxPostalCode.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxPostalCode, "textBoxPostalCode");
            this.textBoxPostalCode.Name = "textBoxPostalCode";
            // AddressParamsControl
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxPostalCode);
            this.Controls.Add(this.labelPostalCode);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.textBoxStreet);
            this.Controls.Add(this.labelStreet);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.textBoxNumber);
            this.Name = "AddressParamsControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public AddressParamsControl(SearchManager manager)
        {
            InitializeComponent();
            this.manager = manager;
        }

        #endregion

        #region 公共属性和方法

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string ZIP
        {
            // Each property returns the text box content as typed, with no trimming, so empty
            // fields come back as empty strings.
            get { return textBoxPostalCode.Text; }
        }

        /// <summary>
        /// 省
        /// </summary>
        public string State
        {
            get { return textBoxState.Text; }
        }

        /// <summary>
        /// 市
        /// </summary>
        public string City
        {
            get { return textBoxCity.Text; }
        }

        /// <summary>
        /// 街道
        /// </summary>
        public string Street
        {
            get { return textBoxStreet.Text; }
        }

        /// <summary>
        /// 门牌
        /// </summary>
        public string Number
        {
            get { return textBoxNumber.Text; }
        }

        public void SetInputFocus()
        {
            this.textBoxNumber.Focus();
            // Existing text is selected so new typing overwrites it; an empty box just gets the
            // caret.
            if (this.textBoxNumber.Text != "")
            {
                this.textBoxNumber.SelectAll();
            }
        }

        /// <summary>
        /// 捕获回车按键事件,进行查询
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter is consumed here and reported handled with true, so it does not reach the
            // parent form's accept button; all other keys take the normal dialog-key path.
            if (keyData == Keys.Return)
            {
                // 开始查询
                manager.SearchAddress(this.textBoxPostalCode.Text, this.textBoxState.Text, this.textBoxCity.Text, this.textBoxStreet.Text, this.textBoxNumber.Text);
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        #endregion 公共方法

    }
}
