using System;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Texts shown for failures of the national (MELSARIX / Sistema TS) services, and the
    /// mapping of a service failure to a MelsarixException. Written from its callers; the texts
    /// follow the service's other message sets (LottiNreManager, IllnessCertificateMessage) and
    /// the mapping follows the rules of AbstractAuth and IllnessCertificate.ExceptionMessageAmbiente.
    /// </summary>
    public static class MelsarixErrorMessage
    {
        public const string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio non raggiungibile per Timeout.\nSe la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_CRED_NOT_VALID = "Problemi con le credenziali SOGEI (utente errato, password errata, utente inesistente)\nVerificare le credenziali di accesso sul Portale Tessera Sanitaria ed eventualmente contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione";
        public const string MSG_SERV_PASSW_EXPIRED = "Password scaduta\n Rinnovare le credenziali sul Portale Tessera Sanitaria o contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_USER_DISABLED = "Utente disabilitato dal sistema TS.\nContattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_CRED_BLOCKED = "Credenziali bloccate.\n Provvedere al rinnovo";
        public const string MSG_SERV_CRED_EMPTY = "Credenziali SOGEI non inserite!";

        /// <summary>
        /// Throws a MelsarixException when the failure is one the windows handle (rejected
        /// credentials, expired password, disabled user, timeout); any other failure returns, and
        /// the caller rethrows the original exception.
        /// </summary>
        public static void ManageExceptionMessage(Exception e)
        {
            string message = (e.Message ?? string.Empty).ToLower();
            string inner = e.InnerException?.Message ?? string.Empty;

            if (message.Contains("password scaduta"))
                throw new MelsarixException(MelsarixErrorType.Security, MSG_SERV_PASSW_EXPIRED, e);
            if (message.Contains("utente disabilitato") || message.Contains("utente scaduto"))
                throw new MelsarixException(MelsarixErrorType.Security, MSG_SERV_USER_DISABLED, e);
            if (message.Contains("credenziali invalide") || message.Contains("utente non valido") || inner.IndexOf("(401)") > 0)
                throw new MelsarixException(MelsarixErrorType.Security, MSG_SERV_CRED_NOT_VALID, e);
            if (message.Contains("rejected by policy") || message.Contains("unauthorized"))
                throw new MelsarixException(MelsarixErrorType.Security, MSG_SERV_AUTHENTICATION_ERROR, e);
            if (message.Contains("timeout") || message.Contains("timed out") || inner.IndexOf("(408)") > 0)
                throw new MelsarixException(MelsarixErrorType.Connecting, MSG_SERV_NON_RAGG_TIMEOUT, e);
        }
    }
}
