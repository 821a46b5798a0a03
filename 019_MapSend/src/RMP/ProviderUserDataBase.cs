/*
 * Holds the account state shared by map-data providers: the devices parsed from the server's
 * subscription XML, which device is active, and a daily byte allowance that resets when the
 * calendar day changes. Derived classes supply the login, the URLs and the server request. They
 * also fill deviceInfoList through ParseUserData and choose the active device by index. Changes to
 * the allowance are announced through CurrentLimitChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace MapSend.RMP {
    public abstract class ProviderUserDataBase {

        public enum QueryResult {
            ConnectingError, LoginError, Ok
        }

        /// <summary>
        /// 1073741824 bytes is 2^30, that is 1 GiB per day.
        /// </summary>
        private const double dailyLimit = 1073741824; //byte
        private double currentLimit = dailyLimit;
        /// <summary>
        /// The day of the last reset, compared by year and day of year, so the allowance resets at
        /// local midnight.
        /// </summary>
        private DateTime currentLimitDate = DateTime.Now;
        public delegate void CurrentLimitChangedEventHandler();
        private CurrentLimitChangedEventHandler curLimChanged;

        protected List<DeviceInfo> deviceInfoList = new List<DeviceInfo>();
        /// <summary>
        /// -1 means no device is selected; ActiveDevice returns null for it and for any index
        /// outside the list.
        /// </summary>
        protected int selectedDevice = -1;
        protected MapSend.Discover.MyProfile myProfile;
        protected DateTime connectTime = DateTime.MinValue;

        protected readonly string providerName = "";
        private string localizationProviderName = "";
        private string localizationProductName = "";
        private string localizationCopyright = "";

        protected ProviderUserDataBase(MapSend.Discover.MyProfile myProfile, string providerName,
                string localizationProviderName, string localizationProductName, string localizationCopyright) {
            this.myProfile = myProfile;
            this.providerName = providerName;
            this.localizationProviderName = localizationProviderName;
            this.localizationProductName = localizationProductName;
            this.localizationCopyright = localizationCopyright;
        }

        public string ProviderName {
            get {
                return providerName;
            }
        }

        public double DailyLimit {
            get {
                return dailyLimit;
            }
        }
        public double CurrentLimit {
            get {
                DateTime curDate = DateTime.Now;
                // Reading the allowance on a new day refills it to the full daily limit. The event
                // is not raised for this refill.
                if (currentLimitDate.Year != curDate.Year || currentLimitDate.DayOfYear != curDate.DayOfYear) {
                    currentLimitDate = DateTime.Now;
                    currentLimit = DailyLimit;
                }
                return currentLimit;
            } set {
                DateTime curDate = DateTime.Now;
                // On a new day the setter moves the date forward without refilling, so the
                // assigned value replaces the previous day's balance.
                if (currentLimitDate.Year != curDate.Year || currentLimitDate.DayOfYear != curDate.DayOfYear) {
                    currentLimitDate = curDate;
                }
                // The value is clamped to the range 0 to dailyLimit, so assigning 2e9 stores
                // 1073741824 and assigning -5 stores 0.
                if (value < 0) value = 0;
                if (value > dailyLimit) value = dailyLimit;
                bool changed = true;
                // Listeners are notified only when the stored value actually changes after
                // clamping.
                if (currentLimit == value) {
                    changed = false;
                }
                currentLimit = value;
                if (changed && curLimChanged != null) {
                    curLimChanged();
                }
            }
        }
        public DateTime CurrentLimitDate {
            get {
                return currentLimitDate;
            }
            set {
                currentLimitDate = value;
            }
        }
        public DateTime ConnectTime {
            get {
                return connectTime;
            }
        }

        public string LocalizationProviderName {
            get {
                return localizationProviderName;
            }
        }

        public string LocalizationProductName {
            get {
                return localizationProductName;
            }
        }

        public string LocalizationCopyright {
            get {
                return localizationCopyright;
            }
        }

        public ReadOnlyCollection<DeviceInfo> DeviceInfoList {
            get {
                // Callers get a read-only view of the live list, so later parsing shows through an
                // earlier reference.
                return deviceInfoList.AsReadOnly();
            }
        }

        public abstract void SetActiveDevice(int index);

        public DeviceInfo ActiveDevice {
            get {
                if (selectedDevice < 0 || selectedDevice >= deviceInfoList.Count) {
                    return null;
                }
                return deviceInfoList[selectedDevice];
            }
        }
        public enum RegistrationStatus { Expired, Subscribed };
        public class DeviceInfo {
            public string Model = "";
            public string SerialNumber = "";
            public string ContentType = "";
            public string ExpirationDate = "";
            public string Description = "";

            public DeviceInfo() {
            }
            public DeviceInfo(string model, string sn, DateTime expiration) {
                Model = model;
                // The date is stored as culture-dependent short-date text, which RegStatus parses
                // again with the current culture.
                ExpirationDate = expiration.ToShortDateString();
                SerialNumber = sn;
            }

            /// <summary>
            /// Returns status of subscription wrp to connectTime (time of 
            /// last connection to server)
            /// </summary>
            /// <param name="connectTime"></param>
            /// <returns></returns>
            public RegistrationStatus RegStatus(DateTime connectTime) {
                // An empty, null or unparseable expiration counts as Expired. An expiration equal
                // to connectTime still counts as Subscribed, because only an earlier date expires.
                try {
                    if (ExpirationDate == null || ExpirationDate == "") {
                        return RegistrationStatus.Expired;
                    } else {
                        DateTime dt = DateTime.Parse(ExpirationDate);
                        if (dt < connectTime) {
                            return RegistrationStatus.Expired;
                        } else {
                            return RegistrationStatus.Subscribed;
                        }
                    }
                } catch {
                    return RegistrationStatus.Expired;
                }
            }
        }

        public event CurrentLimitChangedEventHandler CurrentLimitChanged {
            // The event is backed by the private curLimChanged delegate, which the CurrentLimit
            // setter invokes.
            add { curLimChanged += value; }
            remove { curLimChanged -= value; }
        }
        
        public abstract string Login {
            get;
            set;
        }
        public abstract string Password {
            get;
            set;
        }

        public abstract QueryResult RequestUserData(string username, string password);
        protected abstract string ServiceUrl {
            get;
        }

        public abstract string PurchaseUrl {
            get;
        }


        protected void ParseUserData(XmlDocument doc) {
            // The root must contain a subscriptions element; only the reads of individual fields
            // are guarded.
            XmlNode subscriptions = doc.DocumentElement.SelectSingleNode("subscriptions");
            XmlNodeList subscriptionList = subscriptions.SelectNodes("subscription");

            // Devices are appended to any already in the list. A missing child element throws when
            // InnerText is read, the empty catch swallows it, and that field keeps its default
            // empty string.
            foreach (XmlNode subscription in subscriptionList) {
                DeviceInfo di = new DeviceInfo();
                try {
                    di.ContentType = subscription.SelectSingleNode("ContentType").InnerText;
                } catch {
                }
                try {
                    di.Description = subscription.SelectSingleNode("Description").InnerText;
                } catch {
                }
                try {
                    di.ExpirationDate = subscription.SelectSingleNode("ExpirationDate").InnerText;
                } catch {
                }
                try {
                    di.SerialNumber = subscription.SelectSingleNode("SerialNumber").InnerText;
                } catch {
                }
                try {
                    di.Model = subscription.SelectSingleNode("Model").InnerText;
                } catch {
                }
                deviceInfoList.Add(di);
            }
        }


    }
}
