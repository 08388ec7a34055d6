/*
 * Single-method contract turning a request payload into a response; T is contravariant and S is
 * covariant.
 */
namespace Allavo.Bacps.CbsMiddleware.Common.Interface
{
    public interface ICbsRequestProcessor<in T,out S> where T : IT24RequestData where S : IT4ResponseData
    {
        S ProcessRequest(T reqeustData);
    }
}
