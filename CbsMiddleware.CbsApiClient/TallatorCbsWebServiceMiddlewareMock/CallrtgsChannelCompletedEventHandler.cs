namespace Allavo.Bacps.CbsMiddleware.CbsApiClient.TallatorCbsWebServiceMiddlewareMock
{
    using System.CodeDom.Compiler;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void CallrtgsChannelCompletedEventHandler(object sender, CallrtgsChannelCompletedEventArgs e);
}
