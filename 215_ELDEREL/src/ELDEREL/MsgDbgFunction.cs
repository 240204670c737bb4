/*
 * Declares a callback signature that takes a log message, its level and optional call-site
 * information.
 */
using Eu.Teltaza.MilleCommons.Beans;

namespace X1V1
{
    /// <summary>
    /// The last three parameters are optional, so a caller can pass only the message and the level.
    /// </summary>
    public delegate void MsgDbgFunction(string message, LogLevel Level, string functionName = "", string sourceFilePath = "", int sourceLineNumber = 0);
}
