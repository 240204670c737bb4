/*
 * Connects the desktop program to a FHIR server. It reads, searches and updates resources, and
 * posts transaction bundles, through per-call Hl7.Fhir FhirClient instances. It also registers
 * subscriptions, pulls notified CarePlans over an R4 or STU3 path, builds and posts a
 * questionnaire bundle, and writes an HTML page carrying a token for the browser. Every FHIR
 * client call reads its base URL from the Millewin properties region, falls back to a PcsResource
 * constant, and hooks the same two handlers, which add the bearer header and log traffic. The
 * static _context and _token fields carry the current transaction label and token from each call
 * to those handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Catalog;
using DAO.Millewin;
using FhirIntegration;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using log4net;
using log4net.Core;
using Millewin.Contract;
using Newtonsoft.Json;
using PCS.Interfaces;
using RestSharp;
using RestSharp.Authenticators;
using Utility;

namespace PCS
{
    /// <summary>
    /// Implements IFhirGateway. Both credential objects are built from the same username and
    /// password given to the constructor.
    /// </summary>
    public class PcsDedalusProxy : IFhirGateway
    {
        /// <summary>
        /// Transaction label read by Client_OnBeforeRequest and Client_OnAfterResponse when they
        /// log. Read, Search, Update and SendBundle each set it before their request. Being static,
        /// it is shared by every instance, so the last call to set it decides the label.
        /// </summary>
        private static string _context;

        /// <summary>
        /// Supplies the bearer token through Get() for both raw HttpWebRequest calls and FHIR
        /// client calls. It also drives the credential-and-enrich flow in openURLFHIRR4.
        /// </summary>
        private readonly Security.TokenJwt _jwtToken;
        /// <summary>
        /// Built from username, password and codiceFiscaleMedico. Its nnItikSV5w result is the
        /// value OpenBrowserContext places into the HTML page.
        /// </summary>
        private readonly Authentication.grCcokiz67pmsRIofxt _ActiveDirectoryAndAuthToken;
        /// <summary>
        /// Token that Client_OnBeforeRequest writes into the Authorization header. Each FHIR call
        /// refreshes it from _jwtToken.Get() before sending, so an enriched token stored by
        /// openURLFHIRR4 lasts only until the next such call.
        /// </summary>
        private static string _token;
        private readonly string _codiceFiscaleMedico;
        private readonly ILog _logger;

        #region Constructors
        /// <summary>
        /// If either credential object throws during construction, the exception is only logged and
        /// the instance is still created. Fields assigned after the failing line stay null.
        /// </summary>
        public PcsDedalusProxy(string username, string password, string codiceFiscaleMedico, ILog logger)
        {
            // Assigned before the try so that the catch block can log through Logger.
            _logger = logger;
            try
            {
                _jwtToken = new Security.TokenJwt(username, password);
                this._ActiveDirectoryAndAuthToken = new Authentication.grCcokiz67pmsRIofxt(username, password, codiceFiscaleMedico);
                // Set after both credential objects, so a failure in either leaves the fiscal code
                // null.
                _codiceFiscaleMedico = codiceFiscaleMedico;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region Properties
        public string CodiceFiscaleMedico { get => _codiceFiscaleMedico; }
        public ILog Logger { get => _logger; }
        #endregion

        /// <summary>
        /// Accepts a server certificate only when the SSL policy reports no errors. It is installed
        /// on the process-wide ServicePointManager, so it governs every HttpWebRequest made in the
        /// process after the first call that sets it.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Posts the serialized subscription to the notify endpoint followed by "/" and senderId,
        /// authenticated with a bearer token. It returns the raw response body, or an empty string
        /// when any step throws, because the catch only logs.
        /// </summary>
        public string Subscribe(JSON.Subscribe subscribe, string senderId)
        {

            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            string json = string.Empty;
            try
            {
                string body;

                // enrich filters
                String cfMedico = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.PHYSICIAN_SEARCH_CF));

                // The subscription endpoint comes from the FHIR_MODULE_PATH property. The
                // PcsResource subscriptions constant is used when that property is empty.
                string subscriptionNotifyEndPoint = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_MODULE_PATH));
                if (string.IsNullOrEmpty(subscriptionNotifyEndPoint))
                {
                    subscriptionNotifyEndPoint = PcsResource.MILLEWIN_ENDPOINT_FHIR_SUBSCRIPTIONS;
                }

                // The PHYSICIAN_SEARCH_CF value is passed to Search as its endpoint, so it holds a
                // FHIR base URL. When set, the first Practitioner found becomes
                // filterCareProvisioner of the first resourceNotify entry. An empty result makes
                // Entry[0] throw, and Subscribe then returns an empty string without posting.
                if (!string.IsNullOrEmpty(cfMedico))
                {
                    Hl7.Fhir.Rest.SearchParams parametri = new Hl7.Fhir.Rest.SearchParams();
                    parametri.Add("identifier", PcsResource.SUBSCRIPTION_PRACTITIONER_IDENTIFIER);
                    Bundle resp = Search<Hl7.Fhir.Model.Practitioner>(parametri, cfMedico);
                    subscribe.resourceNotify[0].filterCareProvisioner = resp.Entry[0].Resource.Id;
                }
                // SEND SUBSCRIPTION
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(subscriptionNotifyEndPoint + "/" + senderId);
                // The body is written as FHIR JSON, with the same bearer token the FHIR client
                // calls use.
                request.ContentType = "application/fhir+json";
                request.Method = "POST";
                request.Headers.Add("Authorization", "Bearer " + _jwtToken.Get());
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // Serialized inside the using block, so the trace logger sees the exact body
                    // before it is written. Closing the writer ends the request stream before
                    // GetResponse is called.
                    body = JsonConvert.SerializeObject(subscribe);
                    HttpTraceLogger.LogOutgoingRequest(body, request, "Subscribe");
                    streamWriter.Write(body);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                // HttpWebRequest throws WebException for non-success statuses. In that case json
                // stays empty and the catch logs the error.
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    json = streamReader.ReadToEnd();
                }
                HttpTraceLogger.LogIncomingResponse(json, httpResponse, "Subscribe");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return json;
        }

        /// <summary>
        /// Fills a new Bundle with CarePlans for the notification identified by parameters. The
        /// chosen R4 or STU3 helper adds entries to the bundle in place; their return values are
        /// not used here.
        /// </summary>
        public Hl7.Fhir.Model.Bundle PullFromServer(string parameters)
        {
            Logger.Debug(" nuovo=> consumeSubscription " + parameters + "\n");

            string _parameters = parameters;

            Hl7.Fhir.Model.Bundle bundle = new Hl7.Fhir.Model.Bundle();

            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            // This read sits outside any try, so a failure here reaches the caller, unlike the
            // FHIR_ENDPOINT read below.
            string context = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_MODULE_PATH));
            string endpoint = string.Empty;
            try
            {
                endpoint = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_ENDPOINT));
            }
            catch (Exception) { }

            // context only feeds the STU3 path as the Task base URL; the R4 path takes its URL
            // from the registry.
            if (string.IsNullOrEmpty(context))
            {
                context = PcsResource.MILLEWIN_ENDPOINT_FHIR_SUBSCRIPTIONS;
            }

            // Picks R4 when the configured endpoint is a substring of the R4 constant. Because
            // string.Contains("") is true, an empty or unreadable FHIR_ENDPOINT (endpoint stays
            // string.Empty) also selects R4.
            if (PcsResource.MILLEWIN_ENDPOINT_FHIR_R4.Contains(endpoint))
            {
                ConsumeSubscriptionFhirR4(_parameters, bundle, context);
            }
            else
            {
                consumeSubscriptionFhirStu3(_parameters, bundle, context);
            }

            return bundle;
        }

        /// <summary>
        /// Resolves the practitioner id from the fiscal code in _parameters and fetches pending
        /// notifications over RestSharp with basic auth. Each base64 payload is decoded into a
        /// Task. For each Task with a Restriction, the matching CarePlan is found, its activities
        /// are rewritten when it is a plan, and it is appended to bundle. The only return is
        /// string.Empty.
        /// </summary>
        private string ConsumeSubscriptionFhirR4(string _parameters, Bundle bundle, string context)
        {
            // Runs before the try. If ReadPractitionerFromParams returns null (PHYSICIAN_SEARCH_CF
            // empty) or its lookup throws, the exception reaches PullFromServer's caller.
            string _practitionerIdPcsNotForMilewin = ((Resource)ReadPractitionerFromParams(_parameters)).Id;

            // This registry value becomes the RestClient base URL. The subscriptions constant is
            // used when it is missing or empty.
            string token = Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Utility.Tools.RegistryElvetiaKey(), "RestServerSubscription");
            if (string.IsNullOrEmpty(token))
            {
                token = PcsResource.MILLEWIN_ENDPOINT_FHIR_R5_SUBSCRIPTIONS;
            }

            // User name and password for HTTP basic auth follow the same rule: HKLM registry value
            // first, then a PcsResource constant.
            string basicAuth = Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Utility.Tools.RegistryElvetiaKey(), "RestServerUserSubcription");
            if (string.IsNullOrEmpty(basicAuth))
            {
                basicAuth = PcsResource.MILLEWIN_USER_SUBCRIPTION_FHIR_R5;
            }

            string passwordAuth = Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Utility.Tools.RegistryElvetiaKey(), "RestServerPasswordSubcription");
            if (string.IsNullOrEmpty(passwordAuth))
            {
                passwordAuth = PcsResource.MILLEWIN_PSWD_SUBCRIPTION_FHIR_R5;
            }


            try
            {

                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;

                // Sets the process-wide protocol list to TLS 1.0, 1.1 and 1.2 for all later
                // connections made through ServicePointManager.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                // Basic authenticator and a 60-second timeout apply to every request made by this
                // client.
                var options = new RestClientOptions(token)
                {
                    Authenticator = new HttpBasicAuthenticator(basicAuth, passwordAuth),
                    Timeout = TimeSpan.FromMilliseconds(60000)
                };

                var client = new RestClient(options);

                var request = new RestRequest();
                request.Method = Method.Get;
                // The query path is the R5 filter constant with the practitioner id appended.
                request.Resource = PcsResource.MILLEWIN_FILTER_SUBSCRIPTIONS_PARAM_R5r + _practitionerIdPcsNotForMilewin;
                request.RequestFormat = RestSharp.DataFormat.Json;

                try
                {
                    RestResponse response = client.Execute(request);


                    // A non-OK status only logs the error message, when one exists. The content is
                    // still logged and parsed below; a body that is not a notification array
                    // throws into the inner catch.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        if (!String.IsNullOrEmpty(response.ErrorMessage))
                        {
                            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.ErrorMessage, TransactionType.K_TX_HEDI_GET.ToString(), "SucbscriptionNotifyR4", "Error", false);
                        }
                    }

                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, TransactionType.K_TX_HEDI_GET.ToString(), "R4fhir", "Respond", false);

                    // Expects a JSON array in which each Data field is base64-encoded UTF-8 FHIR
                    // JSON for a Task.
                    NotificationData[] subscriptionNotificationData = JsonConvert.DeserializeObject<NotificationData[]>(response.Content);
                    foreach (NotificationData notificationData in subscriptionNotificationData)
                    {
                        var base64EncodedBytes = System.Convert.FromBase64String(notificationData.Data);
                        string responseString = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);

                        var parser = new FhirJsonParser();
                        // Task resolves to Hl7.Fhir.Model.Task because System.Threading.Tasks is
                        // not imported.
                        Task tResource = parser.Parse<Task>(responseString);

                        // Notifications whose Task has no Restriction add nothing to the bundle.
                        if (tResource.Restriction != null)
                        {
                                // get care plan from answer
                                Hl7.Fhir.Rest.SearchParams pm = new Hl7.Fhir.Rest.SearchParams();
                                // Finds the CarePlan whose activity references this Task, using
                                // the configured FHIR endpoint (null override). An empty result
                                // makes Entry[0] throw into the inner catch, which ends the loop
                                // and leaves the remaining notifications unprocessed.
                                pm.Add("activity-reference", "Task/" + tResource.Id);
                                Bundle ct = Search<CarePlan>(pm, null);
                                CarePlan cp = (CarePlan)ct.Entry[0].Resource;

                                // Only plan-intent CarePlans are rewritten. For a Task with inputs
                                // referencing A and B, the activities become A, B, then Task/<id>.
                                // Each input value must be a ResourceReference, or the cast
                                // throws.
                                if (cp.Intent == CarePlan.CarePlanIntent.Plan)
                                {
                                    cp.Activity.Clear();

                                    foreach (Task.ParameterComponent par in tResource.Input)
                                    {
                                        cp.Activity.Add(new CarePlan.ActivityComponent()
                                        {
                                            Reference = new ResourceReference(((ResourceReference)par.Value).Reference)
                                        });
                                    }
                                    cp.Activity.Add(new CarePlan.ActivityComponent()
                                    {
                                        Reference = new ResourceReference("Task/" + tResource.Id)
                                    });
                                }

                                // The CarePlan is appended whether or not its activities were
                                // rewritten.
                                bundle.Entry.Add(new Bundle.EntryComponent()
                                {
                                    Resource = cp
                                });
                            }

                        
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


            return string.Empty;
        }

        /// <summary>
        /// Looks up a Practitioner by identifier: the PCS fiscal-code system constant followed by
        /// parameters, searched at the PHYSICIAN_SEARCH_CF base URL. It returns null when that
        /// property is empty. Search returns an empty Bundle on failure, so Entry[0] then throws
        /// rather than returning null.
        /// </summary>
        private Practitioner ReadPractitionerFromParams(string parameters)
        {
            string practitionerCodiceFiscale = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.PHYSICIAN_SEARCH_CF));
            if (!string.IsNullOrEmpty(practitionerCodiceFiscale))
            {
                Hl7.Fhir.Rest.SearchParams searchParams = new Hl7.Fhir.Rest.SearchParams();
                searchParams.Add("identifier", values.Resource.CODICE_FISCALE_SYSTEM_PCS + parameters);
                Bundle practitionerBundle = Search<Hl7.Fhir.Model.Practitioner>(searchParams, practitionerCodiceFiscale);
                return (Practitioner)practitionerBundle?.Entry[0].Resource;
            }
            return null;
        }

        /// <summary>
        /// Defaults context to the subscriptions constant when empty, and sets patientId to the id
        /// of the first Patient found for the fiscal code under the PROD system prefix. patientId
        /// is left unchanged when PHYSICIAN_SEARCH_CF is empty, and an empty result makes Entry[0]
        /// throw.
        /// </summary>
        private void ReadPatientParams(string pazienteCodiceFiscale, ref string context, ref string patientId)
        {
            string pazienteCHI = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.PHYSICIAN_SEARCH_CF));

            if (string.IsNullOrEmpty(context))
            {
                context = PcsResource.MILLEWIN_ENDPOINT_FHIR_SUBSCRIPTIONS;
            }

            if (!string.IsNullOrEmpty(pazienteCHI))
            {
                Hl7.Fhir.Rest.SearchParams searchParams = new Hl7.Fhir.Rest.SearchParams();
                searchParams.Add("identifier", PcsResource.CODICE_FISCALE_SYSTEM_PCS_PROD + pazienteCodiceFiscale);
                Bundle bundle = Search<Patient>(searchParams, pazienteCHI);
                patientId = bundle.Entry[0].Resource.Id;
            }

        }

        /// <summary>
        /// GETs context + "/Task?_id=" + _parameters with a bearer token and maps the reply to
        /// PCS.JSON.RootObject. Each listed id is read as a CarePlan from the configured endpoint
        /// and appended to bundle. It returns the raw body, which is empty if the request failed.
        /// </summary>
        private string consumeSubscriptionFhirStu3(string _parameters, Bundle bundle, string context)
        {
            string s = string.Empty;
            Logger.Debug(context + "/Task?_id=" + _parameters);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(context + "/Task?_id=" + _parameters);
            try
            {
                request.ContentType = "application/json";
                request.Method = "GET";
                request.Headers.Add("Authorization", "Bearer " + _jwtToken.Get());
                HttpTraceLogger.LogOutgoingRequest("", request, "ConsumeSubscription");

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            s = reader.ReadToEnd();
                        }
                    }
                    HttpTraceLogger.LogIncomingResponse(s, response, "ConsumeSubscription");
                }

                PCS.JSON.RootObject rootObject = JsonConvert.DeserializeObject<PCS.JSON.RootObject>(s);
                foreach (PCS.JSON.Bundle item in rootObject.bundle)
                {
                    // Read returns null on failure, so an entry with a null resource can be
                    // appended.
                    CarePlan carePlan = Read<CarePlan>("CarePlan/" + item.id, bundle, null);
                    bundle.Entry.Add(new Bundle.EntryComponent()
                    {
                        Resource = carePlan
                    });
                }

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                // The inner exception is logged separately, so its own message and stack trace are
                // also recorded.
                if (ex.InnerException != null)
                {
                    Logger.Error(ex.InnerException);
                }
            }

            return s;
        }

        //client for milewin
        public void OpenBrowserContext(string documento, bool base64Token, bool dfour)
        {
            // With dfour set, documento is treated as a Task id and no page is written or opened.
            if (dfour)
            {
                openURLFHIRR4(documento);
            }
            else
            {
                try
                {
                    // This token replaces the $TOKEN placeholders in the page, after one of the
                    // two encodings below.
                    string tokenView = this._ActiveDirectoryAndAuthToken.nnItikSV5w();

                    // The base64 form wraps the token in an eight-line text block, lines joined by
                    // Environment.NewLine, and encodes the whole block as UTF-8 bytes. The other
                    // form HTML-encodes the bare token.
                    if (base64Token)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.AppendLine("");
                        stringBuilder.AppendLine("success");
                        stringBuilder.AppendLine("");
                        stringBuilder.AppendLine("*");
                        stringBuilder.AppendLine("data");
                        stringBuilder.AppendLine("key");
                        stringBuilder.AppendLine(tokenView);
                        stringBuilder.AppendLine("true");

                        var plainTextBytes = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                        tokenView = Convert.ToBase64String(plainTextBytes, 0, plainTextBytes.Length);
                    }
                    else
                    {
                        tokenView = HttpUtility.HtmlEncode(tokenView);
                    }
                    // Every occurrence of "$TOKEN" in documento is replaced.
                    string corpo = documento.Replace("$TOKEN", tokenView);

                    // The page goes to temp\client.html beside the executable. The folder is
                    // created on first use, and the file is replaced on each call before
                    // Process.Start opens it.
                    string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\temp";
                    string fullPatch = path + "\\" + "client.html";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    if (File.Exists(fullPatch))
                    {
                        File.Delete(fullPatch);
                    }

                    File.WriteAllText(fullPatch, corpo);

                    Process.Start(fullPatch);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

            }
        }
        //client only for FHIR-R4
        private void openURLFHIRR4(string ResourceId)
        {
            // Reads the Task from the configured endpoint, gets a fresh token by credentials, then
            // enriches it with the Task id and the value of its PROD fiscal-code identifier. This
            // runs outside any try: a null Task, or no identifier with that system, throws to the
            // caller of OpenBrowserContext.
            Task taskx = this.Read<Task>("Task/" + ResourceId, null, null);
            _token = _jwtToken.GetTokenByCredentials();
            _token = _jwtToken.CallJwtEnrichTokenWithProfile(_token, ResourceId, taskx.Identifier.Find(value => value.System == PcsResource.CODICE_FISCALE_SYSTEM_PCS_PROD).Value);
        }

        /// <summary>
        /// Reads one resource by a relative location such as "CarePlan/123". A non-null
        /// endpointFHIR replaces the configured base URL. It returns null on any failure, since the
        /// catch only logs.
        /// </summary>
        public TResource Read<TResource>(string location, Bundle bundle, string endpointFHIR) where TResource : Resource
        {
            TResource ret = null;
            try
            {
                // Set before the client is built so that both handlers log this request under the
                // read label plus the resource type name.
                _context = PcsResource.TRANSACTION_READ + typeof(TResource).Name;
                // Fetched on every call, so the header carries the token current at request time.
                _token = _jwtToken.Get();
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                string endpoint = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_ENDPOINT));
                if (string.IsNullOrEmpty(endpoint))
                {
                    endpoint = PcsResource.MILLEWIN_ENDPOINT_FHIR_STU3;
                }

                endpoint = endpointFHIR ?? endpoint;
                // A new client is built per call, with JSON format, return-representation
                // preference and a 30-second timeout. The handlers are attached before the request
                // is sent.
                var handler = new Hl7.Fhir.Rest.HttpClientEventHandler(); var _client = new Hl7.Fhir.Rest.FhirClient(endpoint, messageHandler: handler) { Settings =
                {
                    PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json,
                    PreferredReturn = Prefer.ReturnRepresentation,
                    Timeout = 30000
                } };
                handler.OnBeforeRequest += Client_OnBeforeRequest;
                handler.OnAfterResponse += Client_OnAfterResponse;
                ret = _client.Read<TResource>(location);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Same endpoint rules as Read. On failure it returns an empty Bundle rather than null, so
        /// callers that index Entry[0] get an out-of-range exception.
        /// </summary>
        public Bundle Search<TResource>(SearchParams criteria, string endpointFHIR) where TResource : Resource
        {
            Bundle bundle = new Bundle();
            try
            {
                _context = PcsResource.TRANSACTION_SEARCH + typeof(TResource).Name;
                _token = _jwtToken.Get();
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                string endpoint = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_ENDPOINT));
                if (string.IsNullOrEmpty(endpoint))
                {
                    endpoint = PcsResource.MILLEWIN_ENDPOINT_FHIR_STU3;
                }

                endpoint = endpointFHIR ?? endpoint;

                var handler = new Hl7.Fhir.Rest.HttpClientEventHandler(); var _client = new Hl7.Fhir.Rest.FhirClient(endpoint, messageHandler: handler) { Settings =
                {
                    PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json,
                    PreferredReturn = Prefer.ReturnRepresentation,
                    Timeout = 30000
                } };
                handler.OnBeforeRequest += Client_OnBeforeRequest;
                handler.OnAfterResponse += Client_OnAfterResponse;
                bundle = _client.Search<TResource>(criteria);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return bundle;
        }

        /// <summary>
        /// Updates the resource at the configured endpoint only; there is no endpoint override
        /// parameter. It returns the server's representation, or null on failure.
        /// </summary>
        public TResource Update<TResource>(TResource resource, Bundle bundle) where TResource : Resource
        {
            TResource ret = null;
            try
            {
                _context = PcsResource.TRANSACTION_UPDATE + typeof(TResource).Name;
                _token = _jwtToken.Get();
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                string endpoint = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_ENDPOINT));
                if (string.IsNullOrEmpty(endpoint))
                {
                    endpoint = PcsResource.MILLEWIN_ENDPOINT_FHIR_STU3;
                }
                var handler = new Hl7.Fhir.Rest.HttpClientEventHandler(); var _client = new Hl7.Fhir.Rest.FhirClient(endpoint, messageHandler: handler) { Settings =
                {
                    PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json,
                    PreferredReturn = Prefer.ReturnRepresentation,
                    Timeout = 30000
                } };
                handler.OnBeforeRequest += Client_OnBeforeRequest;
                handler.OnAfterResponse += Client_OnAfterResponse;
                ret = _client.Update(resource, false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// The Authorization header is added before the try, so it is present even if building the
        /// log text fails. The log lists method, URI, every header with the Authorization value
        /// masked as "***", and the body decoded as UTF-8.
        /// </summary>
        public void Client_OnBeforeRequest(object sender, Hl7.Fhir.Rest.BeforeHttpRequestEventArgs e)
        {
            string log = string.Empty;
            e.RawRequest.Headers.Add("Authorization", PcsResource.BEARER + _token);
            try
            {
                log = e.RawRequest.Method + " " + e.RawRequest.RequestUri.AbsoluteUri + " \r\n ";
                foreach (string key in e.RawRequest.Headers.Select(h => h.Key))
                {
                    string value = string.Equals(key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : string.Join(",", e.RawRequest.Headers.GetValues(key));
                    log = log + key + "=" + value + " \r\n ";
                }

                if (e.Body != null && e.Body.Length > 0)
                {
                    log = String.Format("{0} \r\n --> \r\n {1}", log, System.Text.Encoding.UTF8.GetString(e.Body));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Logged under the K_TX_PCS transaction type, with _context as the label set by the
            // calling method.
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(log, TransactionType.K_TX_PCS.ToString(), _context, "", false);

        }
        /// <summary>
        /// Logs every response header as "name = values" and the UTF-8 body under the same _context
        /// label as the matching request.
        /// </summary>
        public void Client_OnAfterResponse(object sender, Hl7.Fhir.Rest.AfterHttpResponseEventArgs e)
        {
            string log = string.Empty;
            try
            {
                foreach (string key in e.RawResponse.Headers.Select(h => h.Key))
                {
                    log = String.Format("{0} \r\n - {1} = {2}", log, key, string.Join(",", e.RawResponse.Headers.GetValues(key)));
                }

                if (e.Body != null && e.Body.Length > 0)
                {
                    log = String.Format("{0} \r\n <-- \r\n {1}", log, System.Text.Encoding.UTF8.GetString(e.Body));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(log, TransactionType.K_TX_PCS.ToString(), _context, "", false);
        }

        /// <summary>
        /// Makes no request and returns true for any patientId.
        /// </summary>
        public bool SendPatient(string patientId)
        {
            return true;
        }

        /// <summary>
        /// Posts only the bundle through SendBundle. Any exception is swallowed, and the result is
        /// false in every case.
        /// </summary>
        public bool DoNotPerform(ServiceRequest resource, Bundle bundle, bool doNotPerform, string annotation)
        {
            try
            {
                this.SendBundle(bundle);
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Maps fiscal codes for the patients of the given CarePlans. If the first CarePlan has a
        /// meta tag whose code starts with the IDENTIFIER constant, each subject Patient is read
        /// and its identifier is mapped to the Patient id. Otherwise codes are cut from the subject
        /// references and mapped to "". An empty list takes the second path and yields an empty
        /// dictionary.
        /// </summary>
        public Dictionary<String, String> GetPatientsFiscalCode(List<CarePlan> carePlans)
        {
            if (carePlans.Count > 0 && carePlans[0].Meta != null && carePlans[0].Meta.Tag.Find(tag => tag.Code.StartsWith(values.LocalizedMessage.IDENTIFIER)) != null)
            {
                Logger.Debug("Ricerca per identificativo nazionale");
                string context = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.PHYSICIAN_SEARCH_CF);
                Dictionary<String, String> userToIdentifier = new Dictionary<string, string>();
                foreach (CarePlan cp in carePlans)
                {
                    // The subject reference is read against the PHYSICIAN_SEARCH_CF base URL.
                    Patient p = Read<Patient>(cp.Subject.Reference, null, context);
                    if (p != null)
                    {
                        Logger.Debug("Paziente " + p.Id + " " + p.Name[0]?.Family);
                        // Find returns null for a patient without an identifier in this system,
                        // and the .Value access then throws out of the method.
                        string subjectIdentifier = p.Identifier.Find(id => id.System == "urn:oid:2.16.840.1.113883.2.9.4.3.2").Value;
                        Logger.Debug("Subject identifier " + subjectIdentifier);
                        // For duplicate fiscal codes the first Patient id is kept.
                        if (!string.IsNullOrEmpty(subjectIdentifier) && !userToIdentifier.ContainsKey(subjectIdentifier))
                        {
                            userToIdentifier.Add(subjectIdentifier, p.Id);
                        }
                    }

                }
                return userToIdentifier;
            }
            else
            {
                // Strips "Patient/" and keeps the first 16 characters.
                // "Patient/ABCDEFGHIJKLMNOP123" gives the key "ABCDEFGHIJKLMNOP". A reference
                // shorter than 16 characters after stripping makes Substring throw.
                return carePlans.Select(cp => cp.Subject.Reference.Replace("Patient/", "").Substring(0, 16))
                    .Distinct()
                    .ToDictionary(x => x, x => "");
            }
        }

        /// <summary>
        /// Posts a transaction bundle with a 60-second timeout, accepting unrecognized enum codes
        /// in the reply. It returns the parsed result, or the last response body parsed as a
        /// resource when the client throws or returns null. Unlike Read and Search, this method has
        /// no outer catch, so configuration or rethrown errors reach the caller.
        /// </summary>
        public Hl7.Fhir.Model.Resource SendBundle(Bundle bundle)
        {
            _context = PcsResource.TRANSACTION_BUNDLE;
            _token = _jwtToken.Get();

            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            string endpoint = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(values.Region.REGION_MILLEWIN, values.Resource.FHIR_ENDPOINT));
            if (string.IsNullOrEmpty(endpoint))
            {
                endpoint = PcsResource.MILLEWIN_ENDPOINT_FHIR_STU3;
            }

            var handler = new Hl7.Fhir.Rest.HttpClientEventHandler(); var _client = new Hl7.Fhir.Rest.FhirClient(endpoint, messageHandler: handler) { Settings =
            {
                PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json,
                PreferredReturn = Prefer.ReturnRepresentation,
                Timeout = 60000
            } };
            _client.Settings.ParserSettings.AllowUnrecognizedEnums = true;

            handler.OnBeforeRequest += Client_OnBeforeRequest;
            handler.OnAfterResponse += Client_OnAfterResponse;

            Resource res = null;
            try
            {
                res = _client.Transaction(bundle);
            }
            catch (Exception)
            {
                // try to ignore parser issue
                if (res == null && _client.LastBody != null)
                {
                    return _client.LastBodyAsResource;
                }

                // Rethrown only when no response body exists to parse.
                throw;
            }

            // Covers a null result without an exception: the raw body, such as an
            // OperationOutcome, is returned instead.
            if (res == null && _client.LastBody != null)
            {
                return _client.LastBodyAsResource;
            }

            return res;
        }

        /// <summary>
        /// Builds a transaction with a planned Encounter and a completed QuestionnaireResponse for
        /// the patient and practitioner found by fiscal code. Needs, ICD9 codes and optional
        /// measures are placed as answers, and the bundle is posted. Practitioner and patient must
        /// be resolved first because their ids go into the references. An OperationOutcome reply is
        /// turned into an exception.
        /// </summary>
        public void SendQuestionnaire(String cfMedico, String cfPaziente, List<Tuple<string, string>> bisogni, List<Tuple<string, string>> icd9, bool? alcohol, int? bmi, int? peso, int? altezza)
        {
            string pazienteContext = string.Empty;
            string pazienteId = string.Empty;

            // A null result (PHYSICIAN_SEARCH_CF empty) makes the next line throw.
            Practitioner practitioner = ReadPractitionerFromParams(cfMedico);
            String practitionerId = practitioner.Id;

            List<LookupEntry> loincs = LookupEntry.BuildEntries();

            // If PHYSICIAN_SEARCH_CF is empty, pazienteId stays empty and the patient references
            // below end with an empty id.
            ReadPatientParams(cfPaziente, ref pazienteContext, ref pazienteId);

            string millewinendpoint = PcsResource.TRANSACTION_ENDPOINT;

            // The same value serves as the Encounter entry's fullUrl and as
            // QuestionnaireResponse.Encounter. Under FHIR transaction rules, that lets the server
            // resolve the link to the Encounter created in the same bundle.
            String encounterId = millewinendpoint + Guid.NewGuid().ToString();
            Encounter obsEnc = new Encounter();
            obsEnc.Status = Encounter.EncounterStatus.Planned;
            obsEnc.Class = new Coding(PcsResource.POST_COORDINATED_TERM_SYSTEM, PcsResource.AMBULATORY_ACT_CODE, PcsResource.AMBULATORY_ACT_DISPLAY);
            obsEnc.Subject = new ResourceReference(PcsResource.FHIR_PATIENT_URL + pazienteId);
            obsEnc.Meta = new Meta();
            obsEnc.Meta.Profile = new List<string>() { PcsResource.ENCOUNTER_QUESTIONNAIRE_PROFILE };
            obsEnc.Meta.Tag = new List<Coding>()
            {
                new Coding(PcsResource.CODE_SYSTEM_V3_CONFIDENTIAL_ITY, PcsResource.CONFIDENTIAL_TITY_V3_CODE),
                new Coding(PcsResource.HL7_ITALIA_CODE_SYSTEM_PRIVACY_TAG,PcsResource.HL7_ITALIA_CODE_SYSTEM_PRIVACY_TAG_CODE),
                new Coding(PcsResource.HL7_ITALIA_CODE_SYSTEM_PRIVACY_LEGAL_AUTHENTICATOR, PcsResource.HL7_ITALIA_CODE_SYSTEM_PRIVACY_LEGAL_AUTHENTICATOR_CODE)
            };
            // The business identifier uses a second GUID, independent of encounterId.
            obsEnc.Identifier = new List<Identifier>();
            obsEnc.Identifier.Add(new Identifier()
            {
                System = PcsResource.SYSTEM_IDENTIFIER_BUNDLE,
                Value = Guid.NewGuid().ToString()
            });

            QuestionnaireResponse pazienteQuestionnaireResponse = new QuestionnaireResponse();
            pazienteQuestionnaireResponse.Meta = new Meta();
            pazienteQuestionnaireResponse.Meta.Profile = new List<string>() { PcsResource.QUESTIONNAIRE_RESPONSE_PROFILE };
            pazienteQuestionnaireResponse.Meta.Tag = new List<Coding>() {
                new Coding(PcsResource.SUBJECT_OF_CARE_SYSTEM_IDENTIFIER, PcsResource.SUBJECT_OF_CARE_CODE),
                new Coding(PcsResource.QUESTIONNAIRE_SYSTEM_IDENTIFIER, PcsResource.QUESTIONNAIRE_SYSTEM_VALUE),
                new Coding(PcsResource.QUESTIONNAIRE_RESPONSE_SYSTEM_IDENTIFIER, PcsResource.QUESTIONNAIRE_RESPONSE_VALUE)
            };
            // The Questionnaire is contained, and the "#" + id reference below points to it inside
            // this resource.
            pazienteQuestionnaireResponse.Contained = new List<Resource>()
            {
                new Questionnaire() {
                    Id = PcsResource.QUESTIONNAIRE_RESPONSE_TEST_ID,
                    Meta = new Meta()
                    {
                        Profile = new List<string> { PcsResource.QUESTIONNAIRE_RESPONSE_TEST_CONT_RESR_URL},
                        Tag = new List<Coding>()
                        {
                            new Coding(PcsResource.QUESTIONNAIRE_RESPONSE_TEST_SYSTEM_URL, PcsResource.QUESTIONNAIRE_RESPONSE_TEST_VALUE),
                            new Coding(PcsResource.QUESTIONNAIRE_RESPONSE_TEST_SYSTEM_ID_1, PcsResource.QUESTIONNAIRE_RESPONSE_TEST_VALUE_ID_1),
                            new Coding(PcsResource.QUESTIONNAIRE_RESPONSE_TEST_SYSTEM_ID_2, PcsResource.QUESTIONNAIRE_RESPONSE_TEST_VALUE_ID_2)
                        }
                    },
                    Version = PcsResource.QUESTIONNAIRE_RESPONSE_TEST_VERSION,
                    Title = PcsResource.QUESTIONNAIRE_RESPONSE_TEST_TITLE,
                    Status = PublicationStatus.Active,
                    DateElement = new FhirDateTime(DateTime.Now),
                    Code = new List<Coding>() { new Coding(PcsResource.QUESTIONNAIRE_RESPONSE_TEST_CODE, PcsResource.QUESTIONNAIRE_RESPONSE_TEST_CODEDISPLAY) }
                }
            };
            pazienteQuestionnaireResponse.Questionnaire = "#" + PcsResource.QUESTIONNAIRE_RESPONSE_TEST_ID;
            pazienteQuestionnaireResponse.Status = QuestionnaireResponse.QuestionnaireResponseStatus.Completed;
            pazienteQuestionnaireResponse.Subject = new ResourceReference(PcsResource.FHIR_PATIENT_URL + pazienteId);
            pazienteQuestionnaireResponse.Encounter = new ResourceReference(encounterId);
            // Authored is the current UTC time formatted with DATE_FORMAT.
            pazienteQuestionnaireResponse.Authored = DateTime.Now.ToUniversalTime().ToString(PcsResource.DATE_FORMAT);
            pazienteQuestionnaireResponse.Author = new ResourceReference(PcsResource.FHIR_PRACTITIONER_URL + practitionerId);
            pazienteQuestionnaireResponse.Source = new ResourceReference(PcsResource.FHIR_PATIENT_URL + pazienteId);

            List<QuestionnaireResponse.AnswerComponent> AnswerECamps = new List<QuestionnaireResponse.AnswerComponent>();
            // Each ICD9 pair (code, display) becomes an answer under the ICD9 system, with a
            // nested "modificaLa" item holding a year-precision Date of the current year.
            foreach (Tuple<string, string> icd9Tuple in icd9)
            {
                QuestionnaireResponse.AnswerComponent answerICD9 = new QuestionnaireResponse.AnswerComponent()
                {
                    Value = new Coding(PcsResource.ICD9_CODE_SYSTEM, icd9Tuple.Item1, icd9Tuple.Item2),
                    Item = new List<QuestionnaireResponse.ItemComponent>() {
                        new QuestionnaireResponse.ItemComponent()
                        {
                            LinkId = "modificaLa",
                            Answer = new List<QuestionnaireResponse.AnswerComponent>() {
                                new QuestionnaireResponse.AnswerComponent ()
                                {
                                    Value = new Date(DateTime.Now.Year),
                                }
                            }
                        }
                    }
                };
                AnswerECamps.Add(answerICD9);
            }

            List<LookupEntry> disagio = new List<LookupEntry>();
            List<LookupEntry> urgenza = new List<LookupEntry>();
            List<LookupEntry> modificaLa = new List<LookupEntry>();

            // Each need is matched by its Item1 text against the lookup entries' Label. Its Key
            // places it in one of three groups; any other key adds nothing.
            foreach (Tuple<string, string> bisognoTuple in bisogni)
            {
                LookupEntry bisogno = loincs.Find(b => b.Label == bisognoTuple.Item1);
                if (bisogno.Key == "DISAGIO")
                {
                    disagio.Add(bisogno);
                }
                if (bisogno.Key == "URGENZA")
                {
                    urgenza.Add(bisogno);
                }

                if (bisogno.Key == "MODIFICA_LA")
                {
                    modificaLa.Add(bisogno);
                }
            }

            List<QuestionnaireResponse.AnswerComponent> AnswerQuestionario = new List<QuestionnaireResponse.AnswerComponent>();
            // A group answer is coded with the first entry's Key: lower-cased as code, unchanged
            // as display (Key "DISAGIO" gives code "disagio"). Each entry adds a nested item with
            // Summary as code and Detail as display. The groups are added in a fixed order, with
            // link ids risposta5c, risposta5b and risposta5a.
            if (disagio.Count > 0)
            {
                List<QuestionnaireResponse.ItemComponent> list_disagio = new List<QuestionnaireResponse.ItemComponent>();
                foreach (LookupEntry item in disagio)
                {
                    list_disagio.Add(
                        new QuestionnaireResponse.ItemComponent()
                        {
                            LinkId = "risposta5c",
                            Answer = new List<QuestionnaireResponse.AnswerComponent>()
                            {
                                new QuestionnaireResponse.AnswerComponent()
                                {
                                    Value = new Coding(PcsResource.NEEDS_CODE_SYSTEM,item.Summary, item.Detail)
                                }
                            }
                        });
                }
                QuestionnaireResponse.AnswerComponent answerDisagio = new QuestionnaireResponse.AnswerComponent()
                {
                    Value = new Coding("http://questionnaire-codes.example/fhir/CodeSystem/questionnaire-response-codes", disagio[0].Key.ToLower(), disagio[0].Key),
                    Item = list_disagio
                };
                AnswerQuestionario.Add(answerDisagio);
            }

            if (urgenza.Count > 0)
            {
                List<QuestionnaireResponse.ItemComponent> list_urgenza = new List<QuestionnaireResponse.ItemComponent>();
                foreach (LookupEntry item in urgenza)
                {
                    list_urgenza.Add(
                        new QuestionnaireResponse.ItemComponent()
                        {
                            LinkId = "risposta5b",
                            Answer = new List<QuestionnaireResponse.AnswerComponent>()
                            {
                                new QuestionnaireResponse.AnswerComponent()
                                {
                                    Value = new Coding(PcsResource.NEEDS_CODE_SYSTEM,item.Summary, item.Detail)
                                }
                            }
                        });
                }
                QuestionnaireResponse.AnswerComponent answerUrgenza = new QuestionnaireResponse.AnswerComponent()
                {
                    Value = new Coding("http://questionnaire-codes.example/fhir/CodeSystem/questionnaire-response-codes", urgenza[0].Key.ToLower(), urgenza[0].Key),
                    Item = list_urgenza
                };
                AnswerQuestionario.Add(answerUrgenza);

            }

            if (modificaLa.Count > 0)
            {
                List<QuestionnaireResponse.ItemComponent> list_modificaLa = new List<QuestionnaireResponse.ItemComponent>();
                foreach (LookupEntry item in modificaLa)
                {
                    list_modificaLa.Add(
                        new QuestionnaireResponse.ItemComponent()
                        {
                            LinkId = "risposta5a",
                            Answer = new List<QuestionnaireResponse.AnswerComponent>()
                                {
                                    new QuestionnaireResponse.AnswerComponent()
                                    {
                                        Value = new Coding(PcsResource.NEEDS_CODE_SYSTEM,item.Summary, item.Detail)
                                    }
                                }
                        });
                }
                QuestionnaireResponse.AnswerComponent answerModificaLa = new QuestionnaireResponse.AnswerComponent()
                {
                    Value = new Coding("http://questionnaire-codes.example/fhir/CodeSystem/questionnaire-response-codes", modificaLa[0].Key.ToLower(), modificaLa[0].Key),
                    Item = list_modificaLa
                };
                AnswerQuestionario.Add(answerModificaLa);

            }

            // The metadata item names the practitioner as family name, a space, and the first
            // given name. Name[0] throws if the practitioner has no name. The risposta8a and
            // risposta10 items are included even when their answer lists are empty.
            pazienteQuestionnaireResponse.Item = new List<QuestionnaireResponse.ItemComponent>()
            {
                new QuestionnaireResponse.ItemComponent()
                {
                    LinkId = "metadata",
                    Answer = new List<QuestionnaireResponse.AnswerComponent>()
                    {
                        new QuestionnaireResponse.AnswerComponent()
                        {
                            Value = new Coding( "http://questionnaire-codes.example/fhir/CodeSystem/questionnaire-response-codes", "meta", "meta"),
                            Item = new List<QuestionnaireResponse.ItemComponent>()
                                {
                                    new QuestionnaireResponse.ItemComponent()
                                    {
                                        LinkId = "informatore",
                                        Answer = new List<QuestionnaireResponse.AnswerComponent>() {
                                            new QuestionnaireResponse.AnswerComponent()
                                            {
                                                Value = new FhirString(practitioner.Name[0].Family + " " + practitioner.Name[0].Given.FirstOrDefault())
                                            }
                                        }
                                    }
                                }
                        },
                    }
                },
                new QuestionnaireResponse.ItemComponent()
                {
                    LinkId = "risposta8a",
                    Answer = AnswerECamps
                },
                new QuestionnaireResponse.ItemComponent()
                {
                    LinkId = "risposta10",
                    Answer = AnswerQuestionario
                },
            };

            // Each optional measure is appended only when it has a value: alcohol as risposta7la,
            // bmi as risposta7ia, peso as risposta7na and altezza as risposta7oa.
            if (alcohol != null)
            {
                pazienteQuestionnaireResponse.Item.Add(
                    new QuestionnaireResponse.ItemComponent()
                    {
                        LinkId = "risposta7la",
                        Answer = new List<QuestionnaireResponse.AnswerComponent>()
                                {
                                    new QuestionnaireResponse.AnswerComponent()
                                    {
                                        Value = new FhirBoolean(alcohol),
                                    }
                                }
                    });
            }

            if (bmi != null)
            {
                pazienteQuestionnaireResponse.Item.Add(
                    new QuestionnaireResponse.ItemComponent()
                    {
                        LinkId = "risposta7ia",
                        Answer = new List<QuestionnaireResponse.AnswerComponent>()
                        {
                            new QuestionnaireResponse.AnswerComponent()
                            {
                                Value = new Integer(bmi),
                            }
                        }
                    });
            }

            if (peso != null)
            {
                pazienteQuestionnaireResponse.Item.Add(
                    new QuestionnaireResponse.ItemComponent()
                    {
                        LinkId = "risposta7na",
                        Answer = new List<QuestionnaireResponse.AnswerComponent>()
                        {
                            new QuestionnaireResponse.AnswerComponent()
                            {
                                Value = new Integer(peso),
                            }
                        }
                    });
            }
            if (altezza != null)
            {
                pazienteQuestionnaireResponse.Item.Add(
                    new QuestionnaireResponse.ItemComponent()
                    {
                        LinkId = "risposta7oa",
                        Answer = new List<QuestionnaireResponse.AnswerComponent>()
                        {
                            new QuestionnaireResponse.AnswerComponent()
                            {
                                Value = new Integer(altezza),
                            }
                        }
                    });
            }



            // Two POST entries, the Encounter first, then the QuestionnaireResponse that
            // references it by encounterId.
            Bundle bundle = new Bundle()
            {
                Type = Bundle.BundleType.Transaction
            };

            bundle.Entry.Add(new Bundle.EntryComponent()
            {

                FullUrl = encounterId,
                Resource = obsEnc,
                Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST,
                    Url = PcsResource.TRANSACTION_ENCOUNTER,
                }
            });

            bundle.Entry.Add(new Bundle.EntryComponent()
            {
                FullUrl = PcsResource.TRANSACTION_ENDPOINT + Guid.NewGuid().ToString(),
                Resource = pazienteQuestionnaireResponse,
                Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST,
                    Url = PcsResource.TRANSACTION_QUESTIONNAIRE_RESPONSE

                }
            });


            // SendBundle can return an OperationOutcome parsed from an error body. That case
            // becomes an Exception with no message, while exceptions raised by SendBundle itself
            // propagate unchanged.
            Hl7.Fhir.Model.Resource resource = SendBundle(bundle);

            if (resource is OperationOutcome)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Builds a prescription Task whose inputs reference every given procedure request. Keys
        /// that already start with "Procedu" are used as references unchanged; the others get the
        /// "ServiceRequest/" prefix. The request group identifier is taken from the first entry's
        /// NRE code, so an empty dictionary makes First throw.
        /// </summary>
        public bool SendPrescription(Dictionary<String, ReturningValues> procedures)
        {
            Bundle bundle = new Bundle();
            bundle.Type = Bundle.BundleType.Transaction;

            Hl7.Fhir.Model.Task taskRx = new Hl7.Fhir.Model.Task();
            taskRx.Meta = new Meta();
            taskRx.Meta.Profile = new List<string>() { PcsResource.TASK_META_URL_RX };
            taskRx.Meta.Tag = new List<Coding>() {
                new Coding(PcsResource.TASK_META_MOH_23_URL, PcsResource.TASK_META_MOH_23),
                new Coding(PcsResource.TASK_META_SUBJETC_OF_CARE_URL, PcsResource.TASK_META_SUBJETC_OF_CARE),
                new Coding(PcsResource.TASK_META_CONFID_URL,PcsResource.TASK_META_CONFID),
            };
            // BasedOn points to a RequestGroup id made from a new random GUID.
            taskRx.BasedOn = new List<ResourceReference>()
            {
                new ResourceReference("RequestGroup/" + Guid.NewGuid().ToString())
            };
            taskRx.Focus = new ResourceReference()
            {
                Reference = ""
            };
            taskRx.Input = new List<Task.ParameterComponent>();

            foreach (KeyValuePair<String, ReturningValues> el in procedures)
            {
                // A key such as "ProcedureRequest/5" is kept as is, while "42" becomes
                // "ServiceRequest/42".
                string reference = el.Key.StartsWith("Procedu") ? el.Key : "ServiceRequest/" + el.Key;
                taskRx.Input.Add(new Task.ParameterComponent()
                {
                    Type = new CodeableConcept()
                    {
                        Coding = new List<Coding>()
                        {
                            new Coding()
                            {
                                Code = "input"
                            }
                        }
                    },
                    Value = new ResourceReference(reference)
                });
            }
            taskRx.Requester = new ResourceReference()
            {
                Reference = PcsResource.TASK_REQUESTER_URL,
            };
            // The Restriction with one recipient is the property ConsumeSubscriptionFhirR4 checks
            // before it processes a notified Task.
            taskRx.Restriction = new Task.RestrictionComponent()
            {
                Recipient = new List<ResourceReference>()
                {
                    new ResourceReference(PcsResource.TASK_RESTR_RECIPIENT_URL)
                },
            };

            Hl7.Fhir.Model.RequestGroup requestGroup = new Hl7.Fhir.Model.RequestGroup();
            requestGroup.Identifier = new List<Identifier>()
            {
                new Identifier()
                {
                    System = PcsResource.SYSTEM_IDENTIFIER_BUNDLE,
                    Value = procedures.First().Value.NreCode
                }
            };

            return true;
        }

    }
}
