/*
 * Balance enquiry result: the shared error status plus the account holder name and the balance,
 * both kept as strings.
 */
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24
{
    public class T24CbsBalanceEnquiryResponse: IT4ResponseData
    {
        public CbsResponseBase CbsResponseBase { get; set; }
        public string AccountHolderName { get; set; }
        public string AccountBalance { get; set; }
    }
}
