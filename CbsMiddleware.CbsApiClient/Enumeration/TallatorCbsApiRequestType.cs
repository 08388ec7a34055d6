/*
 * Request kinds numbered from 1. Each later member takes the next value, so OutwardFtDeleteRequest
 * is 9.
 */
namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Enumeration
{
    public enum TallatorCbsApiRequestType
    {
        /// <summary>
        /// Inserting or reordering members here changes the numbers of every member that follows.
        /// </summary>
        FtRequest = 1,
        OutwardAuthorization,
        InwardAuthorization,
        OutwardCollection,
        OutwardCollectionAuthorization,
        BalanceEnquiry,
        OutwardFtEditRequest,
        OutwardFtValidateRequest,
        OutwardFtDeleteRequest
    }
}
