using System;

namespace GarroRex
{
    /// <summary>
    /// User-facing error texts. The fields are static and writable, so any caller can change them
    /// for the whole process.
    /// </summary>
    public static class VenetoMessage
    {
        /// <summary>
        /// Environment.NewLine splits each message into a headline and advice line; on Windows it
        /// is "\r\n".
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "Errore tecnico in fase di comunicazione" + Environment.NewLine + "Prego riprovare successivamente";
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Non è stato possibile comunicare con il servizio" + Environment.NewLine + "Prego riprovare successivamente";
        public static string MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC = "Per problemi tecnici non è possibile elaborare la richiesta" + Environment.NewLine + " Si consiglia di generare il promemoria previa compilazione manuale";
        public static string MSG_SERV_CRED_NOT_VALID = "Errore di comunicazione con il servizio:" + Environment.NewLine + "credenziali non valide";
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore di autenticazione";
        public static string MSG_SERV_PASSW_EXPIRED = "Errore di comunicazione con il servizio" + Environment.NewLine + "password scaduta";
        public static string MSG_SERV_USER_DISABLED = "Errore di comunicazione con il servizio" + Environment.NewLine + "utenza disabilitata";
        public static string MSG_INTERNAL_SERVER_ERROR = "Errore tecnico in fase di comunicazione" + Environment.NewLine + "Errore del server interno";
    }
}
