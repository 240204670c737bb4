/*
 * Serves HTTP requests for a chat client and passes function calls either to a chat room view or
 * to a remote server. Process picks a branch from the URL path. An "oauth/call" request is wrapped
 * as a NOTIFICA_EVENTO function carrying the request URI, routed to the view, and answered with
 * callback.html if that file exists. A ".../Func.do" request has its serialized function run
 * through FUNC. Login, oLogin, Logout and SendMessage each build a function with one JSON
 * parameter and post it through restCaller to the server address and port held by the view.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using Elvetia.Contract;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NORVATEC.BusinessLogic;
using System;
using System.Data;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Windows.Forms;
using static NORVATEC.BusinessLogic.Attributi;

namespace Elvetia.NORVATEC.ThinChatClient
{
    public class ChatController : HttpModule
    {
        private static ILog Logger = LogManager.GetLogger(typeof(ChatController));
        public IChatRoomView ChatRoom { get; set; }

        public ChatController(IChatRoomView chatRoom)
        {
            this.ChatRoom = chatRoom;

        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            // The length check guards the index into UriParts[1], and both parts must match
            // exactly.
            if (request.UriParts.Length > 1 && request.UriParts[0] == "oauth" && request.UriParts[1] == "call")
            {
                // fai il relay del messaggio nella wpf
                // accoda la richiesta da elaborare nella wpf sync

                RGRegoleFuncProt func = new RGRegoleFuncProt("NOTIFICA_EVENTO");
                JObject param = new JObject();
                param.Add("s_nome_evento", "TOSCANA_CALLBACK");
                // The full request URI, query string included, is Base64-encoded from its UTF-8
                // bytes, so it sits inside the XML text as plain characters.
                param.Add("s_dati_xml", "<arpa><url>" +
                Convert.ToBase64String(Encoding.UTF8.GetBytes(request.Uri.AbsoluteUri)) +
                    "</url></arpa>");

                func.AddParamByRef(param.ToString());

                ChatRoom.Route(func);
                // If callback.html is absent from the working directory, the body is only the line
                // break added by response_out.
                string s = string.Empty;
                if (File.Exists("callback.html"))
                {
                    s = File.ReadAllText("callback.html");
                }

                response_out(response, s);
            }

            else if (request.UriParts.Length > 2 && request.UriParts[2] == "Func.do")
            {
                // This branch needs at least three URI parts and checks only the third; LastValue
                // takes the last value if the field is repeated, and FUNC reads it as JSON.
                string param = request.Form["__xml__"].LastValue;
                string s = FUNC(param);

                response_out(response, s);
            }
            // True is returned for every request, matched or not.
            return true;
        }

        /// <summary>
        /// Deserializes the function, routes it through the view and serializes the returned
        /// function; any exception is logged and leaves an empty string as the response.
        /// </summary>
        public string FUNC(string param) 
        {
            string response = string.Empty;
            try 
	        {	        
                RGRegoleFuncProt func = JsonConvert.DeserializeObject<RGRegoleFuncProt>(param);

                Logger.Info("Called function: " + func.FuncName);

                func = ChatRoom.Route(func); // call function
                response = JsonConvert.SerializeObject(func);

                Logger.Info("Called function: " + func.FuncName + " return this value[: " + response + "]");
	        }
            catch (Exception e)
            {
                Logger.Error(this, e);     	
	        }

            return response;
        }

        /// <summary>
        /// Posts the serialized function to the server; for a synchronous call the reply is
        /// deserialized back and the string form of its RetValue is parsed as a JSON object, while
        /// an asynchronous call returns null.
        /// </summary>
        private JObject restCaller( RGRegoleFuncProt func,  int timeout)
        {
            NorvatecHttHelper hlp = new NorvatecHttHelper(ChatRoom.ServerIpAddress, ChatRoom.ServerTcpPort,  false);

            string raw = hlp.PostData(JsonConvert.SerializeObject(func), timeout);

            if (func.AsynCall == false)
            {
                func = JsonConvert.DeserializeObject<RGRegoleFuncProt>(raw);
                raw = func.RetValue.ToString();
                return JObject.Parse(raw);
            }
            else
            {
                return null;
            }
        }

        public string Login(ChatUser user)
        {
            string ret = string.Empty;
            try
            {
                RGRegoleFuncProt func = new RGRegoleFuncProt("Login");
               
                JObject param = new JObject();
                param.Add("ChatUser", JsonConvert.SerializeObject(user));
                
                func.AddParamByRef(param.ToString());

                // The object parsed from RetValue must contain "_loggedUser", which is the value
                // returned.
                param = restCaller(func, 1000);

                ret = (string)param["_loggedUser"];

            }
            catch (Exception e)
            {
                throw e;
            }

            return ret;
        }


        /// <summary>
        /// Same call as Login, but returns the whole parsed reply; ret first holds the outgoing
        /// parameter and is then replaced by the reply.
        /// </summary>
        public JObject oLogin(ChatUser user)
        {
            JObject ret =null;
            try
            {
                RGRegoleFuncProt func = new RGRegoleFuncProt("Login");

                ret = new JObject();
                ret.Add("ChatUser", JsonConvert.SerializeObject(user));

                func.AddParamByRef(ret.ToString());
               
                ret =   restCaller(func, 1000);
                
            }
            catch (Exception e)
            {
                throw e;
            }

            return ret;
        }

        public void Logout(ChatUser user)
        {
            try
            {
                RGRegoleFuncProt func = new RGRegoleFuncProt("Logout", true);

                JObject param = new JObject();
                param.Add("ChatUser", JsonConvert.SerializeObject(user));

                func.AddParamByRef(param.ToString());

                // The result is discarded; only a failure to post reaches the caller, as a
                // rethrown exception.
                restCaller(func, 1000);
            }
            catch (Exception e)
            {
                throw e;
            }

        }


        public void SendMessage(ChatMessage message)
        {
            try
            {
                RGRegoleFuncProt func = new RGRegoleFuncProt("Message_Notify", true);

                JObject param = new JObject();
                param.Add("ChatMessage", JsonConvert.SerializeObject(message));

                func.AddParamByRef(param.ToString());

                restCaller(func, 1000);
            }
            catch (Exception e)
            {
                throw e;
            }
        }



        private void response_out(IHttpResponse response, string response_msg)
        {
            // The writer is flushed but not disposed, so response.Body is left open.
            StreamWriter sw = new StreamWriter(response.Body);
            sw.WriteLine(response_msg);
            sw.Flush();
            response_msg = string.Empty; // pulisci per il GC

        }

    }
}
