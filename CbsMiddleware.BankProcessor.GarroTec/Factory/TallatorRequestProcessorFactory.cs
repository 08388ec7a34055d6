/*
 * Builds the CBS request processor for a requested T24RequestProcessor value. Each call copies the
 * shared middleware API fields from the integrator settings into a new
 * TallatorRequestProcessorSettings. The matching case then adds a template path, made from the
 * template directory and a fixed file name, plus either the inputter or the authorizer CBS
 * credentials. It then constructs the concrete processor around those settings. The caller's TReq
 * and TRsp must match the types that processor implements, or the cast fails at runtime. Values
 * with no case throw ArgumentOutOfRangeException.
 */
using System;
using System.IO;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Interface;
using Allavo.Bacps.CbsMiddleware.Common.Interface.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Factory
{
    /// <summary>
    /// Implements the T24 factory contract for the Tallator CBS, one processor type per supported
    /// request kind.
    /// </summary>
    public class TallatorRequestProcessorFactory : IT24CbsRequestProcessorFactory
    {
        /// <summary>
        /// Template file names only; each is joined to CbsInputStringTemplateDir, so all templates
        /// must sit in that one directory.
        /// </summary>
        private const string OutwardFtRequestTemplateFileName = "OutwardFtRequestInputString.tpl";
        private const string OutwardFtEditRequestTemplateFileName = "OutwardFtEditRequestInputString.tpl";
        private const string OutwardFtValidateRequestTemplateFileName = "OutwardFtRequestValidateString.tpl";
        private const string OutwardFtDeleteRequestTemplateFileName = "OutwardDeleteRequestInputString.tpl";
        private const string OutwardAuthorizationRequestTemplateFileName = "OutwardAuthorizationRequestInputString.tpl";
        private const string OutwardCollectionRequestTemplateFileName = "OutwardCollectionRequestInputString.tpl";
        private const string OutwardCollectionAuthoriazationRequestTemplateFileName =
            "OutwardCollectionAuthorizationRequestInputString.tpl";

        /// <summary>
        /// Inward templates pair with the inward FT processor (inputter credentials) and the inward
        /// authorization processor (authorizer credentials).
        /// </summary>
        private const string InwardFtRequestTemplateFileName = "InwardFtRequestInputString.tpl";
        private const string InwardAuthorizationRequestTemplateFileName = "InwardAuthorizationRequestInputString.tpl";

        /// <summary>
        /// The balance enquiry template is used together with the authorizer credentials, not the
        /// inputter ones.
        /// </summary>
        private const string BalanceQueryTemplateFileName = "BalanceEnquiryInputString.tpl";

        /// <summary>
        /// Source of every value copied into per-processor settings; it is read on each
        /// GetT24RequestProcessor call.
        /// </summary>
        private readonly TallatorCbsIntegratorSettings _cbsIntegratorSettings;


        public TallatorRequestProcessorFactory(TallatorCbsIntegratorSettings cbsIntegratorSettings)
        {
            _cbsIntegratorSettings = cbsIntegratorSettings;
        }
        /// <summary>
        /// Returns a new processor on every call, each with its own settings object, so changing
        /// one processor's settings never affects another.
        /// </summary>
        public ICbsRequestProcessor<TReq, TRsp> GetT24RequestProcessor<TReq, TRsp>(T24RequestProcessor requestProcessor)
            where TReq : IT24RequestData
            where TRsp : IT4ResponseData
        {
            // These six fields are identical for every processor kind; only the template path and
            // CBS credentials vary by case below.
            var processorSettings = new TallatorRequestProcessorSettings()
            {
                ApiTimeoutInSec = _cbsIntegratorSettings.ApiRequestTimeout,
                CbsApiUrl = _cbsIntegratorSettings.WebServiceUrl,
                CbsMiddlewareApiUserId = _cbsIntegratorSettings.CbsMiddlewareApiUserId,
                CbsMiddlewareApiPassword = _cbsIntegratorSettings.CbsMiddlewareApiPassword,
                CbsMiddlewareApiMethodName= _cbsIntegratorSettings.CbsMiddlewareApiMethodName,
                CbsMiddlewareApiRefNo =  _cbsIntegratorSettings.CbsMiddlewareApiRefNo
            };

            // Every case sets TemplateFilepath and both CBS credential fields before constructing
            // the processor, so the processor never sees them unset.
            switch (requestProcessor)
            {
                case T24RequestProcessor.OutwardFtRequestProcessor:
                    // Path.Combine only joins strings and does not check that the file exists; the
                    // outward FT processor reads the file lazily, so a missing template fails at
                    // the first mapping, not here.
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardFtRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsInputterUserid;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsInputterPassword;
                    // The explicit cast compiles against the generic interface, but it throws
                    // InvalidCastException unless the processor implements ICbsRequestProcessor
                    // for exactly the TReq and TRsp the caller supplied.
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsOutwardFtRequestProcessor(processorSettings);
                case T24RequestProcessor.OutwardFtEditRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardFtEditRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsInputterUserid;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsInputterPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsOutwardFtEditRequestProcessor(processorSettings);
                case T24RequestProcessor.OutwardFtValidateRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardFtValidateRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsInputterUserid;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsInputterPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsOutwardFtValidateRequestProcessor(processorSettings);
                // Both enum values fall through to the same delete processor and the same
                // template, with inputter credentials.
                case T24RequestProcessor.OutwardFtDeleteRequestProcessor:
                case T24RequestProcessor.DeleteFtRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardFtDeleteRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsInputterUserid;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsInputterPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsDeleteFtRequestProcessor(processorSettings);
                // Authorization steps use the authorizer user id and CbsdAuthorizerPassword, while
                // entry, edit, validate, delete and collection steps use the inputter pair.
                case T24RequestProcessor.OutwardAuthorizationRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardAuthorizationRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsAuthorizerUserId;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsdAuthorizerPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsOutwardAuthorizationRequestProcessor(processorSettings);
                case T24RequestProcessor.OutwardCollectionRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardCollectionRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsInputterUserid;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsInputterPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsOutwardCollectionRequestProcessor(processorSettings);
                case T24RequestProcessor.OutwardCollectionAuthorizationRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        OutwardCollectionAuthoriazationRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsAuthorizerUserId;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsdAuthorizerPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsOutwardCollectionAuthorizationRequestProcessor(processorSettings);
                case T24RequestProcessor.InwardFtRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        InwardFtRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsInputterUserid;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsInputterPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsInwardFtRequestProcessor(processorSettings);
                case T24RequestProcessor.InwardAuthorizationRequestProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        InwardAuthorizationRequestTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsAuthorizerUserId;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsdAuthorizerPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorCbsInwardAuthorizationRequestProcessor(processorSettings);
                // The balance query also runs with the authorizer credentials.
                case T24RequestProcessor.BalanceQueryProcessor:
                    processorSettings.TemplateFilepath = Path.Combine(_cbsIntegratorSettings.CbsInputStringTemplateDir,
                        BalanceQueryTemplateFileName);
                    processorSettings.CbsApiUserId = _cbsIntegratorSettings.CbsAuthorizerUserId;
                    processorSettings.CbsApiPassword = _cbsIntegratorSettings.CbsdAuthorizerPassword;
                    return (ICbsRequestProcessor<TReq, TRsp>)
                        new TallatorBalanceQueryRequestProcessor(processorSettings);
                // Reached for any enum value without a case above; a new processor kind needs a
                // case here to be usable.
                default:
                    throw new ArgumentOutOfRangeException("requestProcessor",
                        "Request processor not implemented yet. Please add your factory accordingly.");
            }
        }
    }
}
