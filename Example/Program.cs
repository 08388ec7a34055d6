/*
 * Builds one communicator from settings and runs every job through
 * provider.Factory.GetT24RequestProcessor, where a T24RequestProcessor value picks the job and the
 * two type arguments name its request and response classes. The middleware URL comes from the
 * first argument if one is given, or else from a built-in local address. The jobs depend on each
 * other through their results. The authorisation takes the CbsTransactionNo that the FT input
 * answered, and the second balance enquiry can only differ from the first once that authorisation
 * has posted the FT. Each step prints the error flag, code and message of its response.
 */
using System;
using System.IO;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.CbsSystemIntegratorFactory;
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Dto;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;

namespace Example
{
    /// <summary>
    /// Does a host's part against the CBS middleware stand-in of stubs/CbsWebService: a balance enquiry,
    /// an outward FT from that account, its authorisation and the balance enquiry again.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Every job uses the same branch and account, so the second enquiry reads the account that
        /// the FT debits.
        /// </summary>
        private const string Branch = "BD0010001";
        private const string Account = "1011000012345";

        public static void Main(string[] args)
        {
            // The middleware API user, password and method name here equal the defaults of
            // SoapService in stubs/CbsWebService. With another user or password that service
            // answers SECURITY VIOLATION, and with another method it answers a SOAP fault.
            var provider = IntegratorFactory.CreateCbsCommunicator(new TallatorCbsIntegratorSettings
            {
                WebServiceUrl = args.Length > 0 ? args[0] : "http://localhost:13130/",
                ApiRequestTimeout = 60,
                CbsInputStringTemplateDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"),
                CbsInputterUserid = "INPUTTER1",
                CbsInputterPassword = "Input#1",
                CbsAuthorizerUserId = "AUTHORISER1",
                CbsdAuthorizerPassword = "Auth#1",
                CbsMiddlewareApiUserId = "BACPSMW",
                CbsMiddlewareApiPassword = "Bacps#123",
                CbsMiddlewareApiRefNo = "BACPS-EXAMPLE",
                CbsMiddlewareApiMethodName = "OFS"
            });

            // This is a local function, so the enquiries before and after the authorisation send
            // the same request through the captured provider.
            void EnquireBalance()
            {
                var balance = provider.Factory.GetT24RequestProcessor<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(
                    T24RequestProcessor.BalanceQueryProcessor).ProcessRequest(new TallatorBalanceEnquiryRequest { AccountNumber = Account, InternalBranchCode = Branch });
                Print("Balance enquiry", balance.CbsResponseBase);
                // These are printed even when the enquiry failed. ErrorPathTests expects
                // AccountBalance to be null in that case.
                Console.WriteLine("  title {0}, balance {1}", balance.AccountHolderName, balance.AccountBalance);
            }

            EnquireBalance();

            // This only inputs the FT. In CoreBanking no balance moves until an authorisation
            // makes it post the record.
            var ft = provider.Factory.GetT24RequestProcessor<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtRequestProcessor)
                .ProcessRequest(new CbsFtRequestParam
                {
                    DebitAccountNo = Account,
                    CreditAccountNo = "1011000067890",
                    Amount = 2500,
                    CbsCurrencyType = CbsCurrencyType.Local,
                    CbsCurrencyName = T24CbsCurrencyName.BDT,
                    CbsClearingType = CbsClearingType.Regular,
                    SettlementDate = DateTime.Today,
                    InternalBranchCode = Branch,
                    PaymentDetails = "INVOICE 1001",
                    ChequeSequence = "100001",
                    InstrumentRoutingNumber = "125270348",
                    TranCode = "10",
                    CpsTraceId = "CPS-EXAMPLE-1"
                });
            Print("Outward FT of 2500", ft.CbsResponseBase);
            // This number becomes the T24CbsTransactionIdentifier of the authorisation below.
            Console.WriteLine("  transaction no. {0}", ft.CbsTransactionNo);

            // CoreBanking refuses an authorisation sent by the same user that input the FT, with
            // AUTHORISER CANNOT BE THE INPUTTER. The settings name separate inputter and
            // authoriser users.
            var authorization = provider.Factory.GetT24RequestProcessor<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(
                T24RequestProcessor.OutwardAuthorizationRequestProcessor)
                .ProcessRequest(new CbsAuthorizationRequestParam { T24CbsTransactionIdentifier = ft.CbsTransactionNo, InternalBranchCode = Branch });
            Print("Outward authorisation", authorization.CbsResponseBase);
            // CoreBanking appends OutwardCcNo after its answer on authorisation, counting up from
            // 700001 for the first one in a run.
            Console.WriteLine("  transaction no. {0}, outward CC no. {1}", authorization.CbsTransactionNo, authorization.OutwardCcNo);

            // After a successful authorisation this balance is 2500 below the first one, because
            // CoreBanking's Post subtracts DEBIT.AMOUNT from the debit account.
            EnquireBalance();
        }

        /// <summary>
        /// Every response type used here carries a CbsResponseBase, so one printer serves all the
        /// jobs.
        /// </summary>
        private static void Print(string job, CbsResponseBase response)
        {
            Console.WriteLine("{0}: error {1}, code {2}, message {3}", job, response.IsError, response.ErrorCode, response.ErrorMessage);
        }
    }
}
