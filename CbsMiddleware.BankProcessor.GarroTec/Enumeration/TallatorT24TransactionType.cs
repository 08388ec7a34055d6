/*
 * Transaction types; outward FT requests send ACOW for local currency and ACFC for any other
 * currency.
 */
namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Enumeration
{
    internal enum TallatorT24TransactionType
    {
        ACOW,
        ACIW,
        ACFC
    }
}
