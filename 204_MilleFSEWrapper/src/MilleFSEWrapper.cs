using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using FSEINI.Access.Dao;
using log4net;
using Newtonsoft.Json;

namespace MilleFSEWrapper
{
    /// <summary>
    /// COM/.NET facade of the FSE client (written from its callers: 035 PluginBASE, 047 GartaVo,
    /// 097 JalvebexVaccinazioni): the national gateway operations go to MilleFSE, the regional
    /// FSE-INI and immunization ones to FSEINIDaoImpl. Results of the regional operations are the
    /// XML serialisation of the DAO's response (callers read them with XmlSerializer/XDocument);
    /// RetrieveLastDocumentInfo answers the JSON of the newest document.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMilleFSEWrapper))]
    [ProgId("MilleFSEWrapper.MilleFSEWrapper")]
    public class MilleFSEWrapper : IMilleFSEWrapper
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(MilleFSEWrapper));

        private string projectId, senderFiscalCode, senderRegionCode, senderAslCode, lastName, firstName;
        private MilleFSE.MilleFSE milleFse;

        public MilleFSEWrapper()
        {
        }

        public MilleFSEWrapper(string projectId, string senderFiscalCode, string senderRegionCode, string senderAslCode, string lastName = null, string firstName = null)
        {
            Init(projectId, senderFiscalCode, senderRegionCode, senderAslCode, lastName, firstName);
        }

        public void Init(string projectId, string senderFiscalCode, string senderRegionCode, string senderAslCode, string lastName = null, string firstName = null)
        {
            this.projectId = projectId;
            this.senderFiscalCode = senderFiscalCode;
            this.senderRegionCode = senderRegionCode;
            this.senderAslCode = senderAslCode;
            this.lastName = lastName;
            this.firstName = firstName;
            milleFse = null;
        }

        private (string, string, string) SenderApp => (projectId, senderRegionCode, typeof(MilleFSEWrapper).Assembly.GetName().Version.ToString());

        private MilleFSE.MilleFSE Fse => milleFse ?? (milleFse = new MilleFSE.MilleFSE(
            SenderApp,
            (senderFiscalCode, senderRegionCode, senderAslCode, lastName, firstName),
            logHelper: NewLogHelper()));

        private static DelegateLogHelper NewLogHelper() => new DelegateLogHelper(
            (text, level, name, ex) => logger.Logger.Log(typeof(MilleFSEWrapper), level == LogLevel.ERROR ? log4net.Core.Level.Error : level == LogLevel.WARN ? log4net.Core.Level.Warn : log4net.Core.Level.Info, name + ": " + text, ex),
            null);

        public byte[] GetPdf(string cda, string xslFileName = null) => MilleFSE.MilleFSE.GetPdf(cda, xslFileName);

        public string GetPdfBase64(string cda, string xslFileName = null) => MilleFSE.MilleFSE.GetPdfBase64(cda, xslFileName);

        public bool Validate(string cda, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.Validate(cda, out base64Pdf, out workflowInstanceId, out errorMessage, out errorSeverity);

        public bool ValidateAndPublish(string cda, string visibility, bool isSSN, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.ValidateAndPublish(cda, visibility, isSSN, out base64Pdf, out workflowInstanceId, out errorMessage, out errorSeverity);

        public bool ValidateAndReplace(string cda, string visibility, bool isSSN, string entryUUIDToUpdate, string uniqueIdToUpdate, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.ValidateAndReplace(cda, visibility, isSSN, entryUUIDToUpdate, uniqueIdToUpdate, out base64Pdf, out workflowInstanceId, out errorMessage, out errorSeverity);

        public bool UpdateMetadata(string patientCf, string visibility, bool isSSN, string versionInfo, string classCode, string typeCode, string entryUUIDToUpdate, string uniqueIdToUpdate, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.UpdateMetadata(patientCf, visibility, isSSN, versionInfo, classCode, typeCode, entryUUIDToUpdate, uniqueIdToUpdate, out errorMessage, out errorSeverity);

        public bool Delete(string patientCf, string entryUUIDToUpdate, string uniqueIdToUpdate, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.Delete(patientCf, entryUUIDToUpdate, uniqueIdToUpdate, out errorMessage, out errorSeverity);

        public bool ValidatePdf(byte[] pdfByteArray, string cda, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.ValidatePdf(pdfByteArray, cda, out workflowInstanceId, out errorMessage, out errorSeverity);

        public bool ValidateAndPublishPdf(byte[] pdfByteArray, string visibility, bool isSSN, string cda, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.ValidateAndPublishPdf(pdfByteArray, visibility, isSSN, cda, out workflowInstanceId, out errorMessage, out errorSeverity);

        public bool ValidateAndReplacePdf(byte[] pdfByteArray, string visibility, bool isSSN, string entryUUIDToUpdate, string uniqueIdToUpdate, string cda, out string workflowInstanceId, out string errorMessage, out SoapManager.Severity errorSeverity)
            => Fse.ValidateAndReplacePdf(pdfByteArray, visibility, isSSN, entryUUIDToUpdate, uniqueIdToUpdate, cda, out workflowInstanceId, out errorMessage, out errorSeverity);

        /// <summary>The DAO over the caller's regional parameters (a dictionary, or none), which
        /// also carry the credentials under username/password/pincode; the regional core needs the
        /// sender application as the national gateway does.</summary>
        private FSEINIDaoImpl Dao(object regionalParams, out string user, out string password, out string pin)
        {
            var parameters = regionalParams is IDictionary<string, object> given ? new Dictionary<string, object>(given) : new Dictionary<string, object>();
            user = parameters.TryGetValue("username", out object u) ? u as string : null;
            password = parameters.TryGetValue("password", out object p) ? p as string : null;
            pin = parameters.TryGetValue("pincode", out object c) ? c as string : null;
            parameters["logHelper"] = NewLogHelper();
            parameters["senderApp"] = SenderApp;
            return new FSEINIDaoImpl(parameters);
        }

        private static DateTime? ParseDate(string value)
            => DateTime.TryParse(value, CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime date) ? date : (DateTime?)null;

        private static string ToXml<T>(T response)
        {
            if (response == null) return null;
            using (var writer = new StringWriter())
            {
                new XmlSerializer(response.GetType()).Serialize(writer, response);
                return writer.ToString();
            }
        }

        public string DocumentsSearch(string practitionerFiscalCode, string patientIdentifier, string dateFromString, string dateToString, string classCodeFilter, string typeCodeFilter, object regionalParams)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.DocumentsSearch(user, password, pin, senderRegionCode, senderAslCode, patientIdentifier, ParseDate(dateFromString), ParseDate(dateToString), classCodeFilter, typeCodeFilter, null, null, null, practitionerFiscalCode, lastName, firstName));
        }

        public string DocumentsSearchFull(string practitionerFiscalCode, string patientIdentifier, string dateFromString, string dateToString, string classCodeFilter, string typeCodeFilter, object regionalParams)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.DocumentsSearchFull(user, password, pin, senderRegionCode, senderAslCode, patientIdentifier, ParseDate(dateFromString), ParseDate(dateToString), classCodeFilter, typeCodeFilter, null, null, null, practitionerFiscalCode, lastName, firstName));
        }

        public string DocumentRetrieval(string practitionerFiscalCode, string patientIdentifier, string documentId, string repositoryId, string organizationId, string typeCode, object regionalParams)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.DocumentRetrieval(user, password, pin, senderRegionCode, senderAslCode, patientIdentifier, documentId, repositoryId, organizationId, typeCode, null, null, null, practitionerFiscalCode, lastName, firstName));
        }

        public string GetFseStatus(string practitionerFiscalCode, string patientIdentifier)
        {
            var dao = Dao(null, out string user, out string password, out string pin);
            return ToXml(dao.GetFseStatus(user, password, pin, senderRegionCode, senderAslCode, patientIdentifier, null, null, null, practitionerFiscalCode, lastName, firstName));
        }

        /// <summary>The newest (by validation date) of the patient's documents that pass the
        /// filters, as JSON; null when there is none.</summary>
        public string RetrieveLastDocumentInfo(string practitionerFiscalCode, string patientIdentifier, string classCodeFilter, string typeCodeFilter)
        {
            var dao = Dao(null, out string user, out string password, out string pin);
            var found = dao.DocumentsSearchFull(user, password, pin, senderRegionCode, senderAslCode, patientIdentifier, null, null, classCodeFilter, typeCodeFilter, null, null, null, practitionerFiscalCode, lastName, firstName);
            var last = found?.DocumentsInfoFull?.OrderByDescending(d => d.ValidationDate).FirstOrDefault();
            return last == null ? null : JsonConvert.SerializeObject(last);
        }

        /// <summary>Publishes (or replaces existingDocumentUniqueId) a signed PDF on the regional
        /// FSE; the credentials come in authTokenParameters.</summary>
        public string MetadataReport(string practitionerFiscalCode, string patientIdentifier, object authTokenParameters, string base64Pdf, string existingDocumentUniqueId, string documentType, string visibility, string protocolType, string protocolValue)
        {
            var dao = Dao(authTokenParameters, out string user, out string password, out string pin);
            return ToXml(dao.MetadataReport(user, password, pin, senderRegionCode, senderAslCode, patientIdentifier, base64Pdf, existingDocumentUniqueId, documentType, visibility, protocolType, protocolValue, null, null, null, practitionerFiscalCode, lastName, firstName));
        }

        // Vaccinations: the performer is the wrapper's sender, the owner is named by his user id.
        public string ImmunizationDispatch(string titolareUseridStr, string medicoVaccinatoreUseridStr, string patientIdentifier, object regionalParams, string nomeCommerciale, bool documentoPrivato, string associazioneVaccinale, double importo, string esecuzione, string aicFarmaco, string comuneSomministrazione, string fornitoDaAsl, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.ImmunizationDispatch(user ?? medicoVaccinatoreUseridStr, password, pin, senderRegionCode, senderAslCode, senderFiscalCode, lastName, firstName, null, null, senderAslCode, titolareUseridStr, null, null, null, patientIdentifier, null, null, null, nomeCommerciale, documentoPrivato, associazioneVaccinale, importo, esecuzione, aicFarmaco, comuneSomministrazione, fornitoDaAsl, gravidanza, luogoSomministrazione, viaSomm, sitoInoculo, condizioneRischioVaccinazione, categoriaRischioVaccinazione, lotto, scadenzaLotto, pregresso_covid, data_tampone_covid));
        }

        public string ImmunizationUpdate(string titolareUseridStr, string medicoVaccinatoreUseridStr, string patientIdentifier, object regionalParams, string vaccino_IdEsterno, string nomeCommerciale, bool documentoPrivato, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.ImmunizationUpdate(user ?? medicoVaccinatoreUseridStr, password, pin, senderRegionCode, senderAslCode, senderFiscalCode, lastName, firstName, null, senderAslCode, titolareUseridStr, null, null, null, patientIdentifier, null, null, null, vaccino_IdEsterno, nomeCommerciale, documentoPrivato, gravidanza, luogoSomministrazione, viaSomm, sitoInoculo, condizioneRischioVaccinazione, categoriaRischioVaccinazione, lotto, scadenzaLotto, pregresso_covid, data_tampone_covid));
        }

        public string ImmunizationDelete(string titolareUseridStr, string medicoVaccinatoreUseridStr, string patientIdentifier, object regionalParams, string vaccino_IdEsterno)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.ImmunizationDelete(user ?? medicoVaccinatoreUseridStr, password, pin, senderRegionCode, senderAslCode, senderFiscalCode, lastName, firstName, null, senderAslCode, titolareUseridStr, null, null, null, patientIdentifier, null, null, null, vaccino_IdEsterno));
        }

        public string ImmunizationRetrieve(string titolareUseridStr, string sTitolareIdentifier, string patientIdentifier, object regionalParams, string token)
        {
            var dao = Dao(regionalParams, out string user, out string password, out string pin);
            return ToXml(dao.ImmunizationRetrieve(user ?? titolareUseridStr, password, pin, senderRegionCode, senderAslCode, senderFiscalCode, lastName, firstName, null, senderAslCode, titolareUseridStr, null, null, null, patientIdentifier, null, null, null, sTitolareIdentifier, token));
        }
    }
}
