/*
 * Declares the core operations in entity terms. Practitioner and Proxy objects replace the flat
 * credential and proxy strings. Results come back as InformativeDocument, PatientConsents,
 * DocumentsInfoList, Document, FseStatus or Outcome. Through ILoggable, an implementation also
 * accepts logging delegates.
 */
using FSEINI.Entities;
using System;
using System.Collections.Generic;

namespace FSEINI
{
    public interface IFSEINICore : Interface.ILoggable
    {
        InformativeDocument InformativeDocumentRetrieval(Practitioner pratictioner, string patientFiscalCode, DateTime patientBirthDate, Proxy proxy, string informativeDocumentId);

        /// <summary>
        /// Consents go in as one PatientConsents object, the same type that ConsentsStatus returns.
        /// </summary>
        Outcome ConsentsReport(Practitioner pratictioner, Proxy proxy, string informativeDocumentId, PatientConsents patientContents);

        PatientConsents ConsentsStatus(Practitioner pratictioner, Proxy proxy, string patientFiscalCode, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes);

        DocumentsInfoList DocumentsSearch(Practitioner pratictioner, Proxy proxy, string patientIdentifier, DateTime? start, DateTime? finish, string documentTypeFilter, string documentType);

        Document DocumentRetrieval(Practitioner pratictioner, Proxy proxy, string patientIdentifier, string documentId, string repositoryId, string organizationId, string typeCode);

        /// <summary>
        /// Takes both a Patient object and a separate patientIdentifier string.
        /// </summary>
        Outcome MetadataReport(Practitioner pratictioner, Proxy proxy, Patient patient, string patientIdentifier, string base64PatientSummary, string existingDocumentUniqueId, string documentType);

        Outcome MetadataReportOutcome(Practitioner pratictioner, Proxy proxy, DateTime start, DateTime finish);

        FseStatus GetFseStatus(Practitioner pratictioner, Proxy proxy, string patientIdentifier);

        /// <summary>
        /// The only method here without a Proxy. It takes the PDF as raw bytes plus update/delete
        /// identifiers, and a ServiceEnum value chooses the service.
        /// </summary>
        Outcome DocumentSend(Practitioner pratictioner, string patientIdentifier, byte[] pdf, string visibility, bool isSSN, string versionInfo, string uniqueIdToSend, string uniqueIdToUpdateOrDelete, string entryUUIDToUpdateOrDelete, string workflowInstanceId, string classCode, string typeCode, CommonUtils.Utils.FSEINI.ServiceEnum service);
    }
}
