// Stand-in for the host clinical program's local HTTP bus (POST /bs/osm/Func.do, JSON envelope
// {FuncName, ParametersByRef: ["<json>"], RetValue}) that Utility.MW_SessionParams and
// Utility.NorvatecNotificationHelper call. It answers from its input only:
//  PUT_SESSION_PARAMS {KEY, VALUE} keeps the value; GET_SESSION_PARAMS {KEY} gives it back (or "").
//  NOTIFICA_EVENTO {s_nome_evento, s_dati_xml}: DICTIONARY_GET gives the kept value of the key
//  s_dati_xml; the SIST therapy-plan, registry and prescription events are answered as HostBusStub.Sist.cs and
//  HostBusStub.Prescrizioni.cs say, the SISS events by the host's SISS session (HostBusStub.Siss.cs); any other
//  event is acknowledged by returning its s_dati_xml.
//  GET_SYNCML_TOKEN_SSO {CF_BACKEND_OWNER}: no sign-in here, so no token: "".
//  SALUTE_PERSONALE_START {_idPaziente} (HealthBook opening the health book): keeps it as SALUTE_PERSONALE_PATIENT (0).
//  MILLEAPP_<NAME> (DAO.MilleApp, the host program driven from outside): CONNETTI signs in any
//  non-empty USERNAME ("true"); SETCURRENTPATIENT keeps ID_PAZIENTE as CURRENT_PATIENT (0);
//  GETUSERATTRIBUTE gives the kept value "USER_ATTRIBUTE_<ATTRIBUTO>"; the other calls are
//  acknowledged with 0, or "" for those that answer with text.
// Loopback HTTP on the address it is given; clients find it through Utility.HostBusSettings.Url. The host
// database it reads is the one of the connection string it is given (the suite's PostgreSQL by default).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace HostBus
{
    public partial class HostBusStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();
        private readonly string connectionString;

        /// <param name="baseUrl">e.g. http://127.0.0.1:18101/ (the bus address setting).</param>
        public HostBusStub(string baseUrl, string connectionString = "Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin")
        {
            this.connectionString = connectionString;
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 400, new JObject { ["RetValue"] = null, ["errorMessage"] = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            if (ctx.Request.HttpMethod != "POST" || path != "bs/osm/Func.do")
            {
                Reply(ctx, 404, new JObject { ["errorMessage"] = path });
                return;
            }
            JObject request = JObject.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
            JArray byRef = request["ParametersByRef"] as JArray;
            JObject args = byRef != null && byRef.Count > 0 ? JObject.Parse((string)byRef[0]) : new JObject();

            string result;
            switch ((string)request["FuncName"])
            {
                case "PUT_SESSION_PARAMS":
                    values[(string)args["KEY"]] = (string)args["VALUE"] ?? string.Empty;
                    result = string.Empty;
                    break;
                case "GET_SESSION_PARAMS":
                    result = values.TryGetValue((string)args["KEY"] ?? string.Empty, out string v) ? v : string.Empty;
                    break;
                case "NOTIFICA_EVENTO":
                    string data = (string)args["s_dati_xml"] ?? string.Empty;
                    string evento = (string)args["s_nome_evento"];
                    result = evento == "DICTIONARY_GET"
                        ? (values.TryGetValue(data, out string d) ? d : string.Empty)
                        : SistPiano(evento, data) ?? SistPrescrizione(evento, data) ?? SistRegistro(evento, data) ?? Siss(evento, data, (string)args["s_rg_regole_stream"]) ?? data;
                    break;
                case "GET_SYNCML_TOKEN_SSO":
                    result = string.Empty;
                    break;
                case "SALUTE_PERSONALE_START":
                    values["SALUTE_PERSONALE_PATIENT"] = (string)args["_idPaziente"] ?? string.Empty;
                    result = "0";
                    break;
                default:
                    string func = (string)request["FuncName"] ?? string.Empty;
                    if (func.StartsWith("MILLEAPP_"))
                    {
                        result = MilleApp(func.Substring("MILLEAPP_".Length), args);
                        break;
                    }
                    Reply(ctx, 404, new JObject { ["errorMessage"] = "funzione sconosciuta: " + (string)request["FuncName"] });
                    return;
            }
            request["RetValue"] = result;
            Reply(ctx, 200, request);
        }

        private string MilleApp(string name, JObject args)
        {
            switch (name)
            {
                case "CONNETTI":
                    return string.IsNullOrEmpty((string)args["USERNAME"]) ? "false" : "true";
                case "SETCURRENTPATIENT":
                    values["CURRENT_PATIENT"] = (string)args["ID_PAZIENTE"] ?? string.Empty;
                    return "0";
                case "GETUSERATTRIBUTE":
                    return values.TryGetValue("USER_ATTRIBUTE_" + (string)args["ATTRIBUTO"], out string attribute) ? attribute : string.Empty;
                case "RESTORE":
                case "FORZACONTROLLOMESSAGGI":
                case "RELOADPRINTERSCONFIGURATION":
                case "RINFRESCAOPERAZ":
                    return string.Empty;
                default:
                    return "0";
            }
        }

        private static void Reply(HttpListenerContext ctx, int code, JObject json)
        {
            byte[] data = Encoding.UTF8.GetBytes(json.ToString());
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var stub = args.Length > 1 ? new HostBusStub(args[0], args[1]) : new HostBusStub(args.Length > 0 ? args[0] : "http://127.0.0.1:18101/"))
            {
                Console.WriteLine("Host bus stand-in on " + stub.BaseUrl);
                Console.ReadLine();
            }
        }
    }
}
