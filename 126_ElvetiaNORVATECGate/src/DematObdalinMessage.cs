using System;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// The OBDALIN gate's messages to the doctor, missing from the repo: the names it reads, in the
    /// texts of the other gates' DematMelsarixMessage (129, 138, 181).
    /// </summary>
    public static class DematObdalinMessage
    {
        public static string MSG_SERV_NON_RAGG = "Servizio Invio Dematerializzata OBDALIN non raggiungibile.";
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Dematerializzata OBDALIN non raggiungibile per Timeout.";
        public static string MSG_SERV_CRED_NOT_VALID = "Credenziali non valide (utente errato, password errata, utente inesistente).";
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione: verificare che le credenziali siano correttamente valorizzate";
        public static string MSG_SERV_PASSW_EXPIRED = "Password scaduta" + Environment.NewLine + "Controllare e rinnovare la password";
        public static string MSG_SERV_USER_DISABLED = "Utente disabilitato";
        /// <summary>Followed by the service's outcome code.</summary>
        public static string MSG_SERV_NOT_COMPL = "Invio della ricetta dematerializzata non completato, esito: ";
        /// <summary>Followed by the service's outcome code.</summary>
        public static string MSG_SERV_NOT_COMPL_CANC = "Annullamento della ricetta dematerializzata non completato, esito: ";
        public static string MSG_COD_FISC_NOT_ON_BD_SSN = "Codice fiscale dell'assistito non presente nella banca dati SSN.";
    }
}
