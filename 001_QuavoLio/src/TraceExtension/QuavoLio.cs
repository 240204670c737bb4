/*
 * Adds tracing to SOAP calls and sends SMS messages through either a SOAP service or a REST
 * gateway, with errors reported as SmsException. AbstractSmsMain.SendSMS picks a provider through
 * SmsFactory based on the region code. It fills a string dictionary that the provider's Init reads
 * by fixed keys, then sets the proxy and sends. TraceExtension keeps the last request and response
 * XML in static fields; SmsProviderBase clears them before each call and logs them afterwards.
 * Provider hooks such as GetDefaultUrl, ConfigureRequest and LogMessage do nothing by default, and
 * subclasses can override them.
 */
namespace TraceExtension {
    using System;
    using System.Web.Services.Description;
    using System.Web.Services.Configuration;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    using System.IO;
    
    /// <summary>
    /// Runs in the SOAP pipeline and keeps an in-memory copy of each message it passes between the
    /// caller and the wire, so the XML can be parsed without using up the real stream.
    /// </summary>
    public class TraceExtension : SoapExtension {
        public TraceExtension() {
        }
        
        /// <summary>
        /// Stream handed in by the pipeline: the network side for outgoing data, and the source of
        /// the raw response for incoming data.
        /// </summary>
        Stream oldStream;
        
        /// <summary>
        /// Buffer returned from ChainStream, which the serializer writes into and the deserializer
        /// reads from.
        /// </summary>
        Stream newStream;
        
        /// <summary>
        /// Static, so one copy is shared by every instance and thread; each traced call overwrites
        /// the previous value.
        /// </summary>
        static XmlDocument _xmlRequest;
        
        static XmlDocument _xmlResponse;
        
        public static XmlDocument XmlRequest {
            get {
                return _xmlRequest;
            }
        }
        
        /// <summary>
        /// Called before a call so that stale XML from an earlier exchange is not logged as if it
        /// belonged to the new one.
        /// </summary>
        public static void ClearAll() {
            _xmlRequest = null;
            _xmlResponse = null;
        }
        
        public static XmlDocument XmlResponse {
            get {
                return _xmlResponse;
            }
        }
        
        /// <summary>
        /// Must hand back the buffer rather than the original stream; otherwise ProcessMessage
        /// would have nothing to copy from.
        /// </summary>
        public override Stream ChainStream(Stream stream) {
            oldStream = stream;
            newStream = new MemoryStream();
            return newStream;
        }
        
        public override void ProcessMessage(System.Web.Services.Protocols.SoapMessage message) {
            switch (message.Stage) {
                case System.Web.Services.Protocols.SoapMessageStage.BeforeSerialize:
                    break;
                case System.Web.Services.Protocols.SoapMessageStage.AfterSerialize:
                    // Parse first: CloneInXmlDocument rewinds the buffer to 0, so the copy on the
                    // next line sends the whole serialized request.
                    _xmlRequest = CloneInXmlDocument(newStream);
                    CloneStreamTo(newStream, oldStream);
                    break;
                case System.Web.Services.Protocols.SoapMessageStage.BeforeDeserialize:
                    // Copy the wire response into the buffer first; the parse then rewinds it to 0
                    // so the deserializer reads from the start.
                    CloneStreamTo(oldStream, newStream);
                    _xmlResponse = CloneInXmlDocument(newStream);
                    break;
                case System.Web.Services.Protocols.SoapMessageStage.AfterDeserialize:
                    break;
            }
        }
        
        /// <summary>
        /// Reads the entire stream from position 0 and loads it as XML. On success it rewinds to 0
        /// again so the next reader sees the full content. On a parse or read failure it throws a
        /// plain Exception whose message is the raw text read, which is empty if reading itself
        /// failed, and the position is left at the end.
        /// </summary>
        XmlDocument CloneInXmlDocument(Stream streamToClone) {
            string _xml = string.Empty;
            XmlDocument _xmlReturn = new XmlDocument();
            streamToClone.Position = 0;
            // The reader is not disposed, because disposing a StreamReader closes the wrapped
            // stream that the pipeline still needs.
            StreamReader _sr = new StreamReader(streamToClone);
            try {
                _xml = _sr.ReadToEnd();
                _xmlReturn.LoadXml(_xml);
                streamToClone.Position = 0;
            }
            catch (Exception) {
                throw new Exception(_xml);
            }
            return _xmlReturn;
        }
        
