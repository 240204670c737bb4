/*
 * Fetches a prescription through a SOAP call and returns its receipt. visualizzaPrescritto builds
 * the body, loads the ARSENAL certificate settings for the region and ASL, and sends the message.
 * It rejects a reply carrying the (wrcko) marker with a fixed Italian message, then checks for
 * SOAP faults and deserializes the receipt. The flow matches the cancel client except for that KO
 * check and a lookup of the result element that ignores namespaces.
 */
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Utility.SoapClient;
using GarroRex.VisualizzaDematServiceReference;

namespace GarroRex
{
    internal class ArsenalVisualizzaPrescritto : SoapBaseClient
    {
        #region Members

        private static readonly ILog log = LogManager.GetLogger(typeof(ArsenalVisualizzaPrescritto));

        /// <summary>
        /// Inlined as raw markup in autenticazione, ahead of the request element; null or empty
        /// omits the block.
        /// </summary>
        public string Assertion;
        public string Url;
        public int Timeout;

        #endregion

        public ArsenalVisualizzaPrescritto(LogExFunction delegateLog, LogFileFunction delegateLogFile) : base(delegateLog, delegateLogFile)
        { }

        public VisualizzaPrescrittoRicevuta visualizzaPrescritto(VisualizzaPrescrittoRichiesta prescritto, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration)
        {
            string soapResponse = string.Empty;

            string soapMessage = CreateSoapMessageVisualizzaPrescritto(prescritto);
            bool bResult = SoapConfigurationManager.LoadConfigurationForGetCertificate("ARSENAL", codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, LogHelper?.DelegateLogFunction);
            X509Certificate2 certificate = SoapConfigurationManager.GetX509Certificate("ARSENAL", "", LogHelper?.DelegateLogFunction, bResult);
            soapResponse = SendSoapMessage(soapMessage, "Nodo3LocalSOAPAction", Url, SoapVersion.SOAP_1_1, Timeout, null, null, certificate, securityMode: true, compressMessage: false);

            // Matched without regard to case on the raw reply, before any parsing. The wrc_ko
            // spelling that the send client tests is not looked for here. The message tells the
            // user that sending to the third-party service failed and suggests reprinting the
            // reminder or sending the prescription again.
            if (soapResponse.ToLower().Contains("(wrcko)"))
            {
                throw new Exception("L’invio della prescrizione al servizio terzo è andato in errore! Si consiglia di ristampare il promemoria in caso di prescrizione elettronica o di effettuare un nuovo invio della prescrizione”");
            }

            // Throw SoapException if fault is set in the response  
            try
            {
                // Parse the response and remove the soap envelope  
                XmlDocument xmlResponse = new XmlDocument();
                // Reached only when the KO marker is absent. Errors from building or sending the
                // message, and the KO exception itself, arrive from outside the try and so are not
                // logged by this method.
                xmlResponse.LoadXml(soapResponse);

                ThrowSoapFaultException(xmlResponse, LogHelper?.DelegateLogFunction);

                return VisualizzaEsitoVisualizzaPrescritto(xmlResponse);
            }
            catch (System.Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        private string CreateSoapMessageVisualizzaPrescritto(VisualizzaPrescrittoRichiesta prescritto)
        {
            StringBuilder returnString = new StringBuilder();
            returnString.Append("<visualizzaPrescritto xmlns=\"http://dogeweb.services.untRgNonRgMMG.teltaza.eu\">");

            if (!string.IsNullOrEmpty(Assertion))
            {
                returnString.Append("<autenticazione xmlns=\"http://dematerializzazione.venetow3.it/xsd\" xsi:type=\"saml:Assertion\" >");
                returnString.Append(Assertion);
                returnString.Append("</autenticazione>");
            }

            returnString.Append("<VisualizzaPrescrittoRichiesta>");

            XmlSerializer serializer = new XmlSerializer(typeof(VisualizzaPrescrittoRichiesta));
            StringWriter writer = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Keeps the serialized fragment free of an XML declaration so that it can sit inside
            // the hand-written wrapper elements.
            settings.OmitXmlDeclaration = true;
            XmlWriter xmlWriter = XmlWriter.Create(writer, settings);
            serializer.Serialize(xmlWriter, prescritto);
            string mess = writer.ToString();
            returnString.Append(mess);

            returnString.Append("</VisualizzaPrescrittoRichiesta>");
            returnString.Append("</visualizzaPrescritto>");
            return returnString.ToString();
        }

        private VisualizzaPrescrittoRicevuta VisualizzaEsitoVisualizzaPrescritto(XmlDocument xmlResponse)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlResponse.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("demat", "http://dogeweb.services.untRgNonRgMMG.teltaza.eu");
            // local-name() ignores the namespace and the // step searches at any depth under Body.
            // The receipt is therefore found with or without a prefix, or inside a wrapper, and
            // the first match in document order is used.
            XmlNode BodyResults = xmlResponse.SelectSingleNode("soapenv:Envelope/soapenv:Body//*[local-name()='VisualizzaPrescrittoRicevuta']", nsmgr);

            XmlSerializer serializer = new XmlSerializer(typeof(VisualizzaPrescrittoRicevuta));
            return (VisualizzaPrescrittoRicevuta)serializer.Deserialize(new StringReader(BodyResults.OuterXml));
        }
    }
}
