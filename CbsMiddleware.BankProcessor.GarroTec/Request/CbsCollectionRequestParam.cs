/*
 * Adds a branch code to the shared outward collection request; the collection processor writes it
 * into its template.
 */
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request
{
    public class CbsCollectionRequestParam : T24CbsOutwardCollectionRequest
    {
        public string InternalBranchCode { get; set; }
    }

}
