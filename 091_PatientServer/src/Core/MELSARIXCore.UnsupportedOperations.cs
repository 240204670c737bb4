using System;
using System.Collections.Generic;
using PatientServer.Entities;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Responses.Anag;

namespace PatientServer.Core
{
    // The rest of MELSARIXCore: the region's services for these operations are not in the repo (no setting
    // names their address), so each one says so instead of calling out.
    public partial class MELSARIXCore
    {
        internal override string GetMovementUrl() => throw Unsupported(nameof(GetMovementUrl));
        public override CorePatientResponseData GetPatientMpi(Practitioner practitioner, string fiscalCode) => throw Unsupported(nameof(GetPatientMpi));
        internal override List<AnagPatient> GetRemoteLastChoice(string url, Practitioner practitioner, List<string> ids, string param) => throw Unsupported(nameof(GetRemoteLastChoice));
        internal override List<AnagPatient> GetRemoteLastRevocation(string url, Practitioner practitioner, List<string> ids, string param) => throw Unsupported(nameof(GetRemoteLastRevocation));

        private static NotSupportedException Unsupported(string operation) => new NotSupportedException(operation + " is not offered for county MELSARIX");
    }
}
