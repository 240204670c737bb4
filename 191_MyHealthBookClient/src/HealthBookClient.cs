using System;
using System.Collections.Generic;
using System.Net;
using MyHealthBook.Web.Api.Dto;
using Newtonsoft.Json;
using System.Security.Cryptography;
using MyHealthBook.Client.Login;
using System.Security.Cryptography.X509Certificates;
using log4net;

namespace MyHealthBook.Client
{
    /// <summary>
    /// Implementazione dei servizi esposti dalla FTS tramite API Http/REST
    /// </summary>
    public class HealthBookClient : IHealthBookClient
    {
        private string mBaseUrl { get; set; }
        private string mUsername { get; set; }
        private string mPassword { get; set; }
        private int mTimeout;
        private WebProxy mProxy; 

        /// <summary>
        /// Sends the tax code as the only argument and treats both 200 and 204 as success. No body
        /// is read back.
        /// </summary>
        private void RescueOperation(HbRestClient client, string cfPaziente)
        {
            var response = client.Execute(cfPaziente);
            ValidateResponse(response, true);
        }
        private List<PendingRequestSummaryDto> CheckPendingRequestsInt(HbRestClient client)
        {
            var response = client.Execute(null);
            ValidateResponse(response);

            return JsonConvert.DeserializeObject<List<PendingRequestSummaryDto>>(response.Content);
        }
        private List<NotificationDto2> GetNotificationsInt(HbRestClient client, bool? activeOnly)
        {
            HbRestResponse response = null;
            // A null activeOnly calls Execute with no argument. A value is sent as the text
            // produced by Convert.ToString, which is "True" or "False" with a capital letter, not
            // "1" or "0".
            if (activeOnly.HasValue)
            {
                response = client.Execute(Convert.ToString(activeOnly.Value));
            }
            else
            {
                response = client.Execute();
            }

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<List<NotificationDto2>>(response.Content);
        }
        private void DeleteNotificationInt(HbRestClient client, int id)
        {
            // The numeric id is sent as its decimal string, for example 42 becomes "42".
            string documentId = Convert.ToString(id);
            var response = client.Execute(documentId);

            ValidateResponse(response, true);
        }
        private List<ConsensoDto> GetConsensiAttiviInt(HbRestClient client)
        {
            // The GET method is requested explicitly here. Other calls rely on whatever default
            // Execute applies.
            var response = client.Execute(null, HbRestClient.HttpMethodGET);

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<List<ConsensoDto>>(response.Content);
        }
        private List<ConsensoRegistratoDto> GetConsentInt(HbRestClient client)
        {
            var response = client.Execute(null, HbRestClient.HttpMethodGET);

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<List<ConsensoRegistratoDto>>(response.Content);
        }
        private DoctorDto2 GetDoctorInt(HbRestClient client)
        {
            var response = client.Execute();
            ValidateResponse(response);

            return JsonConvert.DeserializeObject<DoctorDto2>(response.Content);
        }
        private MisuraDto GetMeasuresInt(HbRestClient client, string cfPaziente, bool sincronizzazione, bool nonAccettate)
        {
            MeasureDto data = new MeasureDto();
            data.CodiceFiscale = cfPaziente;
            data.Sincronizzazione = sincronizzazione;
            data.NonAccettate = nonAccettate;

            var response = client.Execute(data);

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<MisuraDto>(response.Content);
        }
        /// <summary>
        /// Same shape as RescueOperation, but used with the activation endpoint.
        /// </summary>
        private void ActivatePatientInt(HbRestClient client, string cfPaziente)
        {
            var response = client.Execute(cfPaziente);
            ValidateResponse(response, true);
        }        
        private List<PatientDto4> GetPatientListInt(HbRestClient client)
        {
            var response = client.Execute();

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<List<PatientDto4>>(response.Content);
        }
        private List<PatientDto4> GetPersonListInt(HbRestClient client)
        {
            var response = client.Execute();

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<List<PatientDto4>>(response.Content);
        }
        /// <summary>
        /// Normalises the result so callers never receive null. An empty or "null" body, which
        /// Json.NET turns into null, yields an empty DTO. Every missing list is replaced with an
        /// empty one, so callers can iterate without checks.
        /// </summary>
        private PendingRequestsDto GetPendingRequestsInt(HbRestClient client, string cfPaziente)
        {
            var response = client.Execute(cfPaziente);

            ValidateResponse(response);

            PendingRequestsDto result = JsonConvert.DeserializeObject<PendingRequestsDto>(response.Content);
            if (result == null)
            {
                result = new PendingRequestsDto();
            }

            if (result.Appuntamenti == null)
            {
                result.Appuntamenti = new List<AppointmentRequest>();
            }

            if (result.Messaggi == null)
            {
                result.Messaggi = new List<Message>();
            }

            if (result.Prescrizioni == null)
            {
                result.Prescrizioni = new List<PrescriptionRequest>();
            }

            return result;
        }
        /// <summary>
        /// Same normalisation as GetPendingRequestsInt. The filter values travel in the body as a
        /// RequestDto, and a null giorni is sent as null, not as zero.
        /// </summary>
        private PendingRequestsDto GetRequestsInt(HbRestClient client, string cfPaziente, int tipo, int? giorni)
        {
            RequestDto data = new RequestDto();
            data.CfPaziente = cfPaziente;
            data.Tipo = tipo;
            data.Giorni = giorni;

            var response = client.Execute(data);

            ValidateResponse(response);

            PendingRequestsDto result = JsonConvert.DeserializeObject<PendingRequestsDto>(response.Content);
            if (result == null)
            {
                result = new PendingRequestsDto();
            }

            if (result.Appuntamenti == null)
            {
                result.Appuntamenti = new List<AppointmentRequest>();
            }

            if (result.Messaggi == null)
            {
                result.Messaggi = new List<Message>();
            }

            if (result.Prescrizioni == null)
            {
                result.Prescrizioni = new List<PrescriptionRequest>();
            }

            return result;
        }
        /// <summary>
        /// The token is read straight from the deserialized body, so this expects a successful
        /// response whose body is a TokenResponse object.
        /// </summary>
        private string Authorize(HbRestClient client, AuthorizeRequest authRequest)
        {
            var response = client.Execute(authRequest);
            ValidateResponse(response);
            TokenResponse result = JsonConvert.DeserializeObject<TokenResponse>(response.Content);

            return result.Token;
        }
        private PatientDto4 GetPatientInt(HbRestClient client, string cfPaziente)
        {
            var response = client.Execute(cfPaziente);

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<PatientDto4>(response.Content);
        }
        private void SetDocumentInt(HbRestClient client, DocumentDto document)
        {
            var response = client.Execute(document);

            ValidateResponse(response, true);
        }
        private void SetMeasureAcceptance(HbRestClient client, MeasureAcceptanceDto measureAcceptance)
        {
            var response = client.Execute(measureAcceptance);

            ValidateResponse(response, true);
        }
        private void SetNotificationInt(HbRestClient client, NotificationDto2 notification)
        {
            var response = client.Execute(notification);

            ValidateResponse(response, true);
        }
        private void SetPatientInt(HbRestClient client, PatientDto3 patient)
        {
            var response = client.Execute(patient);

            ValidateResponse(response, true);
        }

