/*
 * Sends an authorization for an existing transaction, identified by its T24 transaction id, to the
 * core banking web service, and maps the reply back. MapToApiCallerRequst fills a template file
 * with function code A, the API credentials, the branch code and the transaction id, then adds the
 * method name and reference number from the settings. GetCbsApiCaller passes the middleware
 * credentials, URL and timeout to the static Init of the web client base type before it returns a
 * transaction client. MapToProcessorResponseData always copies the error status, and copies the
 * transaction number only when no error is reported.
 */
using System;
using System.IO;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Enumeration;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Client.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Response.Tallator;
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Dto;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;
using Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24;
using System.Reflection;
using LorvoFen.Extensions;
using log4net;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor
{
    public class TallatorCbsInwardAuthorizationRequestProcessor :
       T24RequestProcessorCommonImplementor<CbsAuthorizationRequestParam, T24CbsResponse, TallatorApiRequestParam
                , TallatorApiResponseData>
    {
        private readonly TallatorRequestProcessorSettings _requestProcessorSettings;

        private string _cbsInputString;

        private string CbsInputString
        {
            // The file is read once, on first use, and its text is reused by every later mapping
            // on this instance. A failed read leaves the cache empty, so the next call reads
            // again.
            get { return _cbsInputString ?? (_cbsInputString = File.ReadAllText(_requestProcessorSettings.TemplateFilepath)); }
        }

        public TallatorCbsInwardAuthorizationRequestProcessor(TallatorRequestProcessorSettings requestProcessorSettings)
        {
            _requestProcessorSettings = requestProcessorSettings;
        }

        public override string ProcessorName
        {
            get { return "InwardAuthorizationProcessor"; }
        }

        public override ICbsApiCaller<TallatorApiRequestParam, TallatorApiResponseData> GetCbsApiCaller()
        {
            // This static Init runs on every GetCbsApiCaller call, before the new client is
            // returned. The credentials it takes are the middleware pair, not the pair placed in
            // the request text.
            TallatorWebClientBase<TallatorApiRequestParam, TallatorApiResponseData>.Init(_requestProcessorSettings.CbsMiddlewareApiUserId, _requestProcessorSettings.CbsMiddlewareApiPassword,
                          _requestProcessorSettings.CbsApiUrl, _requestProcessorSettings.ApiTimeoutInSec);
            return new TallatorCbsMiddlewareWebServiceTransactionClient();
        }

        public override TallatorApiRequestParam MapToApiCallerRequst(CbsAuthorizationRequestParam reqData)
        {
            // Function code A and the transaction id are the values that vary; the credentials and
            // branch code fill the rest of the named fields in the template.
            var request = CbsInputString.FormatNamed(new
            {
                CbsFunctionName = TallatorT24CbsFunctionName.A,
                ApiUserName = _requestProcessorSettings.CbsApiUserId,
                ApiPassword = _requestProcessorSettings.CbsApiPassword,
                BranchCode = reqData.InternalBranchCode,
                TranId = reqData.T24CbsTransactionIdentifier,
            });

            Logger.DebugFormat("[{0}]CbsFtRequest is Mapped to Cbs Input String.", ProcessorName);
            // Only the method name, reference number and filled text are set on the request
            // wrapper.
            return new TallatorApiRequestParam
            {
                ApiMethod = _requestProcessorSettings.CbsMiddlewareApiMethodName,
                ApiRefNo = _requestProcessorSettings.CbsMiddlewareApiRefNo,
                CbsInputString = request,
            };



        }

        public override T24CbsResponse MapToProcessorResponseData(TallatorApiResponseData rspData)
        {
            // The log line dereferences rspData.ServerResultStatus, so a null status throws here,
            // before the response object is built.
            Logger.DebugFormat("[{3}]Cbs reqeust excuted. Status => {0} Transaction No => {1} ErrorMessage =>{2}", rspData.ServerResultStatus.IsError ? "Failed" : "Successful", rspData.CbsTransactionNumber, rspData.ServerResultStatus.ErrorMessage, ProcessorName);
            var cbsResult = new T24CbsResponse
            {
                CbsResponseBase = new CbsResponseBase
                {
                    IsError = rspData.ServerResultStatus.IsError,
                    ErrorCode = rspData.ServerResultStatus.ErrorCode,
                    ErrorMessage = rspData.ServerResultStatus.ErrorMessage,
                }
            };
            // A failed reply gives a response with only the error code, message and flag filled
            // in.
            if (!rspData.ServerResultStatus.IsError)
            {
                cbsResult.CbsTransactionNo = rspData.CbsTransactionNumber;
            }

            return cbsResult;
        }

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
