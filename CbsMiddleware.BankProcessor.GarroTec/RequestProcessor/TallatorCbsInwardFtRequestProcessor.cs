/*
 * Posts an inward funds transfer to the core banking web service and maps the reply to a
 * CbsApiResult. MapToApiCallerRequst fills a template file with function code I, the credentials,
 * the accounts, currency, amount and dates. It also fills cheque details and several codes chosen
 * from the request's currency and clearing types. GetCbsApiCaller passes the middleware
 * credentials, URL and timeout to the static Init of the web client base type and returns a
 * transaction client. MapToProcessorResponseData copies the error status, plus the transaction
 * number and remark on success.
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
using Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24;
using System.Reflection;
using LorvoFen.Extensions;
using log4net;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor
{
    public class TallatorCbsInwardFtRequestProcessor :
        T24RequestProcessorCommonImplementor<CbsFtRequestParam, CbsApiResult, TallatorApiRequestParam
                , TallatorApiResponseData>
    {
        private readonly TallatorRequestProcessorSettings _requestProcessorSettings;

        private string _cbsInputString;

        private string CbsInputString
        {
            // The template text is read from the settings path on first access and kept for this
            // instance. A read that throws stores nothing, so a later call retries.
            get { return _cbsInputString ?? (_cbsInputString = File.ReadAllText(_requestProcessorSettings.TemplateFilepath)); }
        }

        public TallatorCbsInwardFtRequestProcessor(TallatorRequestProcessorSettings requestProcessorSettings)
        {
            _requestProcessorSettings = requestProcessorSettings;
        }

        public override string ProcessorName
        {
            get { return "InwardFtRequestProcessor"; }
        }

        public override ICbsApiCaller<TallatorApiRequestParam, TallatorApiResponseData> GetCbsApiCaller()
        {
            // The middleware user and password given to Init are a separate pair from the
            // CbsApiUserId and CbsApiPassword placed in the transfer text.
            TallatorWebClientBase<TallatorApiRequestParam, TallatorApiResponseData>.Init(_requestProcessorSettings.CbsMiddlewareApiUserId, _requestProcessorSettings.CbsMiddlewareApiPassword,
                          _requestProcessorSettings.CbsApiUrl, _requestProcessorSettings.ApiTimeoutInSec);
            return new TallatorCbsMiddlewareWebServiceTransactionClient();
        }

        public override TallatorApiRequestParam MapToApiCallerRequst(CbsFtRequestParam reqData)
        {
            // Only CbsCurrencyType.Local gives ACIW; every other currency type gives ACFC. Only
            // CbsClearingType.Regular gives BACHCHGRV and cheque type "RV"; any other clearing
            // type gives BACHCHGHV and "HV". Settlement and issue dates are written as a
            // four-digit year, two-digit month and two-digit day with no separators. The
            // beneficiary account number is the same credit account number, and commission is
            // always the WAIVE code.
            var request = CbsInputString.FormatNamed(new
            {
                CbsFunctionName = TallatorT24CbsFunctionName.I,
                ApiUserName = _requestProcessorSettings.CbsApiUserId,
                ApiPassword = _requestProcessorSettings.CbsApiPassword,
                BranchCode = reqData.InternalBranchCode,
                TransactionType = reqData.CbsCurrencyType==CbsCurrencyType.Local? TallatorT24TransactionType.ACIW : TallatorT24TransactionType.ACFC,
                DebitAccountNumber = reqData.DebitAccountNo,
                CreditAccountNumber = reqData.CreditAccountNo,
                Currency = reqData.CbsCurrencyName,
                Amount = reqData.Amount,
                SettlementDate = reqData.SettlementDate.ToString("yyyyMMdd"),
                PaymentDetails = reqData.PaymentDetails,
                BeneficiaryAccountNumber = reqData.CreditAccountNo,
                Commission = TallatorT24CommissionCode.WAIVE.ToWords(),
                CommissionType = reqData.CbsClearingType == CbsClearingType.Regular ? TallatorT24CommissionType.BACHCHGRV : TallatorT24CommissionType.BACHCHGHV,
                ChequeSequence = reqData.ChequeSequence,
                ChequeType = reqData.CbsClearingType == CbsClearingType.Regular? "RV": "HV",
                CpsTraceId = reqData.CpsTraceId,
                TranCode = reqData.TranCode,
                IssuedDate = reqData.IssueDate.ToString("yyyyMMdd"),
                AcquiringBankCode = reqData.InstrumentRoutingNumber,
            });

            Logger.DebugFormat("[{0}]CbsFtRequest is Mapped to Cbs Input String.", ProcessorName);
            // Unlike the delete processor, no request type is set on this wrapper.
            return new TallatorApiRequestParam
            {
                ApiMethod = _requestProcessorSettings.CbsMiddlewareApiMethodName,
                ApiRefNo = _requestProcessorSettings.CbsMiddlewareApiRefNo,
                CbsInputString = request,
            };



        }

        public override CbsApiResult MapToProcessorResponseData(TallatorApiResponseData rspData)
        {
            // ServerResultStatus is read here for logging, so a reply that lacks it throws at this
            // line.
            Logger.DebugFormat("[{3}]Cbs reqeust excuted. Status => {0} Transaction No => {1} ErrorMessage =>{2}", rspData.ServerResultStatus.IsError ? "Failed" :"Successful", rspData.CbsTransactionNumber, rspData.ServerResultStatus.ErrorMessage, ProcessorName);
            var cbsResult = new CbsApiResult
            {
                CbsResponseBase = new CbsResponseBase
                {
                    IsError = rspData.ServerResultStatus.IsError,
                    ErrorCode = rspData.ServerResultStatus.ErrorCode,
                    ErrorMessage = rspData.ServerResultStatus.ErrorMessage,
                }
            };
            // The remark is copied only on success, together with the transaction number; on error
            // both keep their defaults.
            if (!rspData.ServerResultStatus.IsError)
            {
                cbsResult.CbsTransactionNo = rspData.CbsTransactionNumber;
                cbsResult.CbsRemarks = rspData.CbsRemark;
            }

            return cbsResult;
        }

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
