using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Web.Services.Protocols;
using System;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorCbsWebServiceMiddlewareMock {
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="rtgsChannelSoap", Namespace="http://tempuri.org/")]
    public class rtgsChannel : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CallrtgsChannelOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public rtgsChannel() {
            this.Url = global::Allavo.Bacps.CbsMiddleware.CbsApiClient.Properties.Settings.Default.CbsMiddleware_CbsApiClient_TallatorCbsWebServiceMiddlewareMock_CbsWebService;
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
        
        /// <remarks/>
        public event CallrtgsChannelCompletedEventHandler CallrtgsChannelCompleted;
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://tempuri.org/CallrtgsChannel", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CallrtgsChannel(string Apirefno, string Method, string Param, string APIUser, string APIPassword) {
            object[] results = this.Invoke("CallrtgsChannel", new object[] {
                        Apirefno,
                        Method,
                        Param,
                        APIUser,
                        APIPassword});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CallrtgsChannelAsync(string Apirefno, string Method, string Param, string APIUser, string APIPassword) {
            this.CallrtgsChannelAsync(Apirefno, Method, Param, APIUser, APIPassword, null);
        }
        
        /// <remarks/>
        public void CallrtgsChannelAsync(string Apirefno, string Method, string Param, string APIUser, string APIPassword, object userState) {
            if ((this.CallrtgsChannelOperationCompleted == null)) {
                this.CallrtgsChannelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCallrtgsChannelOperationCompleted);
            }
            this.InvokeAsync("CallrtgsChannel", new object[] {
                        Apirefno,
                        Method,
                        Param,
                        APIUser,
                        APIPassword}, this.CallrtgsChannelOperationCompleted, userState);
        }
        
        private void OnCallrtgsChannelOperationCompleted(object arg) {
            if ((this.CallrtgsChannelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CallrtgsChannelCompleted(this, new CallrtgsChannelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class CallrtgsChannelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CallrtgsChannelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
