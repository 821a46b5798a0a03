/*
 * Keeps per-user settings, service logins and message flags in memory and stores them in an XML
 * file in the current user profile's data folder. The constructor calls Load, which fills fields
 * from the file when it exists and parses; otherwise the field initializers stay in effect. Save
 * rebuilds the whole document from the fields and overwrites the file. Passwords and the access
 * token are held in encoded form: setters encode through Encode, getters decode through Decode,
 * and Save and Load copy the encoded text to and from the file unchanged. Three map flags are not
 * fields here but static properties of Tracks.ModelManager, which Load writes and Save reads.
 */
using System;
using System.Text;

using System.Xml;
using System.Windows.Forms;

namespace MapSend.Discover
{
	public class MyProfile
	{
		/// <summary>
		/// Repeating key shared by Encode and Decode. The character at position p is combined with
		/// entry p % 8, so the ninth character reuses the first entry. Both methods must index it
		/// the same way or stored values will not decode.
		/// </summary>
		private static ushort[] encodeArray = new ushort[] {0x1111, 0x2222, 0x3333, 0x4444, 0x5555, 0x6666, 0x7777, 0x8888};

		/// <summary>
		/// Built by plain concatenation in a field initializer, which runs before the constructor
		/// body, so Load already sees it. DataFolder therefore has to end with a path separator for
		/// the file to land inside that folder.
		/// </summary>
		private string xmlFilePath = UserProfile.CurrentProfile.DataFolder + "MyProfile.xml";

		private string lastVersion;

		private string myValnotixLogin;
		/// <summary>
		/// Like the other password fields and accessToken, this holds Encode output rather than
		/// plain text, and Save and Load move that encoded form unchanged.
		/// </summary>
		private string myValnotixPassword;
		/// <summary>
		/// Neither Save nor Load touches this flag, so it only lasts as long as this object.
		/// </summary>
		private bool myValnotixLogged;

		private string geocachingComLogin;
		private string geocachingComPassword;

		private string digitalGlobeLogin;
		private string digitalGlobePassword;

		private string nationalGeographicLogin;
		private string nationalGeographicPassword;

		private bool nationalGeographicEULA = true;
		private bool geocachingComRegionalCaches = false;

		private string selectedMapSkin;
		private string accessToken;

		/// <summary>
		/// These message flags default to true, and Load turns them off only on the exact text
		/// "False". A missing file, a missing node or unexpected text therefore leaves them on.
		/// </summary>
		private bool showWelcomeWindow = true;
		private bool vpLiteMessage = true;
		private bool overwriteDataMessage = true;
		private bool showQuickTimeMessage = true;

		public enum TrackLogIconType
		{
			Car = 0,
			Arrow = 1
		}

		/// <summary>
		/// Stored as the text "Car" or "Arrow". Load maps anything other than "Car", including a
		/// missing node, to Arrow.
		/// </summary>
		public TrackLogIconType TrackLogIcon = TrackLogIconType.Arrow;

		/// <summary>
		/// Construktor
		/// </summary>
		public MyProfile()
		{
			// The result is dropped. When the file is missing, unreadable or lacks a Settings
			// root, the object keeps its initializer values and no error reaches the caller. A
			// RegionalCaches value that Boolean.Parse rejects does escape as an exception.
			Load();
		}

		~MyProfile()
		{
		}

		/// <summary>
		/// Encoding text
		/// </summary>
		/// <param name="_text">Text to encode</param>
		/// <returns>Encoded text</returns>
		private string Encode(string _text)
		{
			string result = "";

			// Each UTF-16 code unit is XORed with its key entry and written as four upper-case hex
			// digits, so the output is four times the input length. A 3-character text gives 12
			// characters, and an empty text gives an empty string. A null text throws on
			// _text.Length, and every setter that calls this catches it.
			for (int p = 0; p < _text.Length; p++)
			{
				ushort Char = (ushort)_text[p];
				ushort code = encodeArray[p % encodeArray.Length];
				// XOR of two ushorts is an int, but it never exceeds 0xFFFF, so four hex digits
				// always suffice and Decode can rely on fixed-width groups.
				result += (Char ^ code).ToString("X04");
			}

			return result;
		}

