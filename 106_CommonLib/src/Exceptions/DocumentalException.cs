/*
 * Exception type for this library's document errors; it can also carry an ErrorCodes value, kept
 * in the public readonly errorCodes field.
 */
using System;
using System.Runtime.Serialization;

namespace CommonLib.Exceptions
{
    [Serializable]
    public class DocumentalException : Exception
    {
        /// <summary>
        /// Set only by the two constructors that take a code; the others leave the enum's zero
        /// value.
        /// </summary>
        public readonly ErrorCodes errorCodes;
        public DocumentalException()
        {
        }

        public DocumentalException(String message)
            : base(message)
        {
        }

        public DocumentalException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DocumentalException(String message, ErrorCodes errorCodes)
            : base(message)
        {
            this.errorCodes = errorCodes;
        }

        public DocumentalException(String message, ErrorCodes errorCodes, Exception innerException)
            : base(message, innerException)
        {
            this.errorCodes = errorCodes;
        }

        protected DocumentalException(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
