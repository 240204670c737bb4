/*
 * Declares the contract that COM clients call through late-bound IDispatch to generate PDFs,
 * validate, publish, replace, update metadata, delete, search and retrieve documents, and handle
 * immunization records. Every validate, publish, replace, update and delete member returns a bool
 * and reports failure through errorMessage and a SoapManager.Severity out value taken from the
 * MilleFSE namespace. Search, retrieval, status and immunization members return a single string
 * instead.
 */
using MilleFSE;
using System;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace MilleFSEWrapper
{
    /// <summary>
    /// With InterfaceIsIDispatch, clients bind members by name at run time, so renaming a member or
    /// changing its parameters breaks existing callers without any build error on their side.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMilleFSEWrapper
    {

        void Init(string projectId, string senderFiscalCode, string senderRegionCode, string senderAslCode, string lastName, string firstName);
        /// <summary>
        /// The xslFileName parameter may be omitted, in which case it arrives as null; the Base64
        /// variant on the next line takes the same inputs but returns a string.
        /// </summary>
        byte[] GetPdf(string cda, string xslFileName = null);
        string GetPdfBase64(string cda, string xslFileName = null);
        /// <summary>
        /// Out parameters are passed by reference under COM, so callers must supply variables for
        /// the PDF, workflow id, message and severity even when they only need the bool result.
        /// </summary>
        bool Validate(string cda, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity);
        bool ValidateAndPublish(string cda, string visibility, bool isSSN, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity);
        /// <summary>
        /// The document being replaced is identified by the entryUUIDToUpdate and uniqueIdToUpdate
        /// pair, while visibility and isSSN match the publish call.
        /// </summary>
        bool ValidateAndReplace(string cda, string visibility, bool isSSN,
                                string entryUUIDToUpdate, string uniqueIdToUpdate,
                                out string base64Pdf, out string workflowInstanceId,
                                out string errorMessage, out SoapManager.Severity errorSeverity);
        bool UpdateMetadata(string patientCf, string visibility, bool isSSN, string versionInfo, string classCode, string typeCode,
                            string entryUUIDToUpdate, string uniqueIdToUpdate,
                            out string errorMessage, out SoapManager.Severity errorSeverity);
        bool Delete(string patientCf,
                    string entryUUIDToUpdate, string uniqueIdToUpdate,
                    out string errorMessage, out SoapManager.Severity errorSeverity);

        /// <summary>
        /// These PDF variants take the PDF bytes together with cda and, unlike Validate, return no
        /// base64Pdf out value.
        /// </summary>
        bool ValidatePdf(byte[] pdfByteArray, string cda, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity);
        bool ValidateAndPublishPdf(byte[] pdfByteArray, string visibility, bool isSSN, string cda, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity);
        bool ValidateAndReplacePdf(byte[] pdfByteArray, string visibility, bool isSSN,
                                   string entryUUIDToUpdate, string uniqueIdToUpdate, string cda,
                                   out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity);

        /// <summary>
        /// Dates travel as strings, and regionalParams is typed object, so a COM caller can pass
        /// any VARIANT value here.
        /// </summary>
        string DocumentsSearch(string practitionerFiscalCode, string patientIdentifier, String dateFromString, String dateToString, String classCodeFilter, String typeCodeFilter, object regionalParams);
        string DocumentsSearchFull(string practitionerFiscalCode, string patientIdentifier, String dateFromString, String dateToString, String classCodeFilter, String typeCodeFilter, object regionalParams);
        /// <summary>
        /// A single document is addressed by documentId, repositoryId and organizationId together
        /// with typeCode.
        /// </summary>
        string DocumentRetrieval(string practitionerFiscalCode, String patientIdentifier, String documentId, string repositoryId, string organizationId, string typeCode, object regionalParams);
        string GetFseStatus(string practitionerFiscalCode, string patientIdentifier);

        string RetrieveLastDocumentInfo(string practitionerFiscalCode, string patientIdentifier, String classCodeFilter, String typeCodeFilter);

        //interfaccia per la vaccinazione
        string ImmunizationDispatch(string titolareUseridStr, string medicoVaccinatoreUseridStr, string patientIdentifier, object regionalParams, string nomeCommerciale, bool documentoPrivato, string associazioneVaccinale, double importo, string esecuzione, string aicFarmaco, string comuneSomministrazione, string fornitoDaAsl, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid);
        /// <summary>
        /// Update and delete address an existing immunization record by vaccino_IdEsterno rather
        /// than by the fields used to dispatch it.
        /// </summary>
        string ImmunizationUpdate(string titolareUseridStr, string medicoVaccinatoreUseridStr, string patientIdentifier, object regionalParams, string vaccino_IdEsterno, string nomeCommerciale, bool documentoPrivato, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid);
        string ImmunizationDelete(string titolareUseridStr, string medicoVaccinatoreUseridStr, string patientIdentifier, object regionalParams, string vaccino_IdEsterno);
        /// <summary>
        /// Unlike the other immunization members, retrieval also takes a token string and an
        /// sTitolareIdentifier.
        /// </summary>
        string ImmunizationRetrieve(string titolareUseridStr, string sTitolareIdentifier, string patientIdentifier, object regionalParams, string token);
    }
}
