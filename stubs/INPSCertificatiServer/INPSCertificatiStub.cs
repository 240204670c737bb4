// Stand-in for the national INPS/SOGEI "CertificatiMedici" SOAP service that IllnessCertificate.MedicalCertificate (188)
// calls: InviaMalattia, AnnullaMalattia, RettificaMalattia, RicercaMalattia, RistampaMalattia (document/literal,
// <xxxMalattiaRequest> in, <xxxMalattiaResponse> out). Loopback HTTP on the address it is given. It decrypts the
// RSA-encrypted worker fiscal code and PIN with its own key (INPSCertificatiServer.pfx; clients encrypt with
// INPSCertificati.cer), keeps in memory the certificates it is sent and answers from them; missing data gives
// <ricevutaNonOk> errors as the service does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace INPSCertificatiServer
{
    public class INPSCertificatiStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private class Certificato
        {
            public string Id, Cf, MedicoCf, Annullamento;
            public DateTime Ricezione;
            public XElement Lavoratore, Malattia, Residenza, Reperibilita;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Certificato> certificati = new List<Certificato>();
        private readonly RSA key;
        private readonly object sync = new object();
        private int progressivo;

        public INPSCertificatiStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            key = (RSA)new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "INPSCertificatiServer.pfx"), "", X509KeyStorageFlags.Exportable).PrivateKey;
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        /// <summary>Basic-auth user of the last request.</summary>
        public string LastUser { get; private set; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                string auth = ctx.Request.Headers["Authorization"];
                if (auth != null && auth.StartsWith("Basic "))
                    LastUser = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0];
                XElement answer;
                int status = 200;
                try
                {
                    XElement req = XDocument.Parse(body).Descendants(Soap + "Body").Elements().First();
                    lock (sync) answer = Handle(req);
                    // document/literal: every element of the answer is qualified with the service namespace
                    foreach (XElement e in answer.Descendants()) e.Name = answer.Name.Namespace + e.Name.LocalName;
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", answer)).ToString());
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private XElement Handle(XElement req)
        {
            XNamespace ns = req.Name.Namespace;
            string op = req.Name.LocalName.Replace("Request", "");
            var errori = new List<XElement>();
            XElement lav = Child(req, "lavoratore");
            string cf = Decrypt(Value(lav, "codiceFiscale"));
            XElement medico = Child(req, "medico");
            if (string.IsNullOrEmpty(cf))
                errori.Add(Errore(ns, "101", "Codice fiscale del lavoratore mancante"));
            if (medico == null || (string.IsNullOrEmpty(Value(medico, "pincode")) && string.IsNullOrEmpty(Value(medico, "codiceFiscale"))))
                errori.Add(Errore(ns, "102", "Medico non identificato"));
            var resp = new XElement(ns + (op + "Response"));
            if (errori.Count > 0)
            {
                foreach (var e in errori) resp.Add(new XElement(ns + "ricevutaNonOk", e.Elements()));
                return resp;
            }
            string medicoCf = Value(medico, "codiceFiscale") ?? Decrypt(Value(medico, "pincode"));
            switch (op)
            {
                case "invioMalattia":
                {
                    XElement m = Child(req, "malattia");
                    DateTime inizio = Date(Value(m, "dataInizio")), fine = Date(Value(m, "dataFine"));
                    if (fine < inizio)
                        return NonOk(resp, ns, "201", "Data fine prognosi precedente alla data di inizio");
                    var c = new Certificato
                    {
                        Id = (++progressivo).ToString("000000000"), Cf = cf, MedicoCf = medicoCf, Ricezione = DateTime.Now,
                        Lavoratore = new XElement(lav), Malattia = new XElement(m), Residenza = Child(req, "residenza"), Reperibilita = Child(req, "reperibilita")
                    };
                    Value(c.Lavoratore, "codiceFiscale", cf);
                    certificati.Add(c);
                    resp.Add(new XElement(ns + "ricevutaOkInvioMalattia", new XElement("idCertificato", c.Id), new XElement("dataRicezione", Stamp(c.Ricezione))));
                    return resp;
                }
                case "annullamentoMalattia":
                {
                    var c = Find(Value(req, "idCertificato"), cf);
                    if (c == null || c.Annullamento != null)
                        return NonOk(resp, ns, "301", "Certificato " + Value(req, "idCertificato") + " non trovato o già annullato");
                    c.Annullamento = "A" + c.Id;
                    resp.Add(new XElement(ns + "ricevutaOkAnnullamentoMalattia", new XElement("idAnnullamento", c.Annullamento), new XElement("dataRicezione", Stamp(DateTime.Now))));
                    return resp;
                }
                case "rettificaMalattia":
                {
                    var c = Find(Value(req, "idCertificato"), cf);
                    if (c == null || c.Annullamento != null)
                        return NonOk(resp, ns, "301", "Certificato " + Value(req, "idCertificato") + " non trovato o annullato");
                    // a correction shortens the prognosis: a new certificate replaces the old one
                    c.Annullamento = "R" + c.Id;
                    var n = new Certificato
                    {
                        Id = (++progressivo).ToString("000000000"), Cf = c.Cf, MedicoCf = c.MedicoCf, Ricezione = DateTime.Now,
                        Lavoratore = c.Lavoratore, Malattia = new XElement(c.Malattia), Residenza = c.Residenza, Reperibilita = c.Reperibilita
                    };
                    Value(n.Malattia, "dataFine", Value(req, "dataFine"));
                    certificati.Add(n);
                    resp.Add(Dati(ns + "ricevutaOkRettificaMalattia", n));
                    return resp;
                }
                case "ricercaMalattia":
                {
                    DateTime da = Date(Value(req, "dataInizioRicerca")), a = Date(Value(req, "dataFineRicerca"));
                    var lista = new XElement(ns + "ricevutaOkRicercaMalattia");
                    foreach (var c in certificati.Where(x => x.Cf == cf && x.Ricezione.Date >= da && x.Ricezione.Date <= a))
                        lista.Add(new XElement("datiCertificato", new XElement("idCertificato", c.Id), new XElement("dataRicezione", Stamp(c.Ricezione)),
                            new XElement("annullato", c.Annullamento != null ? "true" : "false"), new XElement(c.Malattia) { Name = "malattia" }));
                    resp.Add(lista);
                    return resp;
                }
                case "ristampaMalattia":
                {
                    var c = Find(Value(req, "idCertificato"), cf);
                    if (c == null)
                        return NonOk(resp, ns, "301", "Certificato " + Value(req, "idCertificato") + " non trovato");
                    resp.Add(Dati(ns + "ricevutaOkRistampaMalattia", c));
                    return resp;
                }
                default:
                    throw new InvalidOperationException("Operazione sconosciuta: " + req.Name.LocalName);
            }
        }

        private Certificato Find(string id, string cf)
        {
            return certificati.FirstOrDefault(x => x.Id == id && x.Cf == cf);
        }

        private static XElement Dati(XName name, Certificato c)
        {
            var e = new XElement(name, new XElement("idCertificato", c.Id), new XElement("dataRicezione", Stamp(c.Ricezione)),
                new XElement(c.Lavoratore) { Name = "lavoratore" }, new XElement(c.Malattia) { Name = "malattia" });
            if (c.Residenza != null) e.Add(new XElement(c.Residenza) { Name = "residenza" });
            if (c.Reperibilita != null) e.Add(new XElement(c.Reperibilita) { Name = "reperibilita" });
            foreach (var d in e.Descendants()) d.Name = d.Name.LocalName;
            return e;
        }

        private static XElement NonOk(XElement resp, XNamespace ns, string tipo, string descrizione)
        {
            resp.Add(new XElement(ns + "ricevutaNonOk", Errore(ns, tipo, descrizione).Elements()));
            return resp;
        }

        private static XElement Errore(XNamespace ns, string tipo, string descrizione)
        {
            return new XElement("errore", new XElement("tipoErrore", tipo), new XElement("descrizione", descrizione));
        }

        private string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            try { return Encoding.UTF8.GetString(key.Decrypt(Convert.FromBase64String(value), RSAEncryptionPadding.Pkcs1)); }
            catch (FormatException) { return value; }         // sent in clear (regional variant)
            catch (CryptographicException) { return value; }
        }

        private static string Stamp(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss");

        private static DateTime Date(string value) =>
            DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : DateTime.MinValue;

        private static XElement Child(XElement parent, string name) => parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);

        private static string Value(XElement parent, string name) => Child(parent, name)?.Value;

        private static void Value(XElement parent, string name, string value)
        {
            XElement e = Child(parent, name);
            if (e != null) e.Value = value ?? string.Empty;
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var stub = new INPSCertificatiStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8093/"))
            {
                Console.WriteLine("INPS CertificatiMedici stand-in on " + stub.BaseUrl);
                Console.ReadLine();
            }
        }
    }
}
