/*
 * Runs each job of the communicator against the fixture's SoapService and checks what CoreBanking
 * stored. CoreBanking answers an input with every field of the record as FIELD:1:1=VALUE, joined
 * by commas, and the tests read that answer through CbsRemarks. A Contains check that spans two
 * fields therefore also fixes their order. Every FT uses the same debit and credit accounts, so
 * authorisations in one test change balances that others see. For that reason the balance test
 * compares the balance before and after rather than fixed figures. The last test checks that
 * settings of another provider are refused.
 */
using System;
using System.Globalization;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Request;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Response;
using Allavo.Bacps.CbsMiddleware.CbsSystemIntegratorFactory;
using Allavo.Bacps.CbsMiddleware.Common;
using Allavo.Bacps.CbsMiddleware.Common.Dto.Response.T24;
using Allavo.Bacps.CbsMiddleware.Common.Type.T24;
using Xunit;

namespace CbsMiddleware.Tests
{
    [Collection(CbsCollection.Name)]
    public class JobTests
    {
        private readonly CbsFixture _cbs;

        public JobTests(CbsFixture cbs)
        {
            _cbs = cbs;
        }

        [Fact]
        public void OutwardFtIsInputWithTheMappedFields()
        {
            // The amount goes in as the double 1500, and the test expects it back with no
            // decimals.
            var result = _cbs.Process<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtRequestProcessor, CbsFixture.Ft(1500));

            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            Assert.StartsWith("FT", result.CbsTransactionNo);
            // The expected TRANSACTION.TYPE follows from the currency type and direction: ACOW
            // here, ACFC for a foreign FT and ACIW for an inward one in the tests below.
            Assert.Contains("TRANSACTION.TYPE:1:1=ACOW,DEBIT.ACCT.NO:1:1=" + CbsFixture.DebitAccount, result.CbsRemarks);
            // The value date is expected as the settlement date in yyyyMMdd form.
            Assert.Contains("DEBIT.AMOUNT:1:1=1500,DEBIT.VALUE.DATE:1:1=20261210", result.CbsRemarks);
            // With IsChargeApplicable set, charges are expected on the credit account with DEBIT
            // PLUS CHARGES and the BACHCHGRV commission type.
            Assert.Contains("CHARGES.ACCT.NO:1:1=" + CbsFixture.CreditAccount + ",COMMISSION.CODE:1:1=DEBIT PLUS CHARGES,COMMISSION.TYPE:1:1=BACHCHGRV", result.CbsRemarks);
            // Regular clearing is expected as RV, and HighValue as HV in the next test.
            Assert.Contains("CLEARING.TYPE:1:1=RV", result.CbsRemarks);
        }

        [Fact]
        public void OutwardFtOfForeignHighValueWithoutChargeIsMappedSo()
        {
            var request = CbsFixture.Ft(100);
            request.CbsCurrencyType = CbsCurrencyType.Foreign;
            request.CbsCurrencyName = T24CbsCurrencyName.USD;
            request.CbsClearingType = CbsClearingType.HighValue;
            request.IsChargeApplicable = false;

            var result = _cbs.Process<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtRequestProcessor, request);

