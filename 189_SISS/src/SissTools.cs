/*
 * Helpers for SISS replies: one reshapes a compact date-time string, and one turns a JSON error
 * reply into a text message for display.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace SISS
{
    public static class SissTools
    {
        /// <summary>
        /// Splits the first 12 characters into groups of 4, 2, 2, 2 and 2, giving "AAAA-BB-CC
        /// DD:EE" from "AAAABBCCDDEE". Any characters after the twelfth are dropped, and a shorter
        /// input makes Substring throw.
        /// </summary>
        public static string SissDateTimeString2DateTimeString(string sIn)
        {
            string sOut = string.Empty;
            sOut = sIn.Substring(0, 4) + "-" + sIn.Substring(4, 2) + "-" + sIn.Substring(6, 2) + " " + sIn.Substring(8, 2) + ":" + sIn.Substring(10, 2);
            return sOut;
        }

        /// <summary>
        /// Returns an empty string when the reply has no "error" value, so callers can test for
        /// emptiness. Otherwise every line of the message ends with a line break.
        /// </summary>
        public static string GetErrorFromJSON(string sJSON)
        {
            string result = string.Empty;
            string sError = string.Empty;

            dynamic jsonResult = JsonConvert.DeserializeObject<JObject>(sJSON);
            sError = jsonResult.SelectToken("error")?.ToString() ?? string.Empty;

            if (!string.IsNullOrEmpty(sError))
            {
                var resultError = new StringBuilder();
                string sCode = jsonResult.SelectToken("code")?.ToString() ?? string.Empty;
                string sTitle = jsonResult.SelectToken("title")?.ToString() ?? string.Empty;
                string sDetails = jsonResult.SelectToken("details")?.ToString() ?? string.Empty;

                // A code containing "EA0009" replaces the raw error, code, title and details with
                // a fixed service-unavailable message.
                if (sCode.Contains("EA0009"))
                {
                    resultError.AppendLine("Problemi durante la ricezione dei documenti dal server di progetto.\r\nServizio non disponibile.");
                }
                else
                {
                    resultError.AppendLine(sError);
                    resultError.AppendLine(sCode + "-" + sTitle);
                    resultError.AppendLine(sDetails);
                }
                result = resultError.ToString();
            }

            return result;
        }
    }
}
