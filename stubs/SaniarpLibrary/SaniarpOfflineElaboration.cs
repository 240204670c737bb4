// Stand-in for the SANIARP vendor library (SANIARP_WINDOWS_DAEMON_LIBRARY + SANIARP_CLASSES)
// that Elvetia.SANIARP.COM.Saniarp calls to hand a health telematic file to the SANIARP
// service. Nothing is sent: the file is accepted ("OK") when it exists and is well-formed XML
// and the credentials are given, else rejected ("NOK") with the reason; the receipt names the
// file, its size, the time of acceptance and a SAC protocol made from the file's content.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using SANIARP_CLASSES;

namespace SANIARP_WINDOWS_DAEMON_LIBRARY
{
    public static class SaniarpOfflineElaboration
    {
        public static RicevutaDiAccoglienza invioTelematicoSanita(string xmlPath, string pinCode, string codiceRegione, string codiceAsl, string username, string password)
        {
            var ricevuta = new RicevutaDiAccoglienza { dataAccoglienza = DateTime.Now, codiceEsito = "NOK" };
            if (!File.Exists(xmlPath))
            {
                ricevuta.descrizioneEsito = "File non trovato: " + xmlPath;
                return ricevuta;
            }
            byte[] content = File.ReadAllBytes(xmlPath);
            ricevuta.nomeFileAllegato = Path.GetFileName(xmlPath);
            ricevuta.dimensioneFileAllegato = content.LongLength;
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                ricevuta.descrizioneEsito = "Credenziali mancanti";
                return ricevuta;
            }
            try
            {
                using (var stream = new MemoryStream(content))
                    new XmlDocument().Load(stream);
            }
            catch (XmlException ex)
            {
                ricevuta.descrizioneEsito = "File non valido: " + ex.Message;
                return ricevuta;
            }
            using (var sha = SHA1.Create())
            {
                string hash = BitConverter.ToString(sha.ComputeHash(content)).Replace("-", "");
                ricevuta.protocolloSAC = hash.Substring(0, 16);
                ricevuta.codiceSaniarp = username + "-" + hash.Substring(16, 8);
            }
            ricevuta.codiceEsito = "OK";
            ricevuta.descrizioneEsito = "File accolto";
            return ricevuta;
        }
    }
}
