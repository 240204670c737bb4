// Stand-in for the outside SyncML cloud sync server that SyncClient (133) calls. Loopback HTTP on the
// address it is given, working on its own PostgreSQL database (db/99_syncml_cloud.sql: the host
// schema, no rows) with the project's own SyncMLLibCommon, as the server side did:
//  POST <base>Sync.svc/VerificaCredenziali          -> checks the Basic user:password against the accounts
//  POST <base>/Sync/Lib/V1/SyncUser/ServerGetSaraToken -> for a known Basic account, an unsigned one-hour JWT (UsernameSaraSync)
//  POST <base>/SERVICE_PATH/<CLASS>/<GET|PUT>        -> the SyncController method of that class and command
//  POST <base>/Sync/Lib/V1/SyncUser/GetPatientListToSync/../<details> -> the user's patients changed since TimeRilascio
//  POST <base>/Sync/Lib/V1/SyncUser/Get|PutFirstSendingOnAzureStatus   -> the first-upload flag of a user (in memory)
//  POST <base>/SyncML/NetPatient/Search.do (Basic base64 of a JWT or account) -> the network's patients matching
//       surname, name and fiscal code (prefixes), with their doctor, compressed as 196's patient search reads them
// Every call but VerificaCredenziali needs "RRSNETU base64(user:password)" of an account, or a JWT.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MilleBridge;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyncMLContract;
using SyncMLLibCommon;
using Utility;

namespace SyncMLServer
{
    public class SyncMLServerStub : IDisposable
    {
        private static readonly Dictionary<string, string> Methods = new Dictionary<string, string>
        {
            { "PATIENT/GET", "PatientGet" }, { "PATIENT/PUT", "PatientPut" },
            { "TOKENS/GET", "TokensGet" }, { "TOKENS/PUT", "TokensPut" },
            { "USER/GET", "UserGet" }, { "USER/PUT", "UserPut" },
            { "AGENDAE/GET", "AgendaeGet" }, { "AGENDAE/PUT", "AgendaePut" },
            { "PRESCRIPTIONS/GET", "PrescritpionGet" }, { "PRESCRIPTIONS/PUT", "PrescritpionPut" },
            { "DELSTORY/GET", "DelstoryGet" }, { "DELSTORY/PUT", "DelstoryPut" },
            { "DELSTORYPATIENT/GET", "DelstoryPatientDeletedGet" }, { "DELSTORYTABLE/GET", "DelStoryTableGet" },
        };
        private static readonly JsonSerializerSettings Typed = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
        private readonly HttpListener listener = new HttpListener();
        private readonly DBConnectionParams db;
        private readonly Dictionary<string, string> accounts;
        private readonly ConcurrentDictionary<string, string> firstSending = new ConcurrentDictionary<string, string>();

