using System;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.Common.Interface.T24;
using Allavo.Bacps.CbsMiddleware.Common.Type.T24;

namespace Allavo.Bacps.CbsMiddleware.CbsSystemIntegratorFactory
{
    /// <summary>
    /// T24 provider factory class
    /// </summary>
    public class IntegratorFactory
    {
        /// <summary>
        /// Generate T24 provider based on input settings
        /// </summary>
        /// <typeparam name="TSettings">Type of settings</typeparam>
        /// <param name="providerSettings">Settings used by the provider</param>
        /// <returns>T24 provider</returns>
        public static IT24CbsProvider<TSettings> CreateCbsCommunicator<TSettings>(TSettings providerSettings)
            where TSettings : T24CbsIntegratorSettings
        {
            // Because of IoC container of the host is used, we have to cast the provider.
            if (typeof(TSettings) == typeof(TallatorCbsIntegratorSettings))
            {
                // Casting through object is required because a generic TSettings cannot be cast
                // directly to a concrete type; the check above compares exact types, so only
                // TallatorCbsIntegratorSettings itself reaches here.
                return (IT24CbsProvider<TSettings>)new TallatorCbsSystemIntegrator((TallatorCbsIntegratorSettings)(object)providerSettings);
            }

            // Any other settings type ends here, including subclasses of
            // TallatorCbsIntegratorSettings.
            throw new InvalidOperationException("Cbs Provider is missing in the factory");
        }
    }
}
