/*
 * Exception type that adds no message, data or members to Exception.
 */
using System;


namespace MilleUpdater.ConfigManager
{
    public class InsufficientRightsException : Exception
    {
        public InsufficientRightsException() : base() { }
    }
}
