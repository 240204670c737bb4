using System;
using System.Collections.Generic;
using PatientServer.Entities;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Responses.Anag;

namespace PatientServer.Core
{
    // The rest of ToscanaCore: the region's services for these operations are not in the repo (no setting
    // names their address), so each one says so instead of calling out.
    public partial class ToscanaCore
    {
        internal override string GetPatientUrl() => throw Unsupported(nameof(GetPatientUrl));
        internal override CorePatientResponseData CheckRemoteNewPatients(string url, Practitioner practitioner, List<string> ids) => throw Unsupported(nameof(CheckRemoteNewPatients));
        internal override CorePatientResponseData GetAllPatients(string url, Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber, bool getNew, bool getCurrent, bool getRevoked, string accessToken, string lastDigits, RemoteServicesCommons.Models.Patient patient) => throw Unsupported(nameof(GetAllPatients));
        internal override GetAllPatientsIdsResponseData GetAllPatientsIds(string url, Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber) => throw Unsupported(nameof(GetAllPatientsIds));
        internal override string GetExemptionUrl() => throw Unsupported(nameof(GetExemptionUrl));
        internal override string GetMovementUrl() => throw Unsupported(nameof(GetMovementUrl));
        public override CorePatientResponseData GetPatientMpi(Practitioner practitioner, string fiscalCode) => throw Unsupported(nameof(GetPatientMpi));
        internal override List<AnagPatient> GetRemoteLastChoice(string url, Practitioner practitioner, List<string> ids, string param) => throw Unsupported(nameof(GetRemoteLastChoice));
        internal override List<AnagPatient> GetRemoteLastRevocation(string url, Practitioner practitioner, List<string> ids, string param) => throw Unsupported(nameof(GetRemoteLastRevocation));
        internal override CorePatientResponseData GetRemoteNewPatientList(string url, Practitioner practitioner, List<string> ids) => throw Unsupported(nameof(GetRemoteNewPatientList));
        internal override List<AnagPatient> GetRemotePatients(string url, Practitioner practitioner, List<string> ids, bool fullDetails) => throw Unsupported(nameof(GetRemotePatients));
        internal override CorePatientResponseData GetRemotePatientsExemptions(string url, Practitioner practitioner, List<string> ids) => throw Unsupported(nameof(GetRemotePatientsExemptions));

        private static NotSupportedException Unsupported(string operation) => new NotSupportedException(operation + " is not offered for county 090");
    }
}
