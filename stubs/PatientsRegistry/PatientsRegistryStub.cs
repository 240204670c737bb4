// Stand-in for the regional patient registry (020) that PatientServer's BRINORIACore calls over
// REST (sa4rest/mba/getAssistitiElenco, getAssistito, getMovimentiElenco; XML answers). Loopback
// HTTP on the address it is given; the registry it answers from is the patients of the PostgreSQL
// database it is pointed at (pazienti, nos_002, users; central id = the 020MPI identificativo_privato
// in cart_virtual, else the patient's code; exemptions from cart_paz_ese). It also stands in for the
// SISS citizen identification (030) that NornezaCore calls through SOAPManager: a SOAP POST with
// SOAPAction ICCE.identificaCittadinoEsteso, answered for the fiscal code of its profiloCittadino.
// And the lists of a doctor's patients of PatientsFactory's handlers, from the same patients: the
// national SAC's (MELSARIX: ElencoAssistiti and ListaEsentiReddito, SOAP POSTs) and Veneto's FHIR
// search of the doctor's Patients (GET <base>/Patient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using Npgsql;

namespace PatientsRegistry
{
    public class PatientsRegistryStub : IDisposable
    {
        private const string Patients =
            "SELECT p.codice, COALESCE((SELECT v.valore FROM cart_virtual v WHERE v.codice = p.codice AND v.item_id = 'identificativo' " +
            "AND v.virtual_id = 'identificativo_privato' AND v.virtual_sub_id ILIKE '020MPI' AND v.valore > ' ' ORDER BY v.data_upd DESC LIMIT 1), p.codice) AS mpi, " +
            "p.cognome, p.nome, p.codice_fiscale, p.sesso, p.nascita, p.comune_di_nascita, p.codice_comune_nasc, p.provincia_nascita, p.decesso, " +
            "n.pa_dscelta, n.pa_drevoca, n.pa_ind, n.pa_cap, n.pa_cit, n.pa_cit_codice, n.pa_pro, n.resid_indi, n.resid_cap, n.comu_resid, n.resid_codice, n.resid_pro, " +
            "n.tel_cell, n.pa_tel, n.pa_usl, u.ut_cf, u.codice_regionale FROM pazienti p JOIN nos_002 n ON n.codice = p.codice LEFT JOIN users u ON u.userid = n.pa_medi ";

        private readonly HttpListener listener = new HttpListener();
        private readonly string connectionString;

