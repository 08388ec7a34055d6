/*
 * Turns an outward funds-transfer request into a Tallator API request by filling a text template
 * read from TemplateFilepath. It then maps the API reply back into a CbsApiResult.
 * GetCbsApiCaller, MapToApiCallerRequst and MapToProcessorResponseData override the
 * T24RequestProcessorCommonImplementor base. All three rely only on the settings object the
 * factory passed in. The template is read from disk once per instance and reused for every later
 * mapping.
 */
using System.IO;
using System.Reflection;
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
using Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24;
using LorvoFen.Extensions;
using log4net;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor
{
    public class TallatorCbsOutwardFtRequestProcessor : T24RequestProcessorCommonImplementor<CbsFtRequestParam, CbsApiResult, TallatorApiRequestParam, TallatorApiResponseData>
    {
        /// <summary>
        /// One logger per processor type, named after the declaring class.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TallatorRequestProcessorSettings _requestProcessorSettings;

        /// <summary>
        /// Cached template text; the file is read on first access only, so later edits to the file
        /// are not seen by this instance.
        /// </summary>
        private string _cbsInputString;
        private string CbsInputString => _cbsInputString ?? (_cbsInputString = File.ReadAllText(_requestProcessorSettings.TemplateFilepath));

        public TallatorCbsOutwardFtRequestProcessor(TallatorRequestProcessorSettings requestProcessorSettings)
        {
            _requestProcessorSettings = requestProcessorSettings;
        }

        public override string ProcessorName { get { return "OutwardRequestFtProcessor"; } }

        /// <summary>
        /// Calls the static Init on TallatorWebClientBase, passing the middleware credentials, URL
        /// and timeout, before every new transaction client is created.
        /// </summary>
        public override ICbsApiCaller<TallatorApiRequestParam, TallatorApiResponseData> GetCbsApiCaller()
        {
            TallatorWebClientBase<TallatorApiRequestParam, TallatorApiResponseData>.Init(_requestProcessorSettings.CbsMiddlewareApiUserId, _requestProcessorSettings.CbsMiddlewareApiPassword,
                _requestProcessorSettings.CbsApiUrl, _requestProcessorSettings.ApiTimeoutInSec);
            return new TallatorCbsMiddlewareWebServiceTransactionClient();
        }

        /// <summary>
        /// The anonymous object's property names, including the implicit ones like DebitAccountNo,
        /// are the keys FormatNamed receives, so renaming a property changes which template value
        /// it fills. With a charge and Regular clearing, ChargeAccountNo becomes the credit
        /// account, CommissionType becomes BACHCHGRV and ClearingType becomes RV. With no charge,
        /// ChargeAccountNo and CommissionType are empty and the code is WAIVE.
        /// </summary>
        public override TallatorApiRequestParam MapToApiCallerRequst(CbsFtRequestParam reqData)
        {
            var cbsInput = CbsInputString.FormatNamed(new
            {
                FunctionName = TallatorT24CbsFunctionName.I,
                _requestProcessorSettings.CbsApiUserId,
                _requestProcessorSettings.CbsApiPassword,
                reqData.InternalBranchCode,
                TransactionType = reqData.CbsCurrencyType == CbsCurrencyType.Local
                    ? TallatorT24TransactionType.ACOW
                    : TallatorT24TransactionType.ACFC,
                reqData.DebitAccountNo,
                reqData.CreditAccountNo,
                reqData.CbsCurrencyName,
                reqData.Amount,
                SettlementDate = reqData.SettlementDate.ToString("yyyyMMdd"),
                reqData.PaymentDetails,
                ChargeAccountNo = reqData.IsChargeApplicable ? reqData.CreditAccountNo : string.Empty,
                CommissionCode = (reqData.IsChargeApplicable ? TallatorT24CommissionCode.Debit_Plus_Charges : TallatorT24CommissionCode.WAIVE)
                .ToWords(false).ToUpper(),
                CommissionType = TallatorT24CommissionType(reqData.CbsClearingType, reqData.IsChargeApplicable),
                reqData.ChequeSequence,
                ClearingType = reqData.CbsClearingType == CbsClearingType.Regular ? "RV" : "HV",
                reqData.CpsTraceId,
                reqData.TranCode,
                reqData.InstrumentRoutingNumber
            });

            Logger.DebugFormat("[{1}]CbsFtRequest is Mapped to Cbs Input String. Generated String => {0}",cbsInput,ProcessorName);

            return new TallatorApiRequestParam()
            {
                ApiMethod = _requestProcessorSettings.CbsMiddlewareApiMethodName,
                ApiRefNo = _requestProcessorSettings.CbsMiddlewareApiRefNo,
                CbsInputString = cbsInput,
                CbsApiRequestType = TallatorCbsApiRequestType.FtRequest
            };
        }

        /// <summary>
        /// The enum name must be fully qualified here because this method has the same name as the
        /// enum type. Returns an empty string when no charge applies. Otherwise Regular clearing
        /// gives BACHCHGRV and any other clearing type gives BACHCHGHV.
        /// </summary>
        private static string TallatorT24CommissionType(CbsClearingType cbsClearingType, bool isChargeApplicable)
        {
            if (!isChargeApplicable) return string.Empty;

           return (cbsClearingType == CbsClearingType.Regular ? Enumeration.TallatorT24CommissionType.BACHCHGRV : Enumeration.TallatorT24CommissionType.BACHCHGHV).ToString();
        }

        /// <summary>
        /// The error flag, code and message are always copied. The transaction number and remarks
        /// are copied only when the server reports no error, so on failure they stay unset.
        /// </summary>
        public override CbsApiResult MapToProcessorResponseData(TallatorApiResponseData rspData)
        {
            Logger.DebugFormat("[{3}]Cbs reqeust excuted. Status => {0} Transaction No => {1} ErrorMessage =>{2}", rspData.ServerResultStatus.IsError ? "Failed" : "Successful", rspData.CbsTransactionNumber, rspData.ServerResultStatus.ErrorMessage,ProcessorName);

            var processorResult = new CbsApiResult()
            {
                CbsResponseBase = new CbsResponseBase()
                {
                    IsError = rspData.ServerResultStatus.IsError,
                    ErrorCode = rspData.ServerResultStatus.ErrorCode,
                    ErrorMessage = rspData.ServerResultStatus.ErrorMessage
                }
            };

            if (!rspData.ServerResultStatus.IsError)
            {
                processorResult.CbsTransactionNo = rspData.CbsTransactionNumber;
                processorResult.CbsRemarks = rspData.CbsRemark;
            }

            return processorResult;
        }

    }
}
