/*
 * Defines an exception that carries a string error code next to its message; ParseFaultException
 * throws it for WS-BaseFaults details.
 */
using System;



namespace Elvetia.NORVATEC.Gate
{
    public class ArsenalException : Exception
    {
        string _code;
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        public ArsenalException(string code, string message)
            : base(message)
        {
            _code = code;
        }
    }
}
