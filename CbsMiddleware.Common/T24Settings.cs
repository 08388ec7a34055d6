/*
 * Enumerations used by the request payloads and by the factory's processor selector.
 */
namespace Allavo.Bacps.CbsMiddleware.Common
{
    public enum T24CbsCurrencyName
    {
        BDT,
        USD,
        CAD,
        JPY,
        GBP,
        EUR
    }

    public enum CbsCurrencyType
    {
        Local,
        Foreign
    }

    public enum T24CbsCollectionStaus
    {
        Cleared,
        Returned
    }

    public enum CbsClearingType
    {
        Regular, 
        HighValue
    }

    public enum T24RequestProcessor
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member; the others follow in
        /// order, ending with OutwardFtDeleteRequestProcessor as 11.
        /// </summary>
        OutwardFtRequestProcessor = 1,
        OutwardAuthorizationRequestProcessor,

        OutwardCollectionRequestProcessor,
        OutwardCollectionAuthorizationRequestProcessor,

        InwardFtRequestProcessor,
        InwardAuthorizationRequestProcessor,
        BalanceQueryProcessor,

        DeleteFtRequestProcessor,
        OutwardFtEditRequestProcessor,
        OutwardFtValidateRequestProcessor,
        OutwardFtDeleteRequestProcessor
    }
}
