using LorvoFen.Extensions;
using Allavo.Bacps.CbsMiddleware.Common.Dto;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response
{
    public class CbsOutwardAuthorizationResponse: T24CbsResponse
    {
        public string OutwardCcNo { get; set; }
        public CbsOutwardAuthorizationResponse()
        {
        }
    }
}