		/// <summary>
		/// Decoding text
		/// </summary>
		/// <param name="_text">Text to decode</param>
		/// <returns>Decoded text</returns>
		private string Decode(string _text)
		{
			string result = "";

			// Reads the text in groups of four hex digits. Integer division drops a trailing group
			// shorter than four, so a 14-character text decodes to 3 characters. A null text
			// throws on Length, and non-hex digits make int.Parse throw FormatException; the
			// getters turn both into an empty string or null.
			for (int i = 0; i < (_text.Length / 4); i++)
			{
				string code = _text.Substring(i * 4, 4);
				int symbol = int.Parse(code, System.Globalization.NumberStyles.HexNumber);
				// Group index i matches Encode's character position p, so XOR with the same entry
				// restores the original code unit.
				int code2 = encodeArray[i % encodeArray.Length];

				result = result + (char)(symbol ^ code2);
			}

			return result;
		}

		/// <summary>
		/// Welcome window
		/// </summary>
		public bool WelcomeWindow
		{
			get { return showWelcomeWindow; }
			set { showWelcomeWindow = value; }
		}

		private bool skipLoadingImages = false;

		/// <summary>
		/// Skip loading images
		/// </summary>
		public bool SkipLoadingImages
		{
			get { return skipLoadingImages; }
			set { skipLoadingImages = value; }
		}

		private bool regionalCachesMode = false;

		/// <summary>
		/// Regional Caches mode
		/// </summary>
		public bool RegionalCachesMode
		{
			get { return regionalCachesMode; }
			set { regionalCachesMode = value; }
		}

		/// <summary>
		/// Show QuickTime message
		/// </summary>
		public bool ShowQuickTimeMessage
		{
			get { return showQuickTimeMessage; }
			set { showQuickTimeMessage = value; }
		}

		/// <summary>
		/// Geocaching.com Login
		/// </summary>
		public string GeocachingLogin
		{
			get
			{
				// A null login reads back as an empty string, unlike MyValnotixLogin, which
				// returns null as it is.
				if (geocachingComLogin != null)
				{
					return geocachingComLogin;
				}

				return "";
			}

			set
			{
				geocachingComLogin = value;
			}
		}

		/// <summary>
		/// Last version
		/// </summary>
		public string LastVersion
		{
			get
			{
				return lastVersion;
			}

			set
			{
				lastVersion = value;
			}
		}

