using System.IO;

namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Names shared by the log writers (DAO_BASE.DebugLogManager, DebugMessageManager and the
    /// gates): the gate settings key, the "yes" value, and the request/response file names
    /// "&lt;service&gt;_request&lt;ext&gt;" / "&lt;service&gt;_response&lt;ext&gt;", prefixed by the project
    /// as "&lt;project&gt;_&lt;file&gt;". Written from its callers.
    /// </summary>
    public static class LogCommon
    {
        public const string OS_GATE_REG_NAME = "mw_gate";
        public const string REG_VAL_YES = "yes";
        public const string REG_VAL_DEVELOP = "develop";
        public static readonly string OS_FILE_SEP = Path.DirectorySeparatorChar.ToString();

        private const string REQUEST_SUFFIX = "_request";
        private const string RESPONSE_SUFFIX = "_response";

        public static string GetRequestFilename(this string service, string fileExt)
        {
            return service + REQUEST_SUFFIX + fileExt;
        }

        public static string GetResponseFilename(this string service, string fileExt)
        {
            return service + RESPONSE_SUFFIX + fileExt;
        }

        public static string GetProjectFilename(string projectId, string relFileName)
        {
            return projectId + "_" + relFileName;
        }

        public static bool IsRequestOrResponseFilename(string relFileName)
        {
            string name = Path.GetFileNameWithoutExtension(relFileName ?? string.Empty);
            return name.EndsWith(REQUEST_SUFFIX) || name.EndsWith(RESPONSE_SUFFIX);
        }

        /// <summary>The service part of a request/response file name; other names are returned without extension.</summary>
        public static string GetServiceFromFilename(string relFileName)
        {
            string name = Path.GetFileNameWithoutExtension(relFileName ?? string.Empty);
            foreach (string suffix in new[] { REQUEST_SUFFIX, RESPONSE_SUFFIX })
            {
                if (name.EndsWith(suffix))
                {
                    return name.Substring(0, name.Length - suffix.Length);
                }
            }
            return name;
        }
    }
}
