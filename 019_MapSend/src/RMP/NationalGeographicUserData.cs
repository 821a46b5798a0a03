/*
 * Binds a second map provider to its own profile credentials and NGService client, with the same
 * flow as the other provider class: RequestUserData calls the service, stamps connectTime and
 * parses the XML reply; SetActiveDevice turns watermarks off and may clear the tile cache.
 */
using System.Xml;
using MapSend.Discover;
using MapSend.NGService;
using MapSend.Properties;
using MapSend.Utils;
using MapEngine;

namespace MapSend.RMP
{
	public class NationalGeographicUserData : ProviderUserDataBase
	{
		private Service service = new Service();

		public NationalGeographicUserData(MyProfile myProfile) :
			base(myProfile,
				 "NationalGeographicDataProvider",
				 Resources.stringCommonNationalGeographic,
				 Resources.stringCommonNationalGeographicProduct,
				 Resources.stringCommonNationalGeographicCopyright)
		{
		}

		public override void SetActiveDevice(int index)
		{
			selectedDevice = index;
			if (ActiveDevice != null)
			{
				MapSendContext context = MainFrame2007.Instance.MapsendContext;

				// With a device active, the other provider's watermark flag is cleared whatever
				// this provider's flag was.
				context.MapEngine.mapDisplayOptions.ShowDGWatermarks = false;

				if (context.MapEngine.mapDisplayOptions.ShowNGWatermarks)
				{
					context.MapEngine.mapDisplayOptions.ShowNGWatermarks = false;

					MapInfo mapInfo = context.GetActiveWebService();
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
				return myProfile.NationalGeographicLogin;
			}
			set
			{
				myProfile.NationalGeographicLogin = value;
			}
		}

		public override string Password
		{
			get
			{
				return myProfile.NationalGeographicPassword;
			}
			set
			{
				myProfile.NationalGeographicPassword = value;
			}
		}

		public override QueryResult RequestUserData(string username, string password)
		{
			string str = null;
			try
			{
				// Setting Url on every request picks up the current ServiceUrl; the Service Url
				// setter may also switch off default credentials when leaving a localhost address.
				service.Url = ServiceUrl;
				str = service.vantagepoint_nationalgeographic_v1(username, password);
				connectTime = NTPClient.GetInternetTime();
			}
			catch
			{
				// Any exception, from the web call or from GetInternetTime, maps to
				// ConnectingError and leaves connectTime unchanged.
				return QueryResult.ConnectingError;
			}

			XmlDocument doc;
			try
			{
				doc = new XmlDocument();
				doc.LoadXml(str);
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
			get { return URLSettings.NGService; } 
		}

		public override string PurchaseUrl
		{
			get { return URLSettings.NGSubscription; } 
		}
	}
}
