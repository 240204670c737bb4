// Stand-in for the NORLEBEX regional SOAP service of prescription lots (NRE) that 122 PelleRa's
// Servizi.AcquisizioneLotti calls (RichiestaLotto). Loopback HTTP on the address it is given; the
// operation is read from the request element and the receipt is built from the request: the lot
// asked for, with its NRE numbers made from the region, the lot and a running number.
// Run: NorlebexServer.exe [http://127.0.0.1:18941/]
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
        private readonly HttpListener listener = new HttpListener();

        public NorlebexStub(string prefix)
        {
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (new NorlebexStub(args.Length > 0 ? args[0] : "http://127.0.0.1:18941/"))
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
                    if (request.Name != Lotto + "RichiestaLotto")
                        throw new InvalidOperationException("Operazione non gestita: " + request.Name.LocalName);
                    reply = RichiestaLotto(request);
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

        public void Dispose() => listener.Close();
    }
}
