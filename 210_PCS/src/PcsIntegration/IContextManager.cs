/*
 * Declares an internal contract of mostly string-keyed operations, in which GetPcsId and GetPaiId
 * take two strings and their Set counterparts take those two plus a third.
 */
using Dao.PCS;

namespace PcsIntegration
{
    internal interface IContextManager
    {
        /// <summary>
        /// Login is the only member taking a PCS.enIntegrationType value.
        /// </summary>
        void Login(string p0, string p1, string p2, PCS.enIntegrationType p3);

        void OpenSwitchContext(string p0, bool p1);
        void InsertInRegistry(Dao.PCS.DataStorage p0, string p1);
        string PaiManager();
        string GetContextId(string p0);
        void UpdatePAI();
        void DoNotPerform(string p0, string p1);
        string GetPcsId(string p0, string p1);
        string GetPaiId(string p0, string p1);
        void SetPcsId(string p0, string p1, string p2);
        void SetPaiId(string p0, string p1, string p2);       
        void SendQuestionnaire(string p0);
        string CO4C_SwitchContextUrl(string p0, string p1, string p2, string p3, string p4, string p5);


    }
}
