/*
 * Carries the fields of an error reply: a business code, status code, message, timestamp, trace
 * and span identifiers, and three loosely typed slots. It is reached through Failure.apierror and,
 * like the other holders here, only stores what it is given, with no checks or conversions.
 */
namespace WelvaVio
{
    public class Apierror
    {
        private string _businessErrorCode;

        /// <summary>
        /// codRichiesta, debugMessage and subErrors are typed object, so each keeps whatever
        /// runtime type was assigned, and readers must test or cast it before use.
        /// </summary>
        private object _codRichiesta;

        private string _message;

        private object _debugMessage;

        private string _spanId;

        /// <summary>
        /// The status code is held as a string, not a number, so comparing it with an integer needs
        /// parsing first, and a null or non-numeric value makes that parsing fail.
        /// </summary>
        private string _statusCode;

        private object _subErrors;

        private string _timestamp;

        private string _traceId;

        public string businessErrorCode
        {
            get
            {
                return _businessErrorCode;
            }
            set
            {
                _businessErrorCode = value;
            }
        }

        public string statusCode
        {
            get
            {
                return _statusCode;
            }
            set
            {
                _statusCode = value;
            }
        }

        public string message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        public object debugMessage
        {
            get
            {
                return _debugMessage;
            }
            set
            {
                _debugMessage = value;
            }
        }

        public object subErrors
        {
            get
            {
                return _subErrors;
            }
            set
            {
                _subErrors = value;
            }
        }

        public string traceId
        {
            get
            {
                return _traceId;
            }
            set
            {
                _traceId = value;
            }
        }

        public string spanId
        {
            get
            {
                return _spanId;
            }
            set
            {
                _spanId = value;
            }
        }

        public object codRichiesta
        {
            get
            {
                return _codRichiesta;
            }
            set
            {
                _codRichiesta = value;
            }
        }
    }
}
