// Stand-in for the regional consent service that CyriVan's Sal.RecuperaConsensoPrescrittori calls through
// the generated GestioneConsensoApi (setting CyriVanConsensoAddress): POST <base>GetConsent, Basic
// authorization, JSON {cf_assistito} with the fiscal code encrypted (RSA PKCS#1, Base64) to the stand-in's
// public certificate; it decrypts with its key (CyviniaSacServer.pfx beside it). The consents file holds one
// line per patient, "fiscal code;consent[;date]"; a known patient is answered 200 {cf_assistito, consenso,
// data_consenso}, an unknown one 404 {title, status}; replies carry a web API's Vary header (encoding, origin).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace CyviniaSacServer
{
    public partial class CyviniaSacStub
    {
        private readonly string consentsFile;

        private void GetConsent(HttpListenerContext ctx)
        {
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string encrypted = Regex.Match(body, "\"cf_assistito\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
            var key = (RSA)new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CyviniaSacServer.pfx"), "", X509KeyStorageFlags.Exportable).PrivateKey;
            string cf = Encoding.ASCII.GetString(key.Decrypt(Convert.FromBase64String(encrypted), RSAEncryptionPadding.Pkcs1));
            string[] consent = File.Exists(consentsFile ?? "") ? File.ReadAllLines(consentsFile).Select(l => l.Split(';')).FirstOrDefault(c => c[0] == cf) : null;
            string json = consent == null
                ? "{\"title\":\"Consenso non trovato\",\"status\":404}"
                : "{\"cf_assistito\":\"" + cf + "\",\"consenso\":\"" + consent[1] + "\"" + (consent.Length > 2 ? ",\"data_consenso\":\"" + consent[2] + "\"" : "") + "}";
            Console.WriteLine("GetConsent " + cf + ": " + json);
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.StatusCode = consent == null ? 404 : 200;
            ctx.Response.ContentType = "application/json";
            ctx.Response.Headers.Add("Vary", "Accept-Encoding, Origin");
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
