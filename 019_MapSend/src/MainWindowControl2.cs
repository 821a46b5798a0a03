/*
 * Assembles the main map screen. The constructor places a map window in the fill panel and a main
 * map view inside it. It then puts one control into each navigation pane panel, all sharing the
 * same context and, where they take it, the same view. It also builds the planner, track and
 * distance-measure helpers around that view and window. The right and bottom panels of the map
 * window each hold at most one control at a time, and every show or close refreshes the main
 * frame's instrument states. Printing goes through a print control that is stored by Print or
 * ShowPrintPreview and later read by PrintPage.
 */
using System.Windows.Forms;
using VPInterface;
using MapEngine;
using MapSend.MeasureDist;
using MapSend.Tracks;
using MapSend.Planner;
namespace MapSend
{
    public partial class MainWindowControl2 : PrintableControl
    {
        /// <summary>
        /// The shared application context, passed to every child control and helper the constructor
        /// creates.
        /// </summary>
        MapSendContext context;

        MapWindowControl mapWindow;
        MainMapView mainView;
        public  LeftControlPanel.MapBrowserNew mapBrowser;
        LeftControlPanel.POIControlNew poiControl;
        LeftControlPanel.MyItemsNew2 myItems;
        LeftControlPanel.GPSControlNew gpsControl;
        LeftControlPanel.MyMediaControl mediaControl;
        Contacts.AddressBook addressBook;
        PlannerManager plannerManager;
        TrackManager trackManager;
        MeasureDistTool measureTool;


        public MainWindowControl2(MapSendContext context)
        {
            InitializeComponent();
            
            // This has to come after InitializeComponent, because panelFill and the navigation
            // panels only exist once the designer code has run.
            mapWindow = new MapWindowControl();
            mapWindow.Dock = DockStyle.Fill;
            mapWindow.TopPanel.Visible = false;
            this.context = context;
            
            mainView = new MainMapView(context, mapWindow);
            mainView.Dock = DockStyle.Fill;
            // The map window goes into panelFill first, and the main view then fills the map
            // window's own fill panel, so the view sits two levels down.
            panelFill.Controls.Add(mapWindow);
            mapWindow.FillPanel.Controls.Add(mainView);

            
            mapBrowser = new LeftControlPanel.MapBrowserNew(context, mainView);
           
            mapBrowser.Dock = DockStyle.Fill ;
            this.navigationPanelBrowseMaps.Controls.Add(mapBrowser);
            
            poiControl = new LeftControlPanel.POIControlNew(context);
            poiControl.Dock = DockStyle.Fill;
            navigationPanelPOI.Controls.Add(poiControl);
            myItems = new LeftControlPanel.MyItemsNew2(context, mainView);
            myItems.Dock = DockStyle.Fill;
            navigationPanelMyItems.Controls.Add(myItems);
             
            gpsControl = new LeftControlPanel.GPSControlNew(context, mainView);
            gpsControl.Dock = DockStyle.Fill;
            navigationPanelGPS.Controls.Add(gpsControl);


            mediaControl = new LeftControlPanel.MyMediaControl(context);
            mediaControl.Dock = DockStyle.Fill;
            navigationPanelMedia.Controls.Add(mediaControl);

            addressBook = new MapSend.Contacts.AddressBook(context, mainView);
            addressBook.Dock = DockStyle.Fill;
            navigationPanelAddressBook.Controls.Add(addressBook);

            // OverviewMap reads mainView.OverviewMap, so mainView must already exist when this
            // line runs.
            plannerManager = new PlannerManager(context, mainView, mapWindow, OverviewMap);

            trackManager = new TrackManager(context, mapWindow, mainView);

            measureTool = new MeasureDistTool(context, mainView);
            // Gives the main view the control the measure tool shows its results in, so the view
            // can use it.
            mainView.MeasureResultsControl = measureTool.MeasureResultsControl;

        }

        public MainMapView MainView
        {
            get
            {
                return mainView;
            }
        }

        public MapSend.OverviewControl OverviewMap
        {
            get
            {
                return mainView.OverviewMap;
            }
        }

        public MapSend.LeftControlPanel.MyItemsNew2 MyItemsControl
        {
            get
            {
                return myItems;
            }
        }

