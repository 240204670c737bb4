// Stand-in for the outside licence server that LicenseManagerService (011) calls: POST
// getlicenza.json {codicefiscale, progetto} and POST appconfig.json. Loopback HTTP on the address
// it is given. It issues no licence: every call is refused with status FAILURE (1) and a message
// naming what was asked, so licence checks stay in force.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LicenseServer
{
    public class LicenseServerStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        /// <param name="prefix">e.g. http://127.0.0.1:8086/ (the client's Url).</param>
        public LicenseServerStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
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
                catch (Exception ex) { Reply(ctx, 400, new JObject { ["errorMessage"] = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            if (ctx.Request.HttpMethod != "POST") { Reply(ctx, 404, new JObject { ["errorMessage"] = path }); return; }
            switch (path)
            {
                case "getlicenza.json":
                    JObject rq = JObject.Parse(body);
                    Reply(ctx, 200, Refusal("licenza non rilasciata per " + (string)rq["codicefiscale"] + ", progetto " + (string)rq["progetto"]));
                    break;
                case "appconfig.json":
                    Reply(ctx, 200, Refusal("configurazione non rilasciata"));
                    break;
                default:
                    Reply(ctx, 404, new JObject { ["errorMessage"] = path });
                    break;
            }
        }

        private static JObject Refusal(string message)
        {
            return new JObject { ["status"] = 1, ["errorMessage"] = message };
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
            using (var stub = new LicenseServerStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8086/"))
            {
                Console.WriteLine("Licence server stand-in on " + stub.BaseUrl + " (refuses every licence)");
                Console.ReadLine();
            }
        }
    }
}
