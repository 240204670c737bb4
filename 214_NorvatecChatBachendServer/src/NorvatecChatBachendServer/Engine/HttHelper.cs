/*
 * Posts a string payload with content type application/json through the inherited HttpPost to a
 * fixed Func.do path on the configured host and port. Each request from one instance carries the
 * same session cookie, whose value is a GUID made in the constructor.
 */
using System;
using System.Net;
using Utility;
using System.Xml.Serialization;
using log4net;
using Newtonsoft.Json;

namespace NorvatecChatBachendServer.Engine
{
    internal class HttHelper:BReq
    {
        #region private field
        private const string _cmd_Func = "/bs/osm/Func.do?";
        private int _port = 10100;
        private string _ipaddress = "127.0.0.1";
        private Guid _userid = Guid.Empty;

        #endregion
        public HttHelper(string ipaddress,int port)
        {
            // Each instance gets a fresh GUID, so posts from one instance share a session id and
            // separate instances never do.
            _userid = Guid.NewGuid();
            _ipaddress = ipaddress; _port = port;
        }
        public string PostData(string param)
        {
            string str_return = string.Empty;
            try
            {
                string url = @"http://";
                url += _ipaddress;
                if (_port > 0)
                {
                    url += ":" + _port.ToString();
                }
                url += _cmd_Func;
                Cookie c = new Cookie("__tiny_sessid", _userid.ToString());
                
                str_return = this.HttpPost(url, param, "application/json", "", c,60000,null);
            }

                catch (TimeoutException ex2)
            {

                throw ex2;
            }
            catch (Exception ex) { throw ex; }
            return str_return;
        }

       
    }
}
