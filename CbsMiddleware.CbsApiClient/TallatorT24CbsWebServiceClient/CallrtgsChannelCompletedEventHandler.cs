namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorT24CbsWebServiceClient
{
    using System.CodeDom.Compiler;
    using Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorCbsWebServiceMiddlewareMock;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void CallrtgsChannelCompletedEventHandler(object sender, CallrtgsChannelCompletedEventArgs e);
}
