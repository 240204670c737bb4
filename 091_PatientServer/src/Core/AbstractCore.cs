/*
 * Provides the shared base for county-specific patient lookups. Each public method asks a subclass
 * hook for an endpoint URL (patients, exemptions or movements), logs the request and calls the
 * matching abstract remote method. It then logs a count from the result and returns that result
 * unchanged. Subclasses supply both the URLs and the remote calls, and can use either the
 * inherited SOAPManager or the static GetRemoteObject helper, which runs a blocking HTTP GET and
 * deserializes an XML body into the requested type.
 */
using CommonUtils.Utils.SOAP;
using log4net;
using PatientServer.Entities;
using RemoteServicesCommons.Exceptions.ErrorMappers;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Responses.Anag;
using System.Collections.Generic;
using System.IO;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net;
using System.Text;
using RemoteServicesCommons.Exceptions;
using System.Xml.Serialization;

namespace PatientServer.Core
{
    /// <summary>
    /// Every subclass must implement all abstract members below; the public wrappers only log
    /// around the overrides and never cache or alter what those overrides return.
    /// </summary>
    public abstract class AbstractCore
    {
        /// <summary>
        /// Created per instance for subclasses to make SOAP calls through, as NornezaCore does in
        /// GetAllPatients; no method in this class uses it.
        /// </summary>
        protected SOAPManager soapManager = new SOAPManager();
        /// <summary>
        /// Static and tied to AbstractCore, so the wrapper log lines appear under this type even
        /// when a subclass also has its own logger.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractCore));

        /// <summary>
        /// GetPatientUrl feeds the single-patient, patient-list, new-patient and check calls, while
        /// GetExemptionUrl and GetMovementUrl feed the exemption and last choice/revocation calls.
        /// </summary>
        internal abstract string GetPatientUrl();

        internal abstract List<AnagPatient> GetRemotePatients(string url, Practitioner practitioner, List<string> ids, bool fullDetails);
        internal abstract GetAllPatientsIdsResponseData GetAllPatientsIds(string url, Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber);
        internal abstract CorePatientResponseData GetAllPatients(string url, Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber, bool getNew, bool getCurrent, bool getRevoked, string accessToken, string lastDigits, RemoteServicesCommons.Models.Patient patient);
        internal abstract CorePatientResponseData GetRemoteNewPatientList(string url, Practitioner practitioner, List<string> ids);
        internal abstract CorePatientResponseData CheckRemoteNewPatients(string url, Practitioner practitioner, List<string> ids);
        internal abstract string GetExemptionUrl();
        internal abstract CorePatientResponseData GetRemotePatientsExemptions(string url, Practitioner practitioner, List<string> ids);
        internal abstract string GetMovementUrl();
        /// <summary>
        /// Both GetLastChoice and GetLastRevocation pass the literal "CodiceFiscale" as param.
        /// </summary>
        internal abstract List<AnagPatient> GetRemoteLastChoice(string url, Practitioner practitioner, List<string> ids, string param);
        internal abstract List<AnagPatient> GetRemoteLastRevocation(string url, Practitioner practitioner, List<string> ids, string param);

        /// <summary>
        /// Unlike the other remote calls, this one is public and takes no URL, so an override must
        /// find its own endpoint.
        /// </summary>
        public abstract CorePatientResponseData GetPatientMpi(Practitioner practitioner, string fiscalCode);

        public AnagPatient GetSinglePatient(Practitioner practitioner, string id, bool fullDetails)
        {
            // A null or empty id is rejected before any URL lookup or remote call.
            if (string.IsNullOrEmpty(id))
            {
                throw new System.Exception("Patient id cannot be empty");
            }

            string url = GetPatientUrl();

            logger.InfoFormat("Retrieving single patient '{0}' from {1} for practitioner {2} {3}", id, url, practitioner?.Name, practitioner?.Surname);
            // Wraps the id in a one-element list and keeps only element [0], which throws if the
            // override returns an empty list; a null entry is logged as NOT found and returned as
            // null.
            AnagPatient patient = GetRemotePatients(url, practitioner, new List<string> { id }, fullDetails)[0];
            logger.InfoFormat("Patient '{0}' {1}found from {2} for practitioner {3} {4}", id, (patient == null) ? "NOT " : string.Empty, url, practitioner?.Name, practitioner?.Surname);
            return patient;
        }