        /// <param name="prefix">e.g. http://127.0.0.1:8087/ (the services are under sa4rest/mba/).</param>
        public PatientsRegistryStub(string prefix, string connectionString)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            this.connectionString = connectionString;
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
                catch (Exception ex) { Reply(ctx, 500, new XElement("Error", ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            if (ctx.Request.HttpMethod == "POST" && ctx.Request.Headers["SOAPAction"] == "ICCE.identificaCittadinoEsteso")
            {
                IdentificaCittadino(ctx);
                return;
            }
            if (ctx.Request.HttpMethod == "POST")
            {
                Sac(ctx);
                return;
            }
            if (ctx.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/Patient"))
            {
                MyPatients(ctx);
                return;
            }
            switch (ctx.Request.Url.AbsolutePath.TrimEnd('/'))
            {
                case "/sa4rest/mba/getAssistitiElenco":
                    // The central ids of the doctor's patients in care today.
                    var ids = Query("WHERE u.ut_cf = @v AND (n.pa_drevoca IS NULL OR n.pa_drevoca > now()) AND (p.decesso IS NULL OR p.decesso > now()) ORDER BY p.codice",
                        q["MedicoBaseCodiceFiscale"]);
                    Reply(ctx, 200, new XElement("AssistitiElencoResponse", new XElement("Code", "0000"),
                        ids.Select((r, i) => new XElement("AssistitoCentraleId", new XAttribute("Rank", i + 1), new XAttribute("AssistitoId", r["codice"]), r["mpi"]))));
                    break;
                case "/sa4rest/mba/getAssistito":
                    // One patient by fiscal code or central id; an unknown one answers without a central id.
                    var rows = q["CodiceFiscale"] != null ? Query("WHERE p.codice_fiscale = @v", q["CodiceFiscale"])
                        : Query("WHERE p.codice = @v OR p.codice IN (SELECT v.codice FROM cart_virtual v WHERE v.virtual_sub_id ILIKE '020MPI' AND v.valore = @v)", q["AssistitoCentraleId"]);
                    Reply(ctx, 200, rows.Count == 0 ? new XElement("AssistitoResponse", new XElement("Code", "0000")) : Assistito(rows[0]));
                    break;
                case "/sa4rest/mba/getMovimentiElenco":
                    // The doctor's choices (Tipo=IN) or revocations (OUT) dated between DataInizio and DataFine (dd/MM/yyyy).
                    bool revocations = "OUT".Equals(q["Tipo"], StringComparison.OrdinalIgnoreCase);
                    string column = revocations ? "n.pa_drevoca" : "n.pa_dscelta";
                    var from = DateTime.ParseExact(q["DataInizio"], "dd/MM/yyyy", null);
                    var to = DateTime.ParseExact(q["DataFine"], "dd/MM/yyyy", null);
                    var moves = Query("WHERE u.ut_cf = @v AND " + column + " >= @from AND " + column + " <= @to ORDER BY p.codice", q["CodiceFiscale"], from, to);
                    Reply(ctx, 200, new XElement("MovimentiElencoResponse", new XElement("Code", "0000"), moves.Select(r => new XElement("Movimento",
                        Date("Data", r[revocations ? "pa_drevoca" : "pa_dscelta"]), new XElement("AssistitoId", r["codice"]), new XElement("AssistitoCentraleId", r["mpi"]),
                        new XElement("Cognome", r["cognome"]), new XElement("Nome", r["nome"]), Date("NascitaData", r["nascita"]), new XElement("CodiceFiscale", r["codice_fiscale"]),
                        new XElement("Tipo", revocations ? "OUT" : "IN"),
                        new XElement("Motivo", revocations && r["decesso"] is DateTime ? "decesso" : revocations ? "revoca" : "scelta"),
                        Date("DataScelta", r["pa_dscelta"]), Date("DataRevoca", revocations ? r["pa_drevoca"] : null)))));
                    break;
                default:
                    Reply(ctx, 404, new XElement("Error", ctx.Request.Url.AbsolutePath));
                    break;
            }
        }

        private void IdentificaCittadino(HttpListenerContext ctx)
        {
            var request = XDocument.Load(ctx.Request.InputStream);
            string cf = request.Descendants("profiloCittadino").Elements("codiceFiscale").Select(e => e.Value).FirstOrDefault();
            var rows = Query("WHERE p.codice_fiscale = @v", cf);
            string Day(object d) => d is DateTime t ? t.ToString("yyyyMMdd") : null;
            object[] data;
            if (rows.Count == 0)
                data = new object[] { new XElement("datiRisposta"), new XElement("warning", new XElement("codiceWarning", "W001"), new XElement("descWarning", "Cittadino non trovato: " + cf)) };
            else
            {
                var r = rows[0];
                data = new object[] { new XElement("datiRisposta",
                    new XElement("datiCittadino", new XElement("codiceFiscaleCittadino", r["codice_fiscale"]), new XElement("cognomeCittadino", r["cognome"]),
                        new XElement("nomeCittadino", r["nome"]), new XElement("sessoCittadino", r["sesso"]), new XElement("dataNascitaCittadino", Day(r["nascita"])),
                        new XElement("idComuneNascitaCittadino", r["codice_comune_nasc"]), new XElement("comuneNascitaCittadino", r["comune_di_nascita"]),
                        new XElement("provinciaNascitaCittadino", r["provincia_nascita"]), new XElement("dataDecesso", Day(r["decesso"])),
                        new XElement("indirizzoDomicilioCittadino", r["pa_ind"]), new XElement("comuneDomicilioCittadino", r["pa_cit"]),
                        new XElement("provinciaDomicilioCittadino", r["pa_pro"]), new XElement("capDomicilioCittadino", r["pa_cap"]),
                        new XElement("dataDecorrenzaIscrizione", Day(r["pa_dscelta"]))),
                    new XElement("datiMedico", new XElement("codiceFiscaleMedico", r["ut_cf"])),
                    new XElement("esenzioniGodute", Assistito(r).Descendants("Esenzione").Select(e => new XElement("esenzione",
                        new XElement("codiceEsenzione", (string)e.Element("MotivoIstat")), new XElement("descrizioneEsenzione", (string)e.Element("MotivoDescrizione")))))) };
            }
            XNamespace env = "http://schemas.xmlsoap.org/soap/envelope/";
            Reply(ctx, 200, new XElement(env + "Envelope", new XElement(env + "Body", new XElement("esitoIdentifica", new XElement("rispostaSingola", data)))));
        }

        // The national SAC's lists (MELSARIX): the doctor's patients in care (ElencoAssistiti, the doctor by
        // codFiscMed) and their exemptions for income, codes E.. (ListaEsentiReddito, the doctor by the
        // Basic user name). The DTOs' elements carry no namespace; dates dd/MM/yyyy.
        private void Sac(HttpListenerContext ctx)
        {
            XNamespace env = "http://schemas.xmlsoap.org/soap/envelope/";
            var body = XDocument.Load(ctx.Request.InputStream).Root.Element(env + "Body").Elements().First();
            string Day(object d) => d is DateTime t ? t.ToString("dd/MM/yyyy") : null;
            XElement answer;
            if (body.Name.LocalName == "visualizzaElencoAssistiti")
            {
                string cf = (string)body.Element("elencoAssistitiDTO").Element("codFiscMed");
                var rows = Query(InCare, cf);
                XNamespace ns = "http://elencoassistiti.ejb.auxservices.mir.sanita.finanze.it";
                answer = new XElement(ns + "visualizzaElencoAssistitiResponse", new XElement("visualizzaElencoAssistitiReturn",
                    new XElement("isOperazioneValida", Doctor(cf) ? "true" : "false"),
                    new XElement("listaMessaggi", Doctor(cf) ? null : new XElement("messaggio", new XElement("descrizioneMessaggio", "Medico non censito: " + cf))),
                    new XElement("elencoAssistiti", rows.Select(r => new XElement("assistito",
                        new XElement("codiceFiscale", r["codice_fiscale"]), new XElement("cognome", r["cognome"]), new XElement("nome", r["nome"]),
                        new XElement("codiceAssistito", r["codice"]), new XElement("sesso", r["sesso"]), new XElement("dataNascita", Day(r["nascita"])),
                        new XElement("comuneNascita", r["comune_di_nascita"]), new XElement("provinciaNascita", r["provincia_nascita"]),
                        new XElement("indirizzoResidenza", r["resid_indi"]), new XElement("comuneResidenza", r["comu_resid"]), new XElement("codiceComuneResidenza", r["resid_codice"]),
                        new XElement("capResidenza", r["resid_cap"]), new XElement("provinciaResidenza", r["resid_pro"]),
                        new XElement("dataAssociazioneMedico", Day(r["pa_dscelta"])))))));
            }
            else if (body.Name.LocalName == "listaEsentiPerReddito")
            {
                string auth = ctx.Request.Headers["Authorization"] ?? "";
                string cf = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : null;
                var esenti = new List<XElement>();
                foreach (var r in Query(InCare, cf))
                    esenti.AddRange(Exemptions(r["codice"]).Where(e => (e[0] as string ?? "").StartsWith("E")).Select(e => new XElement("assistitoEsente",
                        new XElement("codiceAsl", r["pa_usl"]), new XElement("codiceEsenzione", e[0]), new XElement("codiceFiscaleAss", r["codice_fiscale"]),
                        new XElement("cognome", r["cognome"]), new XElement("nome", r["nome"]),
                        new XElement("dataDa", Day(e[2])), new XElement("dataA", Day(e[3])))));
                answer = new XElement(XNamespace.Get("http://ejbs") + "listaEsentiPerRedditoResponse", new XElement("listaEsentiPerRedditoReturn",
                    new XElement("codiceErrore", Doctor(cf) ? "7099" : "7001"), new XElement("descrizioneErrore", Doctor(cf) ? "Operazione eseguita" : "Utente non abilitato: " + cf),
                    new XElement("codiceFiscaleMedico", cf), new XElement("assistitiEsenti", esenti)));
            }
            else
            {
                Reply(ctx, 404, new XElement("Error", body.Name.LocalName));
                return;
            }
            Reply(ctx, 200, new XElement(env + "Envelope", new XElement(env + "Body", answer)));
        }

        // The VENETO FHIR list of the doctor's patients in care (Patient?general-practitioner.identifier=<system>|<fiscal code>,
        // with a Bearer token): a searchset Bundle, JSON; the regional id is the patient's code.
        private void MyPatients(HttpListenerContext ctx)
        {
            string criterion = ctx.Request.QueryString["general-practitioner.identifier"] ?? "";
            string cf = criterion.Substring(criterion.IndexOf('|') + 1);
            var bundle = new Bundle { Type = Bundle.BundleType.Searchset };
            if (!(ctx.Request.Headers["Authorization"] ?? "").StartsWith("Bearer "))
                ReplyJson(ctx, 401, new OperationOutcome { Issue = { new OperationOutcome.IssueComponent { Severity = OperationOutcome.IssueSeverity.Error, Code = OperationOutcome.IssueType.Login, Diagnostics = "token mancante" } } });
            else
            {
                foreach (var r in Query(InCare, cf))
                {
                    var patient = new Patient
                    {
                        Id = (string)r["codice"],
                        Identifier = { new Identifier("urn:oid:2.16.840.1.113883.2.9.4.3.2", (string)r["codice_fiscale"]), new Identifier("urn:oid:2.16.840.1.113883.2.9.2.50.4.1.2", (string)r["codice"]) },
                        Name = { new HumanName { Family = (string)r["cognome"], Given = new[] { (string)r["nome"] } } },
                        Gender = "M".Equals(r["sesso"]) ? AdministrativeGender.Male : "F".Equals(r["sesso"]) ? AdministrativeGender.Female : (AdministrativeGender?)null,
                        BirthDate = (r["nascita"] as DateTime?)?.ToString("yyyy-MM-dd"),
                        Address = { new Address { Use = Address.AddressUse.Home, Line = new[] { (string)r["resid_indi"] }, City = (string)r["comu_resid"], PostalCode = (string)r["resid_cap"], District = (string)r["resid_pro"] } },
                        GeneralPractitioner = { new ResourceReference { Identifier = new Identifier("urn:oid:2.16.840.1.113883.2.9.4.3.2", cf) } }
                    };
                    if (r["tel_cell"] != null)
                        patient.Telecom.Add(new ContactPoint(ContactPoint.ContactPointSystem.Phone, null, (string)r["tel_cell"]));
                    bundle.Entry.Add(new Bundle.EntryComponent { FullUrl = "Patient/" + patient.Id, Resource = patient });
                }
                bundle.Total = bundle.Entry.Count;
                ReplyJson(ctx, 200, bundle);
            }
        }

        private const string InCare = "WHERE u.ut_cf = @v AND (n.pa_drevoca IS NULL OR n.pa_drevoca > now()) AND (p.decesso IS NULL OR p.decesso > now()) ORDER BY p.codice";

        private bool Doctor(string cf)
        {
            using (var cnn = new NpgsqlConnection(connectionString))
            {
                cnn.Open();
                using (var cmd = new NpgsqlCommand("SELECT count(*) FROM users WHERE ut_cf = @v", cnn))
                {
                    cmd.Parameters.AddWithValue("v", (object)cf ?? DBNull.Value);
                    return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
        }

        private static void ReplyJson(HttpListenerContext ctx, int status, Resource resource)
        {
            Reply(ctx, status, new FhirJsonSerializer().SerializeToString(resource), "application/fhir+json; charset=utf-8");
        }

        private XElement Assistito(Dictionary<string, object> r)
        {
            var exemptions = Exemptions(r["codice"]).Select(e => new XElement("Esenzione", new XElement("MotivoIstat", e[0] as string), new XElement("MotivoDescrizione", e[1] as string),
                Date("RilascioData", e[2]), Date("ScadenzaData", e[3]))).ToList();
            return new XElement("AssistitoResponse", new XElement("Code", "0000"),
                new XElement("AssistitoCentraleId", r["mpi"]), new XElement("Cognome", r["cognome"]), new XElement("Nome", r["nome"]),
                new XElement("Sesso", "M".Equals(r["sesso"]) ? "male" : "F".Equals(r["sesso"]) ? "female" : r["sesso"]),
                Date("NascitaData", r["nascita"]), new XElement("NascitaIstat", r["codice_comune_nasc"]), new XElement("NascitaDescrizione", r["comune_di_nascita"]),
                new XElement("NascitaProvinciaSigla", r["provincia_nascita"]), new XElement("CodiceFiscale", r["codice_fiscale"]),
                new XElement("ResidenzaIstat", r["resid_codice"]), new XElement("ResidenzaDescrizione", r["comu_resid"]), new XElement("ResidenzaProvinciaSigla", r["resid_pro"]),
                new XElement("ResidenzaIndirizzo", r["resid_indi"]), new XElement("ResidenzaCap", r["resid_cap"]),
                new XElement("DomicilioIstat", r["pa_cit_codice"]), new XElement("DomicilioDescrizione", r["pa_cit"]), new XElement("DomicilioProvinciaSigla", r["pa_pro"]),
                new XElement("DomicilioIndirizzo", r["pa_ind"]), new XElement("DomicilioCap", r["pa_cap"]),
                new XElement("RecapitoTelefonico", r["tel_cell"]), new XElement("RecapitoTelefonicoSecondario", r["pa_tel"]),
                new XElement("MedicoBaseCodiceFiscale", r["ut_cf"]), new XElement("MedicoBaseCodiceRegionale", r["codice_regionale"]),
                Date("MedicoBaseData", r["pa_dscelta"]),
                exemptions.Count > 0 ? new XElement("Esenzioni", exemptions) : null);
        }

        /// <summary>The patient's exemptions: code, description, start and end.</summary>
        private List<object[]> Exemptions(object codice)
        {
            var rows = new List<object[]>();
            using (var cnn = new NpgsqlConnection(connectionString))
            {
                cnn.Open();
                using (var cmd = new NpgsqlCommand("SELECT cod_ese, motese, dese, dscdese FROM cart_paz_ese WHERE codice = @c ORDER BY rowid", cnn))
                {
                    cmd.Parameters.AddWithValue("c", codice);
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            rows.Add(new[] { reader[0], reader[1], reader[2], reader[3] }.Select(v => v is DBNull ? null : v).ToArray());
                }
            }
            return rows;
        }

        private static XElement Date(string name, object value)
        {
            return value is DateTime d ? new XElement(name, d.ToString("dd/MM/yyyy")) : null;
        }

        private List<Dictionary<string, object>> Query(string where, string value, DateTime? from = null, DateTime? to = null)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var cnn = new NpgsqlConnection(connectionString))
            {
                cnn.Open();
                using (var cmd = new NpgsqlCommand(Patients + where, cnn))
                {
                    cmd.Parameters.AddWithValue("v", (object)value ?? DBNull.Value);
                    if (from != null) cmd.Parameters.AddWithValue("from", from.Value);
                    if (to != null) cmd.Parameters.AddWithValue("to", to.Value);
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            rows.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => reader.IsDBNull(i) ? null : reader.GetValue(i)));
                }
            }
            return rows;
        }

        private static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            Reply(ctx, status, new XDocument(body).ToString(), "application/xml; charset=utf-8");
        }

        private static void Reply(HttpListenerContext ctx, int status, string body, string contentType)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.KeepAlive = false;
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
            using (var stub = new PatientsRegistryStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8087/",
                args.Length > 1 ? args[1] : "Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            {
                Console.WriteLine("Patient registry stand-in on " + stub.BaseUrl + "sa4rest/mba/");
                Console.ReadLine();
            }
        }
    }
}
