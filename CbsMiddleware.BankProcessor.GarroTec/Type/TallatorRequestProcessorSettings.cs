/*
 * Settings for one processor, filled by the factory. They hold the shared middleware API fields
 * plus a template path and CBS credentials chosen per processor kind.
 */
namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type
{
    public class TallatorRequestProcessorSettings
    {
        public string CbsApiUrl { get; set; }
        /// <summary>
        /// Copied from ApiRequestTimeout; this value is in seconds.
        /// </summary>
        public int ApiTimeoutInSec{ get; set; }
        public string CbsApiUserId { get; set; }
        public string CbsApiPassword { get; set; }
        public string TemplateFilepath { get; set; }
        public string CbsMiddlewareApiUserId { get; set; }
        public string CbsMiddlewareApiPassword { get; set; }
        public string CbsMiddlewareApiMethodName { get; set; }
        public string CbsMiddlewareApiRefNo { get; set; }
    }
}
