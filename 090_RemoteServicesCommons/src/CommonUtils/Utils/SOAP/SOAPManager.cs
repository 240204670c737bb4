/*
 * Sends one SOAP request over HTTP and turns the reply into an Outcome-derived result. The helper
 * supplies the envelope and parses the response text. This class builds the request, writes the
 * body, waits for the response and logs each step. Every exception is caught and reported as a new
 * T with Code "9999" and the exception message, so callers must inspect Code instead of catching.
 */
using log4net;
using System;
using System.IO;
using System.Net;
using System.Xml;
using CommonUtils.Utils.SOAP;
using RemoteServicesCommons.Models.Core;

namespace CommonUtils.Utils.SOAP
{
    public class SOAPManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(SOAPManager));

        public virtual T CallSOAPWebService<T>(String url, String action, ISOAPHelper<T> helper, String token) where T : Outcome, new()
        {
            try
            {
                logger.Info($"Creating SOAP WebRequest (url: {url}, action: {action}");
                var webRequest = CreateWebRequest(url, action, token);

                var headers = webRequest.Headers.ToString();
                // The bearer token appears in the Authorization header, so its occurrences are
                // replaced with "***" before logging; an empty token skips this.
                if (!String.IsNullOrEmpty(token))
                    headers = headers.Replace(token, "***");

                logger.Info($"Headers: {headers}");

                logger.Info($"Building SOAP envelope");
                var soapEnvelopeXml = helper.BuildSOAPEnvelope();

                AddSoapEnvelope(soapEnvelopeXml, webRequest);


                // BeginGetResponse followed by a blocking wait makes the call synchronous;
                // EndGetResponse then yields the response or throws, for example a WebException on
                // HTTP errors.
                var asyncResult = webRequest.BeginGetResponse(null, null);
                asyncResult.AsyncWaitHandle.WaitOne();

                logger.Info($"Getting SOAP Response");

                string responseXml;
                using (var response = webRequest.EndGetResponse(asyncResult))
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        responseXml = reader.ReadToEnd();
                    }
                }

                // The full response body is logged at Info level.
                logger.Info($"SOAP Response: {responseXml}");

                var parsedResponse = helper.ParseSoapResponse(responseXml);

                return parsedResponse;
            }
            catch (Exception e) {
                // For a WebException carrying an HTTP response, the status is logged as number and
                // name, for example "500 InternalServerError".
                if ( (e as WebException)?.Response as HttpWebResponse is HttpWebResponse errorResponse) {
                    var statusCode = ((int)errorResponse.StatusCode).ToString();
                    logger.Error(String.Format("Response StatusCode: {0} {1}", statusCode, errorResponse.StatusCode));
                }

                logger.Error("Response Error non gestito proveniente da eccezione： "+e.Message, e);
                return new T()
                {
                    Code = "9999",
                    Message = e.Message
                };
            }
        }

        private static HttpWebRequest CreateWebRequest(String url, String action, String token)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Headers.Add("SOAPAction", action);
            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "POST";
            webRequest.Headers.Add("pinFEA", "");
            webRequest.Headers.Add("clientProd", "Zalvelia");
            webRequest.Headers.Add("clientVer", "1.0.0");
            webRequest.PreAuthenticate = true;
            // With a null or empty token the header value is just "Bearer ".
            webRequest.Headers.Add("Authorization", "Bearer " + token);

            return webRequest;
        }

        private static void AddSoapEnvelope(XmlDocument soapEnvelopeXml, HttpWebRequest webRequest)
        {
            // Disposing the request stream finishes the body, which has to be written before
            // BeginGetResponse is called.
            using (Stream stream = webRequest.GetRequestStream())
            {
                soapEnvelopeXml.Save(stream);
            }
        }
    }
}
