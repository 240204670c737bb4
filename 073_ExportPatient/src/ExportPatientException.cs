/*
 * Defines an exception that carries a numeric error code beside its message; the code is set once
 * and read through ErrorCode.
 */
using System;

namespace ExportPatient
{
    public class ExportPatientException : Exception
    {
        private int _errorCode;

        public ExportPatientException(int errorCode, string message) : base(message)
        {
            _errorCode = errorCode;
        }

        public int ErrorCode
        {
            get { return _errorCode; }
        }
    }
}
