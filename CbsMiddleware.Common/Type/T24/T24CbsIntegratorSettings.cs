/*
 * Base settings for a core-banking integrator: service URLs for outward and inward transfers and
 * collections, a request timeout, and a provider name that each subclass must supply.
 */
namespace Allavo.Bacps.CbsMiddleware.Common.Type.T24
{
    public abstract class T24CbsIntegratorSettings
    {
        public string OutwardFtRequestUrl { get; set; }
        public string OutwardFtAuthorizationUrl { get; set; }

        public string OutwardCollectionRequestUrl { get; set; }
        public string OutwardCollectionAuthorizationUrl { get; set; }

        public string InwardFtRequestUrl { get; set; }
        public string InwardFtAuthorizationUrl { get; set; }

        public int ApiRequestTimeout { get; set; }

        public abstract string CbsProviderName { get; }
    }
}