        /// <summary>
        /// Copies from the source's current position to its end as text. WriteLine adds a trailing
        /// newline, and the destination position is left after the written data. Flush is needed so
        /// the writer's buffered characters actually reach the stream.
        /// </summary>
        void CloneStreamTo(Stream oldStreamX, Stream newStreamX) {
            TextReader tr = new StreamReader(oldStreamX);
            StreamWriter sw = new StreamWriter(newStreamX);
            sw.WriteLine(tr.ReadToEnd());
            sw.Flush();
        }
        
        /// <summary>
        /// No per-method or per-service state is prepared, so Initialize receives null and does
        /// nothing.
        /// </summary>
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) {
            return null;
        }
        
        public override object GetInitializer(Type WebServiceType) {
            return null;
        }
        
        public override void Initialize(object initializer) {
        }
    }
    
    /// <summary>
    /// Marks a web method so the framework attaches TraceExtension to it; Priority orders it among
    /// other extensions.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class TraceExtensionAttribute : SoapExtensionAttribute {
        public TraceExtensionAttribute() {
        }
        
        int priority;
        
        public override Type ExtensionType {
            get {
                return typeof(TraceExtension);
            }
        }
        
        public override int Priority {
            get {
                return priority;
            }
            set {
                priority = value;
            }
        }
    }
}

namespace LegacySmsProviders {
    using QuavoLio;
    using System;
    using System.Net;
    using System.ServiceModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using TraceExtension;
    using DAO;
    
    /// <summary>
    /// Base for SOAP providers: Init stores configuration, and SendSMS normalizes the phone number
    /// and calls the remote invioNRE operation.
    /// </summary>
    abstract class SmsProviderBase : global::QuavoLio.ISms {
        
        protected string FiscalCode;
        
        protected string ProviderCode;
        
        protected string PrescriptionDate;
        
        protected string SenderId;
        
        protected string ClientId;
        
        protected string RegionCode;
        
        protected string ServiceUrl;
        
        protected string UserName;
        
        protected string Password;
        
        protected WebProxy Proxy;
        
        /// <summary>
        /// Replaces the process-wide certificate callback and protocol set, so every HTTPS call in
        /// the process is affected, not just this provider. Each key must be present or the
        /// dictionary indexer throws KeyNotFoundException; AbstractSmsMain.SendSMS supplies all of
        /// them.
        /// </summary>
        public void Init(Dictionary<string, string> initAttrs) {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors) {
                // Accepts a server certificate only when the platform reported no policy errors.
                return policyErrors == System.Net.Security.SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            FiscalCode = initAttrs["codice_fiscale_medico"];
            ProviderCode = initAttrs["cognome_medico"];
            PrescriptionDate = initAttrs["data_prescrizione"];
            SenderId = initAttrs["nome_medico"];
            ClientId = initAttrs["ricetta_nre"];
            RegionCode = initAttrs["codice_regione"];
            Password = initAttrs["SMS_WS_PASSWORD__CONFIG"];
            UserName = initAttrs["SMS_WS_USERNAME__CONFIG"];
            // Subclasses override GetDefaultUrl; an empty or null result falls back to the
            // built-in service address.
            ServiceUrl = GetDefaultUrl();
            if (string.IsNullOrEmpty(ServiceUrl)) {
                ServiceUrl = "https://hl-soa4-ver.regione.emilia-romagna.it/18.1411_ER_REC_WS4_INVIOSMS/services/InvioSmsService";
            }
        }
        
        public virtual string GetDefaultUrl() {
            return string.Empty;
        }
        
        /// <summary>
        /// Strips "+39" and then brings the number to a plain national form. For example,
        /// "393331234567" starts with "39", so the prefix is cut and it becomes "3331234567".
        /// "3331234567" starts with "3" but its first two digits are "33", so it stays unchanged.
        /// "0511234567" starts with neither, so it becomes "390511234567". Non-digits are removed
        /// last.
        /// </summary>
        public string SendSMS(string phone, string text) {
            string realPhone = phone.Replace("+39", "");
            if ((phone.StartsWith("3") || phone.StartsWith("39"))) {
                if ((realPhone.Substring(0, 2) == "39")) {
                    realPhone = realPhone.Substring(2);
                }
            }
            else {
                realPhone = ("39" + realPhone);
            }
            realPhone = removeNonDigitChar(realPhone);
            // PrescriptionDate must be exactly yyyy-MM-dd or ParseExact throws FormatException;
            // the message text is passed as the nre argument.
            return SendRequest(FiscalCode, System.DateTime.ParseExact(PrescriptionDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), realPhone, text, global::QuavoLio.WsInvioSms.tipoPrescrizione.F);
        }
        
