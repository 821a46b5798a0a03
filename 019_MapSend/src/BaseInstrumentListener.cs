using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Properties;

namespace MapSend
{
	/// <summary>
	/// Base for instrument listeners. A right-click drops back to plain navigation, and no map
	/// balloon tips are shown.
	/// </summary>
	public class BaseInstrumentListener : NavigationListener
	{
		//base class for all instrument's listeners
		//implements right-click processing
		public BaseInstrumentListener(MainMapView view, MapSendContext context)
			: base(view, context)
		{
		}

		public override MapEngine.CommonMapObjectInfo GetMapObjectInfo(Point position)
		{
			return null;	//do not show balloon tips at the waiting state
		}

		public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				MainMapView view = sender as MainMapView;

				// right click returns to the waiting state
				if (view != null)
				{
					// The new listener is built from the stored mainMapView, not the sender.
					// Instrument states refresh even when the sender is not a MainMapView.
					view.InputListener = new NavigationListener(mainMapView, mapsendContext);
				}

				MainFrame2007.Instance.SetInstrumentStates();
			}
		}

		public override void TurnedOn()
		{
			// Brings the map to front and focuses it so it receives the instrument's mouse and key
			// input.
			MainFrame2007.Instance.SwitchToMainView();
			mainMapView.Focus();
		}
	}
}
