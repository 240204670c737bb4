// Added: the shared base of the four SOAP proxies of the therapy-plan services (the generated
// service references TrasmissionePTReference, VisualizzaPTReference, AnnullaPTReference and
// ElencoProtocolliPTReference are missing). PTServiceManager and its regional subclasses set Url,
// Proxy, Credentials, Username, Password, ClientCertificates and Timeout on them, and read the
// reply's HTTP headers through Headers.
namespace PianiTerapeutici_MELSARIX
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;

    public abstract class PTSoapClient : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>User of the Basic authentication header; no header when empty.</summary>
        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>HTTP headers of the last reply.</summary>
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        protected override WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(Username))
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(Username + ":" + Password)));
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            Headers.Clear();
            foreach (string key in response.Headers.AllKeys)
                Headers[key] = response.Headers[key];
            return response;
        }
    }
}
