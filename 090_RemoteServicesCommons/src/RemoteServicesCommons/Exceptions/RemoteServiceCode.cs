/*
 * Defines the outcome categories as an enum, their two-letter string forms, and severity levels.
 * RemoteServiceCodeType has one string per RemoteServiceCode member, and AbstractErrorMapper
 * returns these strings as error types.
 */
namespace RemoteServicesCommons.Exceptions
{
    /// <summary>
    /// Member order fixes underlying values, e.g. ERRORS is 2, so reordering changes any cast or
    /// stored values.
    /// </summary>
    public enum RemoteServiceCode
    {
        OK,
        WARNINGS,
        ERRORS,
        UNREACHABLE,
        TIMEOUT,
        INVALID_CREDENTIALS,
        AUTHENTICATION_ERROR,
        EXPIRED_PASSWORD,
        DISABLED_USER,
        INVALID_REQUEST,
        UNDEFINED_PARAMETER,
        INVALID_PARAMETER
    }

    public static class RemoteServiceCodeType
    {
        public const string OK = "OK";
        public const string WARNINGS = "WA";
        public const string ERRORS = "ER";
        public const string UNREACHABLE = "UR";
        public const string TIMEOUT = "TO";
        public const string INVALID_CREDENTIALS = "IC";
        public const string AUTHENTICATION_ERROR = "AE";
        public const string EXPIRED_PASSWORD = "EP";
        public const string DISABLED_USER = "DU";
        public const string INVALID_REQUEST = "IR";
        public const string UNDEFINED_PARAMETER = "UP";
        public const string INVALID_PARAMETER = "IP";
    }

    /// <summary>
    /// Underlying values run from ERROR as 0 to DANGER as 3.
    /// </summary>
    public enum RemoteServiceLevel
    {
        ERROR,
        WARNING,
        INFO,
        DANGER
    }
}
