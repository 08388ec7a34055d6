/*
 * Adds branch, payment-detail and transaction-number fields to the shared transfer request; the
 * edit and validate processors read all three.
 */
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request
{
    public class CbsFtRequestParam : T24FtRequest
    {
        /// <summary>
        /// Whatever the base type would log, this request always reports only N/A.
        /// </summary>
        public override string ToLogString
        {
            get { return "N/A"; }
        }
        public string InternalBranchCode { get; set; }
        public string PaymentDetails { get; set; }
        public string CbsTransactionNumber { get; set; }
    }
}
