/*
 * Holds the Tallator integrator settings and returns a new request processor factory built from
 * them each time Factory is read. Init replaces the stored settings, so factories obtained after
 * Init use the new settings. Factories obtained earlier keep the settings object they were given.
 */
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Factory;
using Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec.Type;
using Allavo.Bacps.CbsMiddleware.Common.Interface.T24;

namespace Allavo.Bacps.CbsMiddleware.BankProcessor.GarroTec
{
    public class TallatorCbsSystemIntegrator : IT24CbsProvider<TallatorCbsIntegratorSettings>
    {
        private TallatorCbsIntegratorSettings _cbsIntegratorSettings;

        public TallatorCbsSystemIntegrator(TallatorCbsIntegratorSettings cbsIntegratorSettings)
        {
            _cbsIntegratorSettings = cbsIntegratorSettings;
        }

        /// <summary>
        /// Not cached: each read constructs a new factory from whatever settings are stored at that
        /// moment.
        /// </summary>
        public IT24CbsRequestProcessorFactory Factory
        {
            get { return new TallatorRequestProcessorFactory(_cbsIntegratorSettings); }
        }

        public void Init(TallatorCbsIntegratorSettings apiSettings)
        {
            _cbsIntegratorSettings = apiSettings;
        }
    }
}
