/*
 * Sends FHIR requests (transaction bundles, typed searches and reads) to a server at BaseUrl, and
 * writes each raw request and response to log files through the supplied delegates. Each public
 * operation records a caller name, sets process-wide TLS settings and builds a new FhirClient
 * wired to the two private handlers. Those handlers add the bearer token, client certificate and
 * timeout, then log the traffic under the current caller name. The static search helpers build a
 * configured instance, turn a type name into a generic Search call via reflection, and return the
 * result as a Bundle or as JSON.
 */
using System;
using System.Text;
using System.Reflection;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using Eu.Teltaza.MilleCommons.Contract;

namespace Eu.Teltaza.MilleCommons.FhirManager
{
    public class FhirManager
    {
        #region FRUIT
        public string BaseUrl { get; set; }
        public string Base64SamlToken { get; set; }
        public X509Certificate2 Certificate { get; set; }
        /// <summary>
        /// Any value of zero or below falls back to 30000 ms, so 0 or -5 gives 30000 while 15000
        /// stays 15000; the before-request handler applies this value to every raw request.
        /// </summary>
        public int Timeout { get { return (_timeout <= 0) ? 30000 : _timeout; } set { _timeout = value; } }

        protected LogFunction _delegateLog { get; set; }
        protected LogFileFunction _delegateLogFile { get; set; }

        /// <summary>
        /// The service name is turned into a file name by an extension method with the given
        /// extension, and the write is skipped when no file delegate was supplied; LogResponse does
        /// the same for responses.
        /// </summary>
        protected void LogRequest(string logString, string service, string fileExt = ".xml")
        {
            _delegateLogFile?.Invoke(logString, service.GetRequestFilename(fileExt), false);
        }

        protected void LogResponse(string logString, string service, string fileExt = ".xml")
        {
            _delegateLogFile?.Invoke(logString, service.GetResponseFilename(fileExt), false);
        }
        #endregion

        #region CTOR
        /// <summary>
        /// Token, certificate and timeout are left unset here and are meant to be set before the
        /// first call; both delegates may be null, in which case logging through them is skipped.
        /// </summary>
        public FhirManager(string baseUrl, LogFunction delegateLog, LogFileFunction delegateLogFile)
        {
            BaseUrl = baseUrl;

            _delegateLog = delegateLog;
            _delegateLogFile = delegateLogFile;
        }
        #endregion

        #region FhirRemoteOperations
        public Resource SendBundle(Bundle bundle)
        {

            // The handlers read _callerName when they name log files, so it must be set before the
            // client sends anything; calls that overlap on one instance would share this field.
            _callerName = "SendBundle";
            // ServicePointManager settings are static and affect the whole process; each operation
            // sets them again, and the callback accepts a server certificate only when there are
            // no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (o, cert, chain, err) => { return err == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var client = new FhirClient(BaseUrl)
            {
                PreferredFormat = ResourceFormat.Json,
                PreferredReturn = Prefer.ReturnRepresentation,
                Timeout = 60000
            };
            client.OnBeforeRequest += DelegatesClientOnBeforeRequest;
            client.OnAfterResponse += DelegatesClientOnAfterResponse;
            client.ParserSettings.AllowUnrecognizedEnums = true;

            Resource response = null;
            try
            {
                // On failure, a response body that was received (for example an error resource
                // from the server) is parsed and returned in place of the exception; with no body
                // the exception is rethrown unchanged.
                response = client.Transaction(bundle);
            }
            catch (Exception ex)
            {
                if (response == null && client.LastBody != null)
                    return client.LastBodyAsResource;

                throw;
            }

            // A null result with a body present also yields the parsed body, so callers may get a
            // resource other than the processed Bundle.
            if (response == null && client.LastBody != null)
                return client.LastBodyAsResource;

            return response;
        }

