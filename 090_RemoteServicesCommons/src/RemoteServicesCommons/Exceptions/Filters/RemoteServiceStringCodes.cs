/*
 * Turns a RemoteServiceCode into the string code sent out for it. GetRemoteServiceStringCode first
 * asks GetMappedCode for a fixed name, and twelve enum members map to strings equal to their own
 * names. Any other member gets null there and falls through to TryFormatCode, which joins a
 * prefix, an underscore and either the member name or its integer value in a numeric format. The
 * class keeps no state, so each call stands alone.
 */
namespace RemoteServicesCommons.Exceptions.Filters
{
    public static class RemoteServiceStringCodes
    {
        /// <summary>
        /// Each mapped string matches its enum member name, so a new mapping must add both a
        /// constant here and a case below.
        /// </summary>
        private const string OK = "OK";
        private const string WARNINGS = "WARNINGS";
        private const string ERRORS = "ERRORS";

        private const string UNREACHABLE = "UNREACHABLE";
        private const string TIMEOUT = "TIMEOUT";

        private const string INVALID_CREDENTIALS = "INVALID_CREDENTIALS";
        private const string AUTHENTICATION_ERROR = "AUTHENTICATION_ERROR";
        private const string EXPIRED_PASSWORD = "EXPIRED_PASSWORD";
        private const string DISABLED_USER = "DISABLED_USER";

        private const string INVALID_REQUEST = "INVALID_REQUEST";
        private const string UNDEFINED_PARAMETER = "UNDEFINED_PARAMETER";
        private const string INVALID_PARAMETER = "INVALID_PARAMETER";

        /// <summary>
        /// Prefix and format only matter for unmapped codes: a mapped code such as TIMEOUT always
        /// yields "TIMEOUT", whatever prefix is passed.
        /// </summary>
        public static string GetRemoteServiceStringCode(RemoteServiceCode code, string optionalPrefix = "ERR", string optionalRemoteServiceCodeFormat = "")
        {
            string mappedStringCode = GetMappedCode(code);
            if (!string.IsNullOrEmpty(mappedStringCode))
            {
                return mappedStringCode;
            }
            else
                return TryFormatCode(code, optionalPrefix, optionalRemoteServiceCodeFormat);
        }

        private static string GetMappedCode(RemoteServiceCode code)
        {
            switch (code)
            {
                case RemoteServiceCode.OK:
                    return OK;
                case RemoteServiceCode.WARNINGS:
                    return WARNINGS;
                case RemoteServiceCode.ERRORS:
                    return ERRORS;
                case RemoteServiceCode.UNREACHABLE:
                    return UNREACHABLE;
                case RemoteServiceCode.TIMEOUT:
                    return TIMEOUT;
                case RemoteServiceCode.INVALID_CREDENTIALS:
                    return INVALID_CREDENTIALS;
                case RemoteServiceCode.AUTHENTICATION_ERROR:
                    return AUTHENTICATION_ERROR;
                case RemoteServiceCode.EXPIRED_PASSWORD:
                    return EXPIRED_PASSWORD;
                case RemoteServiceCode.DISABLED_USER:
                    return DISABLED_USER;
                case RemoteServiceCode.INVALID_REQUEST:
                    return INVALID_REQUEST;
                case RemoteServiceCode.UNDEFINED_PARAMETER:
                    return UNDEFINED_PARAMETER;
                case RemoteServiceCode.INVALID_PARAMETER:
                    return INVALID_PARAMETER;
                default:
                    return null;//It's not a mapped fault: we will compose the fault-code with another logic
            }
        }

        /// <summary>
        /// An empty or null format uses the enum's ToString, which gives the member name, or the
        /// bare number for a value with no member. Otherwise the format is applied to the integer
        /// value, so an unmapped code of value 7 with prefix "ERR" and format "000" gives
        /// "ERR_007". A null prefix concatenates as empty, giving "_007". An invalid format makes
        /// int.ToString throw, and the catch turns any such failure into "ERRORS".
        /// </summary>
        private static string TryFormatCode(RemoteServiceCode code, string prefix, string format)
        {
            try
            {                
                string formattedCode = string.IsNullOrEmpty(format) ? code.ToString() : ((int)code).ToString(format);
                return prefix + "_" + formattedCode;
            }
            catch { return ERRORS; }
        }
    }
}
