using System;
using System.Runtime.CompilerServices;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Carries the host's two log delegates (messages and files) to the code that logs, so a
    /// service class logs through whatever sinks its caller set up (DaoTools.GetLogHelper).
    /// Written from its callers. The logger name defaults to the calling member.
    /// </summary>
    public partial class DelegateLogHelper
    {
        public LogExFunction DelegateLogFunction { get; set; }

        public LogFileFunction DelegateLogFileFunction { get; set; }

        public DelegateLogHelper(LogExFunction delegateLog, LogFileFunction delegateLogFile)
        {
            DelegateLogFunction = delegateLog;
            DelegateLogFileFunction = delegateLogFile;
        }

        public void LogError(string message, Exception ex = null, [CallerMemberName] string loggerName = "")
        {
            DelegateLogFunction?.Invoke(message, LogLevel.ERROR, loggerName, ex);
        }

        public void LogWarn(string message, Exception ex = null, [CallerMemberName] string loggerName = "")
        {
            DelegateLogFunction?.Invoke(message, LogLevel.WARN, loggerName, ex);
        }

        public void LogInfo(string message, Exception ex = null, [CallerMemberName] string loggerName = "")
        {
            DelegateLogFunction?.Invoke(message, LogLevel.INFO, loggerName, ex);
        }

        public void LogDebug(string message, Exception ex = null, [CallerMemberName] string loggerName = "")
        {
            DelegateLogFunction?.Invoke(message, LogLevel.DEBUG, loggerName, ex);
        }
    }
}
