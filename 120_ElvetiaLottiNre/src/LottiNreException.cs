/*
 * Exception that carries an integer error code alongside its message; the code is set at
 * construction and read-only afterwards.
 */
using System;

namespace Elvetia.LottiNre
{
    public class LottiNreException : Exception
    {
        private int _errorCode;
        public LottiNreException(int errorCode, string message)
            : base(message)
        {
            _errorCode = errorCode;
        }

        public int ErrorCode
        {
            get { return _errorCode; }
        }
    }
}
