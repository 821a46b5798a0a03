using System;
using System.Collections.Generic;
using System.Linq;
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
    }
}
