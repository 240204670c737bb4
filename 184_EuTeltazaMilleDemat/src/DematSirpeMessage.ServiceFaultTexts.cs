namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// The texts TORLATIX and DEMAT_MELSARIX use beyond the ones in DematSirpeMessage.cs: the
    /// fault texts of the demat services that the gates look for (lowercase) in an exception's
    /// message, in the order and with the outcome 138's DEMAT_MELSARIX gives each, and two user
    /// messages worded as there.
    /// </summary>
    public static partial class DematSirpeMessage
    {
        public static string ERR_WSE_NO_AUTH = "rejected by policy";
        public static string ERR_WSE_EXPIRED = "password scaduta";
        public static string ERR_WSE_USER_DISABLED = "utente scaduto";
        public static string ERR_WSE_AUTH_FAILED = "credenziali invalide";
        public static string ERR_WSE_LOGIN_FAILED = "utente non valido";
        public static string ERR_WSE_NO_RESPONSE = "timeout";
        public static string ERR_URLNOTVALID = "invalid uri";
        public static string MSG_SERV_NON_RAGG_ERRORE_GEN = "Codice Esito del servizio non gestito : ";
        public static string MSG_SERV_CRED_LOCKED = "La prescrizione non sarà inviata perchè le credenziali dell'utente non sono valide." + System.Environment.NewLine +
            "Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria.";
    }
}
