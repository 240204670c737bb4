namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>Request dump beside LogResponse (the SOLE web service logs what it sends).</summary>
    public static partial class MilleUtils
    {
        public static void LogRequest(string logString, string service, string tag)
        {
            DelegateLogFileFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogCommon.GetRequestFilename(service + "_" + tag, ".xml"), false);
        }
    }
}
