using System.Runtime.CompilerServices;
using System.Xml;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;

namespace DAO.Millewin
{
    /// <summary>
    /// The shorter forms in which the callers use the managers of ManagerProxy: LogFile without the
    /// overwrite flag (the file is preserved), MsgDbg with the message only (a debug message,
    /// located by the caller's name, file and line) and MsgDbg with the function name and the
    /// message (a debug message).
    /// </summary>
    public static class ManagerExtensions
    {
        public static void LogFile(this IDebugLogManager manager, string logString, string relFileName)
        {
            manager.LogFile(logString, relFileName, false);
        }

        public static void LogFile(this IDebugLogManager manager, XmlDocument logXmlDocument, string relFileName)
        {
            manager.LogFile(logXmlDocument, relFileName, false);
        }

        public static void LogFile(this IDebugLogManager manager, byte[] logByteArray, string relFileName)
        {
            manager.LogFile(logByteArray, relFileName, false);
        }

        public static void MsgDbg(this IDebugMessageManager manager, string message, [CallerMemberName] string functionName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            manager.MsgDbg(message, LogLevel.DEBUG, functionName, sourceFilePath, sourceLineNumber);
        }

        public static void MsgDbg(this IDebugMessageManager manager, string functionName, string message)
        {
            manager.MsgDbg(functionName, message, LogLevel.DEBUG);
        }
    }
}
