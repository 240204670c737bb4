/*
 * Defines an exception type built from a message, with an overload that also accepts an exception.
 */
using System;

namespace MyHealthBook.Client
{
    public class ServerErrorException : Exception
    {
        public ServerErrorException(String message) : base(message)
        {
        }
        public ServerErrorException(String message, Exception ex) : base(message)
        {
        }
    }
}
