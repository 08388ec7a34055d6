/*
 * Balance enquiry request carrying only an account number; ToLogString can be set only from inside
 * this class.
 */
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24
{
    public class T24BalanceEnquiryRequest: IT24RequestData
    {
        public string AccountNumber { get; set; }
        
        public string ToLogString { get; private set; }
    }
}
