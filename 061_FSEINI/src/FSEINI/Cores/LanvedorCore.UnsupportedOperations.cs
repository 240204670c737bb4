using System;
using System.Collections.Generic;
using FSEINI.Entities;

namespace FSEINI.Cores
{
    // The Lanvedor region serves no informative/consents/metadata-report service (their contexts
    // in LanvedorCore are empty): these operations are refused, as DummyCore does for all.
    public partial class LanvedorCore
    {
        public override Outcome ConsentsReport(Practitioner practitioner, Proxy proxy, string idInformativa, PatientConsents consensiPaziente)
        {
            throw new NotSupportedException("ConsentsReport");
        }

        public override Outcome MetadataReport(Practitioner practitioner, Proxy proxy, Patient patient, string patientIdentifier, string base64PatientSummary, string idUnivocoDocEsistente, string documentType)
        {
            throw new NotSupportedException("MetadataReport");
        }

        public override InformativeDocument InformativeDocumentRetrieval(Practitioner practitioner, string patientFiscalCode, DateTime patientBirthDate, Proxy proxy, string idInformativa)
        {
            throw new NotSupportedException("InformativeDocumentRetrieval");
        }

        public override PatientConsents ConsentsStatus(Practitioner practitioner, Proxy proxy, string codiceFiscaleAssistito, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes)
        {
            throw new NotSupportedException("ConsentsStatus");
        }

        public override Outcome MetadataReportOutcome(Practitioner practitioner, Proxy proxy, DateTime start, DateTime finish)
        {
            throw new NotSupportedException("MetadataReportOutcome");
        }
    }
}
