/*
 * Base exception carrying a RemoteServiceCode, a severity level, a remote service name and a code
 * format, all settable after construction. InvalidParameterException and InvalidRequestException
 * derive from it with fixed codes and level.
 */
using System;

namespace RemoteServicesCommons.Exceptions
{
    public class RemoteServiceException : Exception
    {
        public const string UNDEFINED_PATIENT_FISCAL_CODE = "99991";
        public const string UNDEFINED_PATIENT_MPI = "99992";
        public const string UNDEFINED_PRACTITIONER_COUNTY_ID = "99993";
        public const string UNDEFINED_PRACTITIONER_ID = "99994";
        public const string UNDEFINED_PRACTITIONER_PASSWORD = "99995";
        public const string UNDEFINED_PRACTITIONER_PIN_CODE = "99996";

        public RemoteServiceCode Code { get; set; }
        public RemoteServiceLevel Level { get; set; }
        public string RemoteService { get; set; }
        public string RemoteServiceCodeFormat { get; set; }

        /// <summary>
        /// Every argument but code is optional; the message goes to Exception.Message, the level
        /// defaults to ERROR and the strings default to empty.
        /// </summary>
        public RemoteServiceException(RemoteServiceCode code, string optionalMessage = "", string optionalRemoteService = "", RemoteServiceLevel optionalLevel = RemoteServiceLevel.ERROR, string optionalRemoteServiceCodeFormat = "") : base(optionalMessage)
        {
            Code = code;
            RemoteService = optionalRemoteService;
            Level = optionalLevel;
            RemoteServiceCodeFormat = optionalRemoteServiceCodeFormat;
        }
    }
}
