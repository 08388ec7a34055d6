/*
 * Commission codes; the outward FT mapping runs the chosen one through ToWords(false) and
 * upper-cases it.
 */
namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Enumeration
{
    internal enum TallatorT24CommissionCode
    {
        Debit_Plus_Charges,
        WAIVE
    }
}
