/*
 * Extends the T24 CBS response with remarks, which the outward FT processor fills on success.
 */
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response
{
    public class CbsApiResult : T24CbsResponse
    {
        public string CbsRemarks { get; set; }
    }
}
