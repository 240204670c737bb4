// Stand-in for the NORLEBEX regional SOAP services that 122 PelleRa's Servizi calls: prescription
// lots (NRE, RichiestaLotto) and the health-record document list (FSE getEntries). Loopback HTTP on
// the address it is given; the operation is read from the request element and the reply is built
// from the request: the lot asked for, with its NRE numbers made from the region, the lot and a
// running number; the documents of a patient are the files of <folder>/<patient tax code>/, named
// <document type>_<id>.<extension>, dated by their last write time.
// Run: NorlebexServer.exe [http://127.0.0.1:18941/] [folder]
using System;
using System.IO;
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
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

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

        public void Dispose() => listener.Close();
    }
}
