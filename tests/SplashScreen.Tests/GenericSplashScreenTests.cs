using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SplashScreen;
using Xunit;

namespace SplashScreen.Tests
{
	public class GenericSplashScreenTests
	{
		// The main window's start: ShowSplashScreen() returns once the splash is loaded on its own
		// thread, Finish() closes it a few ticks later.
		[Fact]
		public void ShowSplashScreenThenFinishClosesIt()
		{
			GenericSplashScreen.ShowSplashScreen();
			GenericSplashScreen splash = Application.OpenForms.OfType<GenericSplashScreen>().Single();
			Assert.Equal(598, splash.Width);
			Assert.Equal(386, splash.Height);
			Assert.NotNull(splash.BackgroundImage);

			GenericSplashScreen.Finish();
			Stopwatch watch = Stopwatch.StartNew();
			while (Application.OpenForms.OfType<GenericSplashScreen>().Any() && watch.ElapsedMilliseconds < 5000)
			{
				Thread.Sleep(40);
			}
			Assert.Empty(Application.OpenForms.OfType<GenericSplashScreen>());
		}
	}
}
