/*
 * Binds one imagery provider to the profile's credentials and a SOAP Service client.
 * RequestUserData queries the service, records the time from NTPClient and parses the reply into
 * the inherited device list. SetActiveDevice turns watermarks off and may drop cached tiles.
 */
using System.Xml;
using MapSend.DGService;
using MapSend.Discover;
using MapSend.Properties;
using MapSend.Utils;
using MapEngine;

namespace MapSend.RMP
{
	public class DigitalGlobeUserData : ProviderUserDataBase
	{
		private Service service = new Service();

		public DigitalGlobeUserData(MyProfile myProfile) :
			base(myProfile,
				 "DigitalGlobeDataProvider",
				 Resources.stringCommonDigitalGlobe,
				 Resources.stringCommonDigitalGlobeProduct,
				 Resources.stringCommonDigitalGlobeCopyright)
		{
		}

		public override void SetActiveDevice(int index)
		{
			selectedDevice = index;
			if (ActiveDevice != null)
			{
				MapSendContext context = MainFrame2007.Instance.MapsendContext;

				context.MapEngine.mapDisplayOptions.ShowNGWatermarks = false;

				if (context.MapEngine.mapDisplayOptions.ShowDGWatermarks)
				{
					context.MapEngine.mapDisplayOptions.ShowDGWatermarks = false;

					MapInfo mapInfo = context.GetActiveWebService();
					// Tiles are cleared only when the watermark flag was set and the active map's
					// map_path equals providerName.
					if (mapInfo != null && mapInfo.map_path == providerName)
					{
						context.MapEngine.ClearTilesCache(true);
					}
				}
			}
		}

		public override string Login
		{
			get
			{
				return myProfile.DigitalGlobeLogin;
			}
			set
			{
				myProfile.DigitalGlobeLogin = value;
			}
		}

		public override string Password
		{
			get
			{
				return myProfile.DigitalGlobePassword;
			}
			set
			{
				myProfile.DigitalGlobePassword = value;
			}
		}

		public override QueryResult RequestUserData(string username, string password)
		{
			string str = null;
			try
			{
				service.Url = ServiceUrl;
				str = service.vantagepoint_digitalglobe_v1(username, password);
				connectTime = NTPClient.GetInternetTime();
			}
			catch
			{
				return QueryResult.ConnectingError;
			}

			XmlDocument doc;
			try
			{
				doc = new XmlDocument();
				doc.LoadXml(str);
				// The device list and selection are reset only after the XML loads, so a malformed
				// reply leaves them intact; an exception in ParseUserData still returns
				// LoginError, possibly with the list partly filled.
				deviceInfoList.Clear();
				selectedDevice = -1;
				ParseUserData(doc);
			}
			catch
			{
				return QueryResult.LoginError;
			}
			return QueryResult.Ok;
		}

		protected override string ServiceUrl
		{
			get { return URLSettings.DGService; } 
		}

		public override string PurchaseUrl
		{
			get { return URLSettings.DGSubscription; } 
		}
	}
}
