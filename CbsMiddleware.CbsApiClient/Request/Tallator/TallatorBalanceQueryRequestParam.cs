/*
 * Carries an account number for a balance query. Its log string is empty, so nothing from it is
 * logged.
 */
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator
{
    public class TallatorBalanceQueryRequestParam:ICbsApiCallerRequest
    {
        public string AccountNumber { get; set; }
        public string ToLogString()
        {
            return string.Empty;
        }
    }
}
