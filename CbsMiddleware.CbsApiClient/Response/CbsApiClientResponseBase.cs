/*
 * Records the outcome of a CBS call as an error flag with an optional code and message.
 */
namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Response
{
	public class CbsApiClientResponseBase
	{
		public bool IsError { get; set; }
		public string ErrorCode { get; set; }
		public string ErrorMessage { get; set; }

	}
}
