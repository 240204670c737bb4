/*
 * Answers patient and exemption queries by fetching the practitioner's whole patient list from the
 * "MELSARIX" instance of PatientsFactory and working on it in memory. Most query methods repeat
 * that fetch, using the practitioner mapped by GetPractitioner and GetCredentials. They then
 * compare each record's CodiceFiscale against the fiscal codes the caller passes, often with LINQ
 * set differences. GetAllPatients sorts the result into new, current and revoked patients and
 * pages each group. GetPatientsExemptionsFromRemoteService writes exemptions into the AnagPatient
 * objects it receives, and both service URLs come from application settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Eu.Teltaza.MillePatients;
using log4net;
using PatientServer.Entities;
using PatientServer.Utils;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Responses.Anag;

namespace PatientServer.Core
{
    public partial class MELSARIXCore : AbstractCore
    {
        /// <summary>
        /// Used only to log exemption counts.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(MELSARIXCore));

        internal override string GetPatientUrl()
        {
            // The AppSettings indexer returns null when the key is absent.
            return ConfigurationManager.AppSettings["melsarix.patients"];
        }

        internal override GetAllPatientsIdsResponseData GetAllPatientsIds(string url, Practitioner practitioner, List<string> ids,
            List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber)
        {
            var response = new GetAllPatientsIdsResponseData();

            return response;
        }

        internal override CorePatientResponseData GetAllPatients(string url, Practitioner practitioner,
            List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber, bool getNew,
            bool getCurrent, bool getRevoked, string accessToken, string lastDigits, Patient patient)
        {
            var response = new CorePatientResponseData();

            // The fetch passes no ids, so all filtering below happens in memory on the returned
            // list.
            var patients = PatientsFactory.GetInstance("MELSARIX")
                .GetPatientList(GetPractitioner(practitioner), GetCredentials(practitioner),
                null, 0, url, "", null);

            // Stays empty unless the caller gave no ids but did give dbIds, because only then can
            // revoked patients be found.
            var revokedIds = new List<string>();

            //SE ABBIAMO PASSATO GLI ID ANCHE DALL'APP PRENDIAMO QUELLI
            if (ids != null && ids.Count > 0)
                patients =
                        patients.FindAll(p => ids.Contains(p.CodiceFiscale)).ToList();

            //ALTRIMENTI PRENDIAMO TUTTI LA LISTA E PER FARE IL GIOCO DELLE OPERAZIONI INSIEMISTICHE.
            if (ids == null || ids.Count == 0)
            {
                // With no ids from the caller, every remote fiscal code becomes a candidate.
                ids = patients.Select(p => p.CodiceFiscale).ToList();
                if (dbIds != null)
                {
                    // Three set differences split the codes. With remote {A,B,C} and dbIds {B,D},
                    // revoked is {D} (stored but gone remotely), ids becomes the new codes {A,C},
                    // and dbIds keeps the current {B}. Revoked must be computed first, while ids
                    // and dbIds are still untouched.
                    revokedIds = dbIds.Except(ids).ToList();
                    ids = ids.Except(dbIds).ToList();
                    dbIds = dbIds.Except(revokedIds).ToList();
                }
            }

            if (elementsPerPage != null && pageNumber != null)
            {

                // idDiff is the exclusive end index of the requested zero-based page, and diff is
                // how many items remain past it, negative when the page runs off the end.
                var idDiff = ((int) pageNumber + 1)*(int) elementsPerPage;

                var diff = ids.Count - idDiff;
                // With 25 ids and 10 per page, page 1 gives idDiff 20 and diff 5, so a full slice
                // starts at index 10. Page 2 gives diff -5, so the next branch takes 5 items from
                // index 20. Page 3 gives diff -15 and an empty list.
                if (diff >= 0)
                {
                    // Sorting with string.CompareTo before slicing makes the page contents depend
                    // only on the set of codes, and lists are sorted only when a slice is taken.
                    ids.Sort((i1, i2) => i1.CompareTo(i2));
                    ids = ids.GetRange(((int) pageNumber)*(int) elementsPerPage, (int) elementsPerPage);
                }
                else if (Math.Abs(diff) < elementsPerPage)
                {
                    ids.Sort((i1, i2) => i1.CompareTo(i2));
                    ids = ids.GetRange(((int) pageNumber)*(int) elementsPerPage,
                        (int) elementsPerPage - Math.Abs(diff));
                }
                else
                    ids = new List<string>();
                // dbIds and revokedIds are paged on their own by the same rule, so each group's
                // page is cut from its own sorted list.
                if (dbIds != null)
                {
                    diff = dbIds.Count - idDiff;
                    if (diff >= 0)
                    {
                        dbIds.Sort((i1, i2) => i1.CompareTo(i2));
                        dbIds = dbIds.GetRange(((int) pageNumber)*(int) elementsPerPage, (int) elementsPerPage);
                    }
                    else if (Math.Abs(diff) < elementsPerPage)
                    {
                        dbIds.Sort((i1, i2) => i1.CompareTo(i2));
                        dbIds = dbIds.GetRange(((int) pageNumber)*(int) elementsPerPage,
                            (int) elementsPerPage - Math.Abs(diff));
                    }
                    else
                        dbIds = new List<string>();
                }

                diff = revokedIds.Count - idDiff;
                if (diff >= 0)
                {
                    revokedIds.Sort((i1, i2) => i1.CompareTo(i2));
                    revokedIds = revokedIds.GetRange(((int) pageNumber)*(int) elementsPerPage, (int) elementsPerPage);
                }
                else if (Math.Abs(diff) < elementsPerPage)
                {
                    revokedIds.Sort((i1, i2) => i1.CompareTo(i2));
                    revokedIds = revokedIds.GetRange(((int) pageNumber)*(int) elementsPerPage,
                        (int) elementsPerPage - Math.Abs(diff));
                }
                else
                    revokedIds = new List<string>();
            }

            //RECUPERO I PAZIENTI
            if (getCurrent && dbIds != null && dbIds.Count > 0)
            {
                // Maps the remote records whose codes survived filtering and paging, then orders
                // them by FiscalCode.
                response.DbPatients =
                    patients.FindAll(p => dbIds.Contains(p.CodiceFiscale)).Select(p => AnagPatientUtils.MapFromCommons(p)).ToList();

                response.DbPatients.Sort((p1, p2) => p1.FiscalCode.CompareTo(p2.FiscalCode));
            }
            if (getNew && ids != null && ids.Count > 0)
            {
                response.NewPatients =
                patients.FindAll(p => ids.Contains(p.CodiceFiscale)).Select(p => AnagPatientUtils.MapFromCommons(p)).ToList();

                response.NewPatients.Sort((p1, p2) => p1.FiscalCode.CompareTo(p2.FiscalCode));
            }
            if (getRevoked && revokedIds != null && revokedIds.Count > 0)
            {
                // Revoked codes are absent from the remote list, so these patients carry only
                // their fiscal code.
                response.RevokedPatients = revokedIds.Select(rid => new AnagPatient
                {
                    FiscalCode = rid
                }).ToList();

                response.RevokedPatients.Sort((p1, p2) => p1.FiscalCode.CompareTo(p2.FiscalCode));
            }

            //MI RECUPERO LE ESENZIONI
            if (fullDetails && (getNew || getCurrent))
            {
                var exemptionUrl = GetExemptionUrl();
                // Both groups go through one exemption lookup, and the helper adds exemptions to
                // these same objects.
                var allPatients = response.DbPatients.Concat(response.NewPatients).ToList();
                allPatients = GetPatientsExemptionsFromRemoteService(exemptionUrl, practitioner, allPatients);

                // Splits the enriched list back into the two groups by matching fiscal codes
                // against the lists built above.
                response.DbPatients = allPatients.FindAll(p => response.DbPatients.Select(p1 => p1.FiscalCode).Contains(p.FiscalCode)).ToList();
                response.NewPatients = allPatients.FindAll(p => response.NewPatients.Select(p1 => p1.FiscalCode).Contains(p.FiscalCode)).ToList();
            }
            
            return response;
        }

        internal override List<AnagPatient> GetRemotePatients(string url, Practitioner practitioner, List<string> ids,
            bool fullDetails)
        {
            // Fetches the full remote list, which ids, if given, narrow afterwards.
            var patientsFromMelsarix = PatientsFactory.GetInstance("MELSARIX")
                .GetPatientList(GetPractitioner(practitioner), GetCredentials(practitioner),
                null, 0, url, "", null);
            
            List<string> notFoundedIds = null;
            if (ids != null)
            {
                // Holds the codes the caller asked for that the remote list lacks. When ids is
                // null, nothing is reported missing and every remote patient is returned.
                notFoundedIds =
                    ids.Except(patientsFromMelsarix.Select(p => p.CodiceFiscale)).ToList();
                patientsFromMelsarix =
                    patientsFromMelsarix.FindAll(patient => ids.Contains(patient.CodiceFiscale));
            }

            var patients = patientsFromMelsarix.Select(patient => AnagPatientUtils.MapFromCommons(patient)).ToList();
            if (fullDetails)
            {
                var exemptionUrl = GetExemptionUrl();
                // The return value is ignored because the helper writes exemptions into the passed
                // objects.
                GetPatientsExemptionsFromRemoteService(exemptionUrl, practitioner, patients);
            }

            if (notFoundedIds != null)
                patients.AddRange(notFoundedIds.Select(id => { return AnagPatientUtils.BuildAnagPatient(null, id); }));

            return patients;
        }

        internal override CorePatientResponseData GetRemoteNewPatientList(string url, Practitioner practitioner, List<string> ids)
        {
            var patients = PatientsFactory.GetInstance("MELSARIX")
                .GetPatientList(GetPractitioner(practitioner), GetCredentials(practitioner),
                null, 0, url, "", null);

            // Keeps remote patients whose codes the caller does not have yet, and ids must not be
            // null here.
            var filteredPatientList = patients.FindAll(patient => ids.Contains(patient.CodiceFiscale) == false);

            var newPatientListMelsarixIds = patients.Select(pat => pat.CodiceFiscale).ToList();
            // Collects passed codes missing from the remote list, which become the second tuple
            // item. For remote {A,B} and ids {B,C}, the result is patients [A] and codes [C].
            var newId =
                ids.Except(newPatientListMelsarixIds)
                    .ToList();

            return new CorePatientResponseData()
            {
                NewAndRevokedPatients = Tuple.Create(filteredPatientList.Select(patient => AnagPatientUtils.MapFromCommons(patient)).ToList(), newId)
            };
        }

        internal override CorePatientResponseData CheckRemoteNewPatients(string url, Practitioner practitioner, List<string> ids)
        {
            var result = new CorePatientResponseData();

                // Only the fiscal codes are kept, since the check compares code lists.
                var pazientiMelsarix = PatientsFactory.GetInstance("MELSARIX")
                .GetPatientList(GetPractitioner(practitioner), GetCredentials(practitioner),
                null, 0, url, "", null).Select(p => p.CodiceFiscale).ToList();

                //RICHECCO SE GLI ID PASSATI SONO REVOCATI O NUOVI
                // DESCRIZIONE: prendo gli id di tutti i pazienti e confronto con quelli passati dall'app, 
                //              se sono diversi prendo i dati da portale e analizzo i dati.
                if (pazientiMelsarix.Count != ids.Count)
                {
                    // A different count already proves a difference, so the set comparison is
                    // skipped.
                    result.HasNewOrRevoked = true;
                    return result;
                }

                // Equal counts can still hide changes: remote {A,B} against ids {B,C} gives new
                // {A} and revoked {C}. Except works on distinct values, so a repeated code counts
                // once.
                var newIds = pazientiMelsarix.Except(ids).ToList();
                var revokedIds = ids.Except(pazientiMelsarix).ToList();

                result.HasNewOrRevoked = newIds.Count != 0 || revokedIds.Count != 0;

            return result;
        }//FINE

        /// <summary>
        /// Recupera la url per l'accesso al servizio delle esenzioni negli ambienti melsarix
        /// </summary>
        /// <returns></returns>
        internal override string GetExemptionUrl()
        {
            return ConfigurationManager.AppSettings["melsarix.exemptions"];
        }

        /// <summary>
        /// Recupera le esenzioni per tutti i cittadini dal portale melsarix delle regioni
        /// </summary>
        /// <param name="url"></param>
        /// <param name="practitioner"></param>
        /// <param name="patients"></param>
        private static List<AnagPatient> GetPatientsExemptionsFromRemoteService(string url,
            Practitioner practitioner, List<AnagPatient> patients)
        { 
            // The request carries no patient ids, so exemptions are matched to patients here by
            // fiscal code.
            var exemptions = PatientsFactory.GetInstance("MELSARIX")
                .GetExemptionList(GetPractitioner(practitioner), GetCredentials(practitioner),
                null, 0, url, "", null);

            if (exemptions != null && exemptions.Count != 0)
            {
                foreach (var eop in exemptions)
                {
                    // Only the first patient with a matching code gets the exemption, and
                    // exemptions matching no passed patient are dropped.
                    var patient = patients.FirstOrDefault(p => p.FiscalCode.Equals(eop.Patient.CodiceFiscale));
                    if (patient != null)
                    {
                        patient.Exemptions.Add(ExemptionUtils.MapFromCommons(eop));
                    }
                }
            }
            // The null-conditional counts let this log line run even when the exemption list is
            // null.
            logger.InfoFormat("{0} exemptions found about {1} patients", exemptions?.Count, patients?.Count);
            // Returns the same list instance it was given, now holding the added exemptions.
            return patients;
        }

        /// <summary>
        /// Cerca all'esterno le esenzioni relative ai cittadini passati
        /// </summary>
        /// <param name="url"></param>
        /// <param name="practitioner"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        internal override CorePatientResponseData GetRemotePatientsExemptions(string url, Practitioner practitioner,
            List<string> ids)
        {
            // Builds bare patients from the codes alone so the helper has objects to attach
            // exemptions to. The given url is used as passed rather than GetExemptionUrl.
            var patients = ids.Select(id =>
            { return AnagPatientUtils.BuildAnagPatient(null, id); }).ToList();

            var resp = new CorePatientResponseData()
            {
                Patients = GetPatientsExemptionsFromRemoteService(url,practitioner,patients)
             };
            return resp;
        }

        /// <summary>
        /// Mappa un oggetto di tipo RemoteServicesCommons.Models.Practitioner in un oggetto di tipo MilleCommons.Beans.Practitioner
        /// </summary>
        /// <param name="practitioner">Utente</param>
        /// <returns>MilleCommons.Beans.Practitioner</returns>
        private static Eu.Teltaza.MilleCommons.Beans.Practitioner GetPractitioner(RemoteServicesCommons.Models.Practitioner practitioner)
        {
            // Only the region and ASL codes are copied.
            return new Eu.Teltaza.MilleCommons.Beans.Practitioner()
            {
                CodiceRegione = practitioner.CountyCode,
                CodiceAsl = practitioner.ASLCode
            };
        }

        private static Eu.Teltaza.MilleCommons.Beans.Credentials GetCredentials(RemoteServicesCommons.Models.Practitioner practitioner)
        {
            // practitioner.Credentials must be set, or this throws.
            return new Eu.Teltaza.MilleCommons.Beans.Credentials()
            {
                Username = practitioner.Credentials.Username,
                Password = practitioner.Credentials.Password,
                Pincode = practitioner.Credentials.Pincode
            };
        }
    }
}
