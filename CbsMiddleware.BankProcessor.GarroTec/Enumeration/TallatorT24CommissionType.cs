/*
 * Commission types that the outward FT processor picks by clearing type when a charge applies.
 */
namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Enumeration
{
    internal enum TallatorT24CommissionType
    {
        BACHCHGRV,
        BACHCHGHV
    }
}
