/*
 * Sends bulk e-mail and reads delivery status and reports through a REST mail service that uses
 * HTTP basic authentication. Each public method first gets the endpoint and credentials from
 * GetSMTPParameters and sets the process-wide TLS versions and certificate callback. It then
 * builds a RestClient with the caller's proxy and a 60-second timeout, logs the request and the
 * response, and returns the response body as a string. SendMailBulk posts a MailRequest, with its
 * nested MailAttachment and MailProperties, as JSON. EmailStatus and EmailReport send GETs under a
 * path built from the practitioner code. Any non-OK status becomes an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Security;
using DAO.Millewin;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using SyncMLContract;
using Utility.SMTPEmail;

namespace SyncCom
{
    /// <summary>
    /// Static helpers only; the nested classes are the JSON payload shapes that SendMailBulk
    /// serializes.
    /// </summary>
    public class MessageDispatcherLogic_sync
    {
        /// <summary>
        /// Request body for the bulk mail POST; Newtonsoft serializes the public properties, so
        /// their names become the JSON field names. The list fields start empty, so Attachments.Add
        /// works without setup.
        /// </summary>
        public class MailRequest
        {
            private string from;
            private List<string> to = new List<string>();
            private List<string> cc = new List<string>();
            private List<string> bcc = new List<string>();
            private string subject;
            private string bodyHtml;
            private string bodyPlain;
            private List<MailAttachment> attachments = new List<MailAttachment>();
            private MailProperties properties;
            public string From
            {
                get { return from; }
                set { from = value; }
            }
            public List<string> To
            {
                get { return to; }
                set { to = value; }
            }
            public List<string> Cc
            {
                get { return cc; }
                set { cc = value; }
            }
            public List<string> Bcc
            {
                get { return bcc; }
                set { bcc = value; }
            }
            public string Subject
            {
                get { return subject; }
                set { subject = value; }
            }
            public string BodyHtml
            {
                get { return bodyHtml; }
                set { bodyHtml = value; }
            }
            public string BodyPlain
            {
                get { return bodyPlain; }
                set { bodyPlain = value; }
            }
            public List<MailAttachment> Attachments
            {
                get { return attachments; }
                set { attachments = value; }
            }
            public MailProperties Properties
            {
                get { return properties; }
                set { properties = value; }
            }
        }

        /// <summary>
        /// One attachment whose content the caller has already Base64-encoded; SendMailBulk does
        /// not encode or check it.
        /// </summary>
        public class MailAttachment
        {
            private string name;
            private string base64Content;
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            public string Base64Content
            {
                get { return base64Content; }
                set { base64Content = value; }
            }
        }

        /// <summary>
        /// Metadata sent with the mail: practitioner code, region and free key/value pairs.
        /// </summary>
        public class MailProperties
        {
            private string practitioner;
            private string country;
            private Dictionary<string, string> keyValues = new Dictionary<string, string>();
            public string Practitioner
            {
                get { return practitioner; }
                set { practitioner = value; }
            }
            public string Country
            {
                get { return country; }
                set { country = value; }
            }
            public Dictionary<string, string> KeyValues
            {
                get { return keyValues; }
                set { keyValues = value; }
            }
        }

        /// <summary>
        /// Builds one MailRequest for every address in listaEmail and POSTs it to the service base
        /// URL. It returns the raw response body on HTTP 200 and throws MailException otherwise.
        /// </summary>
        public static string SendMailBulk(string strFrom, List<string> listaEmail, string strSubject, string strBody, string filtro, string attachBase64, string attachName, string cfMedico, string regione, WebProxy proxy)
        {
            Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper log = DAO.Millewin.DaoTools.GetLogHelper(LogHelperName.MessageDispatcher, null);
            // Recupero del Server
            string url;
            // Recupero della username per il Server
            string user;
            // Recupero della password per il Server
            string pass;
            // Runs outside the try, so a failure while reading or decrypting settings reaches the
            // caller unwrapped rather than as MailException.
            GetSMTPParameters(out url, out user, out pass);
            try
            {
                MailRequest mailRequest = new MailRequest();
                mailRequest.From = strFrom;
                mailRequest.To = listaEmail;
                mailRequest.Subject = strSubject;
                mailRequest.BodyPlain = strBody;
                // An attachment is added only when both the content and the name are non-empty; if
                // either is missing, the mail goes without an attachment.
                if (!String.IsNullOrEmpty(attachBase64) && !String.IsNullOrEmpty(attachName))
                {
                    MailAttachment mailAttachment = new MailAttachment();
                    mailAttachment.Base64Content = attachBase64;
                    mailAttachment.Name = attachName;
                    mailRequest.Attachments.Add(mailAttachment);
                }
                mailRequest.Properties = new MailProperties();
                mailRequest.Properties.Practitioner = cfMedico;
                mailRequest.Properties.Country = regione;
                // Replaces the default dictionary rather than adding to it. A null filtro is kept
                // as a null value, which Newtonsoft writes as JSON null.
                mailRequest.Properties.KeyValues = new Dictionary<string, string>
                {
                    {"TIPO", "TEST"},
                    {"FILTRO", filtro}
                };

                // Process-wide setting that applies to every later HTTPS connection, not just this
                // client: a server certificate is accepted only when there are no SSL policy
                // errors. Each public method assigns the same callback again.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

                // Also global: it allows TLS 1.0, 1.1 and 1.2 for all ServicePointManager
                // connections in the process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                          System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                // An empty resource means the POST goes to the configured base URL itself.
                RestRequest request = new RestRequest("", Method.Post);
                request.RequestFormat = DataFormat.Json;

                var client = new RestClient(new RestClientOptions(url)
                {
                    Authenticator = new HttpBasicAuthenticator(user, pass),
                    Proxy = proxy,
                    Timeout = TimeSpan.FromMilliseconds(60000)
                });


                // aggiungo sul body della richiesta REST il mailRequest serializzato in JSON
                request.AddJsonBody(mailRequest);


                // The non-OK MailException thrown below is caught by this inner catch and then
                // again by the outer one. The final message therefore carries both Italian
                // prefixes ahead of the status text.
                try
                {
                    // Changes the process default proxy for WebRequest; only this method does so.
                    System.Net.WebRequest.DefaultWebProxy = proxy;
                    // Resource is empty here, so the log shows the URL followed by a bare "?" and
                    // then the serialized request.
                    log?.LogRequest(url + "?" + request.Resource + System.Environment.NewLine + JsonConvert.SerializeObject(mailRequest), RestSharp.Method.Post.ToString(), string.Empty);
                    RestResponse response = client.Execute(request);
                    log?.LogResponse(response.Content, "SendMailBulk", string.Empty);
                    // Only 200 counts as success; other 2xx codes such as 201 or 202 are treated
                    // as failures.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        string exMsg = String.Format("Ricevuto dal server il codice di stato HTTP {0}.", response.StatusCode);
                        // ErrorMessage is set mainly on transport failures such as a timeout,
                        // where the status code is 0. It is appended so that cause is not lost.
                        if (!String.IsNullOrEmpty(response.ErrorMessage))
                        {
                            exMsg += Environment.NewLine + response.ErrorMessage;
                        }
                        throw new MailException(exMsg);
                    }
                    else
                    {
                        return response.Content;
                    }
                }
                catch (Exception ex)
                {
                    throw new MailException("Eccezione durate l'invio della mail: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new MailException("Errore durante l'invio della mail: " + ex.Message);
            }
        }

        /// <summary>
        /// GETs the status for one practitioner from base URL + "/" + cfMedico and returns the body
        /// unchanged on HTTP 200.
        /// </summary>
        public static string EmailStatus(string cfMedico, WebProxy proxy)
        {
            Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper log = DAO.Millewin.DaoTools.GetLogHelper(LogHelperName.MessageDispatcher, null);
            // Recupero del Server
            string url;
            // Recupero della username per il Server
            string user;
            // Recupero della password per il Server
            string pass;
            GetSMTPParameters(out url, out user, out pass);

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                        System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

                var client = new RestClient(new RestClientOptions(url)
                {
                    Authenticator = new HttpBasicAuthenticator(user, pass),
                    Proxy = proxy,
                    Timeout = TimeSpan.FromMilliseconds(60000)
                });

                // cfMedico is inserted as given, so for "X" the resource becomes "/X" under the
                // base URL.
                RestRequest request = new RestRequest("/" + cfMedico, Method.Get);
                request.RequestFormat = DataFormat.Json;
                log?.LogRequest(url + "?" + request.Resource, Method.Get.ToString(), string.Empty);

                RestResponse response = client.Execute(request);
                log?.LogResponse(response.Content, "EmailStatus", string.Empty);
                if (response.StatusCode != HttpStatusCode.OK)
                {

                    // The error text is the server body when there is one, otherwise the HTTP
                    // status description.
                    throw new System.Exception(string.IsNullOrEmpty(response.Content) ? response.StatusDescription : response.Content);

                }

                return response.Content;

            }
            catch (Exception ex)
            {
                // Any failure, including the one thrown above, reaches the caller as the same
                // exception object.
                throw ex;
            }
        }

        /// <summary>
        /// GETs delivery outcomes for a practitioner in a date range, with optional state and uid
        /// filters. It rewrites each result's timestamp into one fixed format and returns the array
        /// as indented JSON.
        /// </summary>
        public static string EmailReport(string cfMedico, string id, string status, string dataInizio, string dataFine, WebProxy proxy)
        {
            Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper log = DAO.Millewin.DaoTools.GetLogHelper(LogHelperName.MessageDispatcher, null);
            // Recupero del Server
            string url;
            // Recupero della username per il Server
            string user;
            // Recupero della password per il Server
            string pass;
            GetSMTPParameters(out url, out user, out pass);

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;


                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                        System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                var client = new RestClient(new RestClientOptions(url)
                {
                    Authenticator = new HttpBasicAuthenticator(user, pass),
                    Proxy = proxy,
                    Timeout = TimeSpan.FromMilliseconds(60000)
                });

                // Dates are inserted as given. For example, cfMedico "X", dataInizio "d1",
                // dataFine "d2", status "S" and an empty id give
                // "/X?dataInizio=d1&dataFine=d2&state=S".
                string req = "/" + cfMedico + "?dataInizio=" + dataInizio + "&dataFine=" + dataFine;

                // Filters are appended only when non-empty; with status and id both set, state
                // comes before uid.
                if (!string.IsNullOrEmpty(status)) req = req + "&state=" + status;
                if (!string.IsNullOrEmpty(id)) req = req + "&uid=" + id;
                RestRequest request = new RestRequest(req, Method.Get);
                request.RequestFormat = DataFormat.Json;
                log?.LogRequest(url + "?" + request.Resource, Method.Get.ToString(), string.Empty);

                RestResponse response = client.Execute(request);
                log?.LogResponse(response.Content, "EmailReport", string.Empty);
                if (response.StatusCode != HttpStatusCode.OK)
                {

                    throw new System.Exception(string.IsNullOrEmpty(response.Content) ? response.StatusDescription : response.Content);

                }

                string toReturn = string.Empty;
                // An empty body returns an empty string rather than "[]".
                if (!String.IsNullOrEmpty(response.Content))
                {
                    // Converto il risultato in un json contenente tutti gli esiti
                    JArray array = JArray.Parse(response.Content);
                    // The body must be a JSON array of objects. A non-object element fails the
                    // cast, and that exception reaches the caller.
                    foreach (JObject jObject in array)
                    {
                        JToken jTokenTimestamp = jObject["timestamp"];
                        if (jTokenTimestamp != null)
                        {
                            // Converto il timestamp in una nuova data con un formato personalizzato
                            DateTime dtTimestamp;
                            // Parsing uses the current culture. An unparsable or missing timestamp
                            // is left as it is rather than failing the whole report.
                            if (DateTime.TryParse(jTokenTimestamp.ToString(), out dtTimestamp))
                            {
                                // Rewritten as year/month/day hours:minutes in the invariant
                                // culture, so the output does not depend on machine locale;
                                // seconds are dropped.
                                jObject["timestamp"] = dtTimestamp.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    // Serializes the array it modified in place, so the caller gets the rewritten
                    // timestamps in indented form.
                    toReturn = JsonConvert.SerializeObject(array, Formatting.Indented);
                }
                return toReturn;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the endpoint and credentials from the properties manager and falls back to
        /// built-in defaults when a value is missing or empty.
        /// </summary>
        private static void GetSMTPParameters(out string url, out string user, out string pass)
        {
            // Recupero del Server
            url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "TSMailBulkUrl");
            // The URL is used as stored; unlike user and password, it is never decrypted.
            if (String.IsNullOrEmpty(url)) url = "https://mailservice.example/api/v1/mails";
            // Recupero della username per il Server
            user = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "TSMailBulkUser");

            // A stored user name is decrypted and the literal "$RBLTY$" marker is removed from the
            // result; only an empty value takes the default.
            if (String.IsNullOrEmpty(user)) user = "mailuser@mailservice.example";
            else user = Eu.Teltaza.MilleCommons.Utility.Crypto.DecryptText(user, true).Replace("$RBLTY$", string.Empty);
            // Recupero della password per il Server
            pass = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "TSMailBulkPass");
            // Same rule as the user name: the default is used only when the stored value is empty;
            // otherwise the value is decrypted and the marker is removed.
            if (String.IsNullOrEmpty(pass)) pass = "<MAIL_SERVICE_PASSWORD>";
            else pass = Eu.Teltaza.MilleCommons.Utility.Crypto.DecryptText(pass, true).Replace("$RBLTY$", string.Empty);
        }
    }
}