        /// <summary>
        /// The server reads this flag as the string "1" or "0", not as true or false. For example,
        /// aggiornaValori = true sends aggiorna_valori: 1.
        /// </summary>
        private Dictionary<string, string> GetHeaders(bool aggiornaValori)
        {
            string aggiorna = aggiornaValori ? "1" : "0";
            Dictionary<string, string> _headers = new Dictionary<string, string>() { { "aggiorna_valori", aggiorna } };

            return _headers;
        }
        private void SetResponseInt(HbRestClient client, ResponseDto response)
        {
            var r = client.Execute(response);

            ValidateResponse(r, true);
        }
        /// <summary>
        /// Sends only the tax code and accepts 200 or 204. The response body, if any, is ignored.
        /// </summary>
        private void ZapPatientInt(HbRestClient client, string cfPaziente)
        {
            var response = client.Execute(cfPaziente);

            ValidateResponse(response, true);
        }

        /// <summary>
        /// Verifica se la risposta ricevuta contiene un errore
        /// </summary>
        private void ValidateResponse(HbRestResponse response, bool acceptNoContent = false)
        {
            // A 401 splits in two on the status description: the exact, case-sensitive text
            // "Temporary user" raises TemporaryUserException so callers can tell that state apart.
            // Any other 401 is reported as a plain authorization failure.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                if ("Temporary user".Equals(response.StatusDescription))
                {
                    throw new TemporaryUserException();
                }
                else
                {
                    throw new NotAuthorizedException("Utente non abilitato all'utilizzo dei servizi.");
                }
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                // A 403 includes the base URL in the message, so the user can see which server
                // refused the service.
                throw new ServerErrorException("Utente non abilitato all'utilizzo del servizio richiesto.\n" + mBaseUrl);
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
            {
                throw new ServerErrorException("Servizio FTS non attivo o connessione non disponibile");
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.RequestTimeout)
            {
                throw new ServerErrorException("Il tempo massimo per la connessione al servizio FTS è stato superato");
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                // For 500 and 400 the raw response body is appended unparsed, so whatever detail
                // the server sent reaches the message. An empty body leaves only the fixed text.
                throw new ServerErrorException("Non è stato possibile elaborare la richiesta per un errore.\n" + response.Content);
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return;
            }
            else if (acceptNoContent)
            {
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return;
                }
            }


