using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Utility.Tests
{
    /// <summary>A one-request HTTP server on 127.0.0.1 that answers with what the handler returns.</summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public string Url { get; }
        public string Body { get; private set; }
        public string Header(string name) => _headers?[name];
        WebHeaderCollection _headers;

        public LocalServer(Func<string, string> handler, int status = 200, string contentType = "text/xml")
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(() =>
            {
                var ctx = _listener.GetContext();
                _headers = (WebHeaderCollection)ctx.Request.Headers;
                using (var r = new StreamReader(ctx.Request.InputStream)) Body = r.ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes(handler(Body));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = contentType;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
        }

        public void Dispose() => _listener.Close();
    }
}