        public Bundle Search<TResource>(string[] criteria, out OperationOutcome operationOutcome)
            where TResource : Resource, new()
        {
            // The out value stays null unless the server answered with an OperationOutcome and no
            // bundle.
            operationOutcome = null;
            _callerName = "SearchService" + typeof(TResource).Name;
            ServicePointManager.ServerCertificateValidationCallback = (o, cert, chain, err) => { return err == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var client = new FhirClient(BaseUrl)
            {
                PreferredFormat = ResourceFormat.Json,
                PreferredReturn = Prefer.ReturnRepresentation,
                Timeout = 30000
            };
            client.OnBeforeRequest += DelegatesClientOnBeforeRequest;
            client.OnAfterResponse += DelegatesClientOnAfterResponse;
            Bundle response = client.Search<TResource>(criteria);

            if (response == null && client.LastBody != null)
            {
                if (client.LastBodyAsResource is OperationOutcome)
                {
                    operationOutcome = (OperationOutcome)client.LastBodyAsResource;
                    return response;
                }

                // Any other body that isn't a bundle is raised as its raw text.
                throw new Exception(client.LastBodyAsText);
            }

            return response;
        }

        public Resource Read<TResource>(string location)
            where TResource : Resource
        {
            TResource response = default(TResource);
            _callerName = "Read" + typeof(TResource).Name;
            ServicePointManager.ServerCertificateValidationCallback = (o, cert, chain, err) => { return err == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var client = new FhirClient(BaseUrl)
            {
                PreferredFormat = ResourceFormat.Json,
                PreferredReturn = Prefer.ReturnRepresentation,
                Timeout = 30000
            };
            client.OnBeforeRequest += DelegatesClientOnBeforeRequest;
            client.OnAfterResponse += DelegatesClientOnAfterResponse;
            try
            {
                response = client.Read<TResource>(location);
            }
            catch (Exception ex)
            {
                // As in SendBundle, a body already received wins over the exception; only when
                // there is none is the error logged and rethrown.
                if (response == null && client.LastBody != null)
                    return client.LastBodyAsResource;

                _delegateLog?.Invoke(ex.Message, LogLevel.ERR, _callerName);
                throw ex;
            }
            if (response == null && client.LastBody != null)
                return client.LastBodyAsResource;

            return response;
        }
        #endregion

        #region PUSHPinPutResources

        #region DeleteCarePlan
        public Resource DeleteCarePlan(Bundle bundle)
        {
            // Takes the first entry whose resource is exactly a CarePlan; with no such entry Find
            // returns null and this line throws. The status change is made on the caller's bundle
            // in place, and the whole bundle is then sent as a transaction.
            var carePlan = (CarePlan)(bundle.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource);
            // STU3's "cancelled" plan status is "revoked" from R4 on.
            carePlan.Status = RequestStatus.Revoked;
            return SendBundle(bundle);
        }
        #endregion

        #endregion

        #region PRIVATELYtached
        private string _callerName;
        private int _timeout;
        /// <summary>
        /// Runs for each request just before it is sent, so headers, certificate and timeout added
        /// here reach the server.
        /// </summary>
        private void DelegatesClientOnBeforeRequest(object sender, BeforeRequestEventArgs e)
        {
            string logString = string.Empty;
            if (!string.IsNullOrEmpty(Base64SamlToken))
            {
                // The header is added only when a token is set; an empty token sends the request
                // without Authorization.
                e.RawRequest.Headers.Add("Authorization", "Bearer " + Base64SamlToken);
            }

            if (Certificate != null)
            {
                e.RawRequest.ClientCertificates.Add(Certificate);
            }

            e.RawRequest.Timeout = Timeout;

            try
            {
                logString = e.RawRequest.Method + " " + e.RawRequest.Address.AbsoluteUri + Environment.NewLine;
                foreach (var header in e.RawRequest.Headers.AllKeys)
                {
                    // The Authorization value is written as "***", matched without regard to case,
                    // so the token never reaches the log file.
                    var headerValue = string.Equals(header, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : e.RawRequest.Headers[header];
                    logString += header + ": " + headerValue + Environment.NewLine;
                }

                if (e.Body != null && e.Body.Length > 0)
                {
                    logString = string.Format("{0}{1}", logString, Encoding.UTF8.GetString(e.Body));
                }
            }
            catch (Exception ex)
            {
                _delegateLog?.Invoke(ex.Message, LogLevel.ERR, _callerName);
                // An error while building the log string is logged and rethrown, which stops the
                // request before it is sent.
                throw ex;

            }
            LogRequest(logString, _callerName, ".txt");
        }

        private void DelegatesClientOnAfterResponse(object sender, AfterResponseEventArgs e)
        {
            string logString = string.Empty;
            try
            {
                foreach (var header in e.RawResponse.Headers.AllKeys)
                {
                    // Response headers are joined with CRLF; the status line isn't part of this
                    // log.
                    logString = string.Format("{0}{1}: {2}\r\n", logString, header, e.RawResponse.Headers[header]);
                }
                if (e.Body != null && e.Body.Length > 0)
                {
                    logString = string.Format("{0}{1}", logString, Encoding.UTF8.GetString(e.Body));
                }
            }
            catch (Exception ex)
            {
                _delegateLog?.Invoke(ex.Message, LogLevel.ERR, _callerName);
                throw ex;
            }
            LogResponse(logString, _callerName, ".txt");
        }

        /// <summary>
        /// questa funzione invoca esclusivamente il searchService 
        /// </summary>
        /// <param name="baseUrl">rappresenta l'URL base del server FHIR</param>
        /// <param name="criteria">rappresenta lo stingone contente il filtro per identificare i patient</param>
        /// <param name="tokenSAML">la stringa tokenSaml (in forma binaria)</param>
        public static string FhirServiceSearch(string baseUrl, string resourceString, string[] criteria, string tokenSAML, X509Certificate2 certificateToOpenChannel, int timeout, LogFunction delegateLog, LogFileFunction delegateLogFile)
        {
            string bundleJson = string.Empty;
            // The name is resolved in the Hl7.Fhir.R4B assembly, so "Hl7.Fhir.Model.Patient"
            // becomes "Hl7.Fhir.Model.Patient,Hl7.Fhir.R4B"; an unresolved name gives null and the
            // later generic call fails.
            Type resourceType = Type.GetType(resourceString + ",Hl7.Fhir.R4B");
            Bundle returnBundle = FhirServiceSearchCore(baseUrl, resourceType, criteria, tokenSAML, certificateToOpenChannel, timeout, delegateLog, delegateLogFile);
            try
            {
                // A null bundle leaves the result as an empty string; otherwise the full bundle is
                // serialized to JSON.
                if (returnBundle != null)
                    bundleJson = new Hl7.Fhir.Serialization.FhirJsonSerializer().SerializeToString(returnBundle, summary: SummaryType.False);
            }
            catch (Exception ex)
            {
                delegateLog(ex.Message, LogLevel.ERR, "SearchServicePatient");
                throw ex;
            }

            return bundleJson;
        }

        /// <summary>
        /// questa funzione invoca esclusivamente un servizio di ricerca passando in input la risorsa da ricercare e ritornando un FHIR.Bundle
        /// </summary>
        /// <param name="baseUrl">URL base del server FHIR</param>
        /// <param name="resourceType">la risorsa su cui effettuare la ricerca</param>
        /// <param name="criteria">parametri della ricerca</param>
        /// <param name="tokenSAML">tokenSAML</param>
        /// <param name="certificateToOpenChannel">certificato</param>
        /// <param name="timeout">eventuale timeout</param>
        /// <param name="delegateLog">delegate per il log sulla console</param>
        /// <param name="delegateLogFile">delegate per il log dei messaggi</param>
        /// <returns>il Bundle di risultato</returns>
        public static Bundle FhirServiceSearchCore(string baseUrl, Type resourceType, string[] criteria, string tokenSAML, X509Certificate2 certificateToOpenChannel, int timeout, LogFunction delegateLog, LogFileFunction delegateLogFile)
        {
            // The token text is UTF-8 encoded and then Base64 encoded, so "abc" becomes bytes 61
            // 62 63 and then "YWJj", which is sent after "Bearer ".
            byte[] tokenSAMLBytes = Encoding.UTF8.GetBytes(tokenSAML);
            FhirManager fhirManager;
            try
            {
                fhirManager = new FhirManager(baseUrl, delegateLog, delegateLogFile);
                fhirManager.Base64SamlToken = Convert.ToBase64String(tokenSAMLBytes, 0, tokenSAMLBytes.Length);
                fhirManager.Certificate = certificateToOpenChannel;
                fhirManager.Timeout = timeout;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            Bundle returnBundle;

            try
            {
                OperationOutcome oc = null;
                // The second slot holds the out parameter of Search; after Invoke, reflection
                // writes the OperationOutcome back into it.
                object[] searchArgs = new object[] { criteria, null };
                try
                {
                    // Search is the only public method with that name, so GetMethod finds it
                    // without ambiguity; a type that is not a Resource with a public parameterless
                    // constructor breaks the generic constraint and MakeGenericMethod throws.
                    returnBundle = (Bundle)typeof(FhirManager).GetMethod("Search").MakeGenericMethod(resourceType).Invoke(fhirManager, searchArgs);
                }
                catch (TargetInvocationException tie)
                {
                    // Reflection wraps exceptions thrown inside Search; the inner one is rethrown
                    // so callers see the original error.
                    throw tie.InnerException;
                }
                oc = (OperationOutcome)searchArgs[1];
                // A server OperationOutcome with no bundle becomes an exception whose message is
                // the outcome serialized as XML; the outer catch logs it and rethrows.
                if (returnBundle == null && oc != null)
                    throw new Exception(new Hl7.Fhir.Serialization.FhirXmlSerializer().SerializeToString(oc, summary: SummaryType.False));
            }
            catch (Exception ex)
            {
                delegateLog(ex.Message, LogLevel.ERR, "SearchServicePatient");
                throw ex;
            }

            return returnBundle;
        }
        #endregion
    }

}
