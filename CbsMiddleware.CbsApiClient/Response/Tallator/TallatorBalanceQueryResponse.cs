/*
 * Holds the account title and balance as trimmed strings taken by position from a balance query
 * reply, plus the call's error status.
 */
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Response.Tallator
{
    public class TallatorBalanceQueryResponse: ICbsApiCallerReponse
    {
        public CbsApiClientResponseBase ServerResultStatus { get; set; }
        public string AccountTitle { get; set; }
        public string AccountBalance { get; set; }
    }
}
