/*
 * Internal contract for a PCS gateway. It covers login with a chosen integration type, switching
 * patient context, getting and setting per-patient ids, updating a care plan's procedures and
 * sending questionnaire responses.
 */
using PCS.Interfaces;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI;

namespace PcsIntegration
{
    internal interface IPcsGateway
    {
        void Login(string username, string password, string contextId, PCS.enIntegrationType type);

        void OpenSwitchContext(string patientContextId, bool closeCurrDocument);

        void InsertInRegistry(Dao.PCS.DataStorage processStorage, string messageToInsert);

        string PaiManager();



        string GetContextId(string patientId);

        /// <summary>
        /// Procedures arrive keyed by string, and a FHIR Bundle is passed separately for a service
        /// outside FHIR.
        /// </summary>
        bool UpdatePAI(string carePlanId, System.Collections.Generic.Dictionary<string, ReturningValues> procedures, Hl7.Fhir.Model.Bundle bundleForNonFhirService);

        void DoNotPerform(string patientId, string notes);

        string GetPcsId(string pcsIdType, string patientId);

        string GetPaiId(string patientId, string caseId);

        /// <summary>
        /// Mirrors GetPcsId: an id is stored per patient plus id type, just as SetPaiId stores one
        /// per patient plus case id.
        /// </summary>
        void SetPcsId(string patientId, string idType, string id);

        void SetPaiId(string patientId, string caseId, string id);
        void SendQuestionnaire(string questionnaireResponse);

        string CO4C_SwitchContextUrl(
        string enteType,
			string codFisc,
			string POSCode,
			string CF_Operatore,
			string jwt,
			string xAzienda);
    }
}
