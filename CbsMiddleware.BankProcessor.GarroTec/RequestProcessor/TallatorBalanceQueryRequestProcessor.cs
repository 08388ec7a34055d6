/*
 * Turns a balance enquiry for one account into a request to the core banking web service, and
 * turns the reply back into a balance response. MapToApiCallerRequst fills a text template with
 * the API credentials, branch code and account number, then adds the method name and reference
 * number from the settings. GetCbsApiCaller configures the web client base type and returns a
 * balance query client. MapToProcessorResponseData copies the error status, and copies the account
 * title and balance only when the reply succeeded.
 */
using System;
using System.IO;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Client.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Response.Tallator;
using Allavo.Bacps.CbsMiddleware.Common.Dto;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;
using Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24;
using System.Reflection;
using LorvoFen.Extensions;
using log4net;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor
{
    public class TallatorBalanceQueryRequestProcessor :
       T24RequestProcessorCommonImplementor<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse, TallatorApiRequestParam
                , TallatorBalanceQueryResponse>
    {
        /// <summary>
        /// Every value this processor sends comes from this settings object: template path, both
        /// credential pairs, URL, timeout, method name and reference number.
        /// </summary>
        private readonly TallatorRequestProcessorSettings _requestProcessorSettings;

        private string _cbsInputString;

        /// <summary>
        /// The template file is read on first access, and its text is kept for the life of this
        /// instance, so later edits to the file are not seen. If the read throws, nothing is stored
        /// and the next access tries the file again.
        /// </summary>
        private string CbsInputString
        {
            get { return _cbsInputString ?? (_cbsInputString = File.ReadAllText(_requestProcessorSettings.TemplateFilepath)); }
        }

        public TallatorBalanceQueryRequestProcessor(TallatorRequestProcessorSettings requestProcessorSettings)
        {
            _requestProcessorSettings = requestProcessorSettings;
        }

        public override string ProcessorName
        {
            get { return "OutwardAuthorizationProcessor"; }
        }

        public override ICbsApiCaller<TallatorApiRequestParam, TallatorBalanceQueryResponse> GetCbsApiCaller()
        {
            // Init is a static call on the generic base type, made before the client is created.
            // It takes the middleware user and password, which are a separate pair from the
            // CbsApiUserId and CbsApiPassword written into the input string.
            TallatorWebClientBase<TallatorApiRequestParam, TallatorBalanceQueryResponse>.Init(_requestProcessorSettings.CbsMiddlewareApiUserId, _requestProcessorSettings.CbsMiddlewareApiPassword,
                          _requestProcessorSettings.CbsApiUrl, _requestProcessorSettings.ApiTimeoutInSec);
            return new TallatorCbsMiddlewareWebServiceBalanceQueryClient();
        }

        public override TallatorApiRequestParam MapToApiCallerRequst(TallatorBalanceEnquiryRequest reqData)
        {
            // The property names of the anonymous object are passed to FormatNamed by name, so
            // they must match the names the template file uses.
            var request = CbsInputString.FormatNamed(new
            {
                ApiUserName = _requestProcessorSettings.CbsApiUserId,
                ApiPassword = _requestProcessorSettings.CbsApiPassword,
                BranchCode = reqData.InternalBranchCode,
                AcctNumber = reqData.AccountNumber
            });

            Logger.DebugFormat("[{0}]CbsFtRequest is Mapped to Cbs Input String.", ProcessorName);
            return new TallatorApiRequestParam
            {
                ApiMethod = _requestProcessorSettings.CbsMiddlewareApiMethodName,
                ApiRefNo = _requestProcessorSettings.CbsMiddlewareApiRefNo,
                CbsInputString = request,
                CbsApiRequestType = TallatorCbsApiRequestType.BalanceEnquiry
            };



        }

        public override T24CbsBalanceEnquiryResponse MapToProcessorResponseData(TallatorBalanceQueryResponse rspData)
        {
            // This log line reads rspData.ServerResultStatus first, so a null response or a null
            // status throws here.
            Logger.DebugFormat("[{3}]Cbs reqeust excuted. status =>{0} Account Title => {1} Account Balance {2}", rspData.ServerResultStatus.IsError ? "Failed" : "Successful", rspData.AccountTitle,rspData.AccountBalance, ProcessorName);
            var cbsResult = new T24CbsBalanceEnquiryResponse
            {
                CbsResponseBase = new CbsResponseBase
                {
                    IsError = rspData.ServerResultStatus.IsError,
                    ErrorCode = rspData.ServerResultStatus.ErrorCode,
                    ErrorMessage = rspData.ServerResultStatus.ErrorMessage,
                }
            };
            // On an error reply the holder name and balance keep their defaults, and only the
            // copied error fields carry information.
            if (!rspData.ServerResultStatus.IsError)
            {
                cbsResult.AccountHolderName = rspData.AccountTitle;
                cbsResult.AccountBalance = rspData.AccountBalance;
                
            }

            return cbsResult;
        }

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
