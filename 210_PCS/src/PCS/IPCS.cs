/*
 * Declares the operations a PCS integration must offer, from login and context switching to PAI
 * updates, refusals and questionnaire sending.
 */
using Constants;

namespace PCS
{
    interface IPCS
    {
        void Login(string username, string password, string idMedico, enIntegrationType integreationType);
        void OpenSwitchContext(string documento, bool base64Token);
        void InsertInRegistry(Dao.PCS.DataStorage store, string id_paziente);
        string PaiManager();
        string GetContextId(string id_paziente);
        void UpdatePAI();
        void DoNotPerform(string id_paziente_mw, string xml);
        /// <summary>
        /// The Get and Set pairs below take both a patient id and a doctor id, so each stored id is
        /// addressed by that pair rather than by the patient alone.
        /// </summary>
        string GetPcsId(string id_paziente_mw, string id_medico_mw);
        string GetPaiId(string id_paziente_mw, string id_medico_mw);
        void SetPcsId(string id_paziente_mw, string id_medico_mw, string id_pcs);
        void SetPaiId(string id_paziente_mw, string id_medico_mw, string id_pai);
        void SendQuestionnaire(string xml);
        string CO4C_SwitchContextUrl(string cfUtente, string cfPaziente, string nomeUtente, string cognomeUtente, string ruoloUtente, string jsonAperturaPratica);
    }
}
