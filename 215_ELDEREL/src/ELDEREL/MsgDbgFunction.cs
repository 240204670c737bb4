using Eu.Teltaza.MilleCommons.Beans;

namespace ELDEREL
{
    /// <summary>
    /// Function name, file path and source line default to empty and 0 when callers omit them.
    /// </summary>
    public delegate void MsgDbgFunction(string message, LogLevel Level, string functionName = "", string sourceFilePath = "", int sourceLineNumber = 0);
}
