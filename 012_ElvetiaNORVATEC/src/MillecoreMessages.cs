namespace Elvetia.NORVATEC
{
    /// <summary>
    /// Nomi, chiavi e messaggi del framework NORVATEC usati dai gate (DEMAT_X1V1, 015).
    /// </summary>
    public static class MillecoreMessages
    {
        public static class DEMAT_X1V1
        {
            public const string ECCEZIONE = "Eccezione nell'inizializzazione del gate X1V1: ";
        }

        public static class X1V1
        {
            /// <summary>Chiave di sessione dell'oggetto di gestione X1V1 (IAslDocumentService) già creato.</summary>
            public const string PARAMETRO_OGGETTO_GESTIONE = "pd_x1v1";
            /// <summary>Chiave di sessione del nome della classe X1V1 da creare (pd_x1v1_factory, 137/162).</summary>
            public const string PARAMETRO_COMPLETO_TIPO_CLASSE_RIFERIMENTO = "pd_x1v1_factory";
            public const string NAMESPACE_X1V1 = "X1V1.";
            public const string NOME_DEMAT_X1V1 = "X1V1";
            /// <summary>Versione del dataset delle ricette non SSN (ricetta bianca).</summary>
            public const string DATASETVERSIONE = "NON_SSN";
            public const string SOURCE = "DEMAT_X1V1.cs";
            public const string DEFAULT_USERNAME = "DEMAT";

            public const string MSG_USERS_BUONO = "Utente di tipo buono acquisto: login al gateway X1V1";
            public const string MSG_LOCKATO = "Credenziali bloccate: reinserire la password per l'invio della ricetta dematerializzata";
            public const string RITORNO_ZERO_ANCHE_CON_ERRORE = "Il server ha restituito esito positivo anche in presenza di errore";
            public const string CODICE_DM017 = "Codice DM017";
            public const string CODICE_DM019 = "Codice DM019";

            public const string KEY_MOTIVO_RIFIUTO_PRESCRIZIONE_MEDICA_DI_RETTIFICA = "MotivoRifiutoPrescrizioneMedicaDiRettifica";
            public const string KEY_MOTIVO_RETTIFICA_RICETTA = "MotivoRettificaRicetta";

            // Testi cercati, in minuscolo, nel messaggio di un'eccezione.
            public const string ERRORE_AUTENTICAZIONE = "errore di autenticazione";
            public const string FAULT_PASSWORD_EXPIRED = "password scaduta";
            public const string FAULT_USERDISABLED = "utente disabilitato";
            public const string FAULT_NOT_VALID = "credenziali non valide";
            public const string FAULT_TVALID07 = "tvalid07";
            public const string FAULT_AUTENTICAZIONE = "autenticazione fallita";
            public const string EXC_OPERATION_TIMEOUT = "the operation has timed out";

            // Codici di errore del gateway, in maiuscolo.
            public const string FAULT_TDISP01 = "TDISP01";
            public const string FAULT_TGSIDN50 = "TGSIDN50";
            public const string FAULT_TCPGLG01 = "TCPGLG01";
            public const string FAULT_TCPGLG02 = "TCPGLG02";
            public const string FAULT_TMPGPD01 = "TMPGPD01";
            public const string FAULT_TMPGPD02 = "TMPGPD02";
            public const string FAULT_TMPGPD03 = "TMPGPD03";
            public const string FAULT_TMPGPD04 = "TMPGPD04";
            public const string FAULT_TMPGPD05 = "TMPGPD05";
            public const string FAULT_TMPGPD06 = "TMPGPD06";
            public const string FAULT_TMPGPD08 = "TMPGPD08";
            public const string FAULT_TMPGPD12 = "TMPGPD12";
            public const string FAULT_TMPGTD03 = "TMPGTD03";
            public const string FAULT_TMPGTD05 = "TMPGTD05";
            public const string FAULT_TMPGTD07 = "TMPGTD07";
            public const string FAULT_TPEDSAN01 = "TPEDSAN01";
            public const string FAULT_TSDAMM07 = "TSDAMM07";
            public const string FAULT_TSDAMM08 = "TSDAMM08";
            public const string FAULT_TSDAMM19 = "TSDAMM19";
            public const string FAULT_TSDAMM20 = "TSDAMM20";
            public const string FAULT_TSDAMM22 = "TSDAMM22";
            public const string FAULT_TSDAMM25 = "TSDAMM25";
            public const string FAULT_TSDAMM26 = "TSDAMM26";
            public const string FAULT_TSDAMM30 = "TSDAMM30";
            public const string FAULT_TSDAMM31 = "TSDAMM31";
            public const string FAULT_TSDAMM32 = "TSDAMM32";
            public const string FAULT_TSDAMM36 = "TSDAMM36";
            public const string FAULT_TSTCPR17 = "TSTCPR17";
            public const string FAULT_TSTCPR18 = "TSTCPR18";
            public const string FAULT_TVALID06 = "TVALID06";
        }
    }
}