        public CorePatientResponseData GetPatients(Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber, bool getNew, bool getCurrent, bool getRevoked, string accessToken, string lastDigits, RemoteServicesCommons.Models.Patient patient)
        {
            string url = GetPatientUrl();

            logger.InfoFormat("Retrieving patients from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var patients = GetAllPatients(url, practitioner, ids, dbIds, fullDetails, elementsPerPage, pageNumber, getNew, getCurrent, getRevoked, accessToken, lastDigits, patient);
            // The ?? guard logs 0 instead of throwing when the response has no NewPatients list.
            logger.InfoFormat("{0} patients found from {1} for practitioner {2} {3}", (patients.NewPatients ?? new List<AnagPatient>()).Count, url, practitioner?.Name, practitioner?.Surname);
            return patients;
        }

        /// <summary>
        /// Asks for new, current and revoked patients together by passing true for all three flags.
        /// </summary>
        public CorePatientResponseData GetPatients(Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber, string accessToken, string lastDigits, RemoteServicesCommons.Models.Patient patient)
        {
            return GetPatients(practitioner, ids, dbIds, fullDetails, elementsPerPage, pageNumber, true, true, true, accessToken, lastDigits, patient);
        }

        public List<AnagPatient> GetPatients(Practitioner practitioner, List<string> ids, bool fullDetails)
        {
            var url = GetPatientUrl();

            logger.InfoFormat("Retrieving patients from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var patients = GetRemotePatients(url, practitioner, ids, fullDetails);
            // patients?.Count logs an empty value rather than throwing when the override returns
            // null.
            logger.InfoFormat("{0} patients found from {1} for practitioner {2} {3}", patients?.Count, url, practitioner?.Name, practitioner?.Surname);
            return patients;
        }

        public CorePatientResponseData GetPatientsExemptions(Practitioner practitioner, List<string> ids)
        {
            var url = GetExemptionUrl();

            logger.InfoFormat("Retrieving exemptions from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var response = GetRemotePatientsExemptions(url, practitioner, ids);
            // The override must return a non-null response because response.Patients is read
            // directly; a null Patients list just logs an empty count.
            logger.InfoFormat("{0} patients with exemptions found from {1} for practitioner {2} {3}", response.Patients?.Count, url, practitioner?.Name, practitioner?.Surname);
            return response;
        }

        public CorePatientResponseData GetNewPatientList(Practitioner practitioner, List<string> ids)
        {
            var url = GetPatientUrl();

            logger.InfoFormat("Retrieving new and revoked patients from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var response = GetRemoteNewPatientList(url, practitioner, ids);
            // The new and revoked counts come from two separate lists on the same response.
            logger.InfoFormat("{0} new patients found from {1} for practitioner {2} {3}", response.NewPatients?.Count, url, practitioner?.Name, practitioner?.Surname);
            logger.InfoFormat("{0} revoked patients found from {1} for practitioner {2} {3}", response.RevokedPatients?.Count, url, practitioner?.Name, practitioner?.Surname);
            return response;
        }

        public CorePatientResponseData HasNewOrRevoked(Practitioner practitioner, List<string> ids)
        {
            var url = GetPatientUrl();

            logger.InfoFormat("Checking the existence of new patients from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var hasNew = CheckRemoteNewPatients(url, practitioner, ids);
            logger.InfoFormat("New patients found from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            return hasNew;
        }

        public List<AnagPatient> GetLastRevocation(Practitioner practitioner, List<string> ids)
        {
            var url = GetMovementUrl();

            logger.InfoFormat("Retrieving last revocations from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var patients = GetRemoteLastRevocation(url, practitioner, ids, "CodiceFiscale");
            logger.InfoFormat("{0} last revocations found from {1} for practitioner {2} {3}", patients?.Count, url, practitioner?.Name, practitioner?.Surname);
            return patients;
        }

        public List<AnagPatient> GetLastChoice(Practitioner practitioner, List<string> ids)
        {
            var url = GetMovementUrl();

            logger.InfoFormat("Retrieving last choices from {0} for practitioner {1} {2}", url, practitioner?.Name, practitioner?.Surname);
            var patients = GetRemoteLastChoice(url, practitioner, ids, "CodiceFiscale");
            logger.InfoFormat("{0} last choices found from {1} for practitioner {2} {3}", patients?.Count, url, practitioner?.Name, practitioner?.Surname);
            return patients;
        }

        /// <summary>
        /// urlParameters is resolved against url as the base address. The XML body is deserialized
        /// into T with XmlSerializer, and a non-success status or a parse failure reaches the
        /// caller as an exception.
        /// </summary>
        internal static T GetRemoteObject<T>(string url, string urlParameters, string user, string password)
        {
            logger.Info(urlParameters);

            // Uses a new HttpClient for each call, disposed on return; the 10-minute timeout
            // limits each request.
            using (HttpClient client = new HttpClient())
            {
                client.BaseAddress = new System.Uri(url);
                client.Timeout = System.TimeSpan.FromMinutes(10);
                // Asks for XML to match the XmlSerializer used below.
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));

                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, urlParameters))
                {
                    // Basic authentication is added only when both user and password are
                    // non-empty; otherwise the request carries no Authorization header.
                    if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
                    {
                        string credentials = string.Concat(user, ":", password);
                        // The header value is the Base64 of the UTF-8 bytes of user:password. For
                        // example, user "a" and password "b" encode "a:b".
                        string credentialsIn64 = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
                        request.Headers.Authorization = new AuthenticationHeaderValue("Basic", credentialsIn64);
                    }

                    // .Result blocks the thread until the response arrives or the timeout fires,
                    // and a failure comes back wrapped in an AggregateException.
                    using (HttpResponseMessage response = client.SendAsync(request).Result)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string responseStr = response.Content.ReadAsStringAsync().Result;
                            logger.Info(responseStr);
                            using (StringReader strReader = new StringReader(responseStr))
                            {
                                try
                                {
                                    var ser = new XmlSerializer(typeof(T));
                                    return (T)ser.Deserialize(strReader);
                                }
                                catch (System.Exception serializationException)
                                {
                                    // A fresh GUID prefixes the three error lines so the request,
                                    // raw body and exception can be matched in the log; throw;
                                    // rethrows the original exception with its stack trace.
                                    var guid = System.Guid.NewGuid().ToString();
                                    logger.Error(guid + ": Request generating error: " + request.Method + " " + new System.Uri(client.BaseAddress, request.RequestUri));
                                    logger.Error(guid + ": Error parsing xml: " + responseStr);
                                    logger.Error(guid + ": Exception: " + serializationException);
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            // A non-success status throws with its code, reason phrase and both
                            // URL parts, giving a message such as "404 (Not Found) - url: ... -
                            // urlParameters: ..."; the body is not read.
                            throw new System.Exception(string.Format("{0} ({1}) - url: {2} - urlParameters: {3}", (int)response.StatusCode, response.ReasonPhrase, url, urlParameters));
                        }
                    }
                }
            }
        }
    }
}
