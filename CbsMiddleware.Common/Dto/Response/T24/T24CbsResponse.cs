/*
 * General core-banking response holding the shared error status and the transaction number the
 * call returned.
 */
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24
{
    public class T24CbsResponse: IT4ResponseData
    {
        public CbsResponseBase CbsResponseBase { get; set; }
        public string CbsTransactionNo;
    }
}

namespace Allavo.Bacps.CbsMiddleware.Common.Dto
{
    /// <summary>
    /// Error fields that every response exposes through IT4ResponseData; IsError defaults to false.
    /// </summary>
    public class CbsResponseBase
    {
        public bool IsError;
        public string ErrorCode;
        public string ErrorMessage;
    }
}
