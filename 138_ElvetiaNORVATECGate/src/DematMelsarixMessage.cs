/*
 * Holds the Italian error texts shown to the user for a MELSARIX dematerialized-submission
 * service: unreachable, timeout, certificate or credential rejection, wrong authentication mode,
 * expired password and disabled user.
 */
using System;

namespace Elvetia.NORVATEC.Gate {
    /// <summary>
    /// Contiene tutti i messaggi del modulo DematMelsarix
    /// </summary>
    public static class DematMelsarixMessage {
        #region Properties
        /// <summary>
        /// Environment.NewLine splits the text into a cause line and an advice line, using the host
        /// platform's line separator.
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "Servizio Invio Dematerializzata MELSARIX non" + " raggiungibile." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare" + " Help Desk Progetto Tessera Sanitaria (800.030.070)" + " per segnalare il problema.";
        /// <summary>
        /// Same advice as the unreachable message, but names a timeout as the cause.
        /// </summary>
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Dematerializzata MELSARIX non raggiungibile per Timeout." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare Help" + " Desk Progetto Tessera Sanitaria (800.030.070) per" + " segnalare il problema.";
        public static string MSG_SERV_CRED_NOT_VALID = "Problemi con il certificato SOGEI o con le credenziali (utente errato, password errata, utente inesistente)" + Environment.NewLine + "Controllare o rinnovare le credenziali collegandosi al portale www.sistemats.it";
        /// <summary>
        /// Single line with no advice part, unlike the other messages.
        /// </summary>
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione: verificare che le credenziali siano correttamente valorizzate";
        public static string MSG_SERV_PASSW_EXPIRED = "Password scaduta" + Environment.NewLine + "Controllare e rinnovare la password collegandosi al portale www.sistemats.it";
        /// <summary>
        /// Unlike the password messages, this points to the help desk rather than to the portal.
        /// </summary>
        public static string MSG_SERV_USER_DISABLED = "Utente disabilitato" + Environment.NewLine + "Contattare Help Desk Progetto Tessera Sanitaria" + " (800.030.070) per segnalare il problema";
        #endregion
    }
}
