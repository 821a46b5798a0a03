namespace MapSend.DGService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="Valnotix")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback authenticateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback vantagepoint_digitalglobe_v1OperationCompleted;
        
        public event authenticateUserCompletedEventHandler authenticateUserCompleted;
        
        public event vantagepoint_digitalglobe_v1CompletedEventHandler vantagepoint_digitalglobe_v1Completed;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Service() {
            this.Url = MapSend.Properties.Settings.Default.VantagePoint_com_valnotixgps_dev_mws_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Valnotix/authenticateUser", RequestNamespace="Valnotix", ResponseNamespace="Valnotix", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string authenticateUser(string username, string password) {
            object[] results = this.Invoke("authenticateUser", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        public void authenticateUserAsync(string username, string password) {
            this.authenticateUserAsync(username, password, null);
        }
        
        public void authenticateUserAsync(string username, string password, object userState) {
            if ((this.authenticateUserOperationCompleted == null)) {
                this.authenticateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnauthenticateUserOperationCompleted);
            }
            this.InvokeAsync("authenticateUser", new object[] {
                        username,
                        password}, this.authenticateUserOperationCompleted, userState);
        }
        
        private void OnauthenticateUserOperationCompleted(object arg) {
            if ((this.authenticateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.authenticateUserCompleted(this, new authenticateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Valnotix/vantagepoint_digitalglobe_v1", RequestNamespace="Valnotix", ResponseNamespace="Valnotix", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string vantagepoint_digitalglobe_v1(string email, string password) {
            object[] results = this.Invoke("vantagepoint_digitalglobe_v1", new object[] {
                        email,
                        password});
            return ((string)(results[0]));
        }
        
        public void vantagepoint_digitalglobe_v1Async(string email, string password) {
            this.vantagepoint_digitalglobe_v1Async(email, password, null);
        }
        
        public void vantagepoint_digitalglobe_v1Async(string email, string password, object userState) {
            if ((this.vantagepoint_digitalglobe_v1OperationCompleted == null)) {
                this.vantagepoint_digitalglobe_v1OperationCompleted = new System.Threading.SendOrPostCallback(this.Onvantagepoint_digitalglobe_v1OperationCompleted);
            }
            this.InvokeAsync("vantagepoint_digitalglobe_v1", new object[] {
                        email,
                        password}, this.vantagepoint_digitalglobe_v1OperationCompleted, userState);
        }
        
        private void Onvantagepoint_digitalglobe_v1OperationCompleted(object arg) {
            if ((this.vantagepoint_digitalglobe_v1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.vantagepoint_digitalglobe_v1Completed(this, new vantagepoint_digitalglobe_v1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class authenticateUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal authenticateUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class vantagepoint_digitalglobe_v1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal vantagepoint_digitalglobe_v1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
