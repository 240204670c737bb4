using System;
using System.Runtime.Serialization;

namespace Elvetia.NORVATEC.Dao
{
    [Serializable()]
    public class MillewinNotInitializedException : Exception
    {
        public MillewinNotInitializedException() : base() { }
        public MillewinNotInitializedException(string message) : base(message) { }
        public MillewinNotInitializedException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Deserialization constructor; it passes info and context to the base, so message and
        /// inner exception are restored.
        /// </summary>
        public MillewinNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
} // Elvetia.NORVATEC.Dao
