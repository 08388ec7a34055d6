/*
 * Numeric failure codes: 999 for internal errors, 501 to 504 for HTTP, timeout and SOAP problems.
 */
namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration
{
    public enum ApiHelperErrorCode
    {
        InternalSystemError = 999,
        HttpResponseNotFound = 501,
        HttpWebException = 502,
        HttpConnectionTimeOut = 503,
        SoapServiceException = 504
    }
}
