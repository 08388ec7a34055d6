using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Response.Tallator
{
    /// <summary>
    /// Contain all data which will be returned from the server
    /// </summary>
    public class TallatorApiResponseData : ICbsApiCallerReponse
    {
        /// <summary>
        /// Null until assigned, so check it before reading IsError; the other fields are unparsed
        /// strings.
        /// </summary>
        public CbsApiClientResponseBase ServerResultStatus { get; set; }
        public string CbsResponseString { get; set; }
        public string CbsTransactionNumber { get; set; }
        public string CbsOutwardCCNo { get; set; }
        public string ApiRefNum { get; set; }
        public string CbsRemark { get; set; }
    }
}
