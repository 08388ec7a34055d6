/*
 * Static settings are shared by the Tallator clients, and each instance gets a SOAP proxy built
 * from them. Init must run before any constructor, which otherwise throws. Because the fields are
 * static members of a generic class, each closed type argument pair has its own copy, so Init has
 * to be called on each pairing in use. Derived classes read the stored user id and password on
 * every call.
 */
using System;
using System.Reflection;
using log4net;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorCbsWebServiceMiddlewareMock;
using LorvoFen.Extensions;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Client.Tallator
{
	public abstract class TallatorWebClientBase<ReqType, RspType> : ICbsApiCaller<ReqType, RspType> where ReqType : ICbsApiCallerRequest
		where RspType : ICbsApiCallerReponse
	{
		#region Constructor
		protected static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// These credentials are set once by Init and sent in plain form with each request by
		/// derived clients.
		/// </summary>
		protected static string _apiUserId;
		protected static string _apiPassword;
		private static string _url;
		/// <summary>
		/// Milliseconds; it stays 0 until Init runs.
		/// </summary>
		private static int _apiTimeOut = 0;
		private static bool IsInitialized;

        protected rtgsChannel _tallatorCbsFtServiceCaller;

		protected TallatorWebClientBase()
		{
			if (!IsInitialized)
			{
				throw new InvalidOperationException("Init must called before instantiating the class");
			}
            // Assigning Url here replaces the default address that the proxy constructor loads
            // from application settings.
            _tallatorCbsFtServiceCaller = new rtgsChannel { Url= _url, Timeout = _apiTimeOut };
		}
		#endregion

		#region Static Method
		/// <summary>
		/// Initialize the T24 API class
		/// Need to call this once before using the API
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <param name="url"></param>
		/// <param name="apiTimeOutInSec"></param>
		public static void Init(string userName, string password, string url, int apiTimeOutInSec = 120)
		{
			// Only the first call takes effect, and later calls with different values are silently
			// ignored.
			if (!IsInitialized)
			{
				_apiUserId = userName;
				_apiPassword = password;
				_url = url;

				// The proxy Timeout is in milliseconds, so the default of 120 seconds becomes
				// 120000.
				_apiTimeOut = apiTimeOutInSec * 1000;

				IsInitialized = true;

				// The password is replaced by a mask in the log output.
				Logger.DebugFormat("Initializing Tallator WebService Helper. Api Url => {2} ApiUserId=> {0} ApiPassword => {1} ApiRequestTimeOut =>{3}",
								_apiUserId,
								"******",
								_url,
								_apiTimeOut);
			}
		}
		#endregion

		#region ICbsApiCaller Implementation
		public abstract RspType ExecuteCbsService(ReqType cbsRequestParam);

		#endregion
	}
}
