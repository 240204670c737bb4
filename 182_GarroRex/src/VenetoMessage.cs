/*
 * Holds the Italian texts shown to users for communication, authentication and processing errors,
 * as public static strings.
 */
using System;

namespace GarroRex
{
    /// <summary>
    /// The fields are plain static rather than const or readonly, so any caller can replace a text
    /// at run time, and every later reader sees the change.
    /// </summary>
    public static class VenetoMessage
    {
        /// <summary>
        /// Two-part texts join their lines with Environment.NewLine, so the break follows the
        /// platform's convention rather than a fixed line feed.
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "Errore tecnico in fase di comunicazione" + Environment.NewLine + "Prego riprovare successivamente";
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Non è stato possibile comunicare con il servizio" + Environment.NewLine + "Prego riprovare successivamente";
        /// <summary>
        /// Unlike the others, this second line starts with a space, so it appears indented after
        /// the break.
        /// </summary>
        public static string MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC = "Per problemi tecnici non è possibile elaborare la richiesta" + Environment.NewLine + " Si consiglia di generare il promemoria previa compilazione manuale";
        public static string MSG_SERV_CRED_NOT_VALID = "Errore di comunicazione con il servizio:" + Environment.NewLine + "credenziali non valide";
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore di autenticazione";
        public static string MSG_SERV_PASSW_EXPIRED = "Errore di comunicazione con il servizio" + Environment.NewLine + "password scaduta";
        public static string MSG_SERV_USER_DISABLED = "Errore di comunicazione con il servizio" + Environment.NewLine + "utenza disabilitata";
        public static string MSG_INTERNAL_SERVER_ERROR = "Errore tecnico in fase di comunicazione" + Environment.NewLine + "Errore del server interno";
        // Added: the texts the send, cancel and view calls show that were missing here.
        public static string MSG_SERV_NON_RAGG_AUTH_SERVICE = "Servizio di autenticazione non raggiungibile" + Environment.NewLine + "Prego riprovare successivamente";
        public static string MSG_SERV_PROF_NOT_EXIST = "Errore di autenticazione:" + Environment.NewLine + "profilo utente non presente";
        public static string MSG_SERV_CF_ASSIST_WRONG = "Codice fiscale dell'assistito non valido";
        public static string MSG_SERV_PROCESSING = "Prescrizione in elaborazione";
        public static string MSG_SERV_NON_RAGG_KO_INIT_PROC = "Elaborazione della prescrizione non riuscita" + Environment.NewLine + "Prego riprovare successivamente";
        public static string MSG_SERV_ERROR_GENERIC = "Errore generico del servizio";
        public static string MSG_SERV_DOC_NON_ABILITATO_INVIO_RICETTA = "Medico non abilitato all'invio della ricetta";
        /// <summary>
        /// Ends with a colon and a space so that the caller can append the outcome code directly
        /// after it.
        /// </summary>
        public static string MSG_SERV_NO_INFO_FROM_SERVER = "Nessuna informazione ricevuta dal servizio, codice esito: ";
    }
}
