/*
 * Turns an outgoing HttpWebRequest or an incoming HttpWebResponse, with a body string passed in
 * separately, into one text line of headers followed by [BODY]...[/BODY]. It hands that line to
 * the DebugLogManager from ManagerProxy.getInstance(), together with the caller's context. Both
 * methods catch every exception and drop it, so a logging failure never reaches the HTTP code that
 * called them.
 */
using DAO.Millewin;
using System;
using System.Net;

class HttpTraceLogger
{
    public static void LogOutgoingRequest(string body, HttpWebRequest request, string context)
    {
        try
        {
            string httpRequestMillePCS = request.Method + " " + request.Address.AbsoluteUri + "[HEADERS]";
            foreach (string key in request.Headers.AllKeys)
            {
                // Only the request side masks Authorization, matched without regard to case, as
                // ***; response headers are written in full.
                string headerValue = String.Equals(key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : request.Headers[key];
                httpRequestMillePCS = httpRequestMillePCS + key + "= " + headerValue + " | ";
            }
            httpRequestMillePCS = String.Format("{0} [BODY] {1}[/BODY]", httpRequestMillePCS, body);
            ManagerProxy.getInstance().DebugLogManager.LogRequest(httpRequestMillePCS, "RequestMillePCS", context, "log2.huboh.debug.request.viewer", false);
        }
        catch (Exception E) { }
    }

    public static void LogIncomingResponse(string body, HttpWebResponse response, string context)
    {
        try
        {
            string httpResponseMillePCS = "";
            foreach (string key in response.Headers.AllKeys)
            {
                httpResponseMillePCS = httpResponseMillePCS + key + "= " + response.Headers[key] + " | ";

            }
            httpResponseMillePCS = String.Format("{0} [BODY] {1}[/BODY]", httpResponseMillePCS, body);
            ManagerProxy.getInstance().DebugLogManager.LogResponse(httpResponseMillePCS, "ResponseMillePCS", context, "log2.huboh.debug.request.viewer", false);
        }
        catch (Exception E)
        { }
    }


}
