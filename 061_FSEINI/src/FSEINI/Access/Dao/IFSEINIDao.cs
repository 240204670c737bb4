/*
 * Declares the remote-service operations as flat parameter lists, each returning a response-data
 * type from RemoteServicesCommons. Every method takes the userid, password and pinCode strings and
 * the proxyServer, proxyUserName and proxyPassword strings as separate arguments. The
 * non-immunization methods also take a county id, an asl and one practitioner's fiscal code,
 * surname and name. The immunization methods replace that single practitioner with a performer set
 * and an owner set. IFSEINICore declares most of the same operation names, with Practitioner and
 * Proxy objects in place of these strings.
 */
using RemoteServicesCommons.Responses;
using RemoteServicesCommons.Responses.FSEINI;
using RemoteServicesCommons.Responses.Immunization;
using System;
using System.Collections.Generic;

namespace FSEINI.Access.Dao
{
    public interface IFSEINIDao
    {
        /// <summary>
        /// Identifies the patient by fiscal code plus birth date rather than by a
        /// patientIdentifier; the informativeDocumentId parameter appears again in ConsentsReport.
        /// </summary>
        InformativeDocumentRetrievalResponseData InformativeDocumentRetrieval(string userid, string password, string pinCode, string countyId, string asl, string patientFiscalCode, DateTime patientBirthDate, string informativeDocumentId, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        /// <summary>
        /// The three bool flags line up with the three ConsentTypeEnum values, and
        /// legalGuardianFiscalCodes is a list because more than one guardian code can be passed.
        /// </summary>
        ConsentsReportResponseData ConsentsReport(string userid, string password, string pinCode, string countyId, string asl, string informativeDocumentId, bool feedingConsent, bool readingConsent, bool historicalConsent, string patientFiscalCode, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        /// <summary>
        /// Takes the same patient and guardian arguments as ConsentsReport, but no consent flags
        /// and no informative document id.
        /// </summary>
        ConsentsStatusResponseData ConsentsStatus(string userid, string password, string pinCode, string countyId, string asl, string patientFiscalCode, DateTime patientBirthDate, List<string> legalGuardianFiscalCodes, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        /// <summary>
        /// Start and finish are nullable, so either end of the date range can be left open;
        /// documentTypeFilter and documentType are separate strings.
        /// </summary>
        DocumentsSearchResponseData DocumentsSearch(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, DateTime? start, DateTime? finish, string documentTypeFilter, string documentType, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        /// <summary>
        /// A document is named by four values together: documentId, repositoryId, organizationId
        /// and typeCode.
        /// </summary>
        DocumentRetrievalResponseData DocumentRetrieval(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string documentId, string repositoryId, string organizationId, string typeCode, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        /// <summary>
        /// The patient summary travels as a base64 string; confidentialityCode, protocolType and
        /// protocolValue have no counterpart in IFSEINICore.MetadataReport.
        /// </summary>
        MetadataReportResponseData MetadataReport(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string base64PatientSummary, string existingDocumentUniqueId, string documentType, string confidentialityCode, string protocolType, string protocolValue, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        /// <summary>
        /// Unlike DocumentsSearch, both range dates are required here, and no patient is named.
        /// </summary>
        MetadataReportOutcomeResponseData MetadataReportOutcome(string userid, string password, string pinCode, string countyId, string asl, DateTime start, DateTime finish, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);

        FseStatusResponseData GetFseStatus(string userid, string password, string pinCode, string countyId, string asl, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string practitionerFiscalCode, string practitionerSurname, string practitionerName);
        /// <summary>
        /// Describes two practitioners: the performer set adds a county id, a contract and a
        /// regional code, while the owner set has no county id. The dose data follows, with importo
        /// as a double and scadenzaLotto as a string.
        /// </summary>
        BaseImmunizationResponseData ImmunizationDispatch(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerContract, string performerPractitionerRegionalCode, string ownerPractitionerAsl, string ownerPractitionerFiscalCode, string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string nomeCommerciale, bool documentoPrivato, string associazioneVaccinale, double importo, string esecuzione, string aicFarmaco, string comuneSomministrazione, string fornitoDaAsl, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid);
        
        
        /// <summary>
        /// The record is chosen by vaccino_IdEsterno. Several dispatch fields are not present here,
        /// including the performer contract, associazioneVaccinale, importo, esecuzione,
        /// aicFarmaco, comuneSomministrazione and fornitoDaAsl.
        /// </summary>
        BaseResponseData ImmunizationUpdate(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerRegionalCode, string ownerPractitionerAsl, string ownerPractitionerFiscalCode,  string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string vaccino_IdEsterno, string nomeCommerciale, bool documentoPrivato, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid);
        /// <summary>
        /// Beyond the practitioner, patient, credential and proxy arguments, only vaccino_IdEsterno
        /// picks the record to remove.
        /// </summary>
        BaseResponseData ImmunizationDelete(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode,  string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerRegionalCode, string ownerPractitionerAsl, string ownerPractitionerFiscalCode,  string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string vaccino_IdEsterno);
        /// <summary>
        /// Takes sTitolareIdentifier and token in place of the dose fields that dispatch and update
        /// use.
        /// </summary>
        ImmunizationRetrieveResponseData ImmunizationRetrieve(string userid, string password, string pinCode, string performerPractitionerCountyId, string performerPractitionerAsl, string performerPractitionerFiscalCode, string performerPractitionerSurname, string performerPractitionerName, string performerPractitionerRegionalCode, string ownerPractitionerAsl, string ownerPractitionerFiscalCode, string ownerPractitionerSurname, string ownerPractitionerName, string ownerPractitionerRegionalCode, string patientIdentifier, string proxyServer, string proxyUserName, string proxyPassword, string sTitolareIdentifier, string token);

    }
}
