/*
 * Sends validation requests for outward fund transfers to the core banking middleware service and
 * maps each reply to an API result. The input string comes from a template file read once per
 * instance. The template is filled with function code I, credentials, transfer details and charge
 * fields chosen by the charge flag and clearing type. It goes out tagged OutwardFtValidateRequest.
 * Status fields are copied from every reply, and the transaction number and remarks only from
 * successful ones.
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
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Dto;
using Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24;
using log4net;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor
{
    internal class TallatorCbsOutwardFtValidateRequestProcessor : T24RequestProcessorCommonImplementor<CbsFtRequestParam, CbsApiResult, TallatorApiRequestParam, TallatorApiResponseData>
    {
        private readonly TallatorRequestProcessorSettings _requestProcessorSettings;
        private string _cbsInputString = null;
        /// <summary>
        /// First access reads and stores the template file, and later accesses reuse it; if the
        /// read fails, the field stays null and is read again next time.
        /// </summary>
        private string CbsInputString => _cbsInputString ?? (_cbsInputString = File.ReadAllText(_requestProcessorSettings.TemplateFilepath));
        public TallatorCbsOutwardFtValidateRequestProcessor(TallatorRequestProcessorSettings requestProcessorSettings)
        {
            _requestProcessorSettings = requestProcessorSettings;
        }
        /// <summary>
        /// Bracketed prefix on every debug line this class writes.
        /// </summary>
        public override string ProcessorName { get { return "OutwardRequestFtValidateProcessor"; } }

        public override ICbsApiCaller<TallatorApiRequestParam, TallatorApiResponseData> GetCbsApiCaller()
        {
            // On every call the client base's static Init receives the middleware credentials, URL
            // and timeout, then a new client is returned.
            TallatorWebClientBase<TallatorApiRequestParam, TallatorApiResponseData>.Init(_requestProcessorSettings.CbsMiddlewareApiUserId, _requestProcessorSettings.CbsMiddlewareApiPassword, _requestProcessorSettings.CbsApiUrl, _requestProcessorSettings.ApiTimeoutInSec);
            return new TallatorCbsMiddlewareWebServiceTransactionClient();
        }

        public override TallatorApiRequestParam MapToApiCallerRequst(CbsFtRequestParam reqData)
        {
            // Values go to the placeholders named like the properties. Local currency maps to ACOW
            // and any other currency to ACFC. Regular clearing maps to RV and any other to HV. The
            // settlement date is written as year, month and day with no separators. When a charge
            // applies, the credit account doubles as the charge account and the commission code is
            // Debit_Plus_Charges in words, upper-cased. When it does not, the charge account and
            // amount are empty and the code is WAIVE.
            string inputstring = CbsInputString.FormatNamed(new
            {
                TallatorT24CbsFunctionName = TallatorT24CbsFunctionName.I,
                CbsApiUserId = _requestProcessorSettings.CbsApiUserId,
                CbsApiPassword = _requestProcessorSettings.CbsApiPassword,
                InternalBranchCode = reqData.InternalBranchCode,
                CbsFtRef = reqData.CbsTransactionNumber,
                CbsTrxType = reqData.CbsCurrencyType == CbsCurrencyType.Local ? TallatorT24TransactionType.ACOW : TallatorT24TransactionType.ACFC,
                CbsDebitActNo = reqData.DebitAccountNo,
                CbsCreditActNo = reqData.CreditAccountNo,
                CbsCurrencyName = reqData.CbsCurrencyName,
                CbsAmount = reqData.Amount,
                CbsValueDate = reqData.SettlementDate.ToString("yyyyMMdd"),
                CbsPaymentDetails = reqData.PaymentDetails,
                CbsChargeActNo = reqData.IsChargeApplicable ? reqData.CreditAccountNo : string.Empty, // credit account
                CbsCommCode = (reqData.IsChargeApplicable ? TallatorT24CommissionCode.Debit_Plus_Charges : TallatorT24CommissionCode.WAIVE).ToWords().ToUpper(),
                CbsCommAmt = TallatorT24CommissionType(reqData.CbsClearingType, reqData.IsChargeApplicable),
                ChequeSequence = reqData.ChequeSequence,
                InstrumentType = reqData.CbsClearingType == CbsClearingType.Regular ? "RV" : "HV",
                CpsTraceId = reqData.CpsTraceId,
                TranCode = reqData.TranCode,
                RoutingNo = reqData.InstrumentRoutingNumber
            });
            // Only the logged copy has the password swapped for six asterisks; skipping an empty
            // password keeps string.Replace from throwing.
            string loggedInputString = string.IsNullOrEmpty(_requestProcessorSettings.CbsApiPassword) ? inputstring : inputstring.Replace(_requestProcessorSettings.CbsApiPassword, "******");
            Logger.DebugFormat("[{1}]CbsFtRequest is Mapped to Cbs Input String. Generated String => {0}", loggedInputString,this.ProcessorName);
            // This is the only value in the request that differs from the edit processor: the
            // request type is OutwardFtValidateRequest.
            return new TallatorApiRequestParam()
            {
                ApiMethod = _requestProcessorSettings.CbsMiddlewareApiMethodName,
                ApiRefNo = _requestProcessorSettings.CbsMiddlewareApiRefNo,
                CbsInputString = inputstring,
                CbsApiRequestType = TallatorCbsApiRequestType.OutwardFtValidateRequest
            };
        }

        /// <summary>
        /// No charge gives an empty string. With a charge, Regular clearing gives BACHCHGRV and
        /// every other clearing type gives BACHCHGHV, written as the enum name. The Enumeration.
        /// prefix is needed because inside this class the plain name refers to this method.
        /// </summary>
        private static string TallatorT24CommissionType(CbsClearingType cbsClearingType, bool isChargeApplicable)
        {
            if (!isChargeApplicable)
                return string.Empty;
            return (cbsClearingType == CbsClearingType.Regular
                    ? Enumeration.TallatorT24CommissionType.BACHCHGRV
                    : Enumeration.TallatorT24CommissionType.BACHCHGHV).ToString();
        }
        public override CbsApiResult MapToProcessorResponseData(TallatorApiResponseData rspData)
        {
            Logger.DebugFormat("[{3}]Cbs reqeust excuted. Status => {0} Transaction No => {1} ErrorMessage =>{2}",
                rspData.ServerResultStatus.IsError ? "Failed" : "Successful",rspData.CbsTransactionNumber,
                rspData.ServerResultStatus.ErrorMessage, this.ProcessorName);
            // Error details are copied whether the call failed or not.
            CbsApiResult rspres = new CbsApiResult
            {
                CbsResponseBase =
                    new CbsResponseBase()
                    {
                        IsError =  rspData.ServerResultStatus.IsError,
                        ErrorCode = rspData.ServerResultStatus.ErrorCode,
                        ErrorMessage = rspData.ServerResultStatus.ErrorMessage
                    }
            };

            // Successful replies add the transaction number and remarks; failed ones leave them
            // unset.
            if (!rspData.ServerResultStatus.IsError)
            {
                rspres.CbsTransactionNo = rspData.CbsTransactionNumber;
                rspres.CbsRemarks = rspData.CbsRemark;

            }
            return rspres;
        }

        /// <summary>
        /// Logger shared by all instances, named after this class by reflection.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

      
}
