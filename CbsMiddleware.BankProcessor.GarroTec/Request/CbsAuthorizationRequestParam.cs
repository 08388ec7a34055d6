/*
 * Extends the shared authorization request with a branch code that the authorization processor
 * puts into its template.
 */
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request
{
    public class CbsAuthorizationRequestParam : T24AuthoriaztionRequest
    {
        public string InternalBranchCode { get; set; }
    }

    
}
