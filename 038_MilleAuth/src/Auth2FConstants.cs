/*
 * Shared enums and string markers for two-factor authentication: the services it can guard, the
 * prompt kinds that choose which message the user sees, and the texts placed in error messages.
 */
namespace MilleAuth
{
    public class Auth2FConstants
    {
        public enum Auth2FService
        {
            NOT_IMPLEMENTED,
            DEMAT_FASCIA_C_INVIO,
            DEMAT_FASCIA_C_CANCELLAZIONE,
            DEMAT_FASCIA_C_VISUALIZZAZIONE,
            DEMAT_SSN_INVIO,
            DEMAT_SSN_CANCELLAZIONE,
            DEMAT_SSN_VISUALIZZAZIONE
        }

        public enum Auth2FMessageType
        {
            GET_OTP,
            INVALID_OTP,
            SENT_OTP,
            UNREGISTERED_EMAIL,
            AUTH_SERVICE_ERROR,
            AUTH_SERVICE_EXCEPTION
        }

        public const string AUTH_2F_TOKEN_FAILURE = "INVALID_TOKEN";
        /// <summary>
        /// MwinAuth2F uses this as the error message when the user gives no code.
        /// </summary>
        public const string AUTH_2F_CANCELLED_ACTION = "OPERAZIONE ANNULLATA";
        public const string AUTH_2F_USERDATA_REQUEST = "USER_DATA_ENTRY";
    }
}
