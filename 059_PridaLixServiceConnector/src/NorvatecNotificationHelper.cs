/*
 * Sends a named event with its XML data and a rule stream as a JSON "NOTIFICA_EVENTO" request to a
 * local HTTP endpoint, and returns the reply's RetValue as text.
 */
using System;
using Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PridaLix.ServiceConnector
{
    public class NorvatecNotificationHelper
    {
        private const string _cmd_Func = "/bs/osm/Func.do?";

        public static string NotificaEvento(string s_nome_evento,string s_dati_xml, string s_rg_regole_stream,int timeout=10000)
        {
            BReq cl = new BReq();
            NorvatecNotificationMessage req = new NorvatecNotificationMessage("NOTIFICA_EVENTO");
            // A trailing "_ASYNC" sets AsynCall, then Replace strips every "_ASYNC" from the name,
            // so "ORDINE_ASYNC" is sent as "ORDINE" with AsynCall true.
            req.AsynCall = s_nome_evento.EndsWith("_ASYNC");
            s_nome_evento = s_nome_evento.Replace("_ASYNC", "");
            JObject temp = new JObject();
            temp.Add("s_nome_evento", s_nome_evento);
            temp.Add("s_dati_xml", s_dati_xml);
            temp.Add("s_rg_regole_stream", s_rg_regole_stream);
            req.AddParamByRef(temp.ToString());
            string s_url ="http://";
            s_url += "127.0.0.1";
            s_url += ":";
            s_url += "10101";
            s_url += _cmd_Func;
            // Each call sends a newly generated GUID as the session cookie.
            System.Net.Cookie cookie = new System.Net.Cookie("__tiny_sessid", System.Guid.NewGuid().ToString());
            NorvatecNotificationMessage resp = JsonConvert.DeserializeObject<NorvatecNotificationMessage>(cl.HttpPost(s_url, JsonConvert.SerializeObject(req), "application/json", "", cookie, timeout, null));
            // A null RetValue comes back as an empty string.
            return Convert.ToString(resp.RetValue);
        }
    }
}
