using RemoteServicesCommons.Models.FSEINI;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.FSEINI
{
    public class ConsentsStatusResponseData : BaseResponseData
    {
        /// <summary>
        /// PatientFiscalCode is the PatientFiscalCode in InformativeDocumentId is there isn't LegalGuardianFiscalCode, else LegalGuardianFiscalCode
        /// Note that the passed LegalGuardianFiscalCode may be different from the retrieved LegalGuardianFiscalCode
        /// </summary>
        public string PatientFiscalCode { get; set; }

        /// <summary>
        /// Holds every guardian code returned by the service, which may differ from the one sent in
        /// the request.
        /// </summary>
        public List<string> LegalGuardianFiscalCodes { get; set; }

        /// <summary>
        /// Is the latest information document id if it has been passed as not present
        /// </summary>
        public string InformativeDocumentId { get; set; }

        /// <summary>
        /// Set alongside InformativeDocumentId so callers can compare the document they used with
        /// the most recent one.
        /// </summary>
        public string LatestInformativeDocumentId { get; set; }

        public Consents Consents { get; set; }
    }
}
