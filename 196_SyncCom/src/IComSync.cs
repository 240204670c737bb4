using System;
using System.Runtime.InteropServices;

namespace SyncCom
{
    /// <summary>
    /// Classe per la definizione dell'interfaccia COM per sincronizzazione
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComSync
    {
        /// <summary>
        /// Member order is part of the dual COM contract: clients bound through the vtable call by
        /// slot position, so inserting, removing or reordering members breaks them.
        /// </summary>
        bool SyncUser(
            string userIdEsa,
            bool fromCloud);

        bool SyncAgendae(
            string userIdEsa,
            bool fromCloud);

        /// <summary>
        /// Identifies the user by codice fiscale rather than by the ESA user id.
        /// </summary>
        bool SyncUserByCF(string codiceFiscale);

        string FindPatient(string userid_esa);

        bool SyncPatient(
            string patientIdEsa,
            bool fromServer,
            bool syncDelStory);

        string Version();

        /// <summary>
        /// Inizializza il sync con userid e password dell'utente corrente.
        /// </summary>
        /// <param name="sync_user_name">String. UserId dell'utente per il sync.</param>
        /// <param name="sync_user_password">String. Password dell'utente per il sync.</param>
        /// <returns>True se l'inizializzazione è avvenuta correttamente, false in caso di errori.</returns>
        bool Init(string sync_user_name, string sync_user_password);

        /// <summary>
        /// Same as Init, with an extra userid passed alongside the sync credentials.
        /// </summary>
        bool InitWithUserid(
            string sync_user_name,
            string sync_user_password,
            string userid
            );

        string GetSyncInfo(
            string userid,
            string ssoToken,
            string SSORefreshToken
            );

        /// <summary>
        /// Kept only so existing COM clients still bind; removing it would shift the slots of the
        /// members after it.
        /// </summary>
        string SendMailBulk_OBSOLETE(
            string userId,
            string jsonPazienti,
            string strSubject,
            string strBody,
            string filtro,
            string attachBase64,
            string attachName);

        string MailStatus_OBSOLETE(string cfMedico);

        string MailReport_OBSOLETE(
            string cfMedico,
            string id,
            string status,
            string dataInizio,
            string dataFine
            );
    }
}
