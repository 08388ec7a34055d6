/*
 * Function codes for CBS input strings; the outward FT processor sends I.
 */
namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Enumeration
{
    internal enum TallatorT24CbsFunctionName
    {
        I, S, A, D
    }
}
