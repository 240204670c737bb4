using System;

namespace Eu.Teltaza.MilleCommons.Beans
{
    // The logging callbacks a host hands to the libraries (ILoggable.SetDelegate...), in the
    // forms of the plug-ins' _delegateLog and _delegateLogFile.
    public delegate void LogFunction(string logString, LogLevel logLevel, string loggerName);

    public delegate void LogExFunction(string logString, LogLevel logLevel, string loggerName, Exception ex);

    public delegate void LogFileFunction(string logString, string relFileName, bool bOverwriteMode);
}
