namespace MapSend.NGService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="Valnotix")]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback authenticateUserOperationCompleted;
        private System.Threading.SendOrPostCallback vantagepoint_digitalglobe_v1OperationCompleted;
        private System.Threading.SendOrPostCallback vantagepoint_nationalgeographic_v1OperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Service() {
            this.Url = global::MapSend.Properties.Settings.Default.VantagePoint_NGService1_Service;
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
        public event authenticateUserCompletedEventHandler authenticateUserCompleted;
        
        /// <remarks/>
        public event vantagepoint_digitalglobe_v1CompletedEventHandler vantagepoint_digitalglobe_v1Completed;
        
        /// <remarks/>
        public event vantagepoint_nationalgeographic_v1CompletedEventHandler vantagepoint_nationalgeographic_v1Completed;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Valnotix/authenticateUser", RequestNamespace="Valnotix", ResponseNamespace="Valnotix", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string authenticateUser(string username, string password) {
            object[] results = this.Invoke("authenticateUser", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void authenticateUserAsync(string username, string password) {
            this.authenticateUserAsync(username, password, null);
        }
        
        /// <remarks/>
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

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Valnotix/vantagepoint_digitalglobe_v1", RequestNamespace="Valnotix", ResponseNamespace="Valnotix", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string vantagepoint_digitalglobe_v1(string email, string password) {
            object[] results = this.Invoke("vantagepoint_digitalglobe_v1", new object[] {
                        email,
                        password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void vantagepoint_digitalglobe_v1Async(string email, string password) {
            this.vantagepoint_digitalglobe_v1Async(email, password, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Valnotix/vantagepoint_nationalgeographic_v1", RequestNamespace="Valnotix", ResponseNamespace="Valnotix", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string vantagepoint_nationalgeographic_v1(string email, string password) {
            object[] results = this.Invoke("vantagepoint_nationalgeographic_v1", new object[] {
                        email,
                        password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void vantagepoint_nationalgeographic_v1Async(string email, string password) {
            this.vantagepoint_nationalgeographic_v1Async(email, password, null);
        }
        
        /// <remarks/>
        public void vantagepoint_nationalgeographic_v1Async(string email, string password, object userState) {
            if ((this.vantagepoint_nationalgeographic_v1OperationCompleted == null)) {
                this.vantagepoint_nationalgeographic_v1OperationCompleted = new System.Threading.SendOrPostCallback(this.Onvantagepoint_nationalgeographic_v1OperationCompleted);
            }
            this.InvokeAsync("vantagepoint_nationalgeographic_v1", new object[] {
                        email,
                        password}, this.vantagepoint_nationalgeographic_v1OperationCompleted, userState);
        }
        
        private void Onvantagepoint_nationalgeographic_v1OperationCompleted(object arg) {
            if ((this.vantagepoint_nationalgeographic_v1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.vantagepoint_nationalgeographic_v1Completed(this, new vantagepoint_nationalgeographic_v1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public delegate void authenticateUserCompletedEventHandler(object sender, authenticateUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class authenticateUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal authenticateUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void vantagepoint_digitalglobe_v1CompletedEventHandler(object sender, vantagepoint_digitalglobe_v1CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class vantagepoint_digitalglobe_v1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal vantagepoint_digitalglobe_v1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void vantagepoint_nationalgeographic_v1CompletedEventHandler(object sender, vantagepoint_nationalgeographic_v1CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class vantagepoint_nationalgeographic_v1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal vantagepoint_nationalgeographic_v1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
