namespace SyncCom
{
    /// <summary>Messages and labels of the patient search window (frmNetPatientSearch).</summary>
    internal static class Strings
    {
        internal static class Messages
        {
            public const string CONNECTION_ERROR = "Impossibile connettersi al server.";
            public const string WSERROR = "Il servizio ha restituito un errore.";
            public const string GENERIC_ERROR = "Si è verificato un errore durante la ricerca.";
            public const string SERVERSEARCHERROR = "Ricerca in corso sul server: attendere il termine.";
            public const string NESSUN_PAZIENTE_SELEZIONATO = "Nessun paziente selezionato.";
            public const string NESSUNA_RIGA_SELEZIONATA = "Nessuna riga selezionata.";
            public const string NESSUN_PAZIENTE_CONCISPONDE_AI_CRITERI = "Nessun paziente corrisponde ai criteri di ricerca.";
            public const string CHOSSENOT = "Scegliere il titolare.";
            public const string SELFDELETED = "Il paziente non è stato scaricato.";
        }

        internal static class Labels
        {
            internal static class PatientSearch
            {
                public const string ALLWITHPRIVACY = "Tutti (con consenso privacy)";
            }
        }
    }

    /// <summary>Error texts of the cloud search (VelneVel.NetSearch).</summary>
    internal static class Resk
    {
        public const string CloudDisabilitato = "I servizi cloud non sono abilitati.";
        public const string GenericHRNCredMissing = "Credenziali HRN mancanti.";
    }

    /// <summary>Addresses and headers of the cloud patient search (VelneVel.NetSearch).</summary>
    internal static class Constants
    {
        internal static class request_type
        {
            public const string GET_SEARCH_NET_PATIENT_RESOURCE_URI_OAUTH = "/SyncML/NetPatient/Search.do";
            public const string GET_SEARCH_NET_PATIENT_RESOURCE_URI_HRN = "/SyncML/NetPatient/SearchHrn.do";
        }

        internal static class Header
        {
            public const string XUTTA = "Basic ";
            public const string XSHARE = "Bearer ";
        }

        internal static class Http
        {
            public const string CONTENT_TYPE = "application/json";
        }
    }
}

namespace SyncCom
{
    /// <summary>Names of the log helpers (DaoTools.GetLogHelper) this component logs through.</summary>
    internal static class LogHelperName
    {
        public const string MessageDispatcher = "MessageDispatcher";
    }
}