            Assert.Contains("TRANSACTION.TYPE:1:1=ACFC", result.CbsRemarks);
            // CoreBanking drops fields that are sent with an empty value. So WAIVE followed
            // directly by CHEQUE.NUMBER means COMMISSION.TYPE was empty or absent when no charge
            // applies.
            Assert.Contains("COMMISSION.CODE:1:1=WAIVE,CHEQUE.NUMBER", result.CbsRemarks);
            Assert.Contains("CLEARING.TYPE:1:1=HV", result.CbsRemarks);
            // For the same reason, an empty CHARGES.ACCT.NO would also be missing from the answer.
            Assert.DoesNotContain("CHARGES.ACCT.NO", result.CbsRemarks);
        }

        [Fact]
        public void OutwardFtEditAmendsTheFt()
        {
            var request = CbsFixture.Ft(2500);
            request.CbsTransactionNumber = _cbs.InputOutwardFt(2000);

            var result = _cbs.Process<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtEditRequestProcessor, request);

            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            Assert.Equal(request.CbsTransactionNumber, result.CbsTransactionNo);
            // The answer carries the merged record, so 2500 shows that the amount was replaced.
            // Fields sent empty keep their stored values.
            Assert.Contains("DEBIT.AMOUNT:1:1=2500", result.CbsRemarks);
        }

        [Fact]
        public void OutwardFtValidateChecksTheFt()
        {
            // For VALIDATE, CoreBanking checks and answers the record but neither stores it nor
            // gives it an FT number.
            var result = _cbs.Process<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.OutwardFtValidateRequestProcessor, CbsFixture.Ft(300));

            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            Assert.Contains("COMMISSION.CODE:1:1=DEBIT PLUS CHARGES", result.CbsRemarks);
        }

        /// <summary>
        /// Both processor values are expected to delete the FT.
        /// </summary>
        [Theory]
        [InlineData(T24RequestProcessor.OutwardFtDeleteRequestProcessor)]
        [InlineData(T24RequestProcessor.DeleteFtRequestProcessor)]
        public void OutwardFtDeleteRemovesTheFt(T24RequestProcessor processor)
        {
            var ftNo = _cbs.InputOutwardFt(700);

            var result = _cbs.Process<CbsAuthorizationRequestParam, T24CbsResponse>(processor, CbsFixture.Authorization(ftNo));

            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            Assert.Equal(ftNo, result.CbsTransactionNo);
            // Repeating the call on the same number must fail, because CoreBanking removed the FT
            // and now answers RECORD NOT FOUND.
            Assert.True(_cbs.Process<CbsAuthorizationRequestParam, T24CbsResponse>(processor, CbsFixture.Authorization(ftNo)).CbsResponseBase.IsError);
        }

        [Fact]
        public void OutwardAuthorizationAnswersTheOutwardCcNo()
        {
            var ftNo = _cbs.InputOutwardFt(800);

            var result = _cbs.Process<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(
                T24RequestProcessor.OutwardAuthorizationRequestProcessor, CbsFixture.Authorization(ftNo));

            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            Assert.Equal(ftNo, result.CbsTransactionNo);
            // CoreBanking appends a counter after its answer, so the number is expected to be
            // digits only.
            Assert.Matches("^[0-9]+$", result.OutwardCcNo);
        }

        [Fact]
        public void OutwardCollectionAndItsAuthorizationSettleTheFt()
        {
            // The same request object serves the collection and its authorisation, and both are
            // expected to answer this FT number.
            var collection = new CbsCollectionRequestParam
            {
                T24CbsTransactionIdentifier = _cbs.InputOutwardFt(900),
                CbsCollectionStaus = T24CbsCollectionStaus.Cleared,
                InternalBranchCode = "BD0010001"
            };

            var collected = _cbs.Process<CbsCollectionRequestParam, T24CbsResponse>(T24RequestProcessor.OutwardCollectionRequestProcessor, collection);

            Assert.False(collected.CbsResponseBase.IsError, collected.CbsResponseBase.ErrorMessage);
            Assert.Equal(collection.T24CbsTransactionIdentifier, collected.CbsTransactionNo);

            // In CoreBanking an authorisation is refused if the FT is already authorised, or if
            // its user is the one that last input the FT.
            var authorised = _cbs.Process<CbsCollectionRequestParam, T24CbsResponse>(T24RequestProcessor.OutwardCollectionAuthorizationRequestProcessor, collection);

            Assert.False(authorised.CbsResponseBase.IsError, authorised.CbsResponseBase.ErrorMessage);
            Assert.Equal(collection.T24CbsTransactionIdentifier, authorised.CbsTransactionNo);
        }

        [Fact]
        public void InwardFtIsInputAndAuthorised()
        {
            // The test expects WAIVE here even though Ft sets IsChargeApplicable, and BEN.ACCT.NO
            // to carry the credit account.
            var inward = _cbs.Process<CbsFtRequestParam, CbsApiResult>(T24RequestProcessor.InwardFtRequestProcessor, CbsFixture.Ft(400));

            Assert.False(inward.CbsResponseBase.IsError, inward.CbsResponseBase.ErrorMessage);
            Assert.Contains("TRANSACTION.TYPE:1:1=ACIW", inward.CbsRemarks);
            Assert.Contains("BEN.ACCT.NO:1:1=" + CbsFixture.CreditAccount + ",COMMISSION.CODE:1:1=WAIVE,COMMISSION.TYPE:1:1=BACHCHGRV", inward.CbsRemarks);
            // The issue date is expected in yyyyMMdd form, as the value date is for outward FTs.
            Assert.Contains("ISSUE.DATE:1:1=20261208", inward.CbsRemarks);

            var authorised = _cbs.Process<CbsAuthorizationRequestParam, T24CbsResponse>(
                T24RequestProcessor.InwardAuthorizationRequestProcessor, CbsFixture.Authorization(inward.CbsTransactionNo));

            Assert.False(authorised.CbsResponseBase.IsError, authorised.CbsResponseBase.ErrorMessage);
            Assert.Equal(inward.CbsTransactionNo, authorised.CbsTransactionNo);
        }

        [Fact]
        public void BalanceEnquiryShowsTheBalanceMovedByAnAuthorisedFt()
        {
            var enquiry = new TallatorBalanceEnquiryRequest { AccountNumber = CbsFixture.DebitAccount, InternalBranchCode = "BD0010001" };
            var before = _cbs.Process<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(T24RequestProcessor.BalanceQueryProcessor, enquiry);
            // The FT is input and authorised here, because only authorisation makes CoreBanking
            // post it and move the balance.
            _cbs.Process<CbsAuthorizationRequestParam, CbsOutwardAuthorizationResponse>(
                T24RequestProcessor.OutwardAuthorizationRequestProcessor, CbsFixture.Authorization(_cbs.InputOutwardFt(1234.5)));

            var after = _cbs.Process<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(T24RequestProcessor.BalanceQueryProcessor, enquiry);

            Assert.False(after.CbsResponseBase.IsError, after.CbsResponseBase.ErrorMessage);
            Assert.Equal("Rahman Textiles Ltd", after.AccountHolderName);
            // The balance read before is the base, because other tests in the collection also
            // debit this account. The strings are parsed as decimal, so 1234.5 is subtracted
            // exactly.
            Assert.Equal(decimal.Parse(before.AccountBalance, CultureInfo.InvariantCulture) - 1234.5m,
                decimal.Parse(after.AccountBalance, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void BalanceEnquiryReadsARowWithAnEmptyColumn()
        {
            // CoreBanking answers the first six columns and the balance, each quoted and joined by
            // tabs. An empty column comes back as an empty quoted value, and the columns after it
            // keep their places.
            var result = _cbs.Process<TallatorBalanceEnquiryRequest, T24CbsBalanceEnquiryResponse>(
                T24RequestProcessor.BalanceQueryProcessor, new TallatorBalanceEnquiryRequest { AccountNumber = "1011000099999", InternalBranchCode = "BD0010001" });

            Assert.False(result.CbsResponseBase.IsError, result.CbsResponseBase.ErrorMessage);
            Assert.Equal("Nabila Crafts", result.AccountHolderName);
            // CoreBanking formats the balance with F2, so 1500 comes back as 1500.00.
            Assert.Equal("1500.00", result.AccountBalance);
        }

        /// <summary>
        /// This type only overrides the provider name, which CreateCbsCommunicator is expected to
        /// refuse with InvalidOperationException.
        /// </summary>
        private class OtherCbsSettings : T24CbsIntegratorSettings
        {
            public override string CbsProviderName { get { return "Other"; } }
        }

        [Fact]
        public void CreateCbsCommunicatorRefusesSettingsWithoutProvider()
        {
            Assert.Throws<InvalidOperationException>(() => IntegratorFactory.CreateCbsCommunicator(new OtherCbsSettings()));
        }
    }
}
