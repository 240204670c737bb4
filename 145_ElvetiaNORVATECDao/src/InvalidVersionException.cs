/*
 * Exception type that carries a message and an optional inner exception; with no access modifier
 * it is visible only inside this assembly.
 */
using System;

namespace Elvetia.NORVATEC.Dao
{
    class InvalidVersionException : Exception
    {
        public InvalidVersionException(string message)
            : base(message)
        {
        }
        public InvalidVersionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
} // Elvetia.NORVATEC.Dao
