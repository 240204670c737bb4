/*
 * Defines a serializable exception type whose constructors pass an optional message and inner
 * exception to Exception, plus the protected constructor signature used during deserialization.
 */
using System;

namespace DAO.Millewin
{
    [Serializable]
    public class CDACommonDataException : Exception
    {
        public CDACommonDataException() { }
        public CDACommonDataException(string message) : base(message) { }
        public CDACommonDataException(string message, Exception inner) : base(message, inner) { }
        protected CDACommonDataException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
        { }
    }
}
