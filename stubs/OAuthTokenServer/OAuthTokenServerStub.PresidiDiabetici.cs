// Stand-in for the region's diabetic-supplies plan service that WelvaVio's frmPresidiDiabeticiExtra
// sends to (setting WelvaVio\SSG_PIANO_DIABETICI_ENDPOINT): POST .../$absan-insert-presidi-piano-terapeutico-diabetici,
// multipart form data with the plan as part "jsonData" (and an optional "pdfFile"), a bearer token this
// stand-in issued and the plan's signature in header B-request-sign. A plan with the patient's fiscal
// code and at least one supply is kept in Piani and answered 200 {idPiano}; otherwise {apierror}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace OAuthTokenServer
{
    public partial class OAuthTokenServerStub
    {
        private const string PianoPath = "$absan-insert-presidi-piano-terapeutico-diabetici";
        private readonly HashSet<string> tokens = new HashSet<string>();

        public List<JObject> Piani { get; } = new List<JObject>();

        private void InsertPiano(HttpListenerContext ctx)
        {
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            bool known;
            lock (tokens) known = auth.StartsWith("Bearer ") && tokens.Contains(auth.Substring(7));
            if (!known)
            {
                ApiError(ctx, 401, "Token non valido");
                return;
            }
            if (string.IsNullOrEmpty(ctx.Request.Headers["B-request-sign"]))
            {
                ApiError(ctx, 400, "Firma della richiesta assente");
                return;
            }
            string boundary = Regex.Match(ctx.Request.ContentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string part = body.Split(new[] { "--" + boundary }, StringSplitOptions.None).FirstOrDefault(p => Regex.IsMatch(p, "name=\"?jsonData\"?"));
            JObject piano = part == null ? null : JObject.Parse(part.Substring(part.IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4).Trim());
            if (string.IsNullOrEmpty((string)piano?.SelectToken("ptDiabete.codFiscalePaziente")) || !(piano["ptDiabeteAusilioList"] is JArray ausili) || ausili.Count == 0)
            {
                ApiError(ctx, 400, "Piano senza paziente o senza ausili");
                return;
            }
            int id;
            lock (Piani)
            {
                Piani.Add(piano);
                id = Piani.Count;
            }
            Console.WriteLine("Piano " + id + ": " + piano.ToString(Newtonsoft.Json.Formatting.None));
            Reply(ctx, 200, new JObject { ["idPiano"] = id });
        }

        private static void ApiError(HttpListenerContext ctx, int code, string message)
        {
            Reply(ctx, code, new JObject { ["apierror"] = new JObject { ["status"] = code.ToString(), ["message"] = message } });
        }
    }
}
