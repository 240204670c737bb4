// The NORVATEC server's own start, which is not in the repo (the "NORVATECServer" service that
// 152 stops and 183 checks): it sets the back-end connection the DAO classes read
// (GlobalsNorvatec.BackEnd) and answers the queue calls AdoHttHelper posts to
// http://<server>:<AdoPort>/bs/osm/Func.do (an RGRegoleFuncProt as JSON) through
// norvatecDaoBLEngine.Route, until the input ends or "q" is typed.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Dao;

namespace NORVATECServer
{
    internal static class Program
    {
        private static void Main()
        {
            var s = ConfigurationManager.AppSettings;
            GlobalsNorvatec.BackEnd = new BackEndConnectionsParams
            {
                HostName = s["BackEndHost"], PortNumber = s["BackEndPort"], DataBaseName = s["BackEndDatabase"],
                UserName = s["BackEndUser"], UserPassword = s["BackEndPassword"]
            };
            var engine = new norvatecDaoBLEngine();
            var serializer = new RGRegoleFuncProtSerializer();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + s["AdoPort"] + "/bs/osm/");
            listener.Start();
            listener.BeginGetContext(OnRequest, Tuple.Create(listener, engine, serializer));
            Console.WriteLine("NORVATEC server: queue calls on port " + s["AdoPort"]);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "q") { }
            listener.Stop();
        }

        private static void OnRequest(IAsyncResult ar)
        {
            var state = (Tuple<HttpListener, norvatecDaoBLEngine, RGRegoleFuncProtSerializer>)ar.AsyncState;
            HttpListenerContext ctx;
            try { ctx = state.Item1.EndGetContext(ar); } catch (Exception) { return; }
            state.Item1.BeginGetContext(OnRequest, state);
            string reply = string.Empty;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                reply = state.Item3.Serialize(state.Item2.Route(state.Item3.Deserialize(body)));
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = ex.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
