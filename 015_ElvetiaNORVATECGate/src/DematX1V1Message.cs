namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Classe per l'accesso ai messaggi di errore relativi al DEMAT/X1V1
    /// </summary>
    public static class DematX1V1Message
    {
        #region Public Fields

        /// <summary>
        /// Messaggio di errore al completamento dell'invio
        /// </summary>
        public static string MSG_REJECTED_ERROR_PRESCRIPTION = "Gate - MSG_REJECTED_ERROR_PRESCRIPTION";

        /// <summary>
        /// Messaggio di errore al completamento nella cancellazione
        /// </summary>
        public static string MSG_REJECTED_ERROR_CANCELLATION = "Gate - MSG_REJECTED_ERROR_CANCELLATION";

        /// <summary>
        /// Messaggio di errore in caso di timeout
        /// </summary>
        public static string MSG_TIMEOUT_ERROR = "Gate - MSG_TIMEOUT_ERROR";

        /// <summary>
        /// Messaggio di errore del server in fase di inserimento ricetta
        /// </summary>
        public static string MSG_SERVER_ERROR_PRESCRIPTION = "Gate - MSG_SERVER_ERROR_PRESCRIPTION";

        /// <summary>
        /// Messaggio di errore del server in fase di cancellazione ricetta
        /// </summary>
        public static string MSG_SERVER_ERROR_CANCELLATION = "Gate - MSG_SERVER_ERROR_CANCELLATION";

        /// <summary>
        /// Errore al completamento in fase di inserimento della ricetta
        /// </summary>
        public static string MSG_UNEXPECTED_ERROR_PRESCRIPTION = "Gate - MSG_UNEXPECTED_ERROR_PRESCRIPTION";

        /// <summary>
        /// Errore al completamento in fase di cancellazione della ricetta
        /// </summary>
        public static string MSG_UNEXPECTED_ERROR_CANCELLATION = "Gate - MSG_UNEXPECTED_ERROR_CANCELLATION";

        /// <summary>
        /// Messaggio di errore per credenziali non valide
        /// </summary>
        public static string MSG_CRED_NOT_VALID = "Gate - MSG_CRED_NOT_VALID";

        /// <summary>
        /// Messaggio di errore per password scaduta
        /// </summary>
        public static string MSG_PASSW_EXPIRED = "Gate - MSG_PASSW_EXPIRED";

        /// <summary>
        /// Messaggio di errore per utente disabilitato
        /// </summary>
        public static string MSG_USER_DISABLED = "Gate - MSG_USER_DISABLED";

        /// <summary>
        /// Messaggio di errore di autenticazione
        /// </summary>
        public static string MSG_AUTHENTICATION_ERROR = "Gate - MSG_AUTHENTICATION_ERROR";

        /// <summary>
        /// Operazione della chiamata al gateway per l'invio di una prescrizione
        /// </summary>
        public static string VALORE_PARAMETRO_CHIAMATA_PRESCRIZIONE = "Prescrizione";
        #endregion
    }
}
