/*
 * Template base for request processors: a subclass supplies an API caller and two mappings, and
 * ProcessRequest chains them. The request is mapped to the caller's request type, run through
 * ExecuteCbsService, and the caller's result is mapped back to the processor's response type. The
 * new() constraint on the response type lets subclasses build empty responses.
 */
using Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface;
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.RequestProcessor.T24
{
    public abstract class T24RequestProcessorCommonImplementor<TReqData, TResponseData, TApiClientRequetData, TApiClientResult> :
        ICbsRequestProcessor<TReqData, TResponseData>
        where TReqData : IT24RequestData
        where TResponseData : class, IT4ResponseData, new()
        where TApiClientRequetData : ICbsApiCallerRequest
        where TApiClientResult : ICbsApiCallerReponse
    {
        public abstract string ProcessorName { get; }
        public abstract ICbsApiCaller<TApiClientRequetData, TApiClientResult> GetCbsApiCaller();
        public abstract TApiClientRequetData MapToApiCallerRequst(TReqData reqData);
        public abstract TResponseData MapToProcessorResponseData(TApiClientResult rspData);

        public TResponseData ProcessRequest(TReqData reqeustData)
        {
            ICbsApiCaller<TApiClientRequetData, TApiClientResult>  apiCaller = GetCbsApiCaller();
           // Request mapping runs before the call and result mapping after it; GetCbsApiCaller is
           // called again on every request, so any reuse of a caller is left to the subclass.
           return MapToProcessorResponseData(apiCaller.ExecuteCbsService(MapToApiCallerRequst(reqeustData)));
        }
    }
}
