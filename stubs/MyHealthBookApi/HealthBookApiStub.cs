// Stand-in for the outside MyHealthBook web API that HealthBookClient (191) calls, on the routes of
// HbRestClient.Endpoints.cs. Loopback HTTP on the address it is given; it keeps in memory what it
// is sent (doctors, their patients, persons, requests, notifications, documents, consents,
// organisations) and answers from that. "api/app/request" is the patient app's side: a request a
// patient sends to the doctor. It speaks HTTP/1.1 over a plain socket, one request a connection,
// and closes each connection gracefully.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyHealthBookApi
{
    public class HealthBookApiStub : IDisposable
    {
        private static readonly string[] MeasureLists = { "BMIS", "FCS", "PAS", "Glicemie", "INRS", "FRS", "SPO2S", "Temperature" };
        private static readonly string[] RequestLists = { null, "Messaggi", "Appuntamenti", "Prescrizioni" };

        private readonly TcpListener listener;
        private readonly object sync = new object();
        private readonly Dictionary<string, JObject> doctors = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, Dictionary<string, JObject>> patients = new Dictionary<string, Dictionary<string, JObject>>();
        private readonly Dictionary<string, Dictionary<string, JObject>> persons = new Dictionary<string, Dictionary<string, JObject>>();
        private readonly List<JObject> requests = new List<JObject>();
        private readonly List<JObject> notifications = new List<JObject>();
        private readonly List<JObject> documents = new List<JObject>();
        private readonly Dictionary<string, JArray> consents = new Dictionary<string, JArray>();
        private readonly Dictionary<string, JObject> organizations = new Dictionary<string, JObject>();
        private readonly HashSet<string> synced = new HashSet<string>();
        private int lastId;

        public HealthBookApiStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            Uri uri = new Uri(BaseUrl);
            listener = new TcpListener(IPAddress.Parse(uri.Host == "localhost" ? "127.0.0.1" : uri.Host), uri.Port);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        private class Fault : Exception
        {
            public readonly int Status;
            public Fault(int status, string message) : base(message) { Status = status; }
        }

        private void Loop()
        {
            while (true)
            {
                TcpClient connection;
                try { connection = listener.AcceptTcpClient(); } catch { return; }
                using (connection)
                {
                    try
                    {
                        NetworkStream stream = connection.GetStream();
                        Request req = Request.Read(stream);
                        int status;
                        JToken answer;
                        try
                        {
                            lock (sync) answer = Handle(req);
                            status = answer == null ? 204 : 200;
                        }
                        catch (Fault f) { status = f.Status; answer = new JObject { ["message"] = f.Message }; }
                        catch (Exception ex) { status = 500; answer = new JObject { ["message"] = ex.Message }; }
                        // Mono's client reports an aborted call when the answer arrives before it has
                        // finished with the request it wrote; a short pause keeps the two apart.
                        Thread.Sleep(20);
                        Reply(stream, status, answer);
                        connection.Client.Shutdown(SocketShutdown.Send);
                        while (stream.Read(new byte[256], 0, 256) > 0) { }
                    }
                    catch (IOException) { }
                    catch (SocketException) { }
                }
            }
        }

        /// <summary>One request as read from the socket: method, address, headers and body.</summary>
        private class Request
        {
            public string HttpMethod;
            public Uri Url;
            public NameValueCollection QueryString;
            public NameValueCollection Headers = new NameValueCollection();
            public Stream InputStream;

            public static Request Read(Stream stream)
            {
                Request req = new Request();
                string[] first = ReadLine(stream).Split(' ');
                req.HttpMethod = first[0];
                req.Url = new Uri("http://localhost" + first[1]);
                req.QueryString = System.Web.HttpUtility.ParseQueryString(req.Url.Query);
                for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                {
                    int colon = line.IndexOf(':');
                    req.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                byte[] body = new byte[int.Parse(req.Headers["Content-Length"] ?? "0")];
                for (int read = 0; read < body.Length;)
                {
                    int n = stream.Read(body, read, body.Length - read);
                    if (n == 0) break;
                    read += n;
                }
                req.InputStream = new MemoryStream(body);
                return req;
            }

            private static string ReadLine(Stream stream)
            {
                StringBuilder line = new StringBuilder();
                for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
                    if (b != '\r') line.Append((char)b);
                return line.ToString();
            }
        }

        private JToken Handle(Request req)
        {
            string path = req.Url.AbsolutePath.Trim('/');
            string text = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd().Trim();
            JToken body = text.Length == 0 ? null : JToken.Parse(text);
            if (path == "api/consensi/attivi")
                return ActiveConsents(req.QueryString["tipo-consenso"] ?? "");
            if (path == "api/login/authorize")
            {
                // The CNS token is the credential: base64 of the doctor's tax code followed by the card's token.
                string cf = (string)body["CfMedico"];
                string cns = Encoding.UTF8.GetString(Convert.FromBase64String((string)body["Token"] ?? ""));
                if (cf == null || !doctors.ContainsKey(cf) || !cns.StartsWith(cf) || cns.Length == cf.Length) throw new Fault(401, "Token non valido");
                return new JObject { ["Token"] = NewToken(cf) };
            }
            if (path == "api/app/request")
                return AppRequest((JObject)body);

            string doctor = Caller(req);
            switch (path)
            {
                case "api/login":
                    JObject byLogin = doctors.Values.FirstOrDefault(d => (string)d["Username"] == (string)body["Username"] && (string)d["Password"] == (string)body["Password"]);
                    if (byLogin == null) throw new Fault(401, "Credenziali non valide");
                    return new JObject { ["Token"] = NewToken((string)byLogin["CodiceFiscale"]) };
                case "api/credentials/password":
                    JObject account = doctors.Values.FirstOrDefault(d => (string)d["Username"] == (string)body["Username"] && (string)d["Password"] == (string)body["OldPassword"]);
                    if (account == null) throw new Fault(400, "Username o password errati");
                    account["Password"] = body["NewPassword"];
                    return null;
                case "api/credentials/forgot":
                    bool known = doctors.Values.Concat(patients.Values.SelectMany(p => p.Values)).Any(u =>
                        (string)u["CodiceFiscale"] == (string)body["Codicefiscale"]
                        && string.Equals((string)(u["EMAIL"] ?? u["EMail"]), (string)body["Email"], StringComparison.OrdinalIgnoreCase));
                    if (!known) throw new Fault(404, "Utente non trovato");
                    return null;
                case "api/doctor/set":
                    string doctorCf = (string)body["CodiceFiscale"];
                    if (doctors.TryGetValue(doctorCf, out JObject old)) old.Merge(body); else doctors[doctorCf] = (JObject)body;
                    return null;
                case "api/doctor/bycf":
                    if (!doctors.TryGetValue((string)body, out JObject byCf)) throw new Fault(404, "Medico non trovato");
                    return WithoutPassword(byCf);
                case "api/organization":
                    if (string.IsNullOrEmpty((string)body["Id"])) body["Id"] = Guid.NewGuid().ToString("N");
                    organizations[(string)body["Id"]] = (JObject)body;
                    return body;
                case "api/consensi/set":
                    foreach (JObject detail in body) detail["DataRegistrazione"] = DateTime.Now;
                    consents[req.QueryString["medico_cf"]] = (JArray)body;
                    return null;
                case "api/consensi":
                    string consentCf = req.QueryString["medico_cf"];
                    return consents.TryGetValue(consentCf, out JArray registered)
                        ? new JArray(new JObject { ["Id"] = consentCf, ["Detail"] = registered }) : new JArray();
            }

            if (doctor == null) throw new Fault(403, "Servizio riservato al medico");
            Dictionary<string, JObject> mine = Table(patients, doctor);
            switch (path)
            {
                case "api/doctor":
                    return WithoutPassword(doctors[doctor]);
                case "api/patient":
                    string pcf = (string)body["CodiceFiscale"];
                    if (mine.TryGetValue(pcf, out JObject existing) && req.QueryString["aggiorna_valori"] == "0")
                    {
                        // Not updating keeps the stored values but still saves the measures sent.
                        if (body["Misure"] != null && body["Misure"].Type != JTokenType.Null) existing["Misure"] = body["Misure"];
                    }
                    else mine[pcf] = (JObject)body;
                    return null;
                case "api/patient/list":
                    return new JArray(mine.Values);
                case "api/patient/detail":
                    return Patient(mine, body);
                case "api/patient/zap":
                    Patient(mine, body);
                    mine.Remove((string)body);
                    return null;
                case "api/patient/deactivate":
                case "api/patient/activate":
                    Patient(mine, body)["Disabilitato"] = path.EndsWith("deactivate");
                    return null;
                case "api/person":
                    Table(persons, doctor)[(string)body["CodiceFiscale"]] = (JObject)body;
                    return null;
                case "api/person/light":
                    var people = Table(persons, doctor);
                    // Only the values sent are changed; the rest of a known person stays.
                    if (people.TryGetValue((string)body["CodiceFiscale"], out JObject person))
                        foreach (JProperty p in ((JObject)body).Properties().Where(p => p.Value.Type != JTokenType.Null)) person[p.Name] = p.Value;
                    else people[(string)body["CodiceFiscale"]] = (JObject)body;
                    return null;
                case "api/person/list":
                    return new JArray(Table(persons, doctor).Values);
                case "api/misure":
                    return Measures(doctor, Patient(mine, body["CodiceFiscale"]), (bool)body["Sincronizzazione"], (bool)body["NonAccettate"]);
                case "api/misure/accettazione":
                    JObject measure = mine.Values.SelectMany(AllMeasures).FirstOrDefault(m => (string)m["GUID"] == (string)body["MisuraId"]);
                    if (measure == null) throw new Fault(404, "Misura non trovata");
                    measure["Accettata"] = body["Accettata"];
                    measure["NotaMedico"] = body["NotaMedico"];
                    measure["DataRisposta"] = DateTime.Now;
                    return null;
                case "api/requests/pending":
                    return new JArray(mine.Values.Select(p => Pending(doctor, p)).Where(s =>
                        (int)s["Messaggi"] + (int)s["Appuntamenti"] + (int)s["Prescrizioni"] + (int)s["Misure"] > 0)
                        .Select(s => new JObject(s.Properties().Where(x => x.Value.Type != JTokenType.Array))));
                case "api/requests/pending/patient":
                    JObject pending = Pending(doctor, Patient(mine, body));
                    foreach (string list in RequestLists.Skip(1).Concat(new[] { "Misure" })) pending[list] = pending[list + "List"];
                    return new JObject(pending.Properties().Where(x => !x.Name.EndsWith("List")));
                case "api/requests":
                    int tipo = (int)body["Tipo"];
                    int? giorni = (int?)body["Giorni"];
                    var result = new JObject { ["Paziente"] = body["CfPaziente"] };
                    for (int t = 1; t <= 3; t++)
                        result[RequestLists[t]] = new JArray(requests.Where(r => (string)r["Medico"] == doctor && (string)r["Paziente"] == (string)body["CfPaziente"]
                            && (int)r["TipoRisposta"] == t && (tipo == 0 || tipo == t)
                            && (giorni == null || (DateTime)r["DataInserimento"] >= DateTime.Now.AddDays(-giorni.Value))));
                    return result;
                case "api/requests/response":
                    JObject request = requests.FirstOrDefault(r => (string)r["Medico"] == doctor && (int)r["TipoRisposta"] == (int)body["TipoRisposta"]
                        && (int)(r["MessaggioID"] ?? r["RichiestaID"]) == (int)body["MessaggioID"]);
                    if (request == null) throw new Fault(404, "Richiesta non trovata");
                    request["Risposta"] = body["Risposta"];
                    if (request["MessaggioID"] == null) request["Accettata"] = body["Accettato"];
                    request["DataRisposta"] = DateTime.Now;
                    request["Stato"] = "R";
                    return null;
                case "api/notification":
                    if ((int)body["Id"] == 0) body["Id"] = ++lastId;
                    notifications.RemoveAll(n => (string)n["Medico"] == doctor && (int)n["Id"] == (int)body["Id"]);
                    body["Medico"] = doctor;
                    notifications.Add((JObject)body);
                    return null;
                case "api/notification/list":
                    bool activeOnly = body != null && (string)body == "True";
                    return new JArray(notifications.Where(n => (string)n["Medico"] == doctor
                        && (!activeOnly || ((DateTime)n["StartDate"] <= DateTime.Now && (DateTime)n["EndDate"] >= DateTime.Now))));
                case "api/notification/delete":
                    if (notifications.RemoveAll(n => (string)n["Medico"] == doctor && (int)n["Id"] == int.Parse((string)body)) == 0)
                        throw new Fault(404, "Notifica non trovata");
                    return null;
                case "api/document":
                    Patient(mine, body["Paziente"]);
                    documents.Add((JObject)body);
                    return null;
            }
            throw new Fault(404, "Risorsa sconosciuta: " + path);
        }

        /// <summary>Doctor's tax code from a Bearer token or Basic doctor credentials; null for other Basic credentials (service key).</summary>
        private string Caller(Request req)
        {
            string auth = req.Headers["Authorization"] ?? "";
            if (auth.StartsWith("Bearer "))
            {
                if (tokens.TryGetValue(auth.Substring(7), out string cf)) return cf;
                throw new Fault(401, "Token scaduto o non valido");
            }
            if (!auth.StartsWith("Basic ")) throw new Fault(401, "Autenticazione richiesta");
            string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(new[] { ':' }, 2);
            if (pair[0].Length == 0) throw new Fault(401, "Autenticazione richiesta");
            JObject doctor = doctors.Values.FirstOrDefault(d => (string)d["Username"] == pair[0]);
            if (doctor == null) return null;
            if ((string)doctor["Password"] != pair[1]) throw new Fault(401, "Credenziali non valide");
            return (string)doctor["CodiceFiscale"];
        }

        /// <summary>A JWT-shaped token (its callers check the form and expiry): the doctor's fiscal code in extension_CodiceFiscale, valid one hour, unsigned.</summary>
        private string NewToken(string doctorCf)
        {
            Func<string, string> b64 = t => Convert.ToBase64String(Encoding.UTF8.GetBytes(t)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var claims = new JObject { ["sub"] = doctorCf, ["extension_CodiceFiscale"] = doctorCf, ["exp"] = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() };
            string token = b64("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + b64(claims.ToString(Formatting.None)) + "." + Guid.NewGuid().ToString("N");
            tokens[token] = doctorCf;
            return token;
        }

        private static Dictionary<string, JObject> Table(Dictionary<string, Dictionary<string, JObject>> all, string doctor)
        {
            if (!all.TryGetValue(doctor, out var table)) all[doctor] = table = new Dictionary<string, JObject>();
            return table;
        }

        private static JObject Patient(Dictionary<string, JObject> mine, JToken cf)
        {
            if (cf == null || !mine.TryGetValue((string)cf, out JObject patient)) throw new Fault(404, "Paziente non trovato: " + cf);
            return patient;
        }

        private static JObject WithoutPassword(JObject doctor)
        {
            var copy = (JObject)doctor.DeepClone();
            copy.Remove("Password");
            return copy;
        }

        private static IEnumerable<JObject> AllMeasures(JObject patient) =>
            patient["Misure"] is JObject misure ? MeasureLists.SelectMany(l => misure[l] as JArray ?? new JArray()).OfType<JObject>() : Enumerable.Empty<JObject>();

        /// <summary>Only accepted measures unless nonAccettate; with sincronizzazione only those not sent in an earlier sync.</summary>
        private JObject Measures(string doctor, JObject patient, bool sincronizzazione, bool nonAccettate)
        {
            var result = new JObject();
            var misure = patient["Misure"] as JObject ?? new JObject();
            foreach (string list in MeasureLists)
            {
                var chosen = (misure[list] as JArray ?? new JArray()).OfType<JObject>()
                    .Where(m => nonAccettate || (bool?)m["Accettata"] == true)
                    .Where(m => !sincronizzazione || synced.Add(doctor + "|" + m["GUID"])).ToList();
                result[list] = new JArray(chosen);
            }
            return result;
        }

        /// <summary>Open requests (not answered) and measures still waiting for the doctor; counts plus the lists under *List.</summary>
        private JObject Pending(string doctor, JObject patient)
        {
            string cf = (string)patient["CodiceFiscale"];
            var summary = new JObject { ["Paziente"] = cf };
            for (int t = 1; t <= 3; t++)
            {
                var open = requests.Where(r => (string)r["Medico"] == doctor && (string)r["Paziente"] == cf && (int)r["TipoRisposta"] == t && (string)r["Stato"] != "R").ToList();
                summary[RequestLists[t]] = open.Count;
                summary[RequestLists[t] + "List"] = new JArray(open);
            }
            var waiting = AllMeasures(patient).Where(m => m["Accettata"] == null || m["Accettata"].Type == JTokenType.Null).ToList();
            summary["Misure"] = waiting.Count;
            summary["MisureList"] = new JArray(waiting);
            return summary;
        }

        /// <summary>A patient's request to the doctor who holds the patient: TipoRisposta 1 message, 2 appointment, 3 prescription.</summary>
        private JToken AppRequest(JObject request)
        {
            string cf = (string)request["Paziente"];
            string doctor = patients.Where(p => p.Value.ContainsKey(cf)).Select(p => p.Key).FirstOrDefault();
            if (doctor == null) throw new Fault(404, "Paziente non trovato: " + cf);
            request["Medico"] = doctor;
            request[(int)request["TipoRisposta"] == 1 ? "MessaggioID" : "RichiestaID"] = ++lastId;
            request["DataInserimento"] = DateTime.Now;
            request["Stato"] = "N";
            requests.Add(request);
            return request;
        }

        private JToken ActiveConsents(string tipo)
        {
            // The consents on offer are those doctors have registered, grouped under the type they start with.
            var details = consents.Values.SelectMany(c => c).OfType<JObject>().Where(d => ((string)d["Id"] ?? "").StartsWith(tipo))
                .GroupBy(d => (string)d["Id"]).Select(g => new JObject(g.First().Properties().Where(p => p.Name != "Valore" && p.Name != "DataRegistrazione")));
            return new JArray(new JObject { ["Id"] = tipo, ["Detail"] = new JArray(details) });
        }

        private static void Reply(Stream stream, int status, JToken json)
        {
            byte[] bytes = json == null ? new byte[0] : Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + ((HttpStatusCode)status) + "\r\nContent-Type: application/json\r\nContent-Length: "
                + bytes.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Stop();
        }

        /// <summary>mono MyHealthBookApi.exe http://127.0.0.1:8086/ — serves until Enter.</summary>
        public static void Main(string[] args)
        {
            using (var stub = new HealthBookApiStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8086/"))
            {
                Console.WriteLine("MyHealthBook API stand-in on " + stub.BaseUrl);
                Console.ReadLine();
            }
        }
    }
}
