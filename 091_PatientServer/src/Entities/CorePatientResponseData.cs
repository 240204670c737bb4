/*
 * Carries the result of a patient operation by extending Outcome with an MPI, a patient list and
 * separate new, revoked and database patient lists. Each list property except the tuple starts as
 * an empty list, and PatientMpi starts empty, so callers can add items without null checks.
 */
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Models.Core;
using System;
using System.Collections.Generic;

namespace PatientServer.Entities
{
    public class CorePatientResponseData : Outcome
    {
        public string PatientMpi { get; set; } = string.Empty;
        public List<AnagPatient> Patients { get; set; } = new List<AnagPatient>();
        /// <summary>
        /// Left null unless a caller sets it; HasNewOrRevoked is set separately and is not derived
        /// from it.
        /// </summary>
        public Tuple<List<AnagPatient>, List<string>> NewAndRevokedPatients { get; set; }
        public bool HasNewOrRevoked { get; set; }
        public List<AnagPatient> NewPatients { get; set; }
        public List<AnagPatient> RevokedPatients { get; set; }
        public List<AnagPatient> DbPatients { get; set; }

        public CorePatientResponseData() {            
            NewPatients = new List<AnagPatient>();
            RevokedPatients = new List<AnagPatient>();
            DbPatients = new List<AnagPatient>();
        }
    }
}
