/*
 * Thin client for a REST service on a given host and port. Each static HttpClientHelper method
 * builds a new HttpRestHelper, calls one fixed endpoint path, and returns the raw response text.
 * HttpRestHelper sends every request through the inherited WebApiCall with a JSON content type and
 * a session cookie holding a fresh GUID per helper instance. Because RestApiCaller catches every
 * exception, a failed call returns an empty string and never an exception.
 * RemoteHostConfiguration_get goes a step further and turns the text into a Services.Configuration
 * object.
 */
using System;
using System.Net;
using System.Xml.Serialization;

using SyncMLContract;
using Utility;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Core;

using System.Drawing.Imaging;

namespace MilleUpdater
{
    public class HttpClientHelper
    {  
        /// <summary>
        /// A new helper, and so a new session id, is created on every call; callers see an empty
        /// string both on failure and when the reply is empty.
        /// </summary>
        public static string UpdatesComponents_get(string ip_address, int port)
        {
            string ret = string.Empty;
            HttpRestHelper helper = new HttpRestHelper(ip_address, port);

            ret = helper.RestApiCaller("/updates/components/get.do?", string.Empty);
            
            return ret;
        }

        public static string CatalogoInstallato_get(string ip_address, int port)
        {
            string ret = string.Empty;

            HttpRestHelper helper = new HttpRestHelper(ip_address, port);

            ret = helper.RestApiCaller("/catalogo/installato/get.do?", string.Empty);

            return ret;
        }

        public static string CatalogoVersionSetup_get(string ip_address, int port)
        {
            string ret = string.Empty;

            HttpRestHelper helper = new HttpRestHelper(ip_address, port);

            ret = helper.RestApiCaller("/catalogo/version_setup/get.do?", string.Empty);

            return ret;
        }
        
        
        public static string TranscodVersione_get(string ip_address, int port)
        {
            string ret = string.Empty;

            HttpRestHelper helper = new HttpRestHelper(ip_address, port);

            ret = helper.RestApiCaller("/transcode/version/get.do?", string.Empty);

            return ret;
        }       

        public static string TranscodContent_get(string ip_address, int port)
        {
            string ret = string.Empty;

            HttpRestHelper helper = new HttpRestHelper(ip_address, port);

            ret = helper.RestApiCaller("/transcode/content/get.do?", string.Empty);

            return ret;
        }
        
        /// <summary>
        /// The only helper that sends data: param is handed to RestApiCaller as its param argument,
        /// where the getters pass string.Empty.
        /// </summary>
        public static string TranscodContent_put(string ip_address, int port, string param)        
        {
            string ret = string.Empty;
            
            HttpRestHelper helper = new HttpRestHelper(ip_address, port);
           
            ret = helper.RestApiCaller("/transcode/content/put.do?", param);
            
            return ret;
        }

        /// <summary>
        /// Returns null when the reply is empty, and also when any step throws, including JSON that
        /// does not match Services.Configuration.
        /// </summary>
        public static Services.Configuration RemoteHostConfiguration_get(string ip_address, int port)
        {
            Services.Configuration conf = null;
            try
            {
                HttpRestHelper helper = new HttpRestHelper(ip_address, port);

                string ret = helper.RestApiCaller("/host/configuration/get.do?", string.Empty);

                if (!string.IsNullOrEmpty(ret))
                    conf = Newtonsoft.Json.JsonConvert.DeserializeObject<Services.Configuration>
                        (
                        ret
                        );
            }
            catch
            {
            }

            return conf;
        }
    }    

    //
    // HTTP client helper
    //
    public class HttpRestHelper : BReq
    {          
        #region attributi
        const string _cmd_Func = "/bs/osm/Func.do?";
        
        /// <summary>
        /// These defaults are always replaced by the constructor's arguments.
        /// </summary>
        private int _port = 10100;
        private string _ipaddress = "127.0.0.1";
        private Guid _userid = Guid.Empty;
        #endregion

        public HttpRestHelper(string ipaddress, int port)
        {
            // Each instance gets its own GUID, which RestApiCaller sends as the __tiny_sessid
            // cookie on every call it makes.
            _userid = Guid.NewGuid();
            _ipaddress = ipaddress;
            _port = port;
        }

        public string RestApiCaller(string method, string param)
        {
            string result = string.Empty;

            try
            {
                // Only the scheme and address go into the URL; the port and the method path are
                // passed to WebApiCall separately.
                string remoteUrl = "http://" + _ipaddress;

                Cookie cok = new Cookie("__tiny_sessid", _userid.ToString());

                result = WebApiCall(remoteUrl, _port, method, param, "application/json", "", cok);
            }
            catch (TimeoutException)
            {
            }
            catch (Exception)
            {
            }

            // Still string.Empty if WebApiCall threw, whether by timeout or any other exception,
            // so failure cannot be told apart from an empty reply.
            return result;
        }
    }
}
