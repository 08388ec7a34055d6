/*
 * Holds integrator settings as public fields: inputter and authorizer credentials, web service
 * URL, template directory and middleware API user, password, reference number and method name.
 */
using Allavo.Bacps.CbsMiddleware.Common.Type.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type
{
    public class TallatorCbsIntegratorSettings : T24CbsIntegratorSettings
    {
        public string CbsInputterUserid;
        public string CbsAuthorizerUserId;
        public string CbsInputterPassword;
        public string CbsdAuthorizerPassword;
        public string WebServiceUrl;
        public string CbsInputStringTemplateDir;
        public string CbsMiddlewareApiUserId;
        public string CbsMiddlewareApiPassword;
        public string CbsMiddlewareApiRefNo;
        public string CbsMiddlewareApiMethodName;

        /// <summary>
        /// The name this settings type gives for the provider is always this fixed string.
        /// </summary>
        public override string CbsProviderName { get { return "LannorenT24CbsProvider"; } }
    }
}
