/*
 * Loads a practitioner's patients from remote services whose URLs and credentials are read from
 * appSettings keys prefixed "brinoria.". GetCurrentPatientsMpis lists the patient ids currently
 * assigned to the practitioner, and callers compare that list with ids already stored to split
 * them into new, still-current and revoked groups. For the ids to be loaded, GetLastMovement takes
 * the latest IN and OUT movement per patient from the past year. The private
 * GetPatientsFromRemoteService then downloads each patient in parallel, merges those movement
 * dates in, and retries failed ids for up to five rounds. Exemption lookups use the same parallel
 * retry pattern.
 */
using CommonUtils;
using log4net;
using PatientServer.Entities;
using PatientServer.Utils;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Responses.Anag;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;

namespace PatientServer.Core
{
    public class BRINORIACore : AbstractCore
    {
        static readonly ILog logger = LogManager.GetLogger(typeof(BRINORIACore));

        internal override string GetPatientUrl()
        {
            return ConfigurationManager.AppSettings["brinoria.patients"];
        }

        /// <summary>
        /// Convenience overload: it fetches the practitioner's choice (IN) and revocation (OUT)
        /// movements for the given ids first, then delegates to the overload that downloads and
        /// merges patient records.
        /// </summary>
        private List<AnagPatient> GetPatientsFromRemoteService(Practitioner practitioner, List<string> ids, string param)
        {
            var movementUrl = ConfigurationManager.AppSettings["brinoria.movements"];

            // Both movement lists must be built with the same param as the patient lookup, because
            // GetLastMovement matches movements against ids by AssistitoCentraleId or by
            // CodiceFiscale depending on it.
            var movementsIn = GetRemoteLastChoice(movementUrl, practitioner, ids, param);
            var movementsOut = GetRemoteLastRevocation(movementUrl, practitioner, ids, param);
            return GetPatientsFromRemoteService(ids, param, movementsIn, movementsOut);
        }

        /// <summary>
        /// Downloads every id in up to five rounds. Each round runs in parallel and collects the
        /// ids whose request threw, and only those ids are retried in the next round. Ids whose
        /// response has a null AssistitoCentraleId are skipped without counting as errors, so they
        /// are neither retried nor returned. If ids still remain after round five, the method
        /// throws instead of returning a partial list.
        /// </summary>
        private List<AnagPatient> GetPatientsFromRemoteService(List<string> ids, string param,
            List<AnagPatient> movementsIn, List<AnagPatient> movementsOut)
        {
            // A concurrent dictionary, because the Parallel.ForEach body writes to it from many
            // threads, and keying by the requested id prevents duplicates across retry rounds.
            var patients = new ConcurrentDictionary<string, AnagPatient>();
            var assistitoUrl = ConfigurationManager.AppSettings["brinoria.exemptions"];
            var userExemption = ConfigurationManager.AppSettings["brinoria.user"];
            var passwordExemption = ConfigurationManager.AppSettings["brinoria.password"];

            logger.Info("About to download " + ids.Count + " patients");

            for (int i = 0; i < 5; i++)
            {
                var errors = new ConcurrentBag<string>();

                try
                {
                    Parallel.ForEach(ids, (id) =>
                    {
                        // Blank ids are ignored. An id already stored from an earlier round is not
                        // requested again.
                        if (String.IsNullOrWhiteSpace(id) || patients.ContainsKey(id)) return;

                        // param names the query field, so the same id list can be looked up either
                        // by CodiceFiscale or by AssistitoCentraleId.
                        var parameters = "?" + param + "=" + id;
                        try
                        {
                            var assistito = GetRemoteObject<AssistitoResponseData>(assistitoUrl, parameters, userExemption, passwordExemption);
                            if (assistito.AssistitoCentraleId == null)
                                return;

                            var patient = AnagPatientUtils.MapFromAssistitoResponse(assistito);

                            // Movements are matched by FiscalCode from the mapped patient, not by
                            // the requested id, so this join works whichever param was used for
                            // the lookup.
                            var movementIn = movementsIn.Find(m => m.FiscalCode == patient.FiscalCode);
                            if (movementIn != null)
                            {
                                patient.PractitionerChoiceDate = movementIn.PractitionerChoiceDate;
                                patient.SSNAssistanceEndDate = movementIn.SSNAssistanceEndDate;
                            }
                            var movementOut = movementsOut.Find(m => m.FiscalCode == patient.FiscalCode);
                            if (movementOut != null)
                            {
                                // A revocation is applied only if there is no choice date or the
                                // choice is older than the revocation. For example, a choice on 1
                                // March and a revocation on 1 February means the patient re-chose
                                // the practitioner, so no revocation date is set. DeceaseDate is
                                // copied whenever an OUT movement exists.
                                if (patient.PractitionerChoiceDate == null || patient.PractitionerChoiceDate < movementOut.PractitionerRevocationDate)
                                {
                                    patient.PractitionerRevocationDate = movementOut.PractitionerRevocationDate;
                                }
                                patient.DeceaseDate = movementOut.DeceaseDate;
                            }
                            patients.TryAdd(id, patient);
                        }
                        catch (Exception e)
                        {
                            // Failures are recorded rather than rethrown, so one bad id does not
                            // stop the others in the same round.
                            errors.Add(id);
                            logger.Error("Exception while retrieving data for patient with id " + id, e);
                        }
                    });
                }
                catch (AggregateException ae)
                {
                    // Numbers each flattened inner exception in the log, then rethrows, which ends
                    // all remaining retry rounds.
                    var j = 1;
                    foreach (var e in ae.Flatten().InnerExceptions)
                        logger.Error(j++ + ") Error during parallel execution: ", e);

                    throw;
                }

                // The next round's input is only the ids that failed in this round. With no
                // failures the loop stops early.
                ids = new List<string>(errors);

                if (errors.Count == 0)
                    break;
            }

            logger.Info("Patients downloaded successfully");

            // A non-empty list here means some ids failed in all five rounds.
            if (ids.Count != 0)
                throw new Exception(string.Format("Some patients were not processed; {0} left", ids.Count));

            return patients.Values.ToList();
        }

