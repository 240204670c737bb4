// Stand-in for the NORLEBEX regional SOAP services that 122 PelleRa's Servizi calls: prescription
// lots (NRE, RichiestaLotto), the health-record documents (FSE getEntries, getContenutoDocumento,
// insertPatientSummary), the prescription file send (SAR inviaFileSanita) and its outcome lists
// (ElencoSinteticoStatoInvii, ElencoAnaliticoEsitoRicette). Loopback HTTP on the address it is given;
// the operation is read from the request element and the reply is built from the request: the lot
// asked for, with its NRE numbers made from the region, the lot and a running number; the documents
// of a patient are the files of <folder>/<patient tax code>/, named <document type>_<id>.<extension>,
// dated by their last write time (a patient summary sent is kept there; contents go out gzipped);
// the sends are kept in memory with the NREs of the zipped file they carry.
// Run: NorlebexServer.exe [http://127.0.0.1:18941/] [folder]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace NorlebexServer
{
    public class NorlebexStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Lotto = "http://norlebex.it/RichiestaLotto";
        private static readonly XNamespace Fse = "http://localhost/SecureFSE/FSESecureWS";
        private static readonly XNamespace Entries = "http://localhost/SecureFSE/FSESecureWS/f0230vmc/entries";
        private static readonly XNamespace Sar = "http://www.sanita.norlebex.it/";
        private static readonly XNamespace Sintetico = "http://norlebex.it/ElencoSinteticoStatoInvii";
        private static readonly XNamespace Analitico = "http://norlebex.it/ElencoAnaliticoEsitoRicette";
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private class Send { public string Protocol; public DateTime Date; public List<string> Nre; }
        private readonly List<Send> sends = new List<Send>();

        public NorlebexStub(string prefix, string folder = "fse")
        {
            this.folder = folder;
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (new NorlebexStub(args.Length > 0 ? args[0] : "http://127.0.0.1:18941/", args.Length > 1 ? args[1] : "fse"))
            {
                Console.WriteLine("NORLEBEX stand-in listening; Enter to stop");
                Console.ReadLine();
            }
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                XElement reply;
                int status = 200;
                try
                {
                    XElement request = XDocument.Load(ctx.Request.InputStream).Descendants(Soap + "Body").Elements().First();
                    if (request.Name == Lotto + "RichiestaLotto")
                        reply = RichiestaLotto(request);
                    else if (request.Name == Fse + "getEntries")
                        reply = GetEntries(request.Element(Fse + "richiesta"));
                    else if (request.Name == Fse + "getContenutoDocumento")
                        reply = GetContenutoDocumento(request.Element(Fse + "richiesta"));
                    else if (request.Name == Fse + "insertPatientSummary")
                        reply = InsertPatientSummary(request.Element(Fse + "richiesta"));
                    else if (request.Name == Sar + "inviaFileSanita")
                        reply = InviaFileSanita(request.Descendants("inviaFileSanita").First());
                    else if (request.Name == Sintetico + "visualizzaElencoStatoInvii")
                        reply = ElencoSintetico(request.Element(Sintetico + "elencoSinteticoStatoInviiDTO"));
                    else if (request.Name == Analitico + "visualizzaElencoStatoRicette")
                        reply = ElencoAnalitico(request.Element(Analitico + "elencoAnaliticoEsitoRicetteDTO"));
                    else
                        throw new InvalidOperationException("Operazione non gestita: " + request.Name.LocalName);
                }
                catch (Exception ex)
                {
                    status = 500;
                    reply = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", reply)).ToString());
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private static XElement RichiestaLotto(XElement req)
        {
            string cf = (string)req.Element(Lotto + "CFMedico"), regione = (string)req.Element(Lotto + "CodRegione"), lotto = (string)req.Element(Lotto + "IdentificativoLotto");
            if (string.IsNullOrEmpty(cf) || cf.Length != 16)
                return new XElement(Lotto + "RicevutaLotto", new XElement(Lotto + "CodEsito", "1"), new XElement(Lotto + "Esito", "Codice fiscale del medico non valido"));
            if (string.IsNullOrEmpty(lotto))
                lotto = DateTime.Now.ToString("yyyyMMddHHmmss");
            return new XElement(Lotto + "RicevutaLotto",
                new XElement(Lotto + "CodEsito", "0"), new XElement(Lotto + "Esito", "Lotto assegnato a " + cf),
                new XElement(Lotto + "IdentificativoLotto", lotto),
                new XElement(Lotto + "ListaNRE", Enumerable.Range(1, 3).Select(i => new XElement(Lotto + "NRE", regione + lotto.PadLeft(8, '0').Substring(0, 8) + i.ToString("D5")))));
        }

        private XElement GetEntries(XElement req)
        {
            string dir = Path.Combine(folder, (string)req.Element(Fse + "idAssistito") ?? "");
            var result = new XElement(Fse + "getEntriesResult");
            if (string.IsNullOrEmpty((string)req.Element(Fse + "presaInCarico")?.Element(Fse + "motivazione")))
                result.Add(new XElement(Fse + "codiceRitorno", -1), new XElement(Fse + "errori", new XElement(Fse + "Messaggio",
                    new XElement(Fse + "codice", "E01"), new XElement(Fse + "descrizione", "Motivazione della presa in carico assente"))), new XElement(Fse + "avvisi"));
            else
                result.Add(new XElement(Fse + "codiceRitorno", 0), new XElement(Fse + "entries", (Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0]).Select(f =>
                    new XElement(Fse + "Entry", new XElement(Entries + "idDocumento", Path.GetFileNameWithoutExtension(f)), new XElement(Entries + "idRepository", "NORLEBEX"),
                        new XElement(Entries + "metadatiDocumento", new XElement(Entries + "MetadatiDocumento",
                            new XElement(Entries + "tipoDocumento", Path.GetFileName(f).Split('_')[0]),
                            new XElement(Entries + "formatoDocumento", Path.GetExtension(f) == ".pdf" ? "application/pdf" : "text/xml"),
                            new XElement(Entries + "dataDocumento", File.GetLastWriteTime(f).ToString("s"))))))));
            return new XElement(Fse + "getEntriesResponse", result);
        }

        private static XElement Refused(string operation, string code, string text) => new XElement(Fse + (operation + "Response"), new XElement(Fse + (operation + "Result"),
            new XElement(Fse + "codiceRitorno", -1), new XElement(Fse + "errori", new XElement(Fse + "Messaggio", new XElement(Fse + "codice", code), new XElement(Fse + "descrizione", text))), new XElement(Fse + "avvisi")));

        private XElement GetContenutoDocumento(XElement req)
        {
            string dir = Path.Combine(folder, (string)req.Element(Fse + "idAssistito") ?? ""), id = (string)req.Element(Fse + "documento")?.Element(Fse + "idDocumento");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == id) : null;
            if (file == null)
                return Refused("getContenutoDocumento", "E02", "Documento " + id + " non trovato");
            byte[] content = File.ReadAllBytes(file);
            var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress))
                gzip.Write(content, 0, content.Length);
            return new XElement(Fse + "getContenutoDocumentoResponse", new XElement(Fse + "getContenutoDocumentoResult",
                new XElement(Fse + "codiceRitorno", 0), new XElement(Fse + "documento", new XElement(Fse + "documento", Convert.ToBase64String(zipped.ToArray())))));
        }

        /// <summary>Keeps the patient summary (the CDA of the document's "PatientSummary" section) as PatientSummary_<id>.xml.</summary>
        private XElement InsertPatientSummary(XElement req)
        {
            string patient = (string)req.Element(Fse + "idAssistito");
            var section = System.Text.RegularExpressions.Regex.Match(Encoding.Default.GetString(Convert.FromBase64String((string)req.Element(Fse + "documento")?.Element(Fse + "documento") ?? "")), @"^PatientSummary\s+([A-Za-z0-9+/=\s]+?)\s+PDF_AllegatoSAC");
            if (string.IsNullOrEmpty(patient) || !section.Success)
                return Refused("insertPatientSummary", "E03", "Assistito o patient summary mancante");
            string id = "PatientSummary_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            Directory.CreateDirectory(Path.Combine(folder, patient));
            File.WriteAllBytes(Path.Combine(folder, patient, id + ".xml"), Convert.FromBase64String(section.Groups[1].Value));
            return new XElement(Fse + "insertPatientSummaryResponse", new XElement(Fse + "insertPatientSummaryResult", new XElement(Fse + "codiceRitorno", 0), new XElement(Fse + "idDocumento", id)));
        }

        /// <summary>Accepts a zip of prescription files; its NREs are the values of the elements named NRE.</summary>
        private XElement InviaFileSanita(XElement file)
        {
            var esito = new XElement("esitoInvioFileSanita");
            var reply = new XElement(Sar + "inviaFileSanitaResponse", new XElement("return", esito));
            byte[] bytes = Convert.FromBase64String(file.Value);
            List<string> nre;
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(bytes)))
                    nre = zip.Entries.SelectMany(e => XDocument.Load(e.Open()).Descendants().Where(x => x.Name.LocalName.Equals("NRE", StringComparison.OrdinalIgnoreCase)).Select(x => x.Value)).ToList();
            }
            catch (Exception ex)
            {
                esito.Add(new XElement("codiceEsito", "1"), new XElement("descrizioneEsito", "File non valido: " + ex.Message));
                return reply;
            }
            var send = new Send { Protocol = DateTime.Now.ToString("yyyyMMddHHmmssfff"), Date = DateTime.Now, Nre = nre };
            lock (sends) sends.Add(send);
            esito.Add(new XElement("codiceEsito", "0"), new XElement("descrizioneEsito", "File accolto"));
            reply.Element("return").Add(new XElement("ricevutaInvioFileSanita", new XElement("protocollo", send.Protocol), new XElement("dataAccoglienza", send.Date.ToString("yyyy-MM-dd HH:mm:ss")),
                new XElement("nomeFileAllegato", "MMG_116.xml"), new XElement("dimensioneFileAllegato", bytes.Length)));
            return reply;
        }

        /// <summary>The sends of the protocol asked, or of the days from dataIniRange to dataFineRange.</summary>
        private List<Send> Sends(XElement dto, XNamespace ns)
        {
            string protocol = (string)dto?.Element(ns + "protocolloSac");
            var it = System.Globalization.CultureInfo.GetCultureInfo("it-IT");
            DateTime from = DateTime.TryParse((string)dto?.Element(ns + "dataIniRange"), it, System.Globalization.DateTimeStyles.None, out DateTime f) ? f : DateTime.MinValue;
            DateTime to = DateTime.TryParse((string)dto?.Element(ns + "dataFineRange"), it, System.Globalization.DateTimeStyles.None, out DateTime t) ? t.AddDays(1) : DateTime.MaxValue;
            lock (sends) return sends.Where(s => string.IsNullOrEmpty(protocol) ? s.Date >= from && s.Date < to : s.Protocol == protocol).ToList();
        }

        private XElement ElencoSintetico(XElement dto)
        {
            return new XElement(Sintetico + "visualizzaElencoStatoInviiResponse", new XElement(Sintetico + "visualizzaElencoStatoInviiReturn",
                new XElement(Sintetico + "listaMessaggi", new XElement(Sintetico + "Messaggio", new XElement(Sintetico + "codiceMessaggio", "OK"))),
                new XElement(Sintetico + "arrayRecordStatoInvii", Sends(dto, Sintetico).Select(s => new XElement(Sintetico + "ElencoStatoInviiRecord",
                    new XElement(Sintetico + "dataInvio", s.Date.ToString("yyyy-MM-dd HH:mm:ss")), new XElement(Sintetico + "protocolloSac", s.Protocol), new XElement(Sintetico + "statoInvio", "ACCOLTO"))))));
        }

        private XElement ElencoAnalitico(XElement dto)
        {
            return new XElement(Analitico + "visualizzaElencoStatoRicetteResponse", new XElement(Analitico + "visualizzaElencoStatoRicetteReturn",
                new XElement(Analitico + "listaMessaggi", new XElement(Analitico + "Messaggio", new XElement(Analitico + "codiceMessaggio", "OK"))),
                new XElement(Analitico + "elencoEsitoRicetteRecords", Sends(dto, Analitico).SelectMany(s => s.Nre.Select(n => new XElement(Analitico + "ElencoEsitoRicetteRecord",
                    new XElement(Analitico + "dataAccoglienza", s.Date.ToString("yyyy-MM-dd HH:mm:ss")), new XElement(Analitico + "protocolloSac", s.Protocol),
                    new XElement(Analitico + "codRicetta", n), new XElement(Analitico + "errori")))))));
        }

        public void Dispose() => listener.Close();
    }
}
