using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Utility;

namespace LACN
{
    /// <summary>
    /// Missing from the part: posts a hand-built SOAP envelope over HTTP (optionally through a proxy) and returns the
    /// reply text; the SOGEI list services (esiti, stato invii, esenti per reddito) are called this way.
    /// </summary>
    public static class HttpSendHelper
    {
        public static string Send(string url, string username, string password, string proxyServer, string proxyUsername, string proxyPassword,
            string contentType, string soapAction, List<Header> headers, string request, int timeout)
        {
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = contentType;
            http.Timeout = timeout;
            http.Headers.Add("SOAPAction", soapAction);
            if (!string.IsNullOrEmpty(username))
                http.Credentials = new NetworkCredential(username, password);
            if (!string.IsNullOrEmpty(proxyServer))
            {
                WebProxy proxy = new WebProxy(proxyServer);
                if (!string.IsNullOrEmpty(proxyUsername))
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                http.Proxy = proxy;
            }
            if (headers != null)
                foreach (Header h in headers)
                    http.Headers[h.Name] = h.Value;

            byte[] body = Encoding.UTF8.GetBytes(request);
            using (Stream s = http.GetRequestStream())
                s.Write(body, 0, body.Length);

            try
            {
                using (WebResponse response = http.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException wex) when (wex.Response != null)
            {
                // a SOAP fault comes back with status 500: its envelope is the answer to parse
                using (StreamReader reader = new StreamReader(wex.Response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }
    }
}
