/*
 * Authorization response that adds the outward CC number, which the authorization processor fills
 * only on success.
 */
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response
{
    public class CbsOutwardAuthorizationResponse: T24CbsResponse
    {
        public string OutwardCcNo { get; set; }
    }
}
