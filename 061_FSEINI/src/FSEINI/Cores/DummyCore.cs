/*
 * A core in which every operation throws NotImplementedException, so a caller gets an exception
 * instead of an Outcome. It is built with an empty domain and no regional parameters. Because an
 * empty domain is stored as-is, BuildEndpoint("fse") would give "/fse".
 */
using System.Collections.Generic;
using CommonUtils.Utils.FSEINI;

using FSEINI.Entities;

namespace FSEINI.Cores
{
    /// <summary>
    /// Prototipo di core vuoto.Utilizzato nel caso di creazione della factory errata
    /// </summary>
    internal class DummyCore : AbstractCore
    {
        /// <summary>
        /// An empty string passes the base constructor's whitespace check unchanged, and
        /// RegionalParams stays null.
        /// </summary>
        public DummyCore() : base("") { }

        /// <summary>
        /// Parameter names differ from the abstract declarations. Named arguments used through an
        /// AbstractCore reference bind to the base names.
        /// </summary>
        public override Outcome ConsentsReport(
            Practitioner pratictioner,
            Proxy proxy,
            string informativeDocumentId,            
            PatientConsents patientContents)
        {
            throw new System.NotImplementedException();
        }

        public override Outcome MetadataReport(
            Practitioner pratictioner,
            Proxy proxy,
            Patient patient,
            string patientIdentifier,
            string base64PatientSummary,
            string existingDocumentUniqueId,
            string documentType)
        {
            throw new System.NotImplementedException();
        }

        public override Document DocumentRetrieval(
            Practitioner pratictioner,
            Proxy proxy, 
            string patientIdentifier, 
            string documentId, 
            string repositoryId, 
            string organizationId, 
            string typeCode)
        {
            throw new System.NotImplementedException();
        }

        public override InformativeDocument InformativeDocumentRetrieval(
            Practitioner pratictioner,
            string patientFiscalCode,
            System.DateTime patientBirthDate,
            Proxy proxy, 
            string informativeDocumentId)
        {
            throw new System.NotImplementedException();
        }

        public override DocumentsInfoList DocumentsSearch(
            Practitioner pratictioner,
            Proxy proxy,                
            string patientIdentifier,
            System.DateTime? start,
            System.DateTime? finish,
            string documentTypeFilter,
            string documentType)
        {
            throw new System.NotImplementedException();
        }

        public override PatientConsents ConsentsStatus(
            Practitioner pratictioner,
            Proxy proxy,
            string patientFiscalCode,
            System.DateTime patientBirthDate,
            List<string> legalGuardianFiscalCodes)
        {
            throw new System.NotImplementedException();
        }

        public override Outcome MetadataReportOutcome(
            Practitioner pratictioner,
            Proxy proxy,
            System.DateTime start,
            System.DateTime finish)
        {
            throw new System.NotImplementedException();
        }

        public override FseStatus GetFseStatus(Practitioner pratictioner, Proxy proxy, string patientIdentifier)
        {
            throw new System.NotImplementedException();
        }

        public override Outcome DocumentSend(
            Practitioner pratictioner,
            string patientIdentifier,
            byte[] pdf,
            string visibility,
            bool isSSN,
            string versionInfo,
            string uniqueIdToSend,
            string uniqueIdToUpdateOrDelete,
            string entryUUIDToUpdateOrDelete,
            string workflowInstanceId,
            string classCode,
            string typeCode,
            ServiceEnum service)
        {
            throw new System.NotImplementedException();
        }
    }
}
