/*
 * Factory contract that returns a typed request processor chosen by a T24RequestProcessor value.
 */
namespace Allavo.Bacps.CbsMiddleware.Common.Interface.T24
{
    public interface IT24CbsRequestProcessorFactory
    {
        ICbsRequestProcessor<TReq, TRsp> GetT24RequestProcessor<TReq, TRsp>(T24RequestProcessor requestProcessor)
            where TReq: IT24RequestData
            where TRsp:IT4ResponseData;
    }
}
