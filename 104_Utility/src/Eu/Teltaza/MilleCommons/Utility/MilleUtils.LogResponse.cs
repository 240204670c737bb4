namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Response dump for the shared helpers without a log helper of their own (the SISS helper's
    /// certificate check, the SOLE web service): through the process-wide file delegate, named
    /// after the service and the tag the caller gives (a call name or a version).
    /// </summary>
    public static partial class MilleUtils
    {
        public static void LogResponse(string logString, string service, string tag)
        {
            DelegateLogFileFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogCommon.GetResponseFilename(service + "_" + tag, ".xml"), false);
        }
    }
}
