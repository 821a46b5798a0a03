/*
 * Shows the connected GPS unit's model, serial number, software version and memory figures in a
 * list, or a placeholder label when no device data can be read. The device connection and
 * content-change events rebuild the list through InitCommonInfoList, which calls
 * InitAvailableSpacePart and then SwitchGPSInfo to pick the visible view. A one-second timer
 * re-queries the DetailMaps capacity and rebuilds the list only when the total differs from the
 * value stored at the last build. The second tab hosts a GPSMapsAndUserDataPanel and is shown only
 * for the LCH and Neptune models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapSend.Communication;
using DevComponents.DotNetBar;

namespace MapSend.LeftControlPanel
{
    public class GPSInfoPanel : UserControl
    {
        #region Private Field

        /// <summary>
        /// Filled by the last DetailMaps disk query in InitAvailableSpacePart; the timer compares a
        /// fresh total against this one to spot a capacity change.
        /// </summary>
        private ulong free = 0;
        private ulong total = 0;
        private ulong totalFree = 0;

        /// <summary>
        /// Created once in the constructor and docked into the second tab; it lives as long as this
        /// panel.
        /// </summary>
        private GPSMapsAndUserDataPanel userDataAndMapsControl = null;

        #endregion

        #region Constructor

        public GPSInfoPanel(MapSendContext mapsendContext, MainMapView map)
        {
            // Must run first so tabControl1 and its tabs exist before the child panel is attached
            // to them.
            InitializeComponent();

            userDataAndMapsControl = new GPSMapsAndUserDataPanel(mapsendContext, map);
            userDataAndMapsControl.Dock = DockStyle.Fill;
            tabControl1.Tabs["tabItemUDSAndMaps"].AttachedControl.Controls.Add(userDataAndMapsControl);

            // Starts on the placeholder label until device data has been read.
            SwitchGPSInfo(false);
            
            CurrentDevice.GPSConnectionChanged += new EventHandler(OnGPSConnected);
            CurrentDevice.DeviceContentIsChanged += new EventHandler(OnDeviceContentIsChanged);

            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

            timer.Tick += new EventHandler(updateTimer_Tick);
            timer.Interval = 1000;
            timer.Start();
            
            // Runs the connection handler once by hand so a device already present when the panel
            // is built is shown without waiting for an event.
            OnGPSConnected(this, EventArgs.Empty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the whole list from the device descriptor, with the unit group holding the
        /// serial number and software version rows, each added only when the reader returns
        /// non-null. Any exception while reading, or a null descriptor, switches to the placeholder
        /// label. The columns are resized to their content in every case.
        /// </summary>
        private void InitCommonInfoList()
        {
            System.Xml.XmlDocument xml = CurrentDevice.DeviceGUID;

            if (xml != null)
            {
                try
                {
                    ListViewGroup lvg = null;

                    // Only the items are cleared here, so each rebuild adds new groups next to
                    // those from earlier builds.
                    listView.Items.Clear();

                    string modelName = Utils.GPSInfoReader.GetModelName(xml);
                    lvg = new ListViewGroup("Unit", modelName);

                    listView.Groups.Add(lvg);

                    string serNo = Utils.GPSInfoReader.GetSerialNumber(xml);

                    if (serNo != null)
                    {
                        ListViewItem item = new ListViewItem(new string[] { Properties.Resources.stringGPSSerNo, serNo }, lvg);
                        listView.Items.Add(item);
                    }

                    string softVer = Utils.GPSInfoReader.GetSoftVersion(xml);

                    if (softVer != null)
                    {
                        ListViewItem item = new ListViewItem(new string[] { Properties.Resources.stringGPSSoftVer, softVer }, lvg);
                        listView.Items.Add(item);
                    }

                    // Appends the memory rows; this also refreshes the stored free and total
                    // fields that the timer compares against.
                    InitAvailableSpacePart();

                    // Reached even when the disk query inside InitAvailableSpacePart fails and
                    // returns early, so the list is then shown without memory rows.
                    SwitchGPSInfo(true);
                }
                catch
                {
                    SwitchGPSInfo(false);
                }
            }
            else
            {
                SwitchGPSInfo(false);
            }

            columnHeader1.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            columnHeader2.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Adds capacity rows to the list, choosing the layout by profile and model. For a Triton
        /// profile with model LCH_0, the DetailMaps figures go under the memory group. For the
        /// other four LCH and Neptune models, they go under the SD card group, or a single "not
        /// inserted" row when total is 0, and the BaseMaps figures go under the memory group. Any
        /// other case lists the DetailMaps figures under the memory group.
        /// </summary>
        private void InitAvailableSpacePart()
        {
            System.Xml.XmlDocument xml = CurrentDevice.DeviceGUID;

            if (xml != null)
            {
                try
                {
                    string totalSpace = "";
                    string freeSpace = "";

                    // The out arguments write straight into the fields, so the next timer tick
                    // compares against this reading.
                    if (!CurrentDevice.Device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.DetailMaps, out free, out total, out totalFree))
                    {
                        return;
                    }

                    ListViewGroup lvg = new ListViewGroup("Memory", Properties.Resources.stringGPSMemory);
                    ListViewGroup lvg2 = new ListViewGroup("SDCard", Properties.Resources.stringGPSSDCard);

                    listView.Groups.Add(lvg);
                    listView.Groups.Add(lvg2);
                   
                    totalSpace = Utils.Common.FormateFileSize(total);
                    freeSpace = Utils.Common.FormateFileSize(free);

                    bool isListed = false;

                    if (UserProfile.CurrentProfile.GPSType == UserProfile.GPSType.Triton && CurrentDevice.Device != null)
                    {
                        if (CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_0
                            || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_1
                            || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_2
                            || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Neptune_0
                            || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Neptune_1
                            )
                        {
                            if (CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_0)
                            {
                                ListViewItem item = new ListViewItem(new string[] { Properties.Resources.stringGPSTotalSpace, totalSpace }, lvg);
                                listView.Items.Add(item);
                                ListViewItem item2 = new ListViewItem(new string[] { Properties.Resources.stringGPSFreeSpace, freeSpace }, lvg);
                                listView.Items.Add(item2);
                            }
                            else
                            {
                                if (total == 0)
                                {
                                    ListViewItem item = new ListViewItem(new string[] { Properties.Resources.stringGPSSDCardIsNotInserted, "" }, lvg2);

                                    listView.Items.Add(item);
                                }
                                else
                                {
                                    ListViewItem item = new ListViewItem(new string[] { Properties.Resources.stringGPSTotalSpace, totalSpace }, lvg2);
                                    listView.Items.Add(item);
                                    ListViewItem item2 = new ListViewItem(new string[] { Properties.Resources.stringGPSFreeSpace, freeSpace }, lvg2);
                                    listView.Items.Add(item2);
                                }

                                ulong baseFree = 0, baseTotal = 0, baseTotalFree = 0;

                                // A failed BaseMaps query returns before isListed is set, yet the
                                // SD card rows added above remain, and the fallback rows below are
                                // skipped.
                                if (!CurrentDevice.Device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.BaseMaps, out baseFree, out baseTotal, out baseTotalFree))
                                {
                                    return;
                                }

                                totalSpace = Utils.Common.FormateFileSize(baseTotal);
                                freeSpace = Utils.Common.FormateFileSize(baseFree);

                                ListViewItem item3 = new ListViewItem(new string[] { Properties.Resources.stringGPSTotalSpace, totalSpace }, lvg);
                                listView.Items.Add(item3);
                                ListViewItem item4 = new ListViewItem(new string[] { Properties.Resources.stringGPSFreeSpace, freeSpace }, lvg);
                                listView.Items.Add(item4);
                            }

                            isListed = true;
                        }

                    }

                    // Fallback for a non-Triton profile, a null device or any other model.
                    if (!isListed)
                    {
                        ListViewItem item5 = new ListViewItem(new string[] { Properties.Resources.stringGPSTotalSpace, totalSpace }, lvg);
                        listView.Items.Add(item5);
                        ListViewItem item6 = new ListViewItem(new string[] { Properties.Resources.stringGPSFreeSpace, freeSpace }, lvg);
                        listView.Items.Add(item6);
                    }

                }
                catch
                {
                    SwitchGPSInfo(false);
                    return;
                }
            }
        }

        /// <summary>
        /// True shows the tabs and hides the label; false does the reverse and also clears the
        /// shared maps and user data panel.
        /// </summary>
        private void SwitchGPSInfo(bool switchOn)
        {
            if (switchOn)
            {
                this.labelX1.Hide();
                this.tabControl1.Show();
            }
            else
            {
                this.tabControl1.Hide();
                this.labelX1.Show();
                GPSMapsAndUserDataPanel.Clear();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Shows the maps tab only for the five LCH and Neptune models; with no device, the tab
        /// keeps its last visibility. The list is then rebuilt either way.
        /// </summary>
        private void OnGPSConnected(object sender, EventArgs e)
        {
            if (CurrentDevice.Device != null)
            {
                bool on = CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_0
                    || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_1
                    || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.LCH_2
                    || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Neptune_0
                    || CurrentDevice.Device.Model == DeviceProtocol.DeviceModel.Neptune_1;

                tabControl1.Tabs["tabItemUDSAndMaps"].Visible = on;
            }

            InitCommonInfoList();
        }

        void OnDeviceContentIsChanged(object sender, EventArgs e)
        {
            InitCommonInfoList();
        }

        /// <summary>
        /// Polls once a second, but only when a device is present, the main window control is
        /// active and this panel is visible. If the DetailMaps total differs from the stored total
        /// (for example 0 before a card is inserted and nonzero after), the list is rebuilt, which
        /// also stores the new total.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            if (CurrentDevice.Device == null)
            {
                return;
            }

            if (MainFrame2007.Instance.ActiveMainControl != MainFrame2007.Instance.MainWindowControl)
            {
                return;
            }

            if (!this.Visible)
            {
                return;
            }

            ulong free, total, totalFree;

            if (!CurrentDevice.Device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.DetailMaps, out free, out total, out totalFree))
            {
                return;
            }

            if (total != this.total)
            {
                InitCommonInfoList();
                return;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes designer components along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the tab items created with it, so they are disposed through Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItemCommonInfo;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItemUDSAndMaps;
        /// <summary>
        /// The two-column detail list on the first tab; its header row is hidden, so each item
        /// reads as a label and value pair.
        /// </summary>
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        /// <summary>
        /// Designer layout: the label and the tab control share the panel, and SwitchGPSInfo shows
        /// only one of them at a time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSInfoPanel));
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabItemCommonInfo = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItemUDSAndMaps = new DevComponents.DotNetBar.TabItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            this.labelX1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tabControl1
            // 
            this.tabControl1.BackColor = System.Drawing.Color.Transparent;
            this.tabControl1.CanReorderTabs = false;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.tabItemCommonInfo);
            this.tabControl1.Tabs.Add(this.tabItemUDSAndMaps);
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.listView);
            resources.ApplyResources(this.tabControlPanel1, "tabControlPanel1");
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(246, 245, 244);
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(251, 251, 251);
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabItem = this.tabItemCommonInfo;
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            resources.ApplyResources(this.listView, "listView");
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // tabItemCommonInfo
            // 
            this.tabItemCommonInfo.AttachedControl = this.tabControlPanel1;
            this.tabItemCommonInfo.Name = "tabItemCommonInfo";
            resources.ApplyResources(this.tabItemCommonInfo, "tabItemCommonInfo");
            // 
            // tabControlPanel2
            // 
            resources.ApplyResources(this.tabControlPanel2, "tabControlPanel2");
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(246, 245, 244);
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(251, 251, 251);
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabItem = this.tabItemUDSAndMaps;
            // 
            // tabItemUDSAndMaps
            // 
            this.tabItemUDSAndMaps.AttachedControl = this.tabControlPanel2;
            this.tabItemUDSAndMaps.Name = "tabItemUDSAndMaps";
            resources.ApplyResources(this.tabItemUDSAndMaps, "tabItemUDSAndMaps");
            // 
            // GPSInfoPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.labelX1);
            this.Name = "GPSInfoPanel";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
