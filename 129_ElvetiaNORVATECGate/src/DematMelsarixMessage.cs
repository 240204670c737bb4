using System;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// DEMAT Message
    /// </summary>
    public static class DematMelsarixMessage
    {
        /// <summary>
        /// SERVIZIO_NON_RAGGIUNGIBILE
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "Servizio Invio Dematerializzata EVRALIA non raggiungibile.";
        /// <summary>
        /// MSG_SERV_NON_RAGG_TIMEOUT
        /// </summary>
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Dematerializzata EVRALIA non raggiungibile per Timeout.";
        /// <summary>
        /// CREDENZIALI UTENTE PROVIDER ERRATE
        /// </summary>
        public static string MSG_SERV_CRED_NOT_VALID = "Credenziali non valide (utente errato, password errata, utente inesistente).";
        /// <summary>
        /// AUTHENTICATION_ERROR
        /// </summary>
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione: verificare che le credenziali siano correttamente valorizzate";
        /// <summary>
        /// PASSWORD SCADUTA
        /// </summary>
        public static string MSG_SERV_PASSW_EXPIRED = "Password scaduta" + Environment.NewLine + "Controllare e rinnovare la password";
        /// <summary>
        /// UTENTE DISABILITATO
        /// </summary>
        public static string MSG_SERV_USER_DISABLED = "Utente disabilitato";

    }
}
