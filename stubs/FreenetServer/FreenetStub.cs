// Stand-in for the outside Freenet service that FreenetClientNet45Impl (034) talks to: the OAuth
// client-credentials token endpoint (auth/token), the record exchange (freenet/Update.do, Get.do,
// Search.do) and the group's practitioner list (practitioner/group). Loopback HTTP on the address
// it is given; it keeps in memory what it is sent and answers from that.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FreenetServer
{
    public class FreenetStub : IDisposable
    {
        private class Client { public string ClientId, Applicant, Owner, Scope; }
        private class Record { public string Id, Appid, Applicant, Owner, Organizationid, Data; }

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Client> tokens = new Dictionary<string, Client>();
        private readonly List<Record> records = new List<Record>();
        private readonly object sync = new object();

        /// <param name="prefix">e.g. http://127.0.0.1:8085/ (token URL is prefix + "auth/token").</param>
        public FreenetStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }
        public string TokenUrl => BaseUrl + "auth/token";

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, new JObject { ["error"] = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            if (path == "auth/token" && ctx.Request.HttpMethod == "POST") { Token(ctx, HttpUtility.ParseQueryString(body)); return; }

            Client caller = null;
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            lock (sync)
                if (auth.StartsWith("Bearer ")) tokens.TryGetValue(auth.Substring(7), out caller);
            if (caller == null) { Reply(ctx, 401, new JObject { ["error"] = "invalid_token" }); return; }

            if (path == "practitioner/group" && ctx.Request.HttpMethod == "GET") { Group(ctx, caller); return; }
            if (ctx.Request.HttpMethod != "POST" || !path.StartsWith("freenet/")) { Reply(ctx, 404, new JObject { ["error"] = path }); return; }

            JObject fd = JObject.Parse(body);
            var msg = new Record
            {
                Appid = (string)fd["appid"], Applicant = (string)fd["applicant"], Owner = (string)fd["owner"],
                Organizationid = (string)fd["organizationid"], Data = (string)fd["data"]
            };
            lock (sync)
            {
                switch (path)
                {
                    case "freenet/Update.do":
                        // Stores the payload and answers with the id it is kept under.
                        msg.Id = msg.Appid + "/" + (records.Count + 1);
                        records.Add(msg);
                        Reply(ctx, 200, Fd(msg, msg.Id));
                        break;
                    case "freenet/Get.do":
                        // data holds the id Update gave; the answer carries the stored payload.
                        Record found = records.FirstOrDefault(r => r.Id == msg.Data && r.Organizationid == msg.Organizationid);
                        if (found == null) Reply(ctx, 404, new JObject { ["error"] = "not found: " + msg.Data });
                        else Reply(ctx, 200, Fd(found, found.Data));
                        break;
                    case "freenet/Search.do":
                        // data holds the code looked for; the answer lists the ids of the same topic whose payload holds it.
                        var ids = records.Where(r => r.Appid == msg.Appid && r.Organizationid == msg.Organizationid
                                                  && (r.Data ?? "").Contains(msg.Data ?? "")).Select(r => r.Id);
                        Reply(ctx, 200, Fd(msg, new JArray(ids).ToString(Formatting.None)));
                        break;
                    default:
                        Reply(ctx, 404, new JObject { ["error"] = path });
                        break;
                }
            }
        }

        private void Token(HttpListenerContext ctx, System.Collections.Specialized.NameValueCollection form)
        {
            if (form["grant_type"] != "client_credentials" || string.IsNullOrEmpty(form["client_id"])
                || string.IsNullOrEmpty(form["client_secret"]) || string.IsNullOrEmpty(form["applicant"]))
            {
                Reply(ctx, 400, new JObject { ["error"] = "invalid_request" });
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            lock (sync)
                tokens[token] = new Client { ClientId = form["client_id"], Applicant = form["applicant"], Owner = form["owner"], Scope = form["scope"] };
            Reply(ctx, 200, new JObject { ["access_token"] = token, ["expires_in"] = 3600, ["token_type"] = "Bearer", ["scope"] = form["scope"] });
        }

        /// <summary>The group is every applicant that took a token under the caller's client id.</summary>
        private void Group(HttpListenerContext ctx, Client caller)
        {
            JArray list;
            lock (sync)
                list = new JArray(tokens.Values.Where(c => c.ClientId == caller.ClientId).Select(c => c.Applicant).Distinct()
                    .Select(a => new JObject
                    {
                        ["Id"] = a, ["Codicefiscale"] = a,
                        ["Groups"] = new JArray(new JObject { ["Id"] = caller.ClientId, ["Nome"] = caller.Scope })
                    }));
            Reply(ctx, 200, list);
        }

        private static JObject Fd(Record r, string data) => new JObject
        {
            ["Appid"] = r.Appid, ["Applicant"] = r.Applicant, ["Owner"] = r.Owner, ["Organizationid"] = r.Organizationid, ["Data"] = data
        };

        private static void Reply(HttpListenerContext ctx, int status, JToken json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        /// <summary>mono FreenetServer.exe http://127.0.0.1:8085/ — serves until Enter.</summary>
        public static void Main(string[] args)
        {
            using (var stub = new FreenetStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8085/"))
            {
                Console.WriteLine("Freenet stand-in on " + stub.BaseUrl + " (token: " + stub.TokenUrl + ")");
                Console.ReadLine();
            }
        }
    }
}
