/*
 * Signals a parsing failure, carrying only a message, as a distinct exception type.
 */
using System;

namespace ParsingErrors
{
    internal class ParseException : Exception
    {
        public ParseException(String message) : base(message)
        {
        }
    }
}
