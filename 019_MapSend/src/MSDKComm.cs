/*
 * Checks an RSA signature before handing out an object that lets an external caller attach map
 * files to the running application. QueryMSDKInterface verifies that the supplied bytes sign a
 * text built from today's date, and only then returns a CMSDKInterface. That object's AttachMap
 * hands the path to the shared static MapSendContext on the UI thread, so that context must be
 * assigned before any call arrives.
 */
using System;
using System.Windows.Forms;
using System.Text;

using MapEngine;
using VPInterface;
using UserObjectsBase;

namespace MapSend
{
	// COM API class
	internal class MSDKComm : MarshalByRefObject, VPInterface.IVPInterface
	{
		// placeholder: RSA public key modulus used to verify authorization data
		private static readonly byte[] AuthorizationKeyModulus = new byte[256];

		#region IVPInterface Members
		/// <summary>
		/// Every failure ends in VPCommException with code -3. Null or empty data gives the
		/// empty-key message; a bad signature, or any exception during key import or verification,
		/// gives the wrong-key message.
		/// </summary>
		public object QueryMSDKInterface(byte[] AuthorizationData)
		{
			if ((AuthorizationData != null) && (AuthorizationData.Length > 0))
			{
				try
				{
					System.Text.ASCIIEncoding encoding = new ASCIIEncoding();
					System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
                    System.Security.Cryptography.RSAParameters rsaParams = new System.Security.Cryptography.RSAParameters();

                    // Public key only
                    rsaParams.D = null;
                    rsaParams.DP = null;
                    rsaParams.DQ = null;
                    rsaParams.Exponent = new byte[] { 0x01, 0x00, 0x01 };
                    rsaParams.InverseQ = null;
                    rsaParams.Modulus = AuthorizationKeyModulus;
                    rsaParams.P = null;
                    rsaParams.Q = null;

                    // With the private fields left null, the provider gets a key that can verify
                    // signatures but not create them.
                    rsa.ImportParameters(rsaParams);

                    // The signed text is "MSDK " plus today's local date, so a given signature
                    // verifies only on that calendar day.
                    string dateString = Date2String(DateTime.Today);
                    byte[] bText = encoding.GetBytes("MSDK " + dateString);

                    if (rsa.VerifyData(bText, new System.Security.Cryptography.SHA1CryptoServiceProvider(), AuthorizationData))
                    {
                        return new CMSDKInterface();
                    }
                    else
                    {
                        // This throw is inside the try, so the catch below replaces it with an
                        // identical exception.
                        throw new VPInterface.VPCommException(-3, Properties.Resources.stringMSDKErrWrongKey);
                    }
                }
                catch (System.Exception)
                {
                    throw new VPInterface.VPCommException(-3, Properties.Resources.stringMSDKErrWrongKey);
                }
            }
            else
            {
                throw new VPInterface.VPCommException(-3, Properties.Resources.stringMSDKErrEmptyKey);
            }
        }

        public string VPVersion { get { return Utils.Common.ApplicationVersion; } }
        #endregion

        #region Utility...
        /// <summary>
        /// Produces month.day.year with two-digit month and day; for example, month 7 and day 9
        /// give "07.09." followed by the year. A year below 100 gets a "20" prefix.
        /// </summary>
        private string Date2String(DateTime date)
        {
            string vDay, vMonth, vYear;

            vDay = (date.Day >= 10 ? date.Day.ToString() : "0" + date.Day.ToString());
            vMonth = (date.Month >= 10 ? date.Month.ToString() : "0" + date.Month.ToString());
            vYear = (date.Year >= 100 ? date.Year.ToString() : "20" + date.Year.ToString());

            return vMonth + "." + vDay + "." + vYear;
        }
        #endregion

        public MSDKComm() { }
    }

	// MSDK class
	internal class CMSDKInterface : MarshalByRefObject, VPInterface.IMSDKInterface
	{
		/// <summary>
		/// Static, so every CMSDKInterface shares one context; OnAttachMap dereferences it.
		/// </summary>
		public static MapSendContext mapSendContext;
        private string mapPath;
        private bool isMapActive;

		#region IMSDKInterface Members
		/// <summary>
		/// The arguments are stored in fields because OnAttachMap takes no parameters and may rerun
		/// on the UI thread through Invoke.
		/// </summary>
		public void AttachMap(string mapPath, bool isActive)
		{
            if (mapPath.Length == 0)
                throw new VPInterface.VPCommException(-1, Properties.Resources.stringMSDKErrEmptyPath);

            this.mapPath = mapPath;
            this.isMapActive = isActive;

            OnAttachMap();
		}

        private delegate void OnAttachMapDelegate();
        private void OnAttachMap()
        {
            // Invoke runs the method synchronously on the UI thread and rethrows its exceptions
            // here, so the caller still receives the -2 error.
            if (MainFrame2007.Instance.InvokeRequired)
            {
                MainFrame2007.Instance.Invoke(new OnAttachMapDelegate(OnAttachMap));
                return;
            }
            string err = "";
            // A null result means AddMap failed and put its reason in err. On success, listeners
            // are told that the map set changed.
            MapInfo map = mapSendContext.AddMap(mapPath, isMapActive, false, ref err);

            if (map != null)
                mapSendContext.RaiseMapsContainerChanged(null);
            else
                throw new VPInterface.VPCommException(-2, err);
        }

        #endregion

    }
}