        /// <summary>
        /// Looks up a single patient by fiscal code. The Mpi is null if the remote service returned
        /// no patient for it.
        /// </summary>
        public override CorePatientResponseData GetPatientMpi(Practitioner practitioner, string fiscalCode)
        {
            var ids = new List<string> {fiscalCode};
            var patients = GetPatientsFromRemoteService(practitioner, ids, "CodiceFiscale");

            return new CorePatientResponseData
            {
                PatientMpi = patients.FirstOrDefault()?.Mpi
            };
        }

        /// <summary>
        /// Returns the remote ids of the patients currently assigned to the practitioner,
        /// identified by the practitioner's FiscalCode. Blank entries are dropped.
        /// </summary>
        static List<string> GetCurrentPatientsMpis(string url, Practitioner practitioner)
        {
            var user = ConfigurationManager.AppSettings["brinoria.user"];
            var password = ConfigurationManager.AppSettings["brinoria.password"];

            var parameters = "?MedicoBaseCodiceFiscale=" + practitioner.FiscalCode;

            var ids = GetRemoteObject<AssistitiElencoResponseData>(url, parameters, user, password).AssistitoCentraleId
                .Select(p => p.Text)
                .Where(p => !String.IsNullOrWhiteSpace(p)).ToList();
            return ids;
        }

        /// <summary>
        /// When ids is null, the practitioner's current remote list is compared with dbIds.
        /// Example: remote {A,B,C} and db {B,C,D} give NewIds {A}, RevokedIds {D} and DbIds {B,C}.
        /// When ids is supplied, it is returned unchanged as NewIds and dbIds is passed through as
        /// given.
        /// </summary>
        internal override GetAllPatientsIdsResponseData GetAllPatientsIds(string url, Practitioner practitioner,
            List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber)
        {

           var response = new GetAllPatientsIdsResponseData();
            var exceptionIds = new List<string>();

            if (ids == null)
            {
                ids = GetCurrentPatientsMpis(url, practitioner);

                if (dbIds != null)
                {
                    // These three set differences must run in this order: exceptionIds and the new
                    // ids both need the original dbIds, and dbIds is narrowed last.
                    exceptionIds = dbIds.Except(ids).ToList();
                    ids = ids.Except(dbIds).ToList();
                    dbIds = dbIds.Except(exceptionIds).ToList();
                }
            }

            response.NewIds = ids;
            response.RevokedIds = exceptionIds;
            response.DbIds = dbIds;
            return response;
        }

