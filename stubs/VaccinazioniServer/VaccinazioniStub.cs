// Stand-in for the regional vaccination registries: the REST API of the Calsavio registry that
// 167 Calsavio.BELVATO calls (api/vaccinazioneNuova, vaccinazioneModifica, vaccinazioneElimina,
// stampaCertificato, convocazionePaziente, datiVaccinali) and the immunization services of the
// regional FSE server that 061 FSEINIDaoImpl posts to for 097 Jalvebex.FSE (immunizationDispatch,
// immunizationUpdate, immunizationDelete). Loopback HTTP on the address it is given; the operation
// is the last segment of the path. It keeps in memory the vaccinations it is sent (under the
// Calsavio field names) and answers from them: the certificate and the history list the patient's
// vaccinations, the call-ups propose the next dose of each association four weeks after the last.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VaccinazioniServer
{
    public class VaccinazioniStub : IDisposable
    {
        public class Vaccinazione
        {
            public string Id, CodiceFiscale;
            public DateTime Data;
            public JObject Dati;
        }

        /// <summary>The FSE server's field and the Calsavio field it is kept under.</summary>
        private static readonly string[][] Campi =
        {
            new[] { "AsscociationCode", "CodiceAssociazione" }, new[] { "LotCode", "CodiceLotto" }, new[] { "AicCode", "CodiceAic" },
            new[] { "StructureCode", "CodiceUnitaErogatrice" }, new[] { "CommercialNameCode", "CodiceNomeCommerciale" },
            new[] { "RouteCode", "CodiceViaSomministrazione" }, new[] { "SiteCode", "CodiceSitoInoculazione" },
        };

        private readonly HttpListener listener = new HttpListener();
        private int lastId;

        public List<Vaccinazione> Vaccinazioni { get; } = new List<Vaccinazione>();

        /// <param name="prefix">e.g. http://127.0.0.1:8151/</param>
        public VaccinazioniStub(string prefix)
        {
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                string op = ctx.Request.Url.Segments.Last();
                int status = 200;
                JObject answer;
                try
                {
                    JObject body = ctx.Request.HttpMethod == "POST" ? JObject.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd()) : null;
                    lock (Vaccinazioni)
                        answer = op.StartsWith("immunization") ? Immunization(op, body, ref status) : Calsavio(op, body, ctx.Request.QueryString);
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = new JObject { ["Message"] = ex.Message };
                }
                Console.WriteLine(op + ": " + status + " " + answer.ToString(Formatting.None));
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private Vaccinazione Registra(string cf, DateTime data, JObject dati)
        {
            var v = new Vaccinazione { Id = "VAC" + (++lastId).ToString("D6"), CodiceFiscale = cf, Data = data, Dati = dati };
            Vaccinazioni.Add(v);
            return v;
        }

        /// <summary>A field of a request or of a kept vaccination, whatever the case of its name (the clients send camelCase or PascalCase).</summary>
        private static string S(JObject o, string name) => (string)o?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        private static JObject Esito(bool success, string message) => new JObject { ["Success"] = success, ["Message"] = message };

        private JObject Calsavio(string op, JObject body, NameValueCollection query)
        {
            string cf = S(body, "CodiceFiscalePaziente") ?? query["codiceFiscalePaziente"];
            List<Vaccinazione> delPaziente = Vaccinazioni.Where(v => v.CodiceFiscale == cf).OrderBy(v => v.Data).ToList();
            Vaccinazione trovata = delPaziente.FirstOrDefault(v => v.Id == S(body, "IdAssociazione"));
            // The dose of a vaccination: its place among the patient's vaccinations of that association.
            int Dose(Vaccinazione v) => delPaziente.Where(d => d.Data <= v.Data && S(d.Dati, "CodiceAssociazione") == S(v.Dati, "CodiceAssociazione")).Count();
            switch (op)
            {
                case "vaccinazioneNuova":
                    if (!DateTime.TryParseExact(S(body, "DataEffettuazione"), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime data)
                        || string.IsNullOrEmpty(cf) || string.IsNullOrEmpty(S(body, "CodiceAssociazione")) || string.IsNullOrEmpty(S(body, "CodiceLotto")))
                        return Esito(false, "Paziente, data, associazione vaccinale e lotto sono obbligatori");
                    JObject nuova = Esito(true, "Vaccinazione registrata");
                    nuova["IdAssociazione"] = Registra(cf, data, body).Id;
                    return nuova;
                case "vaccinazioneModifica":
                case "vaccinazioneElimina":
                    if (trovata == null)
                        return Esito(false, "Vaccinazione " + S(body, "IdAssociazione") + " non trovata per il paziente");
                    if (op == "vaccinazioneElimina")
                        Vaccinazioni.Remove(trovata);
                    else
                        trovata.Dati.Merge(body);
                    return Esito(true, op == "vaccinazioneElimina" ? "Vaccinazione eliminata" : "Vaccinazione modificata");
                case "stampaCertificato":
                    if (delPaziente.Count == 0)
                        return Esito(false, "Nessuna vaccinazione registrata per " + cf);
                    JObject certificato = Esito(true, null);
                    certificato["Certificato"] = Convert.ToBase64String(Encoding.UTF8.GetBytes("%PDF-1.4\n% Certificato vaccinale di " + cf + "\n" +
                        string.Concat(delPaziente.Select(v => "% " + v.Data.ToString("dd/MM/yyyy") + " " + S(v.Dati, "CodiceAssociazione") + " dose " + Dose(v) + " lotto " + S(v.Dati, "CodiceLotto") + "\n")) + "%%EOF\n"));
                    return certificato;
                case "convocazionePaziente":
                    JObject convocazioni = Esito(true, null);
                    convocazioni["Convocazioni"] = new JArray(delPaziente.GroupBy(v => S(v.Dati, "CodiceAssociazione")).Select(g => new JObject
                    {
                        ["DataAppuntamento"] = g.Max(v => v.Data).AddDays(28).ToString("dd/MM/yyyy"),
                        ["IdAppuntamento"] = g.Last().Id + "-" + (g.Count() + 1),
                        ["DescrizioneConsultorio"] = S(g.Last().Dati, "CodiceUnitaErogatrice"),
                        ["DescrizioneAmbulatorio"] = "Ambulatorio vaccinale",
                        ["Vaccini"] = new JArray(new JObject { ["CodiceVaccinazione"] = g.Key, ["DescrizioneVaccinazione"] = g.Key, ["NumeroDoseVaccinazione"] = (g.Count() + 1).ToString() }),
                    }));
                    return convocazioni;
                case "datiVaccinali":
                    JObject storico = Esito(true, null);
                    storico["DatiVaccinali"] = new JArray(delPaziente.Select(v => new JObject
                    {
                        ["IdAssociazione"] = v.Id, ["CodiceAssociazione"] = S(v.Dati, "CodiceAssociazione"), ["NumeroDoseAssociazione"] = Dose(v).ToString(),
                        ["DataEffettuazione"] = v.Data.ToString("dd/MM/yyyy"), ["CodiceLotto"] = S(v.Dati, "CodiceLotto"), ["CodiceAic"] = S(v.Dati, "CodiceAic"),
                        ["MnemonicoUnitaErogatrice"] = S(v.Dati, "CodiceUnitaErogatrice"),
                        ["Vaccinazioni"] = new JArray(new JObject { ["CodiceVaccinazione"] = S(v.Dati, "CodiceAssociazione"), ["NumeroDoseVaccinazione"] = Dose(v) }),
                    }));
                    return storico;
                default:
                    return Esito(false, "Servizio non gestito: " + op);
            }
        }

        /// <summary>A refusal is an error status with the reason in Message, as the FSE server's client reads it.</summary>
        private JObject Immunization(string op, JObject body, ref int status)
        {
            string cf = (string)body.SelectToken("Patient.FiscalCode");
            Vaccinazione trovata = Vaccinazioni.FirstOrDefault(v => v.Id == (string)body["AssociationId"] && v.CodiceFiscale == cf);
            if (op == "immunizationDispatch")
            {
                if (string.IsNullOrEmpty(cf) || string.IsNullOrEmpty((string)body["AsscociationCode"]) || string.IsNullOrEmpty((string)body["LotCode"]))
                {
                    status = 400;
                    return new JObject { ["Message"] = "Paziente, associazione vaccinale e lotto sono obbligatori" };
                }
                trovata = Registra(cf, (DateTime)body["DispenseDate"], new JObject());
            }
            else if (trovata == null)
            {
                status = 404;
                return new JObject { ["Message"] = "Vaccinazione " + (string)body["AssociationId"] + " non trovata per il paziente" };
            }
            if (op == "immunizationDelete")
                Vaccinazioni.Remove(trovata);
            else
                foreach (string[] campo in Campi.Where(c => body[c[0]] != null))
                    trovata.Dati[campo[1]] = body[campo[0]];
            return new JObject { ["Code"] = "0000", ["AssociationId"] = trovata.Id };
        }

        public void Dispose() => listener.Close();

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8151/";
            using (new VaccinazioniStub(prefix))
            {
                Console.WriteLine("Vaccination registries stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
