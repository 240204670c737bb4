/*
 * Helpers for PianiTerapeutici that share no state. One rewrites a plan's XML so that the element
 * at an XPath, taken from the extra-data XML, holds the patient's fiscal code encoded with the
 * certificate's public key. Two others convert between UTF-8 text, Base64 and a file. One appends
 * error messages to an error list in an XmlDocument. Dispose releases nothing.
 */
using Beans;
using DAO;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using MilleBridge;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace PianiTerapeuticiCom
{
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        #region Methods

        /// <summary>
        /// Returns xmlData unchanged unless a certificate is given, pathAssistitoCf is non-blank
        /// and its XPath matches an element in xmlData.
        /// </summary>
        public static string ManageFilePianoGenerico(string xmlData, IUser utente, IPaziente paziente, string tipoScheda, string xmlDatiAggiuntivi, X509Certificate2 cert)
        {
            if (cert != null)
            {
                // xmlDatiAggiuntivi is parsed only when a certificate is present, so a null or
                // malformed value throws only in that case.
                var pathAssistitoCf = XDocument.Parse(xmlDatiAggiuntivi).Descendants("pathAssistitoCf").FirstOrDefault()?.Value;

                if (!string.IsNullOrWhiteSpace(pathAssistitoCf))
                {
                    XDocument newDocument = XDocument.Parse(xmlData);
                    XElement element = newDocument.XPathSelectElement(pathAssistitoCf);

                    if (element != null)
                    {
                        // A key of any type other than RSACryptoServiceProvider makes this cast
                        // throw InvalidCastException.
                        var publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)cert.PublicKey.Key;
                        // Line breaks are stripped so the element holds one single-line value.
                        element.Value = MilleUtils.EncryptBase64(publicKey, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
                        // XDocument.ToString omits any XML declaration the input had.
                        xmlData = newDocument.ToString();
                    }
                }
            }

            return xmlData;
        }

        public string EncodeBase64(string value)
        {
            var valueBytes = Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(valueBytes);
        }

        public void DecodeBase64ToFile(string value, string fileName)
        {
            var valueBytes = Convert.FromBase64String(value);
            // Throws FormatException on invalid Base64 and overwrites an existing file.
            File.WriteAllBytes(fileName, valueBytes);
        }

        private static void SetErrorInXml(XmlDocument doc, string message)
        {
            // The list is created on first use, so later calls append each Errore to the same
            // ElencoErrori.
            if (doc.SelectSingleNode("//ElencoPianiTerapeutici/ElencoErrori") == null)
            {
                XmlElement errori = doc.CreateElement("ElencoErrori");
                doc.DocumentElement.AppendChild(errori);
            }

            XmlElement nuovoErrore = doc.CreateElement("Errore");
            nuovoErrore.InnerText = message;
            doc.SelectSingleNode("//ElencoPianiTerapeutici/ElencoErrori").AppendChild(nuovoErrore);
        }

        public void Dispose()
        {
        }

        #endregion Methods
    }
}