        private static string removeNonDigitChar(string phone) {
            return new string(phone.Where(c => System.Char.IsDigit(c)).ToArray());
        }
        
        public void SetProxy(WebProxy proxy) {
            Proxy = proxy;
        }
        
        /// <summary>
        /// Returns the outcome description from the response, or null when the service returns no
        /// receipt. It always logs the traced exchange in the finally block, whether the call
        /// succeeds or fails.
        /// </summary>
        public string SendRequest(string codiceFiscaleMedico, System.DateTime dataPrescrizione, string mobile, string nre, global::QuavoLio.WsInvioSms.tipoPrescrizione tipoPrescrizione) {
            try {
                global::QuavoLio.WsInvioSms.InvioNRERichiestaType invioNRERichiestaTypex = new global::QuavoLio.WsInvioSms.InvioNRERichiestaType();
                invioNRERichiestaTypex.codiceFiscale = codiceFiscaleMedico;
                invioNRERichiestaTypex.dataPrescrizione = dataPrescrizione;
                invioNRERichiestaTypex.mobile = mobile;
                invioNRERichiestaTypex.nre = nre;
                invioNRERichiestaTypex.tipoPrescrizione = tipoPrescrizione;
                global::QuavoLio.WsInvioSms.InvioSmsService service = new global::QuavoLio.WsInvioSms.InvioSmsService();
                service.Url = ServiceUrl;
                service.Proxy = Proxy;
                NetworkCredential networkCredential = new NetworkCredential(UserName, Password);
                Uri url = new Uri(service.Url);
                // Restricts the credential to Basic authentication for this URL; PreAuthenticate
                // then sends the header on the first request instead of waiting for a 401
                // challenge.
                ICredentials credential = networkCredential.GetCredential(url, "Basic");
                service.Credentials = credential;
                service.PreAuthenticate = true;
                // Clears the static trace right before the call so the finally block logs only
                // this exchange.
                global::TraceExtension.TraceExtension.ClearAll();
                global::QuavoLio.WsInvioSms.InvioNRERicevutaType result = service.invioNRE(invioNRERichiestaTypex);
                if ((result != null)) {
                    return result.descrizioneEsito;
                }
                return null;
            }
            catch (System.Exception err) {
                // A 401 becomes an SmsException whose user message tells the operator to check the
                // gateway configuration and credentials.
                if (((err is System.Net.WebException) 
                            && ((err as System.Net.WebException).Response as System.Net.HttpWebResponse)?.StatusCode == System.Net.HttpStatusCode.Unauthorized)) {
                    string errorResText = string.Concat(new string[] {
                                "Status Code Risposta: 401 Unauthorized",
                                System.Environment.NewLine,
                                "Verificare la Configurazione del Gateway SMS Cliente",
                                System.Environment.NewLine,
                                "e le Credenziali di Accesso",
                                System.Environment.NewLine,
                                ""});
                    throw new SmsException(err.Message, errorResText);
                }
                // A SOAP fault wrapped as the inner exception is unwrapped, logged and thrown to
                // the caller; other inner exceptions are unwrapped the same way.
                if ((err.InnerException is FaultException)) {
                    FaultException innerErr = ((FaultException)(err.InnerException));
                    LogSoapExceptionMsg(innerErr.Message);
                    throw innerErr;
                }
                if (err.InnerException != null) {
                    LogSoapExceptionMsg(err.InnerException.Message);
                    throw err.InnerException;
                }
                LogSoapExceptionMsg(err.Message);
                throw;
            }
            finally {
                LogSoapSmsRequestResponse();
            }
        }
        
        private static void LogSoapExceptionMsg(string message) {
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(message, "SMS", "ExternalResponse", "0", false);
        }
        
        /// <summary>
        /// If no request was traced, XmlRequest is null, and the resulting exception is swallowed
        /// here together with any logging error, so logging never hides the original outcome. The
        /// response is logged only when one was captured.
        /// </summary>
        private static void LogSoapSmsRequestResponse() {
            try {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(global::TraceExtension.TraceExtension.XmlRequest.InnerXml, "SMS", "ExternalResponse", "0", false);
                if ((global::TraceExtension.TraceExtension.XmlResponse != null)) {
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(global::TraceExtension.TraceExtension.XmlResponse.InnerXml, "SMS", "ExternalResponse", "0", false);
                }
            }
            catch (System.Exception) {
            }
        }
    }
}

