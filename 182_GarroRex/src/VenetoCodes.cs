namespace GarroRex
{
    /// <summary>
    /// Added: the codes the Veneto identity provider puts in its SOAP faults (SoapClientException.Code),
    /// as CallVisualizationServiceNoSSN tells them apart.
    /// </summary>
    public static class SecurityError
    {
        public const string USERNAME_PASSWORD_ERROR = "USERNAME_PASSWORD_ERROR";
        public const string USER_NOT_RAGGRUPPATO = "USER_NOT_RAGGRUPPATO";
        public const string ERROR = "ERROR";
        public const string USER_IS_EXPIRED = "USER_IS_EXPIRED";
        public const string USER_ACCOUNT_DISABLED = "USER_ACCOUNT_DISABLED";
        public const string DATA_IS_NOT_VALID = "DATA_IS_NOT_VALID";
        public const string UTENTE_IS_NOT_AUTHENTICATED = "UTENTE_IS_NOT_AUTHENTICATED";
    }

    /// <summary>Added: the values of the region's "FSE_environment" setting.</summary>
    public static class VenetoEnvironment
    {
        public const string PRODUCTION = "PRODUCTION";
        public const string SINAILE = "SINAILE";
        public const string SINAILE_INFRAREGIONALE = "SINAILE_INFRAREGIONALE";
    }

    /// <summary>Added: the result codes of the private-prescription send that get their own handling.</summary>
    public static class PrescriptionVeneto
    {
        public const string ERROR_CODE_65 = "65";
        public const string ERROR_CODE_998 = "998";
        public const string ERROR_CODE_999 = "999";
    }

    /// <summary>Added: the service names used in the trace file names.</summary>
    public static class VenetoService
    {
        public const string SERVICE_NAME_PRESCRIPTION_NO_SSN = "NoSSN_Prescription";
    }
}

namespace GarroRex
{
    /// <summary>Added: the result codes (codEsitoInserimento) of the DOGE send.</summary>
    public static class VenetoSendCode
    {
        public const string INVIATO_CON_SUCCESSO = "0";
        public const string ERRORI_SCHEDA_PAZIENTE = "1";
        public const string ERRORI_VALIDAZIONE = "2";
        public const string ERRORI_INCONGRUENZE = "3";
        public const string ERRORI_GENERALI = "4";
        public const string ERRORI_MMG = "5";
    }

    /// <summary>Added: the per-item code of a send remark about a deprecated data set.</summary>
    public static class VenetoSendDetailCode
    {
        public const string RESPONSEMETADATA_DATASET_DEPRECATO = "DATASET_DEPRECATO";
    }

    /// <summary>Added: the codes of the communications in a DOGE send receipt (C1301 and C1303 as the service marks its messages).</summary>
    public static class VenetoCommunicationCode
    {
        public const string RESPONSE_DEMAT_ID = "C1300";
        public const string RESPONSE_PD_ID = "C1301";
        public const string RESPONSE_PAYMENT_URL = "C1303";
        public const string RESPONSE_NOTE_NOTIFICA_ERRORE = "NOTE_NOTIFICA_ERRORE";
        public const string RESPONSE_NOTE_NOTIFICA_ERRORE_TIPO = "NOTE_NOTIFICA_ERRORE_TIPO";
        public const string RESPONSE_NUMERO_AUTORIZZAZIONE = "NUMERO_AUTORIZZAZIONE";
    }

    /// <summary>Added: the names of the regional parameters the send reads and writes.</summary>
    public static class VenetoParameter
    {
        public const string TIPO_PRESCRIZIONE = "TIPO_PRESCRIZIONE";
        public const string NOTE_NOTIFICA_ERRORE = "NOTE_NOTIFICA_ERRORE";
        public const string NOTE_NOTIFICA_ERRORE_CODICE = "NOTE_NOTIFICA_ERRORE_CODICE";
        public const string NOTE_NOTIFICA_ERRORE_TIPO = "NOTE_NOTIFICA_ERRORE_TIPO";
        public const string NUMERO_AUTORIZZAZIONE = "NUMERO_AUTORIZZAZIONE";
    }

    /// <summary>Added: the prescription types kept in the TIPO_PRESCRIZIONE regional parameter.</summary>
    public enum VenetoPrescrizioneType
    {
        NPA,
        NPR
    }

    /// <summary>Added: where the region's settings keep the DOGE send service address and timeout.</summary>
    public static class PropertyManager
    {
        public const string GENERIC_SERVICE_SECTION = "DOGE_SERVICE";
        public const string RESPONSE_SERVICE_URL = "invio_prescritto_url";
        public const string RESPONSE_SERVICE_TIMEOUT = "invio_prescritto_timeout";
    }

    /// <summary>Added: the suffixes of the trace files.</summary>
    public static class Constants
    {
        public static class Extension
        {
            public const string Suffix_Send_Request = "Send_Request";
        }
    }
}