        /// <param name="prefix">e.g. http://127.0.0.1:18124/ (the CLOUD_Endpoint/CLOUD_Port the client reads).</param>
        /// <param name="accounts">"user:password;user2:password2".</param>
        public SyncMLServerStub(string prefix, DBConnectionParams db, string accounts)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            this.db = db;
            this.accounts = (accounts ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "");
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        public static DBConnectionParams Database(string name)
        {
            return new DBConnectionParams { HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = name, UserName = "millewin", UserPassword = "millewin" };
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            try
            {
                if (path.EndsWith("Sync.svc/VerificaCredenziali"))
                {
                    Write(ctx, 200, Known(auth, "Basic ") ? new JObject { ["VALIDITY_DAYS"] = 90 }
                        : new JObject { ["ERROR_CODE"] = "401", ["ERROR_DESCRIPTION"] = "Credenziali non valide" });
                    return;
                }
                if (path.EndsWith("/SyncUser/ServerGetSaraToken"))
                {
                    string user = Known(auth, "Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : null;
                    Write(ctx, 200, user == null ? new JObject { ["ErrCod"] = "401" } : new JObject
                    {
                        ["UsernameSaraSync"] = Jwt(new JObject { ["alg"] = "none" }) + "." + Jwt(new JObject { ["sub"] = user, ["exp"] = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() }) + ".",
                        ["ValidityPeriod"] = 90,
                    });
                    return;
                }
                if (path.EndsWith("/SyncML/NetPatient/Search.do") && Known(auth, "Basic "))
                {
                    Answer(ctx, Search((SyncMLNetPatientRequestSearch)JsonConvert.DeserializeObject(body, Typed)));
                    return;
                }
                if (!Known(auth, "RRSNETU "))
                {
                    Write(ctx, 401, new JObject { ["error"] = "unknown credential" });
                    return;
                }
                object request = JsonConvert.DeserializeObject(body, Typed);
                int service = path.IndexOf("/SERVICE_PATH/", StringComparison.Ordinal);
                if (service >= 0 && Methods.TryGetValue(path.Substring(service + 14), out string method))
                {
                    var controller = new SyncController();
                    Answer(ctx, (SyncMLResponse)typeof(SyncController).GetMethod(method).Invoke(controller, new[] { request, db }));
                }
                else if (path.Contains("/SyncUser/GetPatientListToSync/"))
                {
                    var get = (SyncMLUserRequestGet)request;
                    using (var storage = new MilleDbStorage(db))
                    {
                        object list = path.EndsWith("true") ? (object)storage.FindPatientsDetailToSyncByMaxTimeLast(get.UserId, get.TimeRilascio, true)
                            : storage.FindPatientToSyncByMaxTimeLast(get.UserId, get.TimeRilascio, true);
                        Answer(ctx, new SyncMLResponse { Status = 200, Data = JsonConvert.SerializeObject(list) });
                    }
                }
                else if (path.Contains("/SyncUser/PutFirstSendingOnAzureStatus"))
                {
                    var semaforo = (SyncMLUserSemaforoRequest)request;
                    firstSending[semaforo.UserName] = semaforo.Email;
                    Answer(ctx, new SyncMLResponse { Status = 200 });
                }
                else if (path.Contains("/SyncUser/GetFirstSendingOnAzureStatus"))
                {
                    Answer(ctx, new SyncMLResponse { Status = firstSending.ContainsKey(((SyncMLUserSemaforoRequest)request).UserName) ? 101 : 200 });
                }
                else
                {
                    Write(ctx, 404, new JObject { ["error"] = "unknown path " + path });
                }
            }
            catch (Exception ex)
            {
                Write(ctx, 500, new JObject { ["error"] = ex.GetBaseException().Message });
            }
        }

        /// <summary>A known account's user:password in Base64 after the scheme, or (RRSNETU) a JWT.</summary>
        private bool Known(string auth, string scheme)
        {
            if (!auth.StartsWith(scheme)) return false;
            string text;
            try { text = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(scheme.Length))); }
            catch (FormatException) { return false; }
            string[] pair = text.Split(new[] { ':' }, 2);
            return (pair.Length == 2 && accounts.TryGetValue(pair[0], out string pwd) && pwd == pair[1]) || GenericUtils.IsValidJwt(text);
        }

        private static string Jwt(JObject part)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(part.ToString(Formatting.None))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private SyncMLResponse Search(SyncMLNetPatientRequestSearch req)
        {
            using (var storage = new MilleDbStorage(db))
            using (var cnn = storage.GetDbConnection())
            using (var cmd = cnn.CreateCommand())
            {
                cmd.CommandText = "SELECT p.codice, p.cognome, p.nome, p.codice_fiscale, p.nascita, p.decesso AS \"DataDecesso\", n.pa_medi AS userid, " +
                    "n.pa_drevoca AS \"DataRevoca\", u.nomeuser, u.cognomeuser, u.ut_cf AS \"cfMedico\" FROM pazienti p JOIN nos_002 n ON n.codice = p.codice " +
                    "LEFT JOIN users u ON u.userid = n.pa_medi WHERE p.cognome ILIKE @c AND p.nome ILIKE @n AND COALESCE(p.codice_fiscale, '') ILIKE @f" +
                    (req.onlyMine ? " AND n.pa_medi = @u" : "") + " ORDER BY p.cognome, p.nome" + (req.limit > 0 ? " LIMIT @l" : "");
                foreach (var v in new[] { ("c", req.cognomeSearch), ("n", req.nomeSearch), ("f", req.codiceFiscaleSearch), ("u", req.idUser) })
                    cmd.Parameters.Add(new Npgsql.NpgsqlParameter(v.Item1, v.Item1 == "u" ? (object)(v.Item2 ?? "") : (v.Item2 ?? "") + "%"));
                cmd.Parameters.Add(new Npgsql.NpgsqlParameter("l", req.limit));
                using (var reader = cmd.ExecuteReader())
                    return new SyncMLResponse { Status = 200, Data = JsonConvert.SerializeObject(MilleBridgeUtility.DataReaderMapToList<Beans.PazienteNet>(reader)).CompressedBase64String() };
            }
        }

        private static void Answer(HttpListenerContext ctx, SyncMLResponse response)
        {
            Write(ctx, 200, JObject.FromObject(response));
        }

        private static void Write(HttpListenerContext ctx, int status, JObject body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
