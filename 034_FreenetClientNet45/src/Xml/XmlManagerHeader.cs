/*
 * Parses a freenet request string into a Header. It reads the requester, recipient and method from
 * fixed XPath paths, then fills only the Parameter fields that this method uses. Loading ignores
 * DTDs and uses no resolver.
 */
using Freenet.Commons;
using System.IO;
using System.Xml;

namespace FreenetClient.Net45.Xml
{
    public class XmlManagerHeader : XmlManagerBase
    {
        public Header GetHeader(string xml_request)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver and DTDs ignored, Load neither fetches external resources nor
            // expands DTD-declared entities.
            doc.XmlResolver = null;
            // Malformed XML throws an XmlException from Load.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(new StringReader(xml_request), settings))
            {
                doc.Load(reader);
            }

            Header header = new Header();
            // Missing elements come back as empty strings through GetValueFromNode, never as null.
            header.CodiceFiscaleRichiedente = GetValueFromNode(doc, "//freenet/header/cfrichiedente");
            header.CodiceFiscaleDestinatario = GetValueFromNode(doc, "//freenet/header/cfdestinazione");
            header.Metodo = GetValueFromNode(doc, "//freenet/header/metodo");

            Parameter param = new Parameter();
            // Method names are matched exactly and case-sensitively; for any other method the
            // Parameter keeps its defaults.
            if (header.Metodo == "caricapaziente" || header.Metodo == "salvapaziente")
            {
                param.IdCartella = GetValueFromNode(doc, "//freenet/header/parametri/idcartella");
            }
            if (header.Metodo == "cercapaziente")
            {
                param.CodiceFiscale = GetValueFromNode(doc, "//freenet/header/parametri/codicefiscale");
                param.Tessera = GetValueFromNode(doc, "//freenet/header/parametri/tessera");
                param.Cognome = GetValueFromNode(doc, "//freenet/header/parametri/cognome");
                param.Nome = GetValueFromNode(doc, "//freenet/header/parametri/nome");
            }

            header.Parametri = param;

            return header;
        }
    }
}
