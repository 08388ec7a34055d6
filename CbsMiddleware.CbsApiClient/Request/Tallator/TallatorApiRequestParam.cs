using Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator
{
	/// <summary>
	/// Contain all data which will be sent to the server 
	/// </summary>
	public class TallatorApiRequestParam: ICbsApiCallerRequest
	{
		/// <summary>
		/// Only CbsInputString is logged; ApiRefNo, ApiMethod and CbsApiRequestType never appear in
		/// the log text.
		/// </summary>
		public string ToLogString()
		{
			return string.Format("Cbs Input String = > {0}",
													CbsInputString);
		}

		public string CbsInputString { get; set; }
		public string ApiRefNo { get; set; }
		public string ApiMethod { get; set; }
		public TallatorCbsApiRequestType CbsApiRequestType { get; set; }
	}
}