namespace RestSmsProviders {
    using QuavoLio;
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;
    using System.Net;
    using System.IO;
    using System.Xml.Serialization;
    using RestSharp;
    using RestSharp.Authenticators;
    using DAO;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    
    /// <summary>
    /// Base for REST providers: Init stores configuration, and SendSMS posts a JSON payload to the
    /// gateway and checks the reply text.
    /// </summary>
    abstract class RestSmsProviderBase : global::QuavoLio.ISms {
        
        protected string SenderCode;
        
        protected string ServiceUser;
        
        protected string SenderKey;
        
        protected string SenderName;
        
        protected string Department;
        
        protected string Unit;
        
        protected string BaseUrl;
        
        protected WebProxy Proxy;
        
        /// <summary>
        /// Changes the same process-wide TLS settings as the SOAP base. It reads the same
        /// dictionary keys but stores them under different field names.
        /// </summary>
        public void Init(Dictionary<string, string> initAttrs) {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors) {
                return policyErrors == System.Net.Security.SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            SenderCode = initAttrs["codice_fiscale_medico"];
            ServiceUser = initAttrs["cognome_medico"];
            SenderKey = initAttrs["data_prescrizione"];
            SenderName = initAttrs["nome_medico"];
            Department = initAttrs["ricetta_nre"];
            Unit = initAttrs["codice_regione"];
            BaseUrl = GetDefaultUrl();
            if (string.IsNullOrEmpty(BaseUrl)) {
                BaseUrl = "https://api.rancom.it/G2G";
            }
        }
        
        public virtual string GetDefaultUrl() {
            return string.Empty;
        }
        
        public virtual void OnSending() {
        }
        
        /// <summary>
        /// Builds a JSON POST with Basic authentication, the configured proxy and a 60-second
        /// timeout. A successful result requires status 200 and a body containing "G2GResponse".
        /// The returned value is the raw response body.
        /// </summary>
        public string SendSMS(string phone, string text) {
            RestRequest request = new RestRequest("/api/v1/post/626", Method.Post);
            request.RequestFormat = DataFormat.Json;
            RestClient client = new RestClient(new RestClientOptions(BaseUrl) {
                        Authenticator = new HttpBasicAuthenticator("SMS_GATEWAY_USERNAME", "SMS_GATEWAY_PASSWORD"), 
                        Proxy = Proxy, 
                        Timeout = System.TimeSpan.FromMilliseconds(60000)
                    });
            request.AddBody(new {
                        ReportingAmbulatoryCode = ServiceUser, 
                        Sender = SenderCode, 
                        Receiver = phone, 
                        Message = new {
                            Text = text, 
                            Sender = SenderName, 
                            HttpProxy = SenderKey
                        }, 
                        Department = Department, 
                        Unit = Unit, 
                        RequestTimeout = ""
                    });
            // Called after the body is added, so an override can add headers or parameters to the
            // finished request.
            ConfigureRequest(request);
            RestResponse response;
            string xml_content;
            try {
                response = null;
                // When the debug manager supplies a forced exchange file, its content stands in
                // for the reply as a 200 response and no network call is made.
                xml_content = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SMS", ".xml", true);
                if (string.IsNullOrEmpty(xml_content)) {
                    response = client.Execute(request);
                }
                else {
                    response = new RestResponse();
                    response.Content = xml_content;
                    response.StatusCode = System.Net.HttpStatusCode.OK;
                }
                LogMessage(response.Content);
                if ((response.StatusCode != System.Net.HttpStatusCode.OK)) {
                    // Collects the status description, the client error message and the exception
                    // chain for the log. The null-conditional operators keep this from failing
                    // when no exception was recorded.
                    LogMessage(((response.StatusDescription + (System.Environment.NewLine + (response.ErrorMessage + (" - " + (response.ErrorException?.Message + (" - " + response.ErrorException?.InnerException?.Message))))))));
                    throw new System.Exception(string.Format("Il server ha restiuito un errore nel messaggio. (Codice: {0}", response.StatusCode));
                }
                if (response.Content.Contains("G2GResponse")) {
                }
                else {
                    string msg = "SMS non inviato poiché non è stato trovato il numero del destinatario associato a questo codice fiscale.";
                    string msgLog = "Codice risposta numero: 3";
                    // The body is HTML-decoded before matching, so an entity-encoded reply still
                    // matches the response-code-3 text. That case gets a user-facing message; any
                    // other non-empty body reports only the code text, and an empty body gets a
                    // generic error.
                    if (System.Net.WebUtility.HtmlDecode(response.Content).Contains("Codice risposta numero: 3")) {
                        throw new SmsException(msg, msg);
                    }
                    else if (!string.IsNullOrEmpty(response.Content)) {
                        throw new SmsException(msgLog, msgLog);
                    }
                    else {
                        throw new SmsException("Errore durante la chiamata ai webservices SMS", "");
                    }
                }
            }
            catch (System.Exception ex) {
                // Errors thrown inside the try, including the SmsExceptions above, are logged here
                // as well before being rethrown.
                LogMessage(ex.Message);
                throw ex;
            }
            return response.Content;
        }
        
