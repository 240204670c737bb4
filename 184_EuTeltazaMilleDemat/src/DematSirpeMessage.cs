/*
 * Holds user-facing Italian error texts for connection failures, timeouts, service faults and
 * login problems as static string fields, which the static constructor fills before the class is
 * first used.
 */
namespace Eu.Teltaza.MilleDemat
{
    public static partial class DematSirpeMessage
    {
        #region properties
        /// <summary>
        /// These fields are public and not readonly, so any caller can replace a message after the
        /// static constructor has set it.
        /// </summary>
        public static string MSG_SERV_NON_RAGG;
        public static string MSG_SERV_NON_RAGG_TIMEOUT;
        public static string MSG_SERV_IN_FAULT;
        public static string MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC;
        public static string MSG_SERV_CRED_NOT_VALID;
        public static string MSG_SERV_AUTHENTICATION_ERROR;
        public static string MSG_SERV_PASSW_EXPIRED;
        public static string MSG_SERV_USER_DISABLED;
        #endregion
        /// <summary>
        /// Runs once, before the first read of any field, so reads through this class see these
        /// texts unless code reassigns them.
        /// </summary>
        static DematSirpeMessage()
        {
            MSG_SERV_NON_RAGG = "Impossibile stabilire la connessione con il Server";
            MSG_SERV_NON_RAGG_TIMEOUT = "Timeout: il ragguingimento del servizio richiede un tempo maggiore di quello consentito";
            MSG_SERV_IN_FAULT = "Servizio non disponibile";
            MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC = "Timeout: il ragguingimento dei servizi SAR - SAC richiede un tempo maggiore di quello consentito";
            // Environment.NewLine puts the advice on its own line: "\r\n" on Windows, "\n" on
            // Unix-like systems.
            MSG_SERV_CRED_NOT_VALID = "Credenziali non valide" + System.Environment.NewLine + "Se l'errore persiste contattare l'assistenza TELTAZA";
            MSG_SERV_AUTHENTICATION_ERROR = "Errore in autenticazione al server";
            // The escaped "\\" shows as a single backslash in the menu path.
            MSG_SERV_PASSW_EXPIRED = "Password scaduta" + System.Environment.NewLine + "Cambiare la password utilizzando il Tool\\Configura del Web Client o Client Java";
            MSG_SERV_USER_DISABLED = "Utente disabilitato" + System.Environment.NewLine + "Se l'errore persiste contattare l'assistenza TELTAZA";
        }
    }
}
