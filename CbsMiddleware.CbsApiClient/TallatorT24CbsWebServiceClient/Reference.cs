using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Web.Services.Protocols;
using System;
using System.Web.Services;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorCbsWebServiceMiddlewareMock;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorT24CbsWebServiceClient {
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="rtgsChannelSoapBinding", Namespace="http://corebank-channel.example/")]
    public class rtgsChannel : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CallrtgsChannelOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public rtgsChannel() {
            this.Url = global::Allavo.Bacps.CbsMiddleware.CbsApiClient.Properties.Settings.Default.CbsMiddleware_CbsApiClient_TallatorT24CbsWebServiceClient_rtgsChannel;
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
        [SoapDocumentMethodAttribute("", RequestElementName="rtgsChannel", RequestNamespace="http://corebank-channel.example/", ResponseElementName="rtgsChannelResponse", ResponseNamespace="http://corebank-channel.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CallrtgsChannel([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string Apirefno, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string Method, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string Param, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string APIUser, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string APIPass) {
            object[] results = this.Invoke("CallrtgsChannel", new object[] {
                        Apirefno,
                        Method,
                        Param,
                        APIUser,
                        APIPass});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CallrtgsChannelAsync(string Apirefno, string Method, string Param, string APIUser, string APIPass) {
            this.CallrtgsChannelAsync(Apirefno, Method, Param, APIUser, APIPass, null);
        }
        
        /// <remarks/>
        public void CallrtgsChannelAsync(string Apirefno, string Method, string Param, string APIUser, string APIPass, object userState) {
            if ((this.CallrtgsChannelOperationCompleted == null)) {
                this.CallrtgsChannelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCallrtgsChannelOperationCompleted);
            }
            this.InvokeAsync("CallrtgsChannel", new object[] {
                        Apirefno,
                        Method,
                        Param,
                        APIUser,
                        APIPass}, this.CallrtgsChannelOperationCompleted, userState);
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
}
