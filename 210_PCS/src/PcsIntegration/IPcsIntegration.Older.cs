/*
 * Declares, without bodies, what a PCS integration offers: login under an integration type,
 * switch-context URLs, registry storage, and reading or writing PCS and PAI ids per patient and
 * user.
 */
#region

using PCS;

#endregion

namespace PcsIntegration
{
	internal interface IPcsIntegration
	{
		void Login(string user, string password, string context, enIntegrationType integrationType);
		void OpenSwitchContext(string url, bool show);
		void InsertInRegistry(Dao.PCS.DataStorage storage, string value);
		string PaiManager();
		string GetContextId(string patientId);
		void UpdatePAI();
		void DoNotPerform(string id, string reason);
		string GetPcsId(string patientId, string userId);
		string GetPaiId(string patientId, string userId);
		void SetPcsId(string patientId, string userId, string pcsId);
		void SetPaiId(string patientId, string userId, string paiId);
		void SendQuestionnaire(string questionnaireId);
		/// <summary>
		/// Returns a URL string built from a base URL, a target and four identifiers.
		/// </summary>
		string CO4C_SwitchContextUrl(string baseUrl, string contextId, string userId, string patientId, string organizationId, string target);
	}
}
