/*
 * Describes an error as a flat set of properties, with a list of SubError entries for per-item
 * detail, and Failure wraps one instance of it. Each property reads and writes its private field
 * directly, with no checks.
 */
using System.Collections.Generic;
namespace Eu.Teltaza.MilleDemat
{
    public class Apierror
    {
        private string _businessErrorCode;
        private string _statusCode;

        private string _message;
        private string _timestamp;
        /// <summary>
        /// debugMessage and codRichiesta are typed object rather than string, so they can hold any
        /// value, and callers must check the runtime type before treating either one as text.
        /// </summary>
        private object _debugMessage;
        /// <summary>
        /// subErrors starts as null, not as an empty list, so code that walks it must handle null.
        /// </summary>
        private List<SubError> _subErrors;
        private string _traceId;
        private string _spanId;
        private object _codRichiesta;

        public string businessErrorCode
        {
            get { return _businessErrorCode; }
            set { _businessErrorCode = value; }
        }

        public string statusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public object debugMessage
        {
            get { return _debugMessage; }
            set { _debugMessage = value; }
        }

        public List<SubError> subErrors
        {
            get { return _subErrors; }
            set { _subErrors = value; }
        }

        public string traceId
        {
            get { return _traceId; }
            set { _traceId = value; }
        }

        public string spanId
        {
            get { return _spanId; }
            set { _spanId = value; }
        }

        public object codRichiesta
        {
            get { return _codRichiesta; }
            set { _codRichiesta = value; }
        }
    }
}
