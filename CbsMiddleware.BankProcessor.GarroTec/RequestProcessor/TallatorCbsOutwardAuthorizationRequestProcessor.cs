/*
 * Builds outward authorization calls to the core banking middleware service and turns its replies
 * into authorization responses. The work runs through overrides of the inherited request
 * processor. The client is configured from settings. A template file, read once per instance, is
 * filled with function code A, API credentials, branch code and transaction identifier. The
 * service's status fields are copied back, and the transaction and outward CC numbers are added
 * only when the service reports no error.
 */
using System;
using System.IO;
using System.Reflection;
using LorvoFen.Extensions;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Enumeration;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Client.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Response.Tallator;
using Allavo.Bacps.CbsMiddleware.Common.Dto;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;
using Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24;
using log4net;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor
{
    public class  TallatorCbsOutwardAuthorizationRequestProcessor : T24RequestProcessorCommonImplementor<CbsAuthorizationRequestParam,CbsOutwardAuthorizationResponse,TallatorApiRequestParam,TallatorApiResponseData>
    {
        private readonly TallatorRequestProcessorSettings _requestProcessorSettings;
        private string _cbsInputString = null;
        /// <summary>
        /// Lazy cache: the first access reads the whole template file and keeps it, so later edits
        /// to the file go unseen by this instance. If the read throws, the field stays null and the
        /// next access tries again.
        /// </summary>
        private string CbsInputString => _cbsInputString ?? (_cbsInputString = File.ReadAllText(_requestProcessorSettings.TemplateFilepath));
        public TallatorCbsOutwardAuthorizationRequestProcessor(TallatorRequestProcessorSettings requestProcessorSettings)
        {
            _requestProcessorSettings = requestProcessorSettings;
        }
        /// <summary>
        /// Appears in brackets at the start of every debug line this class logs.
        /// </summary>
        public override string ProcessorName { get { return "OutwardAuthorizationProcessor"; } }

        public override ICbsApiCaller<TallatorApiRequestParam, TallatorApiResponseData> GetCbsApiCaller()
        {
            // Passes the middleware credentials, URL and timeout to the static Init of the client
            // base, then returns a new client; both happen on every call.
            TallatorWebClientBase<TallatorApiRequestParam, TallatorApiResponseData>.Init(_requestProcessorSettings.CbsMiddlewareApiUserId, _requestProcessorSettings.CbsMiddlewareApiPassword, _requestProcessorSettings.CbsApiUrl, _requestProcessorSettings.ApiTimeoutInSec);
            return new TallatorCbsMiddlewareWebServiceTransactionClient();
        }

        public override TallatorApiRequestParam MapToApiCallerRequst(CbsAuthorizationRequestParam reqData)
        {
            // Each property name of this anonymous object is the template placeholder it fills, so
            // renaming a property changes which placeholder gets the value. The string that is
            // sent carries the API password unmasked.
            string inputstring = CbsInputString.FormatNamed(new
            {
                TallatorT24CbsFunctionName = TallatorT24CbsFunctionName.A,
                CbsApiUserId = _requestProcessorSettings.CbsApiUserId,
                CbsApiPassword = _requestProcessorSettings.CbsApiPassword,
                InternalBranchCode = reqData.InternalBranchCode,
                CbsTransactionNumber = reqData.T24CbsTransactionIdentifier

            });

            // The password is masked in the logged copy only: every occurrence becomes six
            // asterisks, so password "abc" turns "PWD=abc" into "PWD=******". The empty check is
            // needed because string.Replace throws on an empty search value.
            string loggedInputString = string.IsNullOrEmpty(_requestProcessorSettings.CbsApiPassword) ? inputstring : inputstring.Replace(_requestProcessorSettings.CbsApiPassword, "******");
            // Index {1} is the processor name prefix and {0} the masked string.
            Logger.DebugFormat("[{1}]CbsFtRequest is Mapped to Cbs Input String. Generated String => {0}", loggedInputString,this.ProcessorName);
            // Tags the call as OutwardAuthorization, while the collection processor leaves the
            // request type unset.
            return new TallatorApiRequestParam()
            {
                ApiMethod = _requestProcessorSettings.CbsMiddlewareApiMethodName,
                ApiRefNo = _requestProcessorSettings.CbsMiddlewareApiRefNo,
                CbsInputString = inputstring,
                CbsApiRequestType =  TallatorCbsApiRequestType.OutwardAuthorization
            };
        }
        public override CbsOutwardAuthorizationResponse MapToProcessorResponseData(TallatorApiResponseData rspData)
        {
            Logger.DebugFormat("[{3}]Cbs reqeust excuted. Status => {0} Transaction No => {1} ErrorMessage =>{2}",
                rspData.ServerResultStatus.IsError ? "Failed" : "Successful",rspData.CbsTransactionNumber,
                rspData.ServerResultStatus.ErrorMessage,this.ProcessorName);
            // The error flag, code and message are copied whatever the outcome.
            CbsOutwardAuthorizationResponse rspres = new CbsOutwardAuthorizationResponse
            {
                CbsResponseBase =
                    new CbsResponseBase()
                    {
                        IsError =  rspData.ServerResultStatus.IsError,
                        ErrorCode = rspData.ServerResultStatus.ErrorCode,
                        ErrorMessage = rspData.ServerResultStatus.ErrorMessage
                    },

            };

            // Transaction and outward CC numbers are taken only on success; on error they keep
            // their defaults.
            if (!rspData.ServerResultStatus.IsError)
            {
                rspres.CbsTransactionNo = rspData.CbsTransactionNumber;
                rspres.OutwardCcNo = rspData.CbsOutwardCCNo;
            }
            return rspres;
        }

        /// <summary>
        /// One logger per class, named by reflection after the declaring type.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

      
}
