/*
 * Writes HTTP requests and responses to the debug log as plain text. Headers come one per line as
 * "key:value", then a blank line, then the body, and each entry is tagged with "PCS", the service
 * name and ".xml".
 */
using Constants;
using DAO.Millewin;
using System;
using System.Net;

namespace PCS
{
    class Utility
    {
        /// <summary>
        /// A first line with the method and absolute URL is written before the headers. Any
        /// exception while logging is swallowed, so logging never breaks the request flow.
        /// </summary>
        public static void LogRequest(string body, HttpWebRequest httpWebRequest, string serviceName)
        {
            try
            {
                string header = httpWebRequest.Method + " " + httpWebRequest.Address.AbsoluteUri + "\r\n";

                foreach (string key in httpWebRequest.Headers.AllKeys)
                {
                    header += key + ":" + httpWebRequest.Headers[key] + "\r\n";
                }

                header = String.Format("{0}\r\n{1}", header, body);

                ManagerProxy.getInstance().DebugLogManager.LogRequest(header, "PCS", serviceName, ".xml", false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike LogRequest, no status or first line is written; only the response headers and
        /// body are logged.
        /// </summary>
        public static void LogResponse(string body, HttpWebResponse httpWebResponse, string serviceName)
        {
            try
            {
                string header = string.Empty;

                foreach (string key in httpWebResponse.Headers.AllKeys)
                {
                    header += key + ":" + httpWebResponse.Headers[key] + "\r\n";
                }

                header = String.Format("{0}\r\n{1}", header, body);

                ManagerProxy.getInstance().DebugLogManager.LogResponse(header, "PCS", serviceName, ".xml", false);
            }
            catch (Exception)
            {
            }
        }
    }
}
