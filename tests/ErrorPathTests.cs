using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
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
            var authorization = CbsFixture.Authorization(_cbs.InputOutwardFt(600));
            _cbs.Process<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(T24RequestProcessor.OutwardAuthorizationRequestProcessor, authorization);

            var result = _cbs.Process<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(T24RequestProcessor.OutwardAuthorizationRequestProcessor, authorization);

            Assert.True(result.CbsResponseBase.IsError);
            Assert.Equal("100", result.CbsResponseBase.ErrorCode);
            Assert.Equal("RECORD ALREADY AUTHORISED", result.CbsResponseBase.ErrorMessage);
            Assert.Null(result.OutwardCcNo);
        }

        [Fact]
        public void BalanceEnquiryOfAnUnknownAccountIsAnError()
        {
            var result = _cbs.Process<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(
                T24RequestProcessor.BalanceQueryProcessor, new TallatorBalanceEnquiryRequest { AccountNumber = "999" });

            Assert.True(result.CbsResponseBase.IsError);
            Assert.Contains("NO RECORDS MATCHED FOR ACCOUNT.NUMBER 999", result.CbsResponseBase.ErrorMessage);
            Assert.Null(result.AccountBalance);
        }

        [Fact]
        public void SoapFaultIsASoapServiceError()
        {
            var provider = IntegratorFactory.CreateCbsCommunicator(_cbs.Settings("UNSERVED"));

            var result = provider.Factory.GetT24RequestProcessor<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtRequestProcessor)
                .ProcessRequest(CbsFixture.Ft(100));

            Assert.True(result.CbsResponseBase.IsError);
            Assert.Equal("504", result.CbsResponseBase.ErrorCode);
            Assert.Contains("Method not served: UNSERVED", result.CbsResponseBase.ErrorMessage);
        }
    }
}
