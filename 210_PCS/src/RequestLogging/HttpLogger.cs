/*
 * Formats an outgoing HttpWebRequest or an incoming HttpWebResponse as plain text (the request
 * line for requests, one "Name: value" line per header, then the body) and passes it to the shared
 * debug log manager together with the service name. Both methods catch every exception, so a
 * logging failure never reaches the caller.
 */
using System;
using System.Net;

namespace RequestLogging
{
    internal class HttpLogger
    {
        public static void WriteRequestLog(string body, HttpWebRequest request, string service)
        {
            try
            {
                string result = request.Method + " " + request.Address.AbsoluteUri + "\n";
                string[] allKeys = request.Headers.AllKeys;
                foreach (var headerName in allKeys)
                {
                    // The Authorization header's value is written as ***, matched
                    // case-insensitively, so credentials stay out of the log; the response log
                    // masks no header.
                    string value = string.Equals(headerName, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : request.Headers[headerName];
                    result += headerName + ": " + value + "\n";
                }
                // The body follows the last header line directly, with no blank line between them.
                result = string.Format("{0}{1}", result, body);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(result, "[PCS] - Emit request", service, string.Empty, false);
            }
            catch (Exception)
            {
            }
        }

        public static void WriteResponseLog(string body, HttpWebResponse response, string service)
        {
            try
            {
                string result = string.Empty;
                string[] allKeys = response.Headers.AllKeys;
                foreach (var headerName in allKeys)
                {
                    result += headerName + ": " + response.Headers[headerName] + "\n";
                }
                result = string.Format("{0}{1}", result, body);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(result, "[PCS] - Receive response", service, string.Empty, false);
            }
            catch (Exception)
            {
            }
        }
    }
}
