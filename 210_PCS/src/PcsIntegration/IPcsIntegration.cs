/*
 * Declares the same operation names as the interface above, but PCS and PAI ids are read and
 * stored by an agendaprac value and an id_ws value.
 */
using System;
using PcsIntegration;
using Dao.PCS;
using log4net.Repository.Hierarchy;


namespace PcsIntegration
{
    interface IPcsIntegration
    {
        void Login(string username, string password, string id_ws, PCS.enIntegrationType type);
        void OpenSwitchContext(string id_ws, bool InTestMode);
        void InsertInRegistry(DataStorage Storage, string pcsID);
        string PaiManager();
        string GetContextId(string provisionalIdPaz);
        void UpdatePAI();
        void DoNotPerform(string agendaprac, string sezione);
        string GetPcsId(string agendaprac, string id_ws);
        string GetPaiId(string agendaprac, string id_ws);
        void SetPcsId(string agendaprac, string id_ws, string PcsId);
        void SetPaiId(string agendaprac, string id_ws, string PaiId);
        /// <summary>
        /// Takes a request body, not an id.
        /// </summary>
        void SendQuestionnaire(string requestBody);

        /// <summary>
        /// Here the URL inputs include an action, a JWT and an integration name.
        /// </summary>
        string CO4C_SwitchContextUrl(string InfoBaseUrl, string Identifier, string Action, string IdWs, string JWT, string Integration);
    }
}
