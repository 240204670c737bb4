using System;
using System.Runtime.CompilerServices;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Process-wide log delegates of MilleUtils, set by the host of the service being called
    /// (the SOLE and FSE cores) and used by the shared helpers that have no log helper of their own.
    /// </summary>
    public static partial class MilleUtils
    {
        public static LogExFunction DelegateLogFunction { get; set; }

        public static LogFileFunction DelegateLogFileFunction { get; set; }

        public static void LogError(string message, Exception ex = null, [CallerMemberName] string loggerName = "")
        {
            DelegateLogFunction?.Invoke(message, LogLevel.ERROR, loggerName, ex);
        }
    }
}
