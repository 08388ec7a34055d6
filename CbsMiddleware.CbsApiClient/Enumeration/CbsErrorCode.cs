/*
 * Two numeric error codes: 100 for a generic error and 40 for an invalid response format.
 */
namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration
{
    public enum CbsErrorCode
    {
        CbsGenericError = 100,

        InvalidResponseFormat = 40
    }
}
