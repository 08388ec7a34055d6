/*
 * Two SOAP clients send a request through the rtgsChannel proxy built by the base class and turn
 * the plain-text reply into a typed response. The balance query client skips past the second
 * comma, collects every double-quoted value in order, and reads the title and balance by position.
 * The transaction client splits the text before the first comma on '/' into transaction number,
 * reference and status, where status 1 means success. Neither client rethrows. Timeouts, SOAP
 * faults, other exceptions and malformed replies all end up as IsError with a code and message on
 * the returned object, which is logged before returning.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Response;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Response.Tallator;
using LorvoFen.Extensions;

namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Client.Tallator
{
    public class TallatorCbsMiddlewareWebServiceBalanceQueryClient: TallatorWebClientBase<TallatorApiRequestParam, TallatorBalanceQueryResponse>
    {
        /// <summary>
        /// Failures are reported only through ServerResultStatus on the returned object, never as
        /// exceptions.
        /// </summary>
        public override TallatorBalanceQueryResponse ExecuteCbsService(TallatorApiRequestParam cbsRequestParam)
        {
            // ServerResultStatus is created first so that every catch branch and the final error
            // check can write to it without null checks.
            var tallatorBalanceQueryResponse = new TallatorBalanceQueryResponse
            {
                ServerResultStatus = new CbsApiClientResponseBase()
            };
            Logger.DebugFormat("Sending Balance Enquery Request In Cbs. Request Data : {0}", cbsRequestParam.ToLogString());
            try
            {
                // This is a blocking call. The credentials are the static values stored by Init,
                // and the URL and timeout were applied to the proxy in the base constructor.
                var respString = _tallatorCbsFtServiceCaller.CallrtgsChannel(cbsRequestParam.ApiRefNo,cbsRequestParam.ApiMethod,cbsRequestParam.CbsInputString,_apiUserId,_apiPassword);

                Logger.DebugFormat("Response received from Serer. Cbs Response String => {0}", respString);

                // The inner IndexOf finds the first comma, and the outer search starts just after
                // it, so the token begins after the second comma. For example, a,b,"x","y" gives
                // "x","y". With fewer than two commas the outer search returns -1, which becomes
                // 0, so the whole string is kept.
                var respToken = respString.Substring((respString.IndexOf(",", respString.IndexOf(",")+1))+1);
               
                // Group 1 captures the text between a pair of quotes without the quotes. An empty
                // pair "" still yields an empty string, which counts as a field and shifts later
                // positions.
                var regex = new Regex("\"([^\"]*)\"");
                var match = regex.Match(respToken);
                var custAccInfo = new List<string>();
                
                // Values are appended in match order, so a list index equals the position of that
                // quoted field in the token.
                while (match.Success)
                {
                    // Starting at 1 skips group 0, which is the whole match including the quotes.
                    // Only successful groups are added, and each value is trimmed.
                    for (int i = 1; i <= match.Groups.Count; i++)
                    {
                        Group group = match.Groups[i];
                        if (group.Success)
                        {
                            custAccInfo.Add(group.Value.Trim());
                        }
                    }
                    match = match.NextMatch();
                }

                // Seven values are required because the balance is at index 6. For example, fields
                // a to g give title c and balance g. With fewer fields, only IsError and the raw
                // reply as the message are set.
                if (custAccInfo.Count >= 7)
                {
                    tallatorBalanceQueryResponse.AccountBalance = custAccInfo[6];
                    tallatorBalanceQueryResponse.AccountTitle = custAccInfo[2];
                    
                    // Index 0 is logged as the account number but is not stored on the response.
                    Logger.DebugFormat("Account information found. Acc No => {0} Account Title => {1} Account Balance => {2}", custAccInfo[0], custAccInfo[2], custAccInfo[6]);
                }
                else
                {
                    tallatorBalanceQueryResponse.ServerResultStatus.IsError = true;
                    tallatorBalanceQueryResponse.ServerResultStatus.ErrorMessage = respString;
                }
            }
            catch (WebException te) when (te.Status == WebExceptionStatus.Timeout)
            {
                tallatorBalanceQueryResponse.ServerResultStatus.IsError = true;
                tallatorBalanceQueryResponse.ServerResultStatus.ErrorCode = ApiHelperErrorCode.HttpConnectionTimeOut.ToValueString();
                tallatorBalanceQueryResponse.ServerResultStatus.ErrorMessage = te.ExtendedMessage();
            }
            catch (SoapException se)
            {
                tallatorBalanceQueryResponse.ServerResultStatus.IsError = true;
                tallatorBalanceQueryResponse.ServerResultStatus.ErrorCode = ApiHelperErrorCode.SoapServiceException.ToValueString();
                tallatorBalanceQueryResponse.ServerResultStatus.ErrorMessage = se.ExtendedMessage();
            }
            catch (Exception ex)
            {
                tallatorBalanceQueryResponse.ServerResultStatus.IsError = true;
                tallatorBalanceQueryResponse.ServerResultStatus.ErrorCode = ApiHelperErrorCode.InternalSystemError.ToValueString();
                tallatorBalanceQueryResponse.ServerResultStatus.ErrorMessage = ex.ExtendedMessage();
            }

            // The logged message is either the raw reply or the exception text, depending on which
            // branch set the error.
            if (tallatorBalanceQueryResponse.ServerResultStatus.IsError)
            {
                Logger.DebugFormat("Error occured while execuring soad request. StackTrace => {0}", tallatorBalanceQueryResponse.ServerResultStatus.ErrorMessage);
            }

            return tallatorBalanceQueryResponse;
        }
    }

    public class TallatorCbsMiddlewareWebServiceTransactionClient : TallatorWebClientBase<TallatorApiRequestParam, TallatorApiResponseData>
    {
        /// <summary>
        /// For example, the reply TX123/REF9/1,Posted,CC77 gives transaction TX123, reference REF9,
        /// status 1 and remark Posted,CC77.
        /// </summary>
        public override TallatorApiResponseData ExecuteCbsService(TallatorApiRequestParam cbsRequestParam)
        {
            var tallatorApiResponseData = new TallatorApiResponseData
            {
                ServerResultStatus = new CbsApiClientResponseBase()
            };
            Logger.DebugFormat("Sending Request In Cbs. Request Data : {0}", cbsRequestParam.ToLogString());
            try
            {
                var respString = _tallatorCbsFtServiceCaller.CallrtgsChannel(cbsRequestParam.ApiRefNo,cbsRequestParam.ApiMethod, cbsRequestParam.CbsInputString, _apiUserId,_apiPassword);

                Logger.DebugFormat("Response received from Serer. Cbs Response String => {0}", respString);

                // The raw reply is stored before parsing, so callers still receive it when parsing
                // flags an error or throws.
                tallatorApiResponseData.CbsResponseString = respString;

                var seperatorIndex = respString.IndexOf(",", StringComparison.Ordinal);

                if (seperatorIndex != -1)
                {
                    // Only the part before the first comma is split. Commas inside the remark
                    // therefore never affect the header tokens.
                    var tokens = respString.Substring(0, seperatorIndex).Split('/');

                    // Fewer than three header tokens produce InvalidResponseFormat. Any tokens
                    // beyond the third are ignored.
                    if (tokens.Length >= 3)
                    {
                        tallatorApiResponseData.CbsTransactionNumber = tokens[0];
                        tallatorApiResponseData.ApiRefNum = tokens[1];

                        // A status that is not numeric throws FormatException, which the general
                        // catch maps to InternalSystemError. The transaction number and reference
                        // already set are left in place.
                        var cbsTxStatus = Convert.ToInt32(tokens[2]);
                        
                        tallatorApiResponseData.CbsRemark = respString.Substring(seperatorIndex + 1);
                         
                        Logger.DebugFormat("Cbs Transaction Number => {0} CbsTxStatus => {1} CbsRemarks => {2}",
                                                    tallatorApiResponseData.CbsTransactionNumber,
                                                    cbsTxStatus,
                                                    tallatorApiResponseData.CbsRemark);

                        // Any status other than 1 is a CbsGenericError with the remark as its
                        // message. In that case CbsOutwardCCNo is not set.
                        if (cbsTxStatus != 1)
                        {
                            tallatorApiResponseData.ServerResultStatus.IsError = true;
                            tallatorApiResponseData.ServerResultStatus.ErrorCode = CbsErrorCode.CbsGenericError.ToValueString();
                            tallatorApiResponseData.ServerResultStatus.ErrorMessage = tallatorApiResponseData.CbsRemark;
                        }
                        else if(cbsRequestParam.CbsApiRequestType == TallatorCbsApiRequestType.OutwardAuthorization)
                        {
                            // For a successful outward authorization, the value after the last
                            // comma of the remark is taken, so Posted,CC77 gives CC77. With no
                            // comma the index is -1 and the whole remark is used.
                            var index = tallatorApiResponseData.CbsRemark.LastIndexOf(",", StringComparison.Ordinal);
                            tallatorApiResponseData.CbsOutwardCCNo = tallatorApiResponseData.CbsRemark.Substring(index+1);
                        }
                    }
                    else
                    {
                        tallatorApiResponseData.ServerResultStatus.IsError = true;
                        tallatorApiResponseData.ServerResultStatus.ErrorCode = CbsErrorCode.InvalidResponseFormat.ToValueString();
                        tallatorApiResponseData.ServerResultStatus.ErrorMessage = respString;
                    }
                }
                else
                {
                    // A reply without any comma cannot be split into header and remark, so the
                    // whole reply becomes the error message.
                    tallatorApiResponseData.ServerResultStatus.IsError = true;
                    tallatorApiResponseData.ServerResultStatus.ErrorCode = CbsErrorCode.CbsGenericError.ToValueString();
                    tallatorApiResponseData.ServerResultStatus.ErrorMessage = respString;
                }
            }
            catch (WebException te) when (te.Status == WebExceptionStatus.Timeout)
            {
                tallatorApiResponseData.ServerResultStatus.IsError = true;
                tallatorApiResponseData.ServerResultStatus.ErrorCode = ApiHelperErrorCode.HttpConnectionTimeOut.ToValueString();
                tallatorApiResponseData.ServerResultStatus.ErrorMessage = te.ExtendedMessage();
            }
            catch (SoapException se)
            {
                tallatorApiResponseData.ServerResultStatus.IsError = true;
                tallatorApiResponseData.ServerResultStatus.ErrorCode = ApiHelperErrorCode.SoapServiceException.ToValueString();
                tallatorApiResponseData.ServerResultStatus.ErrorMessage = se.ExtendedMessage();
            }
            catch (Exception ex)
            {
                tallatorApiResponseData.ServerResultStatus.IsError = true;
                tallatorApiResponseData.ServerResultStatus.ErrorCode = ApiHelperErrorCode.InternalSystemError.ToValueString();
                tallatorApiResponseData.ServerResultStatus.ErrorMessage = ex.ExtendedMessage();
            }

            if (tallatorApiResponseData.ServerResultStatus.IsError)
            {
                Logger.DebugFormat("Error occured while execuring soad request. StackTrace => {0}", tallatorApiResponseData.ServerResultStatus.ErrorMessage);
            }

            return tallatorApiResponseData;
        }
    }
}
