using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Request and response dumps go through the file delegate under the names LogCommon gives
    /// them, so the file log can tell them from other files.
    /// </summary>
    public partial class DelegateLogHelper
    {
        public void LogRequest(string logString, string service, string fileExt = ".xml")
        {
            DelegateLogFileFunction?.Invoke(logString, LogCommon.GetRequestFilename(service, fileExt), false);
        }

        public void LogResponse(string logString, string service, string fileExt = ".xml")
        {
            DelegateLogFileFunction?.Invoke(logString, LogCommon.GetResponseFilename(service, fileExt), false);
        }
    }
}
