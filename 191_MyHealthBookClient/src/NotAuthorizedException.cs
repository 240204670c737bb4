/*
 * Defines an exception type whose only constructor requires a message string.
 */
using System;

namespace MyHealthBook.Client
{
    public class NotAuthorizedException : Exception
    {
        public NotAuthorizedException(string message) : base(message)
        {
        }
    }
}
