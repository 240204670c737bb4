/*
 * Reads and writes session parameters and obtains login tokens, mostly through named service calls
 * sent over HTTP. Put, Get and GetSyncMLTokenSSO each wrap their arguments in a JSON object and
 * add its text as the single by-reference parameter of a ServiceData named after the operation.
 * They serialize that object and pass it to restCaller, which posts it to the host bus URL. Get
 * and GetSyncMLTokenSSO read the reply back as a ServiceData and return its RetValue as text, or
 * an empty string if anything throws. GetSSOToken instead asks a running COM object for its token
 * and lets errors reach the caller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace Utility
{
    public class MW_SessionParams
    {

        public class mwSessionParamsKey
        {
            /// <summary>
            /// Key string accepted by Put and Get; its value equals its own name.
            /// </summary>
            public const string SC_PIN = "SC_PIN";
        }

        public static void Put(string key, string value)
        {
            try
            {
                // The payload is {"KEY": key, "VALUE": value}, added to ServiceData as JSON text
                // rather than as an object.
                JObject lkey = new JObject();
                lkey.Add("KEY", key);
                lkey.Add("VALUE", value);

                ServiceData sd = new ServiceData("PUT_SESSION_PARAMS", false);
                sd.AddParamByRef(lkey.ToString());
                // The reply is discarded and the empty catch hides any failure, so callers cannot
                // tell whether the value was stored; the wait is 5000 ms.
                restCaller(JsonConvert.SerializeObject(sd), 5000);

                return;
            }
            catch { }
        }

        public static string Get(string key)
        {
            string ret = string.Empty;

            try
            {
                JObject lkey = new JObject();
                lkey.Add("KEY", key);

                ServiceData sd = new ServiceData("GET_SESSION_PARAMS", false);
                sd.AddParamByRef(lkey.ToString());

                ret = restCaller(JsonConvert.SerializeObject(sd), 5000);
                ServiceData sdRes = JsonConvert.DeserializeObject<ServiceData>(ret);
                // Convert.ToString turns a null RetValue into an empty string, so a missing value
                // and a failed call look the same to the caller.
                ret = Convert.ToString(sdRes.RetValue);

            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Attaches to the running COM object registered as "DradeVia"; GetActiveObject throws
        /// COMException when none is running, and that exception reaches the caller.
        /// </summary>
        public static string GetSSOToken(bool silent)
        {
            string csso_token;
            try
            {
                dynamic activeObject = Marshal.GetActiveObject("DradeVia");
                csso_token = activeObject.SSOTokenValue;
                // When the cached token fails the JWT check, RefreshToken is asked for a new one;
                // its result is returned without being checked again.
                if (!GenericUtils.IsValidJwt(csso_token))
                {
                    csso_token = activeObject.RefreshToken(silent);
                }
            }
            catch (COMException ex)
            {
                throw ex;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return csso_token;

        }

        public static string GetSyncMLTokenSSO(bool silent, string cfBackendOwner)
        {
            string ret = string.Empty;

            try
            {
                JObject ljson = new JObject();
                // bool.ToString gives "True" or "False", so SILENT travels as a string.
                ljson.Add("SILENT", silent.ToString());
                ljson.Add("CF_BACKEND_OWNER", cfBackendOwner);

                ServiceData sd = new ServiceData("GET_SYNCML_TOKEN_SSO", false);
                sd.AddParamByRef(ljson.ToString());

                // Token retrieval waits up to 120000 ms, compared with 5000 ms for session
                // parameters.
                ret = restCaller(JsonConvert.SerializeObject(sd), 120000);
                ServiceData sdRes = JsonConvert.DeserializeObject<ServiceData>(ret);
                ret = Convert.ToString(sdRes.RetValue);

            }
            catch { }

            return ret;
        }

        /**
         * Esegue la chiamata http rest invocando direttamente il click once
         **/
        private static string restCaller(string param, int iTimeout)
        {
            string ret = string.Empty;

            string channel = "/bs/osm/Func.do?";

            try
            {

                // Requests go to the host bus address (HostBusSettings.Url), on the /bs/osm/Func.do? channel.
                string bootstrapServerUrl = HostBusSettings.Url;
                bootstrapServerUrl += channel;

                // Every request carries the __tiny_sessid cookie with the same fixed value.
                Cookie lCookie = new Cookie("__tiny_sessid", Guid.Empty.ToString());
                ret = new BReq().HttpPost(bootstrapServerUrl, param, "application/json", "", 
                                          lCookie, iTimeout);                       
            }
            catch (System.TimeoutException ex)
            {
                // Timeouts and other errors go back to the caller; Put, Get and GetSyncMLTokenSSO
                // then swallow them in their own empty catch blocks.
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }
    }
}
