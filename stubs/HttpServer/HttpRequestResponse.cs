// Stand-in for the third-party "HttpServer" library (C# WebServer): the request and response
// handed to modules (IHttpRequest, IHttpResponse) over System.Net.HttpListener.
// Only the members 214_NorvatecChatBachendServer and 077_MilleUpdater call.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace HttpServer
{
    public interface IHttpRequest
    {
        Uri Uri { get; }
        string Method { get; }
        /// <summary>The path split on '/', empty segments dropped: "/bs/osm/Func.do" gives bs, osm, Func.do.</summary>
        string[] UriParts { get; }
        HttpInput QueryString { get; }
        HttpForm Form { get; }
        IPEndPoint RemoteEndPoint { get; }
    }

    public interface IHttpResponse
    {
        /// <summary>What modules write here is sent after they have run, unless headers were sent already.</summary>
        Stream Body { get; }
        HttpStatusCode Status { get; set; }
        long ContentLength { get; set; }
        void SendHeaders();
        void SendBody(byte[] buffer, int offset, int count);
    }

    internal class HttpRequest : IHttpRequest
    {
        public HttpRequest(HttpListenerRequest request)
        {
            Uri = request.Url;
            Method = request.HttpMethod;
            _request = request;
            UriParts = Uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            QueryString = new HttpInput();
            QueryString.Add(request.QueryString);
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            Form = HttpForm.Parse(request.ContentType, body, request.ContentEncoding ?? Encoding.UTF8);
        }

        public Uri Uri { get; }
        public string Method { get; }
        public string[] UriParts { get; }
        public HttpInput QueryString { get; }
        public HttpForm Form { get; }
        private readonly HttpListenerRequest _request;
        /// <summary>Read when asked: Mono's listener can hand on a request whose connection has gone.</summary>
        public IPEndPoint RemoteEndPoint => _request.RemoteEndPoint;

        internal void DeleteFiles()
        {
            foreach (HttpFile file in Form.Files)
                File.Delete(file.Filename);
        }
    }

    internal class HttpResponse : IHttpResponse
    {
        private readonly HttpListenerResponse _response;

        public HttpResponse(HttpListenerResponse response)
        {
            _response = response;
        }

        public Stream Body { get; } = new MemoryStream();
        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;
        public long ContentLength { get; set; } = -1;
        internal bool HeadersSent { get; private set; }

        public void SendHeaders()
        {
            if (HeadersSent)
                return;
            _response.StatusCode = (int)Status;
            if (ContentLength >= 0)
                _response.ContentLength64 = ContentLength;
            HeadersSent = true;
        }

        public void SendBody(byte[] buffer, int offset, int count)
        {
            SendHeaders();
            _response.OutputStream.Write(buffer, offset, count);
        }

        internal void Send()
        {
            if (!HeadersSent)
            {
                ContentLength = Body.Length;
                SendHeaders();
                Body.Position = 0;
                Body.CopyTo(_response.OutputStream);
            }
            _response.Close();
        }

        internal void SendError(Exception ex)
        {
            try
            {
                if (!HeadersSent)
                {
                    byte[] text = Encoding.UTF8.GetBytes(ex.Message);
                    Status = HttpStatusCode.InternalServerError;
                    ContentLength = text.Length;
                    SendBody(text, 0, text.Length);
                }
                _response.Close();
            }
            catch (Exception)
            {
                _response.Abort();
            }
        }
    }
}
