/*
 * Checks that failures from each layer come back as responses with IsError set and a code or
 * message, never as exceptions. The layers are a refusal from CoreBanking, an enquiry with no
 * matching record, a SOAP fault from SoapService, and a connection that is never answered. The
 * first three go through the shared fixture. The last points subclasses of the middleware clients
 * at a TcpListener that never answers.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.RequestProcessor;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Client.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Request.Tallator;
using Allavo.Bacps.CbsMiddleware.CbsSystemIntegratorFactory;
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;
using Xunit;

namespace CbsMiddleware.Tests
{
    [Collection(CbsCollection.Name)]
    public class ErrorPathTests
    {
        private readonly CbsFixture _cbs;

        public ErrorPathTests(CbsFixture cbs)
        {
            _cbs = cbs;
        }

        [Fact]
        public void CbsRefusalIsAnErrorWithItsReason()
        {
            // The first authorisation succeeds and marks the FT authorised, so the second one
            // meets the Authorised check in CoreBanking.Transfer.
            var authorization = CbsFixture.Authorization(_cbs.InputOutwardFt(600));
            _cbs.Process<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(T24RequestProcessor.OutwardAuthorizationRequestProcessor, authorization);

            var result = _cbs.Process<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(T24RequestProcessor.OutwardAuthorizationRequestProcessor, authorization);

            Assert.True(result.CbsResponseBase.IsError);
            // CoreBanking refuses with status -1 followed by the reason after a comma. The test
            // expects code 100 and that reason alone as the message.
            Assert.Equal("100", result.CbsResponseBase.ErrorCode);
            Assert.Equal("RECORD ALREADY AUTHORISED", result.CbsResponseBase.ErrorMessage);
            // A refusal has no outward CC number appended, so OutwardCcNo is expected to stay
            // null.
            Assert.Null(result.OutwardCcNo);
        }

        [Fact]
        public void BalanceEnquiryOfAnUnknownAccountIsAnError()
        {
            // CoreBanking answers the enquiry header followed by a quoted NO RECORDS MATCHED text
            // instead of account columns, and the test expects that as an error.
            var result = _cbs.Process<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(
                T24RequestProcessor.BalanceQueryProcessor, new TallatorBalanceEnquiryRequest { AccountNumber = "999" });

            Assert.True(result.CbsResponseBase.IsError);
            Assert.Contains("NO RECORDS MATCHED FOR ACCOUNT.NUMBER 999", result.CbsResponseBase.ErrorMessage);
            Assert.Null(result.AccountBalance);
        }

        [Fact]
        public void SoapFaultIsASoapServiceError()
        {
            // SoapService throws for a method other than the one it serves and answers status 500
            // with a SOAP fault. The test expects code 504 with the fault string in the message.
            var provider = IntegratorFactory.CreateCbsCommunicator(_cbs.Settings("UNSERVED"));

            var result = provider.Factory.GetT24RequestProcessor<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtRequestProcessor)
                .ProcessRequest(CbsFixture.Ft(100));

            Assert.True(result.CbsResponseBase.IsError);
            Assert.Equal("504", result.CbsResponseBase.ErrorCode);
            Assert.Contains("Method not served: UNSERVED", result.CbsResponseBase.ErrorMessage);
        }

        /// <summary>
        /// These subclasses exist only to reach the base client's _tallatorCbsFtServiceCaller and
        /// point it at the silent listener. The clients used by the shared fixture keep their URL.
        /// </summary>
        private class UnansweredTransactionClient : TallatorCbsMiddlewareWebServiceTransactionClient
        {
            public UnansweredTransactionClient(string url)
            {
                _tallatorCbsFtServiceCaller.Url = url;
            }
        }

        private class UnansweredBalanceQueryClient : TallatorCbsMiddlewareWebServiceBalanceQueryClient
        {
            public UnansweredBalanceQueryClient(string url)
            {
                _tallatorCbsFtServiceCaller.Url = url;
            }
        }

        [Fact]
        public void UnansweredCallIsAConnectionTimeOutAfterTheSetSeconds()
        {
            // The operating system completes the TCP connection into the backlog, but nothing ever
            // reads it or answers it. Each call therefore waits until its timeout runs out.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var url = "http://localhost:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
            // The jobs' own processors initialise both clients with the fixture's timeout in seconds.
            ((TallatorCbsOutwardFtRequestProcessor)_cbs.Provider.Factory.GetT24RequestProcessor<CbsFtRequestParam, CbsApiResult>(
                T24RequestProcessor.OutwardFtRequestProcessor)).GetCbsApiCaller();
            ((TallatorBalanceQueryRequestProcessor)_cbs.Provider.Factory.GetT24RequestProcessor<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(
                T24RequestProcessor.BalanceQueryProcessor)).GetCbsApiCaller();
            // The watch starts after the initialising calls, so it measures only the two
            // unanswered calls.
            var watch = Stopwatch.StartNew();

            // The two calls run one after the other, so the elapsed time covers both waits. The
            // 60-second bound is for the two together.
            var transaction = new UnansweredTransactionClient(url).ExecuteCbsService(new TallatorApiRequestParam { CbsInputString = "FUNDS.TRANSFER" });
            var balance = new UnansweredBalanceQueryClient(url).ExecuteCbsService(new TallatorApiRequestParam { CbsInputString = "ENQUIRY.SELECT" });

            // The listener is stopped only after both calls, so they wait for an answer instead of
            // having their connection refused.
            silent.Stop();
            Assert.InRange(watch.Elapsed.TotalSeconds, 0, 60);
            Assert.True(transaction.ServerResultStatus.IsError);
            // The test expects 503 for a call that times out, as against 504 for a SOAP fault.
            Assert.Equal("503", transaction.ServerResultStatus.ErrorCode);
            Assert.True(balance.ServerResultStatus.IsError);
            Assert.Equal("503", balance.ServerResultStatus.ErrorCode);
        }
    }
}
