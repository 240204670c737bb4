/*
 * Translates a remote service's response code and message into a six-digit error code, a message
 * and a two-letter error type. Each public method first runs the input through GetProcessedError,
 * which lets subclasses normalise it and caches the last result, then looks the processed code up
 * in ten common-error tables in a fixed order and finally in the subclass's own table. Codes join
 * a two-digit prefix, from the provider's region code for common errors or from countyIdErrorCode
 * for own errors, with the last four digits of the number the IErrorCodeProvider gives for the
 * table value. Any exception collapses to a fixed fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RemoteServicesCommons.Exceptions.ErrorMappers
{
    /// <summary>
    /// A subclass must supply OwnErrors_AllTypes; unless it holds the key
    /// OWNERRORS_ERROR_0_CODE_PLACEHOLDER, an unmatched code in GetErrorCode ends at 010000 instead
    /// of a county-prefixed code.
    /// </summary>
    public abstract class AbstractErrorMapper
    {
        // Codices
        private readonly int countyIdErrorCode;
        /// <summary>
        /// Gives the region prefix for common errors and turns table values into code strings;
        /// every code and own-type lookup goes through it.
        /// </summary>
        private readonly IErrorCodeProvider errorCodeProvider;

        // Valori di default
        private const string COMMONERRORS_ERRORS_0_CODE = "010000";
        /// <summary>
        /// Key looked up in OwnErrors_AllTypes when a code is in no table; protected so subclasses
        /// can put it in their own table.
        /// </summary>
        protected const string OWNERRORS_ERROR_0_CODE_PLACEHOLDER = "unknown_error";
        /// <summary>
        /// Returned by GetErrorMessage when the code is in no table and the processed message is
        /// null or empty.
        /// </summary>
        private const string OWNERRORS_ERROR_0_MESSAGE = "Unknown Error";

        // Doppia chiamata GetError per stesso codice e messaggio
        private string lastResponseCode;
        /// <summary>
        /// Last raw input and its processed form, read by GetProcessedError so that calling
        /// GetErrorCode, GetErrorMessage and GetErrorType with the same pair processes it once.
        /// ErrorMapperFactory hands out one shared instance per key, so every caller of that mapper
        /// shares these fields.
        /// </summary>
        private string lastResponseMessage;
        private string lastProcessedCode;
        private string lastProcessedMessage = string.Empty;

        /// <summary>
        /// Maps a processed code to a value that GetErrorMessage returns as the message and that
        /// GetOwnErrorsCodeStr turns into the code string for both code and type.
        /// </summary>
        protected abstract Dictionary<string, string> OwnErrors_AllTypes { get; }

        // Dizionari che dovranno essere implementati nelle classi figlie
        protected virtual Dictionary<string, string> CommonErrors_Errors { get; } = new Dictionary<string, string>();
        /// <summary>
        /// These ten common tables default to empty, so a subclass overrides only the ones it
        /// needs. Each value is both the message returned and the key passed to
        /// GetCommonErrorsCodeStr; a code in more than one table resolves to the first table in the
        /// check order.
        /// </summary>
        protected virtual Dictionary<string, string> CommonErrors_Unreachable { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Timeout { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Invalid_Credentials { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Authentication_Error { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Expired_Password { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Disabled_User { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Invalid_Request { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Undefied_Parameter { get; } = new Dictionary<string, string>();
        protected virtual Dictionary<string, string> CommonErrors_Invalid_Parameter { get; } = new Dictionary<string, string>();



        /// <summary>
        /// Only the last two decimal digits of countyIdErrorCode count: 1521 gives the own-error
        /// prefix 21.
        /// </summary>
        public AbstractErrorMapper(int countyIdErrorCode, IErrorCodeProvider errorCodeProvider)
        {
            this.countyIdErrorCode = countyIdErrorCode;
            this.errorCodeProvider = errorCodeProvider;
        }

        /// <summary>
        /// Returns the six-digit code of the first table holding the processed code. An unmatched
        /// code gets the placeholder's own-error code, and any exception, such as a null processed
        /// code reaching ContainsKey or a null provider string, returns 010000.
        /// </summary>
        public string GetErrorCode(string responseCode, string responseMessage)
        {
            try
            {
                var code = GetProcessedError(responseCode, responseMessage).Item1;

                if (CommonErrors_Errors.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Errors, code);
                if (CommonErrors_Unreachable.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Unreachable, code);
                if (CommonErrors_Timeout.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Timeout, code);
                if (CommonErrors_Invalid_Credentials.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Invalid_Credentials, code);
                if (CommonErrors_Authentication_Error.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Authentication_Error, code);
                if (CommonErrors_Expired_Password.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Expired_Password, code);
                if (CommonErrors_Disabled_User.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Disabled_User, code);
                if (CommonErrors_Invalid_Request.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Invalid_Request, code);
                if (CommonErrors_Undefied_Parameter.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Undefied_Parameter, code);
                if (CommonErrors_Invalid_Parameter.ContainsKey(code)) return GetCommonErrorsCode(CommonErrors_Invalid_Parameter, code);

                // Own errors are checked only after every common table, so a common entry wins
                // over an own entry with the same key.
                if (OwnErrors_AllTypes.ContainsKey(code)) return GetOwnErrorsCode(OwnErrors_AllTypes, code);

                return GetOwnErrorsCode(OwnErrors_AllTypes, OWNERRORS_ERROR_0_CODE_PLACEHOLDER);


            }
            catch
            {
                return COMMONERRORS_ERRORS_0_CODE;
            }
        }

        /// <summary>
        /// Returns the table value for the processed code; an unmatched code falls back to the
        /// processed message, or to "Unknown Error" if that is empty. Any exception yields an empty
        /// string.
        /// </summary>
        public string GetErrorMessage(string responseCode, string responseMessage)
        {
            try
            {
                (var code, var message) = GetProcessedError(responseCode, responseMessage);

                if (CommonErrors_Errors.ContainsKey(code)) return CommonErrors_Errors[code];
                if (CommonErrors_Unreachable.ContainsKey(code)) return CommonErrors_Unreachable[code];
                if (CommonErrors_Timeout.ContainsKey(code)) return CommonErrors_Timeout[code];
                if (CommonErrors_Invalid_Credentials.ContainsKey(code)) return CommonErrors_Invalid_Credentials[code];
                if (CommonErrors_Authentication_Error.ContainsKey(code)) return CommonErrors_Authentication_Error[code];
                if (CommonErrors_Expired_Password.ContainsKey(code)) return CommonErrors_Expired_Password[code];
                if (CommonErrors_Disabled_User.ContainsKey(code)) return CommonErrors_Disabled_User[code];
                if (CommonErrors_Invalid_Request.ContainsKey(code)) return CommonErrors_Invalid_Request[code];
                if (CommonErrors_Undefied_Parameter.ContainsKey(code)) return CommonErrors_Undefied_Parameter[code];
                if (CommonErrors_Invalid_Parameter.ContainsKey(code)) return CommonErrors_Invalid_Parameter[code];

                if (OwnErrors_AllTypes.ContainsKey(code)) return OwnErrors_AllTypes[code];


                return string.IsNullOrEmpty(message) ? OWNERRORS_ERROR_0_MESSAGE : message;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the two-letter type constant for the table holding the processed code; unmatched
        /// codes and exceptions both give ER.
        /// </summary>
        public string GetErrorType(string responseCode, string responseMessage)
        {
            try
            {

                var code = GetProcessedError(responseCode, responseMessage).Item1;

                if (CommonErrors_Errors.ContainsKey(code)) return RemoteServiceCodeType.ERRORS;
                if (CommonErrors_Unreachable.ContainsKey(code)) return RemoteServiceCodeType.UNREACHABLE;
                if (CommonErrors_Invalid_Credentials.ContainsKey(code)) return RemoteServiceCodeType.INVALID_CREDENTIALS;
                if (CommonErrors_Timeout.ContainsKey(code)) return RemoteServiceCodeType.TIMEOUT;
                if (CommonErrors_Authentication_Error.ContainsKey(code)) return RemoteServiceCodeType.AUTHENTICATION_ERROR;
                if (CommonErrors_Expired_Password.ContainsKey(code)) return RemoteServiceCodeType.EXPIRED_PASSWORD;
                if (CommonErrors_Disabled_User.ContainsKey(code)) return RemoteServiceCodeType.DISABLED_USER;
                if (CommonErrors_Invalid_Request.ContainsKey(code)) return RemoteServiceCodeType.INVALID_REQUEST;
                if (CommonErrors_Undefied_Parameter.ContainsKey(code)) return RemoteServiceCodeType.UNDEFINED_PARAMETER;
                if (CommonErrors_Invalid_Parameter.ContainsKey(code)) return RemoteServiceCodeType.INVALID_PARAMETER;

                // Own entries take their type from words in the provider's code string rather than
                // from a separate table.
                if (OwnErrors_AllTypes.ContainsKey(code)) return GetOwnErrorsType(OwnErrors_AllTypes, code);


                return RemoteServiceCodeType.ERRORS;
            }
            catch
            {
                return RemoteServiceCodeType.ERRORS;
            }
        }

        /// <summary>
        /// Compares both arguments by string value with the cached pair; on a match it returns the
        /// stored result, otherwise it processes both and overwrites all four cache fields. E.g.
        /// GetErrorCode("E1","x") then GetErrorMessage("E1","x") processes once, while ("E1","y")
        /// processes again.
        /// </summary>
        protected (string, string) GetProcessedError(string code, string message)
        {
            // On a fresh instance the cached input is (null, null), so a (null, null) call matches
            // and returns (null, empty) without running either virtual processor.
            if (code == lastResponseCode && message == lastResponseMessage)
            {
                return (lastProcessedCode, lastProcessedMessage);
            }
            else
            {
                lastResponseCode = code;
                lastResponseMessage = message;
                lastProcessedCode = GetProcessedErrorCode(code, message);
                lastProcessedMessage = GetProcessedErrorMessage(code, message);

                return (lastProcessedCode, lastProcessedMessage);
            }
        }

        /// <summary>
        /// Subclass hook mapping the raw input to a table key; it receives the message too, so the
        /// key may come from either. The base returns the code unchanged.
        /// </summary>
        protected virtual string GetProcessedErrorCode(string code, string message)
        {
            return code;
        }

        /// <summary>
        /// Subclass hook for the message; the base returns it unchanged.
        /// </summary>
        protected virtual string GetProcessedErrorMessage(string code, string message)
        {
            return message;
        }


        /// <summary>
        /// Builds a six-digit common-error code: the region code modulo 100 times 10000, plus the
        /// number after the last underscore of the provider's string, modulo 10000. E.g. region 9
        /// and "ERR_0012" give 90000 + 12, written "090012"; a non-numeric tail counts as 0.
        /// </summary>
        protected string GetCommonErrorsCode(Dictionary<string, string> dictionary, string code)
        {
            // Public callers have already checked the key, so this guard only matters for direct
            // calls from subclasses.
            if (!dictionary.ContainsKey(code)) return COMMONERRORS_ERRORS_0_CODE;

            // Modulo 100 keeps the last two digits: region 109 and region 9 both give the prefix
            // 09.
            int initialCut = (this.errorCodeProvider.GetRegionCodeForCommonErrors() % 100) * 10000;
            string errorCodeStr = errorCodeProvider.GetCommonErrorsCodeStr(dictionary[code]);
            // Keeps only the text after the last underscore, so "A_B_42" becomes "42"; a string
            // without underscores is parsed whole.
            if (errorCodeStr.Contains('_')) {
                errorCodeStr = errorCodeStr.Substring(errorCodeStr.LastIndexOf('_') + 1);
            }
            int errorCode = 0;
            if (!int.TryParse(errorCodeStr, out errorCode))
            {
                errorCode = 0;
            }

            // Modulo 10000 keeps four digits, so 123456 adds 3456; D6 left-pads with zeros, so
            // prefix 210000 plus 7 gives "210007".
            return (initialCut + errorCode % 10000).ToString("D6");
        }

        /// <summary>
        /// Same construction as GetCommonErrorsCode, but the prefix comes from countyIdErrorCode
        /// and the string from GetOwnErrorsCodeStr: county 21 with "X_305" gives 210000 + 305,
        /// "210305".
        /// </summary>
        protected string GetOwnErrorsCode(Dictionary<string, string> dictionary, string code)
        {
            if (!dictionary.ContainsKey(code)) return COMMONERRORS_ERRORS_0_CODE;

            int initialCut = (this.countyIdErrorCode % 100) * 10000;
            string errorCodeStr = errorCodeProvider.GetOwnErrorsCodeStr(dictionary[code]);
            if (errorCodeStr.Contains('_'))
            {
                errorCodeStr = errorCodeStr.Substring(errorCodeStr.LastIndexOf('_') + 1);
            }
            int errorCode = 0;
            if (!int.TryParse(errorCodeStr, out errorCode))
            {
                errorCode = 0;
            }

            return (initialCut + errorCode % 10000).ToString("D6");
        }

        /// <summary>
        /// Classifies by case-sensitive substring tests on the provider's string, first match
        /// winning, so a string such as "X_AUTHENTICATION_ERRORS_3" matches ERRORS first and gives
        /// ER; a string matching none also gives ER.
        /// </summary>
        protected string GetOwnErrorsType(Dictionary<string, string> dictionary, string code)
        {
            if (!dictionary.ContainsKey(code)) return RemoteServiceCodeType.ERRORS;

            string errorCodeStr = errorCodeProvider.GetOwnErrorsCodeStr(dictionary[code]);

            if (errorCodeStr.Contains("ERRORS")) return RemoteServiceCodeType.ERRORS;
            if (errorCodeStr.Contains("UNREACHABLE")) return RemoteServiceCodeType.UNREACHABLE;
            if (errorCodeStr.Contains("INVALID_CREDENTIALS")) return RemoteServiceCodeType.INVALID_CREDENTIALS;
            if (errorCodeStr.Contains("TIMEOUT")) return RemoteServiceCodeType.TIMEOUT;
            if (errorCodeStr.Contains("AUTHENTICATION_ERROR")) return RemoteServiceCodeType.AUTHENTICATION_ERROR;
            if (errorCodeStr.Contains("EXPIRED_PASSWORD")) return RemoteServiceCodeType.EXPIRED_PASSWORD;
            if (errorCodeStr.Contains("DISABLED_USER")) return RemoteServiceCodeType.DISABLED_USER;
            if (errorCodeStr.Contains("INVALID_REQUEST")) return RemoteServiceCodeType.INVALID_REQUEST;
            if (errorCodeStr.Contains("UNDEFINED_PARAMETER")) return RemoteServiceCodeType.UNDEFINED_PARAMETER;
            if (errorCodeStr.Contains("INVALID_PARAMETER")) return RemoteServiceCodeType.INVALID_PARAMETER;

            return RemoteServiceCodeType.ERRORS;
        }
    }
}