        /// <summary>
        /// Splits ids into new, current (dbIds) and revoked groups, pages each group independently,
        /// and downloads the groups selected by getNew, getCurrent and getRevoked. When explicit
        /// ids are given, they are looked up by CodiceFiscale and revokedIds stays empty. Otherwise
        /// the practitioner's current remote list is used and the lookup is by AssistitoCentraleId.
        /// </summary>
        internal override CorePatientResponseData GetAllPatients(string url, Practitioner practitioner,
            List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber,
            bool getNew, bool getCurrent, bool getRevoked, string accessToken,
            string lastDigits, Patient patient)
        {
            var response = new CorePatientResponseData();

            logger.Debug("searching for patients. Page " + pageNumber + ", with " + elementsPerPage + " elements per page");

            var revokedIds = new List<string>();
            var param = "CodiceFiscale";

            if ((ids == null) || (ids.Count == 0))
            {
                param = "AssistitoCentraleId";
                ids = GetCurrentPatientsMpis(url, practitioner);

                if (dbIds != null)
                {
                    // Stored ids missing from the practitioner's current remote list count as
                    // revoked and are removed from dbIds.
                    revokedIds = dbIds.Except(ids).ToList();
                    dbIds = dbIds.Except(revokedIds).ToList();
                }
            }
            if (dbIds != null)
            {
                // New ids are those not already stored, whichever way ids was obtained.
                ids = ids.Except(dbIds).ToList();
            }

            if (elementsPerPage != null && pageNumber != null)
            {
                // Paging is zero-based. Example with 25 ids, 10 per page: page 0 gives last 10,
                // remaining 15, elements 0 to 9. Page 2 gives last 30, remaining -5, which falls
                // in the partial branch and takes 5 elements from index 20. Page 3 gives remaining
                // -15, which is an empty page.
                var lastElement = (pageNumber.Value + 1) * elementsPerPage.Value;
                var remainedElements = ids.Count - lastElement;

                if (remainedElements >= 0)
                {
                    // Sorting before taking the range keeps page contents stable from one call to
                    // the next.
                    ids.Sort((i1, i2) => i1.CompareTo(i2));
                    ids = ids.GetRange(pageNumber.Value * elementsPerPage.Value, elementsPerPage.Value);
                }
                else if (Math.Abs(remainedElements) < elementsPerPage.Value)
                {
                    ids.Sort((i1, i2) => i1.CompareTo(i2));
                    ids = ids.GetRange(pageNumber.Value * elementsPerPage.Value, elementsPerPage.Value - Math.Abs(remainedElements));
                }
                else
                {
                    ids = new List<string>();
                }

                //DB
                if (dbIds != null)
                {
                    // The stored ids are paged with the same page number and size as the new ids,
                    // independently of them.
                    remainedElements = dbIds.Count - lastElement;

                    if (remainedElements >= 0)
                    {
                        dbIds.Sort((i1, i2) => i1.CompareTo(i2));
                        dbIds = dbIds.GetRange(pageNumber.Value * elementsPerPage.Value, elementsPerPage.Value);
                    }
                    else if (Math.Abs(remainedElements) < elementsPerPage.Value)
                    {
                        dbIds.Sort((i1, i2) => i1.CompareTo(i2));
                        dbIds = dbIds.GetRange(pageNumber.Value * elementsPerPage.Value, elementsPerPage.Value - Math.Abs(remainedElements));
                    }
                    else
                    {
                        dbIds = new List<string>();
                    }
                }

                //Revoked
                remainedElements = revokedIds.Count - lastElement;

                if (remainedElements >= 0)
                {
                    revokedIds.Sort((i1, i2) => i1.CompareTo(i2));
                    revokedIds = revokedIds.GetRange(pageNumber.Value * elementsPerPage.Value, elementsPerPage.Value);
                }
                else if (Math.Abs(remainedElements) < elementsPerPage.Value)
                {
                    revokedIds.Sort((i1, i2) => i1.CompareTo(i2));
                    revokedIds = revokedIds.GetRange(pageNumber.Value * elementsPerPage.Value, elementsPerPage.Value - Math.Abs(remainedElements));
                }
                else
                {
                    revokedIds = new List<string>();
                }
            }

            var urlMovement = ConfigurationManager.AppSettings["brinoria.movements"];

            //Join all ids into a single list to reduce network calls
            var allIds = new List<string>();
            // Only the groups that will actually be downloaded are included in the movement
            // queries.
            if (dbIds != null && getCurrent)
            {
                allIds.AddRange(dbIds);
            }
            if (ids != null && getNew)
            {
                allIds.AddRange(ids);
            }
            if (revokedIds != null && getRevoked)
            {
                allIds.AddRange(revokedIds);
            }

            List<AnagPatient> movementsIn = null;
            List<AnagPatient> movementsOut = null;

            // The IN and OUT movement queries are independent, so they run at the same time. Both
            // must complete before any patient download, because every group's merge reads both
            // lists.
            Parallel.Invoke(
                () => movementsIn = GetRemoteLastChoice(urlMovement, practitioner, allIds, param),
                () => movementsOut = GetRemoteLastRevocation(urlMovement, practitioner, allIds, param)
            );

            // The three groups download in parallel and each writes a different response property.
            // A group left unrequested or empty leaves its property unset.
            Parallel.Invoke(
                () =>
                {
                    if (getCurrent && dbIds != null && dbIds.Count > 0)
                    {
                        response.DbPatients = GetPatientsFromRemoteService(dbIds, param, movementsIn, movementsOut);
                        // Results are sorted by Mpi because the parallel download returns them in
                        // arbitrary order.
                        response.DbPatients.Sort((p1, p2) => p1.Mpi.CompareTo(p2.Mpi));
                    }
                },
                () =>
                {
                    if (getNew && ids != null && ids.Count > 0)
                    {
                        response.NewPatients = GetPatientsFromRemoteService(ids, param, movementsIn, movementsOut);
                        response.NewPatients.Sort((p1, p2) => p1.Mpi.CompareTo(p2.Mpi));
                    }
                },
                () =>
                {
                    if (getRevoked && revokedIds != null && revokedIds.Count > 0)
                    {
                        response.RevokedPatients = GetPatientsFromRemoteService(revokedIds, param, movementsIn, movementsOut);
                        response.RevokedPatients.Sort((p1, p2) => p1.Mpi.CompareTo(p2.Mpi));
                    }
                });

            response.Code = "0000";
            return response;
        }

