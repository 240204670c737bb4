/*
 * Sends electronic health record and immunization operations to one of two places: a remote
 * HTTP/JSON service, or a legacy core chosen per county. It also converts inputs and results
 * between the request/response models and the domain entities. The document, search, status and
 * metadata operations first copy region settings into the shared RegionalParams_And_ExtraInfo
 * dictionary. They then check the region's activation flag. If it is set, GetRequest builds a JSON
 * body, CallFseService posts it, and the reply is deserialized. If not, BuildPratictioner,
 * BuildProxy and BuildCore feed an IFSEINICore call, and the Build...ResponseData helpers map its
 * result back. The immunization operations always post over HTTP, after patching the base JSON
 * through a chain of deserialize, modify and serialize helpers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CDA2Utils.Decoders;
using CDA2Utils.Decoders.XCN;
using CDA2Utils.Decoders.XCN.Entities;
using CDA2Utils.Decoders.XON;
using CDA2Utils.Decoders.XON.Entities;
using DAO.Millewin;
using TeltazaConverter;
using Eu.Teltaza.MilleCommons.Utility;
using FSEINI.Access.Utility;
using FSEINI.Cores;
using FSEINI.Entities;
using log4net;
using log4net.Core;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.FSEINI;
using RemoteServicesCommons.Models.Immunization;
using RemoteServicesCommons.Requests;
using RemoteServicesCommons.Requests.FSEINI;
using RemoteServicesCommons.Responses.FSEINI;
using TSRemoteServiceFSE;
using Role = RemoteServicesCommons.Models.Role;
using Practitioner = FSEINI.Entities.Practitioner;
using Patient = FSEINI.Entities.Patient;
using Proxy = FSEINI.Entities.Proxy;
using RemoteServicesCommons.Responses;
using FSEINI.Managers;
using RemoteServicesCommons.Requests.Immunization;
using RemoteServicesCommons.Responses.Immunization;
using System.Net.Http;
using Utility;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Teltaza.Cryptography;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Security;
using RestSharp;
using System.Reflection;
using System.Linq;

///<reference path="../../../_DependencyRef/TSRemoteServiceFSE.cs"/>
namespace FSEINI.Access.Dao
{
    /// <summary>
    /// One instance wraps one settings dictionary. The forcedEndpoint_ entries and protocol entries
    /// that earlier calls add stay in it, so later calls on the same instance still see them and
    /// send them.
    /// </summary>
    public class FSEINIDaoImpl : IFSEINIDao
    {
        /// <summary>
        /// This is the caller's own dictionary object, not a copy. It mixes value kinds: strings
        /// for most settings, a bool for useCertificateNameForIssuer, and a DelegateLogHelper under
        /// 'logHelper'. GetRequest filters out the logger and the signing delegate before it turns
        /// the rest into ExtraInfo pairs.
        /// </summary>
        public Dictionary<string, object> RegionalParams_And_ExtraInfo { get; private set; }
        /// <summary>
        /// Taken from the settings dictionary at construction. The Service paths and the
        /// immunization calls pass it to CallFseService, which writes the request, response and
        /// error logs through it.
        /// </summary>
        public DelegateLogHelper LogHelper { get; private set; }

        /// <summary>
        /// The dictionary must contain a 'logHelper' entry holding a DelegateLogHelper. A missing
        /// key throws KeyNotFoundException and a value of another type throws InvalidCastException,
        /// so construction fails before any call can be made.
        /// </summary>
        public FSEINIDaoImpl(Dictionary<string, object> regionalParams)
        {
            RegionalParams_And_ExtraInfo = regionalParams;
            LogHelper = (DelegateLogHelper)RegionalParams_And_ExtraInfo["logHelper"];
        }

        #region "New architecture"
        /// <summary>
        /// Only the exact lowercase text 'yes' selects the HTTP path. 'Yes', 'true', a missing
        /// setting or null all select the legacy path. Equals is called on the literal, so a null
        /// setting gives false instead of throwing.
        /// </summary>
        private static bool IsFseServerActive(string countyId)
            => "yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "FSE_SERVER_REF_attiva", countyId));

        /// <summary>
        /// Posts a JSON body to the named service and returns the raw response text. A non-success
        /// status becomes an Exception whose message joins the reason phrase with any 'Message'
        /// field from the JSON error body. Endpoint and timeout are looked up per region and ASL,
        /// keyed by serviceName. serviceType only changes the two path segments of the built-in
        /// fallback address.
        /// </summary>
        private static string CallFseService(string serviceName, string requestString, string regionCode, string aslCode, DelegateLogHelper logHelper, ServiceTypeEnum serviceType = ServiceTypeEnum.FSE)
        {
            string result = null;

            X509Certificate2 cert = null;
            X509Certificate2 certServer = null;

            using (HttpClientHandler handler = new HttpClientHandler())
            {
                if (cert != null)
                {
                    handler.ClientCertificates.Add(cert);
                    logHelper?.LogInfo($"{serviceName}: utilizzato certificato client \"{cert.GetNameInfo(X509NameType.SimpleName, true)}\" per connessione SSL");
                }
                else
                {
                    logHelper?.LogInfo($"{serviceName}: certificato client per connessione SSL NON utilizzato");
                }

                // SecurityProtocol and ServerCertificateValidationCallback are static
                // ServicePointManager settings. Each call reassigns them for the whole process,
                // not just for this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

                if (certServer == null)
                {
                    // Abilita i certificati server in ingresso ritenuti validi dal sistema.
                    ServicePointManager.ServerCertificateValidationCallback = (c, d, e, g) => g == SslPolicyErrors.None;
                    logHelper?.LogInfo($"{serviceName}: certificato server per connessione SSL NON utilizzato");
                }
                else
                {
                    // Abilita SOLO il certificato server in ingresso che corrisponde a quello indicato dal configuratore.
                    ServicePointManager.ServerCertificateValidationCallback = (sender, remoteServerCertificate, chain, sslPolicyErrors) =>
                    {
                        // The server is accepted only when its certificate hash equals the
                        // configured certificate's hash, compared case-insensitively. Chain and
                        // policy errors are not consulted on this branch.
                        bool verified = string.Equals(remoteServerCertificate.GetCertHashString(), certServer.GetCertHashString(), StringComparison.OrdinalIgnoreCase);
                        logHelper?.LogInfo($"GetOTP: verificato certificato server \"{certServer.GetNameInfo(X509NameType.SimpleName, true)}\" per connessione SSL: verifica {(verified ? "riuscita" : "fallita")}{Environment.NewLine}" + (verified ? "" : $"(certificato remoto = \"{remoteServerCertificate.Subject} - {remoteServerCertificate.GetCertHashString()}\")"));
                        return verified;
                    };
                }

                // The endpoint key is per service and resolved per region and ASL, for example
                // FSE_SERVER_endpoint_GetFseStatus. It is separate from the
                // FSE_SERVER_endpoint_<county>_<service> entries that the public methods store as
                // forcedEndpoint_ values.
                string endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForASL("mw_gate", "FSE_SERVER_endpoint_" + serviceName, regionCode, aslCode);

                // FSE calls use the segments fse and fseini. Every other service type uses
                // immunization for both segments.
                string service = serviceType == ServiceTypeEnum.FSE ? "fse" : "immunization",
                      api = serviceType == ServiceTypeEnum.FSE ? "fseini" : "immunization";

                // A null, empty or whitespace configured endpoint falls back to the built-in
                // address. That address is built from the two segments above and ends with the
                // service name.
                string address = !string.IsNullOrWhiteSpace(endpoint) ? endpoint : $"https://services.fse-gateway.example/mwin/{service}/api/{api}/{serviceName}";

                // A missing or non-numeric setting gives 60*1000 = 60000 ms. A setting of '30000'
                // gives a 30-second timeout.
                int timeout = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForASL("mw_gate", "FSE_SERVER_timeout_" + serviceName, regionCode, aslCode), out int valore) ? valore : 60*1000;

                // A new client and handler are created and disposed on every call, so no
                // connection is reused between service calls.
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromMilliseconds(timeout) })
                {
                    var request = new HttpRequestMessage(HttpMethod.Post, address);
                    // The body is sent as UTF-8 JSON, which matches the JsonConvert text produced
                    // by GetRequest and the Add...Params helpers.
                    request.Content = new StringContent(requestString, Encoding.UTF8, "application/json");

                    // These settings are used only to turn the request and response objects into
                    // log text. ReferenceLoopHandling.Ignore skips self-references in those
                    // message graphs instead of throwing.
                    var settings = new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        Formatting = Formatting.Indented,
                    };

                    // indent starts null and goes by reference to the request's Serialize call.
                    // Whatever value that call leaves in it is then reused when the response is
                    // serialized.
                    string indent = null;

                    logHelper?.LogRequest(request.Serialize(settings, ref indent), serviceName);

                    HttpResponseMessage response = null;

                    try
                    {
                        // .Result blocks the calling thread until the send finishes. A timeout or
                        // network error arrives wrapped in an AggregateException, and the catch
                        // walks the inner-exception chain to rethrow the innermost one.
                        response = client.SendAsync(request).Result;
                    }
                    catch(Exception ex)
                    {
                        while (ex.InnerException != null) ex = ex.InnerException;
                        throw ex;
                    }

                    // The response is logged before its status is checked, so failed replies also
                    // appear in the log.
                    logHelper?.LogResponse(response.Serialize(settings, indent), serviceName);

                    // Only a success status returns content. Every other status ends in the throw
                    // below, so callers never deserialize an error body.
                    if (response?.IsSuccessStatusCode == true)
                    {
                        result = response.Content.ReadAsStringAsync().Result;
                        logHelper?.LogResponse(result, serviceName + "_Content");
                    }
                    else
                    {
                        // A blank reason phrase gives a generic message naming the service.
                        // Otherwise the reason phrase itself is used. For example, a reason of
                        // 'Timeout' in any casing becomes the unreachable-server text with
                        // '(Timeout)' appended.
                        string message = string.IsNullOrWhiteSpace(response?.ReasonPhrase) ? $"problemi nel servzio {serviceName}" : response?.ReasonPhrase ?? "";
                        message = "timeout".Equals(message.ToLower()) ? $"server momentaneamente non raggiungibile ({message})" : message;
                        JToken exceptionMessage;
                        // The error body is parsed as a JSON object. Empty or non-object content
                        // makes JObject.Parse throw, and that parse exception then propagates
                        // instead of the status-based message.
                        JObject.Parse(response?.Content?.ReadAsStringAsync()?.Result).TryGetValue("Message", out exceptionMessage);

                        // A non-blank Message is appended after two line breaks. For example, 'Bad
                        // Request' with Message 'x' becomes 'Bad Request:' followed by a blank
                        // line and 'x'.
                        message = !string.IsNullOrWhiteSpace((string)exceptionMessage) ? $"{message}:{Environment.NewLine}{Environment.NewLine}{exceptionMessage}" : message;

                        logHelper?.LogError(message);
                        // The exception carries only the composed text. Callers see it before
                        // their DeserializeObject call runs.
                        throw new Exception(message);
                    }
                }
            }

            // Reached only on success, so the result is the body text, possibly empty. The
            // callers' ?? String.Empty covers a null result.
            return result;
        }

        /// <summary>
        /// Builds the JSON body for every HTTP call. It fills a T with the practitioner's
        /// credentials and identity, places the patient identifier according to the county,
        /// flattens the settings dictionary into ExtraInfo pairs, and copies serviceParams onto T's
        /// properties by name through reflection. Keys that match no writable property are skipped,
        /// except 'Practitioner.Mpi', which sets the practitioner's Mpi.
        /// </summary>
        private static string GetRequest<T>(
            string userid, string password, string pinCode,
            string countyId, string asl,
            string patientIdentifier,
            string practitionerFiscalCode, string practitionerSurname, string practitionerName,
            Dictionary<string, object> regionalParams_And_ExtraInfo,
            Dictionary<string, object> serviceParams) where T : BaseRequestData, new()
        {
            // Kept in a local variable so the 'Practitioner.Mpi' service parameter below can still
            // change it after it is attached to the request. Serialization happens last and sees
            // that change.
            RemoteServicesCommons.Models.Practitioner practitioner = new RemoteServicesCommons.Models.Practitioner()
            {
                Credentials = new Credentials() { Username = userid, Password = password, Pincode = pinCode },
                CountyCode = countyId,
                ASLCode = asl,
                FiscalCode = practitionerFiscalCode,
                Surname = practitionerSurname,
                Name = practitionerName
            };

            // For county '020' the identifier goes only to Mpi and FiscalCode is null. For '090'
            // it goes to both. For any other county only FiscalCode is set. Example: countyId
            // '090' with identifier 'X' gives Mpi 'X' and FiscalCode 'X'.
            RemoteServicesCommons.Models.Patient patient = new RemoteServicesCommons.Models.Patient()
            {
                Mpi = new List<string>() { "020", "090" }.Contains(countyId) ? patientIdentifier : null,
                FiscalCode = countyId == "020" ? null : patientIdentifier
            };

            // FSE 2.0:		per poter cercare tutte le informazioni del paziente nella FSE Regionale, va utilizzato il Codice Fiscale del titolare, che può essere 
            // ricavato da diversi servizi presenti nella libreria PDI.Cooperation.PatienDiscovery2012 (modulo "Estrai CF Regionale").
            // Per consentire ciò, è stato inserito in extraInfos un parametro denominato "patientFiscalCode", che, NEL CASO SIA PRESENTE, GLI HA LA PRECEDENZA SUL CF.
            patient.FiscalCode = regionalParams_And_ExtraInfo.TryGetValue("patientFiscalCode", out object fc) ? (string)fc : patient.FiscalCode;

            // Drops the logger and the signing delegate, which have no text form. Other string
            // values pass through unchanged, and any other object, such as the bool issuer flag,
            // is serialized to JSON, so true becomes 'true'.
            Dictionary<string, string> extraInfos = regionalParams_And_ExtraInfo.Where(kvp => !kvp.Key.Equals("logHelper") && !kvp.Key.Equals("delegatefunction_SignAssertion"))
                                                                                .ToDictionary(kvp => kvp.Key, kvp =>
                                                                                {
                                                                                    // TypeNameHandling.Objects adds a $type entry to
                                                                                    // serialized objects, while plain strings are passed
                                                                                    // through as they are.
                                                                                    return kvp.Value is string ? kvp.Value.ToString() :
                                                                                        JsonConvert.SerializeObject(kvp.Value, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
                                                                                });

            // The new() constraint requires a public parameterless constructor. BaseRequestData
            // supplies the Practitioner, Patient and ExtraInfo members set here.
            T request = new T()
            {
                Practitioner = practitioner,
                Patient = patient,
                ExtraInfo = extraInfos.Select(kvp => new ExtraInfo() { Key = kvp.Key, Value = kvp.Value }).ToList()
            };

            // A null serviceParams leaves only the base fields. GetFseStatus and the dispatch,
            // update and delete immunization calls rely on this and add their fields afterwards.
            if (serviceParams != null)
            {
                Type type = typeof(T);
                foreach (var param in serviceParams)
                {
                    string fieldName = param.Key;
                    // GetProperty matches a public property by exact, case-sensitive name.
                    // 'DocumentId' finds DocumentId, but 'documentid' matches nothing and the
                    // value is skipped.
                    PropertyInfo propertyInfo = type.GetProperty(fieldName);
                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        Type propType = propertyInfo.PropertyType;
                        Type underlyingType = Nullable.GetUnderlyingType(propType);
                        object paramValue = param.Value;
                        // For a Nullable<> property, null is set directly. A non-null value is
                        // first converted to the underlying type, so a DateTime? StartTime accepts
                        // either null or a DateTime.
                        if (underlyingType != null)
                        {
                            if (paramValue == null)
                            {
                                propertyInfo.SetValue(request, null);
                                continue;
                            }
                            else
                            {
                                // Convert.ChangeType needs the value to be IConvertible.
                                // Unconvertible text or objects throw FormatException or
                                // InvalidCastException, and that aborts the whole request build.
                                object converted = Convert.ChangeType(paramValue, underlyingType);
                                propertyInfo.SetValue(request, converted);
                                continue;
                            }
                        }
                        else
                        {
                            // Here null passes through ChangeType unchanged for reference types,
                            // so a null documentId leaves DocumentId null. For a non-nullable
                            // value type, null throws instead.
                            object converted = Convert.ChangeType(paramValue, propType);
                            propertyInfo.SetValue(request, converted);
                            continue;
                        }
                    }
                    else if (fieldName.Equals("Practitioner.Mpi"))
                    {
                        // as string yields null for a non-string value, so only a string sets Mpi.
                        // ImmunizationRetrieve passes its sTitolareIdentifier through this key.
                        string mpit = param.Value as string;
                        practitioner.Mpi = mpit;
                    }
                }
            }
            // Serialized with default JsonConvert settings after every property has been set,
            // including the Mpi change on the shared practitioner object.
            return JsonConvert.SerializeObject(request);
        }

        /// <summary>
        /// Copies one region-level setting into the shared dictionary under paramKey, but only when
        /// the setting is not blank. A blank or missing setting leaves any earlier entry in place.
        /// For bool, 'yes', 'true' or '1' (trimmed, any case) becomes true and any other text
        /// false. Other types go through Convert.ChangeType, which throws on unconvertible text.
        /// Every path returns true.
        /// </summary>
        private bool AddRegionalParamFromRegistry<T>(string paramKey, string regKey, string countyId)
        {
            string value = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKey, countyId);
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Example: ' Yes ' becomes true. 'no' becomes false and is still stored, so it
                // overwrites an earlier true.
                object converted = typeof(T) == typeof(bool) ? new string[] { "yes", "true", "1" }.Contains(value.Trim().ToLowerInvariant()) : Convert.ChangeType(value, typeof(T));
                if (converted != null)
                {
                    // The indexer overwrites an existing key, so repeated calls on the same
                    // instance update the value instead of throwing.
                    RegionalParams_And_ExtraInfo[paramKey] = converted;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(FSEINIDaoImpl));

        /// <summary>
        /// Refreshes the issuer flag and the forced endpoints for both DocumentRetrieval and
        /// DocumentsSearch before choosing a path. The legacy branch applies both endpoints to its
        /// core, and the HTTP branch sends both as ExtraInfo.
        /// </summary>
        public DocumentRetrievalResponseData DocumentRetrieval(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string documentId, string repositoryId, string organizationId, string typeCode, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            #region "get/set Regional parameters"
            AddRegionalParamFromRegistry<bool>("useCertificateNameForIssuer", "FSE_SERVER_useCertificateNameForIssuer", countyId);

            string key = "DocumentRetrieval";
            // The registry key combines county and service, so county '090' reads
            // FSE_SERVER_endpoint_090_DocumentRetrieval and stores the result as
            // forcedEndpoint_DocumentRetrieval.
            AddRegionalParamFromRegistry<string>("forcedEndpoint_" + key, "FSE_SERVER_endpoint_" + countyId + "_" + key, countyId);

            key = "DocumentsSearch";
            AddRegionalParamFromRegistry<string>("forcedEndpoint_" + key, "FSE_SERVER_endpoint_" + countyId + "_" + key, countyId);
            #endregion

            // The settings are loaded before this check, so they reach the remote service as
            // ExtraInfo on the HTTP path as well.
            if (IsFseServerActive(countyId))
            {
                return DocumentRetrievalService(userid, password, pinCode, countyId, asl, patientIdentifier, documentId, repositoryId, organizationId, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName, this.RegionalParams_And_ExtraInfo, this.LogHelper);
            }

            // typeCode is forwarded only on this path. The HTTP request has no field for it.
            return DocumentRetrievalLegacy(userid, password, pinCode, countyId, asl, patientIdentifier, documentId, repositoryId, organizationId, typeCode, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName);
        }

        /// <summary>
        /// Static, so it takes the settings dictionary and the logger as arguments instead of
        /// reading them from an instance. PatientFiscalCode goes out empty and HighDocumentType
        /// null. The patient identifier travels in the Patient object built by GetRequest.
        /// </summary>
        public static DocumentRetrievalResponseData DocumentRetrievalService(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string documentId, string repositoryId, string organizationId, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName, Dictionary<string, object> regionalParams_And_ExtraInfo, DelegateLogHelper logHelper)
        {
            var serviceParams = new Dictionary<string, object>()
            {
                { "PatientFiscalCode", "" },
                { "DocumentId", documentId },
                { "RepositoryId", repositoryId },
                { "OrganizationId", organizationId },
                { "HighDocumentType", null }
            };

            var requestString = GetRequest<DocumentRetrievalRequestData>(userid, password, pinCode, countyId, asl, patientIdentifier, practitionerFiscalCode, practitionerSurname, practitionerName, regionalParams_And_ExtraInfo, serviceParams);

            // DeserializeObject rejects a null string, so ?? passes an empty string instead. An
            // empty body then deserializes to a null response object.
            return JsonConvert.DeserializeObject<DocumentRetrievalResponseData>(CallFseService("DocumentRetrieval", requestString, countyId, asl, logHelper) ?? String.Empty);
        }

        /// <summary>
        /// Runs the whole call through the county's core. It builds the domain practitioner and
        /// optional proxy, applies any forced endpoints, and maps the returned Document into the
        /// response.
        /// </summary>
        public DocumentRetrievalResponseData DocumentRetrievalLegacy(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string documentId, string repositoryId, string organizationId, string typeCode, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("DocumentRetrieval called");

            // Building args to call core method
            logger.Debug("About to call core.DocumentRetrieval(practitioner, proxy, patientFiscalCode, documentId, repositoryId, organizationId)");
            // Uses the string overload, so the practitioner carries only credentials, county, ASL,
            // fiscal code and names. Address, birth data and regional code stay unset.
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            // The factory gets the shared dictionary, so the issuer flag and forced endpoints
            // stored just before are visible to the core it returns.
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");

            // Only LanvedorCore exposes these endpoint properties. The cast throws
            // InvalidCastException for any other core when a forced endpoint is configured.
            if (this.RegionalParams_And_ExtraInfo.TryGetValue("forcedEndpoint_DocumentRetrieval", out object forcedEndpoint) && !string.IsNullOrWhiteSpace(forcedEndpoint as string))
            {
                ((LanvedorCore)core).DocumentRetrievalEndpoint = (string)forcedEndpoint;
            }
            // This reuses the forcedEndpoint out variable. Each check stands alone, so either
            // override, both or neither may be applied.
            if (this.RegionalParams_And_ExtraInfo.TryGetValue("forcedEndpoint_DocumentsSearch", out forcedEndpoint) && !string.IsNullOrWhiteSpace(forcedEndpoint as string))
            {
                ((LanvedorCore)core).DocumentsSearchEndpoint = (string)forcedEndpoint;
            }

            logger.Debug("Additional info for core (patientIdentifier=" + patientIdentifier + ", documentId=" + documentId + ", repositoryId=" + repositoryId + ", organizationId=" + organizationId + ")");

            // Call method
            logger.Info("calling core method");
            // The patient identifier is passed as it is. The county-based Mpi and fiscal-code
            // split used by GetRequest does not apply on this path.
            Document document = core.DocumentRetrieval(practitioner, proxyServer_proxyUserName_proxyPassword, patientIdentifier, documentId, repositoryId, organizationId, typeCode);
            logger.Info("core method returned Document");

            // Build response
            logger.Info("returning Document");
            // The three identifiers are copied back from the arguments, not taken from the
            // returned Document.
            return BuildDocumentRetrievalResponseData(document, documentId, repositoryId, organizationId);
        }
        /// <summary>
        /// Same pattern as DocumentRetrieval, but only the GetFseStatus forced endpoint is stored.
        /// </summary>
        public FseStatusResponseData GetFseStatus(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            #region "get/set Regional parameters"
            AddRegionalParamFromRegistry<bool>("useCertificateNameForIssuer", "FSE_SERVER_useCertificateNameForIssuer", countyId);

            string key = "GetFseStatus";
            AddRegionalParamFromRegistry<string>("forcedEndpoint_" + key, "FSE_SERVER_endpoint_" + countyId + "_" + key, countyId);
            #endregion

            if (IsFseServerActive(countyId))
            {
                return GetFseStatusService(userid, password, pinCode, countyId, asl, patientIdentifier, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName, this.RegionalParams_And_ExtraInfo, this.LogHelper);
            }

            return GetFseStatusLegacy(userid, password, pinCode, countyId, asl, patientIdentifier, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName);
        }

        /// <summary>
        /// An instance method, unlike DocumentRetrievalService, although it too uses only its
        /// arguments. With no service parameters, the request holds just the practitioner, the
        /// patient and ExtraInfo.
        /// </summary>
        public FseStatusResponseData GetFseStatusService(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName, Dictionary<string, object> regionalParams_And_ExtraInfo, DelegateLogHelper logHelper)
        {
            Dictionary<string, object> serviceParams = null;

            var requestString = GetRequest<FseStatusRequestData>(userid, password, pinCode, countyId, asl, patientIdentifier, practitionerFiscalCode, practitionerSurname, practitionerName, regionalParams_And_ExtraInfo, serviceParams);

            return JsonConvert.DeserializeObject<FseStatusResponseData>(CallFseService("GetFseStatus", requestString, countyId, asl, logHelper) ?? String.Empty);
        }

        /// <summary>
        /// Mirrors DocumentRetrievalLegacy. The only per-call data is the patient identifier, and
        /// the result is mapped by BuildFseStatusResponseData.
        /// </summary>
        public FseStatusResponseData GetFseStatusLegacy(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("GetFseStatus called");

            // Building args to call core method
            logger.Debug("About to call core.GetFseStatus(practitioner, proxy, patientFiscalCode)");
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");
            // The forced GetFseStatus endpoint goes through the same concrete-core cast as the
            // document endpoints above.
            if (this.RegionalParams_And_ExtraInfo.TryGetValue("forcedEndpoint_GetFseStatus", out object forcedEndpoint) && !string.IsNullOrWhiteSpace(forcedEndpoint as string))
            {
                ((LanvedorCore)core).GetFseStatusEndpoint = (string)forcedEndpoint;
            }

            logger.Debug("Additional info for core (patientIdentifier=" + patientIdentifier + ")");

            // Call method
            logger.Info("calling core method");
            FseStatus fseStatus = core.GetFseStatus(practitioner, proxyServer_proxyUserName_proxyPassword, patientIdentifier);
            logger.Info("core method returned FseStatus");

            // Build response
            logger.Info("returning FseStatus");
            // fseStatus is used as the Outcome for Code, Message, Warning and Error, plus three
            // status fields.
            return BuildFseStatusResponseData(fseStatus);
        }

        /// <summary>
        /// Returns the base search type. On the legacy path the value is actually a
        /// DocumentsSearchResponseDataFull, which derives from it.
        /// </summary>
        public DocumentsSearchResponseData DocumentsSearch(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, DateTime? start, DateTime? finish, string documentTypeFilter, string documentType, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            #region "get/set Regional parameters"
            AddRegionalParamFromRegistry<bool>("useCertificateNameForIssuer", "FSE_SERVER_useCertificateNameForIssuer", countyId);
            string key = "DocumentsSearch";
            AddRegionalParamFromRegistry<string>("forcedEndpoint_" + key, "FSE_SERVER_endpoint_" + countyId + "_" + key, countyId);
            #endregion

            if (IsFseServerActive(countyId))
            {
                return DocumentsSearchService(userid, password, pinCode, countyId, asl, patientIdentifier, start, finish, documentTypeFilter, documentType, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName, this.RegionalParams_And_ExtraInfo, this.LogHelper);
            }

            return DocumentsSearchLegacy(userid, password, pinCode, countyId, asl, patientIdentifier, start, finish, documentTypeFilter, documentType, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName);
        }
        /// <summary>
        /// Never checks the activation flag and always uses the legacy core. That is the path that
        /// yields the Full type with Visibility and VersionInfo.
        /// </summary>
        public DocumentsSearchResponseDataFull DocumentsSearchFull(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, DateTime? start, DateTime? finish,
                                                                    string documentTypeFilter, string documentType, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            #region "get/set Regional parameters"
            AddRegionalParamFromRegistry<bool>("useCertificateNameForIssuer", "FSE_SERVER_useCertificateNameForIssuer", countyId);
            string key = "DocumentsSearch";
            AddRegionalParamFromRegistry<string>("forcedEndpoint_" + key, "FSE_SERVER_endpoint_" + countyId + "_" + key, countyId);
            #endregion

            return DocumentsSearchLegacy(userid, password, pinCode, countyId, asl, patientIdentifier, start, finish, documentTypeFilter, documentType, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName);
        }

        /// <summary>
        /// PatientFiscalCode goes out empty, and the date range and filters are set through
        /// GetRequest's reflection. A null start or finish is handled by the Nullable branch when
        /// the target property is nullable.
        /// </summary>
        public DocumentsSearchResponseData DocumentsSearchService(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, DateTime? start, DateTime? finish, string documentTypeFilter, string documentType, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName, Dictionary<string, object> regionalParams_And_ExtraInfo, DelegateLogHelper logHelper)
        {
            var serviceParams = new Dictionary<string, object>()
            {
                { "PatientFiscalCode", "" },
                { "DocumentTypeFilter", documentTypeFilter },
                { "StartTime", start },
                { "FinishTime", finish },
                { "DocumentType", documentType }
            };

            var requestString = GetRequest<DocumentsSearchRequestData>(userid, password, pinCode, countyId, asl, patientIdentifier, practitionerFiscalCode, practitionerSurname, practitionerName, regionalParams_And_ExtraInfo, serviceParams);

            // The HTTP reply maps to the base type only, so Visibility and VersionInfo are not
            // available on this path.
            return JsonConvert.DeserializeObject<DocumentsSearchResponseData>(CallFseService("DocumentsSearch", requestString, countyId, asl, logHelper) ?? String.Empty);
        }

        /// <summary>
        /// Returns the Full type, holding two parallel lists: DocumentsInfoFull with the extra
        /// fields, and the base DocumentsInfo.
        /// </summary>
        public DocumentsSearchResponseDataFull DocumentsSearchLegacy(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, DateTime? start, DateTime? finish, string documentTypeFilter, string documentType, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("DocumentsSearch called");

            // Building args to call core method
            logger.Debug("About to call core.DocumentsSearch(practitioner, proxy, patientFiscalCode, start, finish, documentTypeFilter)");
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");
            if (this.RegionalParams_And_ExtraInfo.TryGetValue("forcedEndpoint_DocumentsSearch", out object forcedEndpoint) && !string.IsNullOrWhiteSpace(forcedEndpoint as string))
            {
                ((LanvedorCore)core).DocumentsSearchEndpoint = (string)forcedEndpoint;
            }

            // start and finish are logged in their default DateTime string form. A null value
            // shows as empty.
            logger.Debug("Additional info for core (patientIdentifier=" + patientIdentifier + ", start=" + start + ", finish=" + finish + ", documentTypeFilter=" + documentTypeFilter + ")");

            // Call method
            logger.Info("calling core method");
            // documentType is passed to the core here but not included in the debug line above.
            DocumentsInfoList documentsInfoList = core.DocumentsSearch(practitioner, proxyServer_proxyUserName_proxyPassword, patientIdentifier, start, finish, documentTypeFilter, documentType);
            logger.Info("core method returned DocumentsInfoList");

            // Build response
            logger.Info("returning DocumentsInfoList");
            return BuildDocumentsSearchResponseDataFull(documentsInfoList);
        }
        /// <summary>
        /// There is no legacy path. When the activation flag is not 'yes', the method returns null
        /// without any remote call, so callers must handle null.
        /// </summary>
        public MetadataReportResponseData MetadataReport(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string base64PatientSummary, string existingDocumentUniqueId,
                                    string documentType, string confidentialityCode, string protocolType, string protocolValue, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            #region "get/set Regional parameters"
            AddRegionalParamFromRegistry<bool>("useCertificateNameForIssuer", "FSE_SERVER_useCertificateNameForIssuer", countyId);

            string key = "MetadataReport";
            AddRegionalParamFromRegistry<string>("forcedEndpoint_" + key, "FSE_SERVER_endpoint_" + countyId + "_" + key, countyId);
            #endregion

            // The protocol value is stored under a key chosen by the caller, so it reaches the
            // service as an ExtraInfo pair. Add requires the key to be absent: a null protocolType
            // throws ArgumentNullException, and repeating the same protocolType on one instance
            // throws ArgumentException.
            RegionalParams_And_ExtraInfo.Add(protocolType, protocolValue);

            if (IsFseServerActive(countyId))
            {
                return MetadataReportService(userid, password, pinCode, countyId, asl, patientIdentifier, base64PatientSummary, existingDocumentUniqueId,
                    documentType, confidentialityCode, proxyServer, proxyUserName, proxyPassword, practitionerFiscalCode, practitionerSurname, practitionerName, this.RegionalParams_And_ExtraInfo, this.LogHelper);
            }

            return null;
        }

        /// <summary>
        /// The summary, the existing document id, the document type and the confidentiality code go
        /// into the request through serviceParams. PatientFiscalCode is sent empty, as in the other
        /// service calls.
        /// </summary>
        public MetadataReportResponseData MetadataReportService(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string base64PatientSummary, string existingDocumentUniqueId,
                            string documentType, string confidentialityCode, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName,
                            Dictionary<string, object> regionalParams_And_ExtraInfo, DelegateLogHelper logHelper)
        {
            var serviceParams = new Dictionary<string, object>()
            {
                { "PatientFiscalCode", "" },
                { "Base64PatientSummary", base64PatientSummary },
                { "ExistingDocumentUniqueId", existingDocumentUniqueId },
                { "DocumentType", documentType },
                { "ConfidentialityCode", confidentialityCode }
            };

            var requestString = GetRequest<MetadataReportRequestData>(userid, password, pinCode, countyId, asl, patientIdentifier, practitionerFiscalCode, practitionerSurname, practitionerName, regionalParams_And_ExtraInfo, serviceParams);

            return JsonConvert.DeserializeObject<MetadataReportResponseData>(CallFseService("MetadataReport", requestString, countyId, asl, logHelper) ?? String.Empty);
        }

        /// <summary>
        /// Legacy only. The core's ConsentsStatus runs before ConsentsReport and its result is
        /// discarded, but any exception it throws stops the report before anything is sent.
        /// </summary>
        public ConsentsReportResponseData ConsentsReport(string userid, string password, string pinCode, string countyId, string asl, string informativeDocumentId, bool feedingConsent, bool readingConsent, bool historicalConsent, string patientFiscalCode, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("ConsentsReport called");

            // Building args to call core method
            logger.Debug("About to call core.ConsentsReport(practitioner, proxy, informativeDocumentId, patientConsents)");
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");
            // Builds the consents with all three dates stamped at the current local time, not with
            // dates supplied by the caller.
            PatientConsents patientConsents = BuildPatientConsents(patientFiscalCode, patientBirthDate, legalGuardianFiscalCodes, feedingConsent, readingConsent, historicalConsent);

            logger.Debug("Additional info for core (informativeDocumentId=" + informativeDocumentId + ")");

            core.ConsentsStatus(practitioner, proxyServer_proxyUserName_proxyPassword, patientFiscalCode, patientBirthDate, legalGuardianFiscalCodes);

            // Call method
            logger.Info("calling core method");
            // The core reports a plain Outcome, so the response carries only Code, Message,
            // Warning and Error.
            Outcome outcome = core.ConsentsReport(practitioner, proxyServer_proxyUserName_proxyPassword, informativeDocumentId, patientConsents);
            logger.Info("core method returned Outcome");

            // Build response
            logger.Info("returning Outcome");
            return BuildConsentsReportResponseData(outcome);
        }

        /// <summary>
        /// Legacy only. The core takes the patient's fiscal code and birth date before the proxy,
        /// an order different from the other core calls.
        /// </summary>
        public InformativeDocumentRetrievalResponseData InformativeDocumentRetrieval(string userid, string password, string pinCode, string countyId, string asl, string patientFiscalCode, DateTime patientBirthDate, string informativeDocumentId, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("InformativeDocumentRetrieval called");

            // Building args to call core method
            logger.Debug("About to call core.InformativeDocumentRetrieval(practitioner, proxy, informativeDocumentId)");
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");

            logger.Debug("Additional info for core (informativeDocumentId=" + informativeDocumentId + ")");

            // Call method
            logger.Info("calling core method");
            InformativeDocument informativeDocument = core.InformativeDocumentRetrieval(practitioner, patientFiscalCode, patientBirthDate, proxyServer_proxyUserName_proxyPassword, informativeDocumentId);
            logger.Info("core method returned InformativeDocument");

            // Build response
            logger.Info("returning InformativeDocument");
            return BuildInformativeDocumentRetrievalResponseData(informativeDocument);
        }

        /// <summary>
        /// legalGuardianFiscalCodes must be non-null, because its Count is read in the debug line
        /// before the core is called.
        /// </summary>
        public ConsentsStatusResponseData ConsentsStatus(string userid, string password, string pinCode, string countyId, string asl, string patientFiscalCode, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("ConsentsStatus called");

            // Building args to call core method
            logger.Debug("About to call core.ConsentsStatus(practitioner, proxy, patientFiscalCode, legalGuardianFiscalCode);");
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");

            logger.Debug("Additional info for core (patientFiscalCode=" + patientFiscalCode + ", legalGuardianFiscalCode Size=" + legalGuardianFiscalCodes.Count + ")");

            // Call method
            logger.Info("calling core method");
            // The returned consents may have null members. BuildConsentsStatusResponseData repairs
            // missing consent objects before mapping.
            PatientConsents patientConsents = core.ConsentsStatus(practitioner, proxyServer_proxyUserName_proxyPassword, patientFiscalCode, patientBirthDate, legalGuardianFiscalCodes);
            logger.Info("core method returned PatientConsents");

            // Build response
            logger.Info("returning PatientConsents");
            return BuildConsentsStatusResponseData(patientConsents);
        }

        /// <summary>
        /// Legacy only. It asks the core for report outcomes between start and finish, which are
        /// required DateTime values here.
        /// </summary>
        public MetadataReportOutcomeResponseData MetadataReportOutcome(string userid, string password, string pinCode, string countyId, string asl, DateTime start, DateTime finish, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Info("MetadataReportOutcome called");

            // Building args to call core method
            logger.Debug("About to call core.MetadataReportOutcome(practitioner, proxy, start, finish)");
            Practitioner practitioner = BuildPratictioner(userid, password, pinCode, countyId, asl, practitionerFiscalCode, practitionerSurname, practitionerName);
            logger.Info("practicioner created");
            Proxy proxyServer_proxyUserName_proxyPassword = BuildProxy(proxyServer, proxyUserName, proxyPassword);
            if (proxyServer_proxyUserName_proxyPassword != null)
            {
                logger.Info("proxy created");
            }
            IFSEINICore core = BuildCore(countyId);
            logger.Info("FSEINICore instance retrieved");

            logger.Debug("Additional info for core (start=" + start + ", finish=" + finish + ")");

            // Call method
            logger.Info("calling core method");
            Outcome outcome = core.MetadataReportOutcome(practitioner, proxyServer_proxyUserName_proxyPassword, start, finish);
            logger.Info("core method returned Outcome");

            // Build response
            logger.Info("returning Outcome");
            return BuildMetadataReportOutcomeResponseData(outcome);
        }

        /// <summary>
        /// Maps the callers' inoculation-site codes to the codes written into SiteCode. Lookup uses
        /// the exact, case-sensitive key, so 'RT' gives 'QDX' while 'rt' throws
        /// KeyNotFoundException.
        /// </summary>
        static public Dictionary<string, string> SitoDiInoculo = new Dictionary<string, string>()
        {
            { "LD","DSX"},
            { "LG","GSX"},
            { "LT","QSX"},
            { "RD","DDX"},
            { "RG","GDX"},
            { "RT","QDX"},
            { "ALTRO","ALT"}
        };

        /// <summary>
        /// Maps administration-route codes to the codes written into RouteCode. 'ID' and 'IM' map
        /// to themselves; 'SQ' becomes 'ST', 'PO' becomes 'OR', 'NASINHL' becomes 'NA' and 'ALTRO'
        /// becomes 'ALT'.
        /// </summary>
        static public Dictionary<string, string> ViaDiSomministrazione = new Dictionary<string, string>()
        {
            { "ID","ID"},
            { "IM","IM" },
            { "SQ","ST"},
            { "PO","OR"},
            { "NASINHL","NA"},
            { "ALTRO","ALT"}
        };
        /// <summary>
        /// Only chooses the path segments of CallFseService's fallback address. FSE is the default
        /// argument.
        /// </summary>
        enum ServiceTypeEnum
        {
            FSE,
            IMMUNIZATION
        }
        /// <summary>
        /// Builds the dispatch request in stages. GetRequest creates the base JSON for the
        /// performer, AddPractitionrOwnerToBaseRequest adds the owner, and
        /// AddImmunizationDispatchParams adds vaccine and dispense details. Each stage deserializes
        /// the previous JSON into a model and serializes it again. The activation flag is not
        /// checked.
        /// </summary>
        public BaseImmunizationResponseData ImmunizationDispatch(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerContract, string performerPractitionerRegionalCode,
                                                                string ownerPractitionerAsl, string ownerPractitionerFiscalCode, string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode,
                                                                string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string nomeCommerciale, bool documentoPrivato, string associazioneVaccinale, double importo,
                                                                string esecuzione, string aicFarmaco, string comuneSomministrazione, string fornitoDaAsl, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione,
                                                                string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            string key = "immunizationDispatch";
            // This is a region-level lookup keyed by county and service name. Its value only
            // becomes an ExtraInfo entry; CallFseService resolves its own endpoint from
            // FSE_SERVER_endpoint_immunizationDispatch.
            string endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_SERVER_endpoint_" + performerPractitionerCountyId + "_" + key, performerPractitionerCountyId);

            if (!string.IsNullOrWhiteSpace(endpoint))
            {
                // Add requires the key to be absent. With an endpoint configured, a second
                // dispatch on the same instance throws ArgumentException here.
                RegionalParams_And_ExtraInfo.Add("forcedEndpoint_" + key, endpoint);
            }

            Dictionary<string, object> serviceParams = null;
            // Called with the performer's county, ASL and identity, so the base Practitioner is
            // the performer. The owner is attached in the next step.
            var requestString = GetRequest<ImmunizationDispatchRequestData>(userid, password, pinCode, performerPractitionerCountyId, performerPractitionerAsl, patientIdentifier, performerPractitionerFiscalCode, performerPractitionerSurname, performerPractitionerName, RegionalParams_And_ExtraInfo, serviceParams);

            //Prendo la request base MilleFse, aggiungo le specifiche vaccino e aggiungo praticioner e owner
            requestString = AddPractitionrOwnerToBaseRequest(requestString, ownerPractitionerFiscalCode, ownerPractitionerSurname, ownerPractitionerName, ownerPractitionerAsl, ownerPractitionerRegionalCode, performerPractitionerCountyId);
            // string.Empty is passed as the association id, so a new dispatch always goes out with
            // an empty AssociationId. The performer's county and ASL are concatenated into
            // StructureCode.
            requestString = AddImmunizationDispatchParams(requestString, string.Empty, nomeCommerciale, documentoPrivato, associazioneVaccinale, importo, performerPractitionerContract, performerPractitionerCountyId, performerPractitionerAsl, performerPractitionerRegionalCode, esecuzione, aicFarmaco, comuneSomministrazione, fornitoDaAsl, gravidanza, luogoSomministrazione, viaSomm, sitoInoculo, condizioneRischioVaccinazione, categoriaRischioVaccinazione, lotto, scadenzaLotto, pregresso_covid, data_tampone_covid);

            // Uses the immunization path segments. The reply body maps to
            // BaseImmunizationResponseData.
            return JsonConvert.DeserializeObject<BaseImmunizationResponseData>(CallFseService(key, requestString, performerPractitionerCountyId, performerPractitionerAsl, LogHelper, ServiceTypeEnum.IMMUNIZATION) ?? String.Empty);
        }

        /// <summary>
        /// Sends no owner and no vaccine fields. The extra data travels only through serviceParams.
        /// </summary>
        public ImmunizationRetrieveResponseData ImmunizationRetrieve(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerRegionalCode,
                                                                string ownerPractitionerAsl, string ownerPractitionerFiscalCode, string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode,
                                                                string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string sTitolareIdentifier, string token)
        {
            string key = "immunizationRetrieve";
            string endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_SERVER_endpoint_" + performerPractitionerCountyId + "_" + key, performerPractitionerCountyId);

            if (!string.IsNullOrWhiteSpace(endpoint))
            {
                RegionalParams_And_ExtraInfo.Add("forcedEndpoint_" + key, endpoint);
            }
            // 'Practitioner.Mpi' is the special key that GetRequest routes to practitioner.Mpi.
            // 'AccessToken' is set by reflection only if the request type has a writable property
            // of that name; otherwise it is skipped.
            Dictionary<string, object> serviceParams = new Dictionary<string, object> { { "Practitioner.Mpi", sTitolareIdentifier }, { "AccessToken", token } };
            var requestString = GetRequest<ImmunizationRetrieveRequestData>(userid, password, pinCode, performerPractitionerCountyId, performerPractitionerAsl, patientIdentifier, performerPractitionerFiscalCode, performerPractitionerSurname, performerPractitionerName, RegionalParams_And_ExtraInfo, serviceParams);

            return JsonConvert.DeserializeObject<ImmunizationRetrieveResponseData>(CallFseService(key, requestString, performerPractitionerCountyId, performerPractitionerAsl, LogHelper, ServiceTypeEnum.IMMUNIZATION) ?? String.Empty);
        }

        /// <summary>
        /// Declared to return BaseResponseData. The BaseImmunizationResponseData deserialized below
        /// is returned through that base type.
        /// </summary>
        public BaseResponseData ImmunizationUpdate(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerRegionalCode,
                                                            string ownerPractitionerAsl, string ownerPractitionerFiscalCode, string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode,
                                                            string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword,string vaccino_IdEsterno, string nomeCommerciale, bool documentoPrivato, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione,
                                                            string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            string key = "immunizationUpdate";
            string endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_SERVER_endpoint_" + performerPractitionerCountyId + "_" + key, performerPractitionerCountyId);

            if (!string.IsNullOrWhiteSpace(endpoint))
            {
                RegionalParams_And_ExtraInfo.Add("forcedEndpoint_" + key, endpoint);
            }
            Dictionary<string, object> serviceParams = null;
            var requestString = GetRequest<ImmunizationUpdateRequestData>(userid, password, pinCode, performerPractitionerCountyId, performerPractitionerAsl, patientIdentifier, performerPractitionerFiscalCode, performerPractitionerSurname, performerPractitionerName, RegionalParams_And_ExtraInfo, serviceParams);

            //Prendo la request base MilleFse, aggiungo le specifiche vaccino e aggiungo praticioner e owner
            requestString = AddPractitionrOwnerToBaseRequest(requestString, ownerPractitionerFiscalCode, ownerPractitionerSurname, ownerPractitionerName, ownerPractitionerAsl, ownerPractitionerRegionalCode, performerPractitionerCountyId);
            // Unlike dispatch, it passes the caller's vaccino_IdEsterno, so the record to update
            // is identified by AssociationId.
            requestString = AddImmunizationUpdateParams(requestString, vaccino_IdEsterno, nomeCommerciale, documentoPrivato, performerPractitionerRegionalCode, gravidanza, luogoSomministrazione, viaSomm, sitoInoculo, condizioneRischioVaccinazione, categoriaRischioVaccinazione, lotto, scadenzaLotto, pregresso_covid, data_tampone_covid);

            return JsonConvert.DeserializeObject<BaseImmunizationResponseData>(CallFseService(key, requestString, performerPractitionerCountyId, performerPractitionerAsl, LogHelper, ServiceTypeEnum.IMMUNIZATION) ?? String.Empty);

        }
        /// <summary>
        /// Needs only the association id and the performer's regional code beyond the base request.
        /// </summary>
        public BaseResponseData ImmunizationDelete(string userid, string password, string pinCode, string CountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerRegionalCode,
                                                            string ownerPractitionerAsl, string ownerPractitionerFiscalCode, string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode,
                                                            string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string vaccino_IdEsterno)
        {
            string key = "immunizationDelete";
            string endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_SERVER_endpoint_" + CountyId + "_" + key, CountyId);

            if (!string.IsNullOrWhiteSpace(endpoint))
            {
                RegionalParams_And_ExtraInfo.Add("forcedEndpoint_" + key, endpoint);
            }

            Dictionary<string, object> serviceParams = null;
            var requestString = GetRequest<ImmunizationDeleteRequestData>(userid, password, pinCode, CountyId, performerPractitionerAsl, patientIdentifier, performerPractitionerFiscalCode, performerPractitionerSurname, performerPractitionerName, RegionalParams_And_ExtraInfo, serviceParams);

            //Prendo la request base MilleFse, aggiungo le specifiche vaccino e aggiungo praticioner e owner
            if (!string.IsNullOrEmpty(performerPractitionerFiscalCode))
            {
                // Runs only when performerPractitionerFiscalCode is non-empty. Otherwise the
                // delete request carries no Owner.
                requestString = AddPractitionrOwnerToBaseRequest(requestString, ownerPractitionerFiscalCode, ownerPractitionerSurname, ownerPractitionerName, ownerPractitionerAsl, ownerPractitionerRegionalCode, CountyId);
            }
            // Must follow the owner step. That step round-trips through BaseRequestData and would
            // drop fields set before it.
            requestString = AddImmunizationDeleteParams(requestString, vaccino_IdEsterno, performerPractitionerRegionalCode);

            return JsonConvert.DeserializeObject<BaseImmunizationResponseData>(CallFseService(key, requestString, CountyId, performerPractitionerAsl, LogHelper, ServiceTypeEnum.IMMUNIZATION) ?? String.Empty);
        }

        /// <summary>
        /// Round-trips through BaseRequestData, so only members that BaseRequestData declares
        /// survive. It must run straight after GetRequest and before the subtype-specific helpers.
        /// The owner's county is the performer's county passed in as countyId.
        /// </summary>
        private string AddPractitionrOwnerToBaseRequest(string request, string ownerFiscalCode, string ownerSurname, string ownerName, string ownerAsl, string ownerPractitionerRegionalCode, string countyId)
        {
            var baseRequest = JsonConvert.DeserializeObject<BaseRequestData>(request);
            baseRequest.Owner = new RemoteServicesCommons.Models.Practitioner { CountyCode = countyId, ASLCode = ownerAsl, FiscalCode = ownerFiscalCode, Surname = ownerSurname, Name = ownerName };
            baseRequest.Owner.PractitionerRegionalCode = ownerPractitionerRegionalCode;

            return JsonConvert.SerializeObject(baseRequest);
        }
        /// <summary>
        /// Applies the update fields first, then reads that JSON back as
        /// ImmunizationDispatchRequestData. The update fields carry over where the two types share
        /// property names, and the dispense, payment and structure fields are then added.
        /// </summary>
        private string AddImmunizationDispatchParams(string request, string vaccino_IdEsterno, string nomeCommerciale, bool documentoPrivato, string associazioneVaccinale, double importo, string performerPractitionerContratto,
                                                    string performerPractitionerCodiceRegione, string performerPractitionerCodiceAsl, string performerPractitionerRegionalCode, string esecuzione, string aicFarmaco, string comuneSomministrazione, string fornitoDaAsl,
                                                    string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            // esecuzione must be a four-digit year, month and day separated by slashes. Any other
            // format, or null, leaves dataEsecuzione as DateTime.MinValue, and that value is sent
            // as DispenseDate.
            DateTime.TryParseExact(esecuzione, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime dataEsecuzione);

            request = AddImmunizationUpdateParams(request, vaccino_IdEsterno, nomeCommerciale, documentoPrivato, performerPractitionerRegionalCode, gravidanza, luogoSomministrazione, viaSomm, sitoInoculo, condizioneRischioVaccinazione, categoriaRischioVaccinazione, lotto, scadenzaLotto, pregresso_covid, data_tampone_covid);
            var dispatchRequest = JsonConvert.DeserializeObject<ImmunizationDispatchRequestData>(request);
            // Set again after the round trip into the dispatch type, with the same regional code
            // the update step wrote.
            dispatchRequest.Practitioner.PractitionerRegionalCode = performerPractitionerRegionalCode;

            dispatchRequest.DispenseDate = dataEsecuzione;
            dispatchRequest.AsscociationCode = associazioneVaccinale;
            dispatchRequest.AicCode = aicFarmaco;
            dispatchRequest.DispenseCityCode = comuneSomministrazione;
            dispatchRequest.Amount = importo;

            //26006318 - il valore altro da solo errore e devo mettere "2" (all'invio della dispensazione tramite VOC)
            dispatchRequest.PaymentType = fornitoDaAsl == "1" ? PaymentTypeEnum.NoPayment : PaymentTypeEnum.Other;

            // Exact, case-sensitive match. 'PLS' and 'MSP' map to their roles, and any other
            // contract text, including null, gives Role.Other.
            switch (performerPractitionerContratto)
            {
                case "PLS":
                    dispatchRequest.DispenserType = Role.PLS;
                    break;
                case "MSP":
                    dispatchRequest.DispenserType = Role.MSP;
                    break;
                default:
                    dispatchRequest.DispenserType = Role.Other;
                    break;
            }
            // Plain concatenation: region code '090' and ASL '201' give '090201'. A null part
            // counts as empty.
            dispatchRequest.StructureCode = performerPractitionerCodiceRegione + performerPractitionerCodiceAsl;

            return JsonConvert.SerializeObject(dispatchRequest);
        }

        /// <summary>
        /// Adds vaccine details to an update request. Three details are translated: the two date
        /// strings are parsed, and the route and site codes are mapped through the static tables.
        /// The pregnancy and prior-infection codes are turned into a flag and an enum.
        /// </summary>
        private string AddImmunizationUpdateParams(string request, string vaccino_IdEsterno,
                                                    string nomeCommerciale, bool documentoPrivato, string performerPractitionerRegionalCode, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione,
                                                        string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            // The lot expiry uses slashes, while the swab date below uses dashes. A string in the
            // wrong format leaves DateTime.MinValue.
            System.DateTime.TryParseExact(scadenzaLotto, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime dataScadenzaLotto);
            System.DateTime.TryParseExact(data_tampone_covid, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime dataTamponeCovid);

            // The incoming JSON may be a base request or an owner-extended one. Fields absent from
            // it keep their defaults.
            var updateRequest = JsonConvert.DeserializeObject<ImmunizationUpdateRequestData>(request);
            updateRequest.Practitioner.PractitionerRegionalCode = performerPractitionerRegionalCode;

            updateRequest.AssociationId = vaccino_IdEsterno;
            // Pregnancy is written only for a non-empty code: '1' or '2' gives true, any other
            // text false. An empty code leaves the deserialized value.
            if (!string.IsNullOrEmpty(gravidanza))
            {
                updateRequest.IsPregnant = gravidanza == "1" || gravidanza == "2";
            }

            //2 o 3 è a domicilio
            updateRequest.IsDomicile = luogoSomministrazione == "2" || luogoSomministrazione == "3";

            // The indexers throw KeyNotFoundException for a code missing from the tables and
            // ArgumentNullException for null. viaSomm and sitoInoculo must therefore be one of the
            // listed keys, such as 'ALTRO'.
            updateRequest.RouteCode = ViaDiSomministrazione[viaSomm];
            updateRequest.SiteCode = SitoDiInoculo[sitoInoculo];
            updateRequest.HealthConditionCode = condizioneRischioVaccinazione;
            updateRequest.RiskConditionCode = categoriaRischioVaccinazione;
            updateRequest.LotCode = lotto;
            updateRequest.LotExpireDate = dataScadenzaLotto;
            updateRequest.CommercialNameCode = nomeCommerciale;
            // '0' means no infection and '1' a confirmed infection. Any other value, including
            // null or empty, gives NoInformation.
            switch (pregresso_covid)
            {
                case "0":
                    updateRequest.PreviousCovidInfectionCategory = PreviousCovidInfectionCategoryEnum.NoInfection;
                    break;
                case "1":
                    updateRequest.PreviousCovidInfectionCategory = PreviousCovidInfectionCategoryEnum.ConfirmedInfection;
                    break;
                default:
                    updateRequest.PreviousCovidInfectionCategory = PreviousCovidInfectionCategoryEnum.NoInformation;
                    break;
            }
            // The swab date is copied only for a confirmed infection. Otherwise FirstCovidSwabDate
            // keeps whatever value the deserialized JSON had.
            if (updateRequest.PreviousCovidInfectionCategory == PreviousCovidInfectionCategoryEnum.ConfirmedInfection)
            {
                updateRequest.FirstCovidSwabDate = dataTamponeCovid;
            }
            updateRequest.IsPrivateDocument = documentoPrivato;

            return JsonConvert.SerializeObject(updateRequest);
        }

        /// <summary>
        /// Sets only the performer's regional code and the association id on the deserialized
        /// delete request.
        /// </summary>
        private string AddImmunizationDeleteParams(string request, string vaccino_IdEsterno, string performerPractitionerRegionalCode)
        {
            var deleteRequest = JsonConvert.DeserializeObject<ImmunizationDeleteRequestData>(request);
            deleteRequest.Practitioner.PractitionerRegionalCode = performerPractitionerRegionalCode;
            deleteRequest.AssociationId = vaccino_IdEsterno;

            return JsonConvert.SerializeObject(deleteRequest);
        }
        /// <summary>
        /// Build Patient domain model from wcf model
        /// </summary>
        /// <param name="patient"></param>
        /// <returns></returns>
        private Patient BuildPatient(RemoteServicesCommons.Models.Patient patient)
        {
            // Addresses must be non-null. Only the first address's DisplayName is kept, and an
            // empty list gives an empty string.
            logger.Debug("Building Patient (id=" + patient.FiscalCode + ", name=" + patient.Name + ", surname=" + patient.Surname + ", mpi=" + patient.Mpi + ", birth city=" + patient.BirthCity + ")");
            return new Patient()
            {
                Name = patient.Name,
                FiscalCode = patient.FiscalCode,
                Surname = patient.Surname,
                Mpi = patient.Mpi,
                BirthCity = patient.BirthCity,
                BirthDate = patient.BirthDate,
                Address = patient.Addresses.Count > 0 ? patient.Addresses[0].DisplayName : string.Empty,
                Gender = patient.Gender
            };
        }

        /// <summary>
        /// Build Pratictioner domain model from wcf model
        /// </summary>
        /// <param name="practitioner"></param>
        /// <returns></returns>
        private Practitioner BuildPratictioner(RemoteServicesCommons.Models.Practitioner practitioner)
        {
            // Credentials and Addresses must be non-null. BirthDate becomes text through
            // ToShortDateString, so its format follows the current culture, and a missing date
            // stays null.
            logger.Debug("Building Practitioner (id=" + practitioner.Credentials.Username + ", password=***, pinCode=***, countyId=" + practitioner.CountyCode + ", asl=" + practitioner.ASLCode + ")");
            return new Practitioner()
            {
                Id = practitioner.Credentials.Username,
                Password = practitioner.Credentials.Password,
                PinCode = practitioner.Credentials.Pincode,
                CountyId = practitioner.CountyCode,
                Asl = practitioner.ASLCode,
                Address = practitioner.Addresses.Count > 0 ? practitioner.Addresses[0].DisplayName : string.Empty,
                BirthCity = practitioner.BirthCity,
                BirthDate = practitioner.BirthDate.HasValue ? practitioner.BirthDate.Value.ToShortDateString() : null,
                FiscalCode = practitioner.FiscalCode,
                Gender = practitioner.Gender,
                Name = practitioner.Name,
                Surname = practitioner.Surname,
                RegionalCode = practitioner.PractitionerRegionalCode
            };
        }

        /// <summary>
        /// Fills only identity and credential fields. Address, birth data, gender and regional code
        /// stay unset on the domain practitioner.
        /// </summary>
        private Practitioner BuildPratictioner(string id, string password, string pinCode, string countyId, string asl, string practitionerFiscalCode, string practitionerSurname, string practitionerName)
        {
            logger.Debug("Building Practitioner (id=" + id + ", password=***, pinCode=***, countyId=" + countyId + ", asl=" + asl + ")");
            return new Practitioner()
            {
                Id = id,
                Password = password,
                PinCode = pinCode,
                CountyId = countyId,
                Asl = asl,
                Surname = practitionerSurname,
                Name = practitionerName,
                FiscalCode = practitionerFiscalCode
            };
        }

        /// <summary>
        /// Build Proxy object if requred args are not empty
        /// </summary>
        /// <param name="proxyServer"></param>
        /// <param name="proxyUserName"></param>
        /// <param name="proxyPassword"></param>
        /// <returns></returns>
        private Proxy BuildProxy(string proxyServer, string proxyUserName, string proxyPassword)
        {
            logger.Debug("Building Proxy (proxyServer=" + proxyServer + ", proxyUserName=" + proxyUserName + ", proxyPassword=***)");
            // The proxy exists only when a server is given. A user name or password without a
            // server yields null, and the core then receives no proxy.
            if (!string.IsNullOrEmpty(proxyServer))
            {
                return new Proxy()
                {
                    Server = proxyServer,
                    UserName = proxyUserName,
                    Password = proxyPassword
                };
            }

            return null;
        }

        /// <summary>
        /// Get FSEINICore instance for selected county
        /// </summary>
        /// <param name="countyId"></param>
        /// <returns></returns>
        private IFSEINICore BuildCore(string countyId)
        {
            logger.Debug("Building Core (countyId=" + countyId + ")");
            // The factory chooses the core from countyId and receives the shared dictionary, so it
            // sees the settings stored by the public method beforehand.
            IFSEINICore core = CoreFactory.GetCoreInstance(countyId, this.RegionalParams_And_ExtraInfo);
            // GetType is called on the result, so a null core from the factory throws
            // NullReferenceException here.
            logger.Debug("CoreFactory returned " + core.GetType());
            return core;
        }

        /// <summary>
        /// Build PatientConsents domain model
        /// </summary>
        /// <param name="patientFiscalCode"></param>
        /// <param name="patientBirthDate"></param>
        /// <param name="legalGuardianFiscalCodes"></param>
        /// <param name="feedingConsent"></param>
        /// <param name="readingConsent"></param>
        /// <param name="historicalConsent"></param>
        /// <returns></returns>
        private PatientConsents BuildPatientConsents(string patientFiscalCode, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes, bool feedingConsent, bool readingConsent, bool historicalConsent)
        {
            // legalGuardianFiscalCodes must be non-null, because its Count is read for this debug
            // line.
            logger.Debug("Building PatientConsents (patientFiscalCode=" + patientFiscalCode + ", legalGuardianFiscalCodes size=" + legalGuardianFiscalCodes.Count + ", feedingConsent=" + feedingConsent + ", readingConsent=" + readingConsent + ", historicalConsent=" + historicalConsent + ")");
            PatientConsents patientConsents = new PatientConsents();
            // Must run before the writes below. Those writes dereference FeedingConsent,
            // ReadingConsent and HistoricalConsent.
            patientConsents.InitConsents();
            patientConsents.FeedingConsent.Value = feedingConsent;
            patientConsents.ReadingConsent.Value = readingConsent;
            patientConsents.HistoricalConsent.Value = historicalConsent;
            patientConsents.PatientFiscalCode = patientFiscalCode;
            patientConsents.PatientBirthDate = patientBirthDate;
            patientConsents.LegalGuardianFiscalCodes = legalGuardianFiscalCodes;
            // Each date reads DateTime.Now separately, so the three stamps can differ by a few
            // ticks.
            patientConsents.FeedingConsent.Date = DateTime.Now;
            patientConsents.ReadingConsent.Date = DateTime.Now;
            patientConsents.HistoricalConsent.Date = DateTime.Now;
            return patientConsents;
        }

        /// <summary>
        /// Fill properties of all response models
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        /// <param name="outcome"></param>
        /// <returns></returns>
        private T FillBaseResponse<T>(T response, Outcome outcome) where T : BaseResponseData
        {
            // Copies the four outcome fields onto any response type. Every domain result passed
            // here (Document, DocumentsInfoList, PatientConsents, FseStatus, InformativeDocument)
            // is used as an Outcome. A null outcome throws on this log line.
            logger.Debug("Filling BaseResponseData (Code=" + outcome.Code + ", Message=" + outcome.Message + ", Warning=" + outcome.Warning + ", Error=" + outcome.Error + ")");
            response.Code = outcome.Code;
            response.Message = outcome.Message;
            response.Warning = outcome.Warning;
            response.Error = outcome.Error;
            return response;
        }

        /// <summary>
        /// Build ConsentsReportResponseData
        /// </summary>
        /// <param name="outcome"></param>
        /// <returns></returns>
        private ConsentsReportResponseData BuildConsentsReportResponseData(Outcome outcome)
        {
            // The report has no payload beyond the outcome, so the response carries only Code,
            // Message, Warning and Error.
            return FillBaseResponse(new ConsentsReportResponseData(), outcome);
        }

        /// <summary>
        /// Build InformativeDocumentRetrievalResponseData
        /// </summary>
        /// <param name="informativeDocument"></param>
        /// <returns></returns>
        private InformativeDocumentRetrievalResponseData BuildInformativeDocumentRetrievalResponseData(InformativeDocument informativeDocument)
        {
            // The try guards only the debug message. A null Document or Module is logged as an
            // error, and the response is still built with those null values.
            try
            {
                logger.Debug("Building InformativeDocumentRetrievalResponseData (Id=" + informativeDocument.Id + ", Document size=" + informativeDocument.Document.Length + ", DocumentMimeType=" + informativeDocument.ModuleMimeType + ", Module size=" + informativeDocument.Module.Length + ")");
            }
            catch (NullReferenceException)
            {
                logger.Error("Null reference in InformativeDocument");
            }
            return FillBaseResponse(new InformativeDocumentRetrievalResponseData()
            {
                Id = informativeDocument.Id,
                Document = informativeDocument.Document,
                DocumentMimeType = informativeDocument.DocumentMimeType,
                ModuleMimeType = informativeDocument.ModuleMimeType,
                Module = informativeDocument.Module
            }, informativeDocument);
        }

        /// <summary>
        /// Build MetadataReportResponseData
        /// </summary>
        /// <param name="outcome"></param>
        /// <returns></returns>
        private MetadataReportResponseData BuildMetadataReportResponseData(Outcome outcome)
        {
            // Carries only the outcome fields. MetadataReport's HTTP path deserializes its own
            // response instead of using this.
            return FillBaseResponse(new MetadataReportResponseData(), outcome);
        }

        /// <summary>
        /// Build MetadataReportOutcomeResponseData
        /// </summary>
        /// <param name="outcome"></param>
        /// <returns></returns>
        private MetadataReportOutcomeResponseData BuildMetadataReportOutcomeResponseData(Outcome outcome)
        {
            // Maps the outcome returned by the core's MetadataReportOutcome onto the response. No
            // other fields are added.
            return FillBaseResponse(new MetadataReportOutcomeResponseData(), outcome);
        }

        /// <summary>
        /// Build DocumentRetrievalResponseData
        /// </summary>
        /// <param name="document"></param>
        /// <param name="documentId"></param>
        /// <param name="repositoryId"></param>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        private DocumentRetrievalResponseData BuildDocumentRetrievalResponseData(Document document, string documentId, string repositoryId, string organizationId)
        {
            // As in the informative-document builder, the catch guards only the size log. Null
            // content is passed through to the response.
            try
            {
                logger.Debug("Building DocumentRetrievalResponseData (Content size=" + document.Content.Length + ")");
            }
            catch (NullReferenceException)
            {
                logger.Error("Null reference in Document");
            }
            // The identifiers come from the caller's arguments. Content, MIME types, attachment
            // and Cda come from the retrieved document.
            return FillBaseResponse(new DocumentRetrievalResponseData()
            {
                Content = document.Content,
                MimeType = document.MimeType,
                Attachment = document.Attachment,
                AttachmentMimeType = document.AttachmentMimeType,
                Cda = document.Cda,
                OrganizationId = organizationId,
                DocumentId = documentId,
                RepositoryId = repositoryId
            }, document);
        }

        /// <summary>
        /// XmlRoot fixes the element name and an empty namespace when XmlSerializer writes this
        /// type. The derived class holds the extended list alongside the inherited DocumentsInfo.
        /// </summary>
        [XmlRoot("DocumentsSearchResponseDataFull", Namespace = "")]
        public class DocumentsSearchResponseDataFull : DocumentsSearchResponseData
        {
            /// <summary>
            /// Parallel to the inherited DocumentsInfo: item n of each list comes from the same
            /// source document.
            /// </summary>
            public List<DocumentInfoFull> DocumentsInfoFull { get; set; }

            public DocumentsSearchResponseDataFull()
            {
                // Starts empty so a new instance never exposes a null list.
                DocumentsInfoFull = new List<DocumentInfoFull>();
            }

            /// <summary>
            /// Extends the base document info with two strings copied from the domain entity's
            /// Visibility and VersionInfo.
            /// </summary>
            public class DocumentInfoFull : RemoteServicesCommons.Models.FSEINI.DocumentInfo
            {
                public string Visibility { get; set; }
                public string VersionInfo { get; set; }
            }
        }

        /// <summary>
        /// Builds the Full list in one pass, then calls BuildDocumentsSearchResponseData for the
        /// base list. The source is therefore read twice, and each item is logged twice.
        /// </summary>
        private DocumentsSearchResponseDataFull BuildDocumentsSearchResponseDataFull(DocumentsInfoList documentsInfoList)
        {
            try
            {
                logger.Debug("Building DocumentsSearchResponseData with " + documentsInfoList.DocumentsInfo.Count + " DocumentInfo");
            }
            catch (NullReferenceException)
            {
                logger.Error("Null reference in DocumentsInfoList");
            }
            // Used only to number the debug lines, starting at 1.
            var i = 1;

            var returnList = new List<DocumentsSearchResponseDataFull.DocumentInfoFull>();

            foreach (FSEINI.Entities.DocumentInfo documentInfoOrig in documentsInfoList.DocumentsInfo)
            {
                logger.Debug("Adding DocumentInfo " + i + " (AuthorFiscalCode=" + documentInfoOrig.AuthorFiscalCode + ", ServiceStartingDate=" + documentInfoOrig.ServiceStartingDate + ", ValidationDate=" + documentInfoOrig.ValidationDate + ", DocumentIdentifier=" + documentInfoOrig.DocumentIdentifier
                                + ", OrganizationIndentifier=" + documentInfoOrig.OrganizationIndentifier + ", RepositoryIdentifier=" + documentInfoOrig.RepositoryIdentifier + ", UniqueDocumentIdentifier=" + documentInfoOrig.UniqueDocumentIdentifier + ", AuthorInstitution=" + documentInfoOrig.AuthorInstitution
                                + ", HighDocumentType=" + documentInfoOrig.HighDocumentType + ", LowDocumentType=" + documentInfoOrig.LowDocumentType + ", MiddleDocumentType=" + documentInfoOrig.MiddleDocumentType + ", DocumentProducerStructureType=" + documentInfoOrig.DocumentProducerStructureType
                                + ", PracticeSetting=" + documentInfoOrig.PracticeSetting + ", Size=" + documentInfoOrig.Size + ", AuthorTelcom=" + documentInfoOrig.AuthorTelcom + ", Visibility=" + documentInfoOrig.Visibility + ", VersionInfo=" + documentInfoOrig.VersionInfo + ", MimeType=" + documentInfoOrig.MimeType + ")");
                // The domain property OrganizationIndentifier feeds OrganizationIdentifier. Author
                // and institution are decoded from their encoded strings by BuildAuthor.
                var item = new DocumentsSearchResponseDataFull.DocumentInfoFull()
                {
                    Author = BuildAuthor(documentInfoOrig),
                    ServiceStartingDate = documentInfoOrig.ServiceStartingDate,
                    ValidationDate = documentInfoOrig.ValidationDate,
                    DocumentIdentifier = documentInfoOrig.DocumentIdentifier,
                    OrganizationIdentifier = documentInfoOrig.OrganizationIndentifier,
                    RepositoryIdentifier = documentInfoOrig.RepositoryIdentifier,
                    UniqueDocumentIdentifier = documentInfoOrig.UniqueDocumentIdentifier,
                    HighDocumentType = documentInfoOrig.HighDocumentType,
                    LowDocumentType = documentInfoOrig.LowDocumentType,
                    MiddleDocumentType = documentInfoOrig.MiddleDocumentType,
                    DocumentProducerStructureType = documentInfoOrig.DocumentProducerStructureType,
                    MimeType = documentInfoOrig.MimeType,
                    Size = documentInfoOrig.Size,
                    PracticeSetting = documentInfoOrig.PracticeSetting,
                    Visibility = documentInfoOrig.Visibility,
                    VersionInfo = documentInfoOrig.VersionInfo
                };

                i++;             

                returnList.Add(item);
            }

            // FillBaseResponse takes its outcome fields from documentsInfoList itself. The base
            // builder's own outcome copy is discarded; only its list is kept.
            return FillBaseResponse(new DocumentsSearchResponseDataFull() { DocumentsInfoFull = returnList, DocumentsInfo = BuildDocumentsSearchResponseData(documentsInfoList).DocumentsInfo }, documentsInfoList);
        }

        /// <summary>
        /// Build DocumentsSearchResponseData
        /// </summary>
        /// <param name="documentsInfoList"></param>
        /// <returns></returns>
        private DocumentsSearchResponseData BuildDocumentsSearchResponseData(DocumentsInfoList documentsInfoList)
        {
            // The catch covers only the count log. A null list is logged, but the foreach below
            // still reads DocumentsInfo.
            try
            {
                logger.Debug("Building DocumentsSearchResponseData with " + documentsInfoList.DocumentsInfo.Count + " DocumentInfo");
            }
            catch (NullReferenceException)
            {
                logger.Error("Null reference in DocumentsInfoList");
            }
            var i = 1;

            var returnList = new List<RemoteServicesCommons.Models.FSEINI.DocumentInfo>();

            foreach (FSEINI.Entities.DocumentInfo documentInfoOrig in documentsInfoList.DocumentsInfo)
            {
                logger.Debug("Adding DocumentInfo " + i + " (AuthorFiscalCode=" + documentInfoOrig.AuthorFiscalCode + ", ServiceStartingDate=" + documentInfoOrig.ServiceStartingDate + ", ValidationDate=" + documentInfoOrig.ValidationDate + ", DocumentIdentifier=" + documentInfoOrig.DocumentIdentifier
                                + ", OrganizationIndentifier=" + documentInfoOrig.OrganizationIndentifier + ", RepositoryIdentifier=" + documentInfoOrig.RepositoryIdentifier + ", UniqueDocumentIdentifier=" + documentInfoOrig.UniqueDocumentIdentifier + ", AuthorInstitution=" + documentInfoOrig.AuthorInstitution
                                + ", HighDocumentType=" + documentInfoOrig.HighDocumentType + ", LowDocumentType=" + documentInfoOrig.LowDocumentType + ", MiddleDocumentType=" + documentInfoOrig.MiddleDocumentType + ", DocumentProducerStructureType=" + documentInfoOrig.DocumentProducerStructureType
                                + ", PracticeSetting=" + documentInfoOrig.PracticeSetting + ", Size=" + documentInfoOrig.Size + ", AuthorTelcom=" + documentInfoOrig.AuthorTelcom + ", MimeType=" + documentInfoOrig.MimeType + ")");
                // Same mapping as the Full builder except for Visibility and VersionInfo, which
                // the base type lacks.
                var item = new RemoteServicesCommons.Models.FSEINI.DocumentInfo()
                {
                    Author = BuildAuthor(documentInfoOrig),
                    ServiceStartingDate = documentInfoOrig.ServiceStartingDate,
                    ValidationDate = documentInfoOrig.ValidationDate,
                    DocumentIdentifier = documentInfoOrig.DocumentIdentifier,
                    OrganizationIdentifier = documentInfoOrig.OrganizationIndentifier,
                    RepositoryIdentifier = documentInfoOrig.RepositoryIdentifier,
                    UniqueDocumentIdentifier = documentInfoOrig.UniqueDocumentIdentifier,
                    HighDocumentType = documentInfoOrig.HighDocumentType,
                    LowDocumentType = documentInfoOrig.LowDocumentType,
                    MiddleDocumentType = documentInfoOrig.MiddleDocumentType,
                    DocumentProducerStructureType = documentInfoOrig.DocumentProducerStructureType,
                    MimeType = documentInfoOrig.MimeType,
                    Size = documentInfoOrig.Size,
                    PracticeSetting = documentInfoOrig.PracticeSetting
                };

                i++;

                returnList.Add(item);
            }

            // An empty source list gives an empty DocumentsInfo with the outcome fields still set.
            return FillBaseResponse(new DocumentsSearchResponseData() { DocumentsInfo = returnList }, documentsInfoList);
        }

        /// <summary>
        /// Build ConsentsStatusResponseData
        /// </summary>
        /// <param name="patientConsents"></param>
        /// <returns></returns>
        private ConsentsStatusResponseData BuildConsentsStatusResponseData(PatientConsents patientConsents)
        {
            // A NullReferenceException anywhere in this log line triggers the repair in the catch.
            // A null LegalGuardianFiscalCodes also lands there, and the ?? checks then leave any
            // existing consent objects unchanged.
            try
            {
                logger.Debug("Building ConsentsStatusResponseData (PatientFiscalCode=" + patientConsents.PatientFiscalCode + ", LegalGuardianFiscalCodes size=" + patientConsents.LegalGuardianFiscalCodes.Count + ", InformativeDocumentId=" + patientConsents.InformativeDocumentId + ", LatestInformativeDocumentId=" + patientConsents.LatestInformativeDocumentId + ", FeedingConsent=" + patientConsents.FeedingConsent.Value + ", ReadingConsent=" + patientConsents.ReadingConsent.Value + ", HistoricalConsent=" + patientConsents.HistoricalConsent.Value + ", FeedingConsentDate=" + patientConsents.FeedingConsent.Date + ", ReadingConsentDate=" + patientConsents.ReadingConsent.Date + ", HistoricalConsentDate=" + patientConsents.HistoricalConsent.Date + ")");
            }
            catch (NullReferenceException)
            {
                // Each missing consent is replaced by a new Consent of its type, so the
                // initializer below can read Value and Date without throwing.
                logger.Error("Null reference in PatientConsents");
                //Manage empty consents
                patientConsents.FeedingConsent = patientConsents.FeedingConsent ?? new Consent(ConsentTypeEnum.Feeding);
                patientConsents.ReadingConsent = patientConsents.ReadingConsent ?? new Consent(ConsentTypeEnum.Reading);
                patientConsents.HistoricalConsent = patientConsents.HistoricalConsent ?? new Consent(ConsentTypeEnum.Historical);
            }
            return FillBaseResponse(new ConsentsStatusResponseData()
            {
                PatientFiscalCode = patientConsents.PatientFiscalCode,
                LegalGuardianFiscalCodes = patientConsents.LegalGuardianFiscalCodes,
                InformativeDocumentId = patientConsents.InformativeDocumentId,
                LatestInformativeDocumentId = patientConsents.LatestInformativeDocumentId,
                Consents = new RemoteServicesCommons.Models.FSEINI.Consents()
                {
                    FeedingConsent = patientConsents.FeedingConsent.Value,
                    ReadingConsent = patientConsents.ReadingConsent.Value,
                    HistoricalConsent = patientConsents.HistoricalConsent.Value,
                    FeedingConsentDate = patientConsents.FeedingConsent.Date,
                    ReadingConsentDate = patientConsents.ReadingConsent.Date,
                    HistoricalConsentDate = patientConsents.HistoricalConsent.Date
                }
            }, patientConsents);
        }

        /// <summary>
        /// Build FseStatusResponseData
        /// </summary>
        /// <param name="fseStatus"></param>
        /// <returns></returns>
        private FseStatusResponseData BuildFseStatusResponseData(FseStatus fseStatus)
        {
            logger.Debug("Building FseStatusResponseData");
            // fseStatus must be non-null. Only the read consent and the two PSS identifiers are
            // copied beyond the outcome.
            return FillBaseResponse(new FseStatusResponseData()
            {
                ReadConsent = fseStatus.ReadConsent,
                DocumentIDPSS = fseStatus.DocumentIDPSS,
                RepositoryIDPSS = fseStatus.RepositoryIDPSS
            }, fseStatus);
        }

        /// <summary>
        /// Build Author from DocumentInfo
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        private Author BuildAuthor(FSEINI.Entities.DocumentInfo documentInfo)
        {
            // Returns an empty Author when AuthorFiscalCode is null. In that case role, telecom,
            // speciality and institution are also left unset, even if the source has them.
            var author = new Author();

            if (documentInfo.AuthorFiscalCode != null)
            {
                // Decodes the encoded person string, an HL7 XCN composite, into identifier and
                // name parts.
                XCNDecoder decoder = new XCNDecoder(new XCNBasicInfoDecoder());
                XCNData xcnData = decoder.Decode(documentInfo.AuthorFiscalCode);
                author.FiscalCode = xcnData.PersonIdentifier;
                author.Name = xcnData.GivenName;
                // OtherName is appended with no separator: given name 'A' and other name 'B' give
                // 'AB'.
                if (!string.IsNullOrEmpty(xcnData.OtherName))
                {
                    author.Name += xcnData.OtherName;
                }
                author.Surname = xcnData.FamilyName;
                author.Telcom = documentInfo.AuthorTelcom;
                author.Role = documentInfo.AuthorRole;
                author.Speciality = documentInfo.AuthorSpeciality;
                // The institution is built only inside this branch, so it depends on the author
                // string being present.
                author.Institution = BuildInstitution(documentInfo);
            }

            return author;
        }

        /// <summary>
        /// Build Institution from DocumentInfo
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        private Institution BuildInstitution(FSEINI.Entities.DocumentInfo documentInfo)
        {
            // Returns an empty Institution when AuthorInstitution is null. Otherwise the XON
            // composite supplies the identifier and the name.
            var institution = new Institution();

            if (documentInfo.AuthorInstitution != null)
            {
                XONDecoder decoder = new XONDecoder();
                XONData xonData = decoder.Decode(documentInfo.AuthorInstitution);
                institution.Identifier = xonData.OrganizationIdentifier;
                institution.Name = xonData.OrganizationName;
            }

            return institution;
        }
    }
}
