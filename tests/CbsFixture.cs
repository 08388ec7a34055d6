/*
 * Gives all test classes of the xUnit collection declared at the end one running SoapService and
 * one communicator. The constructor finds a free loopback port, starts SoapService on it with
 * accounts.csv from the output folder, and only then builds Provider, because Settings reads Url.
 * Settings can also take another middleware method name, so a test can build a second communicator
 * against the same service. The helpers build a standard FT request and an authorisation request,
 * and InputOutwardFt asserts success before it hands back the FT number.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.CbsSystemIntegratorFactory;
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Interface;
using Allavo.Bacps.CbsMiddleware.Common.Interface.T24;
using CbsWebService;
using Xunit;

namespace CbsMiddleware.Tests
{
    /// <summary>
    /// Starts the CBS middleware stand-in once and builds the communicator over the shipped templates.
    /// TallatorWebClientBase.Init counts once a process, so every test shares this URL and these credentials.
    /// </summary>
    public class CbsFixture : IDisposable
    {
        public const string DebitAccount = "1011000012345";
        public const string CreditAccount = "1011000067890";

        private readonly SoapService _service;

        public CbsFixture()
        {
            // Port 0 lets the operating system choose a free port, which is then read from
            // LocalEndpoint. The TcpListener is stopped at once so that SoapService's HttpListener
            // can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();

            _service = new SoapService(url, SoapService.DefaultApiUser, SoapService.DefaultApiPassword,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.csv"));
            _service.Start();
            // SoapService registers only the bare prefix, and HttpListener answers any path under
            // a registered prefix, so calls to rtgsChannel.asmx still reach it.
            Url = url + "rtgsChannel.asmx";
            Provider = IntegratorFactory.CreateCbsCommunicator(Settings(SoapService.ServedMethod));
        }

        public string Url { get; }

        public IT24CbsProvider<TallatorCbsIntegratorSettings> Provider { get; }

        public TallatorCbsIntegratorSettings Settings(string middlewareMethod)
        {
            // ApiRequestTimeout is in seconds. ErrorPathTests relies on these 5 seconds to finish
            // two unanswered calls well inside its 60-second bound. The API user and password are
            // SoapService's own defaults; any other pair gets SECURITY VIOLATION.
            return new TallatorCbsIntegratorSettings
            {
                WebServiceUrl = Url,
                ApiRequestTimeout = 5,
                CbsInputStringTemplateDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"),
                CbsInputterUserid = "INPUTTER1",
                CbsInputterPassword = "Input#1",
                CbsAuthorizerUserId = "AUTHORISER1",
                CbsdAuthorizerPassword = "Auth#1",
                CbsMiddlewareApiUserId = SoapService.DefaultApiUser,
                CbsMiddlewareApiPassword = SoapService.DefaultApiPassword,
                CbsMiddlewareApiRefNo = "BACPS-TEST",
                CbsMiddlewareApiMethodName = middlewareMethod
            };
        }

        /// <summary>
        /// The processor is looked up for each call, the same way Program does it. The caller picks
        /// TReq and TRsp to go with the processor value.
        /// </summary>
        public TRsp Process<TReq, TRsp>(T24RequestProcessor processor, TReq request)
            where TReq : IT24RequestData
            where TRsp : IT4ResponseData
        {
            return Provider.Factory.GetT24RequestProcessor<TReq, TRsp>(processor).ProcessRequest(request);
        }

        /// <summary>
        /// This is static and builds a new object each call, so a test can change fields of its
        /// copy without affecting other tests. It sets local BDT with regular clearing and charges
        /// applicable. JobTests expects the settlement and issue dates back in yyyyMMdd form.
        /// </summary>
        public static CbsFtRequestParam Ft(double amount)
        {
            return new CbsFtRequestParam
            {
                DebitAccountNo = DebitAccount,
                CreditAccountNo = CreditAccount,
                Amount = amount,
                CbsCurrencyType = CbsCurrencyType.Local,
                CbsCurrencyName = T24CbsCurrencyName.BDT,
                CbsClearingType = CbsClearingType.Regular,
                IsChargeApplicable = true,
                SettlementDate = new DateTime(2026, 12, 10),
                IssueDate = new DateTime(2026, 12, 8),
                InternalBranchCode = "BD0010001",
                PaymentDetails = "INV 42",
                ChequeSequence = "4711",
                InstrumentRoutingNumber = "125270348",
                TranCode = "10",
                CpsTraceId = "CPS0001"
            };
        }

        /// <summary>
        /// Inputs an outward FT and answers its FT number.
        /// </summary>
        public string InputOutwardFt(double amount)
        {
            // A refused input fails the calling test here, with the CBS error message, before the
            // missing FT number can cause a confusing failure later.
            var result = Process<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtRequestProcessor, Ft(amount));
            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            return result.CbsTransactionNo;
        }

        /// <summary>
        /// The authorisation and delete jobs take this parameter type; they need only the FT number
        /// and the branch.
        /// </summary>
        public static CbsAuthorizationRequestParam Authorization(string ftNo)
        {
            return new CbsAuthorizationRequestParam { T24CbsTransactionIdentifier = ftNo, InternalBranchCode = "BD0010001" };
        }

        /// <summary>
        /// Closing the listener makes GetContext on SoapService's serving thread throw, which ends
        /// that thread.
        /// </summary>
        public void Dispose()
        {
            _service.Dispose();
        }
    }

    /// <summary>
    /// xUnit creates this fixture once for all classes that name this collection, disposes it after
    /// their last test, and runs those classes one after another rather than in parallel.
    /// </summary>
    [CollectionDefinition(Name)]
    public class CbsCollection : ICollectionFixture<CbsFixture>
    {
        public const string Name = "CBS middleware stand-in";
    }
}