        public virtual void LogMessage(string message) {
        }
        
        public virtual void ConfigureRequest(RestRequest request) {
        }
        
        public void SetProxy(WebProxy proxy) {
            Proxy = proxy;
        }
    }
}

namespace QuavoLio {
    using DAO;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using System.Net;
    
    /// <summary>
    /// Entry point that chooses and drives a provider; subclasses decide the region override and
    /// the provider type.
    /// </summary>
    public abstract class AbstractSmsMain {
        
        /// <summary>
        /// The calls must run in this order: Init sets the fields that SendSMS reads, and the proxy
        /// is stored before sending. An SmsException passes through unchanged. Any other exception,
        /// including a null projects list or a missing provider, becomes an SmsException with an
        /// empty user message.
        /// </summary>
        public string SendSMS(string phone, string text, string patientFiscalCode, string practitionerFiscalCode, string regionCode, string districtCode, List<string> projects, string username, string password, string prescriptionDescription, string prescriptionXml, string prescriptionDate, WebProxy proxy) {
            try {
                // A non-empty forced region replaces the caller's region code before the provider
                // is chosen and before the code is passed on to Init.
                string regionForced = GetForcedRegion("_regionCode");
                if (!string.IsNullOrEmpty(regionForced)) {
                    regionCode = regionForced;
                }
                EnumProvider providerType = GetSmsProviderType(regionCode);
                ISms providerSms = new SmsFactory().GetProvider(providerType);
                Dictionary<string, string> initAttrs = new Dictionary<string, string>();
                initAttrs.Add("codice_fiscale_medico", patientFiscalCode);
                initAttrs.Add("cognome_medico", practitionerFiscalCode);
                initAttrs.Add("nome_medico", prescriptionDescription);
                initAttrs.Add("ricetta_nre", prescriptionXml);
                initAttrs.Add("data_prescrizione", prescriptionDate);
                initAttrs.Add("codice_regione", regionCode);
                initAttrs.Add("SMS_WS_USERNAME__CONFIG", username);
                initAttrs.Add("SMS_WS_PASSWORD__CONFIG", password);
                // Projects are joined with ";" so that a single string value can hold the whole
                // list.
                initAttrs.Add("progetti_regionali", string.Join(";", projects.ToArray()));
                providerSms.Init(initAttrs);
                providerSms.SetProxy(proxy);
                return providerSms.SendSMS(phone, text);
            }
            catch (SmsException ex1) {
                throw ex1;
            }
            catch (Exception ex) {
                throw new SmsException(ex.Message, "");
            }
        }
        
        public virtual string GetForcedRegion(string regionCode) {
            return string.Empty;
        }
        
        public virtual string GetSMS_forced_provider(string regionCode) {
            return string.Empty;
        }
        
        public virtual EnumProvider GetSmsProviderType(string regionCode) {
            return EnumProvider.Mille;
        }
        
        /// <summary>
        /// Only region code "080" maps to a project id; any other code gives an empty string.
        /// </summary>
        public string GetProjectId(string codiceRegione, List<string> projects) {
            if (codiceRegione == "080") {
                return "EMILIAROMAGNA";
            }
            return "";
        }
    }
    
    /// <summary>
    /// Carries two texts: Message for logs and UserMessage for display. The constructor that takes
    /// an inner exception leaves UserMessage null.
    /// </summary>
    public class SmsException : System.Exception {
        
        string _UserMessage;
        
        public string UserMessage {
            get {
                return _UserMessage;
            }
            set {
                _UserMessage = value;
            }
        }
        
        public SmsException() {
        }
        
        public SmsException(string message, string userMessage) : 
                base(message) {
            UserMessage = userMessage;
        }
        
        public SmsException(string message, System.Exception innerException) : 
                base(message, innerException) {
        }
        
        protected SmsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
    }
}
