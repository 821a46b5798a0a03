using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.RMP;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The commands of the main window's File menu, quick access toolbar and Home tab.
    /// </summary>
    public class CommandsHomeTests
    {
        /// <summary>
        /// Home, Map Tools, Imagery offers the imagery providers. Without a subscribed unit the
        /// provider's login is offered and, declined, the map stays in plain navigation; for a
        /// subscribed unit the area selection starts and Imagery is checked, and a second click
        /// ends it.
        /// </summary>
        [Fact]
        public void ImageryToolAsksForALoginFirstAndSelectsAnAreaForASubscribedUnit()
        {
            int prompts = 0;
            DeviceTests.RunInMainWindow(frame =>
            {
                ButtonItem imagery = DeviceTests.Field<ButtonItem>(frame, "buttonItemMapToolsRMP");
                BaseItem digitalGlobe = imagery.SubItems.Cast<BaseItem>().Single(item => item.Text == "DigitalGlobe");
                MainMapView view = frame.MainWindowControl.MainView;

                digitalGlobe.RaiseClick();
                Assert.IsType<NavigationListener>(view.InputListener);
                Assert.False(imagery.Checked);

                ProviderUserDataBase account = frame.MapsendContext.DigitalGlobeUserData;
                DeviceTests.Field<List<ProviderUserDataBase.DeviceInfo>>(account, "deviceInfoList")
                    .Add(new ProviderUserDataBase.DeviceInfo("Test Neptune", "S1", DateTime.Today.AddDays(30)));
                account.SetActiveDevice(0);
                digitalGlobe.RaiseClick();
                Assert.Same(account, Assert.IsType<RMPListener>(view.InputListener).ProviderUserData);
                Assert.True(imagery.Checked);

                digitalGlobe.RaiseClick();
                Assert.IsType<NavigationListener>(view.InputListener);
                Assert.False(imagery.Checked);
            }, form =>
            {
                if (form is DigitalGlobeUserLoginPrompt)
                    prompts++;
                form.Close();
            });
            Assert.Equal(1, prompts);
        }

        /// <summary>
        /// File, Print then Print Preview twice then Print again: each print goes to the printer
        /// and each preview shows the page, although Print and the previews share one document.
        /// </summary>
        [Fact]
        public void PrintAndPrintPreviewTakeTurnsOnOneDocument()
        {
            List<bool> previewed = new List<bool>();
            List<int> pages = new List<int>();
            DeviceTests.RunInMainWindow(frame =>
            {
                DeviceTests.Field<PrintControl>(frame, "prntControl").PrintDoc.PrintPage += (sender, e) =>
                    previewed.Add(((PrintDocument)sender).PrintController.IsPreview);
                DeviceTests.Call(frame, "buttonItemPrint_Click");
                DeviceTests.Call(frame, "buttonItemPrintPreview_Click");
                DeviceTests.Call(frame, "buttonItemPrintPreview_Click");
                DeviceTests.Call(frame, "buttonItemPrint_Click");
            }, form =>
            {
                PrintPreviewDialog preview = form as PrintPreviewDialog;
                if (preview == null)
                {
                    DeviceTests.Press(form, "OK");
                    return;
                }
                preview.PrintPreviewControl.Refresh();
                pages.Add(DeviceTests.Field<PreviewPageInfo[]>(preview.PrintPreviewControl, "page_infos").Length);
                preview.Close();
            });
            Assert.Equal(new[] { false, true, true, false }, previewed);
            Assert.Equal(new[] { 1, 1 }, pages);
        }

        /// <summary>
        /// File, Print Preview, then the preview's own toolbar: Page Setup, Landscape, OK shows
        /// the page in landscape, and Print prints the document once.
        /// </summary>
        [Fact]
        public void PrintPreviewToolbarSetsUpALandscapePageAndPrintsIt()
        {
            List<bool> previewed = new List<bool>();
            Size page = Size.Empty;
            bool clicked = false;
            DeviceTests.RunInMainWindow(frame =>
            {
                DeviceTests.Field<PrintControl>(frame, "prntControl").PrintDoc.PrintPage += (sender, e) =>
                    previewed.Add(((PrintDocument)sender).PrintController.IsPreview);
                DeviceTests.Call(frame, "buttonItemPrintPreview_Click");
            }, form =>
            {
                PrintPreviewDialog preview = form as PrintPreviewDialog;
                if (preview == null)
                {
                    ((RadioButton)form.Controls.Find("radio_landscape", true).Single()).Checked = true;
                    DeviceTests.Press(form, "OK");
                }
                else if (!clicked)
                {
                    clicked = true;
                    // Clicked after this answer returns, so that the page setup gets its own.
                    preview.BeginInvoke((Action)delegate
                    {
                        ToolBar toolbar = preview.Controls.OfType<ToolBar>().Single();
                        MethodInfo click = typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
                        click.Invoke(toolbar, new object[] { new ToolBarButtonClickEventArgs(toolbar.Buttons[1]) });
                        preview.PrintPreviewControl.Refresh();
                        page = DeviceTests.Field<PreviewPageInfo[]>(preview.PrintPreviewControl, "page_infos")[0].PhysicalSize;
                        click.Invoke(toolbar, new object[] { new ToolBarButtonClickEventArgs(toolbar.Buttons[0]) });
                        preview.Close();
                    });
                }
            });
            Assert.True(page.Width > page.Height);
            Assert.Equal(new[] { true, true, false }, previewed);
        }
    }
}
