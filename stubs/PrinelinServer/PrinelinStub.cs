// Stand-in for the regional chronic-patients service (SOAP 1.1, contract IMMG) that
// IntegrazioneFENRATRA (039) calls. Loopback HTTP on the address it is given. It holds the
// register it is started with, one line per chronic patient:
//   doctor username;tax code;health booklet;surname;name;disease code;disease description
// ElencoPazientiCronici answers with the patients registered under the Header's Username (a
// request without a Password gets a SOAP fault); the other operations get a fault.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PrinelinServer
{
    public class PrinelinStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly XNamespace Dc = "http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMMG";
        private readonly HttpListener listener = new HttpListener();
        private readonly string[][] register;

        /// <param name="prefix">e.g. http://127.0.0.1:8740/MMG/</param>
        /// <param name="registerLines">the register, as above</param>
        public PrinelinStub(string prefix, string[] registerLines)
        {
            register = registerLines.Where(l => l.Trim().Length > 0).Select(l => l.Split(';')).ToArray();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                string reply;
                try { reply = Handle(ctx).ToString(SaveOptions.DisableFormatting); ctx.Response.StatusCode = 200; }
                catch (Exception ex) { reply = Fault(ex.Message); ctx.Response.StatusCode = 500; }
                var bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private XElement Handle(HttpListenerContext ctx)
        {
            XElement request;
            using (var reader = new StreamReader(ctx.Request.InputStream))
                request = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
            if (request.Name.LocalName != "ElencoPazientiCronici")
                throw new InvalidOperationException("operazione non gestita: " + request.Name.LocalName);
            var header = request.Descendants(Dc + "Header").FirstOrDefault();
            string user = (string)header?.Element(Dc + "Username");
            if (string.IsNullOrEmpty((string)header?.Element(Dc + "Password")))
                throw new UnauthorizedAccessException("credenziali mancanti");
            // DataContract members go in alphabetical order.
            var patients = register.Where(r => r[0] == user).Select(r => new XElement(Dc + "PazienteCronico",
                new XElement(Dc + "CodiceFiscale", r[1]), new XElement(Dc + "CodicePatologia", r[5]), new XElement(Dc + "Cognome", r[3]),
                new XElement(Dc + "DescrizionePatologia", r[6]), new XElement(Dc + "LibrettoSanitario", r[2]), new XElement(Dc + "Nome", r[4])));
            return new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                new XElement(Tempuri + "ElencoPazientiCroniciResponse", new XElement(Tempuri + "ElencoPazientiCroniciResult", patients))));
        }

        private static string Fault(string message)
        {
            return new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
                new XElement("faultcode", "s:Client"), new XElement("faultstring", message)))).ToString(SaveOptions.DisableFormatting);
        }

        public void Dispose()
        {
            listener.Stop();
        }

        /// <summary>mono PrinelinServer.exe http://127.0.0.1:8740/MMG/ register.txt — serves until Enter.</summary>
        public static void Main(string[] args)
        {
            using (new PrinelinStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8740/MMG/", args.Length > 1 ? File.ReadAllLines(args[1]) : new string[0]))
            {
                Console.WriteLine("Prinelin stand-in on " + (args.Length > 0 ? args[0] : "http://127.0.0.1:8740/MMG/"));
                Console.ReadLine();
            }
        }
    }
}
