// Stand-in for the GIMA telecardiology service that MilleECG (197) calls, on loopback HTTP at the
// address it is given. It keeps in memory what it is sent and answers from it:
//   POST reports               a device's measurement report (JSON with patient_id, file_id ...)
//   GET  reports?patient_id=   the reports of that patient
//   POST reporting-requests    a doctor asks a reporting centre (destination) to report on file_id;
//                              the centre's answer is queued for the doctor (doctor_id) as a report
//                              whose parent_file_id is the request's file_id, with the device
//                              report's content, or as an error when no such report was sent
//   GET  notifications?user_id= the centre's answers queued for that user (then cleared)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GimaServer
{
    public class GimaStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();

        public List<JObject> Reports { get; } = new List<JObject>();
        public List<JObject> Requests { get; } = new List<JObject>();
        public Dictionary<string, List<JObject>> Notifications { get; } = new Dictionary<string, List<JObject>>();

        /// <param name="prefix">e.g. http://127.0.0.1:8096/</param>
        public GimaStub(string prefix)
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
                try
                {
                    lock (sync) Handle(ctx);
                }
                catch (Exception ex)
                {
                    Reply(ctx, 400, new JObject { ["error"] = ex.Message }.ToString());
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            string method = ctx.Request.HttpMethod;
            JObject body = method == "POST" ? JObject.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd()) : null;
            if (method == "POST" && path.EndsWith("/reports"))
            {
                body["file_id"] = body["file_id"] ?? Guid.NewGuid().ToString("N");
                Reports.Add(body);
                Reply(ctx, 200, new JObject { ["file_id"] = body["file_id"] }.ToString());
            }
            else if (method == "GET" && path.EndsWith("/reports"))
            {
                string patient = ctx.Request.QueryString["patient_id"];
                Reply(ctx, 200, new JArray(Reports.Where(r => (string)r["patient_id"] == patient)).ToString());
            }
            else if (method == "POST" && path.EndsWith("/reporting-requests"))
            {
                Requests.Add(body);
                string fileId = (string)body["file_id"];
                JObject report = Reports.FirstOrDefault(r => (string)r["file_id"] == fileId);
                var answer = report == null
                    ? new JObject { ["file_id"] = fileId, ["error"] = "file_id sconosciuto", ["report_status"] = "error" }
                    : new JObject
                    {
                        ["file_id"] = Guid.NewGuid().ToString("N"), ["parent_file_id"] = fileId, ["report_status"] = "reported",
                        ["measure_type"] = body["measure_type"], ["patient_id"] = report["patient_id"], ["filename"] = "referto_" + fileId + ".pdf",
                        ["content_type"] = report["content_type"], ["content_base64"] = report["content_base64"],
                        ["report_text"] = "Refertato da " + (string)body["destination"], ["create_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    };
                string doctor = (string)body["doctor_id"] ?? "";
                if (!Notifications.ContainsKey(doctor))
                    Notifications[doctor] = new List<JObject>();
                Notifications[doctor].Add(answer);
                Reply(ctx, 200, new JObject { ["status"] = "accepted" }.ToString());
            }
            else if (method == "GET" && path.EndsWith("/notifications"))
            {
                string user = ctx.Request.QueryString["user_id"] ?? "";
                List<JObject> queued;
                Notifications.TryGetValue(user, out queued);
                Notifications.Remove(user);
                Reply(ctx, 200, new JArray(queued ?? new List<JObject>()).ToString());
            }
            else
                Reply(ctx, 404, new JObject { ["error"] = "not found" }.ToString());
        }

        private static void Reply(HttpListenerContext ctx, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>GimaServer [prefix]: serves until the process is stopped.</summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8096/";
            using (new GimaStub(prefix))
            {
                Console.WriteLine("GIMA stand-in on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
