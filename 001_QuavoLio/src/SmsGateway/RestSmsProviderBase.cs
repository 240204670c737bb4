/*
 * Sends SMS by posting JSON to a REST gateway's send-sms-v1 resource with basic authentication.
 * Init must run first: it sets process-wide TLS settings, copies six settings entries into fields
 * and resolves the base URL. SendSMS builds the request, lets subclasses adjust it, then calls the
 * server or substitutes a canned debug response, logging through the virtual Log.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using QuavoLio;
using log4net;
using DAO.Millewin;
using RestSharp;
using System.Linq;
using System.Runtime.CompilerServices;


namespace SmsGateway
{
    internal abstract class RestSmsProviderBase : ISms
    {
        protected string accountId;
        protected string senderName;
        protected string templateId;
        protected string templateParam;
        protected string channelCode;
        protected string serviceKey;
        protected string baseUrl;
        protected WebProxy proxy;

        public void Init(Dictionary<string, string> c)
        {
            // ServicePointManager is static, so this callback and the TLS 1.0/1.1/1.2 choice
            // affect every connection in the process, not only this provider.
            ServicePointManager.ServerCertificateValidationCallback = (object o, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) => errors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Indexing throws KeyNotFoundException if any of the six keys is missing, leaving
            // earlier fields already assigned.
            this.accountId = c["sender"];
            this.senderName = c["username"];
            this.templateId = c["password"];
            this.templateParam = c["server_map_name"];
            this.channelCode = c["custom_ref"];
            this.serviceKey = c["callback"];
            // A subclass override wins; a null or empty result falls back to the fixed default
            // URL.
            this.baseUrl = this.GetEndpointOverride();
            if (string.IsNullOrEmpty(this.baseUrl))
            {
                this.baseUrl = "http://sms-gateway.example:8080/CapacoPLUS";
            }
        }

        public virtual string GetEndpointOverride()
        {
            return string.Empty;
        }

        public virtual void OnSending()
        {
        }

        /// <summary>
        /// Returns the response body only when a 200 reply contains error_code; every other outcome
        /// throws.
        /// </summary>
        public string SendSMS(string phone, string text)
        {
            var request = new RestRequest("send-sms-v1", Method.Post);
            request.RequestFormat = DataFormat.Json;

            // A new client is built on each call, so a proxy set later applies to the next send;
            // MaxTimeout is in milliseconds, so 60000 is one minute.
            var restClient = new RestClient(baseUrl);
            restClient.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator("capaco", "<SMS_SERVICE_PASSWORD>");
            restClient.Options.MaxTimeout = 60000;
            restClient.Options.Proxy = proxy;

            // text, templateParam and templateId are nested under p_string, and network_id is
            // always sent empty.
            request.AddBody(new
            {
                server_map_name = senderName,
                sender = accountId,
                phone,
                p_string = new
                {
                    text = text,
                    server_map_name = templateParam,
                    password = templateId
                },
                custom_ref = channelCode,
                callback = serviceKey,
                network_id = "",
            });

            this.ConfigureRequest(request);

            try
            {
                RestResponse response = null;

                // A non-empty forced exchange file from the debug manager replaces the network
                // call with a fake 200 response carrying that content.
                string wsresponse = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SMS", "Test.Operator1", true);

                if (String.IsNullOrEmpty(wsresponse))
                {
                    response = restClient.Execute(request);
                }
                else
                {
                    response = new RestResponse();
                    response.Content = wsresponse;
                    response.StatusCode = HttpStatusCode.OK;
                }

                this.Log(response.Content);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Log($"{response.StatusDescription} - {response.ErrorMessage}  {response.ErrorException?.Message} {response.ErrorException?.InnerException?.Message}");
                    throw new Exception(String.Format("Invalid response from SMS server: {0}", response.StatusCode));
                }
                else
                {
                    if (response.Content.Contains("error_code"))
                    {
                        return response.Content;
                    }

                    // The body is HTML-decoded first so an entity-encoded login prompt still
                    // matches.
                    if (WebUtility.HtmlDecode(response.Content).Contains("Please register or login to an account:"))
                    {
                        var mess = "Strumenti/Import-Export/Password SMS";

                        throw new SmsException(mess, mess);
                    }

                    if (!string.IsNullOrEmpty(response.Content))
                    {
                        var mess = "Invio SMS fallito";

                        throw new SmsException(mess, mess);
                    }

                    // Reached only when a 200 body is an empty string.
                    throw new SmsException("Errore imprevisto", "");
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the SmsExceptions above, is logged before being
                // rethrown.
                Log(ex.Message);
                throw ex;
            }
        }

        public virtual void Log(string c)
        {
        }

        public virtual void ConfigureRequest(RestRequest c)
        {
        }

        /// <summary>
        /// Only stored; the next SendSMS hands it to its new client.
        /// </summary>
        public void SetProxy(WebProxy c)
        {
            this.proxy = c;
        }
    }
}
