using System;
using System.Net;

namespace RequestLogging
{
    internal class HttpLogger
    {
        public static void WriteRequestLog(string a, HttpWebRequest b, string c)
        {
            // Failures while building or writing the log entry are swallowed, so logging can never
            // break the request itself.
            try
            {
                string result = b.Method + " " + b.Address.AbsoluteUri + "\n";
                string[] allKeys = b.Headers.AllKeys;
                foreach (var text in allKeys)
                {
                    // Authorization values are masked in any letter case, so credentials never
                    // reach the debug log; every other header is written as is.
                    string value = string.Equals(text, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : b.Headers[text];
                    result += text + ": " + value + "\n";
                }
                // The body text goes after the header block without a separator, so it starts
                // right after the last header's newline.
                result = string.Format("{0}{1}", result, a);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(result, "[PCS] - Emit request", c, string.Empty, false);
            }
            catch (Exception)
            {
            }
        }

        public static void WriteResponseLog(string a, HttpWebResponse b, string c)
        {
            try
            {
                string text = string.Empty;
                string[] allKeys = b.Headers.AllKeys;
                foreach (var text2 in allKeys)
                {
                    // Response headers are written unmasked, unlike request headers.
                    text += text2 + ": " + b.Headers[text2] + "\n";
                }
                text = string.Format("{0}{1}", text, a);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(text, "[PCS] - Receive response", c, string.Empty, false);
            }
            catch (Exception)
            {
            }
        }
    }
}
