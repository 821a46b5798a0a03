using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// Commands of the View, Navigate and Preferences tabs of the ribbon, run from the main window
    /// through their own handlers.
    /// </summary>
    public class CommandsViewTests
    {
        /// <summary>
        /// Overview Map on a profile with no saved layout: the button shows the overview map as
        /// shown, and a click hides it.
        /// </summary>
        [Fact]
        public void OverviewMapButtonHidesTheOverviewShownAtStart()
        {
            string layout = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VantagePoint", "Users", "User1", "Layout.xml");
            File.Delete(layout);
            try
            {
                MapWorkspaceTests.InMainWindow((frame, view) =>
                {
                    Assert.True(view.OverviewMapVisible);
                    Assert.True(MyItemsTests.Get<ButtonItem>(frame, "buttonItemMapViewOverviewMap").Checked);
                    MyItemsTests.Click(frame, "buttonItemMapViewOverviewMap_Click");
                    Assert.False(view.OverviewMapVisible);
                    Assert.False(view.OverviewMap.Visible);
                });
            }
            finally
            {
                File.Delete(layout);
            }
        }

        /// <summary>
        /// Layers: with no map skin in use (the engine stand-in draws no vector map) the dialog
        /// says that the visibility of map objects can't be changed.
        /// </summary>
        [Fact]
        public void LayersButtonTellsWhenNoMapSkinIsInUse()
        {
            DialogScript script = new DialogScript();
            script.ExpectMessage(DialogResult.OK);
            Exception failure = null;
            LiveTests.RunInMainWindow(frame =>
            {
                try
                {
                    MyItemsTests.Click(frame, "buttonItemMapViewLayersVisibility_Click");
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }, script.Answer);
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            script.Check();
            Assert.Equal(Properties.Resources.stringMapObjectsVisibilityChangeImpossible, script.Messages.Single());
        }
    }
}
