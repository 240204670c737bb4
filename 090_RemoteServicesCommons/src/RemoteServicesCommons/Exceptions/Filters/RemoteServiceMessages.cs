/*
 * Maps each RemoteServiceCode to a fixed English message that the exception filter prefixes to an
 * exception's own message. ERRORS, and any value not listed, maps to an empty string, so for
 * generic errors the text the client sees is built from the exception message alone.
 */
namespace RemoteServicesCommons.Exceptions.Filters
{
    public static class RemoteServiceMessages
    {
        private const string OK = "Request succesful";
        private const string WARNINGS = "Request succesful with warnings";
        /// <summary>
        /// Left empty so that an ERRORS exception's text in the filter is just ": " followed by its
        /// message.
        /// </summary>
        private const string ERRORS = "";
        private const string UNREACHABLE = "Service unreachable";
        private const string TIMEOUT = "Timeout";
        private const string INVALID_CREDENTIALS = "Invalid credentials";
        private const string AUTHENTICATION_ERROR = "Authentication error";
        private const string EXPIRED_PASSWORD = "Expired password";
        private const string DISABLED_USER = "Disabled user";
        private const string INVALID_REQUEST = "Invalid request";
        private const string UNDEFINED_PARAMETER = "Undefined parameter";
        private const string INVALID_PARAMETER = "Invalid parameter";


        /// <summary>
        /// Has a case for every RemoteServiceCode member except ERRORS; ERRORS and any integer cast
        /// outside the enum reach the default. A member added to the enum without a case here also
        /// gets the empty message.
        /// </summary>
        public static string GetRemoteServiceMessage(RemoteServiceCode code)
        {
            switch (code)
            {
                case RemoteServiceCode.OK:
                    return RemoteServiceMessages.OK;
                case RemoteServiceCode.WARNINGS:
                    return RemoteServiceMessages.WARNINGS;
                case RemoteServiceCode.UNREACHABLE:
                    return RemoteServiceMessages.UNREACHABLE;
                case RemoteServiceCode.TIMEOUT:
                    return RemoteServiceMessages.TIMEOUT;
                case RemoteServiceCode.INVALID_CREDENTIALS:
                    return RemoteServiceMessages.INVALID_CREDENTIALS;
                case RemoteServiceCode.AUTHENTICATION_ERROR:
                    return RemoteServiceMessages.AUTHENTICATION_ERROR;
                case RemoteServiceCode.EXPIRED_PASSWORD:
                    return RemoteServiceMessages.EXPIRED_PASSWORD;
                case RemoteServiceCode.DISABLED_USER:
                    return RemoteServiceMessages.DISABLED_USER;
                case RemoteServiceCode.INVALID_REQUEST:
                    return RemoteServiceMessages.INVALID_REQUEST;
                case RemoteServiceCode.UNDEFINED_PARAMETER:
                    return RemoteServiceMessages.UNDEFINED_PARAMETER;
                case RemoteServiceCode.INVALID_PARAMETER:
                    return RemoteServiceMessages.INVALID_PARAMETER;
                default:
                    return RemoteServiceMessages.ERRORS;
            }
        }
    }
}
