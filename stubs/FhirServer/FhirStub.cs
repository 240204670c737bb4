// Stand-in for the regional FHIR server that Elvetia.FhirManager (195) talks to: loopback HTTP on
// the address it is given. It runs transaction bundles (POST/PUT entries are stored in memory,
// under a new id when they have none), reads a resource by type and id, and searches a type by
// _id, identifier (system|value or value) and, for any other parameter, by the value appearing in
// the resource. JSON in and out; OperationOutcome with 404 for what it does not have.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;

namespace FhirServer
{
    public class FhirStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private int lastId;

        /// <summary>Stored resources by "Type/id".</summary>
        public Dictionary<string, Resource> Resources { get; } = new Dictionary<string, Resource>();

        /// <summary>Authorization header of the last request ("" when none).</summary>
        public string LastAuthorization { get; private set; }

        /// <param name="prefix">e.g. http://127.0.0.1:8096/fhir/</param>
        public FhirStub(string prefix)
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
                catch (Exception ex) { Reply(ctx, 500, Outcome(OperationOutcome.IssueType.Exception, ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            LastAuthorization = ctx.Request.Headers["Authorization"] ?? "";
            string basePath = new Uri(BaseUrl).AbsolutePath.TrimEnd('/');
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            path = (path.Length > basePath.Length ? path.Substring(basePath.Length) : "").Trim('/');
            string[] parts = path.Length == 0 ? new string[0] : path.Split('/');
            lock (sync)
            {
                if (ctx.Request.HttpMethod == "POST" && parts.Length == 0)
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var bundle = new FhirJsonParser().Parse<Bundle>(body);
                    Reply(ctx, 200, Transaction(bundle));
                }
                else if (ctx.Request.HttpMethod == "GET" && parts.Length == 2)
                {
                    Resource found;
                    if (Resources.TryGetValue(parts[0] + "/" + parts[1], out found))
                        Reply(ctx, 200, found);
                    else
                        Reply(ctx, 404, Outcome(OperationOutcome.IssueType.NotFound, parts[0] + "/" + parts[1] + " non trovato"));
                }
                else if (ctx.Request.HttpMethod == "GET" && parts.Length == 1)
                {
                    Reply(ctx, 200, Search(parts[0], ctx.Request.QueryString));
                }
                else
                {
                    Reply(ctx, 404, Outcome(OperationOutcome.IssueType.NotSupported, ctx.Request.HttpMethod + " " + path + " non gestito"));
                }
            }
        }

        private Bundle Transaction(Bundle bundle)
        {
            var answer = new Bundle { Type = Bundle.BundleType.TransactionResponse };
            foreach (var entry in bundle.Entry)
            {
                Resource r = entry.Resource;
                if (r == null)
                    continue;
                if (entry.Request?.Method == Bundle.HTTPVerb.PUT && entry.Request.Url != null && entry.Request.Url.Contains("/"))
                    r.Id = entry.Request.Url.Split('/')[1].Split('?')[0];
                bool created = string.IsNullOrEmpty(r.Id) || !Resources.ContainsKey(r.TypeName + "/" + r.Id);
                if (string.IsNullOrEmpty(r.Id))
                    r.Id = (++lastId).ToString();
                Resources[r.TypeName + "/" + r.Id] = r;
                answer.Entry.Add(new Bundle.EntryComponent
                {
                    Resource = r,
                    Response = new Bundle.ResponseComponent { Status = created ? "201 Created" : "200 OK", Location = r.TypeName + "/" + r.Id }
                });
            }
            return answer;
        }

        private Bundle Search(string type, System.Collections.Specialized.NameValueCollection query)
        {
            var serializer = new FhirJsonSerializer();
            IEnumerable<Resource> found = Resources.Values.Where(r => r.TypeName == type);
            foreach (string name in query.AllKeys.Where(k => k != null && !k.StartsWith("_format")))
            {
                string value = query[name];
                if (name == "_id")
                    found = found.Where(r => r.Id == value);
                else if (name == "identifier")
                    found = found.Where(r => Identifiers(r).Any(i => value.Contains("|") ? (i.System + "|" + i.Value) == value : i.Value == value));
                else
                    found = found.Where(r => serializer.SerializeToString(r).IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            var list = found.ToList();
            var bundle = new Bundle { Type = Bundle.BundleType.Searchset, Total = list.Count };
            bundle.Entry.AddRange(list.Select(r => new Bundle.EntryComponent { Resource = r, FullUrl = BaseUrl + r.TypeName + "/" + r.Id }));
            return bundle;
        }

        private static IEnumerable<Identifier> Identifiers(Resource r)
        {
            var prop = r.GetType().GetProperty("Identifier");
            object value = prop?.GetValue(r);
            if (value is IEnumerable<Identifier> many) return many;
            if (value is Identifier one) return new[] { one };
            return Enumerable.Empty<Identifier>();
        }

        private static OperationOutcome Outcome(OperationOutcome.IssueType type, string text)
        {
            return new OperationOutcome { Issue = { new OperationOutcome.IssueComponent { Severity = OperationOutcome.IssueSeverity.Error, Code = type, Diagnostics = text } } };
        }

        private static void Reply(HttpListenerContext ctx, int status, Resource body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(new FhirJsonSerializer().SerializeToString(body));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/fhir+json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8096/fhir/";
            using (new FhirStub(prefix))
            {
                Console.WriteLine("FHIR server stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
