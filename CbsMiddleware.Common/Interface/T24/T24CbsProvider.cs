/*
 * Provider contract that takes a settings subtype through Init and exposes a factory for request
 * processors.
 */
using Allavo.Bacps.CbsMiddleware.Common.Type.T24;

namespace Allavo.Bacps.CbsMiddleware.Common.Interface.T24
{
    public interface IT24CbsProvider<in TSettings>
        where TSettings : T24CbsIntegratorSettings
    {
        void Init(TSettings apiSettings);
        IT24CbsRequestProcessorFactory Factory { get; }
    }
}
