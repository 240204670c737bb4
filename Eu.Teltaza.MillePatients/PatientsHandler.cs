using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MillePatients
{
    /// <summary>
    /// A project's regional patient-list client, as PATIENTS_client and PatientServer's MELSARIXCore
    /// call it (PatientsFactory hands out each project's). Only the members they call.
    /// </summary>
    public abstract class PatientsHandler
    {
        /// <summary>The ids of a patient of the local database, as compared with the regional list.</summary>
        public class PatientId
        {
            public string MPI { get; set; }
            public string LocalPatientCode { get; set; }
            public string FiscalCode { get; set; }
            public string Surname { get; set; }
            public string Name { get; set; }
            public DateTime? BirthDate { get; set; }
        }

        public LogExFunction DelegateLogFunction { get; set; }
        public LogFileFunction DelegateLogFileFunction { get; set; }

        /// <summary>The doctor's patients.</summary>
        public abstract List<PatientFull> GetPatientList(Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML);

        /// <summary>The exemptions of the doctor's patients.</summary>
        public abstract List<ExemptionOnPatient> GetExemptionList(Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML);

        /// <summary>
        /// The new choices and, of the local patients given, those the region no longer lists: worked
        /// out from the doctor's list, matching patients by project id (withMpi) or fiscal code.
        /// </summary>
        public virtual Tuple<List<PatientFull>, List<PatientId>> GetNewPatientList(List<PatientId> localPatients, bool withMpi, Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML)
        {
            var patients = GetPatientList(practitioner, cred, authCert, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML);
            var local = new HashSet<string>(localPatients.Select(p => withMpi ? p.MPI : p.FiscalCode));
            var remote = new HashSet<string>(patients.Select(p => withMpi ? p.IdAnagraficoDiProgetto?.Value : p.CodiceFiscale));
            return Tuple.Create(patients.FindAll(p => !local.Contains(withMpi ? p.IdAnagraficoDiProgetto?.Value : p.CodiceFiscale)),
                localPatients.FindAll(p => !remote.Contains(withMpi ? p.MPI : p.FiscalCode)));
        }
    }
}
