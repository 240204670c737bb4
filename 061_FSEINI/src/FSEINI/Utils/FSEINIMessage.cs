/*
 * Holds user-facing Italian error messages for failures of the FSE-INI service: unreachable
 * service, timeout, invalid credentials, authentication setup, expired password and disabled user.
 */
using System;

namespace FSEINI.Utils
{
    public static class FSEINIMessage
    {
        public static string MSG_SERV_NON_RAGG = "Servizio FSE-INI non raggiungibile.";

        public static string MSG_SERV_NON_RAGG_TIMEOUT =
            "Servizio FSE-INI non raggiungibile per Timeout.";

        public static string MSG_CRED_NOT_VALID =
            "Credenziali non valide (utente errato, password errata, utente inesistente).";

        public static string MSG_AUTHENTICATION_ERROR =
            "Errore nella modalità di autenticazione: verificare che le credenziali siano correttamente valorizzate";

        /// <summary>
        /// Environment.NewLine splits this message over two lines, using the line ending of the
        /// host platform.
        /// </summary>
        public static string MSG_PASSW_EXPIRED =
            "Password scaduta" + Environment.NewLine + "Controllare e rinnovare la password";

        public static string MSG_USER_DISABLED = "Utente disabilitato";
    }
}
