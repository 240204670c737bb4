// Stand-in for the outside live-update server that 151 SyncMLLibCommon's updaters call
// (InstallWebSystems: POST <base>SyncML/System/List.do, VerifyVersion.do, Get.do, JSON bodies).
// Loopback HTTP on the address it is given. It serves the system-table scripts of a folder: each
// "<table>.sql" file is one table, its version the MD5 of its text; VerifyVersion says whether the
// caller's version differs, Get sends the script as a "sql: " base64 stream.
// Also the live-update service 077 MilleUpdater calls: POST components.json with the workstation's
// configuration answers the "<file>_<version>.zip" archives of the folder newer than the file's
// version in the posted "versioni" (Key file, Value version, Section archive); any other file of the
// folder (the archives, alert.atom) is sent as it is.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UpdateServer
{
    public class UpdateServerStub : IDisposable
    {
        private const string SqlPrefix = "sql: ";
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        /// <param name="prefix">e.g. http://127.0.0.1:8097/ (the updater's base URL).</param>
        /// <param name="folder">folder of the "&lt;table&gt;.sql" scripts served.</param>
        public UpdateServerStub(string prefix, string folder)
        {
            this.folder = folder;
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        public static void Main(string[] args)
        {
            using (var s = new UpdateServerStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8097/", args.Length > 1 ? args[1] : "."))
            {
                Console.WriteLine("Update server stand-in on " + s.BaseUrl + ", scripts in " + Path.GetFullPath(s.folder) + "; Enter to stop");
                Console.ReadLine();
            }
        }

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
            string body;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = r.ReadToEnd();
            var request = (string.IsNullOrWhiteSpace(body) ? null : JToken.Parse(body.Trim('\uFEFF', ' ', '\r', '\n')) as JObject) ?? new JObject();
            string action = ctx.Request.Url.AbsolutePath.Split('/').Last();
            string table = ((string)request["TableName"] ?? string.Empty).Replace(SqlPrefix, string.Empty);
            switch (action)
            {
                case "List.do":
                    var list = new JObject();
                    foreach (var f in Directory.GetFiles(folder, "*.sql").OrderBy(f => f))
                        list[Path.GetFileNameWithoutExtension(f)] = Path.GetFileNameWithoutExtension(f);
                    Reply(ctx, 200, list);
                    break;
                case "VerifyVersion.do":
                    string version = VersionOf(table);
                    Reply(ctx, 200, new JObject { ["TableName"] = table, ["Version"] = version, ["IsUpgradeable"] = version != null && version != (string)request["Version"], ["IsSilent"] = true });
                    break;
                case "Get.do":
                    string script = Path.Combine(folder, table + ".sql");
                    if (!File.Exists(script))
                    {
                        Reply(ctx, 200, new JObject { ["TableName"] = table, ["IsUpgradeable"] = false });
                        break;
                    }
                    Reply(ctx, 200, new JObject
                    {
                        ["TableName"] = table, ["Version"] = VersionOf(table), ["IsUpgradeable"] = true, ["IsSilent"] = true,
                        ["Base64Data"] = SqlPrefix + Convert.ToBase64String(File.ReadAllBytes(script)),
                    });
                    break;
                case "components.json":
                    var offered = new JArray();
                    foreach (var f in Directory.GetFiles(folder, "*_*.zip").Select(Path.GetFileName).OrderBy(f => f))
                    {
                        string file = f.Substring(0, f.LastIndexOf('_')), offer = Path.GetFileNameWithoutExtension(f).Substring(file.Length + 1);
                        var installed = (request["versioni"] ?? new JArray()).FirstOrDefault(v => string.Equals((string)v["key"], file, StringComparison.OrdinalIgnoreCase));
                        if (installed == null || new Version(offer) > new Version((string)installed["value"]))
                            offered.Add(new JObject { ["Section"] = f, ["Key"] = file, ["Value"] = offer });
                    }
                    Reply(ctx, 200, offered);
                    break;
                default:
                    string path = Path.Combine(folder, action);
                    if (ctx.Request.HttpMethod == "GET" && File.Exists(path))
                    {
                        byte[] bytes = File.ReadAllBytes(path);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                        break;
                    }
                    Reply(ctx, 404, new JObject { ["errorMessage"] = "unknown action " + action });
                    break;
            }
        }

        private string VersionOf(string table)
        {
            string script = Path.Combine(folder, table + ".sql");
            if (!File.Exists(script))
                return null;
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(script))).Replace("-", string.Empty);
        }

        private static void Reply(HttpListenerContext ctx, int status, JToken body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
