/*
 * Holds helpers shared by the XML managers: converting nullable dates to and from yyyyMMdd,
 * building the freenet/header reply for a method and error code, appending text elements, reading
 * a node's text by XPath, and removing characters that XML can't hold. GetErrorResponse is public,
 * and the rest are protected for subclasses such as the header parser. No state is kept between
 * calls.
 */
using Freenet.Commons;
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace FreenetClient.Net45.Xml
{
    public class XmlManagerBase
    {
        protected string DateToString(DateTime? date)
        {
            // A null date gives an empty string rather than null, so the result can be used as
            // element text directly.
            if (!date.HasValue)
            {
                return "";
            }

            return date.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Returns null instead of throwing for empty input, input that isn't 8 characters, or
        /// input that can't be parsed.
        /// </summary>
        protected DateTime? StringToDate(string date)
        { 
            if (string.IsNullOrEmpty(date))
                return null;

            // The length check rejects obvious misfits without reaching ParseExact.
            if (date.Length != 8)
                return null;

            string format = "yyyyMMdd";

            DateTime? result = null;

            try
            {
                // An 8-character string with month 13 passes the length check, but ParseExact
                // throws and the catch turns that into null.
                result = DateTime.ParseExact(date, format, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Crea una stringa per la risposta di errore (in base al metodo richiesto e al codice di eccezione)        
        /// </summary>
        public string GetErrorResponse(string metodo, Errore err, string msg_personalizzato_999 = "")
        {
            int errorCode = 0;
            // Each listed code overwrites any custom text with its fixed description. Only an
            // unlisted Errore value gets 999 and keeps the caller's message, falling back to
            // "Errore non specificato" when it is empty.
            switch (err)
            {
                case Errore.OK_no_error:
                    errorCode = 0;
                    msg_personalizzato_999 = "";
                    break;
                case Errore.E001_Xml_non_correttamente_formattato:
                    errorCode = 1;
                    msg_personalizzato_999 = "Xml non correttamente formattato";
                    break;
                case Errore.E002_Xml_parametri_di_ricerca_insufficienti:
                    errorCode = 2;
                    msg_personalizzato_999 = "Xml parametri di ricerca insufficienti";
                    break;
                case Errore.E003_Versione_non_compatibile_del_server:
                    errorCode = 3;
                    msg_personalizzato_999 = "Versione non compatibile del server";
                    break;
                case Errore.E004_Utente_non_autorizzato:
                    errorCode = 4;
                    msg_personalizzato_999 = "Utente non autorizzato";
                    break;
                case Errore.E005_Codice_Fiscale_del_destinatario_non_riconosciuto:
                    errorCode = 5;
                    msg_personalizzato_999 = "Codice Fiscale del destinatario non riconosciuto";
                    break;
                case Errore.E006_Metodo_non_riconosciuto:
                    errorCode = 6;
                    msg_personalizzato_999 = "Metodo non riconosciuto";
                    break;
                case Errore.E007_IDCartella_non_valido:
                    errorCode = 7;
                    msg_personalizzato_999 = "IDCartella non valido";
                    break;
                case Errore.E008_IDCartella_non_identificato:
                    errorCode = 8;
                    msg_personalizzato_999 = "IDCartella non identificato";
                    break;
                default:
                    errorCode = 999;
                    msg_personalizzato_999 = (string.IsNullOrEmpty(msg_personalizzato_999) ? "Errore non specificato" : msg_personalizzato_999);
                    break;
            }

            XmlDocument xmlDocument = new XmlDocument();
            // The declaration names UTF-8 with standalone "no"; the result is returned as a
            // string, so the encoding is only a label.
            XmlDeclaration newChild = xmlDocument.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, "no");
            xmlDocument.AppendChild(newChild);
            // The empty namespace means the root carries no xmlns attribute.
            XmlElement root = xmlDocument.CreateElement("", "freenet", "");
            xmlDocument.AppendChild(root);
            XmlElement header = AppendXmlChild(xmlDocument, root, "header", "");
            AppendXmlChild(xmlDocument, header, "versione", "1.0");
            AppendXmlChild(xmlDocument, header, "metodo", metodo);
            // Code 0 gives "OK" with an empty errorecodice; any other code gives "KO" and the
            // number, e.g. E004 yields KO, "4", "Utente non autorizzato".
            AppendXmlChild(xmlDocument, header, "esito", errorCode == 0 ? "OK" : "KO");
            AppendXmlChild(xmlDocument, header, "errorecodice", errorCode == 0 ? "" : errorCode.ToString());
            AppendXmlChild(xmlDocument, header, "erroredescrizione", msg_personalizzato_999);
            return xmlDocument.InnerXml;
        }

        protected XmlElement AppendXmlChild(XmlDocument xDoc, XmlElement xElemUp, string element_name, string value)
        {
            // InnerText escapes markup characters, so value is stored as text, not parsed as XML.
            XmlElement xmlElement = xDoc.CreateElement(element_name);
            xmlElement.InnerText = value;
            xElemUp.AppendChild(xmlElement);
            return xmlElement;
        }

        protected string GetValueFromNode(XmlDocument doc, string nodePath)
        {
            // Takes the first match of the XPath; a missing node gives an empty string, so callers
            // can't tell an absent element from an empty one.
            XmlNode xmlNode = doc.SelectSingleNode(nodePath);
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }

            return string.Empty;
        }

        /// <summary>
        /// I seguenti sono caratteri Unicode validi:
        /// #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]
        /// Fonte: https://www.w3.org/TR/2008/REC-xml-20081126/#charsets
        /// Fonte adattamento: https://stackoverflow.com/a/32187766
        /// </summary>
        /// <returns>Una stringa con i caratteri Unicode invalidi rimossi.</returns>
        protected static string RemoveInvalidXmlChars(string text)
        {
            if (text == null) { return text; }
            if (text.Length == 0) { return text; }
            StringBuilder sb = null; // If has encountered first invalid char, then initialize and fill the builder instance.
            // The builder is created only when an invalid character appears, so input with none is
            // returned as the same instance, uncopied.
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (XmlConvert.IsXmlChar(c))
                {
                    // The character is valid -> append if StringBuilder instance created.
                    sb?.Append(c);
                }
                else if (sb == null)
                {
                    // The first invalid character occured - initialize StringBuilder instance and fill it with previous valid chars.
                    sb = new StringBuilder();
                    sb.Append(text.Substring(0, i));
                }
            }
            return sb == null ? text : sb.ToString();
        }
    }
}
