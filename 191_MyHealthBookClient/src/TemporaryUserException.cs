/*
 * Declares an exception type with no added members, so it has only the implicit parameterless
 * constructor.
 */
using System;

namespace MyHealthBook.Client
{
    public class TemporaryUserException : Exception
    {
        
    }
}