		/// <summary>
		/// Geocaching.com Password
		/// </summary>
		public string GeocachingPassword
		{
			get
			{
				try
				{
					// An unset password is null, so Decode throws and the getter returns an empty
					// string; a corrupt stored value gives the same result.
					return Decode(geocachingComPassword);
				}
				catch
				{
					return "";
				}
			}

			set
			{
				try
				{
					// A null value makes Encode throw. The exception is swallowed and the
					// previously stored password stays in place.
					geocachingComPassword = Encode(value);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Digital Globe user Login
		/// </summary>
		public string DigitalGlobeLogin
		{
			get
			{
				if (digitalGlobeLogin != null)
				{
					return digitalGlobeLogin;
				}

				return "";
			}

			set
			{
				digitalGlobeLogin = value;
			}
		}

		/// <summary>
		/// Digital Globe user Password
		/// </summary>
		public string DigitalGlobePassword
		{
			get
			{
				try
				{
					// Same fallback as GeocachingPassword: null or undecodable text reads as an
					// empty string.
					return Decode(digitalGlobePassword);
				}
				catch
				{
					return "";
				}
			}

			set
			{
				try
				{
					// As with GeocachingPassword, a null value leaves the old encoded password
					// untouched.
					digitalGlobePassword = Encode(value);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// National Geographic user Login
		/// </summary>
		public string NationalGeographicLogin
		{
			get
			{
				if (nationalGeographicLogin != null)
				{
					return nationalGeographicLogin;
				}

				return "";
			}

			set
			{
				nationalGeographicLogin = value;
			}
		}

		/// <summary>
		/// National Geographic user Password
		/// </summary>
		public string NationalGeographicPassword
		{
			get
			{
				try
				{
					// Null or undecodable stored text reads as an empty string.
					return Decode(nationalGeographicPassword);
				}
				catch
				{
					return "";
				}
			}

			set
			{
				try
				{
					// A null value is ignored and the earlier password is kept.
					nationalGeographicPassword = Encode(value);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Show National Geographic EULA Agreement
		/// </summary>
		public bool NationalGeographicEULA
		{
			get
			{
				return nationalGeographicEULA;
			}

			set
			{
				nationalGeographicEULA = value;
			}
		}

		/// <summary>
		/// Geocaching Regional caches
		/// </summary>
		public bool GeocachingRegionalCaches
		{
			get
			{
				return geocachingComRegionalCaches;
			}

			set
			{
				geocachingComRegionalCaches = value;
			}
		}

		/// <summary>
		/// Not written by Save or read by Load, so it lasts only as long as this object.
		/// </summary>
		private string imageFileName = null;

		/// <summary>
		/// Image file name
		/// </summary>
		public string ImageFileName
		{
			get
			{
				return imageFileName;
			}

			set
			{
				imageFileName = value;
			}
		}

		/// <summary>
		/// MyValnotix site user login
		/// </summary>
		public string MyValnotixLogin
		{
			get
			{
				return myValnotixLogin;
			}

			set
			{
				myValnotixLogin = value;
			}
		}

		/// <summary>
		/// MyValnotix site user password
		/// </summary>
		public string MyValnotixPassword
		{
			get
			{
				try
				{
					return Decode(myValnotixPassword);
				}
				catch
				{
					// Unlike the other passwords, a missing or undecodable value reads as null
					// here rather than an empty string.
					return null;
				}
			}

			set
			{
				try
				{
					myValnotixPassword = Encode(value);
				}
				catch
				{
					// A null value clears the stored password instead of keeping the old one.
					myValnotixPassword = null;
				}
			}
		}

		/// <summary>
		/// MyValnotix logged in status
		/// </summary>
		public bool MyValnotixLogged
		{
			get
			{
				return myValnotixLogged;
			}

			set
			{
				myValnotixLogged = value;
			}
		}

		/// <summary>
		/// Show message about compatability with VantagePoint Lite 
		/// </summary>
		public bool VPLiteMessage
		{
			get
			{
				return vpLiteMessage;
			}

			set
			{
				vpLiteMessage = value;
			}
		}

		/// <summary>
		/// Show message about file exist
		/// </summary>
		public bool OverwriteDataMessage
		{
			get
			{
				return overwriteDataMessage;
			}

			set
			{
				overwriteDataMessage = value;
			}
		}

		/// <summary>
		/// Selected map skin
		/// </summary>
		public string SelectedMapSkin
		{
			get
			{
				return selectedMapSkin;
			}

			set
			{
				selectedMapSkin = value;
			}
		}

		/// <summary>
		/// Access token
		/// </summary>
		public string AccessToken
		{
			get
			{
				try
				{
					return Decode(accessToken);
				}
				catch
				{
					// A token that was never set or was not in the file is null, so Decode throws
					// and this returns null.
					return null;
				}
			}

			set
			{
				try
				{
					accessToken = Encode(value);
				}
				catch
				{
					accessToken = null;
				}
			}
		}

		/// <summary>
		/// Save current profile to xml file
		/// </summary>
		/// <returns>Success</returns>
		public bool Save()
		{
			// Builds the document from scratch each time. Any element in the existing file that
			// this method does not write is lost when the file is overwritten.
			XmlDocument myDoc = new XmlDocument();

			// The declaration names the system default encoding; the empty standalone argument
			// leaves out the standalone attribute.
			myDoc.AppendChild(myDoc.CreateXmlDeclaration("1.0", System.Text.Encoding.Default.BodyName, string.Empty));
			XmlElement settingsNode = myDoc.CreateElement("Settings");
			myDoc.AppendChild(settingsNode);

			#region Version

			XmlNode versionNode = myDoc.CreateElement("LastVersion");
			versionNode.InnerText = lastVersion;
			settingsNode.AppendChild(versionNode);

			#endregion

			#region MyValnotix

			XmlElement myValnotixNode = myDoc.CreateElement("MyValnotix");
			settingsNode.AppendChild(myValnotixNode);

			XmlElement userNode = myDoc.CreateElement("Login");
			userNode.InnerText = myValnotixLogin;
			myValnotixNode.AppendChild(userNode);

			XmlElement passwordNode = myDoc.CreateElement("Password");
			// Writes the stored, still-encoded form. The property getter is not used here, so the
			// decoded password is never written.
			passwordNode.InnerText = myValnotixPassword;
			myValnotixNode.AppendChild(passwordNode);

			#endregion

			#region Geocaching

			XmlElement geocachingNode = myDoc.CreateElement("Geocaching");
			settingsNode.AppendChild(geocachingNode);

			userNode = myDoc.CreateElement("Login");
			userNode.InnerText = geocachingComLogin;
			geocachingNode.AppendChild(userNode);

			passwordNode = myDoc.CreateElement("Password");
			passwordNode.InnerText = geocachingComPassword;
			geocachingNode.AppendChild(passwordNode);

			XmlElement regionalcachesNode = myDoc.CreateElement("RegionalCaches");
			// bool.ToString gives "True" or "False", the exact texts that Load compares against.
			regionalcachesNode.InnerText = geocachingComRegionalCaches.ToString();
			geocachingNode.AppendChild(regionalcachesNode);

			#endregion

			#region DigitalGlobe

			XmlElement digitalGlobeNode = myDoc.CreateElement("DigitalGlobe");
			settingsNode.AppendChild(digitalGlobeNode);

			userNode = myDoc.CreateElement("Login");
			userNode.InnerText = digitalGlobeLogin;
			digitalGlobeNode.AppendChild(userNode);

			passwordNode = myDoc.CreateElement("Password");
			passwordNode.InnerText = digitalGlobePassword;
			digitalGlobeNode.AppendChild(passwordNode);

			#endregion

			#region National Geographic

			XmlElement natGeoNode = myDoc.CreateElement("NationalGeographic");
			settingsNode.AppendChild(natGeoNode);

			userNode = myDoc.CreateElement("Login");
			userNode.InnerText = nationalGeographicLogin;
			natGeoNode.AppendChild(userNode);

			passwordNode = myDoc.CreateElement("Password");
			passwordNode.InnerText = nationalGeographicPassword;
			natGeoNode.AppendChild(passwordNode);

			XmlElement naticalGeographicEULANode = myDoc.CreateElement("ShowEULA");
			naticalGeographicEULANode.InnerText = nationalGeographicEULA.ToString();
			natGeoNode.AppendChild(naticalGeographicEULANode);

			#endregion

			#region Settings

			XmlElement welcomeWindowNode = myDoc.CreateElement("ShowWelcomeWindow");
			welcomeWindowNode.InnerText = showWelcomeWindow.ToString();
			settingsNode.AppendChild(welcomeWindowNode);

			XmlElement showVplMessageNode = myDoc.CreateElement("ShowVPLiteMessage");
			showVplMessageNode.InnerText = vpLiteMessage.ToString();
			settingsNode.AppendChild(showVplMessageNode);

			XmlElement overwriteDataMessageNode = myDoc.CreateElement("ShowOverwriteDataMessage");
			overwriteDataMessageNode.InnerText = overwriteDataMessage.ToString();
			settingsNode.AppendChild(overwriteDataMessageNode);

			XmlElement showQuickTimeMessageNode = myDoc.CreateElement("ShowQuickTimeMessage");
			showQuickTimeMessageNode.InnerText = showQuickTimeMessage.ToString();
			settingsNode.AppendChild(showQuickTimeMessageNode);

			XmlElement selectedMapSkinNode = myDoc.CreateElement("SelectedMapSkin");
			// A null skin is written as "Off". Load keeps any non-empty text as it is, so after a
			// save and reload the field holds "Off" instead of null.
			if (selectedMapSkin != null)
			{
				selectedMapSkinNode.InnerText = selectedMapSkin;
			}
			else
			{
				selectedMapSkinNode.InnerText = "Off";
			}

			settingsNode.AppendChild(selectedMapSkinNode);

			// Omitted while no token is set. Load treats a missing element like an empty one and
			// resets the field to null.
			if (accessToken != null)
			{
				XmlElement accessTokenNode = myDoc.CreateElement("AccessToken");
				accessTokenNode.InnerText = accessToken;
				settingsNode.AppendChild(accessTokenNode);
			}

			XmlElement trackLogIconNode = myDoc.CreateElement("TrackLogIcon");

			// Any value other than Car, not just Arrow, is written as "Arrow".
			if (TrackLogIcon == TrackLogIconType.Car)
			{
				trackLogIconNode.InnerText = "Car";
			}
			else
			{
				trackLogIconNode.InnerText = "Arrow";
			}

			settingsNode.AppendChild(trackLogIconNode);

			XmlElement MapEngineAutomaticPanNode = myDoc.CreateElement("AutoPan");
			// These three values come from static properties of Tracks.ModelManager, not from this
			// object, so whatever they hold when Save runs is what gets written.
			MapEngineAutomaticPanNode.InnerText = Tracks.ModelManager.AutoPan.ToString();
			settingsNode.AppendChild(MapEngineAutomaticPanNode);

			XmlElement MapEngineTrackOrientationNode = myDoc.CreateElement("AutoOrientation");
			MapEngineTrackOrientationNode.InnerText = MapSend.Tracks.ModelManager.TrackUp.ToString();
			settingsNode.AppendChild(MapEngineTrackOrientationNode);

			XmlElement MapEngineNorthOrientationNode = myDoc.CreateElement("NorthUp");
			MapEngineNorthOrientationNode.InnerText = MapSend.Tracks.ModelManager.NorthUp.ToString();
			settingsNode.AppendChild(MapEngineNorthOrientationNode);


			XmlElement skipLoadingImagesNode = myDoc.CreateElement("SkipLoadingImages");
			skipLoadingImagesNode.InnerText = skipLoadingImages.ToString();
			settingsNode.AppendChild(skipLoadingImagesNode);

			XmlElement regionalCachesModeNode = myDoc.CreateElement("RegionalCachesMode");
			regionalCachesModeNode.InnerText = regionalCachesMode.ToString();
			settingsNode.AppendChild(regionalCachesModeNode);

			#endregion

			// Only the file write is guarded. Any exception from it becomes a false result, and
			// the in-memory values are left as they are.
			try
			{
				myDoc.Save(xmlFilePath);
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Load last profile from XML file
		/// </summary>
		/// <returns>Success</returns>
		private bool Load()
		{
			XmlDocument myDoc = new XmlDocument();
			// With no resolver, loading does not fetch any external DTD or entity the file refers
			// to.
			myDoc.XmlResolver = null;

			try
			{
				// A missing file or malformed XML ends Load with false before any field is
				// changed.
				myDoc.Load(xmlFilePath);
			}
			catch
			{
				return false;
			}

			// load data from XML file
			XmlNode profileNode = myDoc.SelectSingleNode("Settings");
			// The root element must be named Settings, as Save writes it; otherwise nothing is
			// read.
			if (profileNode == null)
			{
				return false;
			}

			#region Version

			XmlNode versionNode = profileNode.SelectSingleNode("LastVersion");
			// Each element is optional. A missing node leaves the field at its current value, so
			// partial files load whatever they contain.
			if (versionNode != null && versionNode.InnerText != null)
			{
				lastVersion = versionNode.InnerText;
			}

			#endregion

			#region MyValnotix

			XmlNode myValnotixNode = profileNode.SelectSingleNode("MyValnotix");
			if (myValnotixNode != null)
			{
				XmlNode userNode = myValnotixNode.SelectSingleNode("Login");
				if (userNode != null && userNode.InnerText != null)
				{
					myValnotixLogin = userNode.InnerText;
				}

				XmlNode passwordNode = myValnotixNode.SelectSingleNode("Password");
				if (passwordNode != null && passwordNode.InnerText != null)
				{
					// Copied as stored; decoding happens only when MyValnotixPassword is read.
					myValnotixPassword = passwordNode.InnerText;
				}
			}

			#endregion

			#region Geocaching

			XmlNode geocachingNode = profileNode.SelectSingleNode("Geocaching");
			if (geocachingNode != null)
			{
				XmlNode userNode = geocachingNode.SelectSingleNode("Login");
				if (userNode != null && userNode.InnerText != null)
				{
					geocachingComLogin = userNode.InnerText;
				}

				XmlNode passwordNode = geocachingNode.SelectSingleNode("Password");
				if (passwordNode != null && passwordNode.InnerText != null)
				{
					geocachingComPassword = passwordNode.InnerText;
				}

				XmlNode regionalcachesNode = geocachingNode.SelectSingleNode("RegionalCaches");
				if (regionalcachesNode != null && regionalcachesNode.InnerText != null)
				{
					// Boolean.Parse accepts "True" or "False" in any case, with surrounding white
					// space. Other text throws, and with no handler here the exception leaves Load
					// and the constructor after the earlier fields are already set.
					geocachingComRegionalCaches = Boolean.Parse(regionalcachesNode.InnerText);
				}
			}

			#endregion

			#region DigitalGlobe

			XmlNode digitalGlobeNode = profileNode.SelectSingleNode("DigitalGlobe");
			if (digitalGlobeNode != null)
			{
				XmlNode userNode = digitalGlobeNode.SelectSingleNode("Login");
				if (userNode != null && userNode.InnerText != null)
				{
					digitalGlobeLogin = userNode.InnerText;
				}

				XmlNode passwordNode = digitalGlobeNode.SelectSingleNode("Password");
				if (passwordNode != null && passwordNode.InnerText != null)
				{
					digitalGlobePassword = passwordNode.InnerText;
				}
			}

			#endregion

			#region National Geographic

			XmlNode natGeoNode = profileNode.SelectSingleNode("NationalGeographic");
			if (natGeoNode != null)
			{
				XmlNode userNode = natGeoNode.SelectSingleNode("Login");
				if (userNode != null && userNode.InnerText != null)
				{
					nationalGeographicLogin = userNode.InnerText;
				}

				XmlNode passwordNode = natGeoNode.SelectSingleNode("Password");
				if (passwordNode != null && passwordNode.InnerText != null)
				{
					nationalGeographicPassword = passwordNode.InnerText;
				}

				// National Geograhical EULA agreement view skip
				XmlNode EULAKeyNode = natGeoNode.SelectSingleNode("ShowEULA");
				if (EULAKeyNode != null)
				{
					// Compared with "False" exactly and case-sensitively. Any other text,
					// including an empty element, sets the EULA flag to true.
					if (EULAKeyNode.InnerText == false.ToString())
					{
						nationalGeographicEULA = false;
					}
					else
					{
						nationalGeographicEULA = true;
					}
				}
			}

			#endregion

			#region Settings

			// Welcome window
			XmlNode welcomeWindowNode = profileNode.SelectSingleNode("ShowWelcomeWindow");
			if (welcomeWindowNode != null && welcomeWindowNode.InnerText != null)
			{
				// Same rule written with a literal: only the exact text "False" clears the flag.
				if (welcomeWindowNode.InnerText == "False")
				{
					showWelcomeWindow = false;
				}
				else
				{
					showWelcomeWindow = true;
				}
			}

			// No show message about VPL compatibility
			XmlNode showVPLiteMessageNode = profileNode.SelectSingleNode("ShowVPLiteMessage");
			if (showVPLiteMessageNode != null)
			{
				if (showVPLiteMessageNode.InnerText == false.ToString())
				{
					vpLiteMessage = false;
				}
				else
				{
					vpLiteMessage = true;
				}
			}

			// No show message about file exist
			XmlNode showOverwriteDataMessageNode = profileNode.SelectSingleNode("ShowOverwriteDataMessage");
			if (showOverwriteDataMessageNode != null)
			{
				if (showOverwriteDataMessageNode.InnerText == false.ToString())
				{
					overwriteDataMessage = false;
				}
				else
				{
					overwriteDataMessage = true;
				}
			}

			XmlNode showQuickTimeMessageNode = profileNode.SelectSingleNode("ShowQuickTimeMessage");
			if (showQuickTimeMessageNode != null)
			{
				if (showQuickTimeMessageNode.InnerText == false.ToString())
				{
					showQuickTimeMessage = false;
				}
				else
				{
					showQuickTimeMessage = true;
				}
			}

			// The selected skin for the map
			XmlNode selectedMapSkinNode = profileNode.SelectSingleNode("SelectedMapSkin");
			// An empty element clears the skin to null, just as a missing one does. Non-empty
			// text, including "Off", is kept.
			if (selectedMapSkinNode != null && selectedMapSkinNode.InnerText != "")
			{
				selectedMapSkin = selectedMapSkinNode.InnerText;
			}
			else
			{
				selectedMapSkin = null;
			}

			// Access token
			XmlNode skinHeaderNode = profileNode.SelectSingleNode("AccessToken");
			if (skinHeaderNode != null && skinHeaderNode.InnerText != "")
			{
				accessToken = skinHeaderNode.InnerText;
			}
			else
			{
				accessToken = null;
			}

			XmlNode trackLogIconNode = profileNode.SelectSingleNode("TrackLogIcon");
			// Resets to Arrow even when the node is missing, unlike the flags above, which keep
			// their current value in that case.
			if (trackLogIconNode != null && trackLogIconNode.InnerText == "Car")
			{
				TrackLogIcon = TrackLogIconType.Car;
			}
			else
			{
				TrackLogIcon = TrackLogIconType.Arrow;
			}

			XmlNode MapEngineAutomaticPanNode = profileNode.SelectSingleNode("AutoPan");
			if (MapEngineAutomaticPanNode != null)
			{
				// Writes straight into the shared static properties, so loading a profile changes
				// these map settings for all code that reads ModelManager, not just this object.
				if (MapEngineAutomaticPanNode.InnerText == false.ToString())
				{
					MapSend.Tracks.ModelManager.AutoPan = false;
				}
				else
				{
					MapSend.Tracks.ModelManager.AutoPan = true;
				}
			}

			XmlNode MapEngineTrackOrientationNode = profileNode.SelectSingleNode("AutoOrientation");
			if (MapEngineTrackOrientationNode != null)
			{
				if (MapEngineTrackOrientationNode.InnerText == false.ToString())
				{
					MapSend.Tracks.ModelManager.TrackUp = false;
				}
				else
				{
					MapSend.Tracks.ModelManager.TrackUp = true;
				}
			}

			XmlNode MapEngineNorthOrientationNode = profileNode.SelectSingleNode("NorthUp");
			if (MapEngineNorthOrientationNode != null)
			{
				if (MapEngineNorthOrientationNode.InnerText == false.ToString())
				{
					MapSend.Tracks.ModelManager.NorthUp = false;
				}
				else
				{
					MapSend.Tracks.ModelManager.NorthUp = true;
				}
			}

			XmlNode skipLoadingImagesNode = profileNode.SelectSingleNode("SkipLoadingImages");
			if (skipLoadingImagesNode != null && skipLoadingImagesNode.InnerText != null)
			{
				// The reverse of the message-flag rule: only the exact text "True" turns this on,
				// and anything else, such as "true", turns it off.
				if (skipLoadingImagesNode.InnerText == true.ToString())
				{
					skipLoadingImages = true;
				}
				else
				{
					skipLoadingImages = false;
				}
			}

			XmlNode regionalCachesModeNode = profileNode.SelectSingleNode("RegionalCachesMode");
			if (regionalCachesModeNode != null && regionalCachesModeNode.InnerText != null)
			{
				if (regionalCachesModeNode.InnerText == true.ToString())
				{
					regionalCachesMode = true;
				}
				else
				{
					regionalCachesMode = false;
				}
			}

			#endregion

			return true;
		}
	}
}
