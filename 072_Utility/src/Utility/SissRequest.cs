/*
 * Sends a request string through BReq.WebApiCallFast and returns the response. Whether one retry
 * is allowed, and which timeout applies, depends on whether the text contains certain decoded
 * strings. The three overloads differ only in where the timeouts come from: an explicit value,
 * parameter defaults, or registry values with fixed fallbacks.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Net.Cache;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using System.Management;

namespace Utility
{
    public static class SissRequest
    {
        public static string SendData(string param, int iTimeout = -1)
        {
            // A request without this string gets one retry after a WebException.
            bool bFirstTry = !param.Contains(ResourceLookup.Decoder.oj3EhGSpW3(-1261826493 ^ -1261818551));
            return SendWithRetry(param, bFirstTry, iTimeout);
        }

        public static string SendData(string param, int iGuiTimeout = 90000, int iPrescriptionTimeout = 120000)
        {
            bool bFirstTry = !param.Contains(ResourceLookup.Decoder.oj3EhGSpW3(350237068 >> 2 ^ 87568233));
            // Text containing this string uses the GUI timeout; all other text uses the
            // prescription timeout.
            int timeout = param.Contains(ResourceLookup.Decoder.oj3EhGSpW3(-687461449 << 2 ^ 1545113046)) ? iGuiTimeout : iPrescriptionTimeout;
            return SendWithRetry(param, bFirstTry, timeout);
        }

        public static string SendData(string param)
        {
            int iGuiTimeout = 90000;
            int iPrescriptionTimeout = 120000;
            try
            {
                // A missing key or value throws inside the try, so the defaults of 90000 and
                // 120000 ms stay in place; a value that is present but not an integer makes
                // TryParse set that timeout to 0.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-413256537 - 820005221) ^ -1233270778));
                Int32.TryParse(rk.GetValue(ResourceLookup.Decoder.oj3EhGSpW3(138592458 ^ 138601322)).ToString().Trim(), out iGuiTimeout);
                Int32.TryParse(rk.GetValue(ResourceLookup.Decoder.oj3EhGSpW3(1822185523 ^ 1822194673)).ToString().Trim(), out iPrescriptionTimeout);
            }
            catch
            {

            }


            bool bFirstTry = !param.Contains(ResourceLookup.Decoder.oj3EhGSpW3(225371443 >> 2 ^ 56334918));
            int timeout = param.Contains(ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-284750639 + 977019364) ^ 692260287)) ? iGuiTimeout : iPrescriptionTimeout;
            return SendWithRetry(param, bFirstTry, timeout);
        }

        private static string SendWithRetry(string param, bool bFirstTry, int iTimeout)
        {
            string response = string.Empty;
            bool bCycle = true;
            // Only WebException is caught. When a retry is allowed, the first one is swallowed and
            // the call repeats; the next one is rethrown. Other exceptions propagate at once.
            while (bCycle)
            {
                try
                {
                    response = BReq.WebApiCallFast(ResourceLookup.Decoder.oj3EhGSpW3(210563448 << 6 ^ 591166966), param, iTimeout);
                    bCycle = false;
                }
                catch (System.Net.WebException ex)
                {
                    if (bFirstTry)
                    {
                        bFirstTry = false;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }

            return response;
        }
    }
}
