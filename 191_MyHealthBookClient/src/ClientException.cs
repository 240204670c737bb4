/*
 * Exception type that carries only a caller-supplied message.
 */
using System;

namespace MyHealthBook.Client
{
    public class ClientException : Exception
    {
        public ClientException(string message) : base(message) { }
    }
}
