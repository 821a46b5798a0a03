namespace MapSend.AUService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AUServiceSoap", Namespace="http://tempuri.org/")]
    public class AUService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback IsLastVersionOperationCompleted;
        private System.Threading.SendOrPostCallback GetVersionInfosOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;
        /// <remarks/>
        public AUService() {
            this.Url = global::MapSend.Properties.Settings.Default.VantagePoint_AUService_AUService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event IsLastVersionCompletedEventHandler IsLastVersionCompleted;
        
        /// <remarks/>
        public event GetVersionInfosCompletedEventHandler GetVersionInfosCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsLastVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode IsLastVersion(System.Xml.XmlNode GUID, string Language) {
            object[] results = this.Invoke("IsLastVersion", new object[] {
                        GUID,
                        Language});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void IsLastVersionAsync(System.Xml.XmlNode GUID, string Language) {
            this.IsLastVersionAsync(GUID, Language, null);
        }
        
        /// <remarks/>
        public void IsLastVersionAsync(System.Xml.XmlNode GUID, string Language, object userState) {
            if ((this.IsLastVersionOperationCompleted == null)) {
                this.IsLastVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsLastVersionOperationCompleted);
            }
            this.InvokeAsync("IsLastVersion", new object[] {
                        GUID,
                        Language}, this.IsLastVersionOperationCompleted, userState);
        }
        
        private void OnIsLastVersionOperationCompleted(object arg) {
            if ((this.IsLastVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsLastVersionCompleted(this, new IsLastVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetVersionInfos", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetVersionInfos(System.Xml.XmlNode GUID, string Language) {
            object[] results = this.Invoke("GetVersionInfos", new object[] {
                        GUID,
                        Language});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionInfosAsync(System.Xml.XmlNode GUID, string Language) {
            this.GetVersionInfosAsync(GUID, Language, null);
        }
        
        /// <remarks/>
        public void GetVersionInfosAsync(System.Xml.XmlNode GUID, string Language, object userState) {
            if ((this.GetVersionInfosOperationCompleted == null)) {
                this.GetVersionInfosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionInfosOperationCompleted);
            }
            this.InvokeAsync("GetVersionInfos", new object[] {
                        GUID,
                        Language}, this.GetVersionInfosOperationCompleted, userState);
        }
        
        private void OnGetVersionInfosOperationCompleted(object arg) {
            if ((this.GetVersionInfosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionInfosCompleted(this, new GetVersionInfosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IsLastVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsLastVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetVersionInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetVersionInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
}
