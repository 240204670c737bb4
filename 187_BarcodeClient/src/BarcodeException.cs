/*
 * Exception that carries an integer ErrorCode next to its message; the code is set once by the
 * constructor and is read-only afterwards.
 */
using System;

namespace Barcode.Client
{
    public class BarcodeException : Exception
    {
        private int m_ErrorCode;

        public BarcodeException(int errorCode, string message) : base(message)
        {
            this.m_ErrorCode = errorCode;
        }

        public int ErrorCode
        {
            get
            {
                return this.m_ErrorCode;
            }
        }
    }
}
