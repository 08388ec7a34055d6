// Stand-in for the CBS middleware's SOAP service rtgsChannel, which can't be had here: it answers
// CallrtgsChannel in SOAP 1.1 and hands the OFS message on to the core banking stand-in.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CbsWebService
{
    public class SoapService : IDisposable
    {
        public const string DefaultUrl = "http://localhost:13130/";
        public const string DefaultApiUser = "BACPSMW";
        public const string DefaultApiPassword = "Bacps#123";
        public const string ServedMethod = "OFS";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly CoreBanking _coreBanking;
        private readonly string _apiUser;
        private readonly string _apiPassword;

        public SoapService(string url, string apiUser, string apiPassword, string accountsFile)
        {
            _listener.Prefixes.Add(url);
            _apiUser = apiUser;
            _apiPassword = apiPassword;
            _coreBanking = new CoreBanking(accountsFile);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XElement body;
            try
            {
                XElement call;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    call = Child(Child(XDocument.Load(reader).Root, Soap + "Body"), Service + "CallrtgsChannel");
                }
                var method = (string)Child(call, Service + "Method");
                if (method != ServedMethod)
                {
                    throw new InvalidOperationException("Method not served: " + method);
                }
                var apiRefNo = (string)Child(call, Service + "Apirefno");
                var result = (string)Child(call, Service + "APIUser") == _apiUser && (string)Child(call, Service + "APIPassword") == _apiPassword
                    ? _coreBanking.Process(apiRefNo, (string)Child(call, Service + "Param"))
                    : "SECURITY VIOLATION";
                body = new XElement(Service + "CallrtgsChannelResponse", new XElement(Service + "CallrtgsChannelResult", result));
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
            }

            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)));
            var bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static XElement Child(XElement parent, XName name)
        {
            var child = parent == null ? null : parent.Element(name);
            if (child == null)
            {
                throw new FormatException("Missing element " + name.LocalName);
            }
            return child;
        }

        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : DefaultUrl;
            var apiUser = args.Length > 1 ? args[1] : DefaultApiUser;
            var apiPassword = args.Length > 2 ? args[2] : DefaultApiPassword;
            var service = new SoapService(url, apiUser, apiPassword, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.csv"));
            service.Start();
            Console.WriteLine("CBS middleware stand-in listening on {0}, method {1}", url, ServedMethod);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
