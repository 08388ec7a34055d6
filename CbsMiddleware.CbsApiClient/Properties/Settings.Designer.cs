namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://10.99.99.123:9090/ibankingApi/rtgsChannel/rtgsChannel")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string CbsMiddleware_CbsApiClient_TallatorT24CbsWebServiceClient_rtgsChannel {
            get {
                return ((string)(this["CbsMiddleware_CbsApiClient_TallatorT24CbsWebServiceClient_rtgsChannel"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:13130/rtgsChannel.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string CbsMiddleware_CbsApiClient_TallatorCbsWebServiceMiddlewareMock_CbsWebService {
            get {
                return ((string)(this["CbsMiddleware_CbsApiClient_TallatorCbsWebServiceMiddlewareMock_CbsWebService"]));
            }
        }
    }
}