            // A non-empty ErrorMessage takes priority over the body. The response is read through
            // this property before any body is examined.
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                throw new ClientException(response.ErrorMessage);
            }
            else
            {
                // The raw body is the fallback message. If it cannot be read as a JSON object with
                // a message field, the empty catch keeps the raw text. For example, a body of "Bad
                // thing" is reported as is, while {"message":"x"} is reported as "x".
                string msg = response.Content;

                try
                {
                    // If the body is the JSON literal null, DeserializeObject returns null and
                    // reading message throws. The empty catch also swallows that, so the raw text
                    // is kept.
                    msg = JsonConvert.DeserializeObject<JsonException>(msg).message;
                }
                catch { }

                throw new ClientException(msg);
            }
        }

        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        /// <param name="baseUrl">Relative Base URL: http[s]://host:port</param>
        /// <param name="username">Username per l'accesso ai servizi FTS</param>
        /// <param name="password">Password per l'accesso ai servizi FTS</param>
        /// <param name="timeout">Tempo massimo (in millisecondi)per la richiesta al server</param>
        /// <param name="proxy">Proxy di rete da utilizzare per la chiamata alle API</param>
        public HealthBookClient(string baseUrl, string username, string password, int timeout = 0, WebProxy proxy = null) : this(baseUrl, timeout, proxy)
        {
            mUsername = username;
            mPassword = password;
        }

        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        /// <param name="baseUrl">Relative Base URL: http[s]://host:port</param>
        /// <param name="timeout">Tempo massimo (in millisecondi)per la richiesta al server</param>
        /// <param name="proxy">Proxy di rete da utilizzare per la chiamata alle API</param>
        public HealthBookClient(string baseUrl, int timeout = 0, WebProxy proxy = null)
        {
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }

            mBaseUrl = baseUrl;
            mTimeout = timeout;
            mProxy = proxy;
        }

        #region IHealthBookClient

        /// <summary>
        /// Fase di autenticazione di un utente (medico) alla FTS mediante utilizzo del token CNS
        /// </summary>
        /// <param name="authenticationToken">Token di autenticazione sotto forma di stringa B64 composta dalla concatenazione del Codice Fiscale del medico e del token invocato dalla Golem</param>
        /// <param name="codiceFiscaleMedico">Codice fiscale del medico</param>
        /// <returns>L'utente autorizzato, altrmimenti viene sollevata un'eccezione.</returns>
        public string Authorize(string authenticationToken, string codiceFiscaleMedico)
        {
            AuthorizeRequest request = new AuthorizeRequest
            {
                Token = authenticationToken,
                CfMedico = codiceFiscaleMedico
            };

            // The authorization call authenticates with the instance username and password. The
            // CNS token and the doctor's tax code travel together in the request body.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.AuthorizeEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return Authorize(client, request);
        }
        /// <summary>
        /// Cancella un messaggio inviato al medico
        /// </summary>
        /// <param name="id">Numero dell'id del messaggio da cancellare</param>
        public void DeleteNotification(int id)
        {
            // Each public method builds a new HbRestClient, so no client state is shared between
            // calls. The overloads differ only in whether they authenticate with the instance
            // username and password or with a token.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DeleteNotificationEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            DeleteNotificationInt(client, id);
        }
        /// <summary>
        /// Cancella un messaggio inviato al medico
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="id">Numero dell'id del messaggio da cancellare</param>
        public void DeleteNotification(string token, int id)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DeleteNotificationEndpoint, null, token, mProxy, mTimeout);
            DeleteNotificationInt(client, id);
        }
        /// <summary>
        /// Ottiene l'elenco dei Consensi
        /// </summary>
        /// <param name="tipo">Tipo di Consenso ("S" o "T")</param>
        /// <returns>Elenco dei consensi.</returns>
        public List<ConsensoDto> GetConsensiAttivi(string tipo)
        {
            // The consent type travels only as the tipo-consenso header. This call passes null
            // username and password, so it sends no instance credentials.
            Dictionary<string, string> _headers = new Dictionary<string, string>();
            _headers.Add("tipo-consenso", tipo);


            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.GetConsensiEndpoint, _headers, null, null, mProxy, mTimeout);
            return GetConsensiAttiviInt(client);
        }
        /// <summary>
        /// Ottiene l'elenco di tutti i consensi del medico.
        /// </summary>
        /// <returns>Elenco dei consensi del medico.</returns>
        public List<ConsensoRegistratoDto> GetConsent(string cf, string user, string pwd)
        {
            // The doctor's tax code goes in the medico_cf header, while the caller supplies the
            // user and password instead of using the instance credentials.
            Dictionary<string, string> _headers = new Dictionary<string, string>() { { "medico_cf", cf } };
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.ConsensiEndpoint, _headers, user, pwd, mProxy, mTimeout);
            return GetConsentInt(client);
        }
        /// <summary>
        /// Ottiene il medico a cui appartiene il token passato come parametro.
        /// </summary>
        /// <returns>Il medico a cui appartiene il token passato come parametro.</returns>
        public DoctorDto2 GetDoctor()
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DoctorEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetDoctorInt(client);
        }
        /// <summary>
        /// Ottiene il medico a cui appartiene il token passato come parametro.
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <returns>Il medico a cui appartiene il token passato come parametro.</returns>
        public DoctorDto2 GetDoctor(string token)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DoctorEndpoint, null, token, mProxy, mTimeout);
            return GetDoctorInt(client);
        }
        /// <summary>
        /// Uses caller-supplied credentials and does not accept 204, because the doctor is read
        /// from a 200 body.
        /// </summary>
        public DoctorDto GetDoctorByCf(string codicefiscale, string user, string pwd)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DoctorByCFEndpoint, null, user, pwd, mProxy, mTimeout);
            var response = client.Execute(codicefiscale);

            ValidateResponse(response);

            return JsonConvert.DeserializeObject<DoctorDto>(response.Content);
        }
        /// <summary>
        /// Ottiene le misure di un paziente dal cf
        /// </summary>
        /// <param name="cfPaziente">Codice fiscale del paziente di cui si vuole ottenere la lista delle misure</param>
        /// <param name="sincronizzazione">true: Considera solo le misure che sono state modificate dall'ultima richiesta di sincronizzazione</param>
        /// <param name="nonAccettate">true: Fa vedere le non accettate. FS ha poi un check se il consenso è valido o meno, per il paziente.</param>
        /// <returns>La misura richiesta</returns>
        public MisuraDto GetMeasures(string cfPaziente, bool sincronizzazione, bool nonAccettate)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.MisureEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetMeasuresInt(client, cfPaziente, sincronizzazione, nonAccettate);
        }
        /// <summary>
        /// Ottiene le misure di un paziente dal codice fiscale
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="cfPaziente">Codice fiscale del paziente di cui si vuole ottenere la lista delle misure</param>
        /// <param name="sincronizzazione">true: Considera solo le misure che sono state modificate dall'ultima richiesta di sincronizzazione</param>
        /// <param name="nonAccettate">true: Fa vedere le non accettate. FS ha poi un check se il consenso è valido o meno, per il paziente.</param>
        /// <returns>La misura richiesta</returns>
        public MisuraDto GetMeasures(string token, string cfPaziente, bool sincronizzazione, bool nonAccettate)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.MisureEndpoint, null, token, mProxy, mTimeout);
            return GetMeasuresInt(client, cfPaziente, sincronizzazione, nonAccettate);
        }
        /// <summary>
        /// Ottiene l'elenco delle notifiche associate al paziente
        /// </summary>
        /// <param name="activeOnly">Solo quelle non "cestinate"</param>
        /// <returns>La lista dei messaggi al medico.</returns>
        public List<NotificationDto2> GetNotifications(bool? activeOnly)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.GetNotificationEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetNotificationsInt(client, activeOnly);
        }
        /// <summary>
        /// Ottiene l'elenco delle notifiche associate al paziente
        /// </summary>
        /// <param name="activeOnly">Solo quelle non "cestinate"</param>
        /// <returns>La lista dei messaggi al medico.</returns>
        public List<NotificationDto2> GetNotifications(string token, bool? activeOnly)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.GetNotificationEndpoint, null, token, mProxy, mTimeout);
            return GetNotificationsInt(client, activeOnly);
        }
        /// <summary>
        /// Ottiene l'elenco dei pazienti.
        /// </summary>
        /// <returns>Elenco dei pazienti.</returns>
        public List<PatientDto4> GetPatientList()
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PatientListEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetPatientListInt(client);
        }
        /// <summary>
        /// Ottiene l'elenco dei pazienti.
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <returns>Elenco dei pazienti.</returns>
        public List<PatientDto4> GetPatientList(string token)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PatientListEndpoint, null, token, mProxy, mTimeout);
            return GetPatientListInt(client);
        }
        /// <summary>
        /// Ottiene l'elenco delle persone
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        public List<PatientDto4> GetPersonList(string token)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PersonListEndpoint, null, token, mProxy, mTimeout);
            return GetPersonListInt(client);
        }

        public List<PendingRequestSummaryDto> CheckPendingRequests()
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PendingRequestsEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return CheckPendingRequestsInt(client);
        }

        public List<PendingRequestSummaryDto> CheckPendingRequests(string token)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PendingRequestsEndpoint, null, token, mProxy, mTimeout);
            return CheckPendingRequestsInt(client);
        }

        public PendingRequestsDto GetPendingRequests(string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PendingRequestsActionEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetPendingRequestsInt(client, cfPaziente);
        }

        public PendingRequestsDto GetPendingRequests(string token, string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PendingRequestsActionEndpoint, null, token, mProxy, mTimeout);
            return GetPendingRequestsInt(client, cfPaziente);
        }

        public PendingRequestsDto GetRequests(string cfPaziente, int tipo, int? giorni)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.GetRequestsEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetRequestsInt(client, cfPaziente, tipo, giorni);
        }

        public PendingRequestsDto GetRequests(string token, string cfPaziente, int tipo, int? giorni)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.GetRequestsEndpoint, null, token, mProxy, mTimeout);
            return GetRequestsInt(client, cfPaziente, tipo, giorni);
        }

        /// <summary>
        /// Registra la risposta del paziente
        /// </summary>
        public void SetConsent(string cf, List<ConsensoRegistratoDetailDto> consent, string user, string pwd)
        {
            // Consent uploads, like the other write calls, accept either 200 or 204 as success.
            Dictionary<string, string> _headers = new Dictionary<string, string>() { { "medico_cf", cf } };
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetConsentEndpoint, _headers, user, pwd, mProxy, mTimeout);
            var response = client.Execute(consent);

            ValidateResponse(response, acceptNoContent: true);
        }
        /// <summary>
        /// Aggiorna il medico.
        /// </summary>
        public void SetDoctor(DoctorDto2 doctor, string user, string pwd)
        {
            // Uses caller-supplied credentials instead of the instance ones, and accepts 200 or
            // 204.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetDoctorEndpoint, null, user, pwd, mProxy, mTimeout);
            var response = client.Execute(doctor);

            ValidateResponse(response, true);
        }
        /// <summary>
        /// Ottiene il paziente
        /// </summary>
        /// <returns>Il paziente.</returns>
        public PatientDto4 GetPatient(string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PatientDetailEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            return GetPatientInt(client, cfPaziente);
        }
        /// <summary>
        /// Ottiene il paziente.
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <returns>Il paziente.</returns>
        public PatientDto4 GetPatient(string token, string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PatientDetailEndpoint, null, token, mProxy, mTimeout);
            return GetPatientInt(client, cfPaziente);
        }
        /// <summary>
        /// Login Service
        /// </summary>
        public string JwtLogin(string username, string password, string ruolo)
        {
            LoginCredential credentials = new LoginCredential
            {
                Username = username,
                Password = password,
                Role = ruolo
            };

            // The client authenticates with the instance credentials, while the credentials being
            // checked travel in the request body together with the role. The two sets are
            // independent.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.LoginEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            var response = client.Execute(credentials);

            ValidateResponse(response);
            TokenResponse result = JsonConvert.DeserializeObject<TokenResponse>(response.Content);

            return result.Token;
        }
        /// <summary>
        /// Registra il consenso tramite moduli pdf.
        /// </summary>
        public void SetDocument(DocumentDto document)
        {
            // The document is uploaded to the endpoint named DocumentListEndpoint, and the call
            // succeeds on either 200 or 204.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DocumentListEndpoint, null, mUsername, mPassword, mProxy, mTimeout);

            SetDocumentInt(client, document);
        }
        /// <summary>
        /// Registra il consenso tramite moduli pdf.
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        public void SetDocument(string token, DocumentDto document)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DocumentListEndpoint, null, token, mProxy, mTimeout);

            SetDocumentInt(client, document);
        }
        /// <summary>
        /// Registra il consenso alle misure.
        /// </summary>
        public void SetMeasureAcceptance(MeasureAcceptanceDto measure)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetMeasureAcceptanceEndpoint, null, mUsername, mPassword, mProxy, mTimeout);

            SetMeasureAcceptance(client, measure);
        }
        /// <summary>
        /// Registra il consenso alle misure.
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        public void SetMeasureAcceptance(string token, MeasureAcceptanceDto measure)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetMeasureAcceptanceEndpoint, null, token, mProxy, mTimeout);

            SetMeasureAcceptance(client, measure);
        }
        /// <summary>
        /// Aggiorna una notifica
        /// </summary>
        /// <param name="notification">La notifica da aggiornare sul server</param>
        public void SetNotification(NotificationDto2 notification)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetNotificationEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            SetNotificationInt(client, notification);
        }
        /// <summary>
        /// Aggiorna una notifica
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="notification">La notifica da aggiornare sul server</param>
        public void SetNotification(string token, NotificationDto2 notification)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetNotificationEndpoint, null, token, mProxy, mTimeout);
            SetNotificationInt(client, notification);
        }
        /// <summary>
        /// Modifica l' organizzazione
        /// </summary>
        /// <returns>organizzazione.</returns>
        public OrganizationDto SetOrganization(OrganizationDto organization, string user, string pwd)
        {
            // Unlike the other write calls, 204 is not accepted here, because the updated
            // organization is read back from a 200 body.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.OrganizationEndpoint, null, user, pwd, mProxy, mTimeout);
            var response = client.Execute(organization);
            ValidateResponse(response);
            return JsonConvert.DeserializeObject<OrganizationDto>(response.Content);
        }
        /// <summary>
        /// Aggiorna un paziente
        /// </summary>
        /// <param name="patient">Il paziente da aggiornare sul server</param>
        public void SetPatient(PatientDto3 patient)
        {
            // This overload keeps the default behaviour of updating existing values, by sending
            // aggiorna_valori = 1.
            SetPatient(patient, true);
        }
        /// <summary>
        /// Aggiorna un paziente
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="patient">Il paziente da aggiornare sul server</param>
        public void SetPatient(string token, PatientDto3 patient)
        {
            // Same default as the overload without a token: aggiornaValori is true.
            SetPatient(token, patient, true);
        }
        /// <summary>
        /// Aggiorna un paziente
        /// </summary>
        /// <param name="patient">Il paziente da aggiornare sul server</param>
        /// <param name="aggiornaValori">Controlla se deve aggiornare il paziente o - se esiste già - non aggiornarlo. Sia se aggiorna che se non aggiorna, gli misure e prescrizioni del paziente le salva e fa tutte le procedure annesse,</param>
        public void SetPatient(PatientDto3 patient, bool aggiornaValori)
        {
            // The update flag travels as a header, while the patient itself goes in the body.
            Dictionary<string, string> _headers = GetHeaders(aggiornaValori);

            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetPatientEndpoint, _headers, mUsername, mPassword, mProxy, mTimeout);
            SetPatientInt(client, patient);
        }
        /// <summary>
        /// Aggiorna un paziente
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="patient">Il paziente da aggiornare sul server</param>
        /// <param name="aggiornaValori">Controlla se deve aggiornare il paziente o - se esiste già - non aggiornarlo. Sia se aggiorna che se non aggiorna, gli misure e prescrizioni del paziente le salva e fa tutte le procedure annesse,</param>
        public void SetPatient(string token, PatientDto3 patient, bool aggiornaValori)
        {
            // Same header as the credential-based overload; only the authentication differs.
            Dictionary<string, string> _headers = GetHeaders(aggiornaValori);

            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetPatientEndpoint, _headers, token, mProxy, mTimeout);
            SetPatientInt(client, patient);
        }
        /// <summary>
        /// Aggiorna una persona (per la gestione del consenso della scheda sanitaria)
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="person">La persona da aggiornare sul server</param>
        public void SetPerson(string token, PatientDto person)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetPersonEndpoint, null, token, mProxy, mTimeout);
            var response = client.Execute(person);

            ValidateResponse(response, true);
        }
        /// <summary>
        /// Aggiorna una persona per la gestione del consenso della scheda sanitaria
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="person">La persona da aggiornare sul server</param>
        public void SetPersonLight(string token, PatientDto person)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PersonLightEndpoint, null, token, mProxy, mTimeout);
            var response = client.Execute(person);

            ValidateResponse(response, true);
        }
        /// <summary>
        /// Registra la risposta ad un appuntamento
        /// </summary>
        /// <param name="response">La risposta all'appuntamento</param>
        public void SetPatientResponse(ResponseDto response)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetResponseEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            SetResponseInt(client, response);
        }
        /// <summary>
        /// Registra la risposta ad un appuntamento
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="response">La risposta all'appuntamento</param>
        public void SetPatientResponse(string token, ResponseDto response)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.SetResponseEndpoint, null, token, mProxy, mTimeout);
            SetResponseInt(client, response);
        }
        /// <summary>
        /// Resetta le credenziali del paziente in occasione del dimenticato username e/o password.
        /// </summary>
        public void UsernamePasswordForgot(UserPwdForgotDto data, string user, string pwd)
        {
            // Both credential reset and password update use caller-supplied credentials and accept
            // 200 or 204.
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.UsernamePasswordForgotEndpoint, null, user, pwd, mProxy, mTimeout);
            var response = client.Execute(data);
            ValidateResponse(response, true);
        }
        /// <summary>
        /// Aggiorna la password del paziente.
        /// </summary>
        public void UpdatePassword(UsernamePasswordDto data, string user, string pwd)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.PasswordEndpoint, null, user, pwd, mProxy, mTimeout);
            var response = client.Execute(data);
            ValidateResponse(response, true);
        }
        /// <summary>
        /// Rimuove un paziente (melius: lo disattiva) dal medico
        /// </summary>
        /// <param name="cfPaziente">Codice fiscale del paziente</param>
        public void ZapPatient(string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.ZapPatientEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            ZapPatientInt(client, cfPaziente);
        }
        /// <summary>
        /// Rimuove un paziente (melius: lo disattiva) dal medico
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="cfPaziente">Codice fiscale del paziente</param>
        public void ZapPatient(string token, string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.ZapPatientEndpoint, null, token, mProxy, mTimeout);
            ZapPatientInt(client, cfPaziente);
        }
        /// <summary>
        /// Disattiva un paziente
        /// </summary>
        /// <param name="cfPaziente">Codice fiscale del paziente</param>
        public void DeactivatePatient(string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DeactivatePatientEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            // Deactivation goes through RescueOperation: it sends only the tax code and accepts
            // 200 or 204.
            RescueOperation(client, cfPaziente);
        }
        /// <summary>
        /// Disattiva un paziente
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="cfPaziente">Codice fiscale del paziente</param>
        public void DeactivatePatient(string token, string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.DeactivatePatientEndpoint, null, token, mProxy, mTimeout);
            // Same path as the credential-based overload, but authenticated with the token.
            RescueOperation(client, cfPaziente);
        }
        /// <summary>
        /// Attiva un paziente
        /// </summary>
        /// <param name="cfPaziente">Codice fiscale del paziente</param>
        public void ActivatePatient(string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.ActivatePatientEndpoint, null, mUsername, mPassword, mProxy, mTimeout);
            ActivatePatientInt(client, cfPaziente);
        }
        /// <summary>
        /// Attiva un paziente
        /// </summary>
        /// <param name="token">Token di autenticazione</param>
        /// <param name="cfPaziente">Codice fiscale del paziente</param>
        public void ActivatePatient(string token, string cfPaziente)
        {
            HbRestClient client = new HbRestClient(mBaseUrl, HbRestClient.ActivatePatientEndpoint, null, token, mProxy, mTimeout);
            ActivatePatientInt(client, cfPaziente);
        }

        #endregion
    }
}
