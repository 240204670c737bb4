namespace Lumir
{
    using System;
    using System.Xml;
    using System.Xml.XPath;
    using System.Net.Security;

    /// <summary>
    /// Classe che gestisce la lettura del parametro ritornato dal Web Service di Lumir.
    /// </summary>
    public class LumirResponseHelper
    {
        private string _codiceEsito;
        private string _messaggioEsito;

        /// <summary>
        /// Costruttore del parametro di Lumir.
        /// </summary>
        public LumirResponseHelper(String xml)
        {
            XmlDocument x = new System.Xml.XmlDocument();
            // LoadXml throws on malformed or empty input, so callers must pass a complete XML
            // document.
            x.LoadXml(xml);
            XmlNamespaceManager nms = new XmlNamespaceManager(x.NameTable);
            nms.AddNamespace("s", @"http://www.w3.org/2003/05/soap-envelope");
            nms.AddNamespace("a", @"http://www.w3.org/2005/08/addressing");
            nms.AddNamespace("tns", @"http://www.intemaweb.com/lumir/datatypes");

            // Both nodes are looked up anywhere in the document; if either is absent
            // SelectSingleNode returns null and reading InnerText throws, so a response lacking
            // CodiceEsito or MessaggioEsito makes the constructor fail.
            CodiceEsito = x.SelectSingleNode("//tns:CodiceEsito", nms).InnerText;
            MessaggioEsito = x.SelectSingleNode("//tns:MessaggioEsito", nms).InnerText;
        }

        /// <summary>
        /// Getter e setter codice esito di ritorno
        /// </summary>
        public string CodiceEsito
        {
            get { return _codiceEsito; }
            set { _codiceEsito = value; }
        }

        /// <summary>
        /// Getter e setter messaggio di esito
        /// </summary>
        public string MessaggioEsito
        {
            get { return _messaggioEsito; }
            set { _messaggioEsito = value; }
        }
    }
}
