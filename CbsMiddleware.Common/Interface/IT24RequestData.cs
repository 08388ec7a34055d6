/*
 * Contracts for payloads: requests expose log text, and responses expose the shared error status
 * block.
 */
namespace Allavo.Bacps.CbsMiddleware.Common.Interface
{
    public interface IT24RequestData
    {
        string ToLogString { get; }
    }
    
    public interface IT4ResponseData
    {
        Allavo.Bacps.CbsMiddleware.Common.Dto.CbsResponseBase CbsResponseBase { get; }
    }
}
