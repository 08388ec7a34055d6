/*
 * Contract for a typed caller. A request can render itself as a log string, a response carries a
 * ServerResultStatus, and ExecuteCbsService turns one request into one response.
 */
namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.Interface
{
    public interface ICbsApiCallerReponse
    {
        Response.CbsApiClientResponseBase ServerResultStatus { get; set; }
    }

    public interface ICbsApiCallerRequest
    {
        string ToLogString();
    }

    public interface ICbsApiCaller<TCbsRequest, TCbsResponse>
        where TCbsRequest : ICbsApiCallerRequest
        where TCbsResponse : ICbsApiCallerReponse
    {
        TCbsResponse ExecuteCbsService(TCbsRequest cbsRequestParam);
    }
}