        /// <summary>
        /// Setting false always hides the overview control. Setting true shows it only if the view
        /// is over 300 pixels on both sides. For example, with an 800x250 view the flag becomes
        /// true but the control's visibility is left as it was.
        /// </summary>
        public bool OverviewMapVisible
        {
            get
            {
                return mainView.OverviewMapVisible;
            }
            set
            {
                mainView.OverviewMapVisible = value;
                if (!value)
                {
                    mainView.OverviewMap.Visible = value;
                }
                if (mainView.Width > 300 && mainView.Height > 300)
                {
                    if (value)
                    {
                        mainView.OverviewMap.Visible = value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the right panel is empty or holds more than one control. It also
        /// returns null when its only child is not a RightPanelControl.
        /// </summary>
        public RightPanelControl CurrentCtrlInRightPanel
        {
            get
            {
                if (mapWindow.RightPanel.Controls.Count == 1)
                {
                    return mapWindow.RightPanel.Controls[0] as RightPanelControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Any current occupant is deactivated and removed before ctrl is added, so the panel holds
        /// one control at a time. The instrument states are refreshed after the panel becomes
        /// visible.
        /// </summary>
        public void ShowInRightPanel(RightPanelControl ctrl)
        {
            if (mapWindow.RightPanel.Controls.Count == 1)
            {
                RightPanelControl panel = mapWindow.RightPanel.Controls[0] as RightPanelControl;
                panel.Deactivate();
                mapWindow.RightPanel.Controls.Clear();
            }
            mapWindow.RightPanel.Controls.Add(ctrl);
            mapWindow.RightSplitter.Visible = true;
            mapWindow.RightPanel.Visible = true;
            MainFrame2007.Instance.SetInstrumentStates();
        }

        /// <summary>
        /// Does nothing when the right panel does not hold exactly one control. In that case the
        /// splitter and panel visibility stay unchanged.
        /// </summary>
        public void CloseRightPanel()
        {
            if (mapWindow.RightPanel.Controls.Count == 1)
            {
                RightPanelControl panel = mapWindow.RightPanel.Controls[0] as RightPanelControl;
                panel.Deactivate();
                mapWindow.RightPanel.Controls.Clear();
                mapWindow.RightSplitter.Visible = false;
                mapWindow.RightPanel.Visible = false;

                MainFrame2007.Instance.SetInstrumentStates();
            }
        }

        public BottomPanelControl CurrentCtrlInBottomPanel
        {
            get
            {
                if (mapWindow.BottomPanel.Controls.Count == 1)
                {
                    return mapWindow.BottomPanel.Controls[0] as BottomPanelControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Works the same way as ShowInRightPanel. The difference is that FirstShown is called
        /// last, once ctrl is already in the visible panel and the instrument states have been
        /// refreshed.
        /// </summary>
        public void ShowInBottomPanel(BottomPanelControl ctrl)
        {
            if (mapWindow.BottomPanel.Controls.Count == 1)
            {
                BottomPanelControl panel = mapWindow.BottomPanel.Controls[0] as BottomPanelControl;
                panel.Deactivate();
                mapWindow.BottomPanel.Controls.Clear();
            }
            mapWindow.BottomPanel.Controls.Add(ctrl);
            mapWindow.BottomSplitter.Visible = true;
            mapWindow.BottomPanel.Visible = true;
            MainFrame2007.Instance.SetInstrumentStates();
            ctrl.FirstShown();
        }

        /// <summary>
        /// Does nothing when the bottom panel does not hold exactly one control.
        /// </summary>
        public void CloseBottomPanel()
        {
            if (mapWindow.BottomPanel.Controls.Count == 1)
            {
                BottomPanelControl panel = mapWindow.BottomPanel.Controls[0] as BottomPanelControl;
                panel.Deactivate();
                mapWindow.BottomPanel.Controls.Clear();
                mapWindow.BottomSplitter.Visible = false;
                mapWindow.BottomPanel.Visible = false;

                MainFrame2007.Instance.SetInstrumentStates();
            }
        }

        public MapSend.Planner.PlannerManager PlannerManager
        {
            get
            {
                return plannerManager;
            }
        }

        public MapSend.Tracks.TrackManager TrackManager
        {
            get
            {
                return trackManager;
            } 
        }

        public MapSend.MeasureDist.MeasureDistTool MeasureTool
        {
            get
            {
                return measureTool;
            }
        }
        /// <summary>
        /// Raises a click on the GPS navigation button. That button is the ParentItem of the GPS
        /// panel, so the click selects that panel in the navigation pane.
        /// </summary>
        public void ShowMyGPS()
        {
            this.buttonItemGPS.RaiseClick();
        }

        public void ShowMyItems()
        {
            this.buttonItemMyItems.RaiseClick();
        }



        /// <summary>
        /// Returns false without printing when the view is under 200 pixels wide or high. Otherwise
        /// it stores prntControl, which PrintPage then reads.
        /// </summary>
        public override bool Print(PrintControl prntControl)
        {
            if (mainView.Width < 200 || mainView.Height < 200)
            {
                return false;
            }
            printControl = prntControl;
            printControl.DoPrint(this);
            return true;
        }

        public override bool ShowPrintPreview(PrintControl prntControl)
        {
            if (mainView.Width < 200 || mainView.Height < 200)
            {
                return false;
            }
            printControl = prntControl;
            printControl.ShowPrintPreview(this);
            return true;
        }

        /// <summary>
        /// Turns off the map view's MultithreadedLoading option while PrintMap draws the page, then
        /// restores the saved value. The IsPreview flag tells PrintMap whether the output is a
        /// preview.
        /// </summary>
        public override bool PrintPage(System.Drawing.Printing.PrintPageEventArgs page, string copyrightText)
        {
            bool mlt = printControl.MapView.Options.MultithreadedLoading;

            printControl.MapView.Options.MultithreadedLoading = false;
            PrintMapContext3D pm = new PrintMapContext3D(printControl.MapView);
            pm.PrintMap(page, copyrightText, 
                1, 
                printControl.PrintDoc.PrintController.IsPreview,
                Properties.Resources.ValnotixLogo);
            printControl.MapView.Options.MultithreadedLoading = mlt;
            return true;
        }

        /// <summary>
        /// The designer enables expanding by double-click, not single click. So a double-click on
        /// the splitter toggles the navigation pane between expanded and collapsed.
        /// </summary>
        private void expandableSplitter1_ExpandedChanging(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            this.navigationPane1.Expanded = !this.navigationPane1.Expanded;
        }

    }
}
