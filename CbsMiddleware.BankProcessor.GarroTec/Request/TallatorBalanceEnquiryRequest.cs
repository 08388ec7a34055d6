/*
 * Adds a branch code to the shared balance enquiry request.
 */
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request
{
    public class TallatorBalanceEnquiryRequest : T24BalanceEnquiryRequest
    {
        public string InternalBranchCode { get; set; }
    }
}
