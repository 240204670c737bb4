namespace Lumir
{
    using System;
    using System.Xml;
    using System.Xml.XPath;
    using System.Net.Security;

    /// <summary>
    /// Classe che gestisce la lettura del Soap faultstring ritornato dal Web Service nel caso di un errore di configurazione o altro.
    /// </summary>
    public class SoapFaultHelper
    {
        private string _reason;
        private string _code;
        private string _subCode;

        /// <summary>
        /// Costruttore del parametro di Lumir.
        /// </summary>
        public SoapFaultHelper(String xml)
        {
            XmlDocument x = new System.Xml.XmlDocument();
            // LoadXml is outside the try block, so malformed XML still throws to the caller.
            x.LoadXml(xml);
            XmlNamespaceManager nms = new XmlNamespaceManager(x.NameTable);
            nms.AddNamespace("s", @"http://www.w3.org/2003/05/soap-envelope");
            nms.AddNamespace("a", @"http://www.w3.org/2005/08/addressing");

            try
            {
                // Each lookup depends on the previous one succeeding: if Reason is missing, Code
                // and SubCode are never read and all remaining properties stay null.
                Reason = x.SelectSingleNode("//s:Reason/s:Text", nms).InnerText;
                Code = x.SelectSingleNode("//s:Code/s:Value", nms).InnerText;
                // A SOAP 1.2 fault without a Subcode throws here and is swallowed, leaving SubCode
                // null while Reason and Code are already set.
                SubCode = x.SelectSingleNode("//s:Subcode/s:Value", nms).InnerText;
            }
            catch(Exception ex)
            {
                // gestito in caso si verifichino situazioni anomale
            }
        }

        /// <summary>
        /// Getter e setter Reason exception
        /// </summary>
        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// Getter e setter codice generico dell'errore
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Getter e setter codice subcode dell'errore
        /// </summary>
        public string SubCode
        {
            get { return _subCode; }
            set { _subCode = value; }
        }
    }
}