        /// <summary>
        /// With null ids, the practitioner's current remote list is loaded by AssistitoCentraleId.
        /// Otherwise the given ids are treated as fiscal codes.
        /// </summary>
        internal override List<AnagPatient> GetRemotePatients(string url, Practitioner practitioner, List<string> ids, bool fullDetails)
        {
            var param = "CodiceFiscale";

            if (ids == null)
            {
                param = "AssistitoCentraleId";
                ids = GetCurrentPatientsMpis(url, practitioner);
            }

            return GetPatientsFromRemoteService(practitioner, ids, param);
        }

        /// <summary>
        /// Compares the caller's known ids with the practitioner's current remote list. It
        /// downloads full records only for ids that are new remotely, and returns, without
        /// downloading, the known ids that are no longer on the remote list.
        /// </summary>
        internal override CorePatientResponseData GetRemoteNewPatientList(string url, Practitioner practitioner, List<string> ids)
        {
            var completeIds = GetCurrentPatientsMpis(url, practitioner);
            var idsNew = completeIds.Except(ids).ToList();
            var patients = GetPatientsFromRemoteService(practitioner, idsNew, "AssistitoCentraleId");
            var idsNotFound = ids.Except(completeIds).ToList();

            var response = new CorePatientResponseData
            {
                NewAndRevokedPatients = Tuple.Create(patients, idsNotFound)
            };

            return response;
        }

        /// <summary>
        /// Reports only whether the remote list differs from ids, without downloading any patient.
        /// </summary>
        internal override CorePatientResponseData CheckRemoteNewPatients(string url, Practitioner practitioner, List<string> ids)
        {
            var response = new CorePatientResponseData();

            var completeIds = GetCurrentPatientsMpis(url, practitioner);

            // A different count already proves there is a change. If the counts are equal, any
            // remote id missing from ids means one was added and another removed.
            if (completeIds.Count != ids.Count)
            {
                response.HasNewOrRevoked = true;
                return response;
            }

            var idsNew = completeIds.Except(ids).ToList();
            if (idsNew.Count > 0)
            {
                response.HasNewOrRevoked = true;
                return response;
            }

            response.HasNewOrRevoked = false;
            return response;
        }

        internal override string GetExemptionUrl()
        {
            return ConfigurationManager.AppSettings["brinoria.exemptions"];
        }

