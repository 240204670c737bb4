/*
 * Implements ISms by POSTing a JSON message to a REST dispatcher with RestSharp. Init stores the
 * prescription fields and resolves the endpoint through the GetSMS_EndPoint hook, falling back to
 * a default. SendSMS builds the body and logs it through the LogRequest hook. It then executes the
 * request, or substitutes a forced response file supplied by the debug message manager, and sorts
 * the reply into success or an SmsException. LogRequest and LogResponse do nothing here;
 * subclasses override them to choose where logs go.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using System.Net;

namespace QuavoLio
{
    internal abstract class AbstractMilleProvider : ISms
    {
        protected string PatientFiscalCode;
        protected string PractitioneFiscalCode;
        protected string PrescriptionDate;
        protected string PrescriptionDescription;
        protected string PrescriptionXml;
        protected string RegionCode;
        protected string Endpoint;
        protected WebProxy Proxy;

        public void Init(Dictionary<string, string> parameters)
        {
            // This is a process-wide TLS setting, applied before any HTTPS request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // All six keys must be present, or the dictionary indexer throws.
            PatientFiscalCode = parameters["patientFiscalCode"];
            PractitioneFiscalCode = parameters["practitionerFiscalCode"];
            PrescriptionDate = parameters["prescriptionDate"];
            PrescriptionDescription = parameters["prescriptionDescription"];
            PrescriptionXml = parameters["prescriptionXml"];
            RegionCode = parameters["regionCode"];

            Endpoint = GetSMS_EndPoint();
            if (string.IsNullOrEmpty(Endpoint))
            {
                Endpoint = "https://messagedispatcher.example/";
            }
        }

        public virtual String GetSMS_EndPoint()
        {
            return String.Empty;
        }


        /// <summary>
        /// This is an empty hook for subclasses.
        /// </summary>
        public virtual void InitLogDir()
        {

        }

        public string SendSMS(string phone, string text)
        {
            // The resource path is relative to Endpoint, so the endpoint needs a trailing slash
            // for the path to be appended as expected.
            RestRequest rest_request = new RestRequest("api/message/send", Method.Post);
            rest_request.RequestFormat = DataFormat.Json;

            // Proxy is read here at send time, so SetProxy must be called before SendSMS to take
            // effect. The timeout is 60000 ms, which is 60 seconds.
            var options = new RestClientOptions(Endpoint)
            {
                Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator("<username>", "<password>"),
                Proxy = Proxy,
                Timeout = TimeSpan.FromMilliseconds(60000),
            };

            var rest_client = new RestClient(options);
            rest_request.AddBody(new
            {
                PractitionerFiscalCode = PractitioneFiscalCode,
                PatientFiscalCode = PatientFiscalCode,
                Phone = phone,
                Message = new
                {
                    Text = text,
                    PrescriptionDescription = PrescriptionDescription,
                    PrescriptionDate = PrescriptionDate,
                },
                PrescriptionXml = PrescriptionXml,
                RegionCode = RegionCode,
                CallBackURL = ""
            }); ;

            // The request is logged before the send, so it is recorded even if the send fails.
            LogRequest(rest_request);

            try
            {
                RestResponse rest_response = null;

                // When this returns content, the network is skipped and the content is treated as
                // an HTTP 200 reply, which lets a saved exchange be replayed.
                var xmlResponse = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SMS", "SendSMS", true, 2);
                if (string.IsNullOrEmpty(xmlResponse))
                {
                    rest_response = rest_client.Execute(rest_request);
                }
                else
                {
                    rest_response = new RestResponse();
                    rest_response.Content = xmlResponse;
                    rest_response.StatusCode = HttpStatusCode.OK;
                }

                LogResponse(rest_response.Content);

                // On a non-200 status, the transport details are logged as a second response entry
                // before throwing.
                if (rest_response.StatusCode != HttpStatusCode.OK)
                {
                    LogResponse(rest_response.StatusDescription + "\n\r" + rest_response.ErrorMessage + "\r\n" + rest_response.ErrorException?.Message + "\r\n" + rest_response.ErrorException?.InnerException?.Message); 
                    throw new Exception(String.Format("Invio SMS fallito ({0})", rest_response.StatusCode));
                }
                else
                {
                    // A successful dispatcher reply is recognised only by containing a JSON "Id"
                    // property. The raw content is returned unparsed.
                    if (rest_response.Content.Contains("\"Id\":"))
                    {
                        return rest_response.Content;
                    }
                    else
                    {
                        string MessageToShowWithSMSOption = "Attenzione risulta attiva l'opzione WIND TRE più sicuri Casa/Ufficio, che non consente l'invio via SMS delle ricette dematerializzate. Si consiglia di contattare il proprio fornitore della rete internet per l'opportuna configurazione dell'opzione.";
                        string MessageToShowDefault = "Attenzione un problema di connessione non permette l'invio via SMS delle ricette dematerializzate.";

                        // The content is HTML-decoded first so that an encoded "ù" still matches.
                        // A page carrying this phrase is reported with a message about a network
                        // filtering option; any other non-empty body gets the generic connection
                        // message.
                        if (WebUtility.HtmlDecode(rest_response.Content).Contains("Più Sicuri"))
                            throw new SmsException(MessageToShowWithSMSOption, MessageToShowWithSMSOption);

                        if (!String.IsNullOrEmpty(rest_response.Content))
                            throw new SmsException(MessageToShowDefault, MessageToShowDefault);

                        throw new SmsException("Empty response", "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the SmsExceptions thrown above, is logged by message
                // and then rethrown.
                LogResponse(ex.Message);
                throw ex;
            }

        }
        public virtual void LogResponse(String response)
        {
        }

        public virtual void LogRequest(RestRequest request)
        {
        }

        public void SetProxy(WebProxy proxy)
        {
            this.Proxy = proxy;
        }
    }
}