        /// <summary>
        /// Loads exemptions for each AssistitoCentraleId with the same five-round parallel retry as
        /// the patient download. A response with null Esenzioni is logged as not found and is not
        /// retried.
        /// </summary>
        internal override CorePatientResponseData GetRemotePatientsExemptions(string url, Practitioner practitioner, List<string> ids)
        {
            var patients = new List<AnagPatient>();
            var response = new CorePatientResponseData();

            var user = ConfigurationManager.AppSettings["brinoria.user"];
            var password = ConfigurationManager.AppSettings["brinoria.password"];

            for (int i = 0; i < 5; i++)
            {
                var errors = new ConcurrentBag<string>();

                Parallel.ForEach(ids, (id) =>
                {
                    var parameters = "?AssistitoCentraleId=" + id;
                    try
                    {
                        var assistito = GetRemoteObject<AssistitoResponseData>(url, parameters, user, password);
                        if (assistito.Esenzioni == null)
                        {
                            logger.InfoFormat("Patient {0} not found", id);
                            return;
                        }

                        logger.InfoFormat("{0} exemptions found about patient {1}", assistito.Esenzioni.Esenzione?.Count, id);

                        var patient = AnagPatientUtils.BuildAnagPatient(id, null);
                        // The shared List is not thread-safe, so adds from the parallel workers
                        // are serialized with a lock.
                        lock (patients)
                        {
                            patients.Add(patient);
                        }

                        // exemptions
                        foreach (var exemption in assistito.Esenzioni.Esenzione)
                        {
                            patient.Exemptions.Add(ExemptionUtils.MapFromBRINORIAExemption(exemption));
                        }
                    }
                    catch (Exception e)
                    {
                        errors.Add(id);
                        logger.Error("Exception while retrieving exemptions for patient with id " + id, e);
                    }
                });

                ids = new List<string>(errors);

                if (errors.Count == 0)
                    break;
            }

            if (ids.Count != 0)
                throw new Exception(string.Format("Some patients were not processed; {0} left", ids.Count));

            response.Patients = patients;
            return response;
        }

        enum MovementType
        {
            IN,
            OUT
        }

        internal override string GetMovementUrl()
        {
            return ConfigurationManager.AppSettings["brinoria.movements"];
        }

        internal override List<AnagPatient> GetRemoteLastChoice(string url, Practitioner practitioner, List<string> ids, string param)
        {
            return GetLastMovement(url, practitioner, ids, MovementType.IN, param);
        }

        internal override List<AnagPatient> GetRemoteLastRevocation(string url, Practitioner practitioner, List<string> ids, string param)
        {
            return GetLastMovement(url, practitioner, ids, MovementType.OUT, param);
        }

        /// <summary>
        /// Asks the movements service for the practitioner's movements of one type in a window from
        /// one year ago to tomorrow, keeps only those belonging to ids, and returns one AnagPatient
        /// per patient, mapped from that patient's most recent movement.
        /// </summary>
        List<AnagPatient> GetLastMovement(string url, Practitioner practitioner, List<string> ids, MovementType movementType, string param)
        {
            var patients = new List<AnagPatient>();

            var user = ConfigurationManager.AppSettings["brinoria.user"];
            var password = ConfigurationManager.AppSettings["brinoria.password"];

            // Dates are sent as dd/MM/yyyy. The window ends tomorrow so that movements dated today
            // are included.
            var dataInizio = DateTime.Now.AddYears(-1).ToString("dd/MM/yyyy");
            var dataFine = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy");
            // The enum is formatted by name, so Tipo is sent as IN or OUT.
            var parameters = string.Format("?CodiceFiscale={0}&DataInizio={1}&DataFine={2}&Tipo={3}", 
                practitioner.FiscalCode, dataInizio, dataFine, movementType);
            try
            {
                var movements = GetRemoteObject<MovimentiElencoResponseData>(url, parameters, user, password)
                    .Movimento.FindAll(mov => param.Equals("AssistitoCentraleId") ? ids.Contains(mov.AssistitoCentraleId) : ids.Contains(mov.CodiceFiscale));

                // Movements are grouped by the same key used for filtering. Aggregate keeps the
                // movement with the later Data, and on equal dates it keeps the first one.
                foreach (var movement in movements.GroupBy(key => param.Equals("AssistitoCentraleId") ? key.AssistitoCentraleId : key.CodiceFiscale).ToDictionary(x => x.Key, x => x.Aggregate((m1, m2) => m1.Data > m2.Data ? m1 : m2)))
                {
                    var patient = AnagPatientUtils.MapFromMovimento(movement.Value);
                    patients.Add(patient);
                }
            }
            catch (Exception e)
            {
                // The error is logged with the movement kind and rethrown, so a failed movement
                // query aborts the whole caller rather than producing patients without dates.
                logger.Error(string.Format("Exception while retrieving last {0} data", movementType == MovementType.IN ? "choice" : "revocation"), e);
                throw;
            }
            return patients;
        }
    }
}
